/*
 * The floating PTZ panel shown over the focused video tile. The members here are those the tile
 * uses: the tile it belongs to, showing and hiding, and placing it in one of the nine cells
 * (0..8, left to right, top to bottom) of the tile.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Controls
{
    public partial class FloatPTZ : Form
    {
        private int _area = -1;

        public ViewControl Vct { get; set; }

        /// <summary>
        /// The cell of the tile the panel is in, -1 before it is placed.
        /// </summary>
        public int Area
        {
            get { return _area; }
        }

        public void SetVisible(bool visible)
        {
            Visible = visible;
        }

        /// <summary>
        /// Places the panel in the given cell of its tile; -1 keeps the cell and follows the tile.
        /// </summary>
        public void Relocation(int area)
        {
            if (area >= 0) _area = area;
            if (Vct == null || _area < 0) return;
            Size cell = new Size(Vct.Width / 3, Vct.Height / 3);
            Point origin = Vct.PointToScreen(Point.Empty);
            Location = new Point(origin.X + _area % 3 * cell.Width + (cell.Width - Width) / 2,
                                 origin.Y + _area / 3 * cell.Height + (cell.Height - Height) / 2);
        }
    }
}
