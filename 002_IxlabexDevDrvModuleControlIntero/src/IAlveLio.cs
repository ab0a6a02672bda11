using Ixlabex.DevDrvIF;
using Ixlabex.DevDrvIF.ModuleControl;


namespace Ixlabex.DevDrvModuleControlInterop
{
	//
	//--- IAlveLio Members -------
	//

	/// <summary>
	/// Interface exposed to VB (only main class functions. Does not
	/// include all functions in the Generic Module Control Interface).
	/// </summary>
	public interface IAlveLio
	{

		//--- Method prototypes-----------------------------------------------------------

		//IDevDrvGenericFuncCtrl Members
		bool LoadModuleControl(string sAssamblyFile, string sInterfaceType);

		/// <summary>
		/// Each device call returns the module's own result unchanged; a false return comes from
		/// the driver module, not from this layer.
		/// </summary>
		bool	InitDevice();
		bool	DestroyDevice();
		string	GetXMLSettings(int iDataType);
		bool	SetXMLSettings(int iDataType, string sXMLSettings);
		
		bool	DoConnect(
						bool	bConnect
					);		
		
		bool	DoPrepareSeqence();
		bool	DoPostSequence();
    
		bool	DoPrepareRun();
		bool	DoPostRun();
    
		bool	DoStartRun();
		bool	DoStopRun();

		/// <summary>
		/// The four string parameters are passed by reference, so the module can write replies back
		/// into them alongside the out return code.
		/// </summary>
		bool	DoCommand(
						int	iCommandID,
						ref	string	sParam1,
						ref	string	sParam2,
						ref	string	sParam3,
						ref	string	sParam4,
						out	int		iReturnCode
					);

		double	GetNumberParam(int iParamID);
		string	GetStringParam(int iParamID);
		string	GetReportString(int iReportType);

		/// <summary>
		/// The log level value is passed straight through to the module with no range check here.
		/// </summary>
		bool SetLogLevel(int iLogLevel);
	}
}
