/*
 * Player states; Init is 0, so a new value starts as Init.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum PlayStateType
    {
        Init,
        Play,
        Pause,
        Stop,
        Invalid
    }
}
