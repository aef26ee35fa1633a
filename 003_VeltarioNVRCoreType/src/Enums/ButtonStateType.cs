/*
 * Button drawing states; Normal is 0 and therefore the default.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ButtonStateType
    {
        Normal,
        Hover,
        Down,
        Disabled,
    }
}
