/*
 * Holds a single I/O box vendor name, which is null until set.
 */
namespace Veltario.NVR.CoreType.PO
{
    public class IOBoxVendorInfor
    {
        private string _ioBoxVendor;
        public string IOBoxVendor
        {
            get { return _ioBoxVendor; }
            set { _ioBoxVendor = value; }
        }
    }
}
