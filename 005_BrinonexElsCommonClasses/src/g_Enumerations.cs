/*
 * Two enumerations: the kind of value an XML entry holds, and numeric IDs for string parameters in
 * spaced blocks.
 */
namespace Brinonex.Els.CommonClasses
{
    public enum g_XMLEntryType
    {
        NUMBER,
        TEXT
    }

    public enum g_StringParamID
    {
        SERIAL_NUMBER = 0,
        /// <summary>
        /// Implicitly numbered 1, one after SERIAL_NUMBER.
        /// </summary>
        FIRMWARE_REVISION,

        MTH_STR_DUMMY1 = 500,

        CFG_STR_SIG_NAME = 1000,
        CFG_STR_SIG_UNIT = 1010,
        CFG_STR_CURVE_NAME = 1100,
        CFG_STR_CURVE_UNIT = 1110,

        CFG_STR_DUMMY1 = 1400,
    }
}
