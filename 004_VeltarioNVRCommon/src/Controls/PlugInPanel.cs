/*
 * Windows Forms panel that stores a settable reference to another panel.
 */
using System.Windows.Forms;

namespace Veltario.NVR.Common.Controls
{
    internal class PlugInPanel : Panel
    {
        private Panel _body;

        public Panel Body { get { return _body; } set { _body = value; } }
    }
}
