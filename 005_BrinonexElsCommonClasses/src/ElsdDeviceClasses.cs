/*
 * Constants shared by the detector driver code: a bit-flag device status word, model, heater,
 * pressure-unit and raw-data identifiers, asynchronous event ids, numeric command codes kept in
 * separate ranges, and the ids of numeric and string parameters. Two enums take their values from
 * the external EnumRawDataType, and one builds on the other. Several enums give two names one
 * value, either as _FIRST/_LAST markers or as aliases. ToString or Enum.GetName on such a value
 * may return either name, and a switch cannot list both names as cases.
 */
using System;

namespace Brinonex.Els.CommonClasses
{
    /// <summary>
    /// Each member is one distinct bit, bits 0 to 22, so a status word is a bitwise OR of members
    /// and is tested with (status &amp; flag) != 0 or HasFlag. A value of 0 has no name here.
    /// </summary>
    [Flags]
    public enum g_DeviceStatus
    {
        LASER_ON = 0x00000001,
        GAS_FLOW_ON = 0x00000002,
        GAS_PRESSURE_LOW = 0x00000004,
        CASE_FAN_ON = 0x00000008,
        LINE_VOLTAGE_120V = 0x00000010,
        HEATER_LOWER_DRIFT_ON = 0x00000020,
        HEATER_UPPER_DRIFT_ON = 0x00000040,
        HEATER_3_ON = 0x00000080,
        HEATER_4_ON = 0x00000100,
        HEATER_OPTICS_ON = 0x00000200,
        /// <summary>
        /// Each _DRAW bit is the same heater's _ON bit shifted left by five: HEATER_LOWER_DRIFT_ON
        /// 0x20 becomes HEATER_LOWER_DRIFT_DRAW 0x400.
        /// </summary>
        HEATER_LOWER_DRIFT_DRAW = 0x00000400,
        HEATER_UPPER_DRIFT_DRAW = 0x00000800,
        HEATER_3_DRAW = 0x00001000,
        HEATER_4_DRAW = 0x00002000,
        HEATER_OPTICS_DRAW = 0x00004000,
        INPUT_STANDBY = 0x00008000,
        INPUT_AUTO_ZERO = 0x00010000,
        INPUT_START = 0x00020000,
        INPUT_GAS_SHUTOFF = 0x00040000,
        OUTPUT_FAULT_RELAY = 0x00080000,
        OUTPUT_EXT_RELAY = 0x00100000,
        OUTPUT_GAIN_LOW = 0x00200000,
        KEYPAD_LOCKED = 0x00400000,
    };

    /// <summary>
    /// Because _FIRST and _LAST repeat the first and last values, the check _FIRST &lt;= v &lt;=
    /// _LAST accepts exactly the defined models, and a loop from _FIRST to _LAST visits each model
    /// once.
    /// </summary>
    public enum g_ModelVersion
    {
        _FIRST = 0,
        PL_ELSD_2100 = 0,
        PL_ELSD_2100_ICE = 1,
        _LAST = 1,
    };

    /// <summary>
    /// Heater numbers line up with the status bits: the _ON flag of heater h is 0x20 &lt;&lt; h and
    /// its _DRAW flag is 0x400 &lt;&lt; h. OPTICS (4) gives 0x200 and 0x4000.
    /// </summary>
    public enum g_Heater
    {
        _FIRST = 0,
        LOWER_DRIFT = 0,
        UPPER_DRIFT = 1,
        CHANNEL_3 = 2,
        CHANNEL_4 = 3,
        OPTICS = 4,
        _LAST = 4,
    }

    /// <summary>
    /// DEV_NUM_DUMMY1 and DEV_NUM_DUMMY2 take the implicit values 0 and 1. The method ids step by
    /// ten.
    /// </summary>
    public enum g_NumberParamID
    {
        //DEVICE Params
        DEV_NUM_DUMMY1,
        DEV_NUM_DUMMY2,

        //METHOD Params
        MTH_NUM_SIG_RUNTIME = 500,
        MTH_NUM_SIG_ACQUIRE = 510,
        MTH_NUM_SIG_DELAYTIME = 520,
        MTH_NUM_SIG_FREQUENCE = 530,
        MTH_NUM_CURVE_RUNTIME = 600,
        MTH_NUM_CURVE_FREQUENCE = 610,

