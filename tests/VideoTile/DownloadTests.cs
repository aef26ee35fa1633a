using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Xunit;

namespace Tests.VideoTile
{
    /// <summary>
    /// A recorded clip is fetched from the NVR by a downloader of ReplayFileManager's pool (DownControl), which
    /// reports progress, data ready and done; an NVR that doesn't answer fails the download; a clip save waiting
    /// for a download is cancelled from its progress window.
    /// </summary>
    public class DownloadTests : IClassFixture<VideoTileHost>, IDisposable
    {
        private readonly Form _owner = new Form();
        private readonly DateTime _slot = DateTime.Today.AddDays(-1).AddHours(9).AddMinutes(30);
        private readonly VideoTileHost _host;

        public DownloadTests(VideoTileHost host)
        {
            _host = host;
            _owner.Show();
            ReplayFileManager.SetPoolOwner(_owner);
            ReplayFileManager.InitializeDownControlPool();
        }

        public void Dispose()
        {
            _owner.Dispose();
        }

        private static string Item(string serverId, DateTime slot)
        {
            return FileManager.GenerateReplayFileItem(serverId, 1, slot.Year, slot.Month, slot.Day, slot.Hour, slot.Minute);
        }

        [Fact]
        public void AClipIsFetchedOnceAndReportedToTheCallbacks()
        {
            string item = Item(VideoTileHost.SERVER_ID, _slot);
            var progress = new List<int>();
            string ready = null, done = null, fileName;
            Stopwatch fetch = Stopwatch.StartNew();
            DownloadStateType state = ReplayFileManager.GetReplayFileStatus(ReplayType.Playback, item, out fileName, 3, 0,
                (view, down, position, time) => progress.Add(position), (view, down, file) => done = file,
                (view, down, file) => false, (view, down, file) => ready = file, false, null, 0);

            Assert.Equal(DownloadStateType.Downloading, state);
            Ui.PumpUntil(() => done != null);
            fetch.Stop();
            Assert.Equal(fileName, ready);
            Assert.Equal(fileName, done);
            Assert.Equal(100, progress.Last());
            string[] clip = File.ReadAllLines(fileName + ".video");
            Assert.StartsWith("VIDEO server=127.0.0.2:", clip[0]);
            Assert.Equal(_slot.ToString("yyyy-MM-dd HH:mm:ss"), clip[1]);
            Assert.Equal(_slot.AddMinutes(10).ToString("yyyy-MM-dd HH:mm:ss"), clip[clip.Length - 2]);
            Assert.Equal("EOF", clip.Last());

            string again;
            bool fetchedAgain = false;
            Assert.Equal(DownloadStateType.Downloaded, ReplayFileManager.GetReplayFileStatus(item, out again, false, 0));
            Assert.Equal(DownloadStateType.Cached, ReplayFileManager.GetReplayFileStatusForVideoClip(item, out again, false, 0));
            Assert.Equal(DownloadStateType.Downloaded, ReplayFileManager.GetReplayFileStatus(ReplayType.Playback, item, out again, 3, 0,
                null, (view, down, file) => fetchedAgain = true, null, null, false, null, 0));
            Ui.Pump(2 * (int)fetch.ElapsedMilliseconds);    // twice the time the first fetch took
            Assert.False(fetchedAgain);
        }

        [Fact]
        public void AnNvrThatDoesNotAnswerFailsTheDownload()
        {
            var closed = new TcpListener(IPAddress.Parse("127.0.0.2"), 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            ServerInfor off = new ServerInfor { ServerId = "nvr-off", ServerIp = "127.0.0.2", ServerName = "Off", StreamPort = port };
            Veltario.NVR.Common.Biz.Environments.AddServer(off);
            Veltario.NVR.Common.Biz.Environments.AddLoginServer(off, false);

            string item = Item("nvr-off", _slot), failed = null, fileName;
            ReplayFileManager.GetReplayFileStatus(ReplayType.Playback, item, out fileName, 3, 0, null, null,
                (view, down, file) => { failed = file; return false; }, null, false, null, 0);

            Ui.PumpUntil(() => failed != null);
            Assert.Equal(fileName, failed);
            Assert.Equal(DownloadStateType.NotDownload, ReplayFileManager.GetReplayFileStatus(item, out fileName, false, 0));
            Assert.False(File.Exists(fileName + ".video"));
            Veltario.NVR.Common.Biz.Environments.RemoveLoginServer(off);
            Veltario.NVR.Common.Biz.Environments.RemoveServer(off.ServerId);
        }

        [Fact]
        public void AClipSaveWaitingForItsDownloadIsCancelledWithYes()
        {
            DateTime slot = _slot.AddDays(-1);
            string item = Item(VideoTileHost.SERVER_ID, slot);
            string partial = ReplayFileManager.GenerateReplayFileName(item, 0) + ".video";
            Directory.CreateDirectory(Path.GetDirectoryName(partial));
            File.WriteAllText(partial, "VIDEO\n");     // the download has begun and not ended
            VideoClipUtil clip = new VideoClipUtil { FileList = new List<string> { item } };
            clip.RegisterCallBack(file => { }, file => false);
            bool completed = false, ended = false;
            clip.SaveVideoClipCompleted += (sender, e) => completed = ended = true;
            clip.SaveVideoClipFailure += (sender, e) => ended = true;
            string target = Path.Combine(_host.TempFolder(), "clip.avi");
            clip.StartSaveVideoClip(VideoTileHost.SERVER_ID, 1, Veltario.NVR.Common.Biz.Environments.DownloadPath, target,
                "09:30:10", "09:30:40", false, slot.Date, false, 0);

            bool yesShown = false;
            try
            {
                using (new DialogDriver().On<MessageFrom>(box =>
                {
                    CustomButton yes = Ui.Find<CustomButton>(box, "btnYes");
                    yesShown = yes.Visible;
                    if (yesShown) Ui.Click(yes); else box.DialogResult = DialogResult.Cancel;
                }))
                {
                    Ui.Click(Ui.Find<CustomButton>(clip.ProForm, "btnCanel"));
                }
                Assert.True(yesShown);
            }
            finally
            {
                if (!yesShown) clip.IsCancel = true;     // a save left waiting would hang the tests' end
                Ui.PumpUntil(() => ended);   // the save saw the cancel and stopped waiting
            }
            Assert.False(Application.OpenForms.OfType<ProgressForm>().Any());
            Assert.False(completed);
            Assert.False(File.Exists(target));
        }
    }
}
