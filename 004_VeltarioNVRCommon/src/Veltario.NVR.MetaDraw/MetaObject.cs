using System.Drawing;

namespace Veltario.NVR.MetaDraw.Biz
{
    /// <summary>
    /// One rectangle of a MetaContainer. The object itself (its GetHashCode) is its identity.
    /// </summary>
    public class MetaObject
    {
        public PointF Location { get; internal set; }
        public SizeF Size { get; internal set; }
        public SizeF MinSize { get; internal set; }
        public Color BackColor { get; internal set; }
        public Color BorderColor { get; internal set; }
        public bool Transparent { get; internal set; }
        public bool Visible { get; internal set; }

        public RectangleF Bounds
        {
            get { return new RectangleF(Location, Size); }
        }
    }
}
