/*
 * Target kinds; SetupConsoleTreeInfor switches between Class and Method.
 */
namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// For LoadMethodManager's loadType
    /// </summary>
    public enum LoadType
    {
        File,
        Class,
        Method,
        Separator
    }
}
