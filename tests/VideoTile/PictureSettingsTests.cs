using System;
using System.Reflection;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.CoreType.Enums;
using Xunit;

namespace Tests.VideoTile
{
    /// <summary>
    /// The fisheye settings (FishEyeControl) and the video enhance settings (VideoWindow) reach the viewer of a
    /// live tile.
    /// </summary>
    public class PictureSettingsTests : IClassFixture<VideoTileHost>
    {
        private readonly VideoTileHost _host;

        public PictureSettingsTests(VideoTileHost host)
        {
            _host = host;
        }

        private static object Viewer(ViewControl vct, string field)
        {
            return typeof(AxViewControlLib.AxViewControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vct);
        }

        [Fact]
        public void FisheyeViewAndMountGoToTheViewer()
        {
            ViewControl vct = _host.LiveTile();
            FishEyeControl fisheye = new FishEyeControl(vct);
            fisheye.AsControl();
            Form form = VideoTileHost.Show(fisheye);
            try
            {
                vct.InitializeLiveView();
                Ui.PumpUntil(() => vct.IsConnectStream());
                Assert.Same(fisheye, vct.Parent);

                Ui.Click(Ui.Find<Control>(fisheye, "ptb1Spot"));
                Assert.Equal((ushort)2, Viewer(vct, "_fisheyeMode"));      // 360 degrees
                Assert.Equal((ushort)7, Viewer(vct, "_fisheyeMount"));     // ceiling, the first layout

                Ui.Find<ComboBox>(fisheye, "cbbLayout").SelectedIndex = 2;
                Assert.Equal((ushort)8, Viewer(vct, "_fisheyeMount"));     // wall
                Assert.Equal((ushort)2, Viewer(vct, "_fisheyeMode"));

                Control select = Ui.Find<Control>(fisheye, "ptbSelected");
                Ui.Click(select);
                Ui.Click(select);
                Assert.Equal((ushort)4, Viewer(vct, "_fisheyeMode"));      // angle selection, both ways

                vct.DisableFisyeye();
                Assert.Equal((ushort)0, Viewer(vct, "_fisheyeMode"));      // the original picture
                Assert.False(select.Enabled);
            }
            finally
            {
                vct.UninitializeLiveView(false);
                fisheye.Controls.Remove(vct);
                form.Dispose();
            }
        }

        [Fact]
        public void EnhanceSettingsAreSetAndCancelledOnTheViewer()
        {
            ViewControl vct = _host.LiveTile();
            Form form = VideoTileHost.Show(vct);
            try
            {
                vct.InitializeLiveView();
                Ui.PumpUntil(() => vct.IsConnectStream());

                using (new DialogDriver().On<VideoWindow>(window =>
                {
                    TrackBar bright = Ui.Find<TrackBar>(window, "tkbBright");
                    bright.Value = 80;
                    Ui.Raise(bright, "OnScroll", EventArgs.Empty);
                    Ui.Find<Button>(window, "btnOk").PerformClick();
                }))
                    Assert.Equal(DialogResult.OK, new VideoWindow(vct).ShowDialog(form));
                float brightness = 0;
                Assert.Equal(0, vct.GetEnhanceVideoSetting(ref brightness, 5));
                Assert.Equal(80f, brightness);

                using (new DialogDriver().On<VideoWindow>(window =>
                {
                    TrackBar hue = Ui.Find<TrackBar>(window, "tkbHue");
                    hue.Value = 10;
                    Ui.Raise(hue, "OnScroll", EventArgs.Empty);
                    Ui.Find<Button>(window, "btnCancel").PerformClick();
                }))
                    Assert.Equal(DialogResult.Cancel, new VideoWindow(vct).ShowDialog(form));
                float hueValue = 0;
                vct.GetEnhanceVideoSetting(ref hueValue, 6);
                Assert.Equal(50f, hueValue);
            }
            finally
            {
                vct.UninitializeLiveView(false);
                VideoTileHost.Close(form, vct);
            }
        }
    }
}
