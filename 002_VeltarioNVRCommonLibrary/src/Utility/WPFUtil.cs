/*
 * Converts points and colours between System.Drawing and WPF types, and turns a GDI+ Bitmap into a
 * WPF ImageSource. The point conversions are extension methods, while the colour conversions are
 * plain static overloads.
 */
using System;
using WPoint = System.Windows.Point;
using WColor = System.Windows.Media.Color;
using Point = System.Drawing.Point;
using System.Drawing;
using System.Windows.Interop;
using System.Windows;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public static class WPFUtil
    {
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        #region 坐標對象轉換
        public static WPoint Transform(this Point winFormPoint)
        {
            WPoint result = new WPoint(winFormPoint.X, winFormPoint.Y);
            return result;
        }

        public static Point Transform(this WPoint wpfPoint)
        {
            // Only a negative Y is clamped to 0, and both coordinates are truncated toward zero:
            // (3.7, -2.5) becomes (3, 0).
            if (wpfPoint.Y < 0)
            {
                wpfPoint.Y = 0;
            }
            Point result = new Point((int)wpfPoint.X, (int)wpfPoint.Y);
            return result;
        }
        #endregion

        #region 色彩對象轉換
        public static WColor Transform(Color winFormColor)
        {
            WColor result = WColor.FromArgb(winFormColor.A, winFormColor.R, winFormColor.G, winFormColor.B);
            return result;
        }

        public static Color Transform(WColor wpfColor)
        {
            Color result = Color.FromArgb(wpfColor.A, wpfColor.R, wpfColor.G, wpfColor.B);
            return result;
        }
        #endregion

        public static System.Windows.Media.ImageSource ChangeBitmapToImageSource(Bitmap bitmap)
        {
            // GetHbitmap creates a GDI bitmap that the caller owns. CreateBitmapSourceFromHBitmap
            // copies it, so the handle is deleted straight afterwards. If the delete fails, a
            // Win32Exception is thrown carrying the last error, which SetLastError makes
            // available.
            IntPtr hBitmap = bitmap.GetHbitmap();

            System.Windows.Media.ImageSource ImageSourceResult = Imaging.CreateBitmapSourceFromHBitmap(
                hBitmap, IntPtr.Zero, Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            if (!DeleteObject(hBitmap))
            {
                throw new Win32Exception();
            }
            return ImageSourceResult;
        }
    }
}
