/*
 * A WinForms control, exposed to COM, lets the user pick Operational or Standby mode and request
 * an autozero for a device module. SetXMLSettings deserializes the module's XML into the shared
 * m_Control object and sets the radio buttons from its mode value. On OK or Apply,
 * ValidateSettings writes the radio choice back into m_Control, and GetXMLSettings then serializes
 * that object for the module. The autozero button sends command 20001 to the host through the
 * OnCommand event and shows a localized error if the return code is negative.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices; 
using Ixlabex.DevDrvIF;
using Brinonex.Els.CommonClasses;

namespace Brinonex.Els.DevDrvUI
{
	/// <summary>
	/// AutoDual makes COM generate a dual class interface from this class's public members.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ControlUI : UserControl, IDevDrvGenericUI, IDevDrvGenericUIEvents
	{
        
        //
        // USED BY APP FRAMEWORK
        //  

        //local variables
        private Properties.Settings mySettings;
        /// <summary>
        /// Supplies the localized strings for the help URL, the help navigator and the autozero
        /// error box.
        /// </summary>
        private Brinonex.Els.CommonClasses.G_RM rm;

        //local controls
        private System.Windows.Forms.GroupBox ModeGroupBox;
        private System.Windows.Forms.RadioButton OperationalRadioButton;
        private System.Windows.Forms.RadioButton StandbyRadioButton;
        private System.Windows.Forms.Button AutozeroButton;
        private System.Windows.Forms.HelpProvider helpProvider1;

        //public interface custom event
        public event OnCommandEventHandler OnCommand;

        /// <summary>
        /// Holds the settings shared by SetXMLSettings, ValidateSettings and GetXMLSettings; the
        /// constructor creates it, so it is not null before the first SetXMLSettings call.
        /// </summary>
        private Brinonex.Els.CommonClasses.Control m_Control;

        //Accepts information sent from Module->UI (normally used to set initial UI values and always used from all IPM plugins)
        public bool SetXMLSettings(string sXMLSettings)
        {
            //deserialize XML string into local object and use its values appropriately
            XMLSettingsSerializer xml = new XMLSettingsSerializer();
            // A ref argument must match the parameter type exactly, so m_Control is passed through
            // an object local and cast back afterwards.
            object control = m_Control;
            xml.Deserialize(sXMLSettings, ref control, 2);
            m_Control = (Brinonex.Els.CommonClasses.Control)control;

            // Only a value of exactly 1 selects Operational; 0 or any other value shows Standby.
            if (m_Control.m_OperationMode.dValue == 1d)
			{
                OperationalRadioButton.Checked = true;
                StandbyRadioButton.Checked = false;
			}
			else
			{
                OperationalRadioButton.Checked = false;
                StandbyRadioButton.Checked = true;
			}
            return true;
        }

        //Returns information to send back to Module after pressing OK or Apply, or if value request by CommsTree
        public bool GetXMLSettings(out string sXMLSettings)
        {
            //Create XML string in an object and send to Module

            sXMLSettings = "";
            XMLSettingsSerializer xml = new XMLSettingsSerializer();
            sXMLSettings = xml.Serialize(m_Control, 2);
            return true;
        }

        //Called prior to GetXMLSettings allowing validation before data is returned to the Module
        public bool ValidateSettings()
        {
           if (OperationalRadioButton.Checked == true)
		   {
                // Uses the same encoding SetXMLSettings reads (1 for Operational, 0 for Standby),
                // so a saved setting reloads the same radio choice; sValue holds a resource key.
                m_Control.m_OperationMode.dValue = 1d;
                m_Control.m_OperationMode.sValue = "res_control__Mode_Operational";
		   }
		   else
		   {
                m_Control.m_OperationMode.dValue = 0d;
                m_Control.m_OperationMode.sValue = "res_control__Mode_Standby";
		   }
            return true;
        }

        //Called from Module when user presses F1 or Help key and the URL is configured in the module
        public bool ShowHelp()
        {
            Help.ShowHelp(this, rm.res.GetString("res_ui_control__HelpUrl"), rm.res.GetString("res_ui_control__HelpNavigator"));
            return true;
        }

        //Used to send information/command from Module->UI
        public bool ExecuteCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode)
        {
            iReturnCode = 0;
            MessageBox.Show("ControlUI:  ExecuteCommand");
            return true;
        }

        public ControlUI()
        {
           
            InitializeComponent();

            // These must exist before the host calls ShowHelp, SetXMLSettings or GetXMLSettings,
            // because those methods use them without checks.
            rm = new global::Brinonex.Els.CommonClasses.G_RM();
            mySettings = new Properties.Settings();
            m_Control = new Brinonex.Els.CommonClasses.Control();

        }
       
       private void TestEvent_Click(object sender, EventArgs e)
        {
                     
            string param1 = "ControlUI Event";
            string param2 = "ControlUI Event";
            string param3 = "ControlUI Event";
            string param4 = "ControlUI Event";
            int commandReturn;
            if (OnCommand != null)
            {
                OnCommand(123, ref param1, ref param2, ref param3, ref param4, out commandReturn);
            }
            this.Validate();
        }

        /// <summary>
        /// The layout comes from the resource file; Standby starts checked, so it is shown until
        /// SetXMLSettings runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlUI));
            this.ModeGroupBox = new System.Windows.Forms.GroupBox();
            this.OperationalRadioButton = new System.Windows.Forms.RadioButton();
            this.StandbyRadioButton = new System.Windows.Forms.RadioButton();
            this.AutozeroButton = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.ModeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ModeGroupBox
            // 
            this.ModeGroupBox.AccessibleDescription = null;
            this.ModeGroupBox.AccessibleName = null;
            resources.ApplyResources(this.ModeGroupBox, "ModeGroupBox");
            this.ModeGroupBox.BackgroundImage = null;
            this.ModeGroupBox.Controls.Add(this.OperationalRadioButton);
            this.ModeGroupBox.Controls.Add(this.StandbyRadioButton);
            this.ModeGroupBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ModeGroupBox, null);
            this.helpProvider1.SetHelpNavigator(this.ModeGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ModeGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ModeGroupBox, null);
            this.ModeGroupBox.Name = "ModeGroupBox";
            this.helpProvider1.SetShowHelp(this.ModeGroupBox, ((bool)(resources.GetObject("ModeGroupBox.ShowHelp"))));
            this.ModeGroupBox.TabStop = false;
            // 
            // OperationalRadioButton
            // 
            this.OperationalRadioButton.AccessibleDescription = null;
            this.OperationalRadioButton.AccessibleName = null;
            resources.ApplyResources(this.OperationalRadioButton, "OperationalRadioButton");
            this.OperationalRadioButton.BackgroundImage = null;
            this.OperationalRadioButton.Font = null;
            this.helpProvider1.SetHelpKeyword(this.OperationalRadioButton, null);
            this.helpProvider1.SetHelpNavigator(this.OperationalRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("OperationalRadioButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.OperationalRadioButton, null);
            this.OperationalRadioButton.Name = "OperationalRadioButton";
            this.helpProvider1.SetShowHelp(this.OperationalRadioButton, ((bool)(resources.GetObject("OperationalRadioButton.ShowHelp"))));
            this.OperationalRadioButton.UseVisualStyleBackColor = true;
            // 
            // StandbyRadioButton
            // 
            this.StandbyRadioButton.AccessibleDescription = null;
            this.StandbyRadioButton.AccessibleName = null;
            resources.ApplyResources(this.StandbyRadioButton, "StandbyRadioButton");
            this.StandbyRadioButton.BackgroundImage = null;
            this.StandbyRadioButton.Checked = true;
            this.StandbyRadioButton.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StandbyRadioButton, null);
            this.helpProvider1.SetHelpNavigator(this.StandbyRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StandbyRadioButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StandbyRadioButton, null);
            this.StandbyRadioButton.Name = "StandbyRadioButton";
            this.helpProvider1.SetShowHelp(this.StandbyRadioButton, ((bool)(resources.GetObject("StandbyRadioButton.ShowHelp"))));
            this.StandbyRadioButton.TabStop = true;
            this.StandbyRadioButton.UseVisualStyleBackColor = true;
            // 
            // AutozeroButton
            // 
            this.AutozeroButton.AccessibleDescription = null;
            this.AutozeroButton.AccessibleName = null;
            resources.ApplyResources(this.AutozeroButton, "AutozeroButton");
            this.AutozeroButton.BackgroundImage = null;
            this.AutozeroButton.Font = null;
            this.helpProvider1.SetHelpKeyword(this.AutozeroButton, null);
            this.helpProvider1.SetHelpNavigator(this.AutozeroButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("AutozeroButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.AutozeroButton, null);
            this.AutozeroButton.Name = "AutozeroButton";
            this.helpProvider1.SetShowHelp(this.AutozeroButton, ((bool)(resources.GetObject("AutozeroButton.ShowHelp"))));
            this.AutozeroButton.UseVisualStyleBackColor = true;
            this.AutozeroButton.Click += new System.EventHandler(this.AutozeroButton_Click);
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // ControlUI
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.AutozeroButton);
            this.Controls.Add(this.ModeGroupBox);
            this.Font = null;
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this, null);
            this.Name = "ControlUI";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ModeGroupBox.ResumeLayout(false);
            this.ModeGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private void AutozeroButton_Click(object sender, EventArgs e)
        {
            int commandReturn = 0;
            string param = "";
            // OnCommand runs synchronously, so the mode group and the button stay disabled, under
            // a wait cursor, until the host returns; this blocks mode changes and a second
            // autozero while one is running.
            ModeGroupBox.Enabled = false;
            AutozeroButton.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            OnCommand(20001, ref param, ref param, ref param, ref param, out commandReturn);
            this.Cursor = Cursors.Default;
            ModeGroupBox.Enabled = true;
            AutozeroButton.Enabled = true;
            // Any negative return code shows the "not allowed" error; zero or a positive code
            // finishes silently.
            if (commandReturn < 0)
            {
                MessageBox.Show(rm.res.GetString("res_ui_control__Operation_currently_not_allowed"), rm.res.GetString("res_ui_control__Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    } // End ControlUI Class
} // End Project Namespace
