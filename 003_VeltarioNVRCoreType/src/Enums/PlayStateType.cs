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
        Invalid,
        PLAY = Play, Playing = Play,
        PAUSE = Pause, Paused = Pause,
        STOP = Stop,
        None = 5,
        Close = 6,
        Empty = 7,
        End = 8,
        NormalPlay_1 = 9,
        NormalPlay_2 = 10,
        Ready = 11,
        Single = 12,
        Unknown = 13,
        User_Pause = 14
    }
}
