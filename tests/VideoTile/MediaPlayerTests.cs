using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CoreType.Enums;
using Xunit;

namespace Tests.VideoTile
{
    /// <summary>
    /// MediaPlayer plays 20 minutes of a camera's recording, fetched file by file from the NVR, and its buttons
    /// work: play and pause, reverse, speed, next and previous file, cue in and out, loop, save the clip with
    /// progress, snapshot.
    /// </summary>
    public class MediaPlayerTests : IClassFixture<VideoTileHost>, IDisposable
    {
        private readonly DateTime _start = DateTime.Today.AddDays(-3).AddHours(9).AddMinutes(30);
        private readonly Form _owner = new Form();
        private readonly MediaPlayer _player = new MediaPlayer();
        private readonly ViewControl _vct;
        private readonly VideoTileHost _host;

        public MediaPlayerTests(VideoTileHost host)
        {
            _host = host;
            _owner.Show();
            ReplayFileManager.SetPoolOwner(_owner);
            ReplayFileManager.InitializeDownControlPool();
            _player.InitializePlayFile(VideoTileHost.SERVER_ID, 1, _start.AddMinutes(20), 1200, PlayType.Playback);
            _player.Show();
            _vct = Ui.Field<ViewControl>(_player, "_vct");
            Ui.PumpUntil(() => _vct.CurrentPlayState == PlayStateType.Play && Time > _start);
        }

        public void Dispose()
        {
            _player.Close();
            _player.Dispose();
            _owner.Dispose();
        }

        private DateTime Time
        {
            get
            {
                string time = _vct.GetCurrentTimeForMediaPlayer();
                return _vct.GetFileItemTime(_vct.PlayIndex).Date + TimeSpan.Parse(time);
            }
        }

        private T Find<T>(string name) where T : Control
        {
            return Ui.Find<T>(_player, name);
        }

        private void Click(string button)
        {
            Ui.Click(Find<Control>(button));
            Application.DoEvents();
        }

        /// <summary>The cues of a recording search's segments: a single one, empty or not, and an empty last one.</summary>
        [Fact]
        public void TheCuesOfASingleSegmentAndOfAnEmptyLastOne()
        {
            EnhancedTrackBar bar = Find<EnhancedTrackBar>("tkbPlay");
            _player.VirtualCameraID = 7;
            NvrSystem.Instance(0).SetTimeline(7, new List<TimelineSegment> { new TimelineSegment { Length = 30 } }, null);
            _player.SetFlag(1, false);
            Assert.Equal(new[] { 0, 29 }, new[] { bar.CueInValue, bar.CueOutValue });
            NvrSystem.Instance(0).SetTimeline(7, new List<TimelineSegment> { new TimelineSegment { Length = 0 } }, null);
            _player.SetFlag(1, false);
            NvrSystem.Instance(0).SetTimeline(7, new List<TimelineSegment> { new TimelineSegment { Length = 30 }, new TimelineSegment { Length = 0 } }, null);
            _player.SetFlag(2, false);
            Assert.Equal(new[] { 0, 30 }, new[] { bar.CueInValue, bar.CueOutValue });
        }

        [Fact]
        public void PlayPauseReverseAndSpeed()
        {
            Assert.Equal(3, _vct.PlayList.Count);
            Assert.Equal("pause", Find<PictureButton>("ptbPlay").Tag);

            Click("ptbPlay");
            Assert.Equal("play", Find<PictureButton>("ptbPlay").Tag);
            DateTime paused = Time;
            Ui.Pump(600);
            Assert.Equal(paused, Time);

            Click("ptbPlay");
            Ui.PumpUntil(() => Time > paused);

            Click("ptbAsc");
            Assert.Equal(1, _vct.Speed);
            Assert.Equal("x 2", Find<Label>("lblSpeed").Text);
            Click("ptbDesc");
            Click("ptbDesc");
            Assert.Equal(-1, _vct.Speed);
            Assert.Equal("x 1/2", Find<Label>("lblSpeed").Text);
            Click("ptbAsc");

            Click("ptbBackPlay");
            Assert.True(_vct.IsBackPlay);
            DateTime backward = Time;
            Ui.PumpUntil(() => Time < backward);
        }

        [Fact]
        public void NextAndPreviousFile()
        {
            Click("ptbNext");
            Ui.PumpUntil(() => _vct.CurrentFileName.EndsWith("09_40.video") && Time > _start.AddMinutes(10));
            Assert.Equal(1, _vct.PlayIndex);
            Assert.InRange(Find<EnhancedTrackBar>("tkbPlay").Value, 600, 605);

            Click("ptbPre");
            Ui.PumpUntil(() => _vct.CurrentFileName.EndsWith("09_30.video") && Time < _start.AddMinutes(10));
            Assert.Equal(0, _vct.PlayIndex);
        }
    

        [Fact]
        public void CueInAndOutLoopSaveTheClipAndSnapshot()
        {
            Ui.PumpUntil(() => Time >= _start.AddSeconds(2));
            Click("ptbIn");
            Assert.NotEqual("", _vct.CueIn);
            DateTime cueIn = _start.Date + TimeSpan.Parse(_vct.CueIn);
            Ui.PumpUntil(() => Time >= cueIn.AddSeconds(3));
            Click("ptbOut");
            DateTime cueOut = _start.Date + TimeSpan.Parse(_vct.CueOut);
            Assert.True(cueOut > cueIn);

            Click("ptbEnable");
            Assert.True(_vct.Looped);
            DateTime last = Time;
            bool back = false;
            Ui.PumpUntil(() => { DateTime now = Time; back |= now < last; last = now; return back; });
            Assert.InRange(Time, cueIn, cueOut.AddSeconds(1));

            string folder = _host.TempFolder();
            Directory.CreateDirectory(Path.Combine(folder, "C:"));
            using (DialogDriver driver = new DialogDriver()
                .On<ExportWindow>(window => LiveViewTests.ExportTo(window, Path.Combine(folder, "C:") + "\\lobby.avi"))
                .On<MessageFrom>(message => message.DialogResult = DialogResult.Yes))
            {
                Click("ptbSave");
                Ui.PumpUntil(() => driver.Seen.Count == 4 && !Application.OpenForms.OfType<ProgressForm>().Any());
                Assert.Contains("ProgressForm", driver.Opened);
                Assert.Equal(new[] { "MessageFrom", "ExportWindow", "MessageFrom", "MessageFrom" }, driver.Seen);
                Assert.Equal(0, driver.Stuck);
            }
            string[] clip = File.ReadAllLines(Path.Combine(folder, "C:/lobby.avi"));
            Assert.Equal(string.Format("CLIP {0:yyyy-MM-dd HH:mm:ss} {1:yyyy-MM-dd HH:mm:ss} avi masked", cueIn, cueOut), clip[0]);   // the privacy mask stays
            Assert.Equal("EOF", clip.Last());

            using (DialogDriver driver = new DialogDriver()
                .On<ExportWindow>(window => LiveViewTests.ExportTo(window, Path.Combine(folder, "C:") + "\\lobby.jpg"))
                .On<MessageFrom>(message => message.DialogResult = DialogResult.OK))
            {
                Click("ptbCapture");
                Assert.Equal(new[] { "ExportWindow", "MessageFrom" }, driver.Seen);
            }
            Assert.True(File.Exists(Path.Combine(folder, "C:/lobby.jpg")));
        }
    }
}
