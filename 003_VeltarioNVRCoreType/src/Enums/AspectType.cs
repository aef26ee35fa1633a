/*
 * Directions plus Unknow, which is 4, so the default is Up.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum AspectType
    {
        Up,
        Down,
        Left,
        Right,
        Unknow,
        None = 5
    }
}
