/*
 * Video-analytics event kinds, the value a search condition hands to the analytics engine. The
 * numbering follows the alarm popup's analytics codes 0 to 10, then the camera events. Several
 * names stand for one kind and share its value (GeneralMod, Motion and GeneralMotion, ...).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum VISearchType
    {
        CameraMotion = 0,
        GeneralMotion = 1, GeneralMod = GeneralMotion, Motion = GeneralMotion,
        ForeignObject = 2, ForeignObj = ForeignObject,
        InhabitedArea = 3, ForbiddenArea = InhabitedArea,
        IntrusionDetection = 4, Intrusion = IntrusionDetection,
        MissingObject = 5, MissingObj = MissingObject, ObjRemoved = MissingObject,
        TamperingDetection = 6, Tamping = TamperingDetection,
        VirtualFence = 7,
        LineCounting = 8, Counting = LineCounting,
        WrongDirection = 9, GoingOutDetection = WrongDirection, DirectionDetect = WrongDirection,
        Tailgating = 10, TailgatingDetection = Tailgating,
        VDLoss = 11, CameraVideoLost = VDLoss,
        SensorInput = 12,
        ClockAlarm = 13,
        CameraInput = 14,
        CameraOut = 15,
        CameraBlind = 16,
        Congregation = 17,
        Dispersion = 18,
        ArbitraryDispersion = 19
    }
}
