/*
 * Stand-in for CameraManager.dll, the client's camera management module, which the client loads by
 * reflection (Environments.DLL_CAMERA) and which can't be had here. Of it the client uses the form
 * Forms.ImageForm(camera), shown modal over a tile by the tile menu's Camera Image Setting: it shows
 * the camera's name and its picture settings (brightness, contrast, saturation and hue, 0..100, as
 * the viewer's enhance settings), which no camera here applies: OK keeps them for that camera (its
 * server id and camera id) while the process runs, Cancel keeps nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.CoreType.Entity;

namespace Veltario.NVR.Modules.CameraManager.Forms
{
    public class ImageForm : Form
    {
        private static readonly string[] Names = { "Brightness", "Contrast", "Saturation", "Hue" };
        private static readonly Dictionary<string, int[]> Settings = new Dictionary<string, int[]>();

        public ImageForm(CameraInfor camera)
        {
            string key = camera.Owner.ServerId + ":" + camera.CameraId;
            int[] values;
            if (!Settings.TryGetValue(key, out values)) values = new[] { 50, 50, 50, 50 };
            Text = "Camera Image Setting";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(300, 90 + 40 * Names.Length);
            Controls.Add(new Label { Text = camera.CameraName, Location = new Point(10, 10), AutoSize = true });
            var bars = new TrackBar[Names.Length];
            for (int i = 0; i < Names.Length; i++)
            {
                Controls.Add(new Label { Text = Names[i], Location = new Point(10, 45 + 40 * i), AutoSize = true });
                bars[i] = new TrackBar { Name = Names[i], Maximum = 100, TickFrequency = 10, Value = values[i], Location = new Point(90, 40 + 40 * i), Width = 200 };
                Controls.Add(bars[i]);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(130, 50 + 40 * Names.Length) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 50 + 40 * Names.Length) };
            ok.Click += (sender, e) => Settings[key] = System.Array.ConvertAll(bars, bar => bar.Value);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
