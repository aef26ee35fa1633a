/*
 * Holds a single group key string, which starts null until a caller sets it.
 */
namespace Veltario.NVR.CoreType.PO
{
	public class AccountGroupInfor
	{
		private string _groupKey;

		public string GroupKey
		{
			set
			{
				_groupKey = value;
			}

			get
			{
				return _groupKey;
			}
		}
	}
}
