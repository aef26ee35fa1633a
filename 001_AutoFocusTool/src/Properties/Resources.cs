using System.Drawing;

namespace AutoFocusTool.Properties
{
    /// <summary>
    /// Images of the manual focus bar: the tick scale and the three focus-point markers, blank
    /// placeholders of the sizes the form shows them at.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap 刻度线 { get { return new Bitmap(436, 16); } }
        internal static Bitmap current_focus_point { get { return new Bitmap(17, 37); } }
        internal static Bitmap preset_point { get { return new Bitmap(17, 37); } }
        internal static Bitmap old_focus_point { get { return new Bitmap(17, 37); } }
        internal static Bitmap old_focus_point_1 { get { return new Bitmap(17, 37); } }
    }
}
