/*
 * Pairs a download folder path with a flag marking it in use; the path starts as an empty string
 * rather than null.
 */
namespace Veltario.NVR.CoreType.Entity
{
	public class DownloadPathInfor
	{
		private string downloadPath = "";
		private bool   isUsed       = false;
	
		public string DownloadPath
		{
			set
			{
				downloadPath = value;
			}
			get
			{
				return downloadPath;
			}
		}

		public bool IsUsed
		{
			set
			{
				isUsed = value;
			}
			get
			{
				return isUsed;
			}
		}
	}
}
