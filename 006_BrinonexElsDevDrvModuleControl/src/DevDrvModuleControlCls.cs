/*
 * Drives a detector module over a serial port for a host that uses the generic module-control
 * interface, and reports back through that interface's events. Interface calls such as
 * SetXMLSettings, DoConnect and DoStartRun run under m_Lock and mostly store data or set flags. A
 * worker thread, started on the first connect, wakes every 250 ms to advance the method run, and
 * every second it pulls buffered signal samples and device status through m_ComForm. Most outgoing
 * events are queued by FireAsyncEvent and raised in order by a separate event thread, so their
 * handlers run neither on the caller's thread nor on the worker. InitDevice must run before any
 * other call, because it creates the lock, the queue and the data objects.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Globalization;

using Ixlabex.DevDrvIF;
using Ixlabex.DevDrvIF.Diagnostics;
using Ixlabex.DevDrvIF.Common;
using Ixlabex.DevDrvIF.ModuleControl;

using Brinonex.Els.CommonClasses;

namespace Brinonex.Els.DevDrvModuleControl
{
	/// <summary>
	/// Holds working and default copies of method, configuration, control and status, plus flags
	/// shared by the interface calls, the worker thread and the event thread. The worker reads and
	/// writes this state only inside m_Lock.
	/// </summary>
	public class DevDrvModuleControlCls : IDevDrvGenericModuleControl, IDevDrvGenericModuleControlEvents
	{
		/// <summary>
		/// The first six events are raised on the event thread by FireAsyncEventThreadProc, and
		/// DoConnect also calls OnLogging directly. OnCommand is called only directly, by DoConnect
		/// and DoPrepareRun, to pass data to the host or ask it for data.
		/// </summary>
		public event OnRegisterRawDataEventHandler OnRegisterRawData;
		public event OnUnregisterRawDataEventHandler OnUnregisterRawData;
		public event OnRawDataEventHandler OnRawData;
		public event OnLoggingEventHandler OnLogging;
		public event OnStatusEventHandler OnStatus;
		public event OnStateChangeEventHandler OnStateChange;
		public event Ixlabex.DevDrvIF.ModuleControl.OnCommandEventHandler OnCommand;

		/// <summary>
		/// These are static, so each new instance replaces the trace sources for all instances. The
		/// static FireAsyncEventThreadProc also traces through m_objTraceSource.
		/// </summary>
		protected static TraceSource m_objTraceSource;
		protected static TraceSource m_objTraceSourceData;
		protected static TraceSource m_objTraceSourceStatus;

		/// <summary>
		/// InitDevice assigns a new G_RM to rm, and OnGetStatus replaces it on every poll; all
		/// resource texts are looked up through it.
		/// </summary>
		internal G_RM rm;

		/// <summary>
		/// Working copies that the host reads and writes as XML. iDataType 0 to 3 in GetXMLSettings
		/// and SetXMLSettings selects these, and 4 to 7 selects the default copies below.
		/// </summary>
		internal Method m_Method;
		internal Config m_Config;
		internal Control m_Control;
		internal Status m_Status;
		internal Method m_DefaultMethod;
		internal Config m_DefaultConfig;
		internal Control m_DefaultControl;
		internal Status m_DefaultStatus;

		/// <summary>
		/// Owns the serial port and the device commands. DoConnect(true) disposes of it and builds
		/// a new one on every connect, so a reference held elsewhere can point to a disposed
		/// instance.
		/// </summary>
		internal ComForm m_ComForm;

		/// <summary>
		/// Follows the method's SilentMode value. When set, DoPrepareRun and DoStartRun return true
		/// without touching the device, SetMethod sends nothing, and outgoing state events report a
		/// ready, online pre-run state.
		/// </summary>
		private bool m_bSilentMode;
		private bool m_bDataMode;

		/// <summary>
		/// Scaling factors for the raw-data channels. Each slope is reported to the host at
		/// registration and by GetNumberParam. OnGetSignals divides each physical value by its
		/// slope to get the integer it sends, so the host can multiply back.
		/// </summary>
		private const double m_cdSignalSlope = 5.96046448031462e-07;
		private const double m_cdSignalCorrectionFactor = 7.629394985997378e-05;

		private const double m_cdNebulizerTempSlope = 4.190951587721217e-08;
		private const double m_cdEvaporatorTempSlope = 5.587935450294956e-08;
		private const double m_cdGasFlowRateSlope = 1.513399184454884e-09;
		private const double m_cdSmoothWidthDataPointsSlope = 2.32830643762289850000e-09;
		/// <summary>
		/// Converts between the method's smoothing and the device's integer smooth width. SetMethod
		/// sends Round(smoothing / 0.1), so 1.5 becomes 15, and OnGetStatus reports width * 0.1, so
		/// 15 shows as 1.5.
		/// </summary>
		private const double m_cdSmoothWidtCorrectionFactor = 0.100000000000000000000;
		private const double m_cdPMTGainSlope = 1.1641532188114492e-07;
		private const double m_cdLedIntensitySlope = 4.656612875245797e-08;

		/// <summary>
		/// InitDevice reads these flags from the registry. When DEBUG is set, OnGetStatus forces
		/// ready and no error, DoPrepareRun goes on after a failed mode switch, and a master stop
		/// time is replaced by 1 minute.
		/// </summary>
		public bool DEBUG = false;
		public bool SWAP_MODEL_VERSION = false;
		/// <summary>
		/// UNLOCKKEYPAD skips the keypad lock on connect. SWAP_MODEL_VERSION inverts the model that
		/// OnGetStatus derives from status bit 16.
		/// </summary>
		public bool UNLOCKKEYPAD = false;

		/// <summary>
		/// Serializes device I/O and access to shared state between interface calls and the worker.
		/// Monitor locks are re-entrant, so nested calls that take it again on the same thread,
		/// such as FireStatus calling GetXMLSettings, do not block.
		/// </summary>
		internal object m_Lock;
		private object m_bSilentModeSync = new object();

		/// <summary>
		/// True once the current worker thread has been started. DoConnect(false) clears it and
		/// creates a new, unstarted thread, so the next connect can start that one.
		/// </summary>
		private bool m_bWorkerInitialized;

		private Thread m_WorkerThread;

		private Thread m_EventThread;
		/// <summary>
		/// A FIFO of pending events. FireAsyncEvent and EventQueueThreadProc both lock on the queue
		/// object itself, not on m_Lock.
		/// </summary>
		private Queue<AsyncEventParams> m_EventQueue;

		/// <summary>
		/// Only DoConnect(false) sets m_bDisconnected. After that, FireStateChange, FireStatus,
		/// FireLogging and FireRawData queue nothing until a new connect clears it.
		/// </summary>
		private bool m_bDisconnected;
		private bool m_bConnected;
		private bool m_bConnectedOnce;
		/// <summary>
		/// Set between DoPrepareSeqence and DoPostSequence. While it is set, SetMethod logs
		/// model-mismatch warnings with LogOnly instead of LogMessageBox.
		/// </summary>
		private bool m_bSequenceIsRunning;
		private bool m_bEditMethod;
		/// <summary>
		/// Set once FireRegisterRawData has registered the channels. Until then FireRawData drops
		/// every sample.
		/// </summary>
		private bool m_bRegisterRawDataDone;

		private int m_iDeviceOffset;
		private int m_iLastNoiseFilterValue;
		private int m_iLastOffsetValue;

		private Sample m_LastSignalSample;
		private Sample m_LastTemperatureSample;
		private Sample m_LastPressureSample;

		private Sample m_LastAddedSignalSample;
		private Sample m_LastAddedTemperatureSample;
		private Sample m_LastAddedPressureSample;

		/// <summary>
		/// The uiX of m_FirstSignalSample is the timestamp origin of a run. OnGetSignals captures
		/// it from the first sample it reads while the run state is RRun and the relative timestamp
		/// is still zero.
		/// </summary>
		private Sample m_FirstSignalSample;
		private Sample m_FirstTemperatureSample;
		private Sample m_FirstPressureSample;

		/// <summary>
		/// Time of the last signal sample relative to the run origin. OnGetSignals stamps the
		/// side-channel values with it, and OnGetStatus resets it to zero when a run starts so that
		/// the next sample sets a new origin.
		/// </summary>
		private UInt32 m_uiSignalRawDataTimeStamp;
		private UInt32 m_uiLastAddedSignalRawDataTimeStamp;

		/// <summary>
		/// Treated as samples per second. It starts at 25, and OnGetStatus sets it to 100, 25 or
		/// 12.5 from the device. At 12.5, OnGetSignals reads 80-sample DSP batches, and
		/// GetNumberParam returns 1000 divided by this value as the sample interval.
		/// </summary>
		internal double m_uiSamplingRate;

		private string m_sSignalRawData;
		private string m_sTemperatureRawData;
		private string m_sPressureRawData;

		private double m_dPressureSlope;
		private string m_sPressureUnit;

		/// <summary>
		/// Autozero(int, int, int) brackets its work with these times and m_bAutozero. InitDevice
		/// and that method set the end one millisecond before the start, so the end precedes the
		/// start until an end time is written. OnMethodRunning also stamps the end time when it
		/// applies a time-table line.
		/// </summary>
		internal DateTime m_dtAZStartTime;
		internal DateTime m_dtAZEndTime;
		private bool m_bAZStart2;
		internal bool m_bAutozero;
		private bool m_bAutozeroDone;

		/// <summary>
		/// The append window follows the same pattern: the end is one millisecond before the start
		/// until Append or OnMethodRunning writes an end time.
		/// </summary>
		internal DateTime m_dtAppendStartTime;
		internal DateTime m_dtAppendEndTime;
		/// <summary>
		/// Append turns the difference between these two sample values into a change of
		/// m_iDeviceOffset.
		/// </summary>
		internal int m_iAppendSampleY;
		internal int m_iAppendNewSampleY;
		private bool m_bAppendStart;
		private bool m_bAppendStart2;
		internal bool m_bAppend;
		internal bool m_bAppendDone;

		private CultureInfo m_CultureInfo;

		private bool m_bNotReady_PressureHigherThanUpperLimit;
		private bool m_bNotReady_PressureLowerThanLowerLimit;
		private bool m_bNotReady_TemperatureHigherThanUpperLimit;
		private bool m_bNotReady_TemperatureLowerThanLowerLimit;

		private bool m_bLastNotReady_PressureHigherThanUpperLimit;
		private bool m_bLastNotReady_PressureLowerThanLowerLimit;
		private bool m_bLastNotReady_TemperatureHigherThanUpperLimit;
		private bool m_bLastNotReady_TemperatureLowerThanLowerLimit;

		/// <summary>
		/// Flags handed from interface calls to the worker (see RunHandling) and the progress of
		/// the active run (see MethodRun).
		/// </summary>
		private RunHandling m_RunHandling;
		private MethodRun m_MethodRun;

		/// <summary>
		/// One queued event. Its id decides how FireAsyncEventThreadProc casts the eight
		/// parameters, so the boxed types that callers pass to FireAsyncEvent must match those
		/// casts exactly. For example, an int boxed where a float is expected fails the unboxing
		/// cast, and the event is only traced.
		/// </summary>
		public struct AsyncEventParams
		{
			public g_AsyncEventId eAsyncEventId;
			public object oParam1;
			public object oParam2;
			public object oParam3;
			public object oParam4;
			public object oParam5;
			public object oParam6;
			public object oParam7;
			public object oParam8;
		}

		/// <summary>
		/// The method run as OnMethodRunning tracks it. All times are in minutes counted from
		/// dtStartTime, aTTSetpoints holds the time-table lines copied at run start, and
		/// iNextTTElement points to the next line to apply.
		/// </summary>
		public struct MethodRun
		{
			public double dRunTime;
			public double dStopTime;
			public double dPostTime;

			public DateTime dtStartTime;
			public DateTime dtNextTTLine;

			public TimeSpan tsRunTime;
			public TimeSpan tsPostTime;
			public TimeSpan tsNextTTLine;

			public int iTTElements;
			public int iNextTTElement;
			public Method.TTSetpoint[] aTTSetpoints;
			public bool bTTNotEmpty;
			public bool bTTEnd;

			public bool bStopRunTrigger;
			public bool bAutoZero;
		}

		/// <summary>
		/// Handshake between interface calls and the worker. DoStartRun sets bStartRunTrigger, and
		/// OnGetStatus turns it into bInitRun and bActivateRun once the device is ready.
		/// OnMethodRunning consumes bInitRun and bStopRunTrigger, and DoPrepareRun fills dStopTime
		/// and dPostTime.
		/// </summary>
		public struct RunHandling
		{
			public bool bStartRunTrigger;
			public bool bStopRunTrigger;
			public bool bInitRun;
			public double dStopTime;
			public double dPostTime;
			public bool bSignalsReceivedSync;
			public bool bActivateRun;
		}

		/// <summary>
		/// Only creates the trace sources; InitDevice builds all other state.
		/// </summary>
		public DevDrvModuleControlCls()
		{
			m_objTraceSource = new TraceSource("DrvSource");
			m_objTraceSourceData = new TraceSource("DrvDataSource");
			m_objTraceSourceStatus = new TraceSource("DrvStatusSource");

			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::DevDrvModuleControlCls"))
			{
			}
		}

		#region Interface functions

		/// <summary>
		/// Starts the event queue, creates all data objects, the lock and an unstarted worker
		/// thread, and resets every run and sample field. An exception in the culture, resource,
		/// queue or registry steps is traced and does not stop the rest. Any later exception makes
		/// the method return false.
		/// </summary>
		public bool InitDevice()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::InitDevice"))
			{
				try
				{
					try
					{
						// The thread's UI culture is taken from the application's current culture,
						// so resource texts follow it.
						Thread.CurrentThread.CurrentUICulture = new CultureInfo(System.Windows.Forms.Application.CurrentCulture.LCID);
						rm = new G_RM();

						// Started before any event can be fired, because FireAsyncEvent locks the
						// queue object and would fail if it did not exist.
						StartEventQueue();

						// Optional registry flags in SOFTWARE\BRINONEX_ELS value DEBUG: bit 1 DEBUG,
						// bit 4 SWAP_MODEL_VERSION, bit 8 UNLOCKKEYPAD. A missing key or value is
						// caught and the flags stay false.
						RegistryKey lm = Registry.LocalMachine;
						RegistryKey sw = lm.OpenSubKey("SOFTWARE");
						String[] swSubNames = sw.GetSubKeyNames();
						foreach (string swSubName in swSubNames)
						{
							if (swSubName == "BRINONEX_ELS")
							{
								RegistryKey rk = sw.OpenSubKey("BRINONEX_ELS");
								Object oFlags = new Object();
								oFlags = rk.GetValue("DEBUG");
								rk.Close();
								// The registry value is cast straight to int, so a value of
								// another type also throws here and leaves all three flags false.
								if (1 == (1 & (int)oFlags)) DEBUG = true;
								if (4 == (4 & (int)oFlags)) SWAP_MODEL_VERSION = true;
								if (8 == (8 & (int)oFlags)) UNLOCKKEYPAD = true;
								break;
							}
						}
						sw.Close();
					}
					catch (Exception e)
					{
						objScopeTracer.TraceException(e);
					}

					m_Method = new Method();
					m_Config = new Config();
					m_Control = new Control();
					m_Status = new Status();

					m_DefaultMethod = new Method();
					m_DefaultConfig = new Config();
					m_DefaultControl = new Control();
					m_DefaultStatus = new Status();

					m_ComForm = new ComForm();
					m_ComForm.g_ModuleControl = this;

					m_Lock = new object();

					// Created here but started only by the first connect in DoConnect that finds
					// the port open.
					m_WorkerThread = new Thread(WorkerThreadMain);
					m_bDataMode = false;

					m_bConnectedOnce = false;
					m_bConnected = false;
					m_bDisconnected = false;
					m_bSequenceIsRunning = false;
					m_bEditMethod = false;
					m_bRegisterRawDataDone = false;

					m_iDeviceOffset = 0;
					m_iLastNoiseFilterValue = 0;
					m_iLastOffsetValue = 0;

					m_LastSignalSample.iY = 0;
					m_LastSignalSample.dtX = DateTime.MinValue;

					m_LastAddedSignalSample.iY = 0;
					m_LastAddedSignalSample.dtX = DateTime.MinValue;

					m_FirstSignalSample.iY = 0;
					m_FirstSignalSample.dtX = DateTime.MinValue;

					m_LastTemperatureSample.iY = 0;
					m_LastTemperatureSample.dtX = DateTime.MinValue;

					m_LastAddedTemperatureSample.iY = 0;
					m_LastAddedTemperatureSample.dtX = DateTime.MinValue;

					m_LastPressureSample.iY = 0;
					m_LastPressureSample.dtX = DateTime.MinValue;

					m_LastAddedPressureSample.iY = 0;
					m_LastAddedPressureSample.dtX = DateTime.MinValue;

					m_uiSignalRawDataTimeStamp = 0;
					m_uiLastAddedSignalRawDataTimeStamp = 0;

					// Default until OnGetStatus reads the rate from the device.
					m_uiSamplingRate = 25;

					m_sSignalRawData = "";
					m_sTemperatureRawData = "";
					m_sPressureRawData = "";

					m_dPressureSlope = 0.1;
					m_sPressureUnit = "res_bar";

					// With the end set 1 ms before the start, no autozero window is open at
					// start-up.
					m_dtAZStartTime = DateTime.Now;
					m_dtAZEndTime = m_dtAZStartTime - new TimeSpan(0, 0, 0, 0, 1);
					m_bAZStart2 = false;
					m_bAutozero = false;
					m_bAutozeroDone = false;

					m_dtAppendStartTime = DateTime.Now;
					m_dtAppendEndTime = m_dtAppendStartTime - new TimeSpan(0, 0, 0, 0, 1);
					m_iAppendSampleY = 0;
					m_iAppendNewSampleY = 0;
					m_bAppendStart = false;
					m_bAppendStart2 = false;
					m_bAppend = false;
					m_bAppendDone = false;

					// Used to parse the master stop time in DoPrepareRun, so "12.5" parses to the
					// same number under any system locale.
					m_CultureInfo = CultureInfo.InvariantCulture;

					m_bNotReady_PressureHigherThanUpperLimit = false;
					m_bNotReady_PressureLowerThanLowerLimit = false;
					m_bNotReady_TemperatureHigherThanUpperLimit = false;
					m_bNotReady_TemperatureLowerThanLowerLimit = false;

					m_bLastNotReady_PressureHigherThanUpperLimit = false;
					m_bLastNotReady_PressureLowerThanLowerLimit = false;
					m_bLastNotReady_TemperatureHigherThanUpperLimit = false;
					m_bLastNotReady_TemperatureLowerThanLowerLimit = false;

					m_RunHandling.bStartRunTrigger = false;
					m_RunHandling.bStopRunTrigger = false;
					m_RunHandling.bInitRun = false;
					m_RunHandling.dPostTime = 0;
					m_RunHandling.dStopTime = 0;
					m_RunHandling.bSignalsReceivedSync = false;
					m_RunHandling.bActivateRun = false;

					return true;
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				return false;
			}
		}

		public bool DestroyDevice()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::DestroyDevice"))
			{
				try
				{
					m_Method = null;
					m_Config = null;
					m_Control = null;
					m_Status = null;

					m_DefaultMethod = null;
					m_DefaultConfig = null;
					m_DefaultControl = null;
					m_DefaultStatus = null;

					StopEventQueue();

					return true;
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				return false;
			}
		}

		/// <summary>
		/// Serializes one of the eight data objects chosen by iDataType; any other value, or a
		/// serializer exception, returns an empty string. When connected, the configuration first
		/// refreshes from the device through GetConfig, which runs a full status poll. The default
		/// method is first adjusted to the connected model by GetDefaultMethod.
		/// </summary>
		public string GetXMLSettings(int iDataType)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::GetXMLSettings", iDataType))
			{
				string sXMLSettings;
				sXMLSettings = "";
				try
				{
					lock (m_Lock)
					{
						XMLSettingsSerializer xml = new XMLSettingsSerializer();
						switch (iDataType)
						{
							case 0: //0 = Method
								sXMLSettings = xml.Serialize(m_Method, 0);
								break;
							case 1: //1 = Configuration
								if (m_bConnected)
									GetConfig();
								sXMLSettings = xml.Serialize(m_Config, 1);
								break;
							case 2: //2 = Control
								if (m_bConnected)
									GetControls();
								sXMLSettings = xml.Serialize(m_Control, 2);
								break;
							case 3: //3 = Status
								sXMLSettings = xml.Serialize(m_Status, 3);
								break;
							case 4: //4 = DefaultMethod
								GetDefaultMethod();
								sXMLSettings = xml.Serialize(m_DefaultMethod, 4);
								break;
							case 5: //5 = DefaultConfiguration
								sXMLSettings = xml.Serialize(m_DefaultConfig, 5);
								break;
							case 6: //6 = DefaultControl
								sXMLSettings = xml.Serialize(m_DefaultControl, 6);
								break;
							case 7: //7 = DefaultStatus
								sXMLSettings = xml.Serialize(m_DefaultStatus, 7);
								break;
							default:
								sXMLSettings = "";
								break;
						}
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				objScopeTracer.TraceValue("sXMLSettings", sXMLSettings);
				return sXMLSettings;
			}
		}

		/// <summary>
		/// Deserializes the XML into the chosen object and returns the serializer's result. The
		/// method case always calls SetMethod. The configuration and control cases write to the
		/// device only while connected. The status and default cases only store the data.
		/// </summary>
		public bool SetXMLSettings(int iDataType, string sXMLSettings)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::SetXMLSettings", iDataType, sXMLSettings))
			{
				bool bSuccess;
				bSuccess = false;
				try
				{
					lock (m_Lock)
					{
						XMLSettingsSerializer xml = new XMLSettingsSerializer();

						Object oXMLSettingsClass;
						switch (iDataType)
						{
							case 0: //0 = Method
								oXMLSettingsClass = m_Method;
								bSuccess = xml.Deserialize(sXMLSettings, ref oXMLSettingsClass, 0);
								m_Method = (Method)oXMLSettingsClass;
								// Any non-zero SilentMode turns silent mode on, and 0 turns it
								// off, before SetMethod runs, so SetMethod already sees the new
								// mode.
								if ((double)m_Method.m_MethodParams.SilentMode.dValue == 0)
									m_bSilentMode = false;
								else
									m_bSilentMode = true;

								m_Config.m_bConnected = true;
								// The model version entry can be edited only while no device is
								// connected.
								if (!m_bConnected)
									m_Config.ModelVersion.uiEntryEnabled = 1;
								else
									m_Config.ModelVersion.uiEntryEnabled = 0;
								SetMethod();
								// Applying a method clears the edit flag that EDITMETHOD sets.
								m_bEditMethod = false;
								break;
							case 1: //1 = Configuration
								oXMLSettingsClass = m_Config;
								bSuccess = xml.Deserialize(sXMLSettings, ref oXMLSettingsClass, 1);
								m_Config = (Config)oXMLSettingsClass;
								if (m_bConnected)
									SetConfig();
								break;
							case 2: //2 = Control
								oXMLSettingsClass = m_Control;
								bSuccess = xml.Deserialize(sXMLSettings, ref oXMLSettingsClass, 2);
								m_Control = (Control)oXMLSettingsClass;
								if (m_bConnected)
									SetControls();
								break;
							case 3: //3 = Status
								oXMLSettingsClass = m_Status;
								bSuccess = xml.Deserialize(sXMLSettings, ref oXMLSettingsClass, 3);
								m_Status = (Status)oXMLSettingsClass;
								break;
							case 4: //4 = DefaultMethod
								oXMLSettingsClass = m_DefaultMethod;
								bSuccess = xml.Deserialize(sXMLSettings, ref oXMLSettingsClass, 4);
								m_DefaultMethod = (Method)oXMLSettingsClass;
								break;
							case 5: //5 = DefaultConfiguration
								oXMLSettingsClass = m_DefaultConfig;
								bSuccess = xml.Deserialize(sXMLSettings, ref oXMLSettingsClass, 5);
								m_DefaultConfig = (Config)oXMLSettingsClass;
								break;
							case 6: //6 = DefaultControl
								oXMLSettingsClass = m_DefaultControl;
								bSuccess = xml.Deserialize(sXMLSettings, ref oXMLSettingsClass, 6);
								m_DefaultControl = (Control)oXMLSettingsClass;
								break;
							case 7: //7 = DefaultStatus
								oXMLSettingsClass = m_DefaultStatus;
								bSuccess = xml.Deserialize(sXMLSettings, ref oXMLSettingsClass, 7);
								m_DefaultStatus = (Status)oXMLSettingsClass;
								break;
							default:
								bSuccess = false;
								break;
						}
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				objScopeTracer.TraceValue("bSuccess", bSuccess);
				return bSuccess;
			}
		}

		/// <summary>
		/// Opens or closes the device link and always returns true; a failure shows up only as an
		/// offline error state event. Connecting reopens the port on the configured COM port, reads
		/// configuration and status, starts the worker if needed, tells the host through OnCommand,
		/// locks the keypad and puts the device in standby. Disconnecting zeroes the offset,
		/// unlocks the keypad, closes the port and replaces the worker thread.
		/// </summary>
		public bool DoConnect(bool bConnect)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::DoConnect", bConnect))
			{
				lock (m_Lock)
				{
					try
					{
						// Any open port is closed and the old ComForm disposed; a new one is built,
						// so a reconnect starts from a fresh port and buffer.
						if (bConnect)
						{
							m_bDisconnected = false;
							if (m_ComForm.serialPort.IsOpen == true)
							{
								m_ComForm.serialPort.Close();
							}
							m_ComForm.Dispose();

							m_ComForm = new ComForm();
							m_ComForm.g_ModuleControl = this;

							if (m_ComForm.serialPort.IsOpen == false)
							{
								// The port name comes from the configuration, so ComPort must be
								// set through SetXMLSettings(1, ...) before connecting.
								m_ComForm.serialPort.PortName = (string)m_Config.ComPort.sValue;
								if (!ComForm.IsMono) // Mono's setter throws
									m_ComForm.serialPort.ReceivedBytesThreshold = 1;
								m_ComForm.serialPort.ReadBufferSize = 4096;
								m_ComForm.serialPort.Open();
								m_ComForm.StartMonoReceiveLoop();
							}

							m_ComForm.serialPort.DiscardInBuffer();

							IntPtr pptr = m_ComForm.Handle;
							// A thread cannot finish joining itself, so this call blocks for the
							// full 500 ms before the port is checked.
							Thread.CurrentThread.Join(500);

							if (m_ComForm.serialPort.IsOpen == true)
							{
								m_ComForm.m_iBufferSize = m_ComForm.serialPort.ReadBufferSize;
								Wait(200);

								string sCMD = "";
								int iRet = 0;

								// The error flag and the receive buffer are cleared before the
								// first commands, so GetConfig's result reflects only this
								// connection.
								m_ComForm.m_bCommunicationError = false;
								m_ComForm.ResetSerialDataBuffer();

								// GetConfig runs a full OnGetStatus poll, so the first status and
								// state events are queued here.
								GetConfig();

								// The worker is started at most once per thread object; a repeated
								// connect reuses the running worker.
								if (!m_bWorkerInitialized)
								{
									m_bWorkerInitialized = true;
									m_WorkerThread.SetApartmentState(ApartmentState.STA);
									m_WorkerThread.Start();
								}

								// A communication error during GetConfig reports offline and
								// returns before the link is marked connected. The worker, already
								// started, sees the error flag and calls DoConnect(true) again
								// every second.
								if (m_ComForm.m_bCommunicationError)
								{
									FireStateChange(EnumDeviceRunStates.RPrerun, EnumDeviceReadyStates.NotReady, EnumDeviceErrorStates.Error, EnumDeviceConnectionStates.Offline, rm.res.GetString("res_Power_fail"), rm.res.GetString("res_No_connection_to_the_module"), 0, 0);
									return true;
								}
								// Passes the configuration XML to the host under this command id.
								// The host must echo the id in iRet; otherwise a log entry is
								// raised and the connect goes on.
								string sSet = GetXMLSettings(1);
								OnCommand(90002, ref sSet, ref sCMD, ref sCMD, ref sCMD, out iRet);
								if (iRet != 90002)
								{
									OnLogging(2, rm.res.GetString("res_Notification_of_connection_failed"), 1);
								}

								// Sets the connected flag in the configuration object as well, so
								// the serialized configuration shows the link state.
								m_Config.m_bConnected = m_bConnected = m_bConnectedOnce = true;

								if (m_bConnected)
								{
									m_iDeviceOffset = 0;
									if (!UNLOCKKEYPAD)
										m_ComForm.LockKeypad(1);
									m_ComForm.ResetBuffer();

									// Standby is written both to the control object and to the
									// device, so GetXMLSettings(2) matches the device.
									m_Control.m_OperationMode.dValue = (int)g_OperationalMode.STANDBY;
									m_ComForm.SetOperationalMode((int)g_OperationalMode.STANDBY);
								}
								else
								{
									Wait(500);
									m_ComForm.serialPort.Close();
									m_bConnected = false;
									m_bDisconnected = true;
									throw new Exception("Abort");
								}
								OnGetStatus();
							}
							else
							{
								FireStateChange(EnumDeviceRunStates.RPrerun, EnumDeviceReadyStates.NotReady, EnumDeviceErrorStates.Error, EnumDeviceConnectionStates.Offline, rm.res.GetString("res_Power_fail"), rm.res.GetString("res_No_connection_to_the_module"), 0, 0);
							}
						}
						else
						{
							// The offset is zeroed and the keypad unlocked while the port is still
							// open, and the port closes only after a 500 ms wait.
							SetOffset(0);
							m_ComForm.LockKeypad(0);
							Wait(500);
							m_ComForm.serialPort.Close();
							m_bConnected = false;
							m_bDisconnected = true;

							// A later connect starts a new worker. If this runs on the worker
							// itself the abort ends that thread at this point.
							Thread oldWorker = m_WorkerThread;
							m_WorkerThread = new Thread(WorkerThreadMain);
							m_bWorkerInitialized = false;
							oldWorker.Abort();
							// Waits at most 10 s for the old worker to end before returning.
							oldWorker.Join(10000);
						}
					}
					catch (Exception e)
					{
						// Any exception, including the one thrown above, is reported as an offline
						// power-fail state; the message text is not logged.
						string sMessage = e.Message;
						FireStateChange(EnumDeviceRunStates.RPrerun, EnumDeviceReadyStates.NotReady, EnumDeviceErrorStates.Error, EnumDeviceConnectionStates.Offline, rm.res.GetString("res_Power_fail"), rm.res.GetString("res_No_connection_to_the_module"), 0, 0);
					}

					return true;
				}
			}
		}

		/// <summary>
		/// Only marks a sequence as running; see m_bSequenceIsRunning.
		/// </summary>
		public bool DoPrepareSeqence()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::DoPrepareSeqence"))
			{
				try
				{
					lock (m_Lock)
					{
						m_bSequenceIsRunning = true;
						return true;
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				return false;
			}
		}

		/// <summary>
		/// Puts the device in standby after a sequence when the method's StandbyAfterSequence is
		/// true, then clears the sequence flag.
		/// </summary>
		public bool DoPostSequence()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::DoPostSequence"))
			{
				try
				{
					lock (m_Lock)
					{
						if ((int)m_Method.m_MethodParams.StandbyAfterSequence.dValue == (int)g_BooleanState.True)
						{
							m_Control.m_OperationMode.dValue = (int)g_OperationalMode.STANDBY;
							m_ComForm.SetOperationalMode((int)g_OperationalMode.STANDBY);
						}

						m_bSequenceIsRunning = false;
						return true;
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				return false;
			}
		}

		/// <summary>
		/// Switches the device to operational and fixes the stop and post times for the next run.
		/// With UseMasterStoptime, the stop time comes from the host through GETMASTERSTOPTIME and
		/// must be returned in sServiceCmd; a mismatched id or an empty reply makes the call fail.
		/// Otherwise the method's stop time is used. The post time is the method's value, or 0 when
		/// UsePosttime is off. The ready state is then set to not ready until OnGetStatus reads the
		/// device's ready bit.
		/// </summary>
		public bool DoPrepareRun()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::DoPrepareRun"))
			{
				try
				{
					lock (m_Lock)
					{
						if (m_bSilentMode)
							return true;

						bool bResult = true;
						bResult &= m_ComForm.SetOperationalMode((int)g_OperationalMode.OPERATIONAL);
						// Outside DEBUG a failed mode switch ends the call with false, and no run
						// times are prepared.
						if (!DEBUG && !bResult)
							return false;

						double dMethodStopTime = 0;
						bool bUseMasterStoptime;
						if ((int)m_Method.m_MethodParams.UseMasterStoptime.dValue == (int)g_BooleanState.True)
						{
							bUseMasterStoptime = true;
						}
						else
						{
							bUseMasterStoptime = false;
							dMethodStopTime = m_Method.m_MethodParams.Stoptime.dValue;
						}

						if (bUseMasterStoptime)
						{
							int iServiceRC = 0;
							string sServiceCmd = "", sServiceSet = "", sServiceGet = "", sServiceAck = "";
							OnCommand((int)g_OnMCCommand.GETMASTERSTOPTIME, ref sServiceCmd, ref sServiceSet, ref sServiceGet, ref sServiceAck, out iServiceRC);
							if (!(iServiceRC == (int)g_OnMCCommand.GETMASTERSTOPTIME && sServiceCmd != ""))
							{
								return false;
							}
							else
							{
								// Parsed with the invariant culture, so "12.5" gives 12.5 minutes.
								// A string that is not a number throws, and the catch makes the
								// call return false.
								m_RunHandling.dStopTime = Convert.ToDouble(sServiceCmd, m_CultureInfo);

								if (DEBUG)
									m_RunHandling.dStopTime = 1d;
							}
						}
						else
						{
							m_RunHandling.dStopTime = dMethodStopTime;
						}

						if ((int)m_Method.m_MethodParams.UsePosttime.dValue == (int)g_BooleanState.True)
						{
							m_RunHandling.dPostTime = m_Method.m_MethodParams.Posttime.dValue;
						}
						else
						{
							m_RunHandling.dPostTime = 0;
						}

						m_Status.m_States.ReadyState.dValue = (int)EnumDeviceReadyStates.NotReady;
						// Fires the stored status with the changed ready state through the event
						// queue.
						FireStateChange();

						return true;
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				return false;
			}
		}

		/// <summary>
		/// Nothing is done after a run; the call always returns true.
		/// </summary>
		public bool DoPostRun()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::DoPostRun"))
			{
				try
				{
					return true;
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				return false;
			}
		}

		/// <summary>
		/// Only arms the start trigger through StartRun. The run begins in OnGetStatus once the
		/// device reports ready, so a true result does not mean acquisition has started. Silent
		/// mode, or a device already in RRun, returns true and changes nothing.
		/// </summary>
		public bool DoStartRun()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::DoStartRun"))
			{
				try
				{
					if (m_bSilentMode)
						return true;

					if ((int)EnumDeviceRunStates.RRun == m_Status.m_States.RunState.dValue)
						return true;

					lock (m_Lock)
					{
						return StartRun();
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				return false;
			}
		}

		/// <summary>
		/// Sets the stop trigger and cancels a pending start. During an active run, OnMethodRunning
		/// turns the trigger into an early stop time on its next 250 ms tick. Otherwise
		/// OnGetSignals returns the state to pre-run on its next pass.
		/// </summary>
		public bool DoStopRun()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::DoStopRun"))
			{
				try
				{
					lock (m_Lock)
					{
						m_RunHandling.bStopRunTrigger = true;
						m_RunHandling.bStartRunTrigger = false;
						return true;
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				return false;
			}
		}

		/// <summary>
		/// Handles driver-level commands. Unknown ids return false with iReturnCode 0, and accepted
		/// ids return true with the result in iReturnCode. GETDEVICECONNECTEDONCE gives 0 or 1,
		/// EDITMETHOD gives the command id, and ONAUTOZERO gives its id, or the negative id when a
		/// run is in progress.
		/// </summary>
		public bool DoCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::DoCommand", iCommandID, sParam1, sParam2, sParam3, sParam4))
			{
				iReturnCode = 0;
				bool bRet = true;

				try
				{
					lock (m_Lock)
					{
						switch (iCommandID)
						{
							case (int)g_DoMCommand.SET_DATAMODE:
								m_bDataMode = true;
								break;

							case (int)g_DoMCommand.SET_TRIGGERTYPE:
								// Both trigger types are accepted, and neither changes anything.
								if ("EXTERNAL" == sParam1.ToUpper())
								{
								}
								else if ("SOFTWARE" == sParam1.ToUpper())
								{
								}
								break;

							case (int)g_DoMCommand.GETDEVICECONNECTEDONCE:
								if (!m_bConnectedOnce)
								{
									iReturnCode = 0;
								}
								else
								{
									iReturnCode = 1;
								}
								break;

							case (int)g_DoMCommand.EDITMETHOD:
								m_bEditMethod = true;
								// bRet is still true at this point, so the positive command id is
								// returned.
								if (bRet)
								{
									iReturnCode = (int)iCommandID;
								}
								else
								{
									iReturnCode = -(int)iCommandID;
								}
								break;

							case (int)g_DoOperation.ONAUTOZERO:
								if ((int)EnumDeviceRunStates.RRun != m_Status.m_States.RunState.dValue)
								{
									// Blocks the caller, with m_Lock held, for up to about five
									// seconds while Autozero polls the device.
									Autozero();
									iReturnCode = (int)g_DoOperation.ONAUTOZERO;
								}
								else
								{
									iReturnCode = -(int)g_DoOperation.ONAUTOZERO;
								}
								break;

							default:
								return false;
						}

						objScopeTracer.TraceValue("iReturnCode", iReturnCode);
						return true;
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				return false;
			}
		}

		/// <summary>
		/// Every sub-field id of a parameter (value, default, limits, digits and so on) returns the
		/// same number, and unknown ids return 0. The stop time is converted from minutes to
		/// seconds, so 5 gives 300. MaxRunTime does the same except in silent mode, where it gives
		/// 0.
		/// </summary>
		public double GetNumberParam(int iParamID)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::GetNumberParam", iParamID))
			{
				double dRetVal = 0;

				try
				{
					lock (m_Lock)
					{
						switch ((g_Param)iParamID)
						{
							//--> Methodparameters

							case g_Param.enMethodParams__Stoptime__dValue:
							case g_Param.enMethodParams__Stoptime__dDefaultValue:
							case g_Param.enMethodParams__Stoptime__dLowerLimit:
							case g_Param.enMethodParams__Stoptime__dUpperLimit:
							case g_Param.enMethodParams__Stoptime__uiEntryEnabled:
							case g_Param.enMethodParams__Stoptime__dStepWidth:
							case g_Param.enMethodParams__Stoptime__uiLongEntry:
							case g_Param.enMethodParams__Stoptime__uiDigits:
							case g_Param.enMethodParams__Stoptime__uiEditType:
							case g_Param.enMethodParams__Stoptime__uiDisplayFormat:
								dRetVal = m_Method.m_MethodParams.Stoptime.dValue * 60;
								break;

							case g_Param.enMethodParams__UseMasterStoptime__dValue:
							case g_Param.enMethodParams__UseMasterStoptime__dDefaultValue:
							case g_Param.enMethodParams__UseMasterStoptime__dLowerLimit:
							case g_Param.enMethodParams__UseMasterStoptime__dUpperLimit:
							case g_Param.enMethodParams__UseMasterStoptime__uiEntryEnabled:
							case g_Param.enMethodParams__UseMasterStoptime__dStepWidth:
							case g_Param.enMethodParams__UseMasterStoptime__uiLongEntry:
							case g_Param.enMethodParams__UseMasterStoptime__uiDigits:
							case g_Param.enMethodParams__UseMasterStoptime__uiEditType:
							case g_Param.enMethodParams__UseMasterStoptime__uiDisplayFormat:
								// In silent mode this reports 0, and otherwise the true value of
								// g_BooleanState, whatever the method holds.
								if (m_bSilentMode)
									dRetVal = 0;
								else
									dRetVal = (int)g_BooleanState.True;
								break;

							case g_Param.enMethodParams__Posttime__dValue:
							case g_Param.enMethodParams__Posttime__dDefaultValue:
							case g_Param.enMethodParams__Posttime__dLowerLimit:
							case g_Param.enMethodParams__Posttime__dUpperLimit:
							case g_Param.enMethodParams__Posttime__uiEntryEnabled:
							case g_Param.enMethodParams__Posttime__dStepWidth:
							case g_Param.enMethodParams__Posttime__uiLongEntry:
							case g_Param.enMethodParams__Posttime__uiDigits:
							case g_Param.enMethodParams__Posttime__uiEditType:
							case g_Param.enMethodParams__Posttime__uiDisplayFormat:
								dRetVal = 0;
								break;

							case g_Param.enMethodParams__UsePosttime__dValue:
							case g_Param.enMethodParams__UsePosttime__dDefaultValue:
							case g_Param.enMethodParams__UsePosttime__dLowerLimit:
							case g_Param.enMethodParams__UsePosttime__dUpperLimit:
							case g_Param.enMethodParams__UsePosttime__uiEntryEnabled:
							case g_Param.enMethodParams__UsePosttime__dStepWidth:
							case g_Param.enMethodParams__UsePosttime__uiLongEntry:
							case g_Param.enMethodParams__UsePosttime__uiDigits:
							case g_Param.enMethodParams__UsePosttime__uiEditType:
							case g_Param.enMethodParams__UsePosttime__uiDisplayFormat:
								// The sample interval in milliseconds: 25 samples per second gives
								// 40, and 12.5 gives 80.
								dRetVal = 1 / m_uiSamplingRate * 1000;
								break;

							case g_Param.enGeneralParams__MaxRunTime__dValue:
							case g_Param.enGeneralParams__MaxRunTime__dDefaultValue:
							case g_Param.enGeneralParams__MaxRunTime__dLowerLimit:
							case g_Param.enGeneralParams__MaxRunTime__dUpperLimit:
							case g_Param.enGeneralParams__MaxRunTime__uiEntryEnabled:
							case g_Param.enGeneralParams__MaxRunTime__dStepWidth:
							case g_Param.enGeneralParams__MaxRunTime__uiLongEntry:
							case g_Param.enGeneralParams__MaxRunTime__uiDigits:
							case g_Param.enGeneralParams__MaxRunTime__uiEditType:
							case g_Param.enGeneralParams__MaxRunTime__uiDisplayFormat:
								if (m_bSilentMode)
									dRetVal = 0;
								else
									dRetVal = m_Method.m_MethodParams.Stoptime.dValue * 60;
								break;

							case g_Param.enGeneralParams__UpdateInterval__dValue:
							case g_Param.enGeneralParams__UpdateInterval__dDefaultValue:
							case g_Param.enGeneralParams__UpdateInterval__dLowerLimit:
							case g_Param.enGeneralParams__UpdateInterval__dUpperLimit:
							case g_Param.enGeneralParams__UpdateInterval__uiEntryEnabled:
							case g_Param.enGeneralParams__UpdateInterval__dStepWidth:
							case g_Param.enGeneralParams__UpdateInterval__uiLongEntry:
							case g_Param.enGeneralParams__UpdateInterval__uiDigits:
							case g_Param.enGeneralParams__UpdateInterval__uiEditType:
							case g_Param.enGeneralParams__UpdateInterval__uiDisplayFormat:
								dRetVal = 10;
								break;

							//--> Rawdataparameters

							case g_Param.enRAWDATAPARAMS_SIGNAL__dSlope:
							case g_Param.enRAWDATAPARAMS_SIGNAL9__dSlope:
							case g_Param.enRAWDATAPARAMS_SIGNAL8__dSlope:
							case g_Param.enRAWDATAPARAMS_SIGNAL7__dSlope:
							case g_Param.enRAWDATAPARAMS_SIGNAL6__dSlope:
							case g_Param.enRAWDATAPARAMS_SIGNAL5__dSlope:
							case g_Param.enRAWDATAPARAMS_SIGNAL4__dSlope:
							case g_Param.enRAWDATAPARAMS_SIGNAL3__dSlope:
							case g_Param.enRAWDATAPARAMS_SIGNAL2__dSlope:
							case g_Param.enRAWDATAPARAMS_SIGNAL1__dSlope:
								// All ten detector signal ids share this slope.
								dRetVal = m_cdSignalSlope;
								break;

							case g_Param.enRAWDATAPARAMS_NEBUTEMP__dSlope:
								dRetVal = m_cdNebulizerTempSlope;
								break;

							case g_Param.enRAWDATAPARAMS_EVAPTEMP__dSlope:
								dRetVal = m_cdEvaporatorTempSlope;
								break;

							case g_Param.enRAWDATAPARAMS_EVAPFLOWRATE__dSlope:
								dRetVal = m_cdGasFlowRateSlope;
								break;

							case g_Param.enRAWDATAPARAMS_SMOOTHDURATION__dSlope:
								dRetVal = m_cdSmoothWidthDataPointsSlope;
								break;

							case g_Param.enRAWDATAPARAMS_GAIN__dSlope:
								dRetVal = m_cdPMTGainSlope;
								break;

							case g_Param.enRAWDATAPARAMS_LIGHT__dSlope:
								dRetVal = m_cdLedIntensitySlope;
								break;

							case g_Param.enRAWDATAPARAMS_SIGNAL10__dSlope:
							case g_Param.enRAWDATAPARAMS_BACKPRESSURE__dSlope:
							case g_Param.enRAWDATAPARAMS_DELTAT__dSlope:
							case g_Param.enRAWDATAPARAMS_EVAPSMOOTHDURATION__dSlope:
								// These channels are not scaled, so their slope is 1.
								dRetVal = 1;
								break;

							default:
								break;
						}
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				objScopeTracer.TraceValue("dRetVal", dRetVal);
				return dRetVal;
			}
		}

		/// <summary>
		/// Returns a localized label or unit for the id. The serial number and firmware show the
		/// resource n/a text until connected. Unknown ids, and resource keys that return null, give
		/// an empty string.
		/// </summary>
		public string GetStringParam(int iParamID)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::GetStringParam", iParamID))
			{
				string sReturn = "";

				try
				{
					lock (m_Lock)
					{
						switch ((g_Param)iParamID)
						{
							case g_Param.enConfiguration__SerialNumber__sValue:
								if (m_bConnected)
									sReturn = m_Config.SerialNumber.sValue;
								else
									sReturn = rm.res.GetString("res_n_a");
								break;
							case g_Param.enConfiguration__FirmwareRevision__sValue:
								if (m_bConnected)
									sReturn = m_Config.FirmwareRevision.sValue;
								else
									sReturn = rm.res.GetString("res_n_a");
								break;
							case g_Param.enConfiguration__ModelVersion__sValue:
								sReturn = rm.res.GetString("res_Voltage");
								break;

							case g_Param.enRAWDATAPARAMS_SIGNAL__sUnit:
								sReturn = rm.res.GetString("res_mV");
								break;
							case g_Param.enRAWDATAPARAMS_NEBUTEMP__sUnit:
								sReturn = rm.res.GetString("res_NebulizerTemperature");
								break;
							case g_Param.enRAWDATAPARAMS_EVAPTEMP__sUnit:
								sReturn = rm.res.GetString("res_EvaporatorTemperature");
								break;
							case g_Param.enRAWDATAPARAMS_EVAPFLOWRATE__sUnit:
								sReturn = rm.res.GetString("res_EvaporatorGasFlow");
								break;
							case g_Param.enRAWDATAPARAMS_SMOOTHDURATION__sUnit:
								sReturn = rm.res.GetString("res_Smoothing");
								break;
							case g_Param.enRAWDATAPARAMS_GAIN__sUnit:
								sReturn = rm.res.GetString("res_PMTGain");
								break;
							case g_Param.enRAWDATAPARAMS_LIGHT__sUnit:
								sReturn = rm.res.GetString("res_LEDIntensity");
								break;
							case g_Param.enRAWDATAPARAMS_SIGNAL1__sUnit:
								sReturn = rm.res.GetString("res_degreesCelsius");
								break;
							case g_Param.enRAWDATAPARAMS_SIGNAL2__sUnit:
								sReturn = rm.res.GetString("res_degreesCelsius");
								break;
							case g_Param.enRAWDATAPARAMS_BACKPRESSURE__sUnit:
								sReturn = rm.res.GetString("res_SLM");
								break;
							case g_Param.enRAWDATAPARAMS_DELTAT__sUnit:
								sReturn = rm.res.GetString("res_sec");
								break;
							case g_Param.enRAWDATAPARAMS_SIGNAL9__sUnit:
								sReturn = rm.res.GetString("res_Gain");
								break;
							case g_Param.enRAWDATAPARAMS_SIGNAL10__sUnit:
								sReturn = rm.res.GetString("res_PerCent");
								break;

							default:
								sReturn = "";
								break;
						}

						// ResourceManager.GetString returns null for a missing key, so the result
						// is normalized to an empty string here.
						if (sReturn == null)
							sReturn = "";
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				objScopeTracer.TraceValue("sReturn", sReturn);
				return sReturn;
			}
		}

		/// <summary>
		/// Builds a report from the current method XML. GetXMLSettings takes m_Lock again, which
		/// the re-entrant lock allows.
		/// </summary>
		public string GetReportString(int iReportType)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::GetReportString", iReportType))
			{
				string sRet = "";
				try
				{
					lock (m_Lock)
					{
						Report objReport = new Report();

						sRet = objReport.GetReport(iReportType, GetXMLSettings((int)EnumXmlSettingsID.METHOD));
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				objScopeTracer.TraceValue("sRet", sRet);
				return sRet;
			}
		}

		/// <summary>
		/// Accepts any level and changes nothing.
		/// </summary>
		public bool SetLogLevel(int iLogLevel)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::SetLogLevel", iLogLevel))
			{
				lock (m_Lock)
				{
					return true;
				}
			}
		}

		#endregion

		#region FireFunctions

		/// <summary>
		/// Re-sends the state already stored in m_Status without changing it. The full status XML
		/// is queued first and the state change second, and nothing is queued after a disconnect.
		/// </summary>
		internal void FireStateChange()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::FireStateChange"))
			{
				try
				{
					EnumDeviceRunStates eDeviceRunState = (EnumDeviceRunStates)(int)m_Status.m_States.RunState.dValue;
					EnumDeviceReadyStates eDeviceReadyState = (EnumDeviceReadyStates)(int)m_Status.m_States.ReadyState.dValue;
					EnumDeviceErrorStates eDeviceErrorState = (EnumDeviceErrorStates)(int)m_Status.m_States.ErrorState.dValue;
					EnumDeviceConnectionStates eDeviceConnectionState = (EnumDeviceConnectionStates)(int)m_Status.m_States.ConnectionState.dValue;
					string sShortText = (string)m_Status.m_States.ShortText.sValue;
					string sLongText = (string)m_Status.m_States.LongText.sValue;
					double dRunTime = (double)m_Status.m_States.RunTime.dValue;
					double dPostTime = (double)m_Status.m_States.PostTime.dValue;

					// Silent mode changes only what the host sees, not what m_Status holds.
					if (m_bSilentMode)
					{
						eDeviceRunState = EnumDeviceRunStates.RPrerun;
						eDeviceReadyState = EnumDeviceReadyStates.Ready;
						eDeviceErrorState = EnumDeviceErrorStates.NoError;
						eDeviceConnectionState = EnumDeviceConnectionStates.Online;
						sShortText = "Silent Mode";
						sLongText = "Silent Mode: No data will be acquired";
						dRunTime = 0;
						dPostTime = 0;
					}

					if (!m_bDisconnected)
					{
						FireStatus();
						FireAsyncEvent(g_AsyncEventId.ON_STATE_CHANGE, (int)eDeviceRunState, (int)eDeviceReadyState, (int)eDeviceErrorState, (int)eDeviceConnectionState, sShortText, sLongText, dRunTime, dPostTime);
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}
			}
		}

		/// <summary>
		/// Stores the given state in m_Status, then fires it like the overload above. The real
		/// values are stored before the silent-mode override, so the queued status XML keeps the
		/// device's true state while the state event shows silent mode.
		/// </summary>
		internal void FireStateChange(EnumDeviceRunStates eDeviceRunState, EnumDeviceReadyStates eDeviceReadyState, EnumDeviceErrorStates eDeviceErrorState, EnumDeviceConnectionStates eDeviceConnectionState, string sShortText, string sLongText, double dRunTime, double dPostTime)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::FireStateChange"))
			{
				try
				{
					objScopeTracer.TraceValue("eDeviceRunState", eDeviceRunState.ToString());
					objScopeTracer.TraceValue("eDeviceReadyState", eDeviceReadyState.ToString());
					objScopeTracer.TraceValue("eDeviceErrorState", eDeviceErrorState.ToString());
					objScopeTracer.TraceValue("eDeviceConnectionState", eDeviceConnectionState.ToString());
					// sShortText and sLongText must not be null; otherwise ToString throws, and
					// nothing is stored or fired.
					objScopeTracer.TraceValue("sShortText", sShortText.ToString());
					objScopeTracer.TraceValue("sLongText", sLongText.ToString());
					objScopeTracer.TraceValue("dRunTime", dRunTime.ToString());
					objScopeTracer.TraceValue("dPostTime", dPostTime.ToString());

					m_Status.m_States.RunState.dValue = (int)eDeviceRunState;
					m_Status.m_States.ReadyState.dValue = (int)eDeviceReadyState;
					m_Status.m_States.ErrorState.dValue = (int)eDeviceErrorState;
					m_Status.m_States.ConnectionState.dValue = (int)eDeviceConnectionState;
					m_Status.m_States.ShortText.sValue = sShortText;
					m_Status.m_States.LongText.sValue = sLongText;
					m_Status.m_States.RunTime.dValue = dRunTime;
					m_Status.m_States.PostTime.dValue = dPostTime;

					if (m_bSilentMode)
					{
						eDeviceRunState = EnumDeviceRunStates.RPrerun;
						eDeviceReadyState = EnumDeviceReadyStates.Ready;
						eDeviceErrorState = EnumDeviceErrorStates.NoError;
						eDeviceConnectionState = EnumDeviceConnectionStates.Online;
						sShortText = "Silent Mode";
						sLongText = "Silent Mode: No data will be acquired";
						dRunTime = 0;
						dPostTime = 0;
					}

					if (!m_bDisconnected)
					{
						FireStatus();
						FireAsyncEvent(g_AsyncEventId.ON_STATE_CHANGE, (int)eDeviceRunState, (int)eDeviceReadyState, (int)eDeviceErrorState, (int)eDeviceConnectionState, sShortText, sLongText, dRunTime, dPostTime);
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}
			}
		}

		/// <summary>
		/// The XML is built at the time of the call, so the host gets the status as it was then,
		/// not as it is when the event is raised.
		/// </summary>
		internal void FireStatus()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::FireStatus"))
			{
				try
				{
					if (!m_bDisconnected)
					{
						FireAsyncEvent(g_AsyncEventId.ON_STATUS, GetXMLSettings((int)EnumXmlSettingsID.STATUS), null, null, null, null, null, null, null);
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}
			}
		}

		/// <summary>
		/// Arms the start trigger unless a run is in progress, and always returns true.
		/// </summary>
		internal bool StartRun()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::StartRun"))
			{
				if ((int)EnumDeviceRunStates.RRun != (int)m_Status.m_States.RunState.dValue)
				{
					m_RunHandling.bStartRunTrigger = true;
					m_RunHandling.bStopRunTrigger = false;
				}

				return true;
			}
		}

		/// <summary>
		/// The worker calls this every 250 ms under m_Lock when there is no communication error. It
		/// does nothing until OnGetStatus activates a run. On the first tick it copies the time
		/// table and the stop and post times. On each tick it computes the run time in minutes,
		/// applies a due time-table line, and moves through run, post-run and end.
		/// </summary>
		internal void OnMethodRunning()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::OnMethodRunning"))
			{
				if (!m_RunHandling.bActivateRun)
					return;

				bool bKeepRunning = true;

				if (m_RunHandling.bInitRun)
				{
					m_MethodRun.dRunTime = 0;
					m_MethodRun.dStopTime = 0;

					m_MethodRun.dtStartTime = DateTime.Now;
					m_MethodRun.dtNextTTLine = DateTime.Now;

					m_MethodRun.tsRunTime = new TimeSpan();
					m_MethodRun.tsPostTime = new TimeSpan();
					m_MethodRun.tsNextTTLine = new TimeSpan();

					m_MethodRun.iTTElements = 0;
					m_MethodRun.iNextTTElement = 0;

					m_MethodRun.bTTNotEmpty = false;
					m_MethodRun.bTTEnd = false;
					m_MethodRun.bStopRunTrigger = false;

					m_MethodRun.bAutoZero = false;
					
					//Fill method run event table
					m_MethodRun.iTTElements = (int)m_Method.m_TimeTable.EventsTable.GetLength(0);
					// The table's elements go into a new array of the same length. An empty table
					// leaves bTTNotEmpty false, so no line is ever applied.
					m_MethodRun.aTTSetpoints = new Method.TTSetpoint[m_MethodRun.iTTElements];

					if (m_MethodRun.iTTElements > 0)
					{
						m_MethodRun.bTTNotEmpty = true;
						m_Method.m_TimeTable.EventsTable.CopyTo(m_MethodRun.aTTSetpoints, 0);
					}

					//Method stoptime
					m_MethodRun.dStopTime = m_RunHandling.dStopTime;

					//Method posttime
					m_MethodRun.dPostTime = m_RunHandling.dPostTime;

					m_RunHandling.bInitRun = false;
				}

				m_MethodRun.tsRunTime = DateTime.Now - m_MethodRun.dtStartTime;
				m_MethodRun.dRunTime = m_MethodRun.tsRunTime.TotalMinutes;

				// A new stop request, acted on only when it first appears, pulls the stop time
				// just below the current run time, so the comparison below falls into post-run or
				// end. For example, a stop at 3.2 minutes sets the stop time to 3.199.
				if (!m_MethodRun.bStopRunTrigger && m_RunHandling.bStopRunTrigger == true)
				{
					m_MethodRun.dStopTime = m_MethodRun.dRunTime - 0.001;
				}

				// The trigger is remembered here and the shared one cleared, so one DoStopRun
				// moves the stop time only once.
				m_MethodRun.bStopRunTrigger = m_RunHandling.bStopRunTrigger;
				m_RunHandling.bStopRunTrigger = false;

				//Method run control
				if (m_MethodRun.dRunTime <= m_MethodRun.dStopTime)
				{
					if (m_MethodRun.bTTNotEmpty && !m_MethodRun.bTTEnd)
					{
						// Each line's ETTime counts minutes from run start, so a line at 2.5 is
						// applied on the first tick at or after start + 2:30. One line is applied
						// per tick, so lines with the same time go out on consecutive 250 ms
						// ticks.
						double dETTime = m_MethodRun.aTTSetpoints[m_MethodRun.iNextTTElement].ETTime.dValue;
						m_MethodRun.tsNextTTLine = TimeSpan.FromMinutes(dETTime);
						m_MethodRun.dtNextTTLine = m_MethodRun.dtStartTime + m_MethodRun.tsNextTTLine;

						if (DateTime.Now >= m_MethodRun.dtNextTTLine)
						{
							if (m_MethodRun.aTTSetpoints[m_MethodRun.iNextTTElement].ETAutozero.dValue == (int)g_BooleanState.True)
							{
								Autozero();
							}

							m_ComForm.SetGasFlowRate((float)m_MethodRun.aTTSetpoints[m_MethodRun.iNextTTElement].ETEvaporatorGas.dValue);
							m_ComForm.SetEvaporatorTemperature((int)m_MethodRun.aTTSetpoints[m_MethodRun.iNextTTElement].ETEvaporatorTemperature.dValue);
							m_ComForm.SetPMTGain((float)m_MethodRun.aTTSetpoints[m_MethodRun.iNextTTElement].ETGain.dValue);
							m_ComForm.SetLightSourceIntensity((int)m_MethodRun.aTTSetpoints[m_MethodRun.iNextTTElement].ETLEDIntensity.dValue);
							// Smoothing is converted to the device's integer width, so 0.4 becomes
							// 4.
							m_ComForm.SetSmoothWidth((int)Math.Round(m_MethodRun.aTTSetpoints[m_MethodRun.iNextTTElement].ETSmoothing.dValue / m_cdSmoothWidtCorrectionFactor));

							// During a run the shown setpoints follow the time table; OnGetStatus
							// overwrites them from the method only when no run is active.
							m_Status.m_Setpoints.Smoothing.dValue = (double)m_MethodRun.aTTSetpoints[m_MethodRun.iNextTTElement].ETSmoothing.dValue;
							m_Status.m_Setpoints.Gain.dValue = (double)m_MethodRun.aTTSetpoints[m_MethodRun.iNextTTElement].ETGain.dValue;
							m_Status.m_Setpoints.LED.dValue = (double)m_MethodRun.aTTSetpoints[m_MethodRun.iNextTTElement].ETLEDIntensity.dValue;

							//Optional events
							m_dtAZEndTime = DateTime.Now;
							m_dtAppendEndTime = DateTime.Now;

							// With the end times stamped just above, applying a line also closes
							// any open autozero or append window.
							m_bAutozero = false;
							m_bAppend = false;

							// After the last line, bTTEnd stops all further time-table checks for
							// this run.
							if (++m_MethodRun.iNextTTElement >= m_MethodRun.iTTElements)
							{
								m_MethodRun.bTTEnd = true;
							}
						}
					}

					if (bKeepRunning)
					{
						m_Status.m_States.RunTime.dValue = (double)m_MethodRun.dRunTime;
                    }
				}
				else if (m_MethodRun.dRunTime <= m_MethodRun.dStopTime + m_MethodRun.dPostTime && 0 != m_MethodRun.dPostTime)
				{
					// Post-run happens only when a post time is set. With a stop at 10 and a post
					// time of 2 minutes, at 11 minutes RunTime shows 0 and PostTime shows 2 - (11
					// - 10) = 1.
					m_Status.m_States.RunTime.dValue = 0;
					m_Status.m_States.PostTime.dValue = (double)(m_MethodRun.dPostTime - (m_MethodRun.dRunTime - m_MethodRun.dStopTime));
				}
				else
				{
					// Past stop plus post time the run ends. The stop trigger is set again so
					// OnGetSignals returns the state to pre-run, and bActivateRun is cleared so
					// later ticks return at once.
					m_Status.m_States.RunTime.dValue = 0;
					m_Status.m_States.PostTime.dValue = 0;

					bKeepRunning = false;

					m_RunHandling.bStopRunTrigger = true;
				}

				if (!bKeepRunning)
				{
					m_RunHandling.bActivateRun = false;
				}
			}
		}

		/// <summary>
		/// Polls the device for setpoints, actuals, status bytes and sampling rate, copies them
		/// into m_Status and m_Config, and fires status and state. Status byte 0 decides operating
		/// mode (bit 1), ready (4), error (2), model (16) and the fallback sampling rate (32); byte
		/// 1 names the error. This is also where a pending start trigger becomes a run. The worker
		/// calls it every second, and GetConfig calls it too.
		/// </summary>
		internal void OnGetStatus()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSourceStatus, "DevDrvModuleControlCls::OnGetStatus"))
			{
				rm = new G_RM();
				if (m_bSilentMode)
				{
					m_Status.m_Setpoints.SilentMode.dValue = 1;
					m_Status.m_Setpoints.SilentMode.sValue = rm.res.GetString("res________On");
				}
				else
				{
					m_Status.m_Setpoints.SilentMode.dValue = 0;
					m_Status.m_Setpoints.SilentMode.sValue = rm.res.GetString("res________Off"); 
				}
					
				// With a communication error no device query is made, and only an offline state is
				// fired.
				if (!m_ComForm.m_bCommunicationError)
				{
					int iNebulizerProgrammedTemperature = 0;
					int iEvaporatorProgrammedTemperature = 0;
					float fProgrammedGasFlowRate = 0;

					float fActualNebulizerTemperature = 0;
					float fActualEvaporatorTemperature = 0;
					float fActualGasFlowRate = 0;

					int iSmoothWidth = 0;
					float fPMTGain = 0;
					int iLedIntensity = 0;

					byte byStatusByte0 = 0;
					byte byStatusByte1 = 0;

					bool bRet = true;
					bRet &= m_ComForm.GetNebulizerProgrammedTemperature(ref iNebulizerProgrammedTemperature);
					bRet &= m_ComForm.GetEvaporatorProgrammedTemperature(ref iEvaporatorProgrammedTemperature);
					bRet &= m_ComForm.GetProgrammedFlowRate(ref fProgrammedGasFlowRate);

					bRet &= m_ComForm.GetActualNebulizerTemperature(ref fActualNebulizerTemperature);
					bRet &= m_ComForm.GetActualEvaporatorTemperature(ref fActualEvaporatorTemperature);
					bRet &= m_ComForm.GetActualFlowRate(ref fActualGasFlowRate);

					bRet &= m_ComForm.GetSmoothWidth(ref iSmoothWidth);
					bRet &= m_ComForm.GetPMTGain(ref fPMTGain);
					bRet &= m_ComForm.GetLightSourceIntensity(ref iLedIntensity);

					bRet &= m_ComForm.GetStatus(ref byStatusByte0, ref byStatusByte1);
					int iSamppleRate = 0;
					bRet &= m_ComForm.GetSamplingRate(ref iSamppleRate);

					// Outside a run the shown setpoints follow the method; during a run
					// OnMethodRunning sets them from the time table.
					if ((int)EnumDeviceRunStates.RRun != m_Status.m_States.RunState.dValue)
					{
						m_Status.m_Setpoints.Smoothing.dValue = (double)m_Method.m_MethodParams.Smoothing.dValue;
						m_Status.m_Setpoints.Gain.dValue = (double)m_Method.m_MethodParams.Gain.dValue;
						m_Status.m_Setpoints.LED.dValue = (double)m_Method.m_MethodParams.LEDIntensity.dValue;
					}

					m_Status.m_Setpoints.NebuliserTemperature.dValue = iNebulizerProgrammedTemperature;
					m_Status.m_Setpoints.EvaporatorTemperature.dValue = iEvaporatorProgrammedTemperature;
					m_Status.m_Setpoints.GasFlow.dValue = (double)fProgrammedGasFlowRate;

					m_Status.m_Actuals.NebuliserTemperature.dValue = (double)fActualNebulizerTemperature;
					m_Status.m_Actuals.EvaporatorTemperature.dValue = (double)fActualEvaporatorTemperature;
					m_Status.m_Actuals.GasFlow.dValue = (double)fActualGasFlowRate;
					m_Status.m_Actuals.Smoothing.dValue = (double)(iSmoothWidth * m_cdSmoothWidtCorrectionFactor);
					m_Status.m_Actuals.Gain.dValue = (double)fPMTGain;
					m_Status.m_Actuals.LED.dValue = iLedIntensity;

					FireStatus();

					EnumDeviceRunStates eDeviceRunState;
					EnumDeviceReadyStates eDeviceReadyState;
					EnumDeviceErrorStates eDeviceErrorState;
					EnumDeviceConnectionStates eDeviceConnectionState;
					string sShortText;
					string sLongText;
					double dRunTime;
					double dPostTime;

					eDeviceRunState = (EnumDeviceRunStates)(int)m_Status.m_States.RunState.dValue;
					eDeviceReadyState = (EnumDeviceReadyStates)(int)m_Status.m_States.ReadyState.dValue;
					eDeviceErrorState = (EnumDeviceErrorStates)(int)m_Status.m_States.ErrorState.dValue;
					eDeviceConnectionState = (EnumDeviceConnectionStates)(int)m_Status.m_States.ConnectionState.dValue;
					sShortText = (string)m_Status.m_States.ShortText.sValue;
					sLongText = (string)m_Status.m_States.LongText.sValue;
					dRunTime = (double)m_Status.m_States.RunTime.dValue;
					dPostTime = (double)m_Status.m_States.PostTime.dValue;

					string sStateShortText = "";
					string sStateLongText = "";

					//StateHandling
					if (DEBUG)
					{
						// DEBUG forces ready and no error and leaves the operating mode unchanged.
						eDeviceReadyState = EnumDeviceReadyStates.Ready;
						eDeviceErrorState = EnumDeviceErrorStates.NoError;
					}
					else
					{
						if (1 == (byStatusByte0 & 1))
						{
							m_Control.m_OperationMode.dValue = (int)g_OperationalMode.OPERATIONAL;
						}
						else
						{
							m_Control.m_OperationMode.dValue = (int)g_OperationalMode.STANDBY;
						}

						// The not-ready text depends on the mode just read: standby shows the
						// standby text, and any other mode shows the not-ready text.
						if (4 == (byStatusByte0 & 4))
						{
							eDeviceReadyState = EnumDeviceReadyStates.Ready;
						}
						else
						{
							eDeviceReadyState = EnumDeviceReadyStates.NotReady;

							if ((int)m_Control.m_OperationMode.dValue == (int)g_OperationalMode.STANDBY)
							{
								sStateShortText = rm.res.GetString("res_Standby");
							}
							else
							{
								sStateShortText = rm.res.GetString("res_Not_Ready");
							}
						}

						// The error bit overrides the ready bit, and byte 1 selects the message.
						// Codes 10 to 25 have their own texts, and any other code shows the
						// unknown-error text.
						if (2 == (byStatusByte0 & 2))
						{
							eDeviceErrorState = EnumDeviceErrorStates.Error;
							eDeviceReadyState = EnumDeviceReadyStates.NotReady;

							switch (byStatusByte1)
							{
								case 10:
									sStateShortText = rm.res.GetString("res_Int_Temperature");
									sStateLongText = rm.res.GetString("res_Internal_Temperature_too_cold");
								    break;
								case 11:
									sStateShortText = rm.res.GetString("res_Int_Temperature");
									sStateLongText = rm.res.GetString("res_Internal_Temperature_too_hot");
								    break;
								case 12:
									sStateShortText = rm.res.GetString("res_Int_Vapour_sensor");
									sStateLongText = rm.res.GetString("res_Internal_Vapour_sensor_failure");
								    break;
								case 13:
									sStateShortText = rm.res.GetString("res_Ext_Vapour_sensor");
									sStateLongText = rm.res.GetString("res_External_Vapour_sensor_failure");
								    break;
								case 14:
									sStateShortText = rm.res.GetString("res_Vapour_detected");
									sStateLongText = rm.res.GetString("res_Vapour_detected");
								    break;
								case 15:
									sStateShortText = rm.res.GetString("res_Leak_detected");
									sStateLongText = rm.res.GetString("res_Leak_detected");
								    break;
								case 16:
									sStateShortText = rm.res.GetString("res_Fan_overheat");
									sStateLongText = rm.res.GetString("res_Fan_overheat");
								    break;
								case 17:
									sStateShortText = rm.res.GetString("res_Fan_stopped");
									sStateLongText = rm.res.GetString("res_Fan_stopped");
								    break;
								case 18:
									sStateShortText = rm.res.GetString("res_Neb_heater");
									sStateLongText = rm.res.GetString("res_Nebulizer_heater_failure");
								    break;
								case 19:
									sStateShortText = rm.res.GetString("res_Evap_heater");
									sStateLongText = rm.res.GetString("res_Evaporator_heater_failure");
								    break;
								case 20:
									sStateShortText = rm.res.GetString("res_Light_source");
									sStateLongText = rm.res.GetString("res_Light_source_failure");
								    break;
								case 21:
									sStateShortText = rm.res.GetString("res_Evap_Gas");
									sStateLongText = rm.res.GetString("res_Evaporator_gas_failure");
								    break;
								case 22:
									sStateShortText = rm.res.GetString("res_Neb_Temperature");
									sStateLongText = rm.res.GetString("res_Invalid_nebulizer_reading");
								    break;
								case 23:
									sStateShortText = rm.res.GetString("res_Evap_Temperature");
									sStateLongText = rm.res.GetString("res_Invalid_evaporator_reading");
								    break;
								case 24:
									sStateShortText = rm.res.GetString("res_Peltier_Fan");
									sStateLongText = rm.res.GetString("res_Peltier_Fan_failure");
								    break;
								case 25:
									sStateShortText = rm.res.GetString("res_Peltier_Temperature");
									sStateLongText = rm.res.GetString("res_Peltier_Temperature_failure");
								    break;
								default:
									sStateShortText = rm.res.GetString("res_Unknown_Error");
									sStateLongText = rm.res.GetString("res_Unknown_Error");
								    break;
							}
						}
						else
						{
							eDeviceErrorState = EnumDeviceErrorStates.NoError;
						}
					}
												
					//ModelVersion
					if (16 == (byStatusByte0 & 16))
					{
						// The model is derived from bit 16 even in DEBUG mode, and
						// SWAP_MODEL_VERSION inverts the mapping in both branches.
						m_Config.ModelVersion.dValue = (int)g_ModelVersion.PL_ELSD_2100_ICE;
						m_Config.ModelVersion.sValue = rm.res.GetString("res_ui_config__ModelVersion_sValue__Ice");
						if (SWAP_MODEL_VERSION)
						{
							m_Config.ModelVersion.dValue = (int)g_ModelVersion.PL_ELSD_2100;
							m_Config.ModelVersion.sValue = rm.res.GetString("res_ui_config__ModelVersion_sValue__Standard");
						}
					}
					else
					{
						m_Config.ModelVersion.dValue = (int)g_ModelVersion.PL_ELSD_2100;
						m_Config.ModelVersion.sValue = rm.res.GetString("res_ui_config__ModelVersion_sValue__Standard");
						if (SWAP_MODEL_VERSION)
						{
							m_Config.ModelVersion.dValue = (int)g_ModelVersion.PL_ELSD_2100_ICE;
							m_Config.ModelVersion.sValue = rm.res.GetString("res_ui_config__ModelVersion_sValue__Ice");
						}
					}

					//Samplerate
					int iSrate = iSamppleRate;
					// The device reports 10, 40 or 80, and these map to 100, 25 and 12.5. Any
					// other reply, including 0 after a failed read, falls back on bit 32 of status
					// byte 0: set gives 25, clear gives 100.
					switch (iSrate)
					{
						case 10: m_uiSamplingRate = (int)100; break;
						case 40: m_uiSamplingRate = (int)25; break;
						case 80: m_uiSamplingRate = (double)12.5; break;
						default:
							if (32 == (byStatusByte0 & 32))
								m_uiSamplingRate = (int)25;
							else
								m_uiSamplingRate = (int)100;
						    break;
					}

					//Signalhandling
					if (m_RunHandling.bStartRunTrigger && !m_RunHandling.bStopRunTrigger && (EnumDeviceReadyStates)EnumDeviceReadyStates.Ready == eDeviceReadyState)
					{
						// A start trigger is acted on only when the device is ready and no stop is
						// pending; otherwise it stays armed and is checked again on the next poll.
						m_RunHandling.bSignalsReceivedSync = false;

						m_RunHandling.bStartRunTrigger = false;
						m_RunHandling.bInitRun = true;

						// Autozero runs before the run begins and can block this poll for up to
						// about five seconds.
						if ((int)g_BooleanState.True == m_Method.m_MethodParams.Autozero.dValue)
						{
							Autozero();
							m_bAutozeroDone = true;
						}

						// Drains signal data collected before the start while the stored state is
						// not yet RRun. The timestamps are then reset, so the run's first sample
						// becomes the new origin.
						OnGetSignals();

						m_uiSignalRawDataTimeStamp = 0;
						m_uiLastAddedSignalRawDataTimeStamp = 0;

						m_RunHandling.bActivateRun = true;

						// The run state reaches m_Status through the FireStateChange call below.
						eDeviceRunState = EnumDeviceRunStates.RRun;
					}

					eDeviceConnectionState = EnumDeviceConnectionStates.Online;

					//StateHandling Final
					if (m_ComForm.m_bCommunicationError)
					{
						FireStateChange(EnumDeviceRunStates.RPrerun, EnumDeviceReadyStates.NotReady, EnumDeviceErrorStates.Error, EnumDeviceConnectionStates.Offline, rm.res.GetString("res_Power_fail"), rm.res.GetString("res_No_connection_to_the_module"), 0, 0);
					}
					else
					{
						FireStateChange(eDeviceRunState, eDeviceReadyState, eDeviceErrorState, eDeviceConnectionState, sStateShortText, sStateLongText, dRunTime, dPostTime);
					}
				}
				else
				{
					FireStateChange(EnumDeviceRunStates.RPrerun, EnumDeviceReadyStates.NotReady, EnumDeviceErrorStates.Error, EnumDeviceConnectionStates.Offline, rm.res.GetString("res_Power_fail"), rm.res.GetString("res_No_connection_to_the_module"), 0, 0);
				}
			}
		}

		/// <summary>
		/// Reads all buffered signal samples in batches, joins them into '|'-separated X and Y
		/// strings, and fires them together with the six side channels. It then handles the state
		/// changes at stop time. The worker calls it every second, and OnGetStatus calls it once
		/// when a run starts.
		/// </summary>
		internal void OnGetSignals()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSourceData, "DevDrvModuleControlCls::OnGetSignals"))
			{
				try
				{
					string sDataX = "";
					string sDataY = "";
					bool bFirstValue = true;

					ArrayList arrSignalSample = new ArrayList();
					Sample SignalSample;

					Int32 iRecCnt = 0;
					bool bDataAvailable = false;

					bool bInnerLoopCntrl = true;
					
					bool bDSP = true;
					while (bInnerLoopCntrl)
					{
						iRecCnt = 0;
						bDataAvailable = false;

						Sample[] SignalSamples;
						// At 12.5 samples per second the device is read in DSP batches of up to 80
						// samples; at other rates, in batches of up to 8.
						if ((double)12.5 == m_uiSamplingRate)
						{
							bDSP = true;
							SignalSamples = new Sample[80];
						}
						else
						{
							bDSP = false;
							SignalSamples = new Sample[8];
						}

						//Read buffercontent accordingly
						if (!(bDataAvailable = m_ComForm.GetBufferedData(bDSP, ref SignalSamples, ref iRecCnt)))
						{
							if (!m_ComForm.m_bCommunicationError)
							{
								int iRepeatCntr = 10;
								// RepeatBufferedData is retried while it fails and no
								// communication error is set, with iRepeatCntr counting down from
								// 10. A count of zero flags a communication error; any other exit
								// treats the batch as available.
								while (!(bDataAvailable = m_ComForm.RepeatBufferedData(bDSP, ref SignalSamples, ref iRecCnt)) && !m_ComForm.m_bCommunicationError && 0 < iRepeatCntr)
								{
									iRepeatCntr--;
								}
								if (0 == iRepeatCntr)
									m_ComForm.m_bCommunicationError = true;
								else
									bDataAvailable = true;
							}
						}
						else
						{
							bDataAvailable = true;
						}

						//Workout TR-Data
						if (bDataAvailable)
						{
							for (int i = 0; i < iRecCnt; ++i)
							{
								SignalSample = SignalSamples[i];

								// Sets initial m_uiSignalRawDataTimeStamp

								if (0 == i && 0 == m_uiSignalRawDataTimeStamp && (int)EnumDeviceRunStates.RRun == (int)m_Status.m_States.RunState.dValue)
								{
									// The first sample read while running with a zero relative
									// timestamp sets the origin. For example, an origin uiX of
									// 1000 and a later uiX of 1040 give an X value of 40.
									m_FirstSignalSample.uiX = SignalSample.uiX;
								}

								// Values are joined with '|' across all batches of this call, so
								// three samples give "a|b|c".
								if (!bFirstValue)
								{
									sDataY += "|";
									sDataX += "|";
								}
								
								bFirstValue = false;

								// The raw Y value is scaled by the correction factor, divided by
								// the signal slope, and truncated to int.
								sDataY += ((int)((double)SignalSample.iY * m_cdSignalCorrectionFactor / m_cdSignalSlope)).ToString();
								
								m_uiSignalRawDataTimeStamp = (UInt32)SignalSample.uiX - (UInt32)m_FirstSignalSample.uiX;
								sDataX += m_uiSignalRawDataTimeStamp.ToString();
							}
						}

						// A batch of fewer than 8 samples means the buffer is drained. A batch of
						// 8 or more, in either mode, triggers another read.
						if (8 > iRecCnt || !bDataAvailable)
						{
							bInnerLoopCntrl = false;
						}
					}

					// Get additional data

					bool bRet = true;
					float fActualNebulizerTemperature = 0;
					float fActualEvaporatorTemperature = 0;
					float fActualGasFlowRate = 0;
					int iSmoothWidth = 0;
					float fPMTGain = 0;
					int iLedIntensity = 0;

					bRet &= m_ComForm.GetActualNebulizerTemperature(ref fActualNebulizerTemperature);
					bRet &= m_ComForm.GetActualEvaporatorTemperature(ref fActualEvaporatorTemperature);
					bRet &= m_ComForm.GetActualFlowRate(ref fActualGasFlowRate);
					bRet &= m_ComForm.GetSmoothWidth(ref iSmoothWidth);
					bRet &= m_ComForm.GetPMTGain(ref fPMTGain);
					bRet &= m_ComForm.GetLightSourceIntensity(ref iLedIntensity);
					// A failed side-channel read flags a communication error and returns, so the
					// signal data read in this call is never fired.
					if (!bRet)
					{
						m_ComForm.m_bCommunicationError = true;
						return;
					}

					// Side channels are sent only together with signal data, stamped with the last
					// signal timestamp and divided by their slopes.
					if ("" != sDataY)
					{
						FireRawData((int)(g_AsyncEventDataType.enNEBUTEMP), (int)g_RawDataID.NEBULIZER_TEMPERATURE, m_uiSignalRawDataTimeStamp.ToString(), ((int)((double)fActualNebulizerTemperature / m_cdNebulizerTempSlope)).ToString());
						FireRawData((int)(g_AsyncEventDataType.enEVAPTEMP), (int)g_RawDataID.EVAPORATOR_TEMPERATURE, m_uiSignalRawDataTimeStamp.ToString(), ((int)((double)fActualEvaporatorTemperature / m_cdEvaporatorTempSlope)).ToString());
						FireRawData((int)(g_AsyncEventDataType.enEVAPFLOWRATE), (int)g_RawDataID.EVAPORATOR_GAS_FLOW, m_uiSignalRawDataTimeStamp.ToString(), ((int)((double)fActualGasFlowRate / m_cdGasFlowRateSlope)).ToString());
						FireRawData((int)(g_AsyncEventDataType.enDURATION), (int)g_RawDataID.SMOOTH_WIDTH, m_uiSignalRawDataTimeStamp.ToString(), ((int)((double)iSmoothWidth * m_cdSmoothWidtCorrectionFactor / m_cdSmoothWidthDataPointsSlope)).ToString());
						FireRawData((int)(g_AsyncEventDataType.enGAIN), (int)g_RawDataID.PMT_GAIN, m_uiSignalRawDataTimeStamp.ToString(), ((int)((double)fPMTGain / m_cdPMTGainSlope)).ToString());
						FireRawData((int)(g_AsyncEventDataType.enLIGHT), (int)g_RawDataID.LED_INTENSITY, m_uiSignalRawDataTimeStamp.ToString(), ((int)((double)iLedIntensity / m_cdLedIntensitySlope)).ToString());
					}

					if ("" != sDataY)
					{
						FireRawData((int)(g_AsyncEventDataType.enSIGNAL), (int)g_RawDataID.VOLTAGE, sDataX, sDataY);
					}

					//Stop event
					if (m_MethodRun.dRunTime >= m_MethodRun.dStopTime && (int)EnumDeviceRunStates.RRun == (int)m_Status.m_States.RunState.dValue && 0 != m_MethodRun.dPostTime)
					{
						// When run time reaches stop time and a post time is set, the state moves
						// to post-run and SetMethod resends the method's setpoints over any
						// time-table changes. The RRun check makes this happen once per run.
						m_Status.m_States.RunState.dValue = (int)EnumDeviceRunStates.RPostrun;
						FireStateChange();
						SetMethod();
					}
					// A stop trigger, set at the end of OnMethodRunning or by DoStopRun when no
					// run is active, returns the state to pre-run unless an error is shown. Both
					// triggers are cleared either way.
					if (m_RunHandling.bStopRunTrigger)
					{
						if ((int)EnumDeviceErrorStates.Error != m_Status.m_States.ErrorState.dValue)
						{
							m_Status.m_States.RunState.dValue = (int)EnumDeviceRunStates.RPrerun;
							FireStateChange();
							SetMethod();
						}
						m_RunHandling.bStartRunTrigger = false;
						m_RunHandling.bStopRunTrigger = false;
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}
			}
		}
		/// <summary>
		/// Queues a log entry unless the device has been disconnected.
		/// </summary>
		internal void FireLogging(int iLogType, string sLogText, int iLogCode)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::FireLogging", iLogType, sLogText, iLogCode))
			{
				try
				{
					if (!m_bDisconnected)
					{
						FireAsyncEvent(g_AsyncEventId.ON_LOGGING, iLogType, sLogText, iLogCode, null, null, null, null, null);
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}
			}
		}

		/// <summary>
		/// Queues one raw-data event. Samples are dropped before registration or after a
		/// disconnect, and the call still returns true.
		/// </summary>
		private bool FireRawData(int iRawDataType, int iRawDataID, string sXData, string sYData)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSourceData, "DevDrvModuleControlCls::FireRawData", iRawDataType, iRawDataID, sXData, sYData))
			{
				try
				{
					if (!m_bDisconnected && m_bRegisterRawDataDone)
					{
						FireAsyncEvent(g_AsyncEventId.ON_RAW_DATA, (int)iRawDataType, (int)iRawDataID, sXData, sYData, null, null, null, null);
					}

					return true;
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}

				return false;
			}
		}

		/// <summary>
		/// Registers seven raw-data channels with the host: the detector voltage, always stored,
		/// plus six side channels, each stored only when the method's matching Store value equals
		/// 1. Nothing is registered while the state is RRun or RPostrun. After a registration
		/// m_bRegisterRawDataDone is set, so FireRawData starts passing samples.
		/// </summary>
		private bool FireRegisterRawData()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::FireRegisterRawData"))
			{
				bool bRetVal = true;

				try
				{
					if ((int)EnumDeviceRunStates.RRun != m_Status.m_States.RunState.dValue && (int)EnumDeviceRunStates.RPostrun != m_Status.m_States.RunState.dValue)
					{
						// The argument order must match the casts in FireAsyncEventThreadProc: two
						// ints, two strings, a float, a double and two bools. The last bool is
						// true only for the voltage channel.
						FireAsyncEvent(g_AsyncEventId.ON_REGISTER_RAW_DATA,
							(int)g_MethodParamsStoreDetectorSignal.enMAIN,
							(int)g_RawDataID.VOLTAGE,
							rm.res.GetString("res_Voltage"), 
							rm.res.GetString("res_mV"), 
							(float)m_uiSamplingRate, 
							(double)m_cdSignalSlope, 
							true,
							true);

						bool bStoreData = false;
						if (1 == m_Method.m_MethodParams.StoreNebuliserTemperature.dValue)
						{
							bStoreData = true;
						}
						else
						{
							bStoreData = false;
						}
						FireAsyncEvent(g_AsyncEventId.ON_REGISTER_RAW_DATA, 
							(int)g_AsyncEventDataType.enUDC1, 
							(int)g_RawDataID.NEBULIZER_TEMPERATURE,
							rm.res.GetString("res_NebulizerTemperature"), 
							rm.res.GetString("res_degreesCelsius"),
							(float)100, 
							(double)m_cdNebulizerTempSlope, 
							bStoreData,
							false);

						if (1 == m_Method.m_MethodParams.StoreEvaporatorTemperature.dValue)
						{
							bStoreData = true;
						}
						else
						{
							bStoreData = false;
						}
						FireAsyncEvent(g_AsyncEventId.ON_REGISTER_RAW_DATA, 
							(int)g_AsyncEventDataType.enUDC1, 
							(int)g_RawDataID.EVAPORATOR_TEMPERATURE,
							rm.res.GetString("res_EvaporatorTemperature"), 
							rm.res.GetString("res_degreesCelsius"),
							(float)1, 
							(double)m_cdEvaporatorTempSlope, 
							bStoreData,
							false);

						if (1 == m_Method.m_MethodParams.StoreEvaporatorGas.dValue)
						{
							bStoreData = true;
						}
						else
						{
							bStoreData = false;
						}
						FireAsyncEvent(g_AsyncEventId.ON_REGISTER_RAW_DATA, 
							(int)g_AsyncEventDataType.enPRESSURE, 
							(int)g_RawDataID.EVAPORATOR_GAS_FLOW,
							rm.res.GetString("res_EvaporatorGasFlow"), 
							rm.res.GetString("res_SLM"),
							(float)1, 
							(double)m_cdGasFlowRateSlope, 
							bStoreData,
							false);

						if (1 == m_Method.m_MethodParams.StoreSmoothing.dValue)
						{
							bStoreData = true;
						}
						else
						{
							bStoreData = false;
						}
						FireAsyncEvent(g_AsyncEventId.ON_REGISTER_RAW_DATA, 
							(int)g_AsyncEventDataType.enDURATION, 
							(int)g_RawDataID.SMOOTH_WIDTH,
							rm.res.GetString("res_Smoothing"), 
							rm.res.GetString("res_sec"),
							(float)1, 
							(double)m_cdSmoothWidthDataPointsSlope, 
							bStoreData,
							false);

						if (1 == m_Method.m_MethodParams.StoreGain.dValue)
						{
							bStoreData = true;
						}
						else
						{
							bStoreData = false;
						}
						FireAsyncEvent(g_AsyncEventId.ON_REGISTER_RAW_DATA, 
							(int)g_AsyncEventDataType.enUDC1, 
							(int)g_RawDataID.PMT_GAIN,
							rm.res.GetString("res_PMTGain"), 
							rm.res.GetString("res_Gain"),
							(float)0.55, 
							(double)m_cdPMTGainSlope, 
							bStoreData,
							false);

						if (1 == m_Method.m_MethodParams.StoreLEDIntensity.dValue)
						{
							bStoreData = true;
						}
						else
						{
							bStoreData = false;
						}
						FireAsyncEvent(g_AsyncEventId.ON_REGISTER_RAW_DATA, 
							(int)g_AsyncEventDataType.enUDC1, 
							(int)g_RawDataID.LED_INTENSITY,
							rm.res.GetString("res_LEDIntensity"), 
							rm.res.GetString("res_PerCent"),
							(float)0.55, 
							(double)m_cdLedIntensitySlope, 
							bStoreData,
							false);

						m_bRegisterRawDataDone = true;
					}
				}
				catch (Exception e)
				{
					bRetVal = false;
					objScopeTracer.TraceException(e);
				}

				return bRetVal;
			}
		}

		#endregion

		#region Device functions

		/// <summary>
		/// Adapts the default method to the connected model: it sets the model version and its
		/// default, plus the evaporator temperature range, 10 to 80 for the _ICE model version and
		/// 25 to 120 otherwise.
		/// </summary>
		private void GetDefaultMethod()
		{
			m_DefaultMethod.m_MethodParams.ModelVersion.dValue = m_Config.ModelVersion.dValue;
			m_DefaultMethod.m_MethodParams.ModelVersion.dDefaultValue = m_Config.ModelVersion.dValue;

			if ((int)g_ModelVersion.PL_ELSD_2100_ICE == m_Config.ModelVersion.dValue)
			{
				m_DefaultMethod.m_MethodParams.EvaporatorTemperature.dLowerLimit = 10;
				m_DefaultMethod.m_MethodParams.EvaporatorTemperature.dUpperLimit = 80;
				// The resource key itself is stored in sValue, not the looked-up text.
				m_DefaultMethod.m_MethodParams.ModelVersion.sValue = "res_method__ModelVersion_sValue__Ice";
			}
			else
			{
				m_DefaultMethod.m_MethodParams.EvaporatorTemperature.dLowerLimit = 25;
				m_DefaultMethod.m_MethodParams.EvaporatorTemperature.dUpperLimit = 120;
				m_DefaultMethod.m_MethodParams.ModelVersion.sValue = "res_method__ModelVersion_sValue__Standard";
			}
		}

		/// <summary>
		/// Registers the raw-data channels and, when connected, writes the method's setpoints to
		/// the device. A method made for another model version is refused: a warning is logged, as
		/// a message box unless a sequence is running, and nothing is sent. Silent mode skips
		/// everything.
		/// </summary>
		private void SetMethod()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::SetMethod"))
			{
				if (!m_bSilentMode)
				{
					FireRegisterRawData();
					
					bool bResult = true;
					if (m_Config.ModelVersion.dValue != m_Method.m_MethodParams.ModelVersion.dValue)
					{
						int iLogCode = (int)EnumLogCode.LogMessageBox;
						if (m_bSequenceIsRunning)
							iLogCode = (int)EnumLogCode.LogOnly;

						switch ((g_ModelVersion)(int)m_Method.m_MethodParams.ModelVersion.dValue)
						{
							case g_ModelVersion.PL_ELSD_2100_ICE:
								FireLogging((int)EnumLogType.Warning, rm.res.GetString("res_The_current_method_is_only_compatible_to_Peltetec_385_LC_devices"), iLogCode);
								break;
							case g_ModelVersion.PL_ELSD_2100:
							default:
								FireLogging((int)EnumLogType.Warning, rm.res.GetString("res_The_current_method_is_only_compatible_to_Peltetec_380_LC_devices"), iLogCode);
								break;
						}

						if (m_bConnected)
							FireLogging((int)EnumLogType.Warning, rm.res.GetString("res_The_method_was_not_sent_to_module"), (int)EnumLogCode.LogOnly);
					
						return;
					}

					if (m_bConnected)
					{
						// A disabled temperature is sent as 0 instead of being left at its last
						// value.
						if ((int)g_BooleanState.True == m_Method.m_MethodParams.UseNebuliserTemperature.dValue)
						{
							bResult &= m_ComForm.SetNebulizerTemperature((int)m_Method.m_MethodParams.NebuliserTemperature.dValue);
						}
						else
						{
							bResult &= m_ComForm.SetNebulizerTemperature((int)0);
						}

						if ((int)g_BooleanState.True == m_Method.m_MethodParams.UseEvaporatorTemperature.dValue)
						{
							bResult &= m_ComForm.SetEvaporatorTemperature((int)m_Method.m_MethodParams.EvaporatorTemperature.dValue);
						}
						else
						{
							bResult &= m_ComForm.SetEvaporatorTemperature((int)0);
						}

						bResult &= m_ComForm.SetGasFlowRate((float)m_Method.m_MethodParams.EvaporatorGas.dValue);
						bResult &= m_ComForm.SetLightSourceIntensity((int)m_Method.m_MethodParams.LEDIntensity.dValue);
						bResult &= m_ComForm.SetSmoothWidth((int)Math.Round(m_Method.m_MethodParams.Smoothing.dValue / m_cdSmoothWidtCorrectionFactor));
						bResult &= m_ComForm.SetPMTGain((float)m_Method.m_MethodParams.Gain.dValue);

						// All writes are attempted even after one fails, and a single error entry
						// covers any failures.
						if (!bResult)
						{
							FireLogging((int)EnumLogType.Error, rm.res.GetString("res_Error_on_sending_method_to_device"), (int)EnumLogCode.LogOnly);
						}
					}
				}
			}
		}

		/// <summary>
		/// Any mode other than OPERATIONAL is sent as standby.
		/// </summary>
		private void SetControls()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::SetControls"))
			{
				if ((int)m_Control.m_OperationMode.dValue == (int)g_OperationalMode.OPERATIONAL)
					m_ComForm.SetOperationalMode((int)g_OperationalMode.OPERATIONAL);
				else
					m_ComForm.SetOperationalMode((int)g_OperationalMode.STANDBY);
			}
		}

		private void GetControls()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::GetControls"))
			{
			}
		}

		private bool SetConfig()
		{
			bool bResult = true;

			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::SetConfig"))
			{
				return bResult;
			}
		}

		/// <summary>
		/// Runs a full status poll, then reads the firmware revision, so bytes 2, 1 and 7 give
		/// "2.1.7". A failed read keeps the previous text.
		/// </summary>
		private void GetConfig()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::GetConfig"))
			{
				OnGetStatus();
				byte byMajor = 0, byMinor = 0, byBuild = 0;
				if (m_ComForm.GetFirmwareRevision(ref byMajor, ref byMinor, ref byBuild))
					m_Config.FirmwareRevision.sValue = string.Format("{0}.{1}.{2}", byMajor, byMinor, byBuild);
			}
		}

		private double GetNormalizedMonitorPressureValue()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::GetNormalizedMonitorPressureValue"))
			{
				double dRetVal = 0;
				return dRetVal;
			}
		}

		private double GetNormalizedMonitorPressureLimit()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::GetNormalizedMonitorPressureLimit"))
			{
				double dRetVal = 0;
				return dRetVal;
			}
		}

		/// <summary>
		/// Starts a device autozero, then polls the status every 100 ms, up to 50 times, until the
		/// signal-readback bit in status byte 0 clears. The call blocks for at most about five
		/// seconds, and a timeout is not reported.
		/// </summary>
		private void Autozero()
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::Autozero"))
			{
				byte byStatusByte0 = 0;
				byte byStatusByte1 = 0;

				bool bCtrl = false;
				int iTimeOutCntr = 50;

				m_ComForm.Autozero();
				
				while (!bCtrl && iTimeOutCntr > 0)
				{
					Wait(100);
					iTimeOutCntr--;

					m_ComForm.GetStatus(ref byStatusByte0, ref byStatusByte1);

					if ((int)g_DGT10DeviceStates.enSIGNAL_READBACK != (byStatusByte0 & (int)g_DGT10DeviceStates.enSIGNAL_READBACK))
					{
						bCtrl = true;
					}
				}
			}
		}

		/// <summary>
		/// Opens an autozero window, sets the noise filter to 0, triggers the device autozero,
		/// restores the filter and offset after fixed waits of 250 and 500 ms, then closes the
		/// window.
		/// </summary>
		private void Autozero(int iGain, int iFilter, int iOffset)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::Autozero", iGain, iFilter, iOffset))
			{
				m_dtAZStartTime = DateTime.Now;
				m_dtAZEndTime = m_dtAZStartTime - new TimeSpan(0, 0, 0, 0, 1);
				m_bAutozero = true;

				SetNoiseFilter(0);

				m_bAutozeroDone = false;
				m_bAZStart2 = true;

				Wait(250);

				m_ComForm.Autozero();

				SetNoiseFilter(iFilter);

				Wait(500);
				SetOffset(iOffset);

				m_dtAZEndTime = DateTime.Now;
				m_bAutozero = false;
			}
		}

		/// <summary>
		/// Opens an append window, resets the new sample value, waits one second, and adds the
		/// change between the two append sample values to m_iDeviceOffset.
		/// </summary>
		private void Append(int iGain, int iFilter, int iOffset)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::Autozero", iGain, iFilter, iOffset))
			{
				Wait(250);
				m_bAppend = true;

				m_dtAppendStartTime = DateTime.Now;
				m_dtAppendEndTime = m_dtAppendStartTime - new TimeSpan(0, 0, 0, 0, 1);

				m_bAppendStart = true;
				m_bAppendStart2 = true;

				m_bAppendDone = false;

				SetNoiseFilter(0);
				m_iAppendNewSampleY = 0;

				SetNoiseFilter(iFilter);
				Wait(1000);

				// Each value is divided by 464 before subtracting, and the result is truncated.
				// For example, 4640 and 0 add 10, and 500 and 0 add 1.
				m_iDeviceOffset += (int)(m_iAppendSampleY / 464.0 - m_iAppendNewSampleY / 464.0);

				SetOffset(iOffset);

				m_dtAppendEndTime = DateTime.Now;
				m_bAppend = false;
			}
		}

		/// <summary>
		/// Only records the value; nothing is sent to the device.
		/// </summary>
		private void SetOffset(int iNewOffsetValue)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::Autozero", iNewOffsetValue))
			{
				m_iLastOffsetValue = iNewOffsetValue;
			}
		}

		/// <summary>
		/// Only records the value; nothing is sent to the device.
		/// </summary>
		private void SetNoiseFilter(int iNewNoiseFilterValue)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::SetNoiseFilter", iNewNoiseFilterValue))
			{
				m_iLastNoiseFilterValue = iNewNoiseFilterValue;
			}
		}

		private void Wait(int iMilliSec)
		{
			m_ComForm.Wait(iMilliSec);
		}

		/// <summary>
		/// Polls until the flag becomes true or the timeout passes. Because the flag is passed by
		/// ref, each check reads the caller's variable, not a copy. An interval of 50 with a
		/// timeout of 1000 checks about 20 times.
		/// </summary>
		private void WaitFor(ref bool bWaitFor, int iMilliSecInterval, int iMilliSecTimeout)
		{
			DateTime dtTimeout = DateTime.Now + new TimeSpan(0, 0, 0, 0, iMilliSecTimeout);
			
			while (!bWaitFor && DateTime.Now < dtTimeout)
			{
				m_ComForm.Wait(iMilliSecInterval);
			}
		}

		/// <summary>
		/// The mirror of WaitFor: it polls while the flag stays true, up to the timeout.
		/// </summary>
		private void WaitWhile(ref bool bWaitWhile, int iMilliSecInterval, int iMilliSecTimeout)
		{
			DateTime dtTimeout = DateTime.Now + new TimeSpan(0, 0, 0, 0, iMilliSecTimeout);

			while (bWaitWhile && DateTime.Now < dtTimeout)
			{
				m_ComForm.Wait(iMilliSecInterval);
			}
		}

		#endregion

		/// <summary>
		/// Runs forever in steps of about 250 ms, all under m_Lock. Each step advances the method
		/// run, and every fourth step polls signals and status or, after a communication error,
		/// reconnects. An unexpected exception is traced and ends the thread. A new worker starts
		/// only after DoConnect(false) followed by a connect.
		/// </summary>
		public void WorkerThreadMain()
		{
			// Manually set culture paramteres for current thread
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(System.Windows.Forms.Application.CurrentCulture.LCID);

			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "THREAD_PROC DevDrvModuleControlCls::WorkerThreadMain"))
			{
				try
				{
					int ciCycleTime = 0;

					while (true)
					{
						ciCycleTime += 250;

						lock (m_Lock)
						{
							// The counter moves only in steps of 250, so this test always passes,
							// and OnMethodRunning runs on every step without a communication
							// error.
							if (ciCycleTime % 250 == 0 && !m_ComForm.m_bCommunicationError)
							{
								OnMethodRunning();
							}

							// Counter values 1000, 2000 and so on do the one-second work. 20000 is
							// a multiple of 1000, so wrapping at 20000 keeps the rhythm.
							if (ciCycleTime % 1000 == 0)
							{
								if (!m_ComForm.m_bCommunicationError)
								{
									OnGetSignals();
									OnGetStatus();
								}
								else
								{
									// Reconnects from the worker. DoConnect takes m_Lock again,
									// which the re-entrant lock allows, and with bConnect true it
									// leaves the worker running.
									DoConnect(true);
								}
							}
						}

						if (20000 <= ciCycleTime)
						{
							ciCycleTime = 0;
						}

						// The sleep runs outside the lock, so interface calls can take m_Lock
						// between steps.
						Thread.Sleep(250);
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}
			}
		}

		// Event queue Logic

		private void StartEventQueue()
		{
			// Creates the queue and starts one event thread. The queue must exist before any
			// FireAsyncEvent call.
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::StartEventQueue"))
			{
				m_EventQueue = new Queue<AsyncEventParams>();
				m_EventThread = new Thread(EventQueueThreadProc);
				m_EventThread.TrySetApartmentState(ApartmentState.STA);
				m_EventThread.Start(this);
			}
		}

		private void StopEventQueue()
		{
			// Aborts the event thread, waits up to 10 s for it, and discards all pending events.
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::StopEventQueue"))
			{
				if (m_EventThread != null)
				{
					m_EventThread.Abort();
					m_EventThread.Join(10000);
				}

				lock (m_EventQueue)
				{
					m_EventQueue.Clear();
					m_EventQueue = null;
				}
			}
		}

		/// <summary>
		/// Checks the queue about every millisecond and raises at most one event per pass, in the
		/// order queued. The queue lock is held only to count and to dequeue, so producers are not
		/// blocked while a host handler runs. Exceptions from an event are ignored and the loop
		/// goes on; only a thread abort ends it.
		/// </summary>
		public void EventQueueThreadProc(object objParam)
		{
			// Manually set culture paramteres for current thread
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(System.Windows.Forms.Application.CurrentCulture.LCID);

			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "THREAD_PROC DevDrvModuleControlCls::EventQueueThreadProc"))
			{
				try
				{
					while (true)
					{
						try
						{
							// Read number of entries in queue
							long lCount = 0;
							lock (m_EventQueue)
							{
								lCount = m_EventQueue.Count;
							}
							
							// m_ComForm is read when the event is dequeued. Events go through that
							// instance's g_ModuleControl back to this object's events.
							if (lCount > 0 )
							{
								AsyncEventParams eProcEventParams;
								lock (m_EventQueue)
								{
									// Retrieve next event from front of queue
									eProcEventParams = m_EventQueue.Dequeue();
								}

								// Execute event
								FireAsyncEventThreadProc(eProcEventParams, m_ComForm);
							}
						}
						catch (ThreadAbortException e)
						{
							// A thread abort is rethrown so it escapes the ignore-all catch below
							// and ends the loop.
							throw e;
						}
						catch (Exception)
						{
							// Ignore errors
						}

						// Surrender reminder of current time slice
						Thread.Sleep(1);
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}
			}
		}

		/// <summary>
		/// Packs the id and parameters and enqueues them. It can be called from any thread and
		/// returns at once, without waiting for the handler.
		/// </summary>
		public void FireAsyncEvent(g_AsyncEventId eAsyncEventId, object oParam1, object oParam2, object oParam3, object oParam4, object oParam5, object oParam6, object oParam7, object oParam8)
		{
			// enqueue event
			AsyncEventParams eAsyncEventParams = new AsyncEventParams();
			eAsyncEventParams.eAsyncEventId = eAsyncEventId;
			eAsyncEventParams.oParam1 = oParam1;
			eAsyncEventParams.oParam2 = oParam2;
			eAsyncEventParams.oParam3 = oParam3;
			eAsyncEventParams.oParam4 = oParam4;
			eAsyncEventParams.oParam5 = oParam5;
			eAsyncEventParams.oParam6 = oParam6;
			eAsyncEventParams.oParam7 = oParam7;
			eAsyncEventParams.oParam8 = oParam8;

			lock (m_EventQueue)
			{
				m_EventQueue.Enqueue(eAsyncEventParams);
			}
		}

		/// <summary>
		/// Unpacks one event and raises the matching event with typed arguments. A cast mismatch or
		/// a handler exception is traced, and the event is dropped. An event with no subscriber
		/// throws a NullReferenceException when invoked, which is traced in the same way.
		/// </summary>
		private static void FireAsyncEventThreadProc(Object oAsyncEventParams, ComForm oComForm)
		{
			using (ScopeTracer objScopeTracer = new ScopeTracer(m_objTraceSource, "DevDrvModuleControlCls::FireAsyncEventThreadProc"))
			{
				try
				{
					AsyncEventParams eventParams = (AsyncEventParams)oAsyncEventParams;

					// Only the id and the first six parameters are traced; oParam7 and oParam8 are
					// not.
					objScopeTracer.TraceValue("eventParams.eAsyncEventId", eventParams.eAsyncEventId.ToString());
					objScopeTracer.TraceValue("eventParams.oParam1", eventParams.oParam1);
					objScopeTracer.TraceValue("eventParams.oParam2", eventParams.oParam2);
					objScopeTracer.TraceValue("eventParams.oParam3", eventParams.oParam3);
					objScopeTracer.TraceValue("eventParams.oParam4", eventParams.oParam4);
					objScopeTracer.TraceValue("eventParams.oParam5", eventParams.oParam5);
					objScopeTracer.TraceValue("eventParams.oParam6", eventParams.oParam6);

					// An id without a case label is ignored after tracing.
					switch (eventParams.eAsyncEventId)
					{
						case g_AsyncEventId.ON_REGISTER_RAW_DATA:
							oComForm.g_ModuleControl.OnRegisterRawData((int)eventParams.oParam1, (int)eventParams.oParam2, (string)eventParams.oParam3, (string)eventParams.oParam4, (float)eventParams.oParam5, (double)eventParams.oParam6, (Boolean)eventParams.oParam7, (Boolean)eventParams.oParam8);
							break;
						case g_AsyncEventId.ON_UNREGISTER_RAW_DATA:
							oComForm.g_ModuleControl.OnUnregisterRawData((int)eventParams.oParam1, (int)eventParams.oParam2);
							break;
						case g_AsyncEventId.ON_LOGGING:
							oComForm.g_ModuleControl.OnLogging((int)eventParams.oParam1, (string)eventParams.oParam2, (int)eventParams.oParam3);
							break;
						case g_AsyncEventId.ON_RAW_DATA:
							oComForm.g_ModuleControl.OnRawData((int)eventParams.oParam1, (int)eventParams.oParam2, (string)eventParams.oParam3, (string)eventParams.oParam4);
							break;
						case g_AsyncEventId.ON_STATE_CHANGE:
							oComForm.g_ModuleControl.OnStateChange((int)eventParams.oParam1, (int)eventParams.oParam2, (int)eventParams.oParam3, (int)eventParams.oParam4, (string)eventParams.oParam5, (string)eventParams.oParam6, (double)eventParams.oParam7, (double)eventParams.oParam8);
							break;
						case g_AsyncEventId.ON_STATUS:
							oComForm.g_ModuleControl.OnStatus((string)eventParams.oParam1);
							break;
					}
				}
				catch (Exception e)
				{
					objScopeTracer.TraceException(e);
				}
			}
		}
	}
}
