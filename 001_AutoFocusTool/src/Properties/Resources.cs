using System.Drawing;

namespace AutoFocusTool.Properties
{
    /// <summary>
    /// Images of the manual focus bar: the tick scale and the three focus-point markers, plain
    /// placeholders drawn at the sizes the form shows them.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap 刻度线 { get { return Scale(); } }
        internal static Bitmap current_focus_point { get { return Marker(Color.Lime, false); } }
        internal static Bitmap preset_point { get { return Marker(Color.Olive, false); } }
        internal static Bitmap old_focus_point { get { return Marker(Color.Red, true); } }
        internal static Bitmap old_focus_point_1 { get { return Marker(Color.Red, true); } }

        private static Bitmap Scale()
        {
            Bitmap bmp = new Bitmap(436, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawLine(Pens.Black, 0, 15, 435, 15);
                for (int x = 0; x < 436; x += 10)
                    g.DrawLine(Pens.Black, x, x % 50 == 0 ? 4 : 10, x, 15);
            }
            return bmp;
        }

        /// <summary>A 17x37 stem with a triangle head: at the top when the marker sits below the bar.</summary>
        private static Bitmap Marker(Color color, bool pointsUp)
        {
            Bitmap bmp = new Bitmap(17, 37);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, 7, 0, 3, 37);
                Point[] head = pointsUp
                    ? new[] { new Point(8, 0), new Point(0, 12), new Point(16, 12) }
                    : new[] { new Point(0, 25), new Point(16, 25), new Point(8, 36) };
                g.FillPolygon(brush, head);
            }
            return bmp;
        }
    }
}
