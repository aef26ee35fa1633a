/*
 * The small menu window that MediaPlayer opens on a right click of its frame button: it picks how
 * many frames one frame-by-frame step moves (MediaPlayer.FrameStep) and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Veltario.NVR.Common.Controls
{
    public partial class FrameStepControl : Form
    {
        private static readonly int[] Steps = { 1, 5, 10, 15, 30 };
        private readonly MediaPlayer _mediaPlayer;

        public FrameStepControl(MediaPlayer mediaPlayer)
        {
            _mediaPlayer = mediaPlayer;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Deactivate += (sender, e) => Close();
            ClientSize = new Size(48, Steps.Length * 24);
            for (int i = 0; i < Steps.Length; i++)
            {
                var button = new Button { Text = "x" + Steps[i], Tag = Steps[i], Bounds = new Rectangle(0, i * 24, 48, 24) };
                if (Steps[i] == mediaPlayer.FrameStep) button.Font = new Font(button.Font, FontStyle.Bold);
                button.Click += Step_Click;
                Controls.Add(button);
            }
        }

        private void Step_Click(object sender, EventArgs e)
        {
            _mediaPlayer.FrameStep = (int)((Control)sender).Tag;
            Close();
        }
    }
}
