using System;
using System.Drawing;
using System.Windows.Forms;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// Releases streams and disposable objects in finally blocks (a null is skipped), and the images a
    /// closing form and its controls hold.
    /// </summary>
    public class GCUtil
    {
        public static void CloseStream(IDisposable stream)
        {
            DisposeObject(stream);
        }

        public static void DisposeObject(IDisposable obj)
        {
            if (obj != null)
                obj.Dispose();
        }

        /// <summary>
        /// Frees the background images and picture-box images of the control and of all its children.
        /// </summary>
        public static void DisposeControl(Control control)
        {
            foreach (Control child in control.Controls)
                DisposeControl(child);
            Image image = control.BackgroundImage;
            control.BackgroundImage = null;
            DisposeObject(image);
            PictureBox pictureBox = control as PictureBox;
            if (pictureBox != null)
            {
                image = pictureBox.Image;
                pictureBox.Image = null;
                DisposeObject(image);
            }
        }
    }
}
