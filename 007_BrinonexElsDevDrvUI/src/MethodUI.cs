/*
 * Shows a device driver's method parameters as a Windows Forms user control that a host drives
 * through the generic UI interfaces. The host may first send command 40001 through ExecuteCommand
 * to switch to the reduced RC layout. SetXMLSettings then deserializes XML into the shared
 * m_Method object and copies its values, limits and precision into the controls and the timetable
 * grid. While the user edits, the timetable editor boxes and the grid mirror each other: selecting
 * a row loads it into the editors, and editing pushes the values back into the selected row and
 * re-sorts the grid by time. ValidateSettings rejects duplicate times and otherwise writes every
 * control back into m_Method, which GetXMLSettings then serializes for the host.
 */
using System;
using Ixlabex.DevDrvIF;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Brinonex.Els.CommonClasses;

namespace Brinonex.Els.DevDrvUI
{
    /// <summary>
    /// AutoDual makes COM generate a dual class interface for the public members, so COM clients
    /// can bind to the control's methods either early or late.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class MethodUI : System.Windows.Forms.UserControl, IDevDrvGenericUI, IDevDrvGenericUIEvents
    {

        /// <summary>
        /// Raised towards the host through the events interface; the delegate is null while no
        /// handler is attached, so every raise must check it first, as TestEvent_Click does.
        /// </summary>
        public event OnCommandEventHandler OnCommand;
        Brinonex.Els.DevDrvUI.Properties.Settings mySettings;
        /// <summary>
        /// Supplies localized strings through its res member; grid text, message boxes and help
        /// arguments are all looked up here, and the evaporator Off text it returns also marks
        /// switched-off rows in the grid.
        /// </summary>
        G_RM rm;
        private System.Windows.Forms.GroupBox AllMethodParameterGroupBox;
        private System.Windows.Forms.CheckBox AutozeroCheckBox;
        private System.Windows.Forms.GroupBox ETGroupBox;
        private System.Windows.Forms.Label ETTimeLabel;
        private System.Windows.Forms.NumericUpDown ETTimeNumericUpDown;
        private System.Windows.Forms.Button ETInsertButton;
        private System.Windows.Forms.Button ETDeleteButton;
        private System.Windows.Forms.ListBox ET_ListBox;
        private System.Windows.Forms.Label ETGasLabel;
        private System.Windows.Forms.Label ETEvapTempLabel;
        private System.Collections.SortedList ETList;
        private readonly short[] ETGainComboBoxIdx = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12};
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The one method model all members share: SetXMLSettings replaces it with the deserialized
        /// object, ValidateSettings overwrites its fields from the controls, and GetXMLSettings
        /// serializes it as it stands.
        /// </summary>
        private Brinonex.Els.CommonClasses.Method m_Method;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.GroupBox AutoZeroGroupBox;
        private System.Windows.Forms.GroupBox StopTimeGroupBox;
        private System.Windows.Forms.Label StopTimeUnitLabel;
        private System.Windows.Forms.NumericUpDown StopTimeNumericUpDown;
        private System.Windows.Forms.RadioButton AsPumpRadioButton;
        private System.Windows.Forms.RadioButton AsTimeRadioButton;
        private System.Windows.Forms.GroupBox PostTimeGroupBox;
        private System.Windows.Forms.Label PostTimeLabel;
        private System.Windows.Forms.NumericUpDown PostTimeNumericUpDown;
        public System.Windows.Forms.NumericUpDown ETLEDIntensityNumericUpDown;
        private System.Windows.Forms.Label ETLEDIntensityLabel;
        private System.Windows.Forms.NumericUpDown ETEvapTempNumericUpDown;
        private System.Windows.Forms.CheckBox PostTimeEnableCheckBox;
        private System.Windows.Forms.Label ETAutozeroLabel;
        private System.Windows.Forms.GroupBox ShutdownGroupBox;
        private System.Windows.Forms.CheckBox StandbyCheckBox;
        private System.Windows.Forms.GroupBox StoreAdditionallyGroupBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label EvapTempUnitLabel;
        private System.Windows.Forms.NumericUpDown EvapTempNumericUpDown;
        private System.Windows.Forms.Label NebTempUnitLabel;
        private System.Windows.Forms.Label EvapGasUnitLabel;
        private System.Windows.Forms.Label EvapGasLabel;
        public System.Windows.Forms.NumericUpDown EvapGastNumericUpDown;
        private System.Windows.Forms.NumericUpDown NebTempNumericUpDown;
        private System.Windows.Forms.CheckBox NebTempCheckBox;
        private System.Windows.Forms.CheckBox EvapTempCheckBox;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.NumericUpDown GainNumericUpDown;
        public System.Windows.Forms.NumericUpDown SmoothingNumericUpDown;
        private System.Windows.Forms.Label SmoothingUnitLabel;
        private System.Windows.Forms.Label SmoothingLabel;
        private System.Windows.Forms.Label LEDIntensityLabel;
        private System.Windows.Forms.Label LEDIntensityUnitLabel;
        private System.Windows.Forms.Label GainLabel;
        private System.Windows.Forms.CheckBox StoreGainCheckBox;
        private System.Windows.Forms.CheckBox StoreSmoothingCheckBox;
        private System.Windows.Forms.CheckBox StoreLEDIntensityCheckBox;
        private System.Windows.Forms.CheckBox StoreEvapGasCheckBox;
        private System.Windows.Forms.CheckBox StoreEvapTempCheckBox;
        private System.Windows.Forms.CheckBox StoreNebTempCheckBox;
        public System.Windows.Forms.NumericUpDown LEDIntensityNumericUpDown;
        public System.Windows.Forms.NumericUpDown ETGasNumericUpDown;
        public System.Windows.Forms.NumericUpDown ETGainNumericUpDown;
        private System.Windows.Forms.Label ETGainLabel;
        private System.Windows.Forms.DataGridView ETDataGridView;
        private System.Windows.Forms.NumericUpDown ETSmoothingNumericUpDown;
        private System.Windows.Forms.Label ETSmoothingLabel;
        private System.Windows.Forms.CheckBox ETAutozeroCheckBox;
        private System.Windows.Forms.CheckBox ETEvapTempCheckBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column7;
        private System.Windows.Forms.CheckBox checkBoxSilentMode;
        /// <summary>
        /// Set only by ExecuteCommand with command 40001 and read only in SetXMLSettings, so it
        /// takes effect only if that command arrives before the settings are loaded; nothing sets
        /// it back to false.
        /// </summary>
        private bool m_bDriverTypeRC = false;

