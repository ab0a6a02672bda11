/*
 * xUnit tests of the shared settings classes with no device. Each settings object must round-trip
 * through XMLSettingsSerializer, and bad or foreign XML must be refused. Report must lay out
 * setpoint and timetable text in fixed columns, and new objects must carry their default texts.
 * Each test builds objects directly and passes them through the serializer's XML text.
 */
using System;
using System.Linq;
using Brinonex.Els.CommonClasses;
using Xunit;

namespace Brinonex.Tests
{
    public class CommonClassesTests
    {
        static readonly XMLSettingsSerializer Serializer = new XMLSettingsSerializer();

        /// <summary>
        /// Builds a method whose events table has one row for each given time; each row is set up
        /// with Init before its time is written.
        /// </summary>
        static Method MethodWithRows(params double[] times)
        {
            Method method = new Method();
            method.m_TimeTable.EventsTable = new Method.TTSetpoint[times.Length];
            for (int i = 0; i < times.Length; i++)
            {
                method.m_TimeTable.EventsTable[i].Init();
                method.m_TimeTable.EventsTable[i].ETTime.dValue = times[i];
            }
            return method;
        }

        /// <summary>
        /// Drops empty and whitespace-only lines, so the assertions index the report by its content
        /// lines.
        /// </summary>
        static string[] Lines(string report)
        {
            return report.Split('\n').Where(l => l.Trim().Length > 0).ToArray();
        }

        [Fact]
        public void EachSettingsTypeSurvivesARoundTrip()
        {
            Method method = MethodWithRows(0.5, 2.25);
            method.m_MethodParams.EvaporatorGas.dValue = 2.4;
            Config config = new Config();
            config.ComPort.sValue = "/dev/ttyUSB0";
            Control control = new Control();
            control.m_OperationMode.dValue = 1;
            Status status = new Status();
            status.m_Actuals.GasFlow.dValue = 1.7;
            object[] objects = { method, config, control, status };
            // The eight types cycle through the four objects with type % 4, so types 0 and 4 both
            // use the Method, 1 and 5 the Config, and so on. The check is that serialising the
            // read-back object gives exactly the same XML text.
            for (int type = 0; type < 8; type++)
            {
                string xml = Serializer.Serialize(objects[type % 4], type);
                object back = null;
                Assert.True(Serializer.Deserialize(xml, ref back, type));
                Assert.Equal(xml, Serializer.Serialize(back, type));
            }
            // Equal XML alone could hide a value lost in both passes, so two set values are also
            // read back directly.
            object read = null;
            Serializer.Deserialize(Serializer.Serialize(method, 0), ref read, 0);
            Assert.Equal(2.25, ((Method)read).m_TimeTable.EventsTable[1].ETTime.dValue);
            Assert.Equal(2.4, ((Method)read).m_MethodParams.EvaporatorGas.dValue);
        }

        [Theory]
        [InlineData("<Method Version=\"3\"><Method_x0020_Parameters>")]
        [InlineData("<Config Version=\"3\" />")]
        [InlineData("<Method Version=\"3\"><Colour>red</Colour></Method>")]
        [InlineData("<Method Version=\"3\" Colour=\"red\" />")]
        public void MalformedOrForeignXmlIsRefusedAndTheObjectKept(string xml)
        {
            // Deserialize takes the target by ref. Only the truncated XML and the
            // Config-for-type-0 cases must leave the same object in place; the foreign element and
            // attribute cases are checked just for the false result.
            object target = new Method();
            object before = target;
            Assert.False(Serializer.Deserialize(xml, ref target, 0));
            if (xml.Contains("Parameters>") || xml.StartsWith("<Config"))
                Assert.Same(before, target);
        }

        [Fact]
        public void SetpointsReportListsVisibleEntriesUnderTheirGroup()
        {
            Method method = new Method();
            method.m_MethodParams.EvaporatorGas.dValue = 2.4;
            // A visibility of 0 hides Gain from the report, while the group header still appears
            // exactly once.
            method.m_MethodParams.Gain.uiReportEntryVisible = 0;
            string[] lines = Lines(new Report().GetReport((int)g_ReportType.SETPOINTS, Serializer.Serialize(method, 0)));
            Assert.Equal("Method Parameters", lines[0]);
            Assert.Equal(1, lines.Count(l => l == "Method Parameters"));
            Assert.Equal(" Evaporator Gas               :       2.40 SLM", lines.Single(l => l.StartsWith(" Evaporator Gas")));
            Assert.Equal(" Model Version                :   Standard", lines.Single(l => l.Contains("Model Version")));
            Assert.DoesNotContain(lines, l => l.StartsWith(" Gain "));
            // Every line after the group header has its colon at index 30.
            Assert.All(lines.Skip(1), l => Assert.Equal(30, l.IndexOf(':')));
        }

        [Fact]
        public void TimetableReportAlignsRowsUnderTheHeader()
        {
            Method method = MethodWithRows(0, 12.5);
            method.m_TimeTable.EventsTable[1].ETEvaporatorGas.dValue = 2.25;
            string[] lines = Lines(new Report().GetReport((int)g_ReportType.TIMETABLE, Serializer.Serialize(method, 0)));
            Assert.Equal("Events Table:", lines[0]);
            Assert.StartsWith(" |          Time|", lines[1]);
            Assert.Matches(@"^ \|-+\|", lines[2]);
            Assert.StartsWith(" |      0.00 min|", lines[3]);
            Assert.StartsWith(" |     12.50 min|", lines[4]);
            Assert.Contains("|    2.25|", lines[4]);
            // Gives the position of every '|' in a line. The header must share its first four with
            // a data row, and both data rows must match exactly.
            Func<string, int[]> bars = l => Enumerable.Range(0, l.Length).Where(i => l[i] == '|').ToArray();
            Assert.Equal(bars(lines[1]).Take(4), bars(lines[3]).Take(4));
            Assert.Equal(bars(lines[3]), bars(lines[4]));
            // A method with no rows gives this single line instead of a table.
            Assert.Equal("Timetable is empty!", Lines(new Report().GetReport((int)g_ReportType.TIMETABLE, Serializer.Serialize(new Method(), 0))).Single());
        }

        [Fact]
        public void DefaultsCarryTheirResourceTexts()
        {
            Assert.Equal("COM1", new Config().ComPort.sValue);
            Assert.Equal("n/a", new Config().SerialNumber.sValue);
            Assert.Equal("°C", new Status().m_Actuals.EvaporatorTemperature.sUnit);
            Assert.Equal("SLM", new Status().m_Setpoints.GasFlow.sUnit);
        }
    }
}
