/*
 * Declares the dispatch-only event interface that COM clients such as VB implement to receive the
 * seven module callbacks. Its signatures mirror the handlers in DevDrvModuleControlInterop.
 */
using System;
using System.Runtime.InteropServices;


using Ixlabex.DevDrvIF;
using Ixlabex.DevDrvIF.ModuleControl;

namespace Ixlabex.DevDrvModuleControlInterop
{
	/// <summary>
	/// Events to expose to VB
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IAlveLioEvents
	{
		[DispId(1)] bool OnRegisterRawData(
			int		iRawDataType,
			int		iRawDataID,
			string	sDescription,
			string	sUnit,
			float	fPointsPerSec,
			double	dSlope,
			bool	bStore,
			bool	bIntegrateable
			);

		[DispId(2)] bool	OnUnregisterRawData(
			int		iRawDataType,
			int		iRawDataID
			);

		[DispId(3)] bool	OnRawData(
			int		iRawDataType,
			int		iRawDataID,
			string	sXData,
			string	sYData
			);

		[DispId(4)] void OnLogging(
			int		iLogType,
			String	sLogText,
			int		iLogCode
			);

		[DispId(5)] void OnStatus(
			String sXMLStatus
			);

		[DispId(6)] void OnStateChange(
			int		iRunState,
			int		iReadyState,
			int		iErrorState,
			int		iConnectionState,
			String	sShortText,
			String	sLongText,
			double	dRunTime,
			double	dPostTime
			);

		/// <summary>
		/// Late-bound clients match calls by these dispatch IDs, so renumbering one breaks existing
		/// sinks. ref and out let the client return strings and a code.
		/// </summary>
		[DispId(7)] void OnCommand(
			int		iCommandID,
			ref String	sParam1,
			ref String	sParam2,
			ref String	sParam3,
			ref String	sParam4,
			out int		iReturnCode
			);
	}
}
