/*
 * Creates a DownControl with a zero size set between BeginInit and EndInit, and disposes a
 * DownControl that a caller passes back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Utility
{
    public class DownControlFactory
    {
        public static DownControl CreateDownControlObject()
        {
            DownControl dct = new DownControl();

            ((System.ComponentModel.ISupportInitialize)(dct)).BeginInit();
            // The size is set inside the BeginInit/EndInit pair, so the control gets it as part of
            // its initialization.
            dct.Size = new System.Drawing.Size(0, 0);
            ((System.ComponentModel.ISupportInitialize)(dct)).EndInit();
            return dct;
        }

        public static void DestroyDownControlObject(DownControl dct)
        {
            // A null argument throws NullReferenceException here, because Dispose is called
            // directly on it.
            dct.Dispose();
        }

    }
}
