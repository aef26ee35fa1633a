/*
 * Event kinds to search for, each a separate bit so that several can be combined: GENERAL_MOTION |
 * CAMERA_MOTION is 1 + 64 = 65. Without the Flags attribute, ToString prints such a combination as
 * the number.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum EventSearchType
    {
        GENERAL_MOTION          = 1,
        TAMPERING_DETECTION     = 2,
        INTRUSION_DETECTION     = 4,
        MISSING_OBJECT          = 8,
        FOREIGN_OBJECT          = 16,
        FORBIDEN_AREA           = 32,
        CAMERA_MOTION           = 64,
        CAMERA_TAMPERING        = 128,
        CAMERA_VIDEO_LOSS       = 256,
        CAMERA_DI               = 512,
        CAMERA_DO               = 1024,
        VIRTUAL_FENCE           = 2048,
        COUNTING                = 4096,
        GOING_OUT               = 8192,
        TRACKING                = 16384, 
        Motion = GENERAL_MOTION,
        Tampering = TAMPERING_DETECTION,
        Trespassing = INTRUSION_DETECTION,
        MissingObject = MISSING_OBJECT,
        ForeignObject = FOREIGN_OBJECT,
        ForbidenArea = FORBIDEN_AREA,
        CameraMotion = CAMERA_MOTION,
        CameraTampering = CAMERA_TAMPERING,
        VideoLoss = CAMERA_VIDEO_LOSS,
        DIEvent = CAMERA_DI,
        DOEvent = CAMERA_DO,
        VirtualFence = VIRTUAL_FENCE,
        Counting = COUNTING,
        TailgatingDetection = GOING_OUT,
        TailgatingCountingDetection = TRACKING
    }
}
