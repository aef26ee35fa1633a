/*
 * The example host of Veltario.NVR.Common (README, "./run client"): the shortest client that sets the
 * library going as its main program does. It registers its folder as the installer would, initialises
 * Environments, shows the splash window while the video tiles are made, then the login window (filled in
 * with the saved account, or logging in by itself when Auto Login was ticked), and after a login a
 * split-screen view of the logged-in cameras (the login fetches the domain's views; the
 * view shows the user's first one) with its tool bar, whose snapshot, volume and alarm buttons the host
 * answers. The main window is the client's main console, which acts on the domain's messages.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Example
{
    public static class Program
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
            MainConsoleBase main = CreateMainForm();
            // The whole screen, also where no window manager maximizes it (Xvfb).
            main.Bounds = Screen.PrimaryScreen.WorkingArea;
            main.WindowState = FormWindowState.Maximized;
            splash.Close();

            // Shown before the login, so that its views, whose windows are made now, take the login's events on their own thread.
            main.Show();
            if (OpenLoginWindow(main).ShowDialog(main) != DialogResult.OK) return;
            Application.Run(main);
        }

        /// <summary>
        /// The login window as the saved settings ask (SystemConfig.xml, written by the last login): with
        /// the saved account, logging in by itself, when Auto Login was ticked; else filled in with it.
        /// </summary>
        public static LoginWindowForSMR OpenLoginWindow(Form main)
        {
            string config = FileManager.GetUserConfigFileName("SystemConfig.xml");
            if (Convert.ToBoolean(XmlUtil.GetNode(config, "autoLogin").NodeValue))
                return new LoginWindowForSMR(XmlUtil.GetNode(config, "clientUserName").NodeValue,
                                             Veltario.NVR.CommonLibrary.Utility.CryptographyUtil.UnprotectText(XmlUtil.GetNode(config, "clientUserPwd").NodeValue),
                                             XmlUtil.GetNode(config, "domain").NodeValue, true, main);
            return new LoginWindowForSMR(true);
        }

        /// <summary>
        /// The main window: the live view over its tool bar, set as the environment's main form.
        /// </summary>
        public static MainConsoleBase CreateMainForm()
        {
            MainConsoleBase main = new MainConsoleBase { Text = "Veltario" };
            DivisionView division = new DivisionView(PlayType.Liveview) { Dock = DockStyle.Fill };
            DivisionControl toolBar = new DivisionControl();
            toolBar.AsControl();
            toolBar.Dock = DockStyle.Bottom;
            division.DivisionControl = toolBar;
            // Views shown in window processes of the host: this host starts none.
            division.GetProcessFloatWindowViewCount = () => 0;
            toolBar.DivisionViewLiveview = division;
            toolBar.ClickSnapShot += (sender, e) => division.SnapShot();
            toolBar.ClickVolume += (sender, e) =>
            {
                VolumeControl volume = new VolumeControl { Location = Cursor.Position, Volume = division.CurrentControlVolume };
                volume.VolumeChange += (control, level) => division.TurnVolume(level);
                volume.Show(main);
            };
            // An alarm's camera opens in a window process of its own, with the alarm list.
            toolBar.ClickAlarm += (sender, popups) => CameraLiveUtil.PlayCameraLive(popups[0], main, popups[0].ServerId, popups[0].CameraId, "", "");
            main.Controls.Add(division);
            main.Controls.Add(toolBar);
            Environments.MainForm = main;
            Environments.MainHandle = main.Handle;
            // The downloaders of recordings live on the main window, as CameraLive's and FloatWindow's processes do it.
            ReplayFileManager.SetPoolOwner(main);
            ReplayFileManager.InitializeDownControlPool();
            return main;
        }
    }
}
