namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// Restarts or powers off this machine through Windows's shutdown command.
    /// </summary>
    public static class ShutdownUtil
    {
        public static void Reboot()
        {
            OSUtil.RunCmd("shutdown", "/r /t 0");
        }

        public static void PowerOff()
        {
            OSUtil.RunCmd("shutdown", "/s /t 0");
        }
    }
}
