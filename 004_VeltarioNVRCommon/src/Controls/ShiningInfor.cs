/*
 * Holds a TabPage, a Color and a Shining flag as plain get/set properties that share no logic or
 * checks.
 */
using System.Drawing;
using System.Windows.Forms;
namespace Veltario.NVR.Common.Controls
{
    public class ShiningInfor
    {
        private TabPage tabPage;

        public TabPage TabPage
        {
            get { return tabPage; }
            set { tabPage = value; }
        }
        private Color color;

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }
        /// <summary>
        /// Shining starts false, so a new instance reports false until a caller sets it.
        /// </summary>
        private bool shining = false;

        public bool Shining
        {
            get { return shining; }
            set { shining = value; }
        }
        public ShiningInfor()
        {
        }
    }
}
