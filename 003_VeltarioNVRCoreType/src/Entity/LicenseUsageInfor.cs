/*
 * Holds two license counts, used and total, with no check that the used count stays within the
 * total.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class LicenseUsageInfor
    {
        private int _usedCount;
        private int _totalCount;
        #region Public Properties
        public int UsedCount
        {
            get { return _usedCount; }
            set { _usedCount = value; }
        }
        public int TotalCount
        {
            get { return _totalCount; }
            set { _totalCount = value; }
        }
        #endregion
    }
}
