/*
 * Extends CameraInfor with the IoBoxDiCount and IoBoxDoCount counts and an IoBoxIsDel flag, all
 * starting at 0.
 */
namespace Veltario.NVR.CoreType.Entity 
{
	public class IODeviceInfor : CameraInfor
	{
		private int _ioBoxDiCount;
		private int _ioBoxDoCount;
		private int _ioBoxIsDel = 0;      //0: can't delete; 1: can delete
		public int IoBoxIsDel
		{
			get { return _ioBoxIsDel; }
			set { _ioBoxIsDel = value; }
		}

		public int IoBoxDiCount
		{
			get { return _ioBoxDiCount; }
			set { _ioBoxDiCount = value; }
		}

		public int IoBoxDoCount
		{
			get { return _ioBoxDoCount; }
			set { _ioBoxDoCount = value; }
		}
	}
}
