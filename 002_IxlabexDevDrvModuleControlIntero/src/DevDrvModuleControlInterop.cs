/*
 * Loads a driver module from an assembly file in the application's base directory, creates the
 * module's main class by name, and relays calls and events between that object and a
 * DevDrvModuleControlInteropCls owner. LoadModuleControl must succeed first. It stores the owner,
 * fills both interface fields from one created instance and attaches the seven event handlers.
 * After that, each interop method forwards to IDevDrvGenericModuleControl and returns its result
 * unchanged. Each event the module raises reaches a handler here, which passes it to the owner's
 * matching Fire method and returns the owner's result to the module.
 */
using System;


using Ixlabex.DevDrvIF;
using Ixlabex.DevDrvIF.ModuleControl;


namespace Ixlabex.DevDrvModuleControlInterop
{
	/// <summary>
	/// Apart from the constructor and LoadModuleControl, each member is a one-line pass-through, so
	/// exposing another module call means adding a method here with the interface member's
	/// signature.
	/// </summary>
	internal class DevDrvModuleControlInterop
	{

		//--- Globals ----------------------------------------------------------------
		//
		DevDrvModuleControlInteropCls	m_DevDrvModuleControlInteropCls	= null;

		/// <summary>
		/// Used only to build the load path: a file name relative to the application base
		/// directory.
		/// </summary>
		string	m_sAssemblyFile		= "";
		/// <summary>
		/// Full type name, namespace included, that Assembly.GetType looks up in the loaded
		/// assembly.
		/// </summary>
		string	m_sInterfaceType	= "";

		//Module control
		Type					m_ModuleControlType	= null;
		/// <summary>
		/// The single created instance; both interface fields below refer to this same object, cast
		/// two ways.
		/// </summary>
		Object					m_ModuleControl		= null;

		IDevDrvGenericModuleControl			m_IDevDrvGenericModuleControl		= null;
		IDevDrvGenericModuleControlEvents	m_IDevDrvGenericModuleControlEvents	= null;



		//
		//--- Reflected events from the Module Control -------
		//

		public bool	OnRegisterRawData(
						int		iRawDataType,
						int		iRawDataID,
						string	sDescription,
						string	sUnit,
						float	fPointsPerSec,
						double	dSlope,
						bool	bStore,
						bool	bIntegrateable
					)
		{

			// The owner's handler result goes back to the module that raised the event.
			return(
					m_DevDrvModuleControlInteropCls.FireOnRegisterRawData(
																			iRawDataType,
																			iRawDataID,
																			sDescription,
																			sUnit,
																			fPointsPerSec,
																			dSlope,
																			bStore,
																			bIntegrateable
					)
					);
		}



		public bool	OnUnregisterRawData(
						int		iRawDataType,
						int		iRawDataID
					)
		{
			return(
					m_DevDrvModuleControlInteropCls.FireOnUnregisterRawData(
																			iRawDataType,
																			iRawDataID
																			)
																			);
		}

		public bool	OnRawData(
						int		iRawDataType,
						int		iRawDataID,
						string	sXData,
						string	sYData
					)
		{
			return(
					m_DevDrvModuleControlInteropCls.FireOnRawData(
										iRawDataType,
										iRawDataID,
										sXData,
										sYData
					)
					);
		}

		public void	OnLogging(
						int		iLogType,
						String	sLogText,
						int		iLogCode
					)
		{
			m_DevDrvModuleControlInteropCls.FireOnLogging(
															iLogType,
															sLogText,
															iLogCode
			);
		}
		
		public void OnStatus(
						String sXMLStatus
					)
		{
			m_DevDrvModuleControlInteropCls.FireOnStatus(
															sXMLStatus
			);
		}

		public void	OnStateChange(
						int		iRunState,
						int		iReadyState,
						int		iErrorState,
						int		iConnectionState,
						String	sShortText,
						String	sLongText,
						double	dRunTime,
						double	dPostTime
					)
		{
			m_DevDrvModuleControlInteropCls.FireOnStateChange(
															iRunState,
															iReadyState,
															iErrorState,
															iConnectionState,
															sShortText,
															sLongText,
															dRunTime,
															dPostTime
			);
		}


		public void	OnCommand(
						int		iCommandID,
						ref String	sParam1,
						ref String	sParam2,
						ref String	sParam3,
						ref String	sParam4,
						out int		iReturnCode
					)
		{
			// The ref and out arguments pass through by reference, so values set by the owner's
			// handler reach the module that raised OnCommand.
			m_DevDrvModuleControlInteropCls.FireOnCommand(
														iCommandID,
														ref sParam1,
														ref sParam2,
														ref sParam3,
														ref sParam4,
														out iReturnCode
			);
		}
		//
		//--- Interop functions ------------------------------
		//
		public bool	InitDevice()
		{
			// This and every interop method below throw NullReferenceException unless
			// LoadModuleControl has succeeded, because the interface field is still null.
			return(m_IDevDrvGenericModuleControl.InitDevice());
		}


		public bool	DestroyDevice()
		{
			return(m_IDevDrvGenericModuleControl.DestroyDevice());
		}


		public String	GetXMLSettings(
						int	iDataType
					)
		{
			return(m_IDevDrvGenericModuleControl.GetXMLSettings(iDataType));
		}


		public bool	SetXMLSettings(
						int		iDataType,
						String	sXMLSettings
					)
		{
			return(m_IDevDrvGenericModuleControl.SetXMLSettings(iDataType, sXMLSettings));
		}


		public bool	DoConnect(
						bool	bConnect
					)
		{
			return(m_IDevDrvGenericModuleControl.DoConnect(bConnect));
		}



		public bool	DoPrepareSeqence()
		{
			return(m_IDevDrvGenericModuleControl.DoPrepareSeqence());
		}


