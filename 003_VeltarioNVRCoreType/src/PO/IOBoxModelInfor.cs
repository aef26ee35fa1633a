/*
 * Holds a single I/O box model name, which is null until set.
 */
namespace Veltario.NVR.CoreType.PO
{
    public class IOBoxModelInfor
    {
        private string _ioBoxModel;
        public string IOBoxModel
        {
            get { return _ioBoxModel; }
            set { _ioBoxModel = value; }
        }
    }
}
