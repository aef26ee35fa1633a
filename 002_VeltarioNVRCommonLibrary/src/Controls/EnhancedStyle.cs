using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltario.NVR.CommonLibrary.Controls
{
    /// <summary>
    /// Draws the "aqua" pills of EnhancedTrackBar: a bar with round ends along the orientation. The
    /// single layer is one flat fill (track, data and flag bars); the full pill (tracker) adds a light
    /// highlight over the half of the thickness that faces up or left.
    /// </summary>
    public static class EnhancedStyle
    {
        public static void DrawAquaPill(Graphics g, RectangleF drawRect, Color color, Orientation orientation)
        {
            DrawAquaPillSingleLayer(g, drawRect, color, orientation, true);

            RectangleF highlight = drawRect;
            if (orientation == Orientation.Horizontal)
            {
                highlight.Inflate(-drawRect.Height / 4, 0);
                highlight.Height = drawRect.Height / 2;
            }
            else
            {
                highlight.Inflate(0, -drawRect.Width / 4);
                highlight.Width = drawRect.Width / 2;
            }
            using (Brush brush = new SolidBrush(Color.FromArgb(90, Color.White)))
            using (GraphicsPath path = CreatePill(highlight, orientation, true))
            {
                FillPath(g, brush, path);
            }
        }

        public static void DrawAquaPillSingleLayer(Graphics g, RectangleF drawRect, Color color, Orientation orientation, bool roundEnds)
        {
            using (Brush brush = new SolidBrush(color))
            using (GraphicsPath path = CreatePill(drawRect, orientation, roundEnds))
            {
                FillPath(g, brush, path);
            }
        }

        private static void FillPath(Graphics g, Brush brush, GraphicsPath path)
        {
            SmoothingMode mode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillPath(brush, path);
            g.SmoothingMode = mode;
        }

        /// <summary>
        /// Ends are half circles whose diameter is the thickness; a bar shorter than its thickness, or
        /// with roundEnds false, stays a plain rectangle.
        /// </summary>
        private static GraphicsPath CreatePill(RectangleF rect, Orientation orientation, bool roundEnds)
        {
            GraphicsPath path = new GraphicsPath();
            bool horizontal = orientation == Orientation.Horizontal;
            float d = horizontal ? rect.Height : rect.Width;
            float length = horizontal ? rect.Width : rect.Height;
            if (!roundEnds || d <= 0 || length < d)
            {
                path.AddRectangle(rect);
                return path;
            }
            if (horizontal)
            {
                path.AddArc(rect.Left, rect.Top, d, d, 90, 180);
                path.AddArc(rect.Right - d, rect.Top, d, d, 270, 180);
            }
            else
            {
                path.AddArc(rect.Left, rect.Top, d, d, 180, 180);
                path.AddArc(rect.Left, rect.Bottom - d, d, d, 0, 180);
            }
            path.CloseFigure();
            return path;
        }
    }
}
