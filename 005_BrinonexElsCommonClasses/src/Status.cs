/*
 * Defines XML-serializable holders for report layout flags and for an instrument status snapshot.
 * Status groups typed Entry values under States, Setpoints and Actuals. Its constructor fills
 * every Entry with a type, default, limits, starting value, text, unit and precision.
 * XmlSerializer builds objects through this public parameterless constructor before applying what
 * the XML holds, so any element missing from a stored file keeps the default set here. Unit
 * strings are looked up by resource key when each Status is constructed.
 */
using System;
using System.Xml.Serialization;
using System.Resources;
using System.Windows.Forms;
using Brinonex.Utils;

namespace Brinonex.Els.CommonClasses
{
    /// <summary>
    /// Carries per-group display flags plus a group name and header line, each written as an XML
    /// attribute instead of a child element.
    /// </summary>
    public class ReportGroup
    {
        /// <summary>
        /// A single underscore shared by every instance; it is a static field rather than a const,
        /// so any assignment to it changes the value for all readers.
        /// </summary>
        public static string EmptyString = "_";

        /// <summary>
        /// Only the attribute name in quotes is bound to stored XML, so the field can be renamed
        /// freely but changing the quoted name stops existing files from filling it.
        /// </summary>
        [XmlAttribute("EntryVisible")]
        public UInt32 uiEntryVisible;

        [XmlAttribute("EntryEnabled")]
        public UInt32 uiEntryEnabled;

        [XmlAttribute("ReportEntryVisible")]
        public UInt32 uiReportEntryVisible;

        [XmlAttribute("GroupName")]
        public string sGroupName;

        [XmlAttribute("HeaderLine")]
        public string sHeaderLine;
    }

    /// <summary>
    /// The three nested containers are structs, so copying m_States, m_Setpoints or m_Actuals into
    /// a local and editing that copy leaves the Status object unchanged; edit them through the
    /// field.
    /// </summary>
    public class Status
    {
        /// <summary>
        /// Written as the Version attribute and set to 1 by the constructor.
        /// </summary>
        [XmlAttribute("Version")]
        public UInt32 m_uiVersion;
        /// <summary>
        /// Instrument state codes, two text fields and two timers, each held as an Entry.
        /// </summary>
        public struct States
        {
            [XmlElement("RunState")]
            public Entry RunState;

            [XmlElement("ReadyState")]
            public Entry ReadyState;

            [XmlElement("ErrorState")]
            public Entry ErrorState;

            [XmlElement("ConnectionState")]
            public Entry ConnectionState;

            [XmlElement("ShortText")]
            public Entry ShortText;

            [XmlElement("LongText")]
            public Entry LongText;

            [XmlElement("RunTime")]
            public Entry RunTime;

            [XmlElement("PostTime")]
            public Entry PostTime;
        }

        /// <summary>
        /// Values requested for the device, each with its own range and unit.
        /// </summary>
        public struct Setpoints
        {
            [XmlElement("SilentMode")]
            public Entry SilentMode;

            [XmlElement("Nebuliser Temperature")]
            public Entry NebuliserTemperature;

            [XmlElement("Evaporator Temperature")]
            public Entry EvaporatorTemperature;

            [XmlElement("Gas Flow")]
            public Entry GasFlow;

            [XmlElement("Smoothing")]
            public Entry Smoothing;

            [XmlElement("LED")]
            public Entry LED;

            [XmlElement("Gain")]
            public Entry Gain;
        }

        /// <summary>
        /// Measured counterparts of the setpoints except SilentMode; the constructor gives each the
        /// same range, unit and precision as its setpoint.
        /// </summary>
        public struct Actuals
        {
            [XmlElement("Nebuliser Temperature")]
            public Entry NebuliserTemperature;

            [XmlElement("Evaporator Temperature")]
            public Entry EvaporatorTemperature;

            [XmlElement("Gas FLow")]
            public Entry GasFlow;

            [XmlElement("Smoothing")]
            public Entry Smoothing;

            [XmlElement("LED")]
            public Entry LED;

            [XmlElement("Gain")]
            public Entry Gain;
        }

        [XmlElement("States")]
        public States m_States;

        [XmlElement("Setpoints")]
        public Setpoints m_Setpoints;

        [XmlElement("Actuals")]
        public Actuals m_Actuals;

