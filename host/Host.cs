/*
 * Runs a console host for manual or scripted tests of a driver module. Main builds a hidden form,
 * wires every module event to a printed line, starts a background reader and then runs the Windows
 * Forms message loop until the reader asks it to exit. The reader takes one command a line from
 * standard input. Apart from quit and wait, each command is marshalled onto the form's thread with
 * Invoke and dispatched in Run on its first word and word count. Panels send their commands on to
 * the module, and the module's requests for host data are answered from masterStopTime.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Ixlabex.DevDrvModuleControlInterop;
using Ixlabex.DevDrvUIContainer;

namespace Brinonex.Host
{
    /// <summary>
    /// Example host: does the chromatography host's part for the driver. It loads the module
    /// through the interop control and the panels through the UI container, calls their members
    /// on commands typed one a line on standard input, and prints every event they raise.
    /// </summary>
    public static class Program
    {
        /// <summary>The container, telling whether its dialog was closed with OK.</summary>
        class Container : DevDrvUIContainerUserControlCls
        {
            public bool Accepted { get { return ContainerForm.m_strXMLSettings != null; } }
        }

        /// <summary>
        /// Hidden form: its handle is the target of every Invoke from the reader and the owner
        /// handle passed to panels.
        /// </summary>
        static Form window;
        static DevDrvModuleControlInteropCls module;
        static DevDrvUIContainerCls shown;
        /// <summary>
        /// Returned to the module on its 90001 request; it is "1" unless --stoptime gives another
        /// value.
        /// </summary>
        static string masterStopTime = "1";

        [STAThread]
        public static int Main(string[] args)
        {
            // Scans argument pairs, so a --stoptime given last with no value is ignored, and a
            // later --stoptime wins over an earlier one.
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--stoptime") masterStopTime = args[i + 1];
            window = new Form { Text = "Host", ShowInTaskbar = false };
            // Reading Handle after CreateControl makes the native window exist before the reader
            // thread starts, so Invoke from that thread has a window to post to even though the
            // form is never shown.
            window.CreateControl();
            IntPtr handle = window.Handle;
            module = new DevDrvModuleControlInteropCls();
            module.OnRegisterRawData += (type, id, description, unit, pointsPerSec, slope, store, integrateable) =>
                Print("OnRegisterRawData type={0} id={1} description={2} unit={3} pointsPerSec={4} slope={5} store={6} integrateable={7}", type, id, description, unit, pointsPerSec, slope, store, integrateable);
            module.OnUnregisterRawData += (type, id) => Print("OnUnregisterRawData type={0} id={1}", type, id);
            module.OnRawData += (type, id, x, y) => Print("OnRawData type={0} id={1} x={2} y={3}", type, id, x, y);
            module.OnLogging += (type, text, code) => Print("OnLogging type={0} text={1} code={2}", type, text, code);
            // Status XML is printed on one line by removing CR and LF, and a modeless panel, if
            // one is open, gets the same XML.
            module.OnStatus += xml =>
            {
                Print("OnStatus {0}", xml.Replace("\r", "").Replace("\n", ""));
                if (shown != null) shown.SetXMLSettings(xml);
            };
            module.OnStateChange += (run, ready, error, connection, shortText, longText, runTime, postTime) =>
                Print("OnStateChange run={0} ready={1} error={2} connection={3} short={4} long={5} runtime={6} posttime={7}", run, ready, error, connection, shortText, longText, runTime, postTime);
            module.OnCommand += AnswerModule;
            // Background, so a ReadLine that is still blocked does not keep the process alive.
            Thread reader = new Thread(ReadCommands) { IsBackground = true };
            reader.Start();
            // Runs with no main form, so only the Application.Exit that the reader invokes ends
            // this loop.
            Application.Run();
            // The module's own threads end with the process, as when a host quits.
            Environment.Exit(0);
            return 0;
        }

        /// <summary>
        /// Flushes after every line, so a process reading the piped output sees each event as soon
        /// as it is printed.
        /// </summary>
        static bool Print(string format, params object[] args)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, format, args));
            Console.Out.Flush();
            return true;
        }

        /// <summary>The host's answers: 90001 the master stop time, 90002 the connected notice.</summary>
        static void AnswerModule(int id, ref string p1, ref string p2, ref string p3, ref string p4, out int ret)
        {
            Print("OnCommand id={0}", id);
            ret = 0;
            if (id == 90001) { p1 = masterStopTime; ret = id; }
            if (id == 90002) ret = id;
        }

        /// <summary>A panel's command goes on to the module's DoCommand.</summary>
        static void ForwardPanel(int id, ref string p1, ref string p2, ref string p3, ref string p4, out int ret)
        {
            // The module's ret goes back to the panel through the out parameter, and the
            // forwarding result is printed.
            bool ok = module.DoCommand(id, ref p1, ref p2, ref p3, ref p4, out ret);
            Print("panel OnCommand id={0} forwarded={1} ret={2}", id, ok, ret);
        }

        static void ReadCommands()
        {
            string line;
            // Ends at end of input as well as on quit, and either way the exit below stops the
            // message loop.
            while ((line = Console.In.ReadLine()) != null)
            {
                string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                if (w[0] == "quit") break;
                // wait sleeps on this reader thread, so the UI thread keeps handling module events
                // during the pause. For example, "wait 1.5" sleeps 1.5 s, with the point read in
                // the invariant culture. A malformed wait falls through to Run and is reported
                // there as an unknown command.
                if (w[0] == "wait" && w.Length == 2 && double.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                {
                    Thread.Sleep(TimeSpan.FromSeconds(seconds));
                    continue;
                }
                // Invoke blocks until Run has finished, so commands run strictly in input order.
                // An exception from a command is printed with its input line and does not stop the
                // reader.
                window.Invoke((Action)(() =>
                {
                    try { Run(w); }
                    catch (Exception e) { Print("error: {0}: {1}", line, e.Message); }
                }));
            }
            window.Invoke((Action)Application.Exit);
        }

        /// <summary>
        /// Uses the invariant culture; a non-number throws FormatException, which the catch around
        /// Run prints as an error.
        /// </summary>
        static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

        static void Run(string[] w)
        {
            string p1 = "", p2 = "", p3 = "", p4 = "";
            // The key is the first word plus the word count, so "get 0" becomes "get/2". A known
            // command with the wrong number of arguments falls through to the checks below and
            // ends as the unknown-command error.
            switch (w[0] + "/" + w.Length)
            {
                case "load/3": Print("load {0}", module.LoadModuleControl(w[1], w[2])); return;
                case "init/1": Print("init {0}", module.InitDevice()); return;
                case "destroy/1": Print("destroy {0}", module.DestroyDevice()); return;
                // The XML goes on the line after the echo of its type.
                case "get/2": Print("get {0}\n{1}", w[1], module.GetXMLSettings(Int(w[1]))); return;
                // The third word is a file path, and the file's whole text is passed as the
                // settings.
                case "set/3": Print("set {0}", module.SetXMLSettings(Int(w[1]), File.ReadAllText(w[2]))); return;
                case "connect/1": Print("connect {0}", module.DoConnect(true)); return;
                case "disconnect/1": Print("disconnect {0}", module.DoConnect(false)); return;
                case "prepareseq/1": Print("prepareseq {0}", module.DoPrepareSeqence()); return;
                case "postseq/1": Print("postseq {0}", module.DoPostSequence()); return;
                case "preparerun/1": Print("preparerun {0}", module.DoPrepareRun()); return;
                case "startrun/1": Print("startrun {0}", module.DoStartRun()); return;
                case "stoprun/1": Print("stoprun {0}", module.DoStopRun()); return;
                case "postrun/1": Print("postrun {0}", module.DoPostRun()); return;
                case "number/2": Print("number {0} {1}", w[1], module.GetNumberParam(Int(w[1]))); return;
                case "string/2": Print("string {0} {1}", w[1], module.GetStringParam(Int(w[1]))); return;
                case "report/2": Print("report {0}\n{1}", w[1], module.GetReportString(Int(w[1]))); return;
                case "loglevel/2": Print("loglevel {0}", module.SetLogLevel(Int(w[1]))); return;
                case "close/1":
                    if (shown != null) shown.Close();
                    shown = null;
                    Print("close");
                    return;
            }
            // Two to six words are accepted: the id, then up to four parameters. For example,
            // "command 7 a b" has four words, so Array.Copy puts "a" and "b" in p[0] and p[1] and
            // leaves the rest empty. The parameters are printed as the module left them.
            if (w[0] == "command" && w.Length >= 2 && w.Length <= 6)
            {
                string[] p = { "", "", "", "" };
                Array.Copy(w, 2, p, 0, w.Length - 2);
                bool ok = module.DoCommand(Int(w[1]), ref p[0], ref p[1], ref p[2], ref p[3], out int ret);
                Print("command {0} {1} ret={2} params={3}|{4}|{5}|{6}", w[1], ok, ret, p[0], p[1], p[2], p[3]);
            }
            else if ((w[0] == "panel" || w[0] == "show") && (w.Length == 4 || w.Length == 5))
            {
                // Both panel and show load the container named by words two and three, start it
                // from the module's settings of type w[3] and forward its commands to the module;
                // a fifth word is the style.
                Container container = new Container();
                container.OnCommand += ForwardPanel;
                if (!container.Load(w[1], w[2])) { Print("{0} no such panel", w[0]); return; }
                container.SetXMLSettings(module.GetXMLSettings(Int(w[3])));
                string style = w.Length == 5 ? w[4] : "";
                if (w[0] == "show")
                {
                    // Only one modeless panel is kept: opening another closes the previous one,
                    // and status events go to the newest.
                    if (shown != null) shown.Close();
                    shown = container;
                    container.Show(window.Handle, style);
                    Print("show");
                    return;
                }
                // Modal, so this returns when the dialog closes. Only when the container is
                // Accepted and yields XML are the edited settings written back to the module under
                // the same type.
                container.ShowModal(window.Handle, style);
                if (container.Accepted && container.GetXMLSettings(out string xml))
                    Print("panel ok, set {0} {1}", w[3], module.SetXMLSettings(Int(w[3]), xml));
                else
                    Print("panel cancelled");
            }
            else
                Print("error: unknown command or bad arguments: {0}", string.Join(" ", w));
        }
    }
}
