using System.Windows.Forms.Design;

namespace Veltario.NVR.CommonLibrary.Controls
{
    /// <summary>
    /// Design-time designer of EnhancedTrackBar (named by its Designer attribute).
    /// </summary>
    public class EnhancedTrackBarDesigner : ControlDesigner
    {
    }
}