		/// <summary>
		/// InitializeComponent runs first so every control exists before anything else touches it;
		/// m_Method starts as a fresh Method, so GetXMLSettings called before SetXMLSettings
		/// serializes that default object.
		/// </summary>
		public MethodUI()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            rm = new Brinonex.Els.CommonClasses.G_RM();
            mySettings = new Brinonex.Els.DevDrvUI.Properties.Settings();
            m_Method = new Brinonex.Els.CommonClasses.Method();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the designer's component container, which
			// owns the tooltip; the finalizer path leaves managed objects alone.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodUI));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.AllMethodParameterGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.EvapTempUnitLabel = new System.Windows.Forms.Label();
            this.EvapTempNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.NebTempUnitLabel = new System.Windows.Forms.Label();
            this.EvapGasUnitLabel = new System.Windows.Forms.Label();
            this.EvapGasLabel = new System.Windows.Forms.Label();
            this.EvapGastNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.NebTempNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.NebTempCheckBox = new System.Windows.Forms.CheckBox();
            this.EvapTempCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.LEDIntensityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.GainNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.SmoothingNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.SmoothingUnitLabel = new System.Windows.Forms.Label();
            this.SmoothingLabel = new System.Windows.Forms.Label();
            this.LEDIntensityLabel = new System.Windows.Forms.Label();
            this.LEDIntensityUnitLabel = new System.Windows.Forms.Label();
            this.GainLabel = new System.Windows.Forms.Label();
            this.StoreAdditionallyGroupBox = new System.Windows.Forms.GroupBox();
            this.StoreGainCheckBox = new System.Windows.Forms.CheckBox();
            this.StoreSmoothingCheckBox = new System.Windows.Forms.CheckBox();
            this.StoreLEDIntensityCheckBox = new System.Windows.Forms.CheckBox();
            this.StoreEvapGasCheckBox = new System.Windows.Forms.CheckBox();
            this.StoreEvapTempCheckBox = new System.Windows.Forms.CheckBox();
            this.StoreNebTempCheckBox = new System.Windows.Forms.CheckBox();
            this.ShutdownGroupBox = new System.Windows.Forms.GroupBox();
            this.StandbyCheckBox = new System.Windows.Forms.CheckBox();
            this.PostTimeGroupBox = new System.Windows.Forms.GroupBox();
            this.PostTimeEnableCheckBox = new System.Windows.Forms.CheckBox();
            this.PostTimeLabel = new System.Windows.Forms.Label();
            this.PostTimeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ETGroupBox = new System.Windows.Forms.GroupBox();
            this.ETEvapTempCheckBox = new System.Windows.Forms.CheckBox();
            this.ETAutozeroCheckBox = new System.Windows.Forms.CheckBox();
            this.ETSmoothingNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ETSmoothingLabel = new System.Windows.Forms.Label();
            this.ETDataGridView = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ETGainNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ETGainLabel = new System.Windows.Forms.Label();
            this.ETGasNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ETAutozeroLabel = new System.Windows.Forms.Label();
            this.ETEvapTempNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ETLEDIntensityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ETLEDIntensityLabel = new System.Windows.Forms.Label();
            this.ETGasLabel = new System.Windows.Forms.Label();
            this.ETEvapTempLabel = new System.Windows.Forms.Label();
            this.ETTimeLabel = new System.Windows.Forms.Label();
            this.ETTimeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ETInsertButton = new System.Windows.Forms.Button();
            this.ETDeleteButton = new System.Windows.Forms.Button();
            this.ET_ListBox = new System.Windows.Forms.ListBox();
            this.StopTimeGroupBox = new System.Windows.Forms.GroupBox();
            this.StopTimeUnitLabel = new System.Windows.Forms.Label();
            this.StopTimeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.AsPumpRadioButton = new System.Windows.Forms.RadioButton();
            this.AsTimeRadioButton = new System.Windows.Forms.RadioButton();
            this.AutoZeroGroupBox = new System.Windows.Forms.GroupBox();
            this.AutozeroCheckBox = new System.Windows.Forms.CheckBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.checkBoxSilentMode = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.AllMethodParameterGroupBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EvapTempNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EvapGastNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NebTempNumericUpDown)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LEDIntensityNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GainNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmoothingNumericUpDown)).BeginInit();
            this.StoreAdditionallyGroupBox.SuspendLayout();
            this.ShutdownGroupBox.SuspendLayout();
            this.PostTimeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PostTimeNumericUpDown)).BeginInit();
            this.ETGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ETSmoothingNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETGainNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETGasNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETEvapTempNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETLEDIntensityNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETTimeNumericUpDown)).BeginInit();
            this.StopTimeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StopTimeNumericUpDown)).BeginInit();
            this.AutoZeroGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AllMethodParameterGroupBox
            // 
            resources.ApplyResources(this.AllMethodParameterGroupBox, "AllMethodParameterGroupBox");
            this.AllMethodParameterGroupBox.BackgroundImage = null;
            this.AllMethodParameterGroupBox.Controls.Add(this.groupBox3);
            this.AllMethodParameterGroupBox.Controls.Add(this.groupBox2);
            this.AllMethodParameterGroupBox.Controls.Add(this.StoreAdditionallyGroupBox);
            this.AllMethodParameterGroupBox.Controls.Add(this.ShutdownGroupBox);
            this.AllMethodParameterGroupBox.Controls.Add(this.PostTimeGroupBox);
            this.AllMethodParameterGroupBox.Controls.Add(this.ETGroupBox);
            this.AllMethodParameterGroupBox.Controls.Add(this.StopTimeGroupBox);
            this.AllMethodParameterGroupBox.Controls.Add(this.AutoZeroGroupBox);
            this.AllMethodParameterGroupBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.AllMethodParameterGroupBox, resources.GetString("AllMethodParameterGroupBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.AllMethodParameterGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("AllMethodParameterGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.AllMethodParameterGroupBox, null);
            this.AllMethodParameterGroupBox.Name = "AllMethodParameterGroupBox";
            this.helpProvider1.SetShowHelp(this.AllMethodParameterGroupBox, ((bool)(resources.GetObject("AllMethodParameterGroupBox.ShowHelp"))));
            this.AllMethodParameterGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.AllMethodParameterGroupBox, resources.GetString("AllMethodParameterGroupBox.ToolTip"));
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackgroundImage = null;
            this.groupBox3.Controls.Add(this.EvapTempUnitLabel);
            this.groupBox3.Controls.Add(this.EvapTempNumericUpDown);
            this.groupBox3.Controls.Add(this.NebTempUnitLabel);
            this.groupBox3.Controls.Add(this.EvapGasUnitLabel);
            this.groupBox3.Controls.Add(this.EvapGasLabel);
            this.groupBox3.Controls.Add(this.EvapGastNumericUpDown);
            this.groupBox3.Controls.Add(this.NebTempNumericUpDown);
            this.groupBox3.Controls.Add(this.NebTempCheckBox);
            this.groupBox3.Controls.Add(this.EvapTempCheckBox);
            this.groupBox3.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox3, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox3.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox3, null);
            this.groupBox3.Name = "groupBox3";
            this.helpProvider1.SetShowHelp(this.groupBox3, ((bool)(resources.GetObject("groupBox3.ShowHelp"))));
            this.groupBox3.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox3, resources.GetString("groupBox3.ToolTip"));
            // 
            // EvapTempUnitLabel
            // 
            resources.ApplyResources(this.EvapTempUnitLabel, "EvapTempUnitLabel");
            this.EvapTempUnitLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.EvapTempUnitLabel, null);
            this.helpProvider1.SetHelpNavigator(this.EvapTempUnitLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("EvapTempUnitLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.EvapTempUnitLabel, null);
            this.EvapTempUnitLabel.Name = "EvapTempUnitLabel";
            this.helpProvider1.SetShowHelp(this.EvapTempUnitLabel, ((bool)(resources.GetObject("EvapTempUnitLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.EvapTempUnitLabel, resources.GetString("EvapTempUnitLabel.ToolTip"));
            // 
            // EvapTempNumericUpDown
            // 
            resources.ApplyResources(this.EvapTempNumericUpDown, "EvapTempNumericUpDown");
            this.EvapTempNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.EvapTempNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.EvapTempNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("EvapTempNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.EvapTempNumericUpDown, null);
            this.EvapTempNumericUpDown.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.EvapTempNumericUpDown.Name = "EvapTempNumericUpDown";
            this.helpProvider1.SetShowHelp(this.EvapTempNumericUpDown, ((bool)(resources.GetObject("EvapTempNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.EvapTempNumericUpDown, resources.GetString("EvapTempNumericUpDown.ToolTip"));
            this.EvapTempNumericUpDown.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.EvapTempNumericUpDown.ValueChanged += new System.EventHandler(this.EvapTempNumericUpDown_ValueChanged);
            // 
            // NebTempUnitLabel
            // 
            resources.ApplyResources(this.NebTempUnitLabel, "NebTempUnitLabel");
            this.NebTempUnitLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.NebTempUnitLabel, null);
            this.helpProvider1.SetHelpNavigator(this.NebTempUnitLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("NebTempUnitLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.NebTempUnitLabel, null);
            this.NebTempUnitLabel.Name = "NebTempUnitLabel";
            this.helpProvider1.SetShowHelp(this.NebTempUnitLabel, ((bool)(resources.GetObject("NebTempUnitLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.NebTempUnitLabel, resources.GetString("NebTempUnitLabel.ToolTip"));
            // 
            // EvapGasUnitLabel
            // 
            resources.ApplyResources(this.EvapGasUnitLabel, "EvapGasUnitLabel");
            this.EvapGasUnitLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.EvapGasUnitLabel, null);
            this.helpProvider1.SetHelpNavigator(this.EvapGasUnitLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("EvapGasUnitLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.EvapGasUnitLabel, null);
            this.EvapGasUnitLabel.Name = "EvapGasUnitLabel";
            this.helpProvider1.SetShowHelp(this.EvapGasUnitLabel, ((bool)(resources.GetObject("EvapGasUnitLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.EvapGasUnitLabel, resources.GetString("EvapGasUnitLabel.ToolTip"));
            // 
            // EvapGasLabel
            // 
            resources.ApplyResources(this.EvapGasLabel, "EvapGasLabel");
            this.EvapGasLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.EvapGasLabel, null);
            this.helpProvider1.SetHelpNavigator(this.EvapGasLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("EvapGasLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.EvapGasLabel, null);
            this.EvapGasLabel.Name = "EvapGasLabel";
            this.helpProvider1.SetShowHelp(this.EvapGasLabel, ((bool)(resources.GetObject("EvapGasLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.EvapGasLabel, resources.GetString("EvapGasLabel.ToolTip"));
            // 
            // EvapGastNumericUpDown
            // 
            resources.ApplyResources(this.EvapGastNumericUpDown, "EvapGastNumericUpDown");
            this.EvapGastNumericUpDown.DecimalPlaces = 2;
            this.EvapGastNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.EvapGastNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.EvapGastNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("EvapGastNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.EvapGastNumericUpDown, null);
            this.EvapGastNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.EvapGastNumericUpDown.Maximum = new decimal(new int[] {
            325,
            0,
            0,
            131072});
            this.EvapGastNumericUpDown.Minimum = new decimal(new int[] {
            9,
            0,
            0,
            65536});
            this.EvapGastNumericUpDown.Name = "EvapGastNumericUpDown";
            this.helpProvider1.SetShowHelp(this.EvapGastNumericUpDown, ((bool)(resources.GetObject("EvapGastNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.EvapGastNumericUpDown, resources.GetString("EvapGastNumericUpDown.ToolTip"));
            this.EvapGastNumericUpDown.Value = new decimal(new int[] {
            9,
            0,
            0,
            65536});
            // 
            // NebTempNumericUpDown
            // 
            resources.ApplyResources(this.NebTempNumericUpDown, "NebTempNumericUpDown");
            this.NebTempNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.NebTempNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.NebTempNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("NebTempNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.NebTempNumericUpDown, null);
            this.NebTempNumericUpDown.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.NebTempNumericUpDown.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.NebTempNumericUpDown.Name = "NebTempNumericUpDown";
            this.helpProvider1.SetShowHelp(this.NebTempNumericUpDown, ((bool)(resources.GetObject("NebTempNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.NebTempNumericUpDown, resources.GetString("NebTempNumericUpDown.ToolTip"));
            this.NebTempNumericUpDown.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            // 
            // NebTempCheckBox
            // 
            resources.ApplyResources(this.NebTempCheckBox, "NebTempCheckBox");
            this.NebTempCheckBox.BackgroundImage = null;
            this.NebTempCheckBox.Checked = true;
            this.NebTempCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.NebTempCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.NebTempCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.NebTempCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("NebTempCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.NebTempCheckBox, null);
            this.NebTempCheckBox.Name = "NebTempCheckBox";
            this.helpProvider1.SetShowHelp(this.NebTempCheckBox, ((bool)(resources.GetObject("NebTempCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.NebTempCheckBox, resources.GetString("NebTempCheckBox.ToolTip"));
            this.NebTempCheckBox.UseVisualStyleBackColor = true;
            this.NebTempCheckBox.CheckedChanged += new System.EventHandler(this.NebTempCheckBox_CheckedChanged);
            // 
            // EvapTempCheckBox
            // 
            resources.ApplyResources(this.EvapTempCheckBox, "EvapTempCheckBox");
            this.EvapTempCheckBox.BackgroundImage = null;
            this.EvapTempCheckBox.Checked = true;
            this.EvapTempCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.EvapTempCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.EvapTempCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.EvapTempCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("EvapTempCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.EvapTempCheckBox, null);
            this.EvapTempCheckBox.Name = "EvapTempCheckBox";
            this.helpProvider1.SetShowHelp(this.EvapTempCheckBox, ((bool)(resources.GetObject("EvapTempCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.EvapTempCheckBox, resources.GetString("EvapTempCheckBox.ToolTip"));
            this.EvapTempCheckBox.UseVisualStyleBackColor = true;
            this.EvapTempCheckBox.CheckedChanged += new System.EventHandler(this.EvapTempCheckBox_CheckedChanged);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.LEDIntensityNumericUpDown);
            this.groupBox2.Controls.Add(this.GainNumericUpDown);
            this.groupBox2.Controls.Add(this.SmoothingNumericUpDown);
            this.groupBox2.Controls.Add(this.SmoothingUnitLabel);
            this.groupBox2.Controls.Add(this.SmoothingLabel);
            this.groupBox2.Controls.Add(this.LEDIntensityLabel);
            this.groupBox2.Controls.Add(this.LEDIntensityUnitLabel);
            this.groupBox2.Controls.Add(this.GainLabel);
            this.groupBox2.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox2, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox2, null);
            this.groupBox2.Name = "groupBox2";
            this.helpProvider1.SetShowHelp(this.groupBox2, ((bool)(resources.GetObject("groupBox2.ShowHelp"))));
            this.groupBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox2, resources.GetString("groupBox2.ToolTip"));
            // 
            // LEDIntensityNumericUpDown
            // 
            resources.ApplyResources(this.LEDIntensityNumericUpDown, "LEDIntensityNumericUpDown");
            this.LEDIntensityNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.LEDIntensityNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.LEDIntensityNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LEDIntensityNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LEDIntensityNumericUpDown, null);
            this.LEDIntensityNumericUpDown.Name = "LEDIntensityNumericUpDown";
            this.helpProvider1.SetShowHelp(this.LEDIntensityNumericUpDown, ((bool)(resources.GetObject("LEDIntensityNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.LEDIntensityNumericUpDown, resources.GetString("LEDIntensityNumericUpDown.ToolTip"));
            this.LEDIntensityNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // GainNumericUpDown
            // 
            resources.ApplyResources(this.GainNumericUpDown, "GainNumericUpDown");
            this.GainNumericUpDown.DecimalPlaces = 1;
            this.GainNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.GainNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.GainNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("GainNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.GainNumericUpDown, null);
            this.GainNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.GainNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.GainNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.GainNumericUpDown.Name = "GainNumericUpDown";
            this.helpProvider1.SetShowHelp(this.GainNumericUpDown, ((bool)(resources.GetObject("GainNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.GainNumericUpDown, resources.GetString("GainNumericUpDown.ToolTip"));
            this.GainNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // SmoothingNumericUpDown
            // 
            resources.ApplyResources(this.SmoothingNumericUpDown, "SmoothingNumericUpDown");
            this.SmoothingNumericUpDown.DecimalPlaces = 1;
            this.SmoothingNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.SmoothingNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.SmoothingNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("SmoothingNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.SmoothingNumericUpDown, null);
            this.SmoothingNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.SmoothingNumericUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.SmoothingNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SmoothingNumericUpDown.Name = "SmoothingNumericUpDown";
            this.helpProvider1.SetShowHelp(this.SmoothingNumericUpDown, ((bool)(resources.GetObject("SmoothingNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.SmoothingNumericUpDown, resources.GetString("SmoothingNumericUpDown.ToolTip"));
            this.SmoothingNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // SmoothingUnitLabel
            // 
            resources.ApplyResources(this.SmoothingUnitLabel, "SmoothingUnitLabel");
            this.SmoothingUnitLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.SmoothingUnitLabel, null);
            this.helpProvider1.SetHelpNavigator(this.SmoothingUnitLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("SmoothingUnitLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.SmoothingUnitLabel, null);
            this.SmoothingUnitLabel.Name = "SmoothingUnitLabel";
            this.helpProvider1.SetShowHelp(this.SmoothingUnitLabel, ((bool)(resources.GetObject("SmoothingUnitLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.SmoothingUnitLabel, resources.GetString("SmoothingUnitLabel.ToolTip"));
            // 
            // SmoothingLabel
            // 
            resources.ApplyResources(this.SmoothingLabel, "SmoothingLabel");
            this.SmoothingLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.SmoothingLabel, null);
            this.helpProvider1.SetHelpNavigator(this.SmoothingLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("SmoothingLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.SmoothingLabel, null);
            this.SmoothingLabel.Name = "SmoothingLabel";
            this.helpProvider1.SetShowHelp(this.SmoothingLabel, ((bool)(resources.GetObject("SmoothingLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.SmoothingLabel, resources.GetString("SmoothingLabel.ToolTip"));
            // 
            // LEDIntensityLabel
            // 
            resources.ApplyResources(this.LEDIntensityLabel, "LEDIntensityLabel");
            this.LEDIntensityLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.LEDIntensityLabel, null);
            this.helpProvider1.SetHelpNavigator(this.LEDIntensityLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LEDIntensityLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LEDIntensityLabel, null);
            this.LEDIntensityLabel.Name = "LEDIntensityLabel";
            this.helpProvider1.SetShowHelp(this.LEDIntensityLabel, ((bool)(resources.GetObject("LEDIntensityLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.LEDIntensityLabel, resources.GetString("LEDIntensityLabel.ToolTip"));
            // 
            // LEDIntensityUnitLabel
            // 
            resources.ApplyResources(this.LEDIntensityUnitLabel, "LEDIntensityUnitLabel");
            this.LEDIntensityUnitLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.LEDIntensityUnitLabel, null);
            this.helpProvider1.SetHelpNavigator(this.LEDIntensityUnitLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LEDIntensityUnitLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LEDIntensityUnitLabel, null);
            this.LEDIntensityUnitLabel.Name = "LEDIntensityUnitLabel";
            this.helpProvider1.SetShowHelp(this.LEDIntensityUnitLabel, ((bool)(resources.GetObject("LEDIntensityUnitLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.LEDIntensityUnitLabel, resources.GetString("LEDIntensityUnitLabel.ToolTip"));
            // 
            // GainLabel
            // 
            resources.ApplyResources(this.GainLabel, "GainLabel");
            this.GainLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.GainLabel, null);
            this.helpProvider1.SetHelpNavigator(this.GainLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("GainLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.GainLabel, null);
            this.GainLabel.Name = "GainLabel";
            this.helpProvider1.SetShowHelp(this.GainLabel, ((bool)(resources.GetObject("GainLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.GainLabel, resources.GetString("GainLabel.ToolTip"));
            // 
            // StoreAdditionallyGroupBox
            // 
            resources.ApplyResources(this.StoreAdditionallyGroupBox, "StoreAdditionallyGroupBox");
            this.StoreAdditionallyGroupBox.BackgroundImage = null;
            this.StoreAdditionallyGroupBox.Controls.Add(this.StoreGainCheckBox);
            this.StoreAdditionallyGroupBox.Controls.Add(this.StoreSmoothingCheckBox);
            this.StoreAdditionallyGroupBox.Controls.Add(this.StoreLEDIntensityCheckBox);
            this.StoreAdditionallyGroupBox.Controls.Add(this.StoreEvapGasCheckBox);
            this.StoreAdditionallyGroupBox.Controls.Add(this.StoreEvapTempCheckBox);
            this.StoreAdditionallyGroupBox.Controls.Add(this.StoreNebTempCheckBox);
            this.StoreAdditionallyGroupBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StoreAdditionallyGroupBox, null);
            this.helpProvider1.SetHelpNavigator(this.StoreAdditionallyGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StoreAdditionallyGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StoreAdditionallyGroupBox, null);
            this.StoreAdditionallyGroupBox.Name = "StoreAdditionallyGroupBox";
            this.helpProvider1.SetShowHelp(this.StoreAdditionallyGroupBox, ((bool)(resources.GetObject("StoreAdditionallyGroupBox.ShowHelp"))));
            this.StoreAdditionallyGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.StoreAdditionallyGroupBox, resources.GetString("StoreAdditionallyGroupBox.ToolTip"));
            // 
            // StoreGainCheckBox
            // 
            resources.ApplyResources(this.StoreGainCheckBox, "StoreGainCheckBox");
            this.StoreGainCheckBox.BackgroundImage = null;
            this.StoreGainCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StoreGainCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.StoreGainCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StoreGainCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StoreGainCheckBox, null);
            this.StoreGainCheckBox.Name = "StoreGainCheckBox";
            this.helpProvider1.SetShowHelp(this.StoreGainCheckBox, ((bool)(resources.GetObject("StoreGainCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.StoreGainCheckBox, resources.GetString("StoreGainCheckBox.ToolTip"));
            this.StoreGainCheckBox.UseVisualStyleBackColor = true;
            // 
            // StoreSmoothingCheckBox
            // 
            resources.ApplyResources(this.StoreSmoothingCheckBox, "StoreSmoothingCheckBox");
            this.StoreSmoothingCheckBox.BackgroundImage = null;
            this.StoreSmoothingCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StoreSmoothingCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.StoreSmoothingCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StoreSmoothingCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StoreSmoothingCheckBox, null);
            this.StoreSmoothingCheckBox.Name = "StoreSmoothingCheckBox";
            this.helpProvider1.SetShowHelp(this.StoreSmoothingCheckBox, ((bool)(resources.GetObject("StoreSmoothingCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.StoreSmoothingCheckBox, resources.GetString("StoreSmoothingCheckBox.ToolTip"));
            this.StoreSmoothingCheckBox.UseVisualStyleBackColor = true;
            // 
            // StoreLEDIntensityCheckBox
            // 
            resources.ApplyResources(this.StoreLEDIntensityCheckBox, "StoreLEDIntensityCheckBox");
            this.StoreLEDIntensityCheckBox.BackgroundImage = null;
            this.StoreLEDIntensityCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StoreLEDIntensityCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.StoreLEDIntensityCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StoreLEDIntensityCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StoreLEDIntensityCheckBox, null);
            this.StoreLEDIntensityCheckBox.Name = "StoreLEDIntensityCheckBox";
            this.helpProvider1.SetShowHelp(this.StoreLEDIntensityCheckBox, ((bool)(resources.GetObject("StoreLEDIntensityCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.StoreLEDIntensityCheckBox, resources.GetString("StoreLEDIntensityCheckBox.ToolTip"));
            this.StoreLEDIntensityCheckBox.UseVisualStyleBackColor = true;
            // 
            // StoreEvapGasCheckBox
            // 
            resources.ApplyResources(this.StoreEvapGasCheckBox, "StoreEvapGasCheckBox");
            this.StoreEvapGasCheckBox.BackgroundImage = null;
            this.StoreEvapGasCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StoreEvapGasCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.StoreEvapGasCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StoreEvapGasCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StoreEvapGasCheckBox, null);
            this.StoreEvapGasCheckBox.Name = "StoreEvapGasCheckBox";
            this.helpProvider1.SetShowHelp(this.StoreEvapGasCheckBox, ((bool)(resources.GetObject("StoreEvapGasCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.StoreEvapGasCheckBox, resources.GetString("StoreEvapGasCheckBox.ToolTip"));
            this.StoreEvapGasCheckBox.UseVisualStyleBackColor = true;
            // 
            // StoreEvapTempCheckBox
            // 
            resources.ApplyResources(this.StoreEvapTempCheckBox, "StoreEvapTempCheckBox");
            this.StoreEvapTempCheckBox.BackgroundImage = null;
            this.StoreEvapTempCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StoreEvapTempCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.StoreEvapTempCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StoreEvapTempCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StoreEvapTempCheckBox, null);
            this.StoreEvapTempCheckBox.Name = "StoreEvapTempCheckBox";
            this.helpProvider1.SetShowHelp(this.StoreEvapTempCheckBox, ((bool)(resources.GetObject("StoreEvapTempCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.StoreEvapTempCheckBox, resources.GetString("StoreEvapTempCheckBox.ToolTip"));
            this.StoreEvapTempCheckBox.UseVisualStyleBackColor = true;
            // 
            // StoreNebTempCheckBox
            // 
            resources.ApplyResources(this.StoreNebTempCheckBox, "StoreNebTempCheckBox");
            this.StoreNebTempCheckBox.BackgroundImage = null;
            this.StoreNebTempCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StoreNebTempCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.StoreNebTempCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StoreNebTempCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StoreNebTempCheckBox, null);
            this.StoreNebTempCheckBox.Name = "StoreNebTempCheckBox";
            this.helpProvider1.SetShowHelp(this.StoreNebTempCheckBox, ((bool)(resources.GetObject("StoreNebTempCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.StoreNebTempCheckBox, resources.GetString("StoreNebTempCheckBox.ToolTip"));
            this.StoreNebTempCheckBox.UseVisualStyleBackColor = true;
            // 
            // ShutdownGroupBox
            // 
            resources.ApplyResources(this.ShutdownGroupBox, "ShutdownGroupBox");
            this.ShutdownGroupBox.BackgroundImage = null;
            this.ShutdownGroupBox.Controls.Add(this.StandbyCheckBox);
            this.ShutdownGroupBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ShutdownGroupBox, null);
            this.helpProvider1.SetHelpNavigator(this.ShutdownGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ShutdownGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ShutdownGroupBox, null);
            this.ShutdownGroupBox.Name = "ShutdownGroupBox";
            this.helpProvider1.SetShowHelp(this.ShutdownGroupBox, ((bool)(resources.GetObject("ShutdownGroupBox.ShowHelp"))));
            this.ShutdownGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.ShutdownGroupBox, resources.GetString("ShutdownGroupBox.ToolTip"));
            // 
            // StandbyCheckBox
            // 
            resources.ApplyResources(this.StandbyCheckBox, "StandbyCheckBox");
            this.StandbyCheckBox.BackgroundImage = null;
            this.StandbyCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StandbyCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.StandbyCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StandbyCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StandbyCheckBox, null);
            this.StandbyCheckBox.Name = "StandbyCheckBox";
            this.helpProvider1.SetShowHelp(this.StandbyCheckBox, ((bool)(resources.GetObject("StandbyCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.StandbyCheckBox, resources.GetString("StandbyCheckBox.ToolTip"));
            // 
            // PostTimeGroupBox
            // 
            resources.ApplyResources(this.PostTimeGroupBox, "PostTimeGroupBox");
            this.PostTimeGroupBox.BackgroundImage = null;
            this.PostTimeGroupBox.Controls.Add(this.PostTimeEnableCheckBox);
            this.PostTimeGroupBox.Controls.Add(this.PostTimeLabel);
            this.PostTimeGroupBox.Controls.Add(this.PostTimeNumericUpDown);
            this.PostTimeGroupBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.PostTimeGroupBox, null);
            this.helpProvider1.SetHelpNavigator(this.PostTimeGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("PostTimeGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.PostTimeGroupBox, null);
            this.PostTimeGroupBox.Name = "PostTimeGroupBox";
            this.helpProvider1.SetShowHelp(this.PostTimeGroupBox, ((bool)(resources.GetObject("PostTimeGroupBox.ShowHelp"))));
            this.PostTimeGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.PostTimeGroupBox, resources.GetString("PostTimeGroupBox.ToolTip"));
            // 
            // PostTimeEnableCheckBox
            // 
            resources.ApplyResources(this.PostTimeEnableCheckBox, "PostTimeEnableCheckBox");
            this.PostTimeEnableCheckBox.BackgroundImage = null;
            this.PostTimeEnableCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.PostTimeEnableCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.PostTimeEnableCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("PostTimeEnableCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.PostTimeEnableCheckBox, null);
            this.PostTimeEnableCheckBox.Name = "PostTimeEnableCheckBox";
            this.helpProvider1.SetShowHelp(this.PostTimeEnableCheckBox, ((bool)(resources.GetObject("PostTimeEnableCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.PostTimeEnableCheckBox, resources.GetString("PostTimeEnableCheckBox.ToolTip"));
            this.PostTimeEnableCheckBox.UseVisualStyleBackColor = true;
            this.PostTimeEnableCheckBox.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // PostTimeLabel
            // 
            resources.ApplyResources(this.PostTimeLabel, "PostTimeLabel");
            this.PostTimeLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.PostTimeLabel, null);
            this.helpProvider1.SetHelpNavigator(this.PostTimeLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("PostTimeLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.PostTimeLabel, null);
            this.PostTimeLabel.Name = "PostTimeLabel";
            this.helpProvider1.SetShowHelp(this.PostTimeLabel, ((bool)(resources.GetObject("PostTimeLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.PostTimeLabel, resources.GetString("PostTimeLabel.ToolTip"));
            // 
            // PostTimeNumericUpDown
            // 
            resources.ApplyResources(this.PostTimeNumericUpDown, "PostTimeNumericUpDown");
            this.PostTimeNumericUpDown.DecimalPlaces = 2;
            this.PostTimeNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.PostTimeNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.PostTimeNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("PostTimeNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.PostTimeNumericUpDown, null);
            this.PostTimeNumericUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.PostTimeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.PostTimeNumericUpDown.Name = "PostTimeNumericUpDown";
            this.helpProvider1.SetShowHelp(this.PostTimeNumericUpDown, ((bool)(resources.GetObject("PostTimeNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.PostTimeNumericUpDown, resources.GetString("PostTimeNumericUpDown.ToolTip"));
            this.PostTimeNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ETGroupBox
            // 
            resources.ApplyResources(this.ETGroupBox, "ETGroupBox");
            this.ETGroupBox.BackgroundImage = null;
            this.ETGroupBox.Controls.Add(this.ETEvapTempCheckBox);
            this.ETGroupBox.Controls.Add(this.ETAutozeroCheckBox);
            this.ETGroupBox.Controls.Add(this.ETSmoothingNumericUpDown);
            this.ETGroupBox.Controls.Add(this.ETSmoothingLabel);
            this.ETGroupBox.Controls.Add(this.ETDataGridView);
            this.ETGroupBox.Controls.Add(this.ETGainNumericUpDown);
            this.ETGroupBox.Controls.Add(this.ETGainLabel);
            this.ETGroupBox.Controls.Add(this.ETGasNumericUpDown);
            this.ETGroupBox.Controls.Add(this.ETAutozeroLabel);
            this.ETGroupBox.Controls.Add(this.ETEvapTempNumericUpDown);
            this.ETGroupBox.Controls.Add(this.ETLEDIntensityNumericUpDown);
            this.ETGroupBox.Controls.Add(this.ETLEDIntensityLabel);
            this.ETGroupBox.Controls.Add(this.ETGasLabel);
            this.ETGroupBox.Controls.Add(this.ETEvapTempLabel);
            this.ETGroupBox.Controls.Add(this.ETTimeLabel);
            this.ETGroupBox.Controls.Add(this.ETTimeNumericUpDown);
            this.ETGroupBox.Controls.Add(this.ETInsertButton);
            this.ETGroupBox.Controls.Add(this.ETDeleteButton);
            this.ETGroupBox.Controls.Add(this.ET_ListBox);
            this.ETGroupBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETGroupBox, resources.GetString("ETGroupBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.ETGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETGroupBox, null);
            this.ETGroupBox.Name = "ETGroupBox";
            this.helpProvider1.SetShowHelp(this.ETGroupBox, ((bool)(resources.GetObject("ETGroupBox.ShowHelp"))));
            this.ETGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.ETGroupBox, resources.GetString("ETGroupBox.ToolTip"));
            // 
            // ETEvapTempCheckBox
            // 
            resources.ApplyResources(this.ETEvapTempCheckBox, "ETEvapTempCheckBox");
            this.ETEvapTempCheckBox.BackgroundImage = null;
            this.ETEvapTempCheckBox.Checked = true;
            this.ETEvapTempCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ETEvapTempCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETEvapTempCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.ETEvapTempCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETEvapTempCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETEvapTempCheckBox, null);
            this.ETEvapTempCheckBox.Name = "ETEvapTempCheckBox";
            this.helpProvider1.SetShowHelp(this.ETEvapTempCheckBox, ((bool)(resources.GetObject("ETEvapTempCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETEvapTempCheckBox, resources.GetString("ETEvapTempCheckBox.ToolTip"));
            this.ETEvapTempCheckBox.UseVisualStyleBackColor = true;
            this.ETEvapTempCheckBox.Click += new System.EventHandler(this.ET_ValueChanged);
            this.ETEvapTempCheckBox.CheckedChanged += new System.EventHandler(this.ETEvapTempCheckBox_CheckedChanged);
            // 
            // ETAutozeroCheckBox
            // 
            resources.ApplyResources(this.ETAutozeroCheckBox, "ETAutozeroCheckBox");
            this.ETAutozeroCheckBox.BackgroundImage = null;
            this.ETAutozeroCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETAutozeroCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.ETAutozeroCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETAutozeroCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETAutozeroCheckBox, null);
            this.ETAutozeroCheckBox.Name = "ETAutozeroCheckBox";
            this.helpProvider1.SetShowHelp(this.ETAutozeroCheckBox, ((bool)(resources.GetObject("ETAutozeroCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETAutozeroCheckBox, resources.GetString("ETAutozeroCheckBox.ToolTip"));
            this.ETAutozeroCheckBox.UseVisualStyleBackColor = true;
            this.ETAutozeroCheckBox.CheckedChanged += new System.EventHandler(this.ET_ValueChanged);
            // 
            // ETSmoothingNumericUpDown
            // 
            resources.ApplyResources(this.ETSmoothingNumericUpDown, "ETSmoothingNumericUpDown");
            this.ETSmoothingNumericUpDown.DecimalPlaces = 1;
            this.ETSmoothingNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETSmoothingNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.ETSmoothingNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETSmoothingNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETSmoothingNumericUpDown, null);
            this.ETSmoothingNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.ETSmoothingNumericUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.ETSmoothingNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ETSmoothingNumericUpDown.Name = "ETSmoothingNumericUpDown";
            this.helpProvider1.SetShowHelp(this.ETSmoothingNumericUpDown, ((bool)(resources.GetObject("ETSmoothingNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETSmoothingNumericUpDown, resources.GetString("ETSmoothingNumericUpDown.ToolTip"));
            this.ETSmoothingNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ETSmoothingNumericUpDown.Leave += new System.EventHandler(this.ET_ValueChanged);
            this.ETSmoothingNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ET_ValueChanged);
            // 
            // ETSmoothingLabel
            // 
            resources.ApplyResources(this.ETSmoothingLabel, "ETSmoothingLabel");
            this.ETSmoothingLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETSmoothingLabel, null);
            this.helpProvider1.SetHelpNavigator(this.ETSmoothingLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETSmoothingLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETSmoothingLabel, null);
            this.ETSmoothingLabel.Name = "ETSmoothingLabel";
            this.helpProvider1.SetShowHelp(this.ETSmoothingLabel, ((bool)(resources.GetObject("ETSmoothingLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETSmoothingLabel, resources.GetString("ETSmoothingLabel.ToolTip"));
            // 
            // ETDataGridView
            // 
            resources.ApplyResources(this.ETDataGridView, "ETDataGridView");
            this.ETDataGridView.AllowUserToAddRows = false;
            this.ETDataGridView.AllowUserToDeleteRows = false;
            this.ETDataGridView.AllowUserToResizeColumns = false;
            this.ETDataGridView.AllowUserToResizeRows = false;
            this.ETDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.ETDataGridView.BackgroundImage = null;
            this.ETDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ETDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ETDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7});
            this.ETDataGridView.Font = null;
            this.ETDataGridView.GridColor = System.Drawing.SystemColors.Control;
            this.helpProvider1.SetHelpKeyword(this.ETDataGridView, null);
            this.helpProvider1.SetHelpNavigator(this.ETDataGridView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETDataGridView.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETDataGridView, null);
            this.ETDataGridView.MultiSelect = false;
            this.ETDataGridView.Name = "ETDataGridView";
            this.ETDataGridView.ReadOnly = true;
            this.ETDataGridView.RowHeadersVisible = false;
            this.ETDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ETDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.helpProvider1.SetShowHelp(this.ETDataGridView, ((bool)(resources.GetObject("ETDataGridView.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETDataGridView, resources.GetString("ETDataGridView.ToolTip"));
            this.ETDataGridView.SelectionChanged += new System.EventHandler(this.ETDataGridView_SelectionChanged);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.Format = "N1";
            dataGridViewCellStyle1.NullValue = "0";
            this.Column1.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = "30";
            this.Column2.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column2.Frozen = true;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = "1,6";
            this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column3.Frozen = true;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = "80";
            this.Column4.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column4.Frozen = true;
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column5
            // 
            dataGridViewCellStyle5.Format = "N1";
            dataGridViewCellStyle5.NullValue = "1,0";
            this.Column5.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column5.Frozen = true;
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column6
            // 
            dataGridViewCellStyle6.Format = "N1";
            dataGridViewCellStyle6.NullValue = "20";
            this.Column6.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column6.Frozen = true;
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column7
            // 
            resources.ApplyResources(this.Column7, "Column7");
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // ETGainNumericUpDown
            // 
            resources.ApplyResources(this.ETGainNumericUpDown, "ETGainNumericUpDown");
            this.ETGainNumericUpDown.DecimalPlaces = 1;
            this.ETGainNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETGainNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.ETGainNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETGainNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETGainNumericUpDown, null);
            this.ETGainNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.ETGainNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.ETGainNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ETGainNumericUpDown.Name = "ETGainNumericUpDown";
            this.helpProvider1.SetShowHelp(this.ETGainNumericUpDown, ((bool)(resources.GetObject("ETGainNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETGainNumericUpDown, resources.GetString("ETGainNumericUpDown.ToolTip"));
            this.ETGainNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ETGainNumericUpDown.Leave += new System.EventHandler(this.ET_ValueChanged);
            this.ETGainNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ET_ValueChanged);
            // 
            // ETGainLabel
            // 
            resources.ApplyResources(this.ETGainLabel, "ETGainLabel");
            this.ETGainLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETGainLabel, null);
            this.helpProvider1.SetHelpNavigator(this.ETGainLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETGainLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETGainLabel, null);
            this.ETGainLabel.Name = "ETGainLabel";
            this.helpProvider1.SetShowHelp(this.ETGainLabel, ((bool)(resources.GetObject("ETGainLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETGainLabel, resources.GetString("ETGainLabel.ToolTip"));
            // 
            // ETGasNumericUpDown
            // 
            resources.ApplyResources(this.ETGasNumericUpDown, "ETGasNumericUpDown");
            this.ETGasNumericUpDown.DecimalPlaces = 2;
            this.ETGasNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETGasNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.ETGasNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETGasNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETGasNumericUpDown, null);
            this.ETGasNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.ETGasNumericUpDown.Maximum = new decimal(new int[] {
            325,
            0,
            0,
            131072});
            this.ETGasNumericUpDown.Minimum = new decimal(new int[] {
            9,
            0,
            0,
            65536});
            this.ETGasNumericUpDown.Name = "ETGasNumericUpDown";
            this.helpProvider1.SetShowHelp(this.ETGasNumericUpDown, ((bool)(resources.GetObject("ETGasNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETGasNumericUpDown, resources.GetString("ETGasNumericUpDown.ToolTip"));
            this.ETGasNumericUpDown.Value = new decimal(new int[] {
            9,
            0,
            0,
            65536});
            this.ETGasNumericUpDown.Leave += new System.EventHandler(this.ET_ValueChanged);
            this.ETGasNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ET_ValueChanged);
            // 
            // ETAutozeroLabel
            // 
            resources.ApplyResources(this.ETAutozeroLabel, "ETAutozeroLabel");
            this.ETAutozeroLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETAutozeroLabel, null);
            this.helpProvider1.SetHelpNavigator(this.ETAutozeroLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETAutozeroLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETAutozeroLabel, null);
            this.ETAutozeroLabel.Name = "ETAutozeroLabel";
            this.helpProvider1.SetShowHelp(this.ETAutozeroLabel, ((bool)(resources.GetObject("ETAutozeroLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETAutozeroLabel, resources.GetString("ETAutozeroLabel.ToolTip"));
            // 
            // ETEvapTempNumericUpDown
            // 
            resources.ApplyResources(this.ETEvapTempNumericUpDown, "ETEvapTempNumericUpDown");
            this.ETEvapTempNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETEvapTempNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.ETEvapTempNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETEvapTempNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETEvapTempNumericUpDown, null);
            this.ETEvapTempNumericUpDown.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.ETEvapTempNumericUpDown.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.ETEvapTempNumericUpDown.Name = "ETEvapTempNumericUpDown";
            this.helpProvider1.SetShowHelp(this.ETEvapTempNumericUpDown, ((bool)(resources.GetObject("ETEvapTempNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETEvapTempNumericUpDown, resources.GetString("ETEvapTempNumericUpDown.ToolTip"));
            this.ETEvapTempNumericUpDown.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.ETEvapTempNumericUpDown.Leave += new System.EventHandler(this.ET_ValueChanged);
            this.ETEvapTempNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ET_ValueChanged);
            // 
            // ETLEDIntensityNumericUpDown
            // 
            resources.ApplyResources(this.ETLEDIntensityNumericUpDown, "ETLEDIntensityNumericUpDown");
            this.ETLEDIntensityNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETLEDIntensityNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.ETLEDIntensityNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETLEDIntensityNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETLEDIntensityNumericUpDown, null);
            this.ETLEDIntensityNumericUpDown.Name = "ETLEDIntensityNumericUpDown";
            this.helpProvider1.SetShowHelp(this.ETLEDIntensityNumericUpDown, ((bool)(resources.GetObject("ETLEDIntensityNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETLEDIntensityNumericUpDown, resources.GetString("ETLEDIntensityNumericUpDown.ToolTip"));
            this.ETLEDIntensityNumericUpDown.Leave += new System.EventHandler(this.ET_ValueChanged);
            this.ETLEDIntensityNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ET_ValueChanged);
            // 
            // ETLEDIntensityLabel
            // 
            resources.ApplyResources(this.ETLEDIntensityLabel, "ETLEDIntensityLabel");
            this.ETLEDIntensityLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETLEDIntensityLabel, null);
            this.helpProvider1.SetHelpNavigator(this.ETLEDIntensityLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETLEDIntensityLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETLEDIntensityLabel, null);
            this.ETLEDIntensityLabel.Name = "ETLEDIntensityLabel";
            this.helpProvider1.SetShowHelp(this.ETLEDIntensityLabel, ((bool)(resources.GetObject("ETLEDIntensityLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETLEDIntensityLabel, resources.GetString("ETLEDIntensityLabel.ToolTip"));
            // 
            // ETGasLabel
            // 
            resources.ApplyResources(this.ETGasLabel, "ETGasLabel");
            this.ETGasLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETGasLabel, null);
            this.helpProvider1.SetHelpNavigator(this.ETGasLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETGasLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETGasLabel, null);
            this.ETGasLabel.Name = "ETGasLabel";
            this.helpProvider1.SetShowHelp(this.ETGasLabel, ((bool)(resources.GetObject("ETGasLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETGasLabel, resources.GetString("ETGasLabel.ToolTip"));
            // 
            // ETEvapTempLabel
            // 
            resources.ApplyResources(this.ETEvapTempLabel, "ETEvapTempLabel");
            this.ETEvapTempLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETEvapTempLabel, null);
            this.helpProvider1.SetHelpNavigator(this.ETEvapTempLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETEvapTempLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETEvapTempLabel, null);
            this.ETEvapTempLabel.Name = "ETEvapTempLabel";
            this.helpProvider1.SetShowHelp(this.ETEvapTempLabel, ((bool)(resources.GetObject("ETEvapTempLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETEvapTempLabel, resources.GetString("ETEvapTempLabel.ToolTip"));
            // 
            // ETTimeLabel
            // 
            resources.ApplyResources(this.ETTimeLabel, "ETTimeLabel");
            this.ETTimeLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETTimeLabel, null);
            this.helpProvider1.SetHelpNavigator(this.ETTimeLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETTimeLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETTimeLabel, null);
            this.ETTimeLabel.Name = "ETTimeLabel";
            this.helpProvider1.SetShowHelp(this.ETTimeLabel, ((bool)(resources.GetObject("ETTimeLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETTimeLabel, resources.GetString("ETTimeLabel.ToolTip"));
            // 
            // ETTimeNumericUpDown
            // 
            resources.ApplyResources(this.ETTimeNumericUpDown, "ETTimeNumericUpDown");
            this.ETTimeNumericUpDown.DecimalPlaces = 1;
            this.ETTimeNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETTimeNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.ETTimeNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETTimeNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETTimeNumericUpDown, null);
            this.ETTimeNumericUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.ETTimeNumericUpDown.Name = "ETTimeNumericUpDown";
            this.helpProvider1.SetShowHelp(this.ETTimeNumericUpDown, ((bool)(resources.GetObject("ETTimeNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETTimeNumericUpDown, resources.GetString("ETTimeNumericUpDown.ToolTip"));
            this.ETTimeNumericUpDown.Leave += new System.EventHandler(this.ET_ValueChanged);
            this.ETTimeNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ET_ValueChanged);
            // 
            // ETInsertButton
            // 
            resources.ApplyResources(this.ETInsertButton, "ETInsertButton");
            this.ETInsertButton.BackgroundImage = null;
            this.ETInsertButton.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETInsertButton, null);
            this.helpProvider1.SetHelpNavigator(this.ETInsertButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETInsertButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETInsertButton, null);
            this.ETInsertButton.Name = "ETInsertButton";
            this.helpProvider1.SetShowHelp(this.ETInsertButton, ((bool)(resources.GetObject("ETInsertButton.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETInsertButton, resources.GetString("ETInsertButton.ToolTip"));
            this.ETInsertButton.Click += new System.EventHandler(this.ETInsertButton_Click);
            // 
            // ETDeleteButton
            // 
            resources.ApplyResources(this.ETDeleteButton, "ETDeleteButton");
            this.ETDeleteButton.BackgroundImage = null;
            this.ETDeleteButton.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ETDeleteButton, null);
            this.helpProvider1.SetHelpNavigator(this.ETDeleteButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ETDeleteButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ETDeleteButton, null);
            this.ETDeleteButton.Name = "ETDeleteButton";
            this.helpProvider1.SetShowHelp(this.ETDeleteButton, ((bool)(resources.GetObject("ETDeleteButton.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ETDeleteButton, resources.GetString("ETDeleteButton.ToolTip"));
            this.ETDeleteButton.Click += new System.EventHandler(this.ETDeleteButton_Click);
            // 
            // ET_ListBox
            // 
            resources.ApplyResources(this.ET_ListBox, "ET_ListBox");
            this.ET_ListBox.BackgroundImage = null;
            this.ET_ListBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.ET_ListBox, null);
            this.helpProvider1.SetHelpNavigator(this.ET_ListBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ET_ListBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ET_ListBox, null);
            this.ET_ListBox.Items.AddRange(new object[] {
            resources.GetString("ET_ListBox.Items")});
            this.ET_ListBox.Name = "ET_ListBox";
            this.helpProvider1.SetShowHelp(this.ET_ListBox, ((bool)(resources.GetObject("ET_ListBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.ET_ListBox, resources.GetString("ET_ListBox.ToolTip"));
            this.ET_ListBox.SelectedIndexChanged += new System.EventHandler(this.ET_ListBox_SelectedIndexChanged);
            // 
            // StopTimeGroupBox
            // 
            resources.ApplyResources(this.StopTimeGroupBox, "StopTimeGroupBox");
            this.StopTimeGroupBox.BackgroundImage = null;
            this.StopTimeGroupBox.Controls.Add(this.StopTimeUnitLabel);
            this.StopTimeGroupBox.Controls.Add(this.StopTimeNumericUpDown);
            this.StopTimeGroupBox.Controls.Add(this.AsPumpRadioButton);
            this.StopTimeGroupBox.Controls.Add(this.AsTimeRadioButton);
            this.StopTimeGroupBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StopTimeGroupBox, null);
            this.helpProvider1.SetHelpNavigator(this.StopTimeGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StopTimeGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StopTimeGroupBox, null);
            this.StopTimeGroupBox.Name = "StopTimeGroupBox";
            this.helpProvider1.SetShowHelp(this.StopTimeGroupBox, ((bool)(resources.GetObject("StopTimeGroupBox.ShowHelp"))));
            this.StopTimeGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.StopTimeGroupBox, resources.GetString("StopTimeGroupBox.ToolTip"));
            // 
            // StopTimeUnitLabel
            // 
            resources.ApplyResources(this.StopTimeUnitLabel, "StopTimeUnitLabel");
            this.StopTimeUnitLabel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StopTimeUnitLabel, null);
            this.helpProvider1.SetHelpNavigator(this.StopTimeUnitLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StopTimeUnitLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StopTimeUnitLabel, null);
            this.StopTimeUnitLabel.Name = "StopTimeUnitLabel";
            this.helpProvider1.SetShowHelp(this.StopTimeUnitLabel, ((bool)(resources.GetObject("StopTimeUnitLabel.ShowHelp"))));
            this.toolTip1.SetToolTip(this.StopTimeUnitLabel, resources.GetString("StopTimeUnitLabel.ToolTip"));
            // 
            // StopTimeNumericUpDown
            // 
            resources.ApplyResources(this.StopTimeNumericUpDown, "StopTimeNumericUpDown");
            this.StopTimeNumericUpDown.DecimalPlaces = 2;
            this.StopTimeNumericUpDown.Font = null;
            this.helpProvider1.SetHelpKeyword(this.StopTimeNumericUpDown, null);
            this.helpProvider1.SetHelpNavigator(this.StopTimeNumericUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("StopTimeNumericUpDown.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.StopTimeNumericUpDown, null);
            this.StopTimeNumericUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.StopTimeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.StopTimeNumericUpDown.Name = "StopTimeNumericUpDown";
            this.helpProvider1.SetShowHelp(this.StopTimeNumericUpDown, ((bool)(resources.GetObject("StopTimeNumericUpDown.ShowHelp"))));
            this.toolTip1.SetToolTip(this.StopTimeNumericUpDown, resources.GetString("StopTimeNumericUpDown.ToolTip"));
            this.StopTimeNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // AsPumpRadioButton
            // 
            resources.ApplyResources(this.AsPumpRadioButton, "AsPumpRadioButton");
            this.AsPumpRadioButton.BackgroundImage = null;
            this.AsPumpRadioButton.Checked = true;
            this.AsPumpRadioButton.Font = null;
            this.helpProvider1.SetHelpKeyword(this.AsPumpRadioButton, null);
            this.helpProvider1.SetHelpNavigator(this.AsPumpRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("AsPumpRadioButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.AsPumpRadioButton, null);
            this.AsPumpRadioButton.Name = "AsPumpRadioButton";
            this.helpProvider1.SetShowHelp(this.AsPumpRadioButton, ((bool)(resources.GetObject("AsPumpRadioButton.ShowHelp"))));
            this.AsPumpRadioButton.TabStop = true;
            this.toolTip1.SetToolTip(this.AsPumpRadioButton, resources.GetString("AsPumpRadioButton.ToolTip"));
            this.AsPumpRadioButton.UseVisualStyleBackColor = true;
            // 
            // AsTimeRadioButton
            // 
            resources.ApplyResources(this.AsTimeRadioButton, "AsTimeRadioButton");
            this.AsTimeRadioButton.BackgroundImage = null;
            this.AsTimeRadioButton.Font = null;
            this.helpProvider1.SetHelpKeyword(this.AsTimeRadioButton, null);
            this.helpProvider1.SetHelpNavigator(this.AsTimeRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("AsTimeRadioButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.AsTimeRadioButton, null);
            this.AsTimeRadioButton.Name = "AsTimeRadioButton";
            this.helpProvider1.SetShowHelp(this.AsTimeRadioButton, ((bool)(resources.GetObject("AsTimeRadioButton.ShowHelp"))));
            this.toolTip1.SetToolTip(this.AsTimeRadioButton, resources.GetString("AsTimeRadioButton.ToolTip"));
            this.AsTimeRadioButton.UseVisualStyleBackColor = true;
            this.AsTimeRadioButton.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // AutoZeroGroupBox
            // 
            resources.ApplyResources(this.AutoZeroGroupBox, "AutoZeroGroupBox");
            this.AutoZeroGroupBox.BackgroundImage = null;
            this.AutoZeroGroupBox.Controls.Add(this.AutozeroCheckBox);
            this.AutoZeroGroupBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.AutoZeroGroupBox, null);
            this.helpProvider1.SetHelpNavigator(this.AutoZeroGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("AutoZeroGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.AutoZeroGroupBox, null);
            this.AutoZeroGroupBox.Name = "AutoZeroGroupBox";
            this.helpProvider1.SetShowHelp(this.AutoZeroGroupBox, ((bool)(resources.GetObject("AutoZeroGroupBox.ShowHelp"))));
            this.AutoZeroGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.AutoZeroGroupBox, resources.GetString("AutoZeroGroupBox.ToolTip"));
            // 
            // AutozeroCheckBox
            // 
            resources.ApplyResources(this.AutozeroCheckBox, "AutozeroCheckBox");
            this.AutozeroCheckBox.BackgroundImage = null;
            this.AutozeroCheckBox.Font = null;
            this.helpProvider1.SetHelpKeyword(this.AutozeroCheckBox, null);
            this.helpProvider1.SetHelpNavigator(this.AutozeroCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("AutozeroCheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.AutozeroCheckBox, null);
            this.AutozeroCheckBox.Name = "AutozeroCheckBox";
            this.helpProvider1.SetShowHelp(this.AutozeroCheckBox, ((bool)(resources.GetObject("AutozeroCheckBox.ShowHelp"))));
            this.toolTip1.SetToolTip(this.AutozeroCheckBox, resources.GetString("AutozeroCheckBox.ToolTip"));
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // checkBoxSilentMode
            // 
            resources.ApplyResources(this.checkBoxSilentMode, "checkBoxSilentMode");
            this.checkBoxSilentMode.BackgroundImage = null;
            this.checkBoxSilentMode.Font = null;
            this.helpProvider1.SetHelpKeyword(this.checkBoxSilentMode, null);
            this.helpProvider1.SetHelpNavigator(this.checkBoxSilentMode, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("checkBoxSilentMode.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.checkBoxSilentMode, null);
            this.checkBoxSilentMode.Name = "checkBoxSilentMode";
            this.helpProvider1.SetShowHelp(this.checkBoxSilentMode, ((bool)(resources.GetObject("checkBoxSilentMode.ShowHelp"))));
            this.toolTip1.SetToolTip(this.checkBoxSilentMode, resources.GetString("checkBoxSilentMode.ToolTip"));
            this.checkBoxSilentMode.UseVisualStyleBackColor = true;
            this.checkBoxSilentMode.CheckedChanged += new System.EventHandler(this.checkBoxSilentMode_CheckedChanged);
            // 
            // MethodUI
            // 
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.checkBoxSilentMode);
            this.Controls.Add(this.AllMethodParameterGroupBox);
            this.Font = null;
            this.helpProvider1.SetHelpKeyword(this, null);
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this, null);
            this.Name = "MethodUI";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.MethodUI_Load);
            this.AllMethodParameterGroupBox.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EvapTempNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EvapGastNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NebTempNumericUpDown)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LEDIntensityNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GainNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmoothingNumericUpDown)).EndInit();
            this.StoreAdditionallyGroupBox.ResumeLayout(false);
            this.StoreAdditionallyGroupBox.PerformLayout();
            this.ShutdownGroupBox.ResumeLayout(false);
            this.PostTimeGroupBox.ResumeLayout(false);
            this.PostTimeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PostTimeNumericUpDown)).EndInit();
            this.ETGroupBox.ResumeLayout(false);
            this.ETGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ETSmoothingNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETGainNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETGasNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETEvapTempNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETLEDIntensityNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ETTimeNumericUpDown)).EndInit();
            this.StopTimeGroupBox.ResumeLayout(false);
            this.StopTimeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StopTimeNumericUpDown)).EndInit();
            this.AutoZeroGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// Fills the control from the host's XML. Order matters here: each numeric box gets its
		/// limits and precision before its value, and the timetable editors get their defaults
		/// before grid rows are added. The returned flag is the deserializer's result, but the
		/// controls are filled from m_Method even when it is false.
		/// </summary>
		public bool SetXMLSettings(string sXMLSettings)
		{
            bool bOK = false;
            XMLSettingsSerializer SerializerObj = new XMLSettingsSerializer();

            // Load UI with data received from core
            object o = (object)m_Method;
            // Deserialize takes its target by ref as object, so m_Method is boxed into o and the
            // possibly replaced object is cast back on the next line.
            bOK = SerializerObj.Deserialize(sXMLSettings, ref o, 0);
            m_Method = (Brinonex.Els.CommonClasses.Method)o;

            // In RC mode the stop is always time-based: the pump/time choice is forced to time and
            // hidden, and the saved UseMasterStoptime is ignored.
            if (this.m_bDriverTypeRC)
            {
                // Hide time/pump selection
                this.AsTimeRadioButton.Checked = true;
                this.AsPumpRadioButton.Checked = false;
                this.AsTimeRadioButton.Visible = false;
                this.AsPumpRadioButton.Visible = false;
                // Center time control within box
                int iTemp = this.StopTimeGroupBox.Height / 2;
                // Puts the box's bottom edge on the group's vertical midline; for a group 60
                // pixels high and a box 20 high, iTemp is 30 and Top becomes 10.
                this.StopTimeNumericUpDown.Top = iTemp - this.StopTimeNumericUpDown.Height;
                this.StopTimeUnitLabel.Top = iTemp - this.StopTimeUnitLabel.Height;
                // Stoptime must lie in the designer range of 0.1 to 99999, because NumericUpDown
                // throws ArgumentOutOfRangeException for a Value outside Minimum and Maximum.
                this.StopTimeNumericUpDown.Value = (decimal)m_Method.m_MethodParams.Stoptime.dValue;
                this.StopTimeNumericUpDown.Enabled = true;
            }
            else
            {
                // UseMasterStoptime 0 means the run stops by time, and any other value means it
                // follows the pump. Setting Checked also fires radioButton1_CheckedChanged, but
                // Enabled is still set directly because no event fires when the state is already
                // the same.
                if (m_Method.m_MethodParams.UseMasterStoptime.dValue == 0)
                {
                    AsTimeRadioButton.Checked = true;
                    AsPumpRadioButton.Checked = false;
                    StopTimeNumericUpDown.Value = (decimal)m_Method.m_MethodParams.Stoptime.dValue;
                    StopTimeNumericUpDown.Enabled = true;
                }
                else
                {
                    AsTimeRadioButton.Checked = false;
                    AsPumpRadioButton.Checked = true;
                    StopTimeNumericUpDown.Value = (decimal)m_Method.m_MethodParams.Stoptime.dValue;
                    StopTimeNumericUpDown.Enabled = false;
                }
            }
            // Only exactly 1 counts as enabled. The post time value is loaded in both branches, so
            // it survives being switched off and on again, and Enabled is set directly because
            // checkBox3_CheckedChanged runs only when Checked actually changes.
            if (m_Method.m_MethodParams.UsePosttime.dValue == 1)
            {
                PostTimeEnableCheckBox.Checked = true;
                PostTimeNumericUpDown.Value = (decimal)m_Method.m_MethodParams.Posttime.dValue;
                PostTimeNumericUpDown.Enabled = true;
            }
            else
            {
                PostTimeEnableCheckBox.Checked = false;
                PostTimeNumericUpDown.Value = (decimal)m_Method.m_MethodParams.Posttime.dValue;
                PostTimeNumericUpDown.Enabled = false;
            }
            // Autozero, standby and the temperature switches are 1/0 flags; any stored value other
            // than 1 shows as unchecked.
            if (m_Method.m_MethodParams.Autozero.dValue == 1)
            {
                AutozeroCheckBox.Checked = true;
            }
            else
            {
                AutozeroCheckBox.Checked = false;
            }
            if (m_Method.m_MethodParams.StandbyAfterSequence.dValue == 1)
            {
                StandbyCheckBox.Checked = true;
            }
            else
            {
                StandbyCheckBox.Checked = false;
            }
            if (m_Method.m_MethodParams.UseNebuliserTemperature.dValue == 1)
            {
                NebTempCheckBox.Checked = true;
            }
            else
            {
                NebTempCheckBox.Checked = false;
            }
            // Minimum and Maximum come before Value: NumericUpDown pulls its current Value into a
            // new range, and a Value outside the range would throw. A uiPrecision of 0 gives whole
            // degrees with a step of 1.
            NebTempNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.NebuliserTemperature.dLowerLimit;
            NebTempNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.NebuliserTemperature.dUpperLimit;
            NebTempNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.NebuliserTemperature.uiPrecision;
            NebTempNumericUpDown.Increment = 1;
            NebTempNumericUpDown.Value = (decimal)m_Method.m_MethodParams.NebuliserTemperature.dValue;

            // Same scheme as the nebuliser temperature: flag first, then limits, precision, step
            // and value.
            if (m_Method.m_MethodParams.UseEvaporatorTemperature.dValue == 1)
            {
                EvapTempCheckBox.Checked = true;
            }
            else
            {
                EvapTempCheckBox.Checked = false;
            }
            EvapTempNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.EvaporatorTemperature.dLowerLimit;
            EvapTempNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.EvaporatorTemperature.dUpperLimit;
            EvapTempNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.EvaporatorTemperature.uiPrecision;
            EvapTempNumericUpDown.Increment = 1;
            EvapTempNumericUpDown.Value = (decimal)m_Method.m_MethodParams.EvaporatorTemperature.dValue;

            EvapGastNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.EvaporatorGas.dLowerLimit;
            EvapGastNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.EvaporatorGas.dUpperLimit;
            EvapGastNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.EvaporatorGas.uiPrecision;
            // The gas step is fixed at 0.05 whatever uiPrecision says, unlike the step of 1 for
            // temperatures and LED intensity.
            EvapGastNumericUpDown.Increment = (decimal)0.05;
            EvapGastNumericUpDown.Value = (decimal)m_Method.m_MethodParams.EvaporatorGas.dValue;

            LEDIntensityNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.LEDIntensity.dLowerLimit;
            LEDIntensityNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.LEDIntensity.dUpperLimit;
            LEDIntensityNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.LEDIntensity.uiPrecision;
            LEDIntensityNumericUpDown.Increment = 1;
            LEDIntensityNumericUpDown.Value = (decimal)m_Method.m_MethodParams.LEDIntensity.dValue;

            SmoothingNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.Smoothing.dLowerLimit;
            SmoothingNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.Smoothing.dUpperLimit;
            SmoothingNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.Smoothing.uiPrecision;
            // Smoothing and gain step by 0.1, with their decimal places still taken from the
            // stored precision.
            SmoothingNumericUpDown.Increment = (decimal)0.1;
            SmoothingNumericUpDown.Value = (decimal)m_Method.m_MethodParams.Smoothing.dValue;

            GainNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.Gain.dLowerLimit;
            GainNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.Gain.dUpperLimit;
            GainNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.Gain.uiPrecision;
            GainNumericUpDown.Increment = (decimal)0.1;
            GainNumericUpDown.Value = (decimal)m_Method.m_MethodParams.Gain.dValue;

            // In RC mode every Store flag is forced off whatever the XML held, and the group is
            // disabled further down, so ValidateSettings later writes 0 and the Off key for all
            // six.
            if (this.m_bDriverTypeRC)
            {
                StoreNebTempCheckBox.Checked = false;
            }
            else
            {
                if (m_Method.m_MethodParams.StoreNebuliserTemperature.dValue == 1)
                    StoreNebTempCheckBox.Checked = true;
                else
                    StoreNebTempCheckBox.Checked = false;
            }

            if (this.m_bDriverTypeRC)
            {
                StoreEvapTempCheckBox.Checked = false;
            }
            else
            {
                if (m_Method.m_MethodParams.StoreEvaporatorTemperature.dValue == 1)
                    StoreEvapTempCheckBox.Checked = true;
                else
                    StoreEvapTempCheckBox.Checked = false;
            }

            if (this.m_bDriverTypeRC)
            {
                StoreEvapGasCheckBox.Checked = false;
            }
            else
            {
                if (m_Method.m_MethodParams.StoreEvaporatorGas.dValue == 1)
                    StoreEvapGasCheckBox.Checked = true;
                else
                    StoreEvapGasCheckBox.Checked = false;
            }

            if (this.m_bDriverTypeRC)
            {
                StoreLEDIntensityCheckBox.Checked = false;
            }
            else
            {
                if (m_Method.m_MethodParams.StoreLEDIntensity.dValue == 1)
                    StoreLEDIntensityCheckBox.Checked = true;
                else
                    StoreLEDIntensityCheckBox.Checked = false;
            }

            if (this.m_bDriverTypeRC)
            {
                StoreSmoothingCheckBox.Checked = false;
            }
            else
            {
                if (m_Method.m_MethodParams.StoreSmoothing.dValue == 1)
                    StoreSmoothingCheckBox.Checked = true;
                else
                    StoreSmoothingCheckBox.Checked = false;
            }

            if (this.m_bDriverTypeRC)
            {
                StoreGainCheckBox.Checked = false;
            }
            else
            {
                if (m_Method.m_MethodParams.StoreGain.dValue == 1)
                    StoreGainCheckBox.Checked = true;
                else
                    StoreGainCheckBox.Checked = false;
            }

            // Disabling the group keeps the user from re-checking the Store flags that were just
            // cleared.
            if (m_bDriverTypeRC)
            {
                this.StoreAdditionallyGroupBox.Enabled = false;
            }

            // Timetable editor controls start with the default values
            ETEvapTempNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.EvaporatorTemperature.dLowerLimit;
            ETEvapTempNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.EvaporatorTemperature.dUpperLimit;
            ETEvapTempNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.EvaporatorTemperature.uiPrecision;
            ETEvapTempNumericUpDown.Increment = 1;
            // dDefaultValue, not dValue, seeds the editors, matching the first row that
            // ETInsertButton_Click builds on an empty grid.
            ETEvapTempNumericUpDown.Value = (decimal)m_Method.m_MethodParams.EvaporatorTemperature.dDefaultValue;

            ETGasNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.EvaporatorGas.dLowerLimit;
            ETGasNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.EvaporatorGas.dUpperLimit;
            ETGasNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.EvaporatorGas.uiPrecision;
            ETGasNumericUpDown.Increment = (decimal)0.05;
            ETGasNumericUpDown.Value = (decimal)m_Method.m_MethodParams.EvaporatorGas.dDefaultValue;

            ETLEDIntensityNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.LEDIntensity.dLowerLimit;
            ETLEDIntensityNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.LEDIntensity.dUpperLimit;
            ETLEDIntensityNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.LEDIntensity.uiPrecision;
            ETLEDIntensityNumericUpDown.Increment = 1;
            ETLEDIntensityNumericUpDown.Value = (decimal)m_Method.m_MethodParams.LEDIntensity.dDefaultValue;

            ETGainNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.Gain.dLowerLimit;
            ETGainNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.Gain.dUpperLimit;
            ETGainNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.Gain.uiPrecision;
            ETGainNumericUpDown.Increment = (decimal)0.1;
            ETGainNumericUpDown.Value = (decimal)m_Method.m_MethodParams.Gain.dDefaultValue;

            ETSmoothingNumericUpDown.Minimum = (decimal)m_Method.m_MethodParams.Smoothing.dLowerLimit;
            ETSmoothingNumericUpDown.Maximum = (decimal)m_Method.m_MethodParams.Smoothing.dUpperLimit;
            ETSmoothingNumericUpDown.DecimalPlaces = (int)m_Method.m_MethodParams.Smoothing.uiPrecision;
            ETSmoothingNumericUpDown.Increment = (decimal)0.1;
            ETSmoothingNumericUpDown.Value = (decimal)m_Method.m_MethodParams.Smoothing.dDefaultValue;

            // The editor's autozero box also starts from the default; setting it fires
            // ET_ValueChanged through CheckedChanged, and if no row is selected yet UpdateControls
            // only rounds the editor values.
            if (m_Method.m_MethodParams.Autozero.dDefaultValue == 1)
            {
                ETAutozeroCheckBox.Checked = true;
            }
            else
            {
                ETAutozeroCheckBox.Checked = false;
            }

            
            // One grid row per stored event, in stored order; the grid is not cleared first, so
            // rows are appended to any already present.
            int TTEvents = m_Method.m_TimeTable.EventsTable.Length;

            // Build the new rows
            DataGridViewRow dataRow;
            for (int z = 0; z < TTEvents; z++)
            {
                dataRow = new DataGridViewRow();
                dataRow.CreateCells(ETDataGridView);
                // Column 0 holds the time as a double; ETSortTable sorts on it and
                // ValidateSettings compares it.
                dataRow.Cells[0].Value = m_Method.m_TimeTable.EventsTable[z].ETTime.dValue;

                // uiReportEntryType 4 marks a switched-off evaporator temperature. The cell then
                // holds the localized Off text instead of a number, and ValidateSettings and
                // ETDataGridView_SelectionChanged recognize that state by comparing against the
                // same string.
                if (m_Method.m_TimeTable.EventsTable[z].ETEvaporatorTemperature.uiReportEntryType == 4)
                {
                    dataRow.Cells[1].Value = rm.res.GetString("res_ui_method__ET__EvaporatorTemperature_Off");
                }
                else
                {
                    dataRow.Cells[1].Value = m_Method.m_TimeTable.EventsTable[z].ETEvaporatorTemperature.dValue;
                }
                dataRow.Cells[2].Value = m_Method.m_TimeTable.EventsTable[z].ETEvaporatorGas.dValue;
                dataRow.Cells[3].Value = m_Method.m_TimeTable.EventsTable[z].ETLEDIntensity.dValue;
                dataRow.Cells[4].Value = m_Method.m_TimeTable.EventsTable[z].ETGain.dValue;
                dataRow.Cells[5].Value = m_Method.m_TimeTable.EventsTable[z].ETSmoothing.dValue;
                // Autozero is stored as 1/0 but shown in the checkbox column as a bool.
                if (m_Method.m_TimeTable.EventsTable[z].ETAutozero.dValue == 1)
                {
                    dataRow.Cells[6].Value = true;
                }
                else
                {
                    dataRow.Cells[6].Value = false;
                }
                ETDataGridView.Rows.Add(dataRow);
            }

            // Any nonzero SilentMode checks the box, whose handler disables the whole parameter
            // group; zero leaves the box as it was rather than clearing it.
            if(0 != m_Method.m_MethodParams.SilentMode.dValue)
            {
                checkBoxSilentMode.Checked = true;
            }

            return bOK;
		}

		/// <summary>
		/// Reads nothing from the controls: it serializes m_Method as last written, so edits reach
		/// the XML only after ValidateSettings has succeeded. It always reports success.
		/// </summary>
		public bool GetXMLSettings(out string sXMLSettings)
		{
			sXMLSettings = "";
            XMLSettingsSerializer SerializerObj = new XMLSettingsSerializer();
            sXMLSettings = SerializerObj.Serialize(m_Method, 0);
            return true;
		}

		/// <summary>
		/// Returns false and leaves m_Method untouched when two timetable rows share a time.
		/// Otherwise it copies every control into m_Method and returns true.
		/// </summary>
		public bool ValidateSettings()
		{
            // The timetable is sorted by time, so duplicates are neighbours
            int iRowCount = ETDataGridView.Rows.Count;
            // Only neighbours are compared, which finds every duplicate because the grid is kept
            // sorted by column 0. With times 0, 1.5 and 1.5 the check fails at i = 1 and the third
            // row is selected; an empty or single-row table never enters the loop.
            for (int i = 0; i < iRowCount - 1; i++)
            {
                if (Convert.ToDouble(ETDataGridView.Rows[i].Cells[0].Value) == Convert.ToDouble(ETDataGridView.Rows[i + 1].Cells[0].Value))
                {
                    MessageBox.Show(rm.res.GetString("res_ui_method__EventTableError__Duplicate_Time_Values"),
                        rm.res.GetString("res_ui_method__EventTableError"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ETDataGridView.Rows[i + 1].Selected = true;
                    return false;
                }
            }

            // Transfer the timetable rows into the method
            if (ETDataGridView.Rows.Count != 0)
            {
                // The event array gets exactly one element per grid row, in grid order, which is
                // ascending time after the sort; an empty grid instead gets a zero-length array.
                Array.Resize<Brinonex.Els.CommonClasses.Method.TTSetpoint>(ref m_Method.m_TimeTable.EventsTable, ETDataGridView.Rows.Count);
                for (int z = 0; z < ETDataGridView.Rows.Count; z++)
                {
                    m_Method.m_TimeTable.EventsTable[z].Init();
                    m_Method.m_TimeTable.EventsTable[z].ETTime.dValue = Convert.ToDouble(ETDataGridView.Rows[z].Cells[0].Value);
                    // The Off text maps back to type 4 with value 0 and the Off key, the reverse
                    // of the mapping in SetXMLSettings; any other cell is parsed as a number and
                    // marked type 1.
                    if (ETDataGridView.Rows[z].Cells[1].Value.ToString() == rm.res.GetString("res_ui_method__ET__EvaporatorTemperature_Off"))
                    {
                        m_Method.m_TimeTable.EventsTable[z].ETEvaporatorTemperature.dValue = 0;
                        m_Method.m_TimeTable.EventsTable[z].ETEvaporatorTemperature.sValue = "res_ui_method__ET__EvaporatorTemperature_Off";
                        m_Method.m_TimeTable.EventsTable[z].ETEvaporatorTemperature.uiReportEntryType = 4;
                    }
                    else
                    {
                        m_Method.m_TimeTable.EventsTable[z].ETEvaporatorTemperature.dValue = Convert.ToDouble(ETDataGridView.Rows[z].Cells[1].Value);
                        m_Method.m_TimeTable.EventsTable[z].ETEvaporatorTemperature.uiReportEntryType = 1;
                    }
                    m_Method.m_TimeTable.EventsTable[z].ETEvaporatorGas.dValue = Convert.ToDouble(ETDataGridView.Rows[z].Cells[2].Value);
                    m_Method.m_TimeTable.EventsTable[z].ETLEDIntensity.dValue = Convert.ToDouble(ETDataGridView.Rows[z].Cells[3].Value);
                    m_Method.m_TimeTable.EventsTable[z].ETGain.dValue = Convert.ToDouble(ETDataGridView.Rows[z].Cells[4].Value);
                    m_Method.m_TimeTable.EventsTable[z].ETSmoothing.dValue = Convert.ToDouble(ETDataGridView.Rows[z].Cells[5].Value);
                    // Convert.ToBoolean reads the checkbox column; as for every flag here, 1 goes
                    // with the On key and 0 with the Off key.
                    if (Convert.ToBoolean(ETDataGridView.Rows[z].Cells[6].Value))
                    {
                        m_Method.m_TimeTable.EventsTable[z].ETAutozero.dValue = 1;
                        m_Method.m_TimeTable.EventsTable[z].ETAutozero.sValue = "res________On";
                    }
                    else
                    {
                        m_Method.m_TimeTable.EventsTable[z].ETAutozero.dValue = 0;
                        m_Method.m_TimeTable.EventsTable[z].ETAutozero.sValue = "res________Off";
                    }
                }
            }
            else
                m_Method.m_TimeTable.EventsTable = new Brinonex.Els.CommonClasses.Method.TTSetpoint[0];

            // A pump-controlled stop (UseMasterStoptime 1) hides the stop time from the report,
            // and a time-controlled stop shows it.
            if (AsPumpRadioButton.Checked)
            {
                m_Method.m_MethodParams.UseMasterStoptime.dValue = 1;
                m_Method.m_MethodParams.UseMasterStoptime.sValue = "res________On";
                m_Method.m_MethodParams.Stoptime.uiReportEntryVisible = 0;
            }
            else
            {
                m_Method.m_MethodParams.UseMasterStoptime.dValue = 0;
                m_Method.m_MethodParams.UseMasterStoptime.sValue = "res________Off";
                m_Method.m_MethodParams.Stoptime.uiReportEntryVisible = 1;
            }
            // The stop time box's decimal is saved as a double in both modes.
            m_Method.m_MethodParams.Stoptime.dValue = (double)StopTimeNumericUpDown.Value;

            // Post time follows the same pattern, with report visibility matching the enable flag
            // and the value saved either way.
            if (PostTimeEnableCheckBox.Checked)
            {
                m_Method.m_MethodParams.UsePosttime.dValue = 1;
                m_Method.m_MethodParams.UsePosttime.sValue = "res________On";
                m_Method.m_MethodParams.Posttime.uiReportEntryVisible = 1;
            }
            else
            {
                m_Method.m_MethodParams.UsePosttime.dValue = 0;
                m_Method.m_MethodParams.UsePosttime.sValue = "res________Off";
                m_Method.m_MethodParams.Posttime.uiReportEntryVisible = 0;
            }
            m_Method.m_MethodParams.Posttime.dValue = (double)PostTimeNumericUpDown.Value;

            if (AutozeroCheckBox.Checked)
            {
                m_Method.m_MethodParams.Autozero.dValue = 1;
                m_Method.m_MethodParams.Autozero.sValue = "res________On";
            }
            else
            {
                m_Method.m_MethodParams.Autozero.dValue = 0;
                m_Method.m_MethodParams.Autozero.sValue = "res________Off";
            }

            if (StandbyCheckBox.Checked)
            {
                m_Method.m_MethodParams.StandbyAfterSequence.dValue = 1;
                m_Method.m_MethodParams.StandbyAfterSequence.sValue = "res________On";
            }
            else
            {
                m_Method.m_MethodParams.StandbyAfterSequence.dValue = 0;
                m_Method.m_MethodParams.StandbyAfterSequence.sValue = "res________Off";
            }

            // The temperature switches use their own On/Off key strings rather than the shared
            // ones, and the temperature value is stored even when the switch is off.
            if (NebTempCheckBox.Checked)
            {
                m_Method.m_MethodParams.UseNebuliserTemperature.dValue = 1;
                m_Method.m_MethodParams.UseNebuliserTemperature.sValue = "res_method__UseNebuliserTemperature_sValue__On";
                m_Method.m_MethodParams.NebuliserTemperature.uiReportEntryVisible = 1;
            }
            else
            {
                m_Method.m_MethodParams.UseNebuliserTemperature.dValue = 0;
                m_Method.m_MethodParams.UseNebuliserTemperature.sValue = "res_method__UseNebuliserTemperature_sValue__Off";
                m_Method.m_MethodParams.NebuliserTemperature.uiReportEntryVisible = 0;
            }
            m_Method.m_MethodParams.NebuliserTemperature.dValue = (double)NebTempNumericUpDown.Value;

            if (EvapTempCheckBox.Checked)
            {
                m_Method.m_MethodParams.UseEvaporatorTemperature.dValue = 1;
                m_Method.m_MethodParams.UseEvaporatorTemperature.sValue = "res_method__UseEvaporatorTemperature_sValue__On";
                m_Method.m_MethodParams.EvaporatorTemperature.uiReportEntryVisible = 1;
            }
            else
            {
                m_Method.m_MethodParams.UseEvaporatorTemperature.dValue = 0;
                m_Method.m_MethodParams.UseEvaporatorTemperature.sValue = "res_method__UseEvaporatorTemperature_sValue__Off";
                m_Method.m_MethodParams.EvaporatorTemperature.uiReportEntryVisible = 0;
            }
            m_Method.m_MethodParams.EvaporatorTemperature.dValue = (double)EvapTempNumericUpDown.Value;

            // These four values have no enable flag and are always taken from their boxes.
            m_Method.m_MethodParams.EvaporatorGas.dValue = (double)EvapGastNumericUpDown.Value;
            m_Method.m_MethodParams.LEDIntensity.dValue = (double)LEDIntensityNumericUpDown.Value;
            m_Method.m_MethodParams.Smoothing.dValue = (double)SmoothingNumericUpDown.Value;
            m_Method.m_MethodParams.Gain.dValue = (double)GainNumericUpDown.Value;

            // In RC mode these boxes were cleared and disabled on load, so all six Store flags are
            // saved as 0.
            if (StoreNebTempCheckBox.Checked)
            {
                m_Method.m_MethodParams.StoreNebuliserTemperature.dValue = 1;
                m_Method.m_MethodParams.StoreNebuliserTemperature.sValue = "res________On";
            }
            else
            {
                m_Method.m_MethodParams.StoreNebuliserTemperature.dValue = 0;
                m_Method.m_MethodParams.StoreNebuliserTemperature.sValue = "res________Off";
            }

            if (StoreEvapTempCheckBox.Checked)
            {
                m_Method.m_MethodParams.StoreEvaporatorTemperature.dValue = 1;
                m_Method.m_MethodParams.StoreEvaporatorTemperature.sValue = "res________On";
            }
            else
            {
                m_Method.m_MethodParams.StoreEvaporatorTemperature.dValue = 0;
                m_Method.m_MethodParams.StoreEvaporatorTemperature.sValue = "res________Off";
            }

            if (StoreEvapGasCheckBox.Checked)
            {
                m_Method.m_MethodParams.StoreEvaporatorGas.dValue = 1;
                m_Method.m_MethodParams.StoreEvaporatorGas.sValue = "res________On";
            }
            else
            {
                m_Method.m_MethodParams.StoreEvaporatorGas.dValue = 0;
                m_Method.m_MethodParams.StoreEvaporatorGas.sValue = "res________Off";
            }

            if (StoreLEDIntensityCheckBox.Checked)
            {
                m_Method.m_MethodParams.StoreLEDIntensity.dValue = 1;
                m_Method.m_MethodParams.StoreLEDIntensity.sValue = "res________On";
            }
            else
            {
                m_Method.m_MethodParams.StoreLEDIntensity.dValue = 0;
                m_Method.m_MethodParams.StoreLEDIntensity.sValue = "res________Off";
            }

            if (StoreSmoothingCheckBox.Checked)
            {
                m_Method.m_MethodParams.StoreSmoothing.dValue = 1;
                m_Method.m_MethodParams.StoreSmoothing.sValue = "res________On";
            }
            else
            {
                m_Method.m_MethodParams.StoreSmoothing.dValue = 0;
                m_Method.m_MethodParams.StoreSmoothing.sValue = "res________Off";
            }

            if (StoreGainCheckBox.Checked)
            {
                m_Method.m_MethodParams.StoreGain.dValue = 1;
                m_Method.m_MethodParams.StoreGain.sValue = "res________On";
            }
            else
            {
                m_Method.m_MethodParams.StoreGain.dValue = 0;
                m_Method.m_MethodParams.StoreGain.sValue = "res________Off";
            }

            // Parameter values above are saved even while silent mode keeps their group disabled.
            if (checkBoxSilentMode.Checked)
            {
                m_Method.m_MethodParams.SilentMode.dValue = 1;
                m_Method.m_MethodParams.SilentMode.sValue = "res________On";
            }
            else
            {
                m_Method.m_MethodParams.SilentMode.dValue = 0;
                m_Method.m_MethodParams.SilentMode.sValue = "res________Off";
            }

            return true;
		}

		public bool ShowHelp()
		{
            // Opens the help source named by the first resource string and passes the second as
            // the keyword, using the string-keyword overload of Help.ShowHelp.
            Help.ShowHelp(this, rm.res.GetString("res_ui_method__HelpUrl"), rm.res.GetString("res_ui_method__HelpNavigator"));
			return true;
		}

		/// <summary>
		/// Command 40001 switches to RC mode and is echoed in iReturnCode; any other ID leaves
		/// iReturnCode at 0. The string parameters are neither read nor changed, and the result is
		/// true for every ID.
		/// </summary>
		public bool ExecuteCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode)
		{
			iReturnCode = 0;
            switch (iCommandID)
            {
                case 40001:
                    this.m_bDriverTypeRC = true;
                    iReturnCode = 40001;
                    break;

                default:
                    break;

            }
			return true;
		}
        

        /// <summary>
        /// Raises OnCommand with ID 123 and the same marker text in all four parameters, then
        /// validates the focused control.
        /// </summary>
        private void TestEvent_Click(object sender, EventArgs e)
        {
            string devDrvID = "MethodUI Event";
            int retCode;
            string backParam1 = devDrvID, backParam2 = devDrvID, backParam3 = devDrvID, backParam4 = devDrvID;
            if (OnCommand != null)  // Must to be checked before every call
            {
                OnCommand(123, ref backParam1,
                    ref backParam2,
                    ref backParam3,
                    ref backParam4,
                    out retCode);
            }
            Validate();
        }

        private void MethodUI_Load(object sender, EventArgs e)
        {

        
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

            
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            // Validate on the container raises the validation events of the control that currently
            // has focus.
            Validate();
        }

        /// <summary>
        /// Adds a timetable row, up to 50. With rows present it copies the selected row and inserts
        /// the copy at the selected index, so the copy sits above the original with the same time;
        /// ValidateSettings rejects the table until one of the two times changes. An empty grid
        /// instead gets a first row at time 0 built from the parameters' defaults.
        /// </summary>
        private void ETInsertButton_Click(object sender, EventArgs e)
        {
            DataGridViewRow dataRow;

            if (ETDataGridView.Rows.Count < 50)
            {
                if (ETDataGridView.Rows.Count > 0)
                {
                    // Build the new row
                    dataRow = new DataGridViewRow();
                    dataRow.CreateCells(ETDataGridView);
                    for (int i = 0; i < dataRow.Cells.Count; i++)
                    {
                        // SelectedRows[0] needs a selected row; with MultiSelect off and full-row
                        // selection there is at most one.
                        dataRow.Cells[i].Value = ETDataGridView.SelectedRows[0].Cells[i].Value;
                    }
                    int iCurrentRowIndex;
                    iCurrentRowIndex = ETDataGridView.SelectedRows[0].Index;
                    ETDataGridView.Rows.Insert(iCurrentRowIndex, dataRow);
                    // Selecting the copy fires ETDataGridView_SelectionChanged, which loads the
                    // copy into the editors and re-sorts.
                    ETDataGridView.Rows[iCurrentRowIndex].Selected = true;
                }
                else
                {
                    // Build the new row
                    dataRow = new DataGridViewRow();
                    dataRow.CreateCells(ETDataGridView);
                    dataRow.Cells[0].Value = 0d;
                    // Cell types match what SetXMLSettings stores: doubles from the parameter
                    // defaults and a bool for autozero.
                    dataRow.Cells[1].Value = m_Method.m_MethodParams.EvaporatorTemperature.dDefaultValue;
                    dataRow.Cells[2].Value = m_Method.m_MethodParams.EvaporatorGas.dDefaultValue;
                    dataRow.Cells[3].Value = m_Method.m_MethodParams.LEDIntensity.dDefaultValue;
                    dataRow.Cells[4].Value = m_Method.m_MethodParams.Gain.dDefaultValue;
                    dataRow.Cells[5].Value = m_Method.m_MethodParams.Smoothing.dDefaultValue;
                    if (m_Method.m_MethodParams.Autozero.dDefaultValue == 1)
                    {
                        dataRow.Cells[6].Value = true;
                    }
                    else
                    {
                        dataRow.Cells[6].Value = false;
                    }
                    ETDataGridView.Rows.Add(dataRow); 
                }
                ETTimeNumericUpDown.Focus();
                // Focuses the time box and selects its first seven characters so that typing
                // replaces the value, since the new row usually needs a new time.
                ETTimeNumericUpDown.Select(0, 7);
            }
            else
            {
                // At 50 rows the insert is refused with a localized error message.
                string sTmp1 = rm.res.GetString("res_ui_method__It_is_not_allowed_to_enter_more_than_50_Timetable_entries");
                string sTmp2 = rm.res.GetString("res_ui_method__Timetable_Errors");
                MessageBox.Show(sTmp1, sTmp2,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);        
            }
        }

        #region User interface -> internal class data conversion
		/// <summary>
		/// A timetable entry as held in ET_ListBox; ToString returns EventDescription because a
		/// ListBox shows each item's ToString text.
		/// </summary>
		private struct ETValues
		{
			public decimal Time;
			public decimal Temp;
			public int Gain;
			public decimal Offset;
			public string sFilter;
			public decimal dFilter;
			public string EventDescription;
			
			public override string ToString()
			{
				return EventDescription;
			}
		}
        #endregion


        private void ETDeleteButton_Click(object sender, EventArgs e)
        {
            if (ETDataGridView.Rows.Count > 0)
            {
                // When rows exist, one is expected to be selected, since SelectedRows[0] is read.
                ETDataGridView.Rows.RemoveAt(ETDataGridView.SelectedRows[0].Index);
            }
        }

        private void ET_ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void SetDataRowValues(ref ETValues row)
        {
        }

        private void SetListViewValues(ref ETValues row)
        {
        }

        /// <summary>
        /// Edits the selected ET_ListBox entry. A time already used by another entry throws
        /// EvaluateException just to reach the catch, which shows the duplicate-time message. A
        /// time beyond the stop time only warns, and only while the stop time box is enabled, that
        /// is, in time mode.
        /// </summary>
        private void ETEditButton_Click(object sender, EventArgs e)
        {
            
            if (ET_ListBox.SelectedIndex > -1)
            {
                try
                {
                    foreach (ETValues item in ET_ListBox.Items)
                    {
                        if (item.Time == ETTimeNumericUpDown.Value && !ET_ListBox.SelectedItem.Equals(item))
                        {
                            throw new System.Data.EvaluateException();
                        }
                    }

                    if (ETTimeNumericUpDown.Value > StopTimeNumericUpDown.Value && StopTimeNumericUpDown.Enabled)
                    {
                        MessageBox.Show(rm.res.GetString("res_ui_method__The_entered_time_value_exceeds_the_current_stop_time_settings_and_will_be_ignored"),
                            rm.res.GetString("res_ui_method__Warning"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);  
                    }

                    // The item is removed and reinserted where GetNewPosition puts it, keeping the
                    // list ordered by time. For times 1, 3, 5 with the 3 entry reinserted, the
                    // first call sees 1, 5 and returns 1; the second sees 1, 3, 5 and returns 1
                    // again, selecting the reinserted item.
                    if (ET_ListBox.SelectedItem.GetType().Name == "ETValues")
                    {
                        ET_ListBox.BeginUpdate();
                        ETValues temp = (ETValues)ET_ListBox.SelectedItem;
                        SetDataRowValues(ref temp);
                        ET_ListBox.Items.Remove(ET_ListBox.SelectedItem);
                        ET_ListBox.Items.Insert(this.GetNewPosition(ET_ListBox, temp), temp);
                        ET_ListBox.SelectedIndex = this.GetNewPosition(ET_ListBox, temp);
                        ET_ListBox.EndUpdate();
                    }
                }
                catch
                {
                    ET_ListBox.EndUpdate();
                    MessageBox.Show(rm.res.GetString("res_ui_method__No_duplicate_time_values_allowed"),
                        rm.res.GetString("res_method__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void GainComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to AsTimeRadioButton only. Both radio buttons share the group box, so checking
        /// either one changes AsTimeRadioButton.Checked and runs this handler. The stop time can be
        /// edited only in time mode.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (AsTimeRadioButton.Checked)
            {
                this.StopTimeNumericUpDown.Enabled = true;
                this.StopTimeUnitLabel.Enabled = true;
            }
            else
            {
                this.StopTimeNumericUpDown.Enabled = false;
                this.StopTimeUnitLabel.Enabled = false;
            }
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
        
        }

        /// <summary>
        /// The post time box and its label follow the enable checkbox; the value itself is kept.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            if (PostTimeEnableCheckBox.Checked == false)
            {
                PostTimeNumericUpDown.Enabled = false;
                PostTimeLabel.Enabled = false;
            }
            else
            {
                PostTimeNumericUpDown.Enabled = true;
                PostTimeLabel.Enabled = true;
            }
        }

        private void MonitorTempcheckBox_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the index of the first entry whose time is greater than or equal to row.Time, or
        /// Items.Count to append. With times 1, 3, 5, a row at 4 gets 2, a row at 3 gets 1 and a
        /// row at 6 gets 3. Every item must be an ETValues, or the cast throws.
        /// </summary>
        private int GetNewPosition(ListBox listbox, ETValues row)
        {
            int index = listbox.Items.Count;

            for (int i = 0; i < listbox.Items.Count; i++)
            {
                ETValues temp = (ETValues)listbox.Items[i];
                if (row.Time <= temp.Time)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// The nebuliser temperature box and unit label follow the checkbox, and the entered value
        /// is kept while disabled.
        /// </summary>
        private void NebTempCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (NebTempCheckBox.Checked == true)
            {
                this.NebTempNumericUpDown.Enabled = true;
                this.NebTempUnitLabel.Enabled = true;
            }
            else
            {
                this.NebTempNumericUpDown.Enabled = false;
                this.NebTempUnitLabel.Enabled = false;
            }
        }

        /// <summary>
        /// Same behaviour for the evaporator temperature box and its unit label.
        /// </summary>
        private void EvapTempCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (EvapTempCheckBox.Checked == true)
            {
                this.EvapTempNumericUpDown.Enabled = true;
                this.EvapTempUnitLabel.Enabled = true;
            }
            else
            {
                this.EvapTempNumericUpDown.Enabled = false;
                this.EvapTempUnitLabel.Enabled = false;
            }
        }

        /// <summary>
        /// Silent mode disables the whole parameter group. The checkbox sits directly on the
        /// control, outside that group, so it stays usable for switching back.
        /// </summary>
        private void checkBoxSilentMode_CheckedChanged(object sender, EventArgs e)
        {
            if(checkBoxSilentMode.Checked == true)
                this.EnableMethodGoups(false);
            else
                this.EnableMethodGoups(true);
        }

        void EnableMethodGoups(bool bEnable)
        {
            AllMethodParameterGroupBox.Enabled = bEnable;
        }

        /// <summary>
        /// The overloads let one handler name serve different event types: MouseUp needs
        /// MouseEventArgs, while Leave, Click and CheckedChanged use EventArgs.
        /// </summary>
        private void ET_ValueChanged(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateControls();
        }

        private void ET_ValueChanged(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Pushes the timetable editors into the selected grid row. Each value is first rounded to
        /// its box's decimal places, so box and grid hold exactly that many places. decimal.Round
        /// rounds halves to even, so a time of 2.35 with one decimal place becomes 2.4 and 2.25
        /// becomes 2.2.
        /// </summary>
        private void UpdateControls()
        {
            ETTimeNumericUpDown.Value = decimal.Round(ETTimeNumericUpDown.Value, ETTimeNumericUpDown.DecimalPlaces);
            ETEvapTempNumericUpDown.Value = decimal.Round(ETEvapTempNumericUpDown.Value, ETEvapTempNumericUpDown.DecimalPlaces);
            ETGasNumericUpDown.Value = decimal.Round(ETGasNumericUpDown.Value, ETGasNumericUpDown.DecimalPlaces);
            ETLEDIntensityNumericUpDown.Value = decimal.Round(ETLEDIntensityNumericUpDown.Value, ETLEDIntensityNumericUpDown.DecimalPlaces);
            ETGainNumericUpDown.Value = decimal.Round(ETGainNumericUpDown.Value, ETGainNumericUpDown.DecimalPlaces);
            ETSmoothingNumericUpDown.Value = decimal.Round(ETSmoothingNumericUpDown.Value, ETSmoothingNumericUpDown.DecimalPlaces);
            // With no selection only the rounding happens. Otherwise every column is overwritten
            // from the editors, and the evaporator column gets the Off text when the editor's
            // temperature box is unchecked.
            if (ETDataGridView.SelectedRows.Count > 0)
            {
                ETDataGridView.SelectedRows[0].Cells[0].Value = Convert.ToDouble(ETTimeNumericUpDown.Value);
                if (ETEvapTempCheckBox.Checked)
                {
                    ETDataGridView.SelectedRows[0].Cells[1].Value = ETEvapTempNumericUpDown.Value;
                }
                else
                {
                    ETDataGridView.SelectedRows[0].Cells[1].Value = rm.res.GetString("res_ui_method__ET__EvaporatorTemperature_Off"); 
                }
                ETDataGridView.SelectedRows[0].Cells[2].Value = Convert.ToDouble(ETGasNumericUpDown.Value);
                ETDataGridView.SelectedRows[0].Cells[3].Value = Convert.ToDouble(ETLEDIntensityNumericUpDown.Value);
                ETDataGridView.SelectedRows[0].Cells[4].Value = Convert.ToDouble(ETGainNumericUpDown.Value);
                ETDataGridView.SelectedRows[0].Cells[5].Value = Convert.ToDouble(ETSmoothingNumericUpDown.Value);
                ETDataGridView.SelectedRows[0].Cells[6].Value = ETAutozeroCheckBox.Checked;
                // Re-sorting after each edit keeps column 0 ascending, which ValidateSettings
                // relies on for its neighbour check.
                ETSortTable();
            }
        }

        private void ET_ValueChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void ETDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Load timetable settings of the selected row. Mono also raises this while a selected
            // row is being removed, when no row is selected.
            if(ETDataGridView.SelectedRows.Count > 0)
            {
                // Every numeric cell must fit its editor's Minimum and Maximum from
                // SetXMLSettings, because assigning Value outside them throws.
                ETTimeNumericUpDown.Value = Convert.ToDecimal(ETDataGridView.SelectedRows[0].Cells[0].Value);
                if (Convert.ToString(ETDataGridView.SelectedRows[0].Cells[1].Value) == rm.res.GetString("res_ui_method__ET__EvaporatorTemperature_Off"))
                {
                   // For an Off row only the checkbox changes, and the temperature box keeps its
                   // earlier value. This checkbox reaches ET_ValueChanged through Click, which
                   // setting Checked from code does not raise, so loading does not write back.
                   ETEvapTempCheckBox.Checked = false;
                }
                else
                {
                    ETEvapTempCheckBox.Checked = true;
                    ETEvapTempNumericUpDown.Value = Convert.ToDecimal(ETDataGridView.SelectedRows[0].Cells[1].Value);
                }
                ETGasNumericUpDown.Value = Convert.ToDecimal(ETDataGridView.SelectedRows[0].Cells[2].Value);
                ETLEDIntensityNumericUpDown.Value = Convert.ToDecimal(ETDataGridView.SelectedRows[0].Cells[3].Value);
                ETGainNumericUpDown.Value = Convert.ToDecimal(ETDataGridView.SelectedRows[0].Cells[4].Value);
                ETSmoothingNumericUpDown.Value = Convert.ToDecimal(ETDataGridView.SelectedRows[0].Cells[5].Value);
                // ETAutozeroCheckBox reaches ET_ValueChanged through CheckedChanged, so a change
                // here runs UpdateControls. It is set last so that the write-back sees only
                // editors already loaded from this row.
                ETAutozeroCheckBox.Checked = Convert.ToBoolean(ETDataGridView.SelectedRows[0].Cells[6].Value);
                ETSortTable();
            }
        }

        private void ETSortTable()
        {
            // Ascending by time; sorting needs cells of one comparable type, and every time cell
            // holds a double.
            ETDataGridView.Sort(ETDataGridView.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// The checkbox caption switches between the localized On and Off texts, and the
        /// temperature box is usable only while On. This also runs when
        /// ETDataGridView_SelectionChanged sets Checked from a row.
        /// </summary>
        private void ETEvapTempCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (ETEvapTempCheckBox.Checked)
            {
                ETEvapTempCheckBox.Text = rm.res.GetString("res_ui_method__ET__EvaporatorTemperature_On"); 
                ETEvapTempNumericUpDown.Enabled = true;
            }
            else
            {
                ETEvapTempCheckBox.Text = rm.res.GetString("res_ui_method__ET__EvaporatorTemperature_Off");
                ETEvapTempNumericUpDown.Enabled = false;
            }
        }

        private void EvapTempNumericUpDown_ValueChanged(object sender, EventArgs e)
        {

        }

	}
}
