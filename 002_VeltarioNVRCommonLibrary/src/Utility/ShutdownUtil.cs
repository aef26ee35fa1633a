using System;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// Restarts or powers off this machine through the system's shutdown command.
    /// </summary>
    public static class ShutdownUtil
    {
        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        public static void Reboot()
        {
            OSUtil.RunCmd("shutdown", IsWindows ? "/r /t 0" : "-r now");
        }

        public static void PowerOff()
        {
            OSUtil.RunCmd("shutdown", IsWindows ? "/s /t 0" : "-h now");
        }
    }
}
