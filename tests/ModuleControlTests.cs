/*
 * Tests load the detector module control through the interop class as a host would, by dll and
 * type name, and record every event it raises as a line of text. Settings go in and out as XML
 * through XMLSettingsSerializer, with an id choosing the block: in these tests 0 and 4 give a
 * Method, 1 a Config, 2 a Control. Events that the module raises from its own threads are handled
 * through the message loop, so tests call Pump, which runs Application.DoEvents until the expected
 * lines appear or the time is up. No device is attached, so the tests cover what answers without
 * hardware: channel registration, unit conversion, reports, commands and silent mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Brinonex.Els.CommonClasses;
using Ixlabex.DevDrvModuleControlInterop;
using Xunit;
using Control = Brinonex.Els.CommonClasses.Control;

namespace Brinonex.Tests
{
    /// <summary>The module as a host loads it, with every event it raises written down.</summary>
    public class LoadedModule : IDisposable
    {
        public readonly DevDrvModuleControlInteropCls Module = new DevDrvModuleControlInteropCls();
        public readonly List<string> Events = new List<string>();
        /// <summary>
        /// Returned in p1 when the module sends command 90001; the silent-mode test expects that
        /// command never to be sent.
        /// </summary>
        public string MasterStopTime = "2";

        /// <summary>
        /// Passing false loads the module without calling InitDevice.
        /// </summary>
        public LoadedModule(bool init = true)
        {
            // Words in each line are separated by spaces and tests match on them by position. For
            // example, "register 2 0 mV 25 True" splits so that word 2 is the channel id.
            Module.OnRegisterRawData += (type, id, description, unit, pointsPerSec, slope, store, integrateable) =>
                Add("register " + type + " " + id + " " + unit + " " + pointsPerSec + " " + store);
            Module.OnUnregisterRawData += (type, id) => Add("unregister " + type + " " + id);
            Module.OnRawData += (type, id, x, y) => Add("raw " + type + " " + id + " " + x + " " + y);
            Module.OnLogging += (type, text, code) => Add("log " + type + " " + text + " " + code);
            Module.OnStatus += xml => Add("status " + xml);
            Module.OnStateChange += (run, ready, error, connection, shortText, longText, runTime, postTime) =>
                Add("state " + run + " " + ready + " " + error + " " + connection + " " + shortText + " " + longText);
            // The return code echoes the command id, so the module always sees its own id as the
            // answer.
            Module.OnCommand += (int id, ref string p1, ref string p2, ref string p3, ref string p4, out int ret) =>
            {
                Add("command " + id);
                ret = id;
                if (id == 90001) p1 = MasterStopTime;
            };
            // The module type is looked up by name in that dll; LoadRefusesAnUnknownType shows
            // that a wrong name gives false.
            Assert.True(Module.LoadModuleControl("BrinonexElsDevDrvModuleControl.dll", "Brinonex.Els.DevDrvModuleControl.DevDrvModuleControlCls"));
            if (init) Assert.True(Module.InitDevice());
        }

        /// <summary>
        /// Handlers can run while a test reads Events, so every access takes the list's lock. The
        /// true result is what the bool-returning handlers answer to the module.
        /// </summary>
        bool Add(string line) { lock (Events) Events.Add(line); return true; }

        public string[] Seen(string prefix)
        {
            // Copies the matches under the lock, so the caller gets a snapshot that later events
            // can't change.
            lock (Events) return Events.Where(e => e.StartsWith(prefix)).ToArray();
        }

        /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
        public bool Pump(Func<bool> until, double seconds = 5)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // DoEvents lets queued events reach the handlers on this thread. The condition is
            // checked once more after the deadline, so the result reflects the last state.
            while (!until() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
            return until();
        }

        /// <summary>
        /// A condition that never holds turns Pump into a plain wait of the given length that still
        /// handles messages.
        /// </summary>
        public void Pump(double seconds) { Pump(() => false, seconds); }

        public T Get<T>(int id)
        {
            object o = null;
            // Deserialize picks the object type from the id and fills o.
            Assert.True(new XMLSettingsSerializer().Deserialize(Module.GetXMLSettings(id), ref o, id));
            return (T)o;
        }

        public bool Set(int id, object settings)
        {
            return Module.SetXMLSettings(id, new XMLSettingsSerializer().Serialize(settings, id));
        }

        public void Dispose() { Module.DestroyDevice(); }
    }

    public class ModuleControlTests
    {
        [Fact]
        public void LoadRefusesAnUnknownType()
        {
            DevDrvModuleControlInteropCls module = new DevDrvModuleControlInteropCls();
            Assert.False(module.LoadModuleControl("BrinonexElsDevDrvModuleControl.dll", "Brinonex.Els.DevDrvModuleControl.NoSuchModule"));
        }

        [Fact]
        public void EventsFromAWorkerThreadBringTheHandlersAnswersBack()
        {
            DevDrvModuleControlInteropCls module = new DevDrvModuleControlInteropCls();
            // The interop object has a window handle as soon as it is constructed.
            Assert.NotEqual(IntPtr.Zero, module.Handle);
            module.OnRegisterRawData += (type, id, description, unit, pointsPerSec, slope, store, integrateable) => false;
            module.OnUnregisterRawData += (type, id) => false;
            module.OnRawData += (type, id, x, y) => false;
            module.OnCommand += (int id, ref string p1, ref string p2, ref string p3, ref string p4, out int ret) =>
            {
                p1 = null;
                p2 = "two";
                ret = id;
            };
            bool[] answers = null;
            string[] parameters = { "1", "2", "3", "4" };
            int code = -1;
            Thread worker = new Thread(() =>
            {
                answers = new[] { module.FireOnRegisterRawData(0, 0, "", "", 1, 1, false, false), module.FireOnUnregisterRawData(0, 0), module.FireOnRawData(0, 0, "", "") };
                module.FireOnCommand(7, ref parameters[0], ref parameters[1], ref parameters[2], ref parameters[3], out code);
            });
            worker.Start();
            // The main thread keeps handling messages while the worker is alive, so the worker's
            // Fire calls can be answered by handlers run from this loop.
            while (worker.IsAlive) { Application.DoEvents(); Thread.Sleep(10); }
            Assert.Equal(new[] { false, false, false }, answers);
            // The handler set p1 to null and p2 to "two"; p3 and p4 come back unchanged.
            Assert.Equal(new[] { null, "two", "3", "4" }, parameters);
            Assert.Equal(7, code);
        }

        /// <summary>
        /// Setting a method makes the module register seven raw-data channels, one event each, with
        /// each channel's store flag taken from the method.
        /// </summary>
        [Fact]
        public void SettingAMethodRegistersTheSevenChannelsWithItsStoreFlags()
        {
            using (LoadedModule m = new LoadedModule())
            {
                Method method = m.Get<Method>(4);
                method.m_MethodParams.StoreEvaporatorGas.dValue = 1;
                method.m_MethodParams.StoreGain.dValue = 1;
                Assert.True(m.Set(0, method));
                // Registration arrives through the message loop, so the test waits for all seven
                // lines.
                Assert.True(m.Pump(() => m.Seen("register").Length == 7));
                string[] channels = m.Seen("register");
                // Channel 0 is a 25 points-per-second mV signal stored even without a flag set
                // here. Channels 1 and 2 stay unstored, while channel 3 (SLM) and channel 5 follow
                // the two flags set above.
                Assert.Equal("register 2 0 mV 25 True", channels[0]);
                Assert.EndsWith("False", channels[1]);
                Assert.EndsWith("False", channels[2]);
                Assert.StartsWith("register 5 3 SLM", channels[3]);
                Assert.EndsWith("True", channels[3]);
                Assert.EndsWith("True", channels[5]);
                // Word 2 of each line is the channel id, and all seven differ.
                Assert.Equal(7, channels.Select(c => c.Split(' ')[2]).Distinct().Count());
            }
        }

        [Fact]
        public void SettingsRoundTripAndTheDefaultMethodFollowsTheModel()
        {
            using (LoadedModule m = new LoadedModule())
            {
                // The default method's evaporator limits are 25 to 120; after the model is
                // switched to PL_ELSD_2100_ICE they become 10 to 80.
                Assert.Equal(25, m.Get<Method>(4).m_MethodParams.EvaporatorTemperature.dLowerLimit);
                Assert.Equal(120, m.Get<Method>(4).m_MethodParams.EvaporatorTemperature.dUpperLimit);
                Config config = m.Get<Config>(1);
                config.ModelVersion.dValue = (int)g_ModelVersion.PL_ELSD_2100_ICE;
                config.ComPort.sValue = "/dev/ttyUSB7";
                Assert.True(m.Set(1, config));
                Assert.Equal("/dev/ttyUSB7", m.Get<Config>(1).ComPort.sValue);
                Assert.Equal(10, m.Get<Method>(4).m_MethodParams.EvaporatorTemperature.dLowerLimit);
                Assert.Equal(80, m.Get<Method>(4).m_MethodParams.EvaporatorTemperature.dUpperLimit);
                Control control = m.Get<Control>(2);
                control.m_OperationMode.dValue = 1;
                Assert.True(m.Set(2, control));
                Assert.Equal(1, m.Get<Control>(2).m_OperationMode.dValue);
                // Ids 3 to 7 accept their own XML back.
                for (int id = 3; id < 8; id++)
                    Assert.True(m.Module.SetXMLSettings(id, m.Module.GetXMLSettings(id)));
                // Id 0 refuses a Config document, and an unknown id such as 8 yields an empty
                // string.
                Assert.False(m.Module.SetXMLSettings(0, "<Config />"));
                Assert.Equal("", m.Module.GetXMLSettings(8));
            }
        }

        [Fact]
        public void ParametersAnswerInHostUnits()
        {
            using (LoadedModule m = new LoadedModule())
            {
                Method method = m.Get<Method>(0);
                method.m_MethodParams.Stoptime.dValue = 2.5;
                method.m_MethodParams.UseMasterStoptime.dValue = 0;
                m.Set(0, method);
                // A stop time of 2.5 in the method reads as 150 for the host, 2.5 × 60. A method
                // UseMasterStoptime of 0 reads back as 1 here.
                Assert.Equal(150, m.Module.GetNumberParam((int)g_Param.enMethodParams__Stoptime__dValue));
                Assert.Equal(1, m.Module.GetNumberParam((int)g_Param.enMethodParams__UseMasterStoptime__dValue));
                Assert.Equal(40, m.Module.GetNumberParam((int)g_Param.enMethodParams__UsePosttime__dValue));
                Assert.True(m.Module.GetNumberParam((int)g_Param.enRAWDATAPARAMS_SIGNAL__dSlope) > 0);
                // Without a device, serial number and firmware read "n/a".
                Assert.Equal("n/a", m.Module.GetStringParam((int)g_Param.enConfiguration__SerialNumber__sValue));
                Assert.Equal("n/a", m.Module.GetStringParam((int)g_Param.enConfiguration__FirmwareRevision__sValue));
                Assert.Equal("mV", m.Module.GetStringParam((int)g_Param.enRAWDATAPARAMS_SIGNAL__sUnit));
                Assert.Equal("°C", m.Module.GetStringParam((int)g_Param.enRAWDATAPARAMS_SIGNAL1__sUnit));
            }
        }

        [Fact]
        public void SilentModeNeedsNoDeviceAndRegistersNothing()
        {
            using (LoadedModule m = new LoadedModule())
            {
                // Max run time is non-zero until silent mode is set; silent mode then reports it,
                // and UseMasterStoptime, as 0.
                double maxRunTime = m.Module.GetNumberParam((int)g_Param.enGeneralParams__MaxRunTime__dValue);
                Assert.NotEqual(0, maxRunTime);
                Method method = m.Get<Method>(0);
                method.m_MethodParams.SilentMode.dValue = 1;
                Assert.True(m.Set(0, method));
                Assert.Equal(0, m.Module.GetNumberParam((int)g_Param.enMethodParams__UseMasterStoptime__dValue));
                Assert.Equal(0, m.Module.GetNumberParam((int)g_Param.enGeneralParams__MaxRunTime__dValue));
                // Prepare and start succeed with no device. Half a second of message handling
                // shows no channel registration and no 90001 request.
                Assert.True(m.Module.DoPrepareRun());
                Assert.True(m.Module.DoStartRun());
                m.Pump(0.5);
                Assert.Empty(m.Seen("register"));
                Assert.Empty(m.Seen("command 90001"));
            }
        }

        [Fact]
        public void ReportsComeFromTheCurrentMethod()
        {
            using (LoadedModule m = new LoadedModule())
            {
                Method method = m.Get<Method>(0);
                method.m_MethodParams.EvaporatorGas.dValue = 2.4;
                m.Set(0, method);
                // The setpoint report shows the method's current value with two decimals,
                // right-aligned and followed by its unit.
                Assert.Contains(" Evaporator Gas               :       2.40 SLM", m.Module.GetReportString((int)g_ReportType.SETPOINTS));
                Assert.Contains("Timetable is empty!", m.Module.GetReportString((int)g_ReportType.TIMETABLE));
            }
        }

        [Fact]
        public void CommandsAndSequenceCallsAnswerWithoutADevice()
        {
            using (LoadedModule m = new LoadedModule())
            {
                string p1 = "", p2 = "", p3 = "", p4 = "";
                int ret;
                // With no device, GETDEVICECONNECTEDONCE returns 0, EDITMETHOD returns 80002, and
                // an unknown command id makes DoCommand return false.
                Assert.True(m.Module.DoCommand((int)g_DoMCommand.GETDEVICECONNECTEDONCE, ref p1, ref p2, ref p3, ref p4, out ret));
                Assert.Equal(0, ret);
                Assert.True(m.Module.DoCommand((int)g_DoMCommand.EDITMETHOD, ref p1, ref p2, ref p3, ref p4, out ret));
                Assert.Equal(80002, ret);
                Assert.True(m.Module.DoCommand((int)g_DoMCommand.SET_DATAMODE, ref p1, ref p2, ref p3, ref p4, out ret));
                p1 = "software";
                Assert.True(m.Module.DoCommand((int)g_DoMCommand.SET_TRIGGERTYPE, ref p1, ref p2, ref p3, ref p4, out ret));
                Assert.False(m.Module.DoCommand(12345, ref p1, ref p2, ref p3, ref p4, out ret));
                Assert.True(m.Module.DoPrepareSeqence());
                Assert.True(m.Module.DoPostSequence());
                Assert.True(m.Module.DoPostRun());
                Assert.True(m.Module.SetLogLevel(2));
            }
        }
    }
}
