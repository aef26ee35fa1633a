/*
 * The small menu that DivisionControl opens on a right click of its spot (automatic page turning)
 * button: it picks how many seconds each page stays (DivisionControl.DwellingTime, which restarts the
 * turning at that pace) and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.I18N;

namespace Veltario.NVR.Common.Controls
{
    public class SpotControl : Form
    {
        private static readonly int[] DwellingTimes = { 5, 10, 15, 30, 60 };
        private readonly DivisionControl _divisionControl;

        public SpotControl(DivisionControl divisionControl)
        {
            _divisionControl = divisionControl;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Deactivate += (sender, e) => Close();
            ClientSize = new Size(72, DwellingTimes.Length * 24);
            for (int i = 0; i < DwellingTimes.Length; i++)
            {
                var button = new Button { Text = DwellingTimes[i] + " " + Adapter.GetValue("GF_UNITS_SECOND"), Tag = DwellingTimes[i], Bounds = new Rectangle(0, i * 24, 72, 24) };
                if (DwellingTimes[i] == divisionControl.DwellingTime) button.Font = new Font(button.Font, FontStyle.Bold);
                button.Click += new EventHandler(DwellingTime_Click);
                Controls.Add(button);
            }
        }

        private void DwellingTime_Click(object sender, EventArgs e)
        {
            _divisionControl.DwellingTime = (int)((Control)sender).Tag;
            Close();
        }
    }
}
