/*
 * Tells how an on-screen item is selected; its default value is Draged.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum SelectionType
    {
        Draged,
        UnDrag,
        Focused,
    }
}
