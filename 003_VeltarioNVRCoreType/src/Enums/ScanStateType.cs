/*
 * Lists the scan stages; default(ScanStateType) is Init, the first declared value.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ScanStateType
    {
        Init,
        Scan,
        Stop,
        Rescan,
        Complete,
    }
}
