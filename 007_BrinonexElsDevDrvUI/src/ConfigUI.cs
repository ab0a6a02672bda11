using System;
using System.Text;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brinonex.Els.DevDrvUI
{
    /// <summary>
    /// AutoDual makes COM expose this class's public members through both IDispatch and a vtable
    /// interface, so late-bound and early-bound hosts can call them.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigUI : System.Windows.Forms.UserControl, Ixlabex.DevDrvIF.IDevDrvGenericUI, Ixlabex.DevDrvIF.IDevDrvGenericUIEvents
    {

        private Properties.Settings mySettings;
        
        private Brinonex.Els.CommonClasses.G_RM rm; 

        private System.Windows.Forms.GroupBox CommunicationConfGroupBox;
        private System.Windows.Forms.HelpProvider helpProvider1;

        /// <summary>
        /// The configuration shared by SetXMLSettings, ValidateSettings and GetXMLSettings;
        /// SetXMLSettings replaces it with the deserialized object.
        /// </summary>
        private Brinonex.Els.CommonClasses.Config m_Config;
        private System.Windows.Forms.ComboBox ComPortComboBox;
        private System.Windows.Forms.Label ComPortLabel;
        private System.Windows.Forms.GroupBox ModuleConfGroupBox;
        private Label ModelVersionLabel;
        private ComboBox ModelVersionComboBox;
        private System.ComponentModel.Container components;

        public ConfigUI()
        {
            this.InitializeComponent();

            rm = new Brinonex.Els.CommonClasses.G_RM();

            mySettings = new Properties.Settings();

            m_Config = new Brinonex.Els.CommonClasses.Config();

            // The port list is a snapshot taken once, at construction; SetXMLSettings matches
            // stored ports against this snapshot, not against ports present later.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            foreach (string port in ports)
            {
                ComPortComboBox.Items.Add(port);
            }
            // With no ports, setting SelectedIndex to 0 throws ArgumentOutOfRangeException; the
            // empty catch leaves the box with no selection.
            try
            {
                ComPortComboBox.SelectedIndex = 0;
            }
            catch 
            {
            }

            // The insertion order, Standard at index 0 and Ice at index 1, is the mapping that
            // SetXMLSettings and ValidateSettings use for ModelVersion.dValue.
            ModelVersionComboBox.Items.Add(rm.res.GetString("res_ui_config__ModelVersion_sValue__Standard"));
            ModelVersionComboBox.Items.Add(rm.res.GetString("res_ui_config__ModelVersion_sValue__Ice"));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing); 
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigUI));
            this.CommunicationConfGroupBox = new System.Windows.Forms.GroupBox();
            this.ComPortLabel = new System.Windows.Forms.Label();
            this.ComPortComboBox = new System.Windows.Forms.ComboBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.ModuleConfGroupBox = new System.Windows.Forms.GroupBox();
            this.ModelVersionComboBox = new System.Windows.Forms.ComboBox();
            this.ModelVersionLabel = new System.Windows.Forms.Label();
            this.CommunicationConfGroupBox.SuspendLayout();
            this.ModuleConfGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // CommunicationConfGroupBox
            // 
            this.CommunicationConfGroupBox.AccessibleDescription = null;
            this.CommunicationConfGroupBox.AccessibleName = null;
            resources.ApplyResources(this.CommunicationConfGroupBox, "CommunicationConfGroupBox");
            this.CommunicationConfGroupBox.BackgroundImage = null;
            this.CommunicationConfGroupBox.Controls.Add(this.ComPortLabel);
            this.CommunicationConfGroupBox.Controls.Add(this.ComPortComboBox);
            this.CommunicationConfGroupBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.CommunicationConfGroupBox, null);
            this.helpProvider1.SetHelpNavigator(this.CommunicationConfGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CommunicationConfGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.CommunicationConfGroupBox, null);
            this.CommunicationConfGroupBox.Name = "CommunicationConfGroupBox";
            this.helpProvider1.SetShowHelp(this.CommunicationConfGroupBox, ((bool)(resources.GetObject("CommunicationConfGroupBox.ShowHelp"))));
            this.CommunicationConfGroupBox.TabStop = false;
            // 
            // ComPortLabel
            // 
            this.ComPortLabel.AccessibleDescription = null;
            this.ComPortLabel.AccessibleName = null;
            resources.ApplyResources(this.ComPortLabel, "ComPortLabel");
            this.ComPortLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ComPortLabel, null);
            this.helpProvider1.SetHelpNavigator(this.ComPortLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ComPortLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ComPortLabel, null);
            this.ComPortLabel.Name = "ComPortLabel";
            this.helpProvider1.SetShowHelp(this.ComPortLabel, ((bool)(resources.GetObject("ComPortLabel.ShowHelp"))));
            // 
            // ComPortComboBox
            // 
            this.ComPortComboBox.AccessibleDescription = null;
            this.ComPortComboBox.AccessibleName = null;
            resources.ApplyResources(this.ComPortComboBox, "ComPortComboBox");
            this.ComPortComboBox.BackgroundImage = null;
            this.ComPortComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComPortComboBox.Font = null;
            this.ComPortComboBox.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.ComPortComboBox, null);
            this.helpProvider1.SetHelpNavigator(this.ComPortComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ComPortComboBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ComPortComboBox, null);
            this.ComPortComboBox.Name = "ComPortComboBox";
            this.helpProvider1.SetShowHelp(this.ComPortComboBox, ((bool)(resources.GetObject("ComPortComboBox.ShowHelp"))));
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // ModuleConfGroupBox
            // 
            this.ModuleConfGroupBox.AccessibleDescription = null;
            this.ModuleConfGroupBox.AccessibleName = null;
            resources.ApplyResources(this.ModuleConfGroupBox, "ModuleConfGroupBox");
            this.ModuleConfGroupBox.BackgroundImage = null;
            this.ModuleConfGroupBox.Controls.Add(this.ModelVersionComboBox);
            this.ModuleConfGroupBox.Controls.Add(this.ModelVersionLabel);
            this.ModuleConfGroupBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ModuleConfGroupBox, null);
            this.helpProvider1.SetHelpNavigator(this.ModuleConfGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ModuleConfGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ModuleConfGroupBox, null);
            this.ModuleConfGroupBox.Name = "ModuleConfGroupBox";
            this.helpProvider1.SetShowHelp(this.ModuleConfGroupBox, ((bool)(resources.GetObject("ModuleConfGroupBox.ShowHelp"))));
            this.ModuleConfGroupBox.TabStop = false;
            // 
            // ModelVersionComboBox
            // 
            this.ModelVersionComboBox.AccessibleDescription = null;
            this.ModelVersionComboBox.AccessibleName = null;
            resources.ApplyResources(this.ModelVersionComboBox, "ModelVersionComboBox");
            this.ModelVersionComboBox.BackgroundImage = null;
            this.ModelVersionComboBox.Font = null;
            this.ModelVersionComboBox.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.ModelVersionComboBox, null);
            this.helpProvider1.SetHelpNavigator(this.ModelVersionComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ModelVersionComboBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ModelVersionComboBox, null);
            this.ModelVersionComboBox.Name = "ModelVersionComboBox";
            this.helpProvider1.SetShowHelp(this.ModelVersionComboBox, ((bool)(resources.GetObject("ModelVersionComboBox.ShowHelp"))));
            // 
            // ModelVersionLabel
            // 
            this.ModelVersionLabel.AccessibleDescription = null;
            this.ModelVersionLabel.AccessibleName = null;
            resources.ApplyResources(this.ModelVersionLabel, "ModelVersionLabel");
            this.ModelVersionLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ModelVersionLabel, null);
            this.helpProvider1.SetHelpNavigator(this.ModelVersionLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ModelVersionLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ModelVersionLabel, null);
            this.ModelVersionLabel.Name = "ModelVersionLabel";
            this.helpProvider1.SetShowHelp(this.ModelVersionLabel, ((bool)(resources.GetObject("ModelVersionLabel.ShowHelp"))));
            // 
            // ConfigUI
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.ModuleConfGroupBox);
            this.Controls.Add(this.CommunicationConfGroupBox);
            this.Font = null;
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this, null);
            this.Name = "ConfigUI";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.ConfigUI_Load);
            this.CommunicationConfGroupBox.ResumeLayout(false);
            this.CommunicationConfGroupBox.PerformLayout();
            this.ModuleConfGroupBox.ResumeLayout(false);
            this.ModuleConfGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #region IDevDrvGenericUI Members
        /// <summary>
        /// IDevDrvGenericUI:OnCommand
        /// UI Instance OnCommand event.  Used to exchange Commands with user application.
        /// </summary>
        public event Ixlabex.DevDrvIF.OnCommandEventHandler OnCommand;

        /// <summary>
        /// IDevDrvGenericUI:SetXmlSettings
        /// SetXMLSettings
        /// </summary>
        /// <param name="sXMLSettings">Additional Settings for the generic IGenericUI instance in XML format.</param>        
        public bool SetXMLSettings(string sXMLSettings)
        {
            // UnSerialize the configuration
            CommonClasses.XMLSettingsSerializer xmlSerializer = new Brinonex.Els.CommonClasses.XMLSettingsSerializer();

            // The target is passed by ref so the serializer can fill or replace it; the cast back
            // throws InvalidCastException if it returns another type.
            object myDeserializeObject = this.m_Config;
            xmlSerializer.Deserialize(sXMLSettings, ref myDeserializeObject, 1);  //1 = do not deserialize the UI.Control
            m_Config = (CommonClasses.Config)myDeserializeObject;
            
            // Check the comboboxes on the GUI screen to see if the parameters in the serialized XML class
            // exist in the select options.
            // Ex: this may happen if the user has configured the device with settings that were serialized from the 
            // operating machine in a different state (predeployment where the ports and configurations may have been different.

            int index = ComPortComboBox.Items.IndexOf(m_Config.ComPort.sValue);
            // IndexOf returns -1 when the stored port is absent, e.g. "COM3" stored on a machine
            // listing only "COM1", and then the first listed port is selected; with an empty list
            // nothing is selected.
            if (index >= 0)
            {
                ComPortComboBox.SelectedIndex = index;
            }
            else if (ComPortComboBox.Items.Count > 0)
            {
                ComPortComboBox.SelectedIndex = 0;
            }
            
            // The stored value is the model's number, 0 Standard and 1 Ice, in the order the
            // constructor lists them; the display text depends on the UI culture.
            index = (int)m_Config.ModelVersion.dValue;
            // The cast truncates toward zero, so 1.0 selects Ice, and any negative value falls
            // back to Standard.
            if (index >= 0)
            {
                ModelVersionComboBox.SelectedIndex = index;
            }
            else
            {
                ModelVersionComboBox.SelectedIndex = 0;
            }

            // check whether we have selected a valid ComPort
            // check whether we have seen an EXDCD
            if (m_Config.m_bConnected == false || m_Config.ModelVersion.uiEntryEnabled == 0)
            {
                // Both conditions must hold to enable the group: a connected flag and a non-zero
                // uiEntryEnabled.
                ModuleConfGroupBox.Enabled = false;
            }
            else
            {
                ModuleConfGroupBox.Enabled = true;
            }

            return true;
        }

        /// <summary>
        /// IDevDrvGenericUI:GetXMLSettings
        /// GetXMLSettings
        /// </summary>
        /// <param name="sXMLSettings">Additional Settings for the generic IGenericUI instance in XML format.</param>        
        public bool GetXMLSettings(out string sXMLSettings)
        {
            sXMLSettings = "";

            // Serialize the configuration
            CommonClasses.XMLSettingsSerializer xmlSerializer = new Brinonex.Els.CommonClasses.XMLSettingsSerializer();
            // Flag 1 matches the one used in SetXMLSettings, so the same subset of the
            // configuration round-trips.
            sXMLSettings = xmlSerializer.Serialize(m_Config, 1);

            return true;
        }
        
        /// <summary>
        /// IDevDrvGenericUI:ValidateSettings
        /// figures out whether the UI has valid Config
        /// </summary>
        /// <returns>TRUE if the configuration is valid.</returns>
        public bool ValidateSettings()
        {
            // Load the config from the screen.

            m_Config.ComPort.sValue = ComPortComboBox.Text;

            // The combo text is compared with the same resource string that was listed, so any
            // other text, including an empty selection, maps to Standard with dValue 0. Both the
            // number and the display text are stored. An unselected port box yields an empty
            // ComPort.sValue, and the method returns true in every case.
            if (rm.res.GetString("res_ui_config__ModelVersion_sValue__Ice") == ModelVersionComboBox.Text)
            {
                m_Config.ModelVersion.dValue = 1;
                m_Config.ModelVersion.sValue = rm.res.GetString("res_ui_config__ModelVersion_sValue__Ice");
            }
            else
            {
                m_Config.ModelVersion.dValue = 0;
                m_Config.ModelVersion.sValue = rm.res.GetString("res_ui_config__ModelVersion_sValue__Standard");
            }

            return true;
        }

        /// <summary>
        /// IDevDrvGenericUI:ShowHelp
        /// shows help
        /// </summary>
        /// <returns>TRUE if the help was shown.</returns>
        public bool ShowHelp()
        {
            // This is the keyword overload of Help.ShowHelp, so the navigator resource string is
            // passed as the help keyword.
            Help.ShowHelp(this, rm.res.GetString("res_ui_config__HelpUrl"), rm.res.GetString("res_ui_config__HelpNavigator"));
            return true;
        }

        /// <summary>
        /// IDevDrvGenericUI:ExecuteCommand
        /// Execute a Generic Package Specific Command that will display a status or message.
        /// </summary>
        /// <param name="iCommandID">Command ID - This is passed from the OnCommand COM generic event at the GenericUI instance layer.  These ID values are defined by the application that is using the IDevDrvGenericUI interface.  Requests for status updates are defined by this Application</param>
        /// <param name="sParam1">Meaning of this parameter specific to iCommandID.</param>
        /// <param name="sParam2">Meaning of this parameter specific to iCommandID.</param>
        /// <param name="sParam3">Meaning of this parameter specific to iCommandID.</param>
        /// <param name="sParam4">Meaning of this parameter specific to iCommandID.</param>
        /// <param name="iReturnCode">Return Code must be 0 on success; must not be zero on failure.</param>
        /// <returns>TRUE if the command was interpreted</returns>
        public bool ExecuteCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode)
        {
            // Whatever iCommandID is, the four parameters are left unchanged, the return code is 0
            // and the result is true.
            iReturnCode = 0;

            MessageBox.Show("ConfigUI:  ExecuteCommand");

            return true;
        }
       
        #endregion       
        #region DEMO code
        private void ConfigUI_Load(object sender, System.EventArgs e)
        {
        }

        #endregion
        #region Demo Test of events callback
        private void TestEvent_Click(object sender, System.EventArgs e)
        {
            string sInput = "ConfigUI Event";
            int nReturnCode;
            string sInCommand = sInput;
            string sInState = sInput;
            string sInStatus = sInput;
            string sInMessage = sInput;

            // The null check is needed because the event is null while it has no subscribers.
            // Command 123 is sent with the same text in all four ref strings, and the handler's
            // return code is not read.
            if (OnCommand != null) OnCommand(123, ref sInCommand,  ref sInState,  ref sInStatus,  ref sInMessage, out nReturnCode);

            // Validate raises validation for the control that has focus after the handler returns.
            this.Validate();
        }
        #endregion

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
