/*
 * VI rule kinds as bits, with 256 unused. CAMERA_MOTION is 1 here but 64 in EventSearchType, so
 * values do not carry over between the two by a cast.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum RuleVIType
    {
        CAMERA_MOTION = 1,
        GENERAL_MOTION = 2,
        FOREIGN_OBJECT = 4,
        FORBIDEN_AREA = 8,
        INTRUSION_DETECTION = 16,
        MISSING_OBJECT = 32,
        TAMPERING_DETECTION = 64,
        VIRTUAL_FENCE = 128,
        GOING_OUT = 512,
        TRACKING = 1024
    }
}
