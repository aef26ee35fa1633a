namespace Veltario.NVR.VersionManager
{
    /// <summary>
    /// Brand facts of the installed product: the registry root under HKLM\Software (changed by
    /// Environments for the VideoStation and VideoPlayer products) and whether the brand is hidden.
    /// </summary>
    public static class VersionInfor
    {
        public static string ROOT_NAME = "Veltario";

        public static bool NoBrand;
    }
}
