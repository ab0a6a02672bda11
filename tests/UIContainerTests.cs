/*
 * Tests the generic UI container with SamplePanel, a minimal panel in this assembly. SamplePanel
 * keeps its XML in Text, counts help calls in a static and forwards commands to its OnCommand. The
 * nested Container exposes the protected ContainerForm, so tests can inspect the buttons, title
 * and panel position. Show and ShowModal take a style string of "|"-separated items, each a flag
 * or KEY=VALUE.
 */
using System.Linq;
using System.Windows.Forms;
using Ixlabex.DevDrvIF;
using Ixlabex.DevDrvUIContainer;
using Xunit;

namespace Brinonex.Tests
{
    /// <summary>A panel the container can load from this test assembly.</summary>
    public class SamplePanel : UserControl, IDevDrvGenericUI, IDevDrvGenericUIEvents
    {
        public event OnCommandEventHandler OnCommand;
        public SamplePanel() { Width = 200; Height = 100; }
        public bool SetXMLSettings(string sXMLSettings) { Text = sXMLSettings; return true; }
        public bool GetXMLSettings(out string sXMLSettings) { sXMLSettings = Text; return true; }
        public bool ValidateSettings() { return true; }
        /// <summary>
        /// Static, so a test compares it before and after a call rather than expecting a fixed
        /// value.
        /// </summary>
        public static int HelpShown;
        public bool ShowHelp() { HelpShown++; return true; }
        public bool ExecuteCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode)
        {
            // The out value must be assigned even when no handler is attached, because the ?. call
            // then does nothing.
            iReturnCode = 0;
            OnCommand?.Invoke(iCommandID, ref sParam1, ref sParam2, ref sParam3, ref sParam4, out iReturnCode);
            return true;
        }
    }

    public class UIContainerTests
    {
        class Container : DevDrvUIContainerUserControlCls
        {
            public Form Form { get { return ContainerForm; } }
        }

        [Fact]
        public void LoadFindsATypeInADllOfTheBaseDirectory()
        {
            Container container = new Container();
            // The type is found by name in a dll beside the tests; an unknown type gives false
            // rather than an exception.
            Assert.True(container.Load("Brinonex.Tests.dll", "Brinonex.Tests.SamplePanel"));
            Assert.False(container.Load("Brinonex.Tests.dll", "Brinonex.Tests.NoSuchPanel"));
        }

        [Fact]
        public void ShowModalAppliesTheStyleAroundThePanel()
        {
            Container container = new Container();
            container.OnCommand += (int id, ref string p1, ref string p2, ref string p3, ref string p4, out int ret) => { ret = 0; };
            Assert.True(container.Load("Brinonex.Tests.dll", "Brinonex.Tests.SamplePanel"));
            Button[] buttons = null;
            string title = null;
            int panelTop = -1;
            // ShowModal blocks until the form closes, so the checks run in Shown and then close
            // the form.
            container.Form.Shown += (s, e) =>
            {
                buttons = container.Form.Controls.OfType<Button>().OrderBy(b => b.TabIndex).ToArray();
                title = container.Form.Text;
                panelTop = container.Form.Controls.OfType<SamplePanel>().Single().Top;
                container.Close();
            };
            // Sorted by TabIndex, the buttons are OK, Cancel and Help. OK is relabelled "Go",
            // Cancel is disabled and Help is hidden; the panel sits 5 pixels from the top.
            container.ShowModal(System.IntPtr.Zero, "TITLE=Detector|OK_BUTTON|OK_BUTTON_TEXT=Go|HELP_BUTTON=HIDE|CANCEL_BUTTON=DISABLE");
            Assert.Equal("Detector", title);
            Assert.Equal(5, panelTop);
            Assert.Equal("Go", buttons[0].Text);
            Assert.False(buttons[1].Enabled);
            Assert.False(buttons[2].Visible);
        }
    
        [Fact]
        public void HelpReachesThePanelAndMovingTellsTheHost()
        {
            Container container = new Container();
            System.Collections.Generic.List<string> told = new System.Collections.Generic.List<string>();
            container.OnCommand += (int id, ref string p1, ref string p2, ref string p3, ref string p4, out int ret) => { told.Add(id + " " + p1); ret = 0; };
            container.Load("Brinonex.Tests.dll", "Brinonex.Tests.SamplePanel");
            Form host = new Form();
            host.Show();
            container.Show(host.Handle, "TITLE=Detector");
            int before = SamplePanel.HelpShown;
            container.ShowHelp();
            Assert.Equal(before + 1, SamplePanel.HelpShown);
            told.Clear();
            // Moving the shown form sends the host command 10001 with the title in p1. DoEvents
            // handles the move messages first.
            container.Form.Location = new System.Drawing.Point(40, 50);
            Application.DoEvents();
            Assert.Contains("10001 Detector", told);
            container.Close();
        }
    }
}
