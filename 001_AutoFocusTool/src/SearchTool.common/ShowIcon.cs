using System.Drawing;
using System.Windows.Forms;

namespace SearchTool.common
{
    /// <summary>
    /// Busy overlay shown over the video while an auto focus scan runs: a borderless window of
    /// its own size with a spinning arc; black is left to the owner's transparency key.
    /// </summary>
    public class ShowIcon : Form
    {
        private readonly Timer timer = new Timer();
        private int angle;

        public ShowIcon(Form owner)
        {
            Owner = owner;
            FormBorderStyle = FormBorderStyle.None;
            Size = new Size(48, 48);
            DoubleBuffered = true;
            timer.Interval = 100;
            timer.Tick += delegate { angle = (angle + 30) % 360; Invalidate(); };
            timer.Start();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.LimeGreen, 5))
                e.Graphics.DrawArc(pen, 6, 6, Width - 12, Height - 12, angle, 270);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