        MTH_NUM_DUMMY = 900,

        //CONFIG Params
        CFG_NUM_SIG_SLOPE		= 1000,
        CFG_NUM_CURVE_SLOPE = 1100,
        CFG_NUM_DUMMY = 1400
    }

    public enum g_PressureUnit
    {
        _FIRST = 0,
        BAR = 0,
        PASCAL = 1,
        PSI = 2,
        _LAST = 2,
    };

    public enum g_RawDataID
    {
        _FIRST = 0,
        VOLTAGE = 0,
        NEBULIZER_TEMPERATURE = 1,
        EVAPORATOR_TEMPERATURE = 2,
        EVAPORATOR_GAS_FLOW = 3,
        SMOOTH_WIDTH = 4,
        PMT_GAIN = 5,
        LED_INTENSITY = 6,
        _LAST = 6,
    };

    /// <summary>
    /// The EventID enum defines constants for Event IDs
    /// </summary>
    public enum g_AsyncEventId
    {
        ON_REGISTER_RAW_DATA = 0,
        ON_UNREGISTER_RAW_DATA = 1,
        ON_RAW_DATA = 2,
        ON_STATE_CHANGE = 3,
        ON_STATUS = 4,
        ON_LOGGING = 5,
    }

    /// <summary>
    /// Only the first member has an explicit value and the rest count up by one, so
    /// DEVICECONNECTEDONCE is 90002 and CP_REMOVE_COMMAND is 90009. Inserting a member in the
    /// middle shifts every later code.
    /// </summary>
    public enum g_OnMCCommand
    {
        GETMASTERSTOPTIME = 90001,
        DEVICECONNECTEDONCE,
        CP_REQUEST,
        CP_GET_STRING,
        CP_GET_NUMBER,
        CP_REMOVE_VARIABLE,
        CP_REMOVE_MACRO,
        CP_REMOVE_FUNCTION,
        CP_REMOVE_COMMAND,
    };

    /// <summary>
    /// Two ranges: SET_DATAMODE to GOTO_STANDBY are 1 to 3, and GETDEVICECONNECTEDONCE and
    /// EDITMETHOD are 80001 and 80002.
    /// </summary>
    public enum g_DoMCommand
    {
        SET_DATAMODE = 1,
        SET_TRIGGERTYPE,
        GOTO_STANDBY,
        GETDEVICECONNECTEDONCE = 80001,
        EDITMETHOD,
    };

    /// <summary>
    /// The operation code 20001 and the UI command code 40001 below sit in ranges of their own,
    /// apart from the 1 to 3, 80001 and 90001 ranges above.
    /// </summary>
    public enum g_DoOperation
    {
        ONAUTOZERO = 20001,
    };

    public enum g_ExecuteUICommand
    {
        SET_DRIVER_TYPE_RC = 40001,
    };

    /// <summary>
    /// Raw-data type of the detector signal channel (an EnumRawDataType value).
    /// </summary>
    public enum g_MethodParamsStoreDetectorSignal
    {
        /// <summary>
        /// The value is copied from TYPE_INTENSITY when this assembly is built, so a change to that
        /// external constant needs a rebuild here.
        /// </summary>
        enMAIN = Ixlabex.DevDrvIF.Common.EnumRawDataType.TYPE_INTENSITY,
    };

    /// <summary>
    /// Raw-data types (EnumRawDataType values) the channels are registered and sent with; a
    /// channel's data must carry the type it was registered with.
    /// </summary>
    public enum g_AsyncEventDataType
    {
        /// <summary>
        /// enSIGNAL reuses enMAIN and so traces back to TYPE_INTENSITY. The four temperature-typed
        /// names share one value and the two pressure-typed names share another, so a received
        /// value cannot tell enNEBUTEMP from enGAIN.
        /// </summary>
        enSIGNAL = g_MethodParamsStoreDetectorSignal.enMAIN,
        enUDC1 = Ixlabex.DevDrvIF.Common.EnumRawDataType.TYPE_TEMPERATURE,
        enNEBUTEMP = enUDC1,
        enEVAPTEMP = enUDC1,
        enGAIN = enUDC1,
        enLIGHT = enUDC1,
        enPRESSURE = Ixlabex.DevDrvIF.Common.EnumRawDataType.TYPE_PRESSURE,
        enEVAPFLOWRATE = enPRESSURE,
        /// <summary>
        /// enDURATION is the only member outside the intensity, temperature and pressure types.
        /// </summary>
        enDURATION = Ixlabex.DevDrvIF.Common.EnumRawDataType.TYPE_UNKNOWN,
    };

