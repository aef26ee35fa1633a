using System.Windows.Forms;

namespace Veltario.NVR.CommonLibrary.Controls
{
    public class CustomComboBox : ComboBox
    {
    }
}
