using System.Collections.Generic;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CommonLibrary.Utility;
using Xunit;

namespace Tests.CommonLibrary
{
    public class PlayControlTests
    {
        private readonly PlayControl control = new PlayControl();
        private readonly List<string> events = new List<string>();

        private PictureButton Button(string name)
        {
            return Ui.Find<PictureButton>(control, name);
        }

        private void Click(string name)
        {
            Ui.Click(Button(name));
        }

        [Fact]
        public void EachButtonRaisesItsEvent()
        {
            control.Previous += (s, e) => events.Add("previous");
            control.Next += (s, e) => events.Add("next");
            control.Play += (s, e) => events.Add("play");
            control.Pause += (s, e) => events.Add("pause");
            control.BackPlay += (s, e) => events.Add("backplay");
            control.Stop += (s, e) => events.Add("stop");
            control.CueIn += (s, v) => events.Add("cue in " + v);
            control.CueOut += (s, v) => events.Add("cue out " + v);
            control.CueClear += (s, e) => events.Add("cue clear");
            control.LoopChange += (s, on) => events.Add("loop " + on);
            control.Save += (s, e) => events.Add("save");
            control.Snapshot += (s, e) => events.Add("snapshot");
            control.FrameChange += (s, v) => events.Add("frame " + (FrameStatus)v);
            control.Scroll += (s, v) => events.Add("scroll " + v);
            control.StartTime = 1700000000;
            control.EndTime = 1700000600;
            control.ControlStatus = ControlStatus.Reset;
            control.PreStatus = PreNextStatus.Enable;

            Click("ptbPre");
            Click("ptbNext");
            Click("ptbPlay");
            Click("ptbPlay");
            control.TkbValue = 10;
            Click("ptbBackPlay");
            Click("ptbBackPlay");
            Click("ptbCueIn");
            control.TkbValue = 20;
            Click("ptbCueOut");
            Click("ptbLoop");
            Click("ptbLoop");
            Click("ptbSave");
            Click("ptbCapture");
            Click("ptbCue");
            Click("ptbFrame");
            Click("ptbStop");
            Assert.Equal(new[] { "previous", "next", "play", "pause", "backplay", "pause", "cue in 10", "cue out 20",
                "loop True", "loop False", "save", "snapshot", "cue clear", "frame FrameByFrame", "stop" }, events);

            // A press on the timeline moves the playing time.
            EnhancedTrackBar timeline = Ui.Find<EnhancedTrackBar>(control, "tkbBar");
            timeline.OnMouseDownSlider(timeline, new MouseEventArgs(MouseButtons.Left, 1, timeline.Width / 2, 5, 0));
            Assert.Equal("scroll " + control.TkbValue, events[events.Count - 1]);
            Assert.InRange(control.TkbValue, 290, 310);
            Assert.Equal(1700000000.ToUnixDateTime().AddSeconds(control.TkbValue).ToString("yyyy-MM-dd HH:mm:ss"), Ui.Find<Label>(control, "lblTime").Text);
        }

        [Fact]
        public void StatesEnableAndDisableTheButtons()
        {
            string[] all = { "ptbPre", "ptbNext", "ptbPlay", "ptbBackPlay", "ptbStop", "ptbCueIn", "ptbCueOut", "ptbCue", "ptbLoop", "ptbSave", "ptbCapture", "ptbFrame" };
            foreach (string name in new[] { "ptbPre", "ptbPlay", "ptbBackPlay", "ptbStop", "ptbSave" })
                Assert.False(Button(name).Enabled, name);
            control.PreStatus = PreNextStatus.Enable;
            Assert.False(Button("ptbPre").Enabled);

            control.EndTime = 600;
            control.StartTime = 0;
            control.ControlStatus = ControlStatus.Reset;
            foreach (string name in new[] { "ptbPlay", "ptbStop", "ptbCueIn", "ptbCueOut", "ptbCue", "ptbCapture", "ptbFrame" })
                Assert.True(Button(name).Enabled, name);
            Assert.False(Button("ptbBackPlay").Enabled);
            Assert.False(Button("ptbSave").Enabled);
            Assert.Equal(600, control.TkbMaximum);

            control.TkbValue = 30;
            Assert.True(Button("ptbBackPlay").Enabled);
            control.ControlStatus = ControlStatus.Play;
            Assert.Equal("pause", Button("ptbPlay").Tag);
            Assert.False(Button("ptbBackPlay").Enabled);

            Click("ptbCueIn");
            control.TkbValue = 40;
            Click("ptbCueOut");
            Assert.True(Button("ptbSave").Enabled);
            Click("ptbCue");
            Assert.False(Button("ptbSave").Enabled);

            control.ControlStatus = ControlStatus.Stop;
            Assert.Equal(0, control.TkbValue);
            Assert.Equal("play", Button("ptbPlay").Tag);
            control.ControlStatus = ControlStatus.Disable;
            foreach (string name in all)
                Assert.False(Button(name).Enabled, name);
            Assert.False(Ui.Find<EnhancedTrackBar>(control, "tkbBar").Enabled);
        }

        [Fact]
        public void TheSpeedComboSendsTheSpeedStep()
        {
            control.SpeedChange += (s, v) => events.Add("speed " + v);
            ComboBox speed = Ui.Find<ComboBox>(control, "cbbSpeed");
            speed.SelectedIndex = 5;
            speed.SelectedIndex = 1;
            Assert.Equal(new[] { "speed 2", "speed -3" }, events);
            Assert.Equal(-3, control.Speed);
            Assert.Equal("x1/8", Ui.Find<Label>(control, "lblSpeed").Text);

            control.ResetData();
            Assert.Equal(0, control.Speed);
            Assert.Equal("1", speed.Text);
            Assert.Equal(2, events.Count);
        }
    }
}
