using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Enums;
using Xunit;

namespace Tests.CommonLibrary
{
    public class EnhancedTrackBarTests
    {
        // Width 200, indents 6 and a 16-pixel tracker: a press at X maps to (X - 14) * range / 172,
        // rounded, and the tracker's row runs from y 7 to 21.
        private readonly EnhancedTrackBar bar = new EnhancedTrackBar { Width = 200, Maximum = 100 };
        private readonly List<string> events = new List<string>();

        public EnhancedTrackBarTests()
        {
            bar.Scroll += (s, e) => events.Add("scroll");
            bar.ValueChanged += (s, v) => events.Add("value " + v);
            bar.AfterSetCuePoint += (s, v) => events.Add("cue " + v);
            bar.CuePointFailure += (s, state) => events.Add("failure " + (SliderCueState)state);
        }

        private void Press(int x)
        {
            Ui.Paint(bar);
            bar.OnMouseDownSlider(bar, new MouseEventArgs(MouseButtons.Left, 1, x, 12, 0));
        }

        private void Drag(int x)
        {
            bar.OnMouseMoveSlider(bar, new MouseEventArgs(MouseButtons.Left, 0, x, 12, 0));
        }

        [Fact]
        public void ClickAndDragSetTheValue()
        {
            Press(100);
            Assert.Equal(50, bar.Value);
            Assert.Equal(new[] { "scroll", "value 50" }, events);
            Drag(150);
            Assert.Equal(50, bar.Value);

            // Grabbing the tracker a little off its centre and dragging keeps it under the pointer.
            Press(103);
            Assert.Equal(50, bar.Value);
            Drag(146);
            Assert.Equal(75, bar.Value);
            Drag(260);
            Assert.Equal(100, bar.Value);
            bar.OnMouseUpSlider(bar, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Drag(100);
            Assert.Equal(100, bar.Value);

            Press(3);
            Assert.Equal(0, bar.Value);
        }

        [Fact]
        public void ArmedPressesSetCuePointsInOrder()
        {
            bar.EnableCueIn();
            Press(50);
            Assert.Equal(21, bar.CueInValue);
            Assert.Equal(0, bar.Value);

            bar.EnableCueOut();
            Press(30);
            Assert.Equal(-1, bar.CueOutValue);
            bar.EnableCueOut();
            Press(143);
            Assert.Equal(75, bar.CueOutValue);
            Assert.Equal(new[] { "cue 21", "failure CueIOutIsIN", "cue 75" }, events);

            bar.ResetCuePoints();
            Assert.Equal(-1, bar.CueInValue);
        }

        [Fact]
        public void ALoopKeepsTheValueInsideTheCueRange()
        {
            bar.SetRange(1000, 1100);
            bar.SetCueINAndCueOut(1020, true);
            bar.SetCueINAndCueOut(1080, false);

            // Unlooped, a press starts a drag and the drag gives values of the range.
            Press(100);
            Assert.Equal(1050, bar.Value);
            Drag(143);
            Assert.Equal(1075, bar.Value);
            bar.OnMouseUpSlider(bar, null);

            bar._isLooped = true;
            Press(20);
            Assert.Equal(1075, bar.Value);
            Press(100);
            Assert.Equal(1050, bar.Value);
            Press(100);
            Drag(180);
            Assert.Equal(1050, bar.Value);
            Drag(120);
            Assert.Equal(1062, bar.Value);
        }

        [Fact]
        public void RecordedSegmentsAreFilledAlongTheTrack()
        {
            // PlayControl's layout: no indents, ticks or labels, so 144 segments of 2 pixels on a
            // 288-pixel track whose line runs from y 5 to 8.
            EnhancedTrackBar timeline = new EnhancedTrackBar
            {
                IndentHeight = 0, IndentWidth = 0, TickStyle = TickStyle.None, TextTickStyle = TickStyle.None,
                TrackerSize = new Size(10, 13), Width = 288, Maximum = 600, BackColor = Color.Black
            };
            timeline.UpdateDataGuage(50, 100);
            timeline.UpdateDataGuage(60, 50);
            Bitmap picture = Ui.Paint(timeline);
            Assert.Equal(timeline.GuageColor.ToArgb(), picture.GetPixel(101, 6).ToArgb());
            Assert.Equal(timeline.GuageColor.ToArgb(), picture.GetPixel(120, 6).ToArgb());
            Assert.Equal(timeline.TrackLineColor.ToArgb(), picture.GetPixel(110, 6).ToArgb());
            Assert.Equal(timeline.TrackLineColor.ToArgb(), picture.GetPixel(200, 6).ToArgb());

            timeline.ResetDataGuage();
            Assert.Equal(timeline.TrackLineColor.ToArgb(), Ui.Paint(timeline).GetPixel(101, 6).ToArgb());

            // A first file of a tenth of the track (28 pixels) is followed by segment 3 at 28 + 2 * 2.
            timeline.FirstFileSegmentCount = 10;
            timeline.UpdateDataGuage(0, 100);
            timeline.UpdateDataGuage(3, 100);
            picture = Ui.Paint(timeline);
            Assert.Equal(timeline.GuageColor.ToArgb(), picture.GetPixel(20, 6).ToArgb());
            Assert.Equal(timeline.GuageColor.ToArgb(), picture.GetPixel(33, 6).ToArgb());
            Assert.Equal(timeline.TrackLineColor.ToArgb(), picture.GetPixel(30, 6).ToArgb());
        }
    }
}
