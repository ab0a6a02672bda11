namespace GaldaRex.My
{
    /// <summary>My.Computer of this class library.</summary>
    internal sealed class MyComputer : global::Microsoft.VisualBasic.Devices.Computer
    {
    }

    /// <summary>My.Application of this class library.</summary>
    internal sealed class MyApplication : global::Microsoft.VisualBasic.ApplicationServices.ApplicationBase
    {
    }

    /// <summary>My.Settings: the settings of MySettings.Designer.cs.</summary>
    internal static class MySettingsProperty
    {
        internal static MySettings Settings
        {
            get { return MySettings.Default; }
        }
    }
}
