/*
 * Contract between a host and a device driver module: the host calls IDevDrvGenericModuleControl
 * to initialize, connect, exchange XML settings, drive sequences and runs, send commands and read
 * parameters or reports, and the driver raises IDevDrvGenericModuleControlEvents to register raw
 * data channels, push data points, log, and report status and state. Enumerated values cross this
 * boundary as plain ints.
 */
using System;

namespace Ixlabex.DevDrvIF.ModuleControl
{
    /// <summary>
    /// Sends one data update for a channel identified by type and ID, with X and Y values carried
    /// as strings.
    /// </summary>
    public delegate bool OnRawDataEventHandler(int iRawDataType, int iRawDataID, string sXData, string sYData);
    public delegate bool OnUnregisterRawDataEventHandler(int iRawDataType, int iRawDataID);
    /// <summary>
    /// Declares a channel before its data: description, unit, sampling rate, slope, and whether it
    /// is stored and integrateable.
    /// </summary>
    public delegate bool OnRegisterRawDataEventHandler(int iRawDataType, int iRawDataID, string sDescription,
                                                      string sUnit, float fPointsPerSec, double dSlope,
                                                      bool bStore, bool bIntegrateable);

    public delegate void OnLoggingEventHandler(int iLogType, string sLogText, int iLogCode);
    /// <summary>
    /// Reports run, ready, error and connection states together with short and long text and run
    /// and post times.
    /// </summary>
    public delegate void OnStateChangeEventHandler(int iRunState, int iReadyState, int iErrorState, int iConnectionState, string sShortText, string sLongText, double dRunTime, double dPostTime);
    public delegate void OnStatusEventHandler(String sXMLStatus);
    /// <summary>
    /// This is a separate type from Ixlabex.DevDrvIF.OnCommandEventHandler despite the same name
    /// and signature, and the two are not interchangeable.
    /// </summary>
    public delegate void OnCommandEventHandler(int iCommandID, 
                                               ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4,
                                               out int iReturnCode);


    public interface IDevDrvGenericModuleControlEvents
    {
        event OnRegisterRawDataEventHandler OnRegisterRawData;
        event OnUnregisterRawDataEventHandler OnUnregisterRawData;
        event OnRawDataEventHandler OnRawData;

        event OnLoggingEventHandler OnLogging;
        event OnStatusEventHandler OnStatus;
        event OnStateChangeEventHandler OnStateChange;

        event OnCommandEventHandler OnCommand;
    }


    public interface IDevDrvGenericModuleControl
    {
        bool InitDevice();
        bool DestroyDevice();

        string GetXMLSettings(int iDataType);
        bool SetXMLSettings(int iDataType, string sXMLSettings);

        bool DoConnect(bool bConnect);
        bool DoPrepareSeqence();
        bool DoPostSequence();

        bool DoPrepareRun();
        bool DoPostRun();
        bool DoStartRun();
        bool DoStopRun();

        /// <summary>
        /// Takes the same parameter shape as the OnCommand event, so a command can be forwarded
        /// with its four in/out strings and return code.
        /// </summary>
        bool DoCommand(int iCommandID,
                       ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4,
                       out int iReturnCode);

        double   GetNumberParam(int iParamID);
        string   GetStringParam(int iParamID);
        string   GetReportString(int iReportType);
 
        bool SetLogLevel(int iLogLevel);
    }
}
