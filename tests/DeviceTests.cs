/*
 * Integration tests of the driver module against a detector process that a bash script starts on
 * its own pty pair. StandIn runs the script in a fresh temporary directory and reads back the port
 * it prints. It then exposes the script's log of received commands and an error file that tests
 * write to provoke device errors, and Dispose kills its processes and deletes the directory. Each
 * test connects a LoadedModule to that port through the Config settings. It then drives the module
 * through its interface and uses Pump to wait on the state, status, log and raw lines that Seen
 * returns.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Brinonex.Els.CommonClasses;
using Xunit;
using Control = Brinonex.Els.CommonClasses.Control;

namespace Brinonex.Tests
{
    /// <summary>The detector stand-in of stubs/, on a pty pair of its own.</summary>
    public class StandIn : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps the directories, logs and processes of separate tests
        /// apart.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "detector-" + Guid.NewGuid().ToString("N"));
        public readonly string Port;

        public StandIn(string options = "")
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "start-detector");
            // The script gets the directory and any extra options and prints the port path on
            // standard output. ReadToEnd returns once that output closes, so the port is known
            // before the constructor returns.
            ProcessStartInfo start = new ProcessStartInfo("bash", "\"" + script + "\" " + Dir + " " + options)
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                Port = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
            }
        }

        public string[] Log() { return File.ReadAllLines(Path.Combine(Dir, "log")); }

        /// <summary>
        /// The command is matched at the end of a log line after a space. For example, Received("82
        /// ") needs a line ending in " 82 ", with nothing after the command.
        /// </summary>
        public bool Received(string command) { return Log().Any(l => l.EndsWith(" " + command)); }

        /// <summary>
        /// Error("") writes an empty file; the status test calls it to end the error it set before.
        /// </summary>
        public void Error(string code) { File.WriteAllText(Path.Combine(Dir, "error"), code); }

        public void Dispose()
        {
            // Kills the pids listed in the directory, removes the path named in its link file if
            // there is one, then deletes the directory, and waits for that shell to end.
            Process.Start("bash", "-c \"kill $(cat " + Dir + "/pids); rm -f $(cat " + Dir + "/link 2>/dev/null); rm -rf " + Dir + "\"").WaitForExit();
        }
    }

    public class DeviceTests
    {
        /// <summary>
        /// Settings type 1 is the Config here. The port is changed in the object from Get and
        /// written back with Set before connecting, and the connect must succeed.
        /// </summary>
        static void Connect(LoadedModule m, string port)
        {
            Config config = m.Get<Config>(1);
            config.ComPort.sValue = port;
            m.Set(1, config);
            Assert.True(m.Module.DoConnect(true));
        }

        /// <summary>
        /// Reads a private instance field by reflection, so a test can reach objects the module
        /// keeps internally.
        /// </summary>
        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>The X values of every signal batch the module has raised, in order.</summary>
        static long[] SampleTimes(LoadedModule m)
        {
            // In each "raw 2 0" line, the fourth space-separated field is a '|'-separated list of
            // X values; all batches are joined in the order Seen returns them.
            return m.Seen("raw 2 0").SelectMany(r => r.Split(' ')[3].Split('|')).Select(long.Parse).ToArray();
        }

        /// <summary>
        /// Turns off the master stop time and autozero, so the run length comes from stopTime
        /// alone.
        /// </summary>
        static Method QuickMethod(LoadedModule m, double stopTime)
        {
            Method method = m.Get<Method>(4);
            method.m_MethodParams.UseMasterStoptime.dValue = 0;
            method.m_MethodParams.Stoptime.dValue = stopTime;
            method.m_MethodParams.Autozero.dValue = 0;
            return method;
        }

        [Fact]
        public void ConnectPollsTheDeviceAndASecondConnectWorksAfterADisconnect()
        {
            using (StandIn device = new StandIn())
            using (LoadedModule m = new LoadedModule())
            {
                Connect(m, device.Port);
                // Connecting must send these three commands: the first and last with their
                // arguments, and 82 with none.
                Assert.True(device.Received("11 00000001") && device.Received("82 ") && device.Received("00 00000000"));
                // Waits for two standby states, so the state must be reported repeatedly while
                // connected.
                Assert.True(m.Pump(() => m.Seen("state 3 2 2 1 Standby").Length >= 2));
                Assert.NotEmpty(m.Seen("status"));
                Assert.InRange(m.Get<Status>(3).m_Actuals.EvaporatorTemperature.dValue, 20, 40);
                Assert.Equal("1.2.3", m.Module.GetStringParam((int)g_Param.enConfiguration__FirmwareRevision__sValue));
                Assert.True(m.Module.DoConnect(false));
                Assert.True(device.Received("11 00000000"));
                // After the disconnect, the log must not grow during 2.5 seconds of pumping, which
                // shows that polling has stopped.
                int polled = device.Log().Length;
                m.Pump(2.5);
                Assert.Equal(polled, device.Log().Length);
                int states = m.Seen("state").Length;
                // The module's communication form is reached through three private fields. A
                // reconnect must dispose it, and state events must then go on beyond the count
                // taken before.
                System.Windows.Forms.UserControl firstForm = (System.Windows.Forms.UserControl)Field(Field(Field(m.Module, "m_ModuleControl"), "m_ModuleControl"), "m_ComForm");
                Connect(m, device.Port);
                Assert.True(firstForm.IsDisposed);
                Assert.True(m.Pump(() => m.Seen("state 3 2 2 1").Length > states + 1));
            }
        }

        [Fact]
        public void AMissingPortReportsThePowerFail()
        {
            using (LoadedModule m = new LoadedModule())
            {
                // No device exists at this path, yet connecting still returns true, and the
                // failure must show up as a state with the power-fail text.
                Connect(m, "/tmp/no-such-port");
                Assert.True(m.Pump(() => m.Seen("state 3 2 1 2 Power fail No connection to the module").Length > 0));
            }
        }

        [Fact]
        public void AMethodSendsItsSetpointsUnlessItIsForTheOtherModel()
        {
            using (StandIn device = new StandIn())
            using (LoadedModule m = new LoadedModule())
            {
                Connect(m, device.Port);
                Method method = m.Get<Method>(0);
                method.m_MethodParams.Smoothing.dValue = 0.3;
                method.m_MethodParams.EvaporatorTemperature.dValue = 45;
                method.m_MethodParams.EvaporatorGas.dValue = 2.0;
                Assert.True(m.Set(0, method));
                Assert.True(device.Received("18 00000003") && device.Received("01 0000002D") && device.Received("03 3F99999A"));
                // This counts the " 01 " lines so far. Selecting the other model must refuse the
                // method with two log lines and leave this count unchanged.
                int sent = device.Log().Count(l => l.Contains(" 01 "));
                method.m_MethodParams.ModelVersion.dValue = (int)g_ModelVersion.PL_ELSD_2100_ICE;
                m.Set(0, method);
                Assert.True(m.Pump(() => m.Seen("log 1 The method was not sent to module").Length == 1));
                Assert.Single(m.Seen("log 1 The current method is only compatible to Peltetec 385 LC devices 1"));
                Assert.Equal(sent, device.Log().Count(l => l.Contains(" 01 ")));
            }
        }

        [Fact]
        public void ControlModeAndPostSequenceSwitchTheDevice()
        {
            using (StandIn device = new StandIn())
            using (LoadedModule m = new LoadedModule())
            {
                Connect(m, device.Port);
                Control control = m.Get<Control>(2);
                control.m_OperationMode.dValue = (int)g_OperationalMode.OPERATIONAL;
                m.Set(2, control);
                // The operation mode goes out at once, as the last command in the log.
                Assert.EndsWith("00 00000001", device.Log().Last());
                Method method = m.Get<Method>(0);
                method.m_MethodParams.StandbyAfterSequence.dValue = 0;
                m.Set(0, method);
                // With StandbyAfterSequence 0, DoPostSequence must add no line ending in "00
                // 00000000"; with 1, it must add exactly one.
                int before = device.Log().Count(l => l.EndsWith("00 00000000"));
                Assert.True(m.Module.DoPostSequence());
                Assert.Equal(before, device.Log().Count(l => l.EndsWith("00 00000000")));
                method.m_MethodParams.StandbyAfterSequence.dValue = 1;
                m.Set(0, method);
                Assert.True(m.Module.DoPostSequence());
                Assert.Equal(before + 1, device.Log().Count(l => l.EndsWith("00 00000000")));
            }
        }

        [Fact]
        public void ARunFollowsTheTimetableAndEndsStopped()
        {
            using (StandIn device = new StandIn())
            using (LoadedModule m = new LoadedModule())
            {
                Connect(m, device.Port);
                // A short run with stop time 0.2, a post time of 0.05 and one row at 0.05 that
                // sets the evaporator temperature to 41.
                Method method = QuickMethod(m, 0.2);
                method.m_MethodParams.UsePosttime.dValue = 1;
                method.m_MethodParams.Posttime.dValue = 0.05;
                method.m_TimeTable.EventsTable = new Method.TTSetpoint[1];
                method.m_TimeTable.EventsTable[0].Init();
                method.m_TimeTable.EventsTable[0].ETTime.dValue = 0.05;
                method.m_TimeTable.EventsTable[0].ETEvaporatorTemperature.dValue = 41;
                m.Set(0, method);
                Assert.True(m.Module.DoPrepareRun());
                Assert.True(m.Module.DoStartRun());
                Assert.True(m.Pump(() => m.Seen("state 5 1").Length > 0, 15));
                string p1 = "", p2 = "", p3 = "", p4 = "";
                int ret;
                // During the run, the autozero command is refused with ret -20001; the next test
                // expects 20001 outside a run.
                m.Module.DoCommand((int)g_DoOperation.ONAUTOZERO, ref p1, ref p2, ref p3, ref p4, out ret);
                Assert.Equal(-20001, ret);
                // The row's command must reach the device while the run goes on. The state must
                // then pass through 6, and the last state must be back at 3.
                Assert.True(m.Pump(() => device.Received("01 00000029"), 10));
                Assert.True(m.Pump(() => m.Seen("state 6").Length > 0, 15));
                Assert.True(m.Pump(() => m.Seen("state 3").Length > 0 && m.Seen("state").Last().StartsWith("state 3"), 10));
                // Raw data must have come for every id from 0 to 6.
                for (int id = 0; id < 7; id++)
                    Assert.Contains(m.Seen("raw "), r => r.Split(' ')[2] == id.ToString());
            }
        }

        [Fact]
        public void StopRunEndsARunEarlyAndAutozeroWorksOutsideIt()
        {
            using (StandIn device = new StandIn())
            using (LoadedModule m = new LoadedModule())
            {
                Connect(m, device.Port);
                string p1 = "", p2 = "", p3 = "", p4 = "";
                int ret;
                Assert.True(m.Module.DoCommand((int)g_DoOperation.ONAUTOZERO, ref p1, ref p2, ref p3, ref p4, out ret));
                Assert.Equal(20001, ret);
                Assert.True(device.Received("04 00000000"));
                m.Set(0, QuickMethod(m, 5));
                m.Module.DoPrepareRun();
                m.Module.DoStartRun();
                Assert.True(m.Pump(() => m.Seen("state 5 1").Length > 0, 15));
                // The stop time of 5 keeps the run going, so the return to state 3 has to come
                // from DoStopRun.
                Assert.True(m.Module.DoStopRun());
                Assert.True(m.Pump(() => m.Seen("state").Last().StartsWith("state 3"), 5));
            }
        }

        [Fact]
        public void PrepareRunAsksTheHostForTheMasterStopTime()
        {
            using (StandIn device = new StandIn())
            using (LoadedModule m = new LoadedModule())
            {
                Connect(m, device.Port);
                Method method = m.Get<Method>(0);
                // With the master stop time on, DoPrepareRun must ask the host once with 90001;
                // once the host answers with an empty stop time, prepare must fail.
                method.m_MethodParams.UseMasterStoptime.dValue = 1;
                m.Set(0, method);
                Assert.True(m.Module.DoPrepareRun());
                Assert.Single(m.Seen("command 90001"));
                m.MasterStopTime = "";
                Assert.False(m.Module.DoPrepareRun());
            }
        }

        [Fact]
        public void StatusBitsBecomeStatesAndErrorCodesTheirTexts()
        {
            using (StandIn device = new StandIn())
            using (LoadedModule m = new LoadedModule())
            {
                Connect(m, device.Port);
                // Code 19 in the error file must appear as an error state with its short and long
                // text. Clearing the file and preparing a run must then give a state with no
                // error.
                device.Error("19");
                Assert.True(m.Pump(() => m.Seen("state 3 2 1 1 Evap heater Evaporator heater failure").Length > 0));
                device.Error("");
                m.Module.DoPrepareRun();
                Assert.True(m.Pump(() => m.Seen("state 3 1 2 1").Length > 0, 10));
                Method method = m.Get<Method>(0);
                // In silent mode, code 15 must leave the silent-mode text as the last state.
                method.m_MethodParams.SilentMode.dValue = 1;
                m.Set(0, method);
                device.Error("15");
                Assert.True(m.Pump(() => m.Seen("state").Last() == "state 3 1 2 1 Silent Mode Silent Mode: No data will be acquired"));
            }
        }

        [Theory]
        [InlineData("28", 40)]
        [InlineData("50", 80)]
        public void SamplesKeepTheirSpacingAcrossTheCounterWrap(string rateCode, int milliseconds)
        {
            // The counter starts at 65531. For example, rate code "28" means 40 ms, so the first X
            // must be 65531 × 40 = 2621240 and every later X exactly 40 more.
            using (StandIn device = new StandIn("--counter 65531 --rate " + rateCode))
            using (LoadedModule m = new LoadedModule())
            {
                m.Set(0, m.Get<Method>(0));
                Connect(m, device.Port);
                Assert.True(m.Pump(() => m.Seen("raw 2 0").Length >= 3));
                // The number parameter read here must equal the spacing in milliseconds for the
                // rate code.
                Assert.Equal(milliseconds, m.Module.GetNumberParam((int)g_Param.enMethodParams__UsePosttime__dValue));
                long[] x = SampleTimes(m);
                Assert.Equal(65531L * milliseconds, x[0]);
                Assert.All(x.Skip(1).Zip(x, (later, earlier) => later - earlier), step => Assert.Equal(milliseconds, step));
            }
        }

        [Fact]
        public void ABatchFetchedAgainAfterARefusedRequestKeepsItsSampleTimes()
        {
            using (StandIn device = new StandIn("--refuse-buffer 3"))
            using (LoadedModule m = new LoadedModule())
            {
                // A method is set before connecting, and the test then waits until the device has
                // received an 81 request and at least four batches have arrived.
                m.Set(0, m.Get<Method>(0));
                Connect(m, device.Port);
                Assert.True(m.Pump(() => device.Received("81 ") && m.Seen("raw 2 0").Length >= 4, 15));
                long[] x = SampleTimes(m);
                // Every X, including those of the batch fetched again, must lie between 0 and
                // 60000.
                Assert.All(x, time => Assert.InRange(time, 0, 60000));
            }
        }
    }
}
