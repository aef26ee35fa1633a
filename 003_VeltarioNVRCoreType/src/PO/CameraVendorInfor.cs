/*
 * Wraps a single camera vendor string, which starts null.
 */
namespace Veltario.NVR.CoreType.PO
{
	public class CameraVendorInfor
	{
		private string _cameraVendor;

		public string CameraVendor
		{
			set
			{
				_cameraVendor = value;
			}

			get
			{
				return _cameraVendor;
			}
		}
	}
}
