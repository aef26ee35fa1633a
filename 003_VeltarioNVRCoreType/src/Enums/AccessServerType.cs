/*
 * Names two server access modes: DIRECTLY (0) and INTERNET (1).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum AccessServerType
    {
        DIRECTLY, 
        INTERNET
    }
}
