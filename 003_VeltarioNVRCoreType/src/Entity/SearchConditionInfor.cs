/*
 * An empty base class that search condition types such as EventConditionInfor derive from.
 */
namespace Veltario.NVR.CoreType.Entity 
{
	public class SearchConditionInfor
	{
		public SearchConditionInfor()
		{
		}
	}
}
