using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// Screen helpers: font sizes that keep their look on a screen of another DPI, the display
    /// resolution as "WIDTHxHEIGHT" (read, list, change), and bringing a window to the front.
    /// </summary>
    public class ScreenUtil
    {
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

        private const int ENUM_CURRENT_SETTINGS = -1;
        private const int DM_PELSWIDTH = 0x80000;
        private const int DM_PELSHEIGHT = 0x100000;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public int dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int ChangeDisplaySettings(ref DEVMODE devMode, int flags);

        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool altTab);

        /// <summary>
        /// The size that shows like <paramref name="size"/> does at 96 DPI on this screen.
        /// </summary>
        public static float CalcDPIFont(float size)
        {
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return size * 96f / g.DpiX;
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[ScreenUtil]", "CalcDPIFont catch {0}", ex);
                return size;
            }
        }

        public static string GetCurrentResolution()
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            return string.Format("{0}x{1}", bounds.Width, bounds.Height);
        }

        /// <summary>
        /// Every resolution the display supports, each once.
        /// </summary>
        public static List<string> GetAllResolution()
        {
            List<string> list = new List<string>();
            DEVMODE mode = NewDevMode();
            for (int i = 0; EnumDisplaySettings(null, i, ref mode); i++)
            {
                string resolution = string.Format("{0}x{1}", mode.dmPelsWidth, mode.dmPelsHeight);
                if (!list.Contains(resolution))
                    list.Add(resolution);
            }
            return list;
        }

        /// <summary>
        /// Changes the display to the "WIDTHxHEIGHT" resolution; true when the display took it.
        /// </summary>
        public static bool SetResolution(string resolution)
        {
            string[] size = resolution.Split('x');
            DEVMODE mode = NewDevMode();
            if (!EnumDisplaySettings(null, ENUM_CURRENT_SETTINGS, ref mode))
                return false;
            mode.dmPelsWidth = Convert.ToInt32(size[0]);
            mode.dmPelsHeight = Convert.ToInt32(size[1]);
            mode.dmFields = DM_PELSWIDTH | DM_PELSHEIGHT;
            return ChangeDisplaySettings(ref mode, 0) == 0;
        }

        private static DEVMODE NewDevMode()
        {
            DEVMODE mode = new DEVMODE();
            mode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            return mode;
        }
    }
}
