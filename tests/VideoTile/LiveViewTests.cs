using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.CoreType.Enums;
using Xunit;

namespace Tests.VideoTile
{
    /// <summary>
    /// A live tile from the pool shows a camera of a logged-in NVR, and takes a snapshot of it through the export
    /// window.
    /// </summary>
    public class LiveViewTests : IClassFixture<VideoTileHost>
    {
        private readonly VideoTileHost _host;

        public LiveViewTests(VideoTileHost host)
        {
            _host = host;
        }

        [Fact]
        public void ATileFromThePoolConnectsToTheCameraAndSnapshotsIt()
        {
            ViewControl vct = _host.LiveTile();
            Form form = VideoTileHost.Show(vct);
            try
            {
                vct.InitializeLiveView();
                Ui.PumpUntil(() => vct.CurrentConnectState == ConnectStateType.Connected && vct.IsConnectStream());
                Assert.True(vct.IsUsed);

                string folder = _host.TempFolder();
                string target = Path.Combine(folder, "C:") + "\\lobby.jpg";
                Directory.CreateDirectory(Path.Combine(folder, "C:"));
                using (DialogDriver driver = new DialogDriver()
                    .On<ExportWindow>(window => ExportTo(window, target))
                    .On<MessageFrom>(message => message.DialogResult = DialogResult.OK))
                {
                    vct.SnapShot();
                    Assert.Equal(new[] { "ExportWindow", "MessageFrom" }, driver.Seen);
                    Assert.Equal(0, driver.Stuck);
                }
                using (Image snapshot = Image.FromFile(Path.Combine(folder, "C:/lobby.jpg")))
                    Assert.Equal(vct.ClientSize, snapshot.Size);

                // A name typed without its extension gets the picture's.
                using (DialogDriver driver = new DialogDriver()
                    .On<ExportWindow>(window => ExportTo(window, Path.Combine(folder, "C:") + "\\hall"))
                    .On<MessageFrom>(message => message.DialogResult = DialogResult.OK))
                {
                    vct.SnapShot();
                    Assert.Equal(new[] { "ExportWindow", "MessageFrom" }, driver.Seen);
                }
                Assert.True(File.Exists(Path.Combine(folder, "C:/hall.jpg")));
            }
            finally
            {
                vct.UninitializeLiveView(false);
                VideoTileHost.Close(form, vct);
            }
            Assert.False(vct.IsUsed);
        }

        [Fact]
        public void ATileWhoseNvrDoesNotAnswerShowsTheFailure()
        {
            ViewControl vct = _host.LiveTile();
            Form form = VideoTileHost.Show(vct);
            try
            {
                vct.InitializeLiveView("127.0.0.2", 1, 1);
                Ui.PumpUntil(() => vct.CurrentConnectState == ConnectStateType.ConnectFali);
                Assert.False(vct.IsConnectStream());
            }
            finally
            {
                vct.UninitializeLiveView(false);
                VideoTileHost.Close(form, vct);
            }
        }

        /// <summary>
        /// Types the file name into the export window and presses OK.
        /// </summary>
        internal static void ExportTo(ExportWindow window, string fileName)
        {
            Ui.Find<TextBox>(window, "txbFileName").Text = fileName;
            Ui.Find<Button>(window, "btnOk").PerformClick();
        }
    }
}
