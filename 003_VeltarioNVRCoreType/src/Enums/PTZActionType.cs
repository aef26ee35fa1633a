/*
 * Pan, tilt, zoom, focus and patrol moves. The four diagonal turns take 11 to 14, after PatrolStop
 * rather than beside the straight turns.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum PTZActionType
    {
        TurnLeft,
        TurnRight,
        TurnUp,
        TurnDown,
        FocusIn,
        FocusOut,
        ZoomIn,
        ZoomOut,
        Revert,
        PatrolRun,
        PatrolStop,
        TurnUpLeft,
        TurnUpRight,
        TurnDownLeft,
        TurnDownRight,
        StartPatrol = PatrolRun,
        StopPatrol = PatrolStop
    }
}
