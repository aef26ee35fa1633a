using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Xunit;
using Env = Veltario.NVR.Common.Biz.Environments;

namespace Tests.SplitScreen
{
    [Collection("SplitScreen")]
    public class AlarmPopupTests
    {
        private readonly SplitScreenHost _host;

        public AlarmPopupTests(SplitScreenHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Two alarms of a camera reach the tool bar as the NVR sends them; the camera's alarm list, opened
        /// as CameraLive opens it, lists both with their thumbnails (asked of the NVR), plays the latest with its
        /// rule's actions (asked of the NVRs), and plays the earlier one when it is double-clicked.
        /// </summary>
        [Fact]
        public void AlarmListPlaysTheChosenEvent()
        {
            DateTime earlier = DateTime.Today.AddDays(-2).AddHours(10), later = earlier.AddMinutes(20);
            List<PopupInfor> alarms = new[] { earlier, later }.Select(time => new PopupInfor
            {
                ServerId = "NVR0002", CameraId = 1, CameraName = "Gate", OccurTime = time, EventType = 0, SubType = 1, RId = 1
            }).ToList();
            PopupForm1 popup = null;
            try
            {
                foreach (PopupInfor alarm in alarms) _host.ToolBar.LoadData(11060, alarm);
                popup = new PopupForm1(new List<PopupInfor> { alarms[1] });
                popup.Show();
                GroupBox list = Ui.Field<GroupBox>(popup, "alarmList");
                MediaPlayer player = Ui.Field<MediaPlayer>(popup, "mediaPlayer");
                ViewControl vct = Ui.Field<ViewControl>(player, "_vct");
                Ui.PumpUntil(() => list.Controls.Count == 2 && vct.CurrentPlayState == PlayStateType.Play && PlaysAround(vct, later), 30000);
                Assert.Equal(later, Ui.Field<DateTime>(player, "_eventOcTome"));
                DataGridView detail = Ui.Field<DataGridView>(popup, "dgvDetail");
                Assert.Equal(3, detail.Rows.Count);
                Assert.Equal("Gate motion", detail.Rows[0].Cells[0].Value);

                Assert.All(list.Controls.OfType<OutlineControl>(), c => Assert.NotNull(Ui.Field<PictureBox>(c, "ptbOutline").Image));
                OutlineControl first = list.Controls.OfType<OutlineControl>().First();
                Ui.Raise(first, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(earlier, Ui.Field<DateTime>(player, "_eventOcTome"));
                Ui.PumpUntil(() => vct.CurrentPlayState == PlayStateType.Play && PlaysAround(vct, earlier), 30000);
            }
            finally
            {
                if (popup != null) popup.Close();
                _host.ToolBar.ClearPopupList();
                Env.CameraAlarmList.Clear();
            }
        }

        private static bool PlaysAround(ViewControl vct, DateTime time)
        {
            TimeSpan played = TimeSpan.Parse(vct.GetCurrentTimeForMediaPlayer());
            return played > time.TimeOfDay && played < time.TimeOfDay.Add(TimeSpan.FromMinutes(5));
        }
    }
}
