using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests.AutoFocusTool
{
    /// <summary>
    /// The view, the sharpness readout and auto focus, run through the window and the camera and
    /// lens stand-in (libautofocus.so).
    /// </summary>
    public class CameraViewTests
    {
        [Fact]
        public void StartShowShowsLiveFramesAndStopShowClosesTheStream()
        {
            using (var t = new FocusToolDriver())
            {
                t.Open();
                Assert.Equal("Stop Show", t.Text("btnShow"));
                Assert.Equal(640, t.Picture.Image.Width);
                Image first = t.Picture.Image;
                Ui.PumpUntil(() => t.Picture.Image != first);
                Assert.Throws<ArgumentException>(() => first.Width);               // the frame shown before is released
                Assert.True(t.Get<TabControl>("ManueFouces").Enabled);

                t.Click("btnShow");
                Ui.Pump(300);
                t.Type("labCurSharpnessValue3", "");
                Ui.Pump(400);
                Assert.Equal("Start Show", t.Text("btnShow"));
                Assert.Equal("", t.Text("labCurSharpnessValue3"));
                Assert.False(t.Get<TabControl>("ManueFouces").Enabled);
            }
        }

        [Fact]
        public void StartShowChecksTheLoginAndShowsTheLibrarysErrors()
        {
            using (var t = new FocusToolDriver(""))
            {
                t.Click("btnShow");
                t.Type("txbCameraIP", "127.0.1");
                t.Click("btnShow");
                t.Type("txbCameraIP", "127.0.0.1");
                t.Type("tbUserName", "");
                t.Click("btnShow");
                t.Type("tbUserName", "admin");
                t.Type("tbPassword", "wrong");
                t.Click("btnShow");
                t.Type("tbPassword", "admin");
                t.Type("tbCameraPort", "0");
                t.Click("btnShow");

                Assert.Equal(new[]
                {
                    "Please input the right IP、Port、User Name and Password!",
                    "Invalid IP",
                    "Please input the right IP、Port、User Name and Password!",
                    "Get video stream failed, please input the right IP, Port, User Name and Password",
                    "Can not open video stream",
                }, t.Messages);
                Assert.Equal("Start Show", t.Text("btnShow"));
                Assert.True(t.Get<TextBox>("txbCameraIP").Enabled);
                Assert.Null(t.Picture);
            }
        }

        [Fact]
        public void EnterInALoginBoxStartsTheViewOnceTheBoxIsFilled()
        {
            using (var t = new FocusToolDriver())
            {
                t.Type("tbUserName", "");
                t.PressEnter("tbUserName");
                Assert.Equal(new[] { "Input username!" }, t.Messages);
                Assert.Equal("Start Show", t.Text("btnShow"));

                t.Type("tbUserName", "admin");
                t.PressEnter("tbPassword");
                Ui.PumpUntil(() => t.Picture != null);
                Assert.Equal("Stop Show", t.Text("btnShow"));
            }
        }

        [Fact]
        public void ReadoutShowsCurrentOverBestAndRefreshRestartsTheBest()
        {
            using (var t = new FocusToolDriver())
            {
                t.Open();
                t.SelectTab("tbpManualFouces");
                int blurred = t.Reading();
                t.Type("tbManualSteps", "20");
                t.Click("btnReduceStep");
                Ui.PumpUntil(() => t.Current > blurred);
                t.Click("btnReset");
                Ui.PumpUntil(() => t.Current > 0 && t.Current < t.Best);
                int current = t.Current, best = t.Best;
                Assert.Equal((int)((double)current / best * 100) + "%", t.Text("labPercentValue3"));

                t.Click("btnClear");
                Ui.PumpUntil(() => t.Best == t.Current && t.Best < best);
                Ui.PumpUntil(() => t.Text("labPercentValue3") == "100%");
            }
        }

        [Fact]
        public void PickingAZoomSetsItsScanRange()
        {
            using (var t = new FocusToolDriver())
            {
                t.Open();
                t.Get<ComboBox>("cbZoom").SelectedIndex = 3;
                Assert.Equal("1230", t.Text("tbFocusStrokeFrom"));
                Assert.Equal("1270", t.Text("tbFocusStrokeTo"));
                Assert.True(t.Get<GroupBox>("gpbAutoScan").Enabled);
            }
        }

        [Fact]
        public void AutoFocusSharpensThePictureAndStopResetsTheButton()
        {
            using (var t = new FocusToolDriver())
            {
                t.Open();
                t.Get<ComboBox>("cbZoom").SelectedIndex = 1;
                t.Click("btnAutoScan");
                Assert.Equal("Stop Auto Scan", t.Text("btnAutoScan"));
                Assert.False(t.Get<ComboBox>("cbZoom").Enabled);
                Ui.PumpUntil(() => t.Messages.Contains("Finished"), 20000);
                Assert.Equal("Auto Scan", t.Text("btnAutoScan"));
                Assert.True(t.Get<ComboBox>("cbZoom").Enabled);
                Ui.PumpUntil(() => t.Current == t.Best && t.Text("labPercentValue3") == "100%");
                int sharpest = t.Current;

                t.Click("btnAutoScan");
                Ui.Pump(300);
                t.Click("btnAutoScan");
                Ui.PumpUntil(() => t.Text("btnAutoScan") == "Auto Scan");
                Assert.Single(t.Messages);
                Ui.PumpUntil(() => t.Current < sharpest);
            }
        }

        [Fact]
        public void AnAutoFocusThatDoesNotStartResetsTheButtonAndTheZoom()
        {
            using (var t = new FocusToolDriver())
            {
                t.Open();
                Assert.Equal(0, global::AutoFocusTool.AutoFocusTool.StartCameraAutoFocus());   // the library is busy scanning
                t.Click("btnAutoScan");
                global::AutoFocusTool.AutoFocusTool.StopCameraAutoFocus();
                Assert.Equal("ret =-2", t.Messages.Last());
                Assert.Equal("Auto Scan", t.Text("btnAutoScan"));
                Assert.True(t.Get<ComboBox>("cbZoom").Enabled);
                Assert.Null(Ui.Field<Form>(t.Form, "showWait"));
            }
        }

        [Fact]
        public void EnteringTheTabsLoadsTheirPanelsFromTheLibrary()
        {
            using (var t = new FocusToolDriver())
            {
                t.Open();
                t.Get<ComboBox>("cbZoom").SelectedIndex = 2;
                t.Type("txbRange", "");
                t.Type("tbManualSteps", "");
                t.SelectTab("tbpManualFouces");
                Assert.Equal("2X", t.Text("cbzoom2"));
                Assert.True(int.Parse(t.Text("txbRange")) >= 1);
                Assert.True(int.Parse(t.Text("tbManualSteps")) >= 1);

                t.Type("tbFocusStrokeFrom", "");
                t.Type("tbFocusStrokeTo", "");
                t.SelectTab("autoFouces");
                Assert.Equal("2X", t.Text("cbZoom"));
                Assert.Equal("1180", t.Text("tbFocusStrokeFrom"));
                Assert.Equal("1220", t.Text("tbFocusStrokeTo"));
            }
        }
    }
}
