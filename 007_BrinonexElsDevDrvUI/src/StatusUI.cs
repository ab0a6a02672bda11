/*
 * A WinForms user control that displays a device's status. SetXMLSettings deserializes an XML
 * string into the Status held in m_Status, writes the setpoint and actual values into a table of
 * labels, and then calls Set_Colors_and_Text to colour and caption the status banner. Each value
 * gets its own numeric format and has its unit appended unless the unit equals
 * ReportEntry.EmptyString. When the connection state is Offline the actual column shows "---"
 * while setpoints are still shown. The other interface methods return fixed results, and the
 * OnCommand event is raised from TestEvent_Click.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ixlabex.DevDrvIF;
using Brinonex.Els.CommonClasses;
using Brinonex.Els.DevDrvUI.Properties;


namespace Brinonex.Els.DevDrvUI
{
	/// <summary>
	/// AutoDual exposes a dual COM interface built from the public members of this class.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class StatusUI : System.Windows.Forms.UserControl, IDevDrvGenericUI, IDevDrvGenericUIEvents
	{
		private Label ReadyStausLabel;
		private ImageList imageList1;
		private ToolTip toolTip1;
		private ToolTip toolTip2;
		private Label SetLabel;
		private Label SmoothingLabel;
		private Label LEDLabel;
		private Label GainLabel;
		private Label NebTempSetLabel;
		private Label EvapTempSetLabel;
		private Label GasFlowSetLabel;
		private Label SmoothingSetLabel;
		private Label SmoothingActualLabel;
		private Label GainSetLabel;
		private Label GainActualLabel;
		private Label LEDSetLabel;
		private Label LEDActualLabel;
		private Label ModeLabel;

		private Settings mySettings = new Brinonex.Els.DevDrvUI.Properties.Settings();
		private G_RM rm = new G_RM();
		private TableLayoutPanel StatusTableLayoutPanel;
		private Label ActualLabel;
		private Label NebTempActualLabel;
		private Label EvapTempLabel;
		private Label NebTempLabel;
		private Label GasFlowActualLabel;
		private Label EvapTempActualLabel;
		private Label GasFlowLabel;
		private Panel StatusPanel;
		private Timer timer1;
		private IContainer components;
		/// <summary>
		/// Holds the most recently deserialized status; SetXMLSettings replaces it on each call,
		/// and it starts as a new Status.
		/// </summary>
		private Status m_Status = new Status();
		private string m_sLampTimeStatusText;

		public StatusUI()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is true, components also disposes the image list, timer and tooltips
			// that InitializeComponent registered with it.
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusUI));
			this.StatusTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.StatusPanel = new System.Windows.Forms.Panel();
			this.ReadyStausLabel = new System.Windows.Forms.Label();
			this.NebTempLabel = new System.Windows.Forms.Label();
			this.EvapTempLabel = new System.Windows.Forms.Label();
			this.GasFlowLabel = new System.Windows.Forms.Label();
			this.ActualLabel = new System.Windows.Forms.Label();
			this.NebTempActualLabel = new System.Windows.Forms.Label();
			this.EvapTempActualLabel = new System.Windows.Forms.Label();
			this.GasFlowActualLabel = new System.Windows.Forms.Label();
			this.SetLabel = new System.Windows.Forms.Label();
			this.SmoothingLabel = new System.Windows.Forms.Label();
			this.LEDLabel = new System.Windows.Forms.Label();
			this.GainLabel = new System.Windows.Forms.Label();
			this.NebTempSetLabel = new System.Windows.Forms.Label();
			this.EvapTempSetLabel = new System.Windows.Forms.Label();
			this.GasFlowSetLabel = new System.Windows.Forms.Label();
			this.SmoothingSetLabel = new System.Windows.Forms.Label();
			this.SmoothingActualLabel = new System.Windows.Forms.Label();
			this.GainSetLabel = new System.Windows.Forms.Label();
			this.GainActualLabel = new System.Windows.Forms.Label();
			this.LEDSetLabel = new System.Windows.Forms.Label();
			this.LEDActualLabel = new System.Windows.Forms.Label();
			this.ModeLabel = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
			this.StatusTableLayoutPanel.SuspendLayout();
			this.StatusPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// StatusTableLayoutPanel
			// 
			resources.ApplyResources(this.StatusTableLayoutPanel, "StatusTableLayoutPanel");
			this.StatusTableLayoutPanel.Controls.Add(this.StatusPanel, 0, 0);
			this.StatusTableLayoutPanel.Controls.Add(this.NebTempLabel, 0, 2);
			this.StatusTableLayoutPanel.Controls.Add(this.EvapTempLabel, 0, 3);
			this.StatusTableLayoutPanel.Controls.Add(this.GasFlowLabel, 0, 4);
			this.StatusTableLayoutPanel.Controls.Add(this.ActualLabel, 2, 1);
			this.StatusTableLayoutPanel.Controls.Add(this.NebTempActualLabel, 2, 2);
			this.StatusTableLayoutPanel.Controls.Add(this.EvapTempActualLabel, 2, 3);
			this.StatusTableLayoutPanel.Controls.Add(this.GasFlowActualLabel, 2, 4);
			this.StatusTableLayoutPanel.Controls.Add(this.SetLabel, 1, 1);
			this.StatusTableLayoutPanel.Controls.Add(this.SmoothingLabel, 0, 5);
			this.StatusTableLayoutPanel.Controls.Add(this.LEDLabel, 0, 6);
			this.StatusTableLayoutPanel.Controls.Add(this.GainLabel, 0, 7);
			this.StatusTableLayoutPanel.Controls.Add(this.NebTempSetLabel, 1, 2);
			this.StatusTableLayoutPanel.Controls.Add(this.EvapTempSetLabel, 1, 3);
			this.StatusTableLayoutPanel.Controls.Add(this.GasFlowSetLabel, 1, 4);
			this.StatusTableLayoutPanel.Controls.Add(this.SmoothingSetLabel, 1, 5);
			this.StatusTableLayoutPanel.Controls.Add(this.SmoothingActualLabel, 2, 5);
			this.StatusTableLayoutPanel.Controls.Add(this.GainSetLabel, 1, 7);
			this.StatusTableLayoutPanel.Controls.Add(this.GainActualLabel, 2, 7);
			this.StatusTableLayoutPanel.Controls.Add(this.LEDSetLabel, 1, 6);
			this.StatusTableLayoutPanel.Controls.Add(this.LEDActualLabel, 2, 6);
			this.StatusTableLayoutPanel.Controls.Add(this.ModeLabel, 0, 8);
			this.StatusTableLayoutPanel.Name = "StatusTableLayoutPanel";
			// 
			// StatusPanel
			// 
			this.StatusPanel.BackColor = System.Drawing.Color.Red;
			this.StatusTableLayoutPanel.SetColumnSpan(this.StatusPanel, 3);
			this.StatusPanel.Controls.Add(this.ReadyStausLabel);
			resources.ApplyResources(this.StatusPanel, "StatusPanel");
			this.StatusPanel.Name = "StatusPanel";
			// 
			// ReadyStausLabel
			// 
			resources.ApplyResources(this.ReadyStausLabel, "ReadyStausLabel");
			this.ReadyStausLabel.BackColor = System.Drawing.Color.Red;
			this.ReadyStausLabel.Name = "ReadyStausLabel";
			// 
			// NebTempLabel
			// 
			resources.ApplyResources(this.NebTempLabel, "NebTempLabel");
			this.NebTempLabel.Name = "NebTempLabel";
			// 
			// EvapTempLabel
			// 
			resources.ApplyResources(this.EvapTempLabel, "EvapTempLabel");
			this.EvapTempLabel.Name = "EvapTempLabel";
			// 
			// GasFlowLabel
			// 
			resources.ApplyResources(this.GasFlowLabel, "GasFlowLabel");
			this.GasFlowLabel.Name = "GasFlowLabel";
			// 
			// ActualLabel
			// 
			resources.ApplyResources(this.ActualLabel, "ActualLabel");
			this.ActualLabel.Name = "ActualLabel";
			// 
			// NebTempActualLabel
			// 
			resources.ApplyResources(this.NebTempActualLabel, "NebTempActualLabel");
			this.NebTempActualLabel.Name = "NebTempActualLabel";
			// 
			// EvapTempActualLabel
			// 
			resources.ApplyResources(this.EvapTempActualLabel, "EvapTempActualLabel");
			this.EvapTempActualLabel.Name = "EvapTempActualLabel";
			// 
			// GasFlowActualLabel
			// 
			resources.ApplyResources(this.GasFlowActualLabel, "GasFlowActualLabel");
			this.GasFlowActualLabel.Name = "GasFlowActualLabel";
			// 
			// SetLabel
			// 
			resources.ApplyResources(this.SetLabel, "SetLabel");
			this.SetLabel.Name = "SetLabel";
			this.SetLabel.Click += new System.EventHandler(this.SetLabel_Click);
			// 
			// SmoothingLabel
			// 
			resources.ApplyResources(this.SmoothingLabel, "SmoothingLabel");
			this.SmoothingLabel.Name = "SmoothingLabel";
			// 
			// LEDLabel
			// 
			resources.ApplyResources(this.LEDLabel, "LEDLabel");
			this.LEDLabel.Name = "LEDLabel";
			// 
			// GainLabel
			// 
			resources.ApplyResources(this.GainLabel, "GainLabel");
			this.GainLabel.Name = "GainLabel";
			// 
			// NebTempSetLabel
			// 
			resources.ApplyResources(this.NebTempSetLabel, "NebTempSetLabel");
			this.NebTempSetLabel.Name = "NebTempSetLabel";
			// 
			// EvapTempSetLabel
			// 
			resources.ApplyResources(this.EvapTempSetLabel, "EvapTempSetLabel");
			this.EvapTempSetLabel.Name = "EvapTempSetLabel";
			// 
			// GasFlowSetLabel
			// 
			resources.ApplyResources(this.GasFlowSetLabel, "GasFlowSetLabel");
			this.GasFlowSetLabel.Name = "GasFlowSetLabel";
			// 
			// SmoothingSetLabel
			// 
			resources.ApplyResources(this.SmoothingSetLabel, "SmoothingSetLabel");
			this.SmoothingSetLabel.Name = "SmoothingSetLabel";
			// 
			// SmoothingActualLabel
			// 
			resources.ApplyResources(this.SmoothingActualLabel, "SmoothingActualLabel");
			this.SmoothingActualLabel.Name = "SmoothingActualLabel";
			// 
			// GainSetLabel
			// 
			resources.ApplyResources(this.GainSetLabel, "GainSetLabel");
			this.GainSetLabel.Name = "GainSetLabel";
			// 
			// GainActualLabel
			// 
			resources.ApplyResources(this.GainActualLabel, "GainActualLabel");
			this.GainActualLabel.Name = "GainActualLabel";
			// 
			// LEDSetLabel
			// 
			resources.ApplyResources(this.LEDSetLabel, "LEDSetLabel");
			this.LEDSetLabel.Name = "LEDSetLabel";
			// 
			// LEDActualLabel
			// 
			resources.ApplyResources(this.LEDActualLabel, "LEDActualLabel");
			this.LEDActualLabel.Name = "LEDActualLabel";
			// 
			// ModeLabel
			// 
			resources.ApplyResources(this.ModeLabel, "ModeLabel");
			this.StatusTableLayoutPanel.SetColumnSpan(this.ModeLabel, 3);
			this.ModeLabel.ForeColor = this.ModeLabel.BackColor;
			this.ModeLabel.Name = "ModeLabel";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "lamp.bmp");
			this.imageList1.Images.SetKeyName(1, "Warning_d.gif");
			this.imageList1.Images.SetKeyName(2, "Warning_h.gif");
			this.imageList1.Images.SetKeyName(3, "Warning.gif");
			this.imageList1.Images.SetKeyName(4, "Warning_d.gif");
			// 
			// timer1
			// 
			this.timer1.Interval = 3500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// StatusUI
			// 
			this.Controls.Add(this.StatusTableLayoutPanel);
			this.Name = "StatusUI";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.StatusUI_Load);
			this.StatusTableLayoutPanel.ResumeLayout(false);
			this.StatusTableLayoutPanel.PerformLayout();
			this.StatusPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// With MethodImplOptions.Synchronized on the event, only one thread at a time can add or
		/// remove a handler.
		/// </summary>
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event OnCommandEventHandler OnCommand;

		public bool SetXMLSettings(string sXMLSettings)
		{
			bool bRet = false;

			XMLSettingsSerializer XMLSerializer = new XMLSettingsSerializer();
			Object o = (Object)m_Status;
			// Deserialize takes an object by ref, so m_Status goes through an Object variable and
			// is cast back afterwards. Its bool result is returned at the end, but the labels
			// below are refreshed whether or not it succeeded.
			bRet = XMLSerializer.Deserialize(sXMLSettings, ref o, 3);
			m_Status = (Status)o;
			// A temperature setpoint of exactly 0 shows the Off resource text instead of a number.
			// Otherwise "#0" rounds to a whole number: 45.6 with unit "C" becomes "46C".
			if (m_Status.m_Setpoints.NebuliserTemperature.dValue == 0)
				NebTempSetLabel.Text = rm.res.GetString("res_status__Off");
			else
				if (m_Status.m_Setpoints.NebuliserTemperature.sUnit == ReportEntry.EmptyString)
				NebTempSetLabel.Text = m_Status.m_Setpoints.NebuliserTemperature.dValue.ToString("#0");
			else
				NebTempSetLabel.Text = m_Status.m_Setpoints.NebuliserTemperature.dValue.ToString("#0") +
					m_Status.m_Setpoints.NebuliserTemperature.sUnit;
			// "##0" also rounds to a whole number with at least one digit, so 7.4 shows as "7".
			// Zero is treated as Off, as for the nebuliser.
			if (m_Status.m_Setpoints.EvaporatorTemperature.dValue == 0)
				EvapTempSetLabel.Text = rm.res.GetString("res_status__Off");
			else
				if (m_Status.m_Setpoints.EvaporatorTemperature.sUnit == ReportEntry.EmptyString)
				EvapTempSetLabel.Text = m_Status.m_Setpoints.EvaporatorTemperature.dValue.ToString("##0");
			else
				EvapTempSetLabel.Text = m_Status.m_Setpoints.EvaporatorTemperature.dValue.ToString("##0") +
					m_Status.m_Setpoints.EvaporatorTemperature.sUnit;
			// Gas flow has no Off case. "0.00" always gives two decimals, so 1.5 shows as "1.50"
			// and 0 shows as "0.00".
			if (m_Status.m_Setpoints.GasFlow.sUnit == ReportEntry.EmptyString)
				GasFlowSetLabel.Text = m_Status.m_Setpoints.GasFlow.dValue.ToString("0.00");
			else
				GasFlowSetLabel.Text = m_Status.m_Setpoints.GasFlow.dValue.ToString("0.00") + m_Status.m_Setpoints.GasFlow.sUnit;
			// Smoothing, LED and gain below use "0.0", "##0" and "#0.0" with the same rule for
			// appending the unit.
			if (m_Status.m_Setpoints.Smoothing.sUnit == ReportEntry.EmptyString)
				SmoothingSetLabel.Text = m_Status.m_Setpoints.Smoothing.dValue.ToString("0.0");
			else
				SmoothingSetLabel.Text = m_Status.m_Setpoints.Smoothing.dValue.ToString("0.0") + m_Status.m_Setpoints.Smoothing.sUnit;
			if (m_Status.m_Setpoints.LED.sUnit == ReportEntry.EmptyString)
				LEDSetLabel.Text = m_Status.m_Setpoints.LED.dValue.ToString("##0");
			else
				LEDSetLabel.Text = m_Status.m_Setpoints.LED.dValue.ToString("##0") + m_Status.m_Setpoints.LED.sUnit;
			if (m_Status.m_Setpoints.Gain.sUnit == ReportEntry.EmptyString)
				GainSetLabel.Text = m_Status.m_Setpoints.Gain.dValue.ToString("#0.0");
			else
				GainSetLabel.Text = m_Status.m_Setpoints.Gain.dValue.ToString("#0.0") + m_Status.m_Setpoints.Gain.sUnit;

			// dValue is truncated to int before being compared with the Offline member, so 1.9
			// compares as 1. Offline blanks only the actual column.
			if ((int)m_Status.m_States.ConnectionState.dValue == (int)Ixlabex.DevDrvIF.Common.EnumDeviceConnectionStates.Offline)
			{
				EvapTempActualLabel.Text = "---";
				NebTempActualLabel.Text = "---";
				GasFlowActualLabel.Text = "---";
				SmoothingActualLabel.Text = "---";
				LEDActualLabel.Text = "---";
				GainActualLabel.Text = "---";
			}
			else
			{
				if (m_Status.m_Actuals.NebuliserTemperature.sUnit == ReportEntry.EmptyString)
					NebTempActualLabel.Text = m_Status.m_Actuals.NebuliserTemperature.dValue.ToString("#0");
				else
					NebTempActualLabel.Text = m_Status.m_Actuals.NebuliserTemperature.dValue.ToString("#0") +
						m_Status.m_Actuals.NebuliserTemperature.sUnit;
				if (m_Status.m_Actuals.EvaporatorTemperature.sUnit == ReportEntry.EmptyString)
					EvapTempActualLabel.Text = m_Status.m_Actuals.EvaporatorTemperature.dValue.ToString("##0");
				else
					EvapTempActualLabel.Text = m_Status.m_Actuals.EvaporatorTemperature.dValue.ToString("##0")
						+ m_Status.m_Actuals.EvaporatorTemperature.sUnit;
				if (m_Status.m_Actuals.GasFlow.sUnit == ReportEntry.EmptyString)
					GasFlowActualLabel.Text = m_Status.m_Actuals.GasFlow.dValue.ToString("0.00");
				else
					GasFlowActualLabel.Text = m_Status.m_Actuals.GasFlow.dValue.ToString("0.00") + m_Status.m_Actuals.GasFlow.sUnit;
				if (m_Status.m_Actuals.Smoothing.sUnit == ReportEntry.EmptyString)
					SmoothingActualLabel.Text = m_Status.m_Actuals.Smoothing.dValue.ToString("0.0");
				else
					SmoothingActualLabel.Text = m_Status.m_Actuals.Smoothing.dValue.ToString("0.0") + m_Status.m_Actuals.Smoothing.sUnit;
				if (m_Status.m_Actuals.LED.sUnit == ReportEntry.EmptyString)
					LEDActualLabel.Text = m_Status.m_Actuals.LED.dValue.ToString("##0");
				else
					LEDActualLabel.Text = m_Status.m_Actuals.LED.dValue.ToString("##0") + m_Status.m_Actuals.LED.sUnit;
				if (m_Status.m_Actuals.Gain.sUnit == ReportEntry.EmptyString)
					GainActualLabel.Text = m_Status.m_Actuals.Gain.dValue.ToString("#0.0");
				else
					GainActualLabel.Text = m_Status.m_Actuals.Gain.dValue.ToString("#0.0") + m_Status.m_Actuals.Gain.sUnit;
			}
			// A non-zero SilentMode makes the mode text visible in black. Otherwise the foreground
			// matches the background, which hides the text as set up in InitializeComponent.
			if (m_Status.m_Setpoints.SilentMode.dValue != 0)
				ModeLabel.ForeColor = System.Drawing.Color.Black;
			else
				ModeLabel.ForeColor = ModeLabel.BackColor;
			// Runs after the labels are filled and uses the same m_Status to choose the banner
			// colour and text.
			Set_Colors_and_Text(m_Status);
			this.Invalidate();
			return bRet;
		}

		public bool GetXMLSettings(out string sXMLSettings)
		{
			// Nothing is serialized back. The caller always receives an empty string and true.
			sXMLSettings = "";
			return true;
		}
		public bool ValidateSettings()
		{
			return true;
		}
		public bool ShowHelp()
		{
			// The third argument is a string, so this is the keyword overload of Help.ShowHelp.
			// Both the URL and the keyword are resource strings.
			Help.ShowHelp(this,rm.res.GetString("res_ui_status__HelpUrl"),rm.res.GetString("res_ui_status__HelpNavigator"));
			return true;
		}
		public bool ExecuteCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4,
			out int iReturnCode)
		{
			// The command id and all four parameters are ignored. The method reports code 0 and
			// success after showing a message box.
			iReturnCode = 0;
			MessageBox.Show("MethodUI:  ExecuteCommand");
			return true;
		}

		private void StatusUI_Load(object sender, System.EventArgs e)
		{
		}

		private void TestEvent_Click(object sender, System.EventArgs e)
		{
			string sEventParams = "StatusUI Event";
			int iReturnCode;
			string sparam1 = sEventParams;
			string sparam2 = sEventParams;
			string sparam3 = sEventParams;
			string sparam4 = sEventParams;
			// The null check skips the call when no handler is attached. Id 123 is passed with the
			// same text in all four ref parameters.
			if (null != OnCommand)
				OnCommand(123, ref sparam1, ref sparam2, ref sparam3, ref sparam4, out iReturnCode);
			this.Validate();

		}

		private void tableLayoutPanel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void label9_Click(object sender, System.EventArgs e)
		{
		}

		private void label5_Click(object sender, System.EventArgs e)
		{
		}

		private void label12_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Tick handler for the 3500 ms timer configured in InitializeComponent. It does nothing.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Chooses the banner state in priority order: error, then not ready, then running, then
		/// postrun, and otherwise prerun. In silent mode the label gets a paler tint with 127 in
		/// place of each 0 channel, so red (255,0,0) becomes (255,127,127). StatusPanel keeps the
		/// full colour.
		/// </summary>
		private void Set_Colors_and_Text(Status myStatus)
		{
			System.Drawing.Color c = new Color();
			
			// Only an ErrorState of exactly 1 counts as an error, and it overrides every other
			// state.
			if (myStatus.m_States.ErrorState.dValue == 1)
			{
				if (0 == myStatus.m_Setpoints.SilentMode.dValue)
					c = System.Drawing.Color.Red;
				else

					c = System.Drawing.Color.FromArgb(255, 127, 127);
				ReadyStausLabel.BackColor = c;
				ReadyStausLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				StatusPanel.BackColor = System.Drawing.Color.Red;
				// Text and tooltips are reset only when the short text changes, so repeated
				// refreshes with the same state leave the tooltips alone. RemoveAll clears every
				// tooltip before both controls are given the long text.
				if (ReadyStausLabel.Text != myStatus.m_States.ShortText.sValue)
				{
					ReadyStausLabel.Text = myStatus.m_States.ShortText.sValue;
					toolTip1.RemoveAll();
					toolTip1.SetToolTip(ReadyStausLabel, myStatus.m_States.LongText.sValue.ToString());
					toolTip1.SetToolTip(StatusPanel, myStatus.m_States.LongText.sValue.ToString());
				}
			}
			else if (1 != myStatus.m_States.ReadyState.dValue)
			{
				// Reached when there is no error and ReadyState is anything other than 1, for
				// example 0. The banner turns yellow and shows the device's own short and long
				// texts.
				if (0 == myStatus.m_Setpoints.SilentMode.dValue)
					c = System.Drawing.Color.Yellow;
				else
					c = System.Drawing.Color.FromArgb(255, 255, 127);
				ReadyStausLabel.BackColor = c;
				ReadyStausLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				StatusPanel.BackColor = System.Drawing.Color.Yellow;
				if (ReadyStausLabel.Text != myStatus.m_States.ShortText.sValue)
				{
					ReadyStausLabel.Text = myStatus.m_States.ShortText.sValue;
					toolTip1.RemoveAll();
					toolTip1.SetToolTip(ReadyStausLabel, myStatus.m_States.LongText.sValue);
					toolTip1.SetToolTip(StatusPanel, myStatus.m_States.LongText.sValue);
				}
			}
			else if (myStatus.m_States.RunState.dValue == (int)Ixlabex.DevDrvIF.Common.EnumDeviceRunStates.RRun)
			{
				// Used when the device is ready and RunState equals RRun. The text is white on
				// blue, and the running resource string serves as both caption and tooltip.
				if (0 == myStatus.m_Setpoints.SilentMode.dValue)
					c = System.Drawing.Color.Blue;
				else
					c = System.Drawing.Color.FromArgb(127, 127, 255);
				ReadyStausLabel.BackColor = c;
				ReadyStausLabel.ForeColor = System.Drawing.Color.White;
				StatusPanel.BackColor = System.Drawing.Color.Blue;
				if (ReadyStausLabel.Text != rm.res.GetString("res_ui_status__Running")) 
				{
					ReadyStausLabel.Text = rm.res.GetString("res_ui_status__Running");
					toolTip1.RemoveAll();
					toolTip1.SetToolTip(ReadyStausLabel, rm.res.GetString("res_ui_status__Running"));
					toolTip1.SetToolTip(StatusPanel, rm.res.GetString("res_ui_status__Running"));
				}
			}
			else if (myStatus.m_States.RunState.dValue == (int)Ixlabex.DevDrvIF.Common.EnumDeviceRunStates.RPostrun)
			{
				// Postrun looks the same as running, blue with white text, and differs only in the
				// resource string shown.
				if (0 == myStatus.m_Setpoints.SilentMode.dValue)
					c = System.Drawing.Color.Blue;
				else
					c = System.Drawing.Color.FromArgb(127, 127, 255);
				ReadyStausLabel.BackColor = c;
				ReadyStausLabel.ForeColor = System.Drawing.Color.White;
				StatusPanel.BackColor = System.Drawing.Color.Blue;
				if (ReadyStausLabel.Text != rm.res.GetString("res_ui_status__Postrun")) 
				{
					ReadyStausLabel.Text = rm.res.GetString("res_ui_status__Postrun");
					toolTip1.RemoveAll();
					toolTip1.SetToolTip(ReadyStausLabel, rm.res.GetString("res_ui_status__Postrun"));
					toolTip1.SetToolTip(StatusPanel, rm.res.GetString("res_ui_status__Postrun"));
				}
			}
			else
			{
				// Fallback for any other RunState while the device is ready and has no error. It
				// is shown as prerun on lime with dark text.
				if (0 == myStatus.m_Setpoints.SilentMode.dValue)
					c = System.Drawing.Color.Lime;
				else
					c = System.Drawing.Color.FromArgb(127, 255, 127);
				ReadyStausLabel.BackColor = c;
				ReadyStausLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				StatusPanel.BackColor = System.Drawing.Color.Lime;
				if (ReadyStausLabel.Text != rm.res.GetString("res_ui_status__Prerun"))
				{
					ReadyStausLabel.Text = rm.res.GetString("res_ui_status__Prerun");
					toolTip1.RemoveAll();
					toolTip1.SetToolTip(ReadyStausLabel, rm.res.GetString("res_ui_status__Prerun"));
					toolTip1.SetToolTip(StatusPanel, rm.res.GetString("res_ui_status__Prerun"));
				}
			}

		} // end of Set_Colors_and_Text
		/// <summary>
		/// Wired to SetLabel.Click in InitializeComponent. It takes no action.
		/// </summary>
		private void SetLabel_Click(object sender, System.EventArgs e)
		{

		}
	}
}
