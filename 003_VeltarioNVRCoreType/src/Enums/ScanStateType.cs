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
        STOP = Stop,
        COMPLETE = Complete,
        SCANNING = Scan,
        RESCANNING = Rescan,
        ERROR = 5
    }
}
