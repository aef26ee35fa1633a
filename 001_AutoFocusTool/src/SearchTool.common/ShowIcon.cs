using System.Drawing;
using System.Windows.Forms;

namespace SearchTool.common
{
    /// <summary>
    /// Busy overlay shown over the video while an auto focus scan runs: a blank borderless window
    /// of its owner, placed, shown and closed by the caller.
    /// </summary>
    public class ShowIcon : Form
    {
        public ShowIcon(Form owner)
        {
            Owner = owner;
            FormBorderStyle = FormBorderStyle.None;
            Size = new Size(48, 48);
        }
    }
}
