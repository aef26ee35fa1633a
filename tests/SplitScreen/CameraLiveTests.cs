using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Veltario.NVR.Common.Utility;
using Xunit;
using Env = Veltario.NVR.Common.Biz.Environments;

namespace Tests.SplitScreen
{
    [Collection("SplitScreen")]
    public class CameraLiveTests
    {
        private readonly SplitScreenHost _host;

        public CameraLiveTests(SplitScreenHost host)
        {
            _host = host;
        }

        /// <summary>
        /// The client starts FloatingWindow.exe on one camera; its CameraLive window reports to the main
        /// console (this test, on the client's omnicom port) and keeps showing the camera.
        /// </summary>
        [Fact]
        public void CameraLiveRunsAsItsOwnProcess()
        {
            TcpListener console = new TcpListener(IPAddress.Loopback, Env.OmnicomPort);
            console.Start();
            Process window = null;
            try
            {
                window = Process.GetProcessById(CameraLiveUtil.PlayCameraLive(null, _host.Main, "NVR0001", 1, "", ""));
                Task<TcpClient> accepted = console.AcceptTcpClientAsync();
                Ui.PumpUntil(() => accepted.IsCompleted, 30000);
                byte[] message = new byte[512];
                int read = accepted.Result.GetStream().Read(message, 0, message.Length);
                Assert.Equal("ProcessId=" + window.Id, Encoding.ASCII.GetString(message, 0, read).Trim('\0'));
                Assert.DoesNotContain("PASSWORD", System.IO.File.ReadAllText("/proc/" + window.Id + "/cmdline")); // which every local process can read
                Ui.Pump(3000);
                Assert.False(window.HasExited);
            }
            finally
            {
                console.Stop();
                if (window != null && !window.HasExited) window.Kill();
            }
        }
    }
}
