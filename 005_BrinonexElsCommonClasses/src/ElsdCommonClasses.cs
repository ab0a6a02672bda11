/*
 * Shared enumerations for on/off states, report kinds, report-entry layouts, visibility and
 * enabled flags and the operating mode, plus the Sample record of one acquired point. _FIRST and
 * _LAST repeat the first and last values, which makes range checks possible.
 */
namespace Brinonex.Els.CommonClasses
{
    public enum g_BooleanState
    {
        _FIRST = 0,
        False = 0,
        True = 1,
        _LAST = 1,
    };

    public enum g_RadioButtonState
    {
        _FIRST = 0,
        Off = 0,
        On = 1,
        _LAST = 1,
    };

    public enum g_ReportType
    {
        SETPOINTS = 0,
        TIMETABLE = 1,
    };

    public enum g_ReportEntryType
    {
        NONE = 0,
        DESCRIPTION_VALUE_UNIT = 1,
        DESCRIPTION_VALUE = 2,
        DESCRIPTION_TEXT = 3,
        DESCRIPTION_RTEXT = 4,
    };

    public enum g_ReportEntryVisible
    {
        NO = 0,
        YES = 1,
    };

    public enum g_EntryVisible
    {
        NO = 0,
        YES = 1,
    };

    public enum g_EntryEnabled
    {
        NO = 0,
        YES = 1,
    };

    public enum g_OperationalMode
    {
        _FIRST = 0,
        STANDBY = 0,
        OPERATIONAL = 1,
        _LAST = 1,
    };

    /// <summary>
    /// One acquired data point: the detector value, its sample time in ms and a time stamp.
    /// </summary>
    public struct Sample
    {
        public int iY;
        /// <summary>
        /// uiX is unsigned, so a sample time in ms cannot be negative, and its range ends at
        /// 4294967295 ms, about 49.7 days.
        /// </summary>
        public uint uiX;
        public System.DateTime dtX;
    }
}
