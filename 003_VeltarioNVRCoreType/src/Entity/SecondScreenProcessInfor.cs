/*
 * Records a process id together with a screen name and a view id; the id defaults to 0 and the
 * strings to null.
 */
namespace Veltario.NVR.CoreType.Entity
{
	public class SecondScreenProcessInfor
	{
		private int _processId;
		private string _screenName;
		private string _viewId;

		public int ProcessId
		{
			get
			{
				return _processId;
			}
			set
			{
				_processId = value;
			}
		}

		public string ScreenName
		{
			get
			{
				return _screenName;
			}
			set
			{
				_screenName = value;
			}
		}

		public string ViewId
		{
			get
			{
				return _viewId;
			}
			set
			{
				_viewId = value;
			}
		}
	}
}
