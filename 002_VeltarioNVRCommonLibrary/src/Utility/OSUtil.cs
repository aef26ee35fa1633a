using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// Operating-system helpers: the on-screen keyboard (osk.exe) that the input controls open, the
    /// in-use test of a file, processes (kill by name, run through a command tool, keep on top), the
    /// desktop composition service, and the appliance's unlock call.
    /// </summary>
    public class OSUtil
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

        /// <summary>
        /// Releases the appliance's lock of its NVR service (native lockup.dll); 0 on success.
        /// </summary>
        [DllImport("lockup.dll")]
        public static extern int IftNVRUnLockup();

        [DllImport("user32.dll")]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

        /// <summary>
        /// Starts the on-screen keyboard and returns the handle of its window, or 0 when it can't be started.
        /// </summary>
        public static int OpenKeyboard(string exePath)
        {
            try
            {
                Process process = Process.Start(exePath);
                for (int i = 0; i < 30 && process.MainWindowHandle == IntPtr.Zero; i++)
                {
                    Thread.Sleep(100);
                    process.Refresh();
                }
                return process.MainWindowHandle.ToInt32();
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[OSUtil]", "OpenKeyboard catch {0}", ex);
                return 0;
            }
        }

        /// <summary>
        /// Moves the keyboard window just below the control, or above it when the screen has no room below.
        /// </summary>
        public static void LocationKeyboardOnScreen(int hwnd, Control control)
        {
            if (hwnd == 0)
                return;
            try
            {
                RECT rect;
                GetWindowRect(new IntPtr(hwnd), out rect);
                int width = rect.Right - rect.Left;
                int height = rect.Bottom - rect.Top;
                Rectangle area = Screen.FromControl(control).WorkingArea;
                Point top = control.PointToScreen(Point.Empty);
                int x = Math.Max(area.Left, Math.Min(top.X, area.Right - width));
                int y = top.Y + control.Height;
                if (y + height > area.Bottom)
                    y = top.Y - height;
                MoveWindow(new IntPtr(hwnd), x, y, width, height, true);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[OSUtil]", "LocationKeyboardOnScreen catch {0}", ex);
            }
        }

        /// <summary>
        /// True when another handle holds the file, so it can't be opened for exclusive reading.
        /// </summary>
        public static bool CheckFileIsOpen(string filePath)
        {
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }
    
        /// <summary>
        /// Kills every process of that name (without ".exe").
        /// </summary>
        public static void KillProcess(string processName)
        {
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                try
                {
                    process.Kill();
                    process.WaitForExit(1000);
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[OSUtil]", "KillProcess catch {0}", ex);
                }
            }
        }

        /// <summary>
        /// Starts a command tool with the given argument, hidden.
        /// </summary>
        public static void RunCmd(string cmd, string argument)
        {
            ProcessStartInfo info = new ProcessStartInfo(cmd, argument);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            Process.Start(info);
        }

        /// <summary>
        /// Keeps the main window of the process above all others, once it has one.
        /// </summary>
        public static void SetProcessTopMost(int processId)
        {
            try
            {
                Process process = Process.GetProcessById(processId);
                for (int i = 0; i < 30 && process.MainWindowHandle == IntPtr.Zero; i++)
                {
                    Thread.Sleep(100);
                    process.Refresh();
                }
                SetWindowPos(process.MainWindowHandle, ScreenUtil.HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[OSUtil]", "SetProcessTopMost catch {0}", ex);
            }
        }

        /// <summary>
        /// Stops the desktop composition service (UxSms), whose effects slow the video overlays down.
        /// </summary>
        public static void StopUxSmsService()
        {
            try
            {
                RunCmd("net", "stop uxsms");
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[OSUtil]", "StopUxSmsService catch {0}", ex);
            }
        }

        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
    }
}
