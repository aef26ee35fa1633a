using System;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// Releases streams and disposable objects in finally blocks; a null is skipped.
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
    }
}
