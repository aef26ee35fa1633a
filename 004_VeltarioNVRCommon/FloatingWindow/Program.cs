/*
 * FloatingWindow.exe: the window process that CameraLiveUtil.PlayCameraLive starts from the client's
 * folder to show one camera (Type=CameraLive USERNAME=... SERVER=... CAMERAID=..., and the password in
 * the environment variable PASSWORD). It loads the client's environment and runs the real CameraLive
 * with those arguments and PASSWORD=<the password>.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;

namespace Veltario.NVR.FloatingWindow
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            if (Array.IndexOf(args, "Type=CameraLive") < 0) return;
            Application.EnableVisualStyles();
            Environments.InitializeEnvironments();
            Application.Run(new CameraLive(args.Concat(new[] { "PASSWORD=" + Environment.GetEnvironmentVariable("PASSWORD") }).ToArray()));
        }
    }
}