		public bool	DoPostSequence()
		{
			return(m_IDevDrvGenericModuleControl.DoPostSequence());
		}


		public bool	DoPrepareRun()
		{
			return(m_IDevDrvGenericModuleControl.DoPrepareRun());
		}


		public bool	DoPostRun()
		{
			return(m_IDevDrvGenericModuleControl.DoPostRun());
		}


		public bool	DoStartRun()
		{
			return(m_IDevDrvGenericModuleControl.DoStartRun());
		}


		public bool	DoStopRun()
		{
			return(m_IDevDrvGenericModuleControl.DoStopRun());
		}



		public bool	DoCommand(
						int	iCommandID,
						ref	String	sParam1,
						ref	String	sParam2,
						ref	String	sParam3,
						ref	String	sParam4,
						out	int		iReturnCode
					)
		{
			// The four strings are in/out: the module may replace them, and those values return to
			// the caller along with iReturnCode.
			return(m_IDevDrvGenericModuleControl.DoCommand(
															iCommandID,
															ref sParam1,
															ref sParam2,
															ref sParam3,
															ref sParam4,
															out iReturnCode
															)
															);
		}


		public double	GetNumberParam(int iParamID)
		{
			return(m_IDevDrvGenericModuleControl.GetNumberParam(iParamID));


		}

		public string	GetStringParam(int iParamID)
		{
			return(m_IDevDrvGenericModuleControl.GetStringParam(iParamID));

		}
		
		
		public string	GetReportString(int iReportType)
		{
			return(m_IDevDrvGenericModuleControl.GetReportString(iReportType));
		}


		public bool SetLogLevel(int iLogLevel)
		{
			return(m_IDevDrvGenericModuleControl.SetLogLevel(iLogLevel));
		}



		//--- Constructor DevDrvModuleControlInterop ---------
		//
		public DevDrvModuleControlInterop()
		{
			// The object cannot serve calls until LoadModuleControl has run.
			m_DevDrvModuleControlInteropCls	= null;

			m_sAssemblyFile		= "";
			m_sInterfaceType	= "";

			m_ModuleControlType	= null;
			m_ModuleControl		= null;

			m_IDevDrvGenericModuleControl		= null;
			m_IDevDrvGenericModuleControlEvents	= null;
		}


		//--- Load module control ----------------------------------------------------
		//
/*		Description:Load external module by loading "sAssemblyFile" and
						instanciating the interface "sInterfaceType".

*/
		public bool LoadModuleControl(
									DevDrvModuleControlInteropCls	clsSender,
									string							sAssemblyFile,
									string							sInterfaceType
									)
		{
			m_DevDrvModuleControlInteropCls	= clsSender;

			m_sAssemblyFile = sAssemblyFile;

			m_sInterfaceType = sInterfaceType;

			//Load the external module control

			//Locate the file
			String sAssemblyPath	= System.AppDomain.CurrentDomain.BaseDirectory;
			// Trim strips surrounding whitespace, so the separator check sees the real last
			// character.
			sAssemblyPath			= sAssemblyPath.Trim();
			// A base directory of C:\App gets a backslash appended, giving C:\App\ plus the file
			// name. C:\App\ is left as is.
			if(!sAssemblyPath.EndsWith(@"\"))
			{
				sAssemblyPath += @"\";
			}
			// If this path does not name a loadable assembly, Assembly.LoadFrom below throws
			// rather than returning false.
			sAssemblyPath += m_sAssemblyFile;

			//Load the assembly
			System.Reflection.Assembly	assembly = System.Reflection.Assembly.LoadFrom(sAssemblyPath);

			//Get the type of the module control interface
			m_ModuleControlType = assembly.GetType(m_sInterfaceType);
			// A type name not found in the assembly gives null and a false result. The owner and
			// file fields set above stay assigned.
			if(m_ModuleControlType == null)
			{
				//Unable to load main class in the driver module
				return(false);
			}

			//Create an instance of the main class in the driver module
			m_ModuleControl = Activator.CreateInstance(m_ModuleControlType);
			if(m_ModuleControl == null)
			{
				return(false);
			}

			//Until we create the generic driver module we need to cast the module control to
			//the two interfaces we want to use
			m_IDevDrvGenericModuleControl		= (IDevDrvGenericModuleControl)m_ModuleControl;
			// Each cast throws InvalidCastException if the created class lacks that interface, so
			// the module class must implement both interfaces.
			m_IDevDrvGenericModuleControlEvents	= (IDevDrvGenericModuleControlEvents)m_ModuleControl;

			//Connect events
			m_IDevDrvGenericModuleControlEvents.OnRegisterRawData	+= new OnRegisterRawDataEventHandler(this.OnRegisterRawData);
			m_IDevDrvGenericModuleControlEvents.OnUnregisterRawData	+= new OnUnregisterRawDataEventHandler(this.OnUnregisterRawData);
			m_IDevDrvGenericModuleControlEvents.OnRawData			+= new OnRawDataEventHandler(this.OnRawData);
			m_IDevDrvGenericModuleControlEvents.OnLogging			+= new OnLoggingEventHandler(this.OnLogging);
			m_IDevDrvGenericModuleControlEvents.OnStatus			+= new OnStatusEventHandler(this.OnStatus);
			m_IDevDrvGenericModuleControlEvents.OnStateChange		+= new OnStateChangeEventHandler(this.OnStateChange);
			m_IDevDrvGenericModuleControlEvents.OnCommand			+= new Ixlabex.DevDrvIF.ModuleControl.OnCommandEventHandler(this.OnCommand);

			// Returns true only after the instance is created, cast to both interfaces and all
			// seven handlers are attached.
			return(true);
		}
	}
}
