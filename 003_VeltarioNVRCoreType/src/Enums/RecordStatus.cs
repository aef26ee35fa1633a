/*
 * Recording status codes with fixed values. Zero means no error, so the default is
 * EVENT_ID_RECORD_NOERROR, and 5 reports camera video loss.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum RecordStatus
    {
        EVENT_ID_RECORD_NOERROR     = 0,
        EVENT_ID_RECORD_NOPATH      = 1,
        EVENT_ID_RECORD_DISKFULL    = 2,
        EVENT_ID_RECORD_DISKERROR   = 3,
        EVENT_ID_RECORD_RAIDERROR   = 4,
        EVENT_ID_CAMERA_VIDEOLOSS   = 5
    }
}
