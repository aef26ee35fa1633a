/*
 * Turns a GDI+ Bitmap into a WPF Cursor. The constructor takes an icon handle from the bitmap,
 * CreateCursor hands this SafeHandle to CursorInteropHelper, and ReleaseHandle destroys the icon
 * through user32 when the handle is released.
 */
using System;
using System.Windows.Interop;
using System.Windows.Input;
using System.Drawing;
using System.Windows;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public class CursorFactory : System.Runtime.InteropServices.SafeHandle
    {
        [System.Runtime.InteropServices.DllImport("user32")]
        private extern static bool DestroyIcon(IntPtr hIcon);

        protected CursorFactory(Bitmap bmp)
            : base(new IntPtr(-1), true) 
        {
            base.handle = bmp.GetHicon();
        }

        public override bool IsInvalid
        {
            // -1 is the invalid marker given to the base constructor and restored after release,
            // so a released instance reports itself as invalid.
            get { return this.handle == new IntPtr(-1); }
        }

        public static Cursor CreateCursor(Bitmap bmp)
        {
            CursorFactory factory = new CursorFactory(bmp);
            return CursorInteropHelper.Create(factory);
        }

        protected override bool ReleaseHandle()
        {
            bool result = DestroyIcon(base.handle);
            base.handle = new IntPtr(-1);
            return result;
        }
    }
}
