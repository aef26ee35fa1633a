/*
 * Event kinds counted from None at 0: the CAM_ members take 1 to 5, the VI_ members 6 to 13, then
 * GOING_OUT is 14 and TRACKING 15. ET_SIZE_NONE (16) and ET_SIZE_INTRUSION (17) tell the geometry
 * library how to size an analytics object.
 */
using omnicomLib;

namespace Veltario.NVR.CoreType.Enums
{
    public enum EventType
    {
        None,

        CAM_MOTION,
        CAM_SENSOR_INPUT,
        CAM_VIDEO_LOSS,
        CAM_DIGIT_OUTPUT,
        CAM_TEMPRING,

        VI_MOTION,
        VI_TEMPRING,
        VI_INTRUSION,
        VI_MISSING,
        VI_FOREIGN,
        VI_FORBIDED,
        VI_VFENCE,
        VI_COUNTING,
        GOING_OUT,
        TRACKING,
        ET_SIZE_NONE = 16,
        ET_SIZE_INTRUSION = 17
    }
}
