/*
 * Declares a callback type that takes a MessageFrom and hands a Windows Forms DialogResult back to
 * its invoker.
 */
using Veltario.NVR.Common.Forms;

namespace Veltario.NVR.Common.Utility
{
    public delegate System.Windows.Forms.DialogResult DelegateOfDialog(MessageFrom messageForm);
}
