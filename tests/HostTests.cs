/*
 * Runs the host example as a separate mono process on a scripted input. The test checks the
 * printed results of loading, settings, a report, an unknown command and destroy, all driven
 * through the same standard-input commands a person would type.
 */
using System;
using System.Diagnostics;
using System.IO;
using Brinonex.Els.CommonClasses;
using Xunit;

namespace Brinonex.Tests
{
    public class HostTests
    {
        /// <summary>Runs the host example on a command script and returns what it printed.</summary>
        public static string RunHost(string script, string arguments = "")
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "Host.exe " + arguments)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process host = Process.Start(start))
            {
                // Closing input after the script gives the host's reader end of input, so the host
                // also exits after a script without quit.
                host.StandardInput.Write(script);
                host.StandardInput.Close();
                // Output is read to the end before waiting, so a full output pipe cannot leave the
                // host blocked while the test waits. The host must then exit within 60 seconds.
                string output = host.StandardOutput.ReadToEnd();
                Assert.True(host.WaitForExit(60000));
                return output;
            }
        }

        [Fact]
        public void HostLoadsTheModuleAndRunsAScript()
        {
            Method method = new Method();
            method.m_MethodParams.EvaporatorGas.dValue = 2.4;
            string file = Path.GetTempFileName();
            File.WriteAllText(file, new XMLSettingsSerializer().Serialize(method, 0));
            string output = RunHost("load BrinonexElsDevDrvModuleControl.dll Brinonex.Els.DevDrvModuleControl.DevDrvModuleControlCls\n" +
                                    "init\nget 0\nset 0 " + file + "\nwait 1\nreport 0\nbogus\ndestroy\nquit\n");
            // The XML follows the get line on a line of its own, as Print writes it.
            Assert.Contains("load True\ninit True\nget 0\n<?xml", output);
            Assert.Contains("set True", output);
            Assert.Contains("OnRegisterRawData type=2 id=0 description=Voltage unit=mV", output);
            Assert.Contains(" Evaporator Gas               :       2.40 SLM", output);
            Assert.Contains("error: unknown command or bad arguments: bogus", output);
            Assert.Contains("destroy True", output);
        }
    }
}
