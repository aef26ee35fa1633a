/*
 * Shape kinds, from Rectangle (0, the default) through Overspread (6).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum GraphicsType
    {
        Rectangle,
        InnerRectangle,
        Polygon,
        Circle,
        Square,
        Ellipse,
        Overspread
    }
}