        /// <summary>
        /// Every Entry gets all of its fields assigned here one by one, so a new Entry field needs
        /// a line in each block or it keeps the type's default.
        /// </summary>
        public Status()
        {
            // One resource source serves every unit lookup below.
            var res = new G_RM().res;

            // Staatus version
            m_uiVersion = 1;

            // Status/States
            m_States.RunState.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // The default 3 lies inside the 0 to 11 range, and the current value starts equal to
            // the default.
            m_States.RunState.dDefaultValue = 3;
            m_States.RunState.dLowerLimit = 0;
            m_States.RunState.dUpperLimit = 11;
            m_States.RunState.dValue = 3;
            m_States.RunState.sValue = Entry.EmptyString;
            m_States.RunState.sUnit = Entry.EmptyString;
            m_States.RunState.uiPrecision = 0;

            m_States.ReadyState.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // ReadyState, ErrorState and ConnectionState share the 0 to 2 range with precision 0;
            // only their defaults differ.
            m_States.ReadyState.dDefaultValue = 1;
            m_States.ReadyState.dLowerLimit = 0;
            m_States.ReadyState.dUpperLimit = 2;
            m_States.ReadyState.dValue = 1;
            m_States.ReadyState.sValue = Entry.EmptyString;
            m_States.ReadyState.sUnit = Entry.EmptyString;
            m_States.ReadyState.uiPrecision = 0;

            m_States.ErrorState.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            m_States.ErrorState.dDefaultValue = 2;
            m_States.ErrorState.dLowerLimit = 0;
            m_States.ErrorState.dUpperLimit = 2;
            m_States.ErrorState.dValue = 2;
            m_States.ErrorState.sValue = Entry.EmptyString;
            m_States.ErrorState.sUnit = Entry.EmptyString;
            m_States.ErrorState.uiPrecision = 0;

            m_States.ConnectionState.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            m_States.ConnectionState.dDefaultValue = 2;
            m_States.ConnectionState.dLowerLimit = 0;
            m_States.ConnectionState.dUpperLimit = 2;
            m_States.ConnectionState.dValue = 2;
            m_States.ConnectionState.sValue = Entry.EmptyString;
            m_States.ConnectionState.sUnit = Entry.EmptyString;
            m_States.ConnectionState.uiPrecision = 0;

            // ShortText and LongText are typed DATA rather than STATUS, and their numeric default,
            // limits and value are all zero, leaving sValue as the field that changes.
            m_States.ShortText.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.DATA;
            m_States.ShortText.dDefaultValue = 0;
            m_States.ShortText.dLowerLimit = 0;
            m_States.ShortText.dUpperLimit = 0;
            m_States.ShortText.dValue = 0;
            m_States.ShortText.sValue = Entry.EmptyString;
            m_States.ShortText.sUnit = Entry.EmptyString;
            m_States.ShortText.uiPrecision = 0;

            m_States.LongText.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.DATA;
            m_States.LongText.dDefaultValue = 0;
            m_States.LongText.dLowerLimit = 0;
            m_States.LongText.dUpperLimit = 0;
            m_States.LongText.dValue = 0;
            m_States.LongText.sValue = Entry.EmptyString;
            m_States.LongText.sUnit = Entry.EmptyString;
            m_States.LongText.uiPrecision = 0;

            // RunTime and PostTime share the range 0 to 99999.99, whose two decimals match their
            // precision of 2.
            m_States.RunTime.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            m_States.RunTime.dDefaultValue = 0;
            m_States.RunTime.dLowerLimit = 0;
            m_States.RunTime.dUpperLimit = 99999.99;
            m_States.RunTime.dValue = 0;
            m_States.RunTime.sValue = Entry.EmptyString;
            m_States.RunTime.sUnit = Entry.EmptyString;
            m_States.RunTime.uiPrecision = 2;


            m_States.PostTime.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            m_States.PostTime.dDefaultValue = 0;
            m_States.PostTime.dLowerLimit = 0;
            m_States.PostTime.dUpperLimit = 99999.99;
            m_States.PostTime.dValue = 0;
            m_States.PostTime.sValue = Entry.EmptyString;
            m_States.PostTime.sUnit = Entry.EmptyString;
            m_States.PostTime.uiPrecision = 2;

            // Setpoints
            m_Setpoints.SilentMode.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // SilentMode is the only Entry here that sets uiEntryVisible and uiEntryEnabled; every
            // other Entry leaves them at whatever Entry's own default is.
            m_Setpoints.SilentMode.uiEntryVisible = (UInt32)XML_TRUE_FALSE.TRUE_;
            m_Setpoints.SilentMode.uiEntryEnabled = (UInt32)XML_TRUE_FALSE.TRUE_;
            // Casting the SILENTMODE members to double makes the range run from OFF to ON, with
            // OFF as both default and start value.
            m_Setpoints.SilentMode.dDefaultValue = (double)SILENTMODE.OFF;
            m_Setpoints.SilentMode.dLowerLimit = (double)SILENTMODE.OFF;
            m_Setpoints.SilentMode.dUpperLimit = (double)SILENTMODE.ON;
            m_Setpoints.SilentMode.dValue = (double)SILENTMODE.OFF;
            m_Setpoints.SilentMode.sValue = Entry.EmptyString;
            m_Setpoints.SilentMode.sUnit = Entry.EmptyString;
            m_Setpoints.SilentMode.uiPrecision = 1;

            m_Setpoints.NebuliserTemperature.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            m_Setpoints.NebuliserTemperature.dDefaultValue = 30;
            m_Setpoints.NebuliserTemperature.dLowerLimit = 25;
            m_Setpoints.NebuliserTemperature.dUpperLimit = 90;
            m_Setpoints.NebuliserTemperature.dValue = 30;
            // From here the setpoints take their text placeholder from ReportEntry rather than
            // Entry.
            m_Setpoints.NebuliserTemperature.sValue = ReportEntry.EmptyString;
            // The unit comes from the resource string under this key, so renaming the key changes
            // the unit text of every new Status.
            m_Setpoints.NebuliserTemperature.sUnit = res.GetString("res_status__Unit_DegreesCelcius");
            m_Setpoints.NebuliserTemperature.uiPrecision = 0;

            m_Setpoints.EvaporatorTemperature.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            m_Setpoints.EvaporatorTemperature.dDefaultValue = 30;
            m_Setpoints.EvaporatorTemperature.dLowerLimit = 10;
            m_Setpoints.EvaporatorTemperature.dUpperLimit = 80;
            m_Setpoints.EvaporatorTemperature.dValue = 30;
            m_Setpoints.EvaporatorTemperature.sValue = ReportEntry.EmptyString;
            m_Setpoints.EvaporatorTemperature.sUnit = res.GetString("res_status__Unit_DegreesCelcius");
            m_Setpoints.EvaporatorTemperature.uiPrecision = 0;

            m_Setpoints.GasFlow.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // Default 1.6 sits inside 0.9 to 3.25; precision 2 matches the two decimals of the
            // upper limit.
            m_Setpoints.GasFlow.dDefaultValue = 1.6;
            m_Setpoints.GasFlow.dLowerLimit = 0.9;
            m_Setpoints.GasFlow.dUpperLimit = 3.25;
            m_Setpoints.GasFlow.dValue = 1.6;
            m_Setpoints.GasFlow.sValue = ReportEntry.EmptyString;
            m_Setpoints.GasFlow.sUnit = res.GetString("res_status__Unit_SLM");
            m_Setpoints.GasFlow.uiPrecision = 2;

            m_Setpoints.Smoothing.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            m_Setpoints.Smoothing.dDefaultValue = 3;
            // The lower limit 0.1 needs precision 1 to be represented, which is why precision is 1
            // rather than 0.
            m_Setpoints.Smoothing.dLowerLimit = 0.1;
            m_Setpoints.Smoothing.dUpperLimit = 5;
            m_Setpoints.Smoothing.dValue = 3;
            m_Setpoints.Smoothing.sValue = ReportEntry.EmptyString;
            m_Setpoints.Smoothing.sUnit = res.GetString("res_status__Unit_Seconds");
            m_Setpoints.Smoothing.uiPrecision = 1;

            m_Setpoints.LED.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // The default equals the upper limit of 100, so the starting value is at the top of
            // the range.
            m_Setpoints.LED.dDefaultValue = 100;
            m_Setpoints.LED.dLowerLimit = 0;
            m_Setpoints.LED.dUpperLimit = 100;
            m_Setpoints.LED.dValue = 100;
            m_Setpoints.LED.sValue = ReportEntry.EmptyString;
            m_Setpoints.LED.sUnit = res.GetString("res_status__Unit_Percent");
            m_Setpoints.LED.uiPrecision = 0;

            m_Setpoints.Gain.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // Gain runs from 0.1 to 10 with no unit, using Entry's placeholder for both text and
            // unit.
            m_Setpoints.Gain.dDefaultValue = 1;
            m_Setpoints.Gain.dLowerLimit = 0.1;
            m_Setpoints.Gain.dUpperLimit = 10;
            m_Setpoints.Gain.dValue = 1;
            m_Setpoints.Gain.sValue = Entry.EmptyString;
            m_Setpoints.Gain.sUnit = Entry.EmptyString;
            m_Setpoints.Gain.uiPrecision = 1;

            // Actuals
            m_Actuals.NebuliserTemperature.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // The actuals repeat the setpoint numbers, so before any reading arrives each actual
            // shows its setpoint default, for example 30 for the nebuliser temperature.
            m_Actuals.NebuliserTemperature.dDefaultValue = 30;
            m_Actuals.NebuliserTemperature.dLowerLimit = 25;
            m_Actuals.NebuliserTemperature.dUpperLimit = 90;
            m_Actuals.NebuliserTemperature.dValue = 30;
            m_Actuals.NebuliserTemperature.sValue = ReportEntry.EmptyString;
            m_Actuals.NebuliserTemperature.sUnit = res.GetString("res_status__Unit_DegreesCelcius");
            m_Actuals.NebuliserTemperature.uiPrecision = 0;

            m_Actuals.EvaporatorTemperature.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            m_Actuals.EvaporatorTemperature.dDefaultValue = 30;
            m_Actuals.EvaporatorTemperature.dLowerLimit = 10;
            m_Actuals.EvaporatorTemperature.dUpperLimit = 80;
            m_Actuals.EvaporatorTemperature.dValue = 30;
            m_Actuals.EvaporatorTemperature.sValue = ReportEntry.EmptyString;
            m_Actuals.EvaporatorTemperature.sUnit = res.GetString("res_status__Unit_DegreesCelcius");
            m_Actuals.EvaporatorTemperature.uiPrecision = 0;

            m_Actuals.GasFlow.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // Range 0.9 to 3.25 and precision 2 must stay in step with the matching setpoint so
            // both read against the same bounds.
            m_Actuals.GasFlow.dDefaultValue = 1.6;
            m_Actuals.GasFlow.dLowerLimit = 0.9;
            m_Actuals.GasFlow.dUpperLimit = 3.25;
            m_Actuals.GasFlow.dValue = 1.6;
            m_Actuals.GasFlow.sValue = ReportEntry.EmptyString;
            m_Actuals.GasFlow.sUnit = res.GetString("res_status__Unit_SLM");
            m_Actuals.GasFlow.uiPrecision = 2;

            m_Actuals.Smoothing.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // Same 0.1 to 5 range, default 3 and precision 1 as the smoothing setpoint.
            m_Actuals.Smoothing.dDefaultValue = 3;
            m_Actuals.Smoothing.dLowerLimit = 0.1;
            m_Actuals.Smoothing.dUpperLimit = 5;
            m_Actuals.Smoothing.dValue = 3;
            m_Actuals.Smoothing.sValue = ReportEntry.EmptyString;
            m_Actuals.Smoothing.sUnit = res.GetString("res_status__Unit_Seconds");
            m_Actuals.Smoothing.uiPrecision = 1;

            m_Actuals.LED.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // LED actual starts at 100 within 0 to 100, equal to its setpoint default.
            m_Actuals.LED.dDefaultValue = 100;
            m_Actuals.LED.dLowerLimit = 0;
            m_Actuals.LED.dUpperLimit = 100;
            m_Actuals.LED.dValue = 100;
            m_Actuals.LED.sValue = ReportEntry.EmptyString;
            m_Actuals.LED.sUnit = res.GetString("res_status__Unit_Percent");
            m_Actuals.LED.uiPrecision = 0;

            m_Actuals.Gain.uiXMLEntryType = (UInt32)XML_ENTRY_TYPE.STATUS;
            // Gain actual closes the list with the setpoint's 0.1 to 10 range, start value 1 and
            // precision 1.
            m_Actuals.Gain.dDefaultValue = 1;
            m_Actuals.Gain.dLowerLimit = 0.1;
            m_Actuals.Gain.dUpperLimit = 10;
            m_Actuals.Gain.dValue = 1;
            m_Actuals.Gain.sValue = Entry.EmptyString;
            m_Actuals.Gain.sUnit = Entry.EmptyString;
            m_Actuals.Gain.uiPrecision = 1;

        }
    }
}
