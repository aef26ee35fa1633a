/*
 * Adds one recording date, kept as an unparsed string, to what BaseEntity carries.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class RecordDateInfor:BaseEntity
    {
        private string _recordDate;
        /// <summary>
        /// 录影日期
        /// </summary>
        public string RecordDate
        {
            get { return _recordDate; }
            set { _recordDate = value; }
        }
    }
}
