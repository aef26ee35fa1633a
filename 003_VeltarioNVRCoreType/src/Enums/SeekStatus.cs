/*
 * Results of a seek on a video tile that mean it went on: OK (the frame is shown) and Seek (the
 * data of that time is being fetched and the tile goes there when it comes).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum SeekStatus
    {
        OK = 0,
        Seek = 5
    }
}
