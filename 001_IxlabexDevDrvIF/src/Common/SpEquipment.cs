namespace Ixlabex.DevDrvIF.Common
{
    /// <summary>
    /// _FIRST and _LAST share values with real members to mark the range, so update _LAST when
    /// adding a member at the end. Because of these aliases, ToString on a value may return either
    /// name.
    /// </summary>
    public enum EnumLogType { Information, Warning, Error, Audit, _FIRST = Information, _LAST = Audit }
    public enum EnumLogCode { LogOnly, LogMessageBox,                                     _FIRST = LogOnly, _LAST = LogMessageBox }

    
    /// <summary>
    /// valid values for the IDs, passed to the XML read/write methods
    /// </summary>
    public enum EnumXmlSettingsID   { METHOD, CONFIG, CONTROL, STATUS,
                                      /// <summary>
                                      /// Numbered implicitly from 0 to 7, so each DEF entry is its
                                      /// base entry plus 4 (DEFCONFIG = 5 = CONFIG + 4). Reordering
                                      /// changes the integers passed as iDataType.
                                      /// </summary>
                                      DEFMETHOD, DEFCONFIG, DEFCONTROL, DEFSTATUS  }


    /// <summary>
    /// Data types to use in raw data registrations and raw data
    /// </summary>
    public enum EnumRawDataType
    {
        /// <summary>
        /// The only negative value, keeping the 3D spectrum type apart from the scalar types
        /// numbered from 1.
        /// </summary>
        TYPE_SPECTRUM                       = -1,       // 3D Spectrum-Time/wavelength/intensity
        /// <summary>
        /// Zero, so an uninitialised int reads as unknown.
        /// </summary>
        TYPE_UNKNOWN                        = 0,        // Unknown rawdata type

        TYPE_ABSORBANCE                     = 1,        // Absorbance [mAU]
        TYPE_INTENSITY                      = 2,        // Intensity  [mV]
        TYPE_TRANSLUCENCE                   = 3,        // Translucence [%]
        TYPE_FLUORESCENCE                   = 4,        // Fluorescence
        TYPE_PRESSURE                       = 5,        // Pressure [bar]
        TYPE_FLOW                           = 6,        // Flow
        TYPE_GRADIENT                       = 7,        // Gradient [%]
        TYPE_TEMPERATURE                    = 8,        // temperature
        TYPE_CONTACT                        = 9,        // contact
        TYPE_COLUMN                         = 10,       // column switch valve
        TYPE_SWEEP                          = 11,       // sweep [nm]
        TYPE_VOLTAGE                        = 12,       // voltage [V]
        TYPE_CURRENT                        = 13,       // current [A]
        TYPE_POWER                          = 14,       // power [W]
    };



    /// <summary>
    /// Values are fixed explicitly because they travel as plain integers.
    /// </summary>
    public enum EnumReportType
    {
        SETPOINTS = 0,      // report of method setpoints with final setpoints
        TIMETABLE = 1,      // timetable report
    }


    public enum EnumDeviceConnectionStates { NotInitialized, Online, Offline, _FIRST = NotInitialized, _LAST = Offline }
    public enum EnumDeviceErrorStates { Unknown, Error, NoError, _FIRST = Unknown, _LAST = NoError }
    public enum EnumDeviceReadyStates { Unknown, Ready, NotReady, _FIRST = Unknown, _LAST = NotReady }
    /// <summary>
    /// The first member is 0 in each state enum, so a default int reads as the unknown or
    /// not-initialized state.
    /// </summary>
    public enum EnumDeviceRunStates   { Unknown, RStandby, RIdle, RPrerun, RInjecting, RRun, RPostrun, ROffline, RPreparing, RInitializing, RBreak, RWaiting, _FIRST = Unknown, _LAST = RWaiting }
}
