/*
 * A Windows Forms user control that COM clients can host, implementing IAlveLio in two directions.
 * Calls coming in are forwarded one-to-one to a DevDrvModuleControlInterop object that
 * LoadModuleControl creates and hands this control to. Events going out are raised by the Fire
 * methods, which run subscribed handlers on the control's UI thread through Invoke whenever the
 * caller is on another thread. Every Fire method swallows exceptions and falls back to false or
 * zero results. LoadModuleControl must run before any forwarding method, because until then
 * m_ModuleControl is null and those calls throw NullReferenceException.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using Ixlabex.DevDrvIF.ModuleControl;

namespace Ixlabex.DevDrvModuleControlInterop
{
    /// <summary>
    /// Exposes the IAlveLioEvents members as COM connection points; the event names below must
    /// match that interface for COM clients to receive them.
    /// </summary>
    [ ComSourceInterfaces(typeof(IAlveLioEvents)) ]
    
    public class DevDrvModuleControlInteropCls : UserControl, IAlveLio
    {
        /// <summary>
        /// Designer container released in Dispose; nothing assigns it here, so it stays null and
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Target of every forwarding method; set only by LoadModuleControl.
        /// </summary>
        private DevDrvModuleControlInterop m_ModuleControl = null;

        public DevDrvModuleControlInteropCls()
        {
            InitializeComponent();

            // Forces the window handle to exist now, which Invoke needs; without a handle
            // InvokeRequired reports false and handlers would run on whatever thread called the
            // Fire method.
            CreateControl();

            m_ModuleControl = null;
        }

        /// <summary>
        /// Finalizer only writes a trace line; it releases nothing.
        /// </summary>
        ~DevDrvModuleControlInteropCls()
        {
            Trace.WriteLine("Destr ControlIF");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DevDrvModuleControlInteropCls
            // 
            this.Name = "DevDrvModuleControlInteropCls";
            this.Load += new System.EventHandler(this.DevDrvModuleControlInteropCls_Load);
            this.ResumeLayout(false);

        }
        #endregion


        #region IAlveLio Members
        public event OnRegisterRawDataEventHandler OnRegisterRawData;

        public event OnUnregisterRawDataEventHandler OnUnregisterRawData;

        public event OnRawDataEventHandler OnRawData;

        public event OnLoggingEventHandler OnLogging;

        public event OnStatusEventHandler OnStatus;

        public event OnStateChangeEventHandler OnStateChange;

        public event OnCommandEventHandler OnCommand;

        /// <summary>
        /// Returns the handler's bool result; false when nobody subscribed or when anything in the
        /// call throws.
        /// </summary>
        public bool FireOnRegisterRawData(int iRawDataType, int iRawDataID, string sDescription, string sUnit, float fPointsPerSec, double dSlope, bool bStore, bool bIntegrateable)
        {
            bool bRes = false;
            // Any exception, whether from the handler or from Invoke itself, is caught and
            // ignored, leaving bRes at false.
            try
            {
                if (OnRegisterRawData != null)
                {
                    if (this.InvokeRequired)
                    {
                        // Invoke takes the delegate plus an object array whose element order and
                        // types must match the handler signature exactly, or the call fails and is
                        // swallowed as false.
                        OnRegisterRawDataEventHandler d = OnRegisterRawData;
                        object[] p = { iRawDataType, iRawDataID, sDescription, sUnit, fPointsPerSec, dSlope, bStore, bIntegrateable };
                        // Invoke blocks until the UI thread has run the handler, then the boxed
                        // bool it returned is unboxed.
                        bRes = (bool)this.Invoke(d, p);
                    }
                    else
                    {
                        // Already on the UI thread, so the handler is called directly.
                        bRes = OnRegisterRawData(iRawDataType, iRawDataID, sDescription, sUnit, fPointsPerSec, dSlope, bStore, bIntegrateable);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return bRes;
        }

        /// <summary>
        /// Same marshalling and fallback pattern as FireOnRegisterRawData, with only the type and
        /// ID passed.
        /// </summary>
        public bool FireOnUnregisterRawData(int iRawDataType, int iRawDataID)
        {
            bool bRes = false;
            try
            {
                if (OnUnregisterRawData != null)
                {
                    if (this.InvokeRequired)
                    {
                        OnUnregisterRawDataEventHandler d = OnUnregisterRawData;
                        object[] p = { iRawDataType, iRawDataID };
                        bRes = (bool)this.Invoke(d, p);
                    }
                    else
                    {
                        bRes = OnUnregisterRawData(iRawDataType, iRawDataID);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return bRes;
        }

        /// <summary>
        /// The X and Y data travel as strings, passed unchanged to the handler; false means no
        /// handler, a failed call or a false reply.
        /// </summary>
        public bool FireOnRawData(int iRawDataType, int iRawDataID, string sXData, string sYData)
        {
            bool bRes = false;
            try
            {
                if (OnRawData != null)
                {
                    if (this.InvokeRequired)
                    {
                        OnRawDataEventHandler d = OnRawData;
                        object[] p = { iRawDataType, iRawDataID, sXData, sYData };
                        bRes = (bool)this.Invoke(d, p);
                    }
                    else
                    {
                        bRes = OnRawData(iRawDataType, iRawDataID, sXData, sYData);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return bRes;
        }

        /// <summary>
        /// No result is returned, so a missing handler or an exception leaves the caller with no
        /// sign of failure.
        /// </summary>
        public void FireOnLogging(int iLogType, string sLogText, int iLogCode)
        {
            try
            {
                if (OnLogging != null)
                {
                    if (this.InvokeRequired)
                    {
                        OnLoggingEventHandler d = OnLogging;
                        object[] p = { iLogType, sLogText, iLogCode};
                        this.Invoke(d, p);
                    }
                    else
                    {
                        OnLogging(iLogType, sLogText, iLogCode);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return;
        }

        /// <summary>
        /// The status text is passed through to subscribers unchanged.
        /// </summary>
        public void FireOnStatus(string sXMLStatus)
        {
            try
            {
                if (OnStatus != null)
                {
                    if (this.InvokeRequired)
                    {
                        OnStatusEventHandler d = OnStatus;
                        object[] p = { sXMLStatus };
                        this.Invoke(d, p);
                    }
                    else
                    {
                        OnStatus(sXMLStatus);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return;
        }

        /// <summary>
        /// Same void pattern as FireOnLogging, carrying four state codes, two texts and two time
        /// values.
        /// </summary>
        public void FireOnStateChange(int iRunState, int iReadyState, int iErrorState, int iConnectionState, string sShortText, string sLongText, double dRunTime, double dPostTime)
        {
             try
            {
                if (OnStateChange != null)
                {
                    if (this.InvokeRequired)
                    {
                        OnStateChangeEventHandler d = OnStateChange;
                        object[] p = { iRunState, iReadyState, iErrorState, iConnectionState, sShortText, sLongText, dRunTime, dPostTime };
                        this.Invoke(d, p);
                    }
                    else
                    {
                        OnStateChange(iRunState, iReadyState, iErrorState, iConnectionState, sShortText, sLongText, dRunTime, dPostTime);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return;
        }

        /// <summary>
        /// Handlers may change the four strings and set the return code, and those changes must
        /// reach the caller on both the Invoke path and the direct path.
        /// </summary>
        public void FireOnCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode)
        {
            // The out parameter must be assigned on every path, so 0 is what the caller gets when
            // no handler runs or the call throws.
            iReturnCode = 0;

            try
            {
                if (OnCommand != null)
                {
                    if (this.InvokeRequired)
                    {
                        OnCommandEventHandler d = OnCommand;
                        // iReturnCode is 0 here, so element 5 starts as a boxed 0 that the handler
                        // overwrites.
                        object[] p = { iCommandID, sParam1, sParam2, sParam3, sParam4, iReturnCode };
                        this.Invoke(d, p);
                        
                        // Invoke writes ref and out results back into the argument array, so the
                        // updated values are read out of p rather than from the locals.
                        sParam1 = (string)p[1];
                        sParam2 = (string)p[2];
                        sParam3 = (string)p[3];
                        sParam4 = (string)p[4];
                        // Convert.ToInt32 turns the boxed element back into an int; if the handler
                        // left it unchanged the result stays 0.
                        iReturnCode = Convert.ToInt32(p[5]);
                    }
                    else
                    {
                        OnCommand(iCommandID, ref sParam1, ref sParam2, ref sParam3, ref sParam4, out iReturnCode);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return;
        }

        /// <summary>
        /// Each call builds a new instance and replaces the previous reference; false is returned
        /// when the inner load reports failure.
        /// </summary>
        public bool LoadModuleControl(string sAssamblyFile, string sInterfaceType)
        {
            m_ModuleControl = new DevDrvModuleControlInterop();
            if (m_ModuleControl == null)
                return false;

            // Passes this control so the loaded module is bound to it, along with the assembly
            // file and interface type names.
            if (m_ModuleControl.LoadModuleControl(this, sAssamblyFile, sInterfaceType) == false)
                return false;

            return true;
        }
        
        /// <summary>
        /// From here on every IAlveLio method passes its arguments and result straight through to
        /// m_ModuleControl, adding no checks of its own.
        /// </summary>
        public bool InitDevice()
        {
            return m_ModuleControl.InitDevice();
        }

        public bool DestroyDevice()
        {
            return m_ModuleControl.DestroyDevice();
        }

        public string GetXMLSettings(int iDataType)
        {
            return m_ModuleControl.GetXMLSettings(iDataType);
        }

        public bool SetXMLSettings(int iDataType, string sXMLSettings)
        {
            return m_ModuleControl.SetXMLSettings(iDataType, sXMLSettings);
        }

        public bool DoConnect(bool bConnect)
        {
            return m_ModuleControl.DoConnect(bConnect);
        }

        public bool DoPrepareSeqence()
        {
            return m_ModuleControl.DoPrepareSeqence();
        }

        public bool DoPostSequence()
        {
            return m_ModuleControl.DoPostSequence();
        }

        public bool DoPrepareRun()
        {
            return m_ModuleControl.DoPrepareRun();

       }

        public bool DoPostRun()
        {
            return m_ModuleControl.DoPostRun();
        }

        public bool DoStartRun()
        {
            return m_ModuleControl.DoStartRun();
        }

        public bool DoStopRun()
        {
            return m_ModuleControl.DoStopRun();
        }

        /// <summary>
        /// The ref strings and out code go directly to the inner object, so its changes reach the
        /// COM caller unaltered.
        /// </summary>
        public bool DoCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode)
        {
            return m_ModuleControl.DoCommand(iCommandID, ref sParam1, ref sParam2, ref sParam3, ref sParam4, out iReturnCode);
        }

        public double GetNumberParam(int iParamID)
        {
            return m_ModuleControl.GetNumberParam(iParamID);
        }

        public string GetStringParam(int iParamID)
        {
            return m_ModuleControl.GetStringParam(iParamID);
        }

        public string GetReportString(int iReportType)
        {
            return m_ModuleControl.GetReportString(iReportType);
        }

        public bool SetLogLevel(int iLogLevel)
        {
            return m_ModuleControl.SetLogLevel(iLogLevel);
        }

        #endregion
     
        /// <summary>
        /// Empty Load handler, wired up in InitializeComponent.
        /// </summary>
        private void DevDrvModuleControlInteropCls_Load(object sender, System.EventArgs e)
        {

        }
    }
}
