using System;
using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Xunit;

namespace Tests.SplitScreen
{
    [Collection("SplitScreen")]
    public class ImageSettingsTests
    {
        private readonly SplitScreenHost _host;

        public ImageSettingsTests(SplitScreenHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Opens the cell menu's Camera Image Setting (the camera module's form) and answers it: the brightness
        /// set, then the button of that text. Gives the brightness the form showed.
        /// </summary>
        private static int SetBrightness(ViewControl cell, int brightness, string button)
        {
            int shown = -1;
            Ui.Answer<Form>(form =>
            {
                TrackBar bar = Ui.All(form).OfType<TrackBar>().First(b => b.Name == "Brightness");
                shown = bar.Value;
                bar.Value = brightness;
                Ui.All(form).OfType<Button>().First(b => b.Text == button).PerformClick();
            }, "ImageForm");
            Ui.Raise(cell, "OnClick", EventArgs.Empty);
            cell.viewMouseDown(true);
            cell._cms.Close();
            Ui.Field<ToolStripMenuItem>(cell, "tmiImageSettings").PerformClick();
            return shown;
        }

        [Fact]
        public void CameraImageSettingKeepsTheCamerasPictureOnOkOnly()
        {
            ViewControl cell = _host.Division.DvtMain.GetViewControlList().First(v => v.Tag is CameraInfor);
            Ui.PumpUntil(() => cell.CurrentConnectState == ConnectStateType.CONNECT_SUCCESS);
            Assert.Equal(50, SetBrightness(cell, 70, "OK"));
            Assert.Equal(70, SetBrightness(cell, 20, "Cancel"));
            Assert.Equal(70, SetBrightness(cell, 70, "OK"));
        }
    }
}
