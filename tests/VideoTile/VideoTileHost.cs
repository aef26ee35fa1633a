using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Tests.Environments;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;

namespace Tests.VideoTile
{
    /// <summary>
    /// The client's environment (EnvironmentsHost) with one NVR on this machine, logged in with camera 1: a TCP
    /// listener on 127.0.0.2, which the viewer and downloader stand-ins connect to as the NVR's stream port (an
    /// address of this machine that is not the client's own, so the client fetches its recordings).
    /// </summary>
    public class VideoTileHost : EnvironmentsHost, IDisposable
    {
        public const string SERVER_ID = "nvr-tile";
        public readonly TcpListener Nvr = new TcpListener(IPAddress.Parse("127.0.0.2"), 0);
        public readonly ServerInfor Server;
        public readonly CameraInfor Camera;
        private readonly List<TcpClient> _links = new List<TcpClient>();

        public VideoTileHost()
        {
            Nvr.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            Server = new ServerInfor { ServerId = SERVER_ID, ServerIp = "127.0.0.2", ServerName = "Tile NVR", StreamPort = Port };
            Veltario.NVR.Common.Biz.Environments.AddServer(Server);
            Veltario.NVR.Common.Biz.Environments.AddLoginServer(Server, false);
            Camera = new CameraInfor { CameraId = 1, CameraName = "Lobby" };
            Veltario.NVR.Common.Biz.Environments.AddCamera(SERVER_ID, Camera);
            Veltario.NVR.Common.Biz.Environments.InitialViewControlPool(2, 2, 2);
            // The account may take snapshots and export video, as the login gives an operator.
            var granted = new LinkGroupPermissionInfor();
            foreach (PermissionType permission in new[] { PermissionType.CaptureVideo, PermissionType.EXPORT_VIDEO, PermissionType.SNAPSHOT })
                granted.Permissions.Add(new AccountPermissionInfor { PermissionKey = "GF_PER_" + permission });
            Veltario.NVR.Common.Biz.Environments.LoginAccount.LoadPermissions(granted);
        }

        public int Port
        {
            get { return ((IPEndPoint)Nvr.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Closes the stream connections the NVR holds.
        /// </summary>
        public void DropLinks()
        {
            lock (_links)
            {
                foreach (TcpClient link in _links) link.Close();
                _links.Clear();
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient link = Nvr.AcceptTcpClient();
                    lock (_links) _links.Add(link);
                }
            }
            catch (Exception)
            {
            }
        }

        public new void Dispose()
        {
            Veltario.NVR.Common.Biz.Environments.RemoveLoginServer(SERVER_ID);
            Veltario.NVR.Common.Biz.Environments.RemoveServer(SERVER_ID);
            Nvr.Stop();
            DropLinks();
            base.Dispose();
        }

        /// <summary>
        /// A live tile of the pool, showing camera 1 in high definition once it is started.
        /// </summary>
        public ViewControl LiveTile()
        {
            ViewControl vct = Veltario.NVR.Common.Biz.Environments.VctPool.GetViewControlListForLiveview(1, PlayType.Live)[0];
            vct.IsHighDefinition = true;
            vct.Tag = Camera;
            return vct;
        }

        /// <summary>
        /// A form on the screen holding the control, as the client's windows hold a tile.
        /// </summary>
        public static Form Show(Control control, int width = 640, int height = 480)
        {
            Form form = new Form { Width = width, Height = height, StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(0, 0) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Closes the form, giving the control back first (a pooled tile outlives its windows).
        /// </summary>
        public static void Close(Form form, Control control)
        {
            form.Controls.Remove(control);
            form.Dispose();
        }

        /// <summary>
        /// A new folder inside the environment's, removed with it.
        /// </summary>
        public string TempFolder()
        {
            string folder = Path.Combine(Root, "export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
