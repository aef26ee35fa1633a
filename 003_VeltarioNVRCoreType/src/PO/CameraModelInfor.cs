/*
 * Wraps a single camera model name string, which is null until set.
 */
namespace Veltario.NVR.CoreType.PO
{
    public class CameraModelInfor
    {
        private string _cameraModel;

        public string CameraModel
        {
            get { return _cameraModel; }
            set { _cameraModel = value; }
        }
    }
}
