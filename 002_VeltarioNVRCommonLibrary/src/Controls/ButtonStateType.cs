/*
 * Lists four visual states a button can be drawn in, numbered 0 to 3.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;

namespace Veltario.NVR.CommonLibrary.Controls
{
    public enum ButtonStateType
    {
        Normal = 0,
        Hover = 1,
        Down = 2,
        Disabled = 3
    }
}
