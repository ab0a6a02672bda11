/*
 * Tests put each editor panel on a shown form, load settings into it as XML, act on its controls
 * as a user would and read the edited settings back. Controls are found by name anywhere in the
 * panel's tree. Protected On… methods are called by reflection to raise events that have no public
 * trigger. A timer, created once and shared by all tests, closes every open form whose type name
 * contains MessageBox and keeps its caption. Tests that provoke errors therefore don't hang and
 * can check which caption appeared.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brinonex.Els.CommonClasses;
using Brinonex.Els.DevDrvUI;
using Ixlabex.DevDrvIF;
using Xunit;
using Control = System.Windows.Forms.Control;

namespace Brinonex.Tests
{
    public class PanelTests
    {
        static readonly XMLSettingsSerializer Serializer = new XMLSettingsSerializer();
        /// <summary>
        /// Static because the shared timer's handler fills it. Each Panel call clears it, so it
        /// holds only the captions seen since the last panel was made.
        /// </summary>
        static readonly List<string> messages = new List<string>();
        /// <summary>
        /// Created on first use and never stopped, so it keeps polling for the rest of the run.
        /// </summary>
        static Timer closer;

        /// <summary>The panel on a shown form, as the container holds it; message boxes are closed and noted.</summary>
        T Panel<T>(object settings, int id) where T : UserControl, IDevDrvGenericUI, new()
        {
            Form form = new Form();
            T panel = new T();
            form.Controls.Add(panel);
            form.Show();
            messages.Clear();
            if (closer == null)
            {
                closer = new Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    // ToArray takes a copy first, because closing a box changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
                    {
                        messages.Add(box.Text);
                        box.Close();
                    }
                };
                closer.Start();
            }
            Assert.True(panel.SetXMLSettings(Serializer.Serialize(settings, id)));
            return panel;
        }

        /// <summary>
        /// Searches child controls at every depth; Single throws unless exactly one control has the
        /// name.
        /// </summary>
        static C Find<C>(Control panel, string name) where C : Control { return (C)panel.Controls.Find(name, true).Single(); }

        /// <summary>Raises a control's event the way a user's action does.</summary>
        static void Raise(Control control, string evt)
        {
            // Looks up the protected Control.OnX(EventArgs); "Leave", for example, calls OnLeave,
            // which raises Leave to its handlers.
            typeof(Control).GetMethod("On" + evt, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        static T Back<T>(IDevDrvGenericUI panel, int id)
        {
            string xml;
            Assert.True(panel.GetXMLSettings(out xml));
            object o = null;
            Assert.True(Serializer.Deserialize(xml, ref o, id));
            return (T)o;
        }

        /// <summary>
        /// Stop time 10 with the master stop time off, so the timetable tests get a method with its
        /// own stop time.
        /// </summary>
        static Method TimedMethod()
        {
            Method method = new Method();
            method.m_MethodParams.UseMasterStoptime.dValue = 0;
            method.m_MethodParams.Stoptime.dValue = 10;
            return method;
        }

        [Fact]
        public void MethodPanelReturnsTheEditedMethod()
        {
            MethodUI panel = Panel<MethodUI>(TimedMethod(), 0);
            Find<NumericUpDown>(panel, "EvapTempNumericUpDown").Value = 45;
            Find<CheckBox>(panel, "StoreGainCheckBox").Checked = true;
            Button insert = Find<Button>(panel, "ETInsertButton");
            // Two inserts give two rows; the time editor's 1.5, committed by Leave, ends up as the
            // second row's time.
            insert.PerformClick();
            insert.PerformClick();
            NumericUpDown time = Find<NumericUpDown>(panel, "ETTimeNumericUpDown");
            time.Value = 1.5m;
            Raise(time, "Leave");
            Find<DataGridView>(panel, "ETDataGridView").Rows[1].Selected = true;
            CheckBox evaporator = Find<CheckBox>(panel, "ETEvapTempCheckBox");
            // A click on the row-1 evaporator checkbox switches that row's temperature off, stored
            // as 0 with the Off resource name. Row 0 keeps 30.
            Raise(evaporator, "Click");
            Assert.False(evaporator.Checked);
            Assert.True(panel.ValidateSettings());
            Method method = Back<Method>(panel, 0);
            Assert.Equal(45, method.m_MethodParams.EvaporatorTemperature.dValue);
            Assert.Equal(1, method.m_MethodParams.StoreGain.dValue);
            Assert.Equal(new[] { 0, 1.5 }, method.m_TimeTable.EventsTable.Select(r => r.ETTime.dValue));
            Assert.Equal(0, method.m_TimeTable.EventsTable[1].ETEvaporatorTemperature.dValue);
            Assert.Equal("res_ui_method__ET__EvaporatorTemperature_Off", method.m_TimeTable.EventsTable[1].ETEvaporatorTemperature.sValue);
            Assert.Equal(30, method.m_TimeTable.EventsTable[0].ETEvaporatorTemperature.dValue);

            // One delete per row empties the table.
            Find<Button>(panel, "ETDeleteButton").PerformClick();
            Find<Button>(panel, "ETDeleteButton").PerformClick();
            Assert.True(panel.ValidateSettings());
            Assert.Empty(Back<Method>(panel, 0).m_TimeTable.EventsTable);
        }

        [Fact]
        public void MethodPanelRefusesDuplicateTimesAndAFiftyFirstRow()
        {
            MethodUI panel = Panel<MethodUI>(TimedMethod(), 0);
            Button insert = Find<Button>(panel, "ETInsertButton");
            // Two inserts without editing produce equal times, so validation fails with an "Event
            // Table Error" box.
            insert.PerformClick();
            insert.PerformClick();
            Assert.False(panel.ValidateSettings());
            Assert.Contains(messages, m => m == "Event Table Error");
            // 2 + 49 clicks try to make 51 rows; the grid stops at 50 and shows "Timetable
            // Errors".
            for (int i = 0; i < 49; i++)
                insert.PerformClick();
            Assert.Equal(50, Find<DataGridView>(panel, "ETDataGridView").Rows.Count);
            Assert.Contains(messages, m => m == "Timetable Errors");
        }

        [Fact]
        public void RcModeHidesTheStopTimeChoiceAndKeepsTheEditorInItsBox()
        {
            Method method = new Method();
            MethodUI panel = new MethodUI();
            string p1 = "", p2 = "", p3 = "", p4 = "";
            int ret;
            // The RC driver type is set before the panel is shown or loaded.
            panel.ExecuteCommand((int)g_ExecuteUICommand.SET_DRIVER_TYPE_RC, ref p1, ref p2, ref p3, ref p4, out ret);
            new Form { Controls = { panel } }.Show();
            panel.SetXMLSettings(Serializer.Serialize(method, 0));
            Assert.False(Find<RadioButton>(panel, "AsPumpRadioButton").Visible);
            GroupBox box = Find<GroupBox>(panel, "StopTimeGroupBox");
            NumericUpDown stopTime = Find<NumericUpDown>(panel, "StopTimeNumericUpDown");
            // The stop-time editor must lie inside its group box's height once the pump option is
            // hidden.
            Assert.True(stopTime.Top >= 0 && stopTime.Bottom <= box.Height);
            Assert.True(panel.ValidateSettings());
            Assert.Equal(0, Back<Method>(panel, 0).m_MethodParams.UseMasterStoptime.dValue);
        }

        [Fact]
        public void ConfigPanelListsThePortsAndSelectsTheConfiguredOne()
        {
            using (StandIn device = new StandIn())
            {
                Config config = new Config();
                config.ComPort.sValue = device.Port;
                ConfigUI panel = Panel<ConfigUI>(config, 1);
                ComboBox ports = Find<ComboBox>(panel, "ComPortComboBox");
                // The combo lists exactly the system's port names, in the same order.
                Assert.Equal(SerialPort.GetPortNames(), ports.Items.Cast<string>());
                Assert.Equal(device.Port, ports.Text);
                // With a default Config the module group is disabled. It is enabled once
                // m_bConnected and the model's uiEntryEnabled are set.
                Assert.False(Find<GroupBox>(panel, "ModuleConfGroupBox").Enabled);
                Assert.True(panel.ValidateSettings());
                Assert.Equal(device.Port, Back<Config>(panel, 1).ComPort.sValue);

                config.ComPort.sValue = "/dev/no-such-port";
                config.m_bConnected = true;
                config.ModelVersion.uiEntryEnabled = 1;
                panel = Panel<ConfigUI>(config, 1);
                // A configured port that isn't listed falls back to index 0.
                Assert.Equal(0, Find<ComboBox>(panel, "ComPortComboBox").SelectedIndex);
                Assert.True(Find<GroupBox>(panel, "ModuleConfGroupBox").Enabled);
            }
        }

        [Fact]
        public void ControlPanelSetsTheModeAndSendsAutozero()
        {
            Brinonex.Els.CommonClasses.Control control = new Brinonex.Els.CommonClasses.Control();
            control.m_OperationMode.dValue = 1;
            ControlUI panel = Panel<ControlUI>(control, 2);
            Assert.True(Find<RadioButton>(panel, "OperationalRadioButton").Checked);
            Find<RadioButton>(panel, "StandbyRadioButton").Checked = true;
            Assert.True(panel.ValidateSettings());
            Assert.Equal(0, Back<Brinonex.Els.CommonClasses.Control>(panel, 2).m_OperationMode.dValue);
            // Autozero sends command 20001 and checks the host's answer: 20001 shows no box, while
            // -20001 shows one captioned "Error". Both clicks send the same id.
            int answer = 20001;
            List<int> sent = new List<int>();
            panel.OnCommand += (int id, ref string a, ref string b, ref string c, ref string d, out int ret) => { sent.Add(id); ret = answer; };
            Find<Button>(panel, "AutozeroButton").PerformClick();
            Assert.Empty(messages);
            answer = -20001;
            Find<Button>(panel, "AutozeroButton").PerformClick();
            Assert.Equal(new[] { 20001, 20001 }, sent);
            Assert.Contains(messages, m => m == "Error");
        }

        [Fact]
        public void StatusPanelShowsSetpointsActualsAndTheBanner()
        {
            Status status = new Status();
            status.m_Setpoints.GasFlow.dValue = 1.5;
            status.m_Actuals.EvaporatorTemperature.dValue = 41;
            status.m_States.ConnectionState.dValue = (int)Ixlabex.DevDrvIF.Common.EnumDeviceConnectionStates.Offline;
            StatusUI panel = Panel<StatusUI>(status, 3);
            // Setpoints show two decimals with the unit attached and no space: 1.5 becomes
            // "1.50SLM".
            Assert.Equal("1.50SLM", Find<Label>(panel, "GasFlowSetLabel").Text);
            // While offline, actual values show "---" instead of the number.
            Assert.Equal("---", Find<Label>(panel, "EvapTempActualLabel").Text);
            status.m_States.ConnectionState.dValue = (int)Ixlabex.DevDrvIF.Common.EnumDeviceConnectionStates.Online;
            status.m_States.RunState.dValue = (int)Ixlabex.DevDrvIF.Common.EnumDeviceRunStates.RRun;
            status.m_States.ErrorState.dValue = (int)Ixlabex.DevDrvIF.Common.EnumDeviceErrorStates.NoError;
            panel.SetXMLSettings(Serializer.Serialize(status, 3));
            // Online, running and without error, the banner reads "Running" on blue.
            Assert.Equal("41°C", Find<Label>(panel, "EvapTempActualLabel").Text);
            Assert.Equal("Running", Find<Label>(panel, "ReadyStausLabel").Text);
            Assert.Equal(System.Drawing.Color.Blue, Find<Panel>(panel, "StatusPanel").BackColor);
            status.m_States.ErrorState.dValue = (int)Ixlabex.DevDrvIF.Common.EnumDeviceErrorStates.Error;
            status.m_States.ShortText.sValue = "Leak detected";
            panel.SetXMLSettings(Serializer.Serialize(status, 3));
            // With an error state, the banner shows the short text on red.
            Assert.Equal("Leak detected", Find<Label>(panel, "ReadyStausLabel").Text);
            Assert.Equal(System.Drawing.Color.Red, Find<Panel>(panel, "StatusPanel").BackColor);
        }
    }
}
