/*
 * Contract for a device driver's settings UI: settings pass in and out as XML strings, are
 * validated and may show help, and integer-coded commands carry four in/out string parameters and
 * an integer result; the events interface raises commands in the same shape.
 */
namespace Ixlabex.DevDrvIF
{
    public delegate void OnCommandEventHandler(int iCommandID,
                                               ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4,
                                               out int iRetVal);


    public interface IDevDrvGenericUIEvents
    {
        event OnCommandEventHandler OnCommand;
    }


    public interface IDevDrvGenericUI
    {
        bool SetXMLSettings(string sXMLSettings);
        bool GetXMLSettings(out string sXMLSettings);
        bool ValidateSettings();
        bool ShowHelp();

        bool ExecuteCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode);
    }
}
