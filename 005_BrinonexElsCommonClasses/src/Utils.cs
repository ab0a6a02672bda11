namespace Brinonex.Utils
{
    /// <summary>
    /// Values of uiXMLEntryType: numbers are 0, texts 1, as Method and Config write them.
    /// </summary>
    public enum XML_ENTRY_TYPE
    {
        STATUS = 0,
        DATA = 1,
    }

    public enum XML_TRUE_FALSE
    {
        FALSE_ = 0,
        TRUE_ = 1,
    }

    public enum SILENTMODE
    {
        OFF = 0,
        ON = 1,
    }
}