    /// <summary>
    /// Bits of status byte 0 not read elsewhere (1 run, 2 error, 4 ready, 16 ICE model, 32 fallback rate).
    /// </summary>
    public enum g_DGT10DeviceStates
    {
        /// <summary>
        /// Bit 3 of the byte, tested with (state &amp; 0x08) != 0.
        /// </summary>
        enSIGNAL_READBACK = 0x08,
    };

    /// <summary>
    /// Parameter ids of GetNumberParam and GetStringParam: method entries from 500, general
    /// entries from 600, raw-data slopes from 1000, configuration texts from 0 and units from 1100.
    /// </summary>
    public enum g_Param
    {
        /// <summary>
        /// Each parameter takes ten consecutive ids in the order dValue, dDefaultValue,
        /// dLowerLimit, dUpperLimit, uiEntryEnabled, dStepWidth, uiLongEntry, uiDigits, uiEditType,
        /// uiDisplayFormat. So UseMasterStoptime__dValue is 510, Posttime__dValue is 520 and
        /// UsePosttime__dUpperLimit is 533. Adding or removing a member moves every later id in the
        /// block.
        /// </summary>
        enMethodParams__Stoptime__dValue = 500,
        enMethodParams__Stoptime__dDefaultValue,
        enMethodParams__Stoptime__dLowerLimit,
        enMethodParams__Stoptime__dUpperLimit,
        enMethodParams__Stoptime__uiEntryEnabled,
        enMethodParams__Stoptime__dStepWidth,
        enMethodParams__Stoptime__uiLongEntry,
        enMethodParams__Stoptime__uiDigits,
        enMethodParams__Stoptime__uiEditType,
        enMethodParams__Stoptime__uiDisplayFormat,
        enMethodParams__UseMasterStoptime__dValue,
        enMethodParams__UseMasterStoptime__dDefaultValue,
        enMethodParams__UseMasterStoptime__dLowerLimit,
        enMethodParams__UseMasterStoptime__dUpperLimit,
        enMethodParams__UseMasterStoptime__uiEntryEnabled,
        enMethodParams__UseMasterStoptime__dStepWidth,
        enMethodParams__UseMasterStoptime__uiLongEntry,
        enMethodParams__UseMasterStoptime__uiDigits,
        enMethodParams__UseMasterStoptime__uiEditType,
        enMethodParams__UseMasterStoptime__uiDisplayFormat,
        enMethodParams__Posttime__dValue,
        enMethodParams__Posttime__dDefaultValue,
        enMethodParams__Posttime__dLowerLimit,
        enMethodParams__Posttime__dUpperLimit,
        enMethodParams__Posttime__uiEntryEnabled,
        enMethodParams__Posttime__dStepWidth,
        enMethodParams__Posttime__uiLongEntry,
        enMethodParams__Posttime__uiDigits,
        enMethodParams__Posttime__uiEditType,
        enMethodParams__Posttime__uiDisplayFormat,
        enMethodParams__UsePosttime__dValue,
        enMethodParams__UsePosttime__dDefaultValue,
        enMethodParams__UsePosttime__dLowerLimit,
        enMethodParams__UsePosttime__dUpperLimit,
        enMethodParams__UsePosttime__uiEntryEnabled,
        enMethodParams__UsePosttime__dStepWidth,
        enMethodParams__UsePosttime__uiLongEntry,
        enMethodParams__UsePosttime__uiDigits,
        enMethodParams__UsePosttime__uiEditType,
        enMethodParams__UsePosttime__uiDisplayFormat,
        /// <summary>
        /// The explicit 600 restarts counting after UsePosttime ended at 539, so
        /// UpdateInterval__dValue is 610.
        /// </summary>
        enGeneralParams__MaxRunTime__dValue = 600,
        enGeneralParams__MaxRunTime__dDefaultValue,
        enGeneralParams__MaxRunTime__dLowerLimit,
        enGeneralParams__MaxRunTime__dUpperLimit,
        enGeneralParams__MaxRunTime__uiEntryEnabled,
        enGeneralParams__MaxRunTime__dStepWidth,
        enGeneralParams__MaxRunTime__uiLongEntry,
        enGeneralParams__MaxRunTime__uiDigits,
        enGeneralParams__MaxRunTime__uiEditType,
        enGeneralParams__MaxRunTime__uiDisplayFormat,
        enGeneralParams__UpdateInterval__dValue,
        enGeneralParams__UpdateInterval__dDefaultValue,
        enGeneralParams__UpdateInterval__dLowerLimit,
        enGeneralParams__UpdateInterval__dUpperLimit,
        enGeneralParams__UpdateInterval__uiEntryEnabled,
        enGeneralParams__UpdateInterval__dStepWidth,
        enGeneralParams__UpdateInterval__uiLongEntry,
        enGeneralParams__UpdateInterval__uiDigits,
        enGeneralParams__UpdateInterval__uiEditType,
        enGeneralParams__UpdateInterval__uiDisplayFormat,
        /// <summary>
        /// Slopes run from 1000 to 1019. SIGNAL9 down to SIGNAL1 are numbered in descending order,
        /// so SIGNAL9 is 1001 and SIGNAL1 is 1009, while SIGNAL10 comes later at 1016.
        /// </summary>
        enRAWDATAPARAMS_SIGNAL__dSlope = 1000,
        enRAWDATAPARAMS_SIGNAL9__dSlope,
        enRAWDATAPARAMS_SIGNAL8__dSlope,
        enRAWDATAPARAMS_SIGNAL7__dSlope,
        enRAWDATAPARAMS_SIGNAL6__dSlope,
        enRAWDATAPARAMS_SIGNAL5__dSlope,
        enRAWDATAPARAMS_SIGNAL4__dSlope,
        enRAWDATAPARAMS_SIGNAL3__dSlope,
        enRAWDATAPARAMS_SIGNAL2__dSlope,
        enRAWDATAPARAMS_SIGNAL1__dSlope,
        enRAWDATAPARAMS_NEBUTEMP__dSlope,
        enRAWDATAPARAMS_EVAPTEMP__dSlope,
        enRAWDATAPARAMS_EVAPFLOWRATE__dSlope,
        enRAWDATAPARAMS_SMOOTHDURATION__dSlope,
        enRAWDATAPARAMS_GAIN__dSlope,
        enRAWDATAPARAMS_LIGHT__dSlope,
        enRAWDATAPARAMS_SIGNAL10__dSlope,
        enRAWDATAPARAMS_BACKPRESSURE__dSlope,
        enRAWDATAPARAMS_DELTAT__dSlope,
        enRAWDATAPARAMS_EVAPSMOOTHDURATION__dSlope,
        enConfiguration__SerialNumber__sValue = 0,
        enConfiguration__FirmwareRevision__sValue,
        enConfiguration__ModelVersion__sValue,
        /// <summary>
        /// Unit ids 1100 to 1112 follow a different order from the slopes, so no fixed offset turns
        /// a slope id into a unit id: SIGNAL1 is 1009 as a slope but 1107 as a unit.
        /// </summary>
        enRAWDATAPARAMS_SIGNAL__sUnit = 1100,
        enRAWDATAPARAMS_NEBUTEMP__sUnit,
        enRAWDATAPARAMS_EVAPTEMP__sUnit,
        enRAWDATAPARAMS_EVAPFLOWRATE__sUnit,
        enRAWDATAPARAMS_SMOOTHDURATION__sUnit,
        enRAWDATAPARAMS_GAIN__sUnit,
        enRAWDATAPARAMS_LIGHT__sUnit,
        enRAWDATAPARAMS_SIGNAL1__sUnit,
        enRAWDATAPARAMS_SIGNAL2__sUnit,
        enRAWDATAPARAMS_BACKPRESSURE__sUnit,
        enRAWDATAPARAMS_DELTAT__sUnit,
        enRAWDATAPARAMS_SIGNAL9__sUnit,
        enRAWDATAPARAMS_SIGNAL10__sUnit,
    };
}
