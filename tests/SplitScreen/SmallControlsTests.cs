using System.Windows.Forms;
using Veltario.NVR.Common.Controls;
using Xunit;

namespace Tests.SplitScreen
{
    public class SmallControlsTests
    {
        /// <summary>The end time of a range: its arrows wrap round between the range's first and last hour.</summary>
        [Fact]
        public void TimeSpinBoxWrapsRoundAtTheLimitsOfItsRange()
        {
            using (Form form = new Form())
            {
                TimeUpDown end = new TimeUpDown { Name = "tudEnd" };
                form.Controls.Add(end);
                form.Show();
                end.InitializeTimeRange("08:00", "18:30");
                end.SetTimeItem("18:00");
                TextBox hour = Ui.Field<TextBox>(end, "txbHour");
                hour.Focus();
                Application.DoEvents();
                Control up = Ui.Field<Control>(end, "ptbUp"), down = Ui.Field<Control>(end, "ptbDown");

                Ui.Click(up);
                Assert.Equal("08:00", end.GetTimeItem());
                Ui.Click(down);
                Assert.Equal("18:30", end.GetTimeItem());
                Ui.Click(down);
                Assert.Equal("17:30", end.GetTimeItem());
            }
        }
    }
}
