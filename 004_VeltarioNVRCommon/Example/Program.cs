/*
 * The example host of Veltario.NVR.Common (README, "./run client"): the shortest client that sets the
 * library going as its main program does. It registers its folder as the installer would, initialises
 * Environments, shows the splash window while the video tiles are made, then the login window, and
 * after a login a split-screen view of the logged-in cameras with its tool bar.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.OptimusPrime.Base;

namespace Veltario.NVR.Example
{
    internal static class Program
    {
        // The installer's key of the shipped product (Config/SystemConfig.xml: VMS, MonitorCenter).
        private const string REGISTRY_KEY = @"Software\Veltario\VMS-MonitorCenter";

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(REGISTRY_KEY))
            {
                if (key.GetValue("Location") == null)
                {
                    key.SetValue("Location", Application.StartupPath);
                    key.SetValue("ConfigPath", Path.Combine(Application.StartupPath, "User"));
                    key.SetValue("BufferPath", Path.Combine(Application.StartupPath, "Buffer"));
                }
            }
            Environments.InitializeEnvironments();

            SplashWindow splash = new SplashWindow();
            splash.Show();
            splash.UpdateLoadMessage("Loading ...");
            Application.DoEvents();
            Environments.InitialViewControlPool(16, 4, 2);
            BizFormBase main = new BizFormBase { Text = "Veltario", WindowState = FormWindowState.Maximized };
            DivisionView division = new DivisionView(PlayType.Liveview) { Dock = DockStyle.Fill };
            DivisionControl toolBar = new DivisionControl();
            toolBar.AsControl();
            toolBar.Dock = DockStyle.Bottom;
            division.DivisionControl = toolBar;
            // Views shown in window processes of the host: this host starts none.
            division.GetProcessFloatWindowViewCount = () => 0;
            toolBar.DivisionViewLiveview = division;
            main.Controls.Add(division);
            main.Controls.Add(toolBar);
            Environments.MainForm = main;
            Environments.MainHandle = main.Handle;
            splash.Close();

            if (new LoginWindowForSMR(false).ShowDialog() != DialogResult.OK) return;
            main.Shown += (sender, e) => division.SwitchScreen(ViewOfLoggedInCameras());
            Application.Run(main);
        }

        /// <summary>
        /// A view of the logged-in servers' cameras, in the smallest square grid that holds them (up to 4x4).
        /// </summary>
        private static ViewInfor ViewOfLoggedInCameras()
        {
            List<CameraInfor> cameras = new List<CameraInfor>();
            foreach (ServerInfor server in Environments.LoginServers)
                cameras.AddRange(server.Cameras);
            int side = 1;
            while (side * side < cameras.Count && side < 4) side++;
            ViewInfor view = new ViewInfor { ViewId = 1, ViewName = "Cameras", Style = side + "x" + side, DivisionNum = side * side };
            for (int i = 0; i < cameras.Count && i < view.DivisionNum; i++)
                view.ViewCells.Add(new ViewCellInfor { Index = i, ServerId = cameras[i].Owner.ServerId, CameraId = cameras[i].CameraId, OmnicomPort = cameras[i].Owner.OmnicomPort });
            return view;
        }
    }
}
