/*
 * Holds one note label: a numeric id, a display name and a read-only flag that starts false;
 * nothing in this class enforces the flag.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class NoteLabelInfor
    {
        #region Private Fields
        private uint _labelId;
        private string _labelName;
        private bool _readOnly = false;
        #endregion

        #region Public Properties
        public uint LabelId
        {
            get { return _labelId; }
            set { _labelId = value; }
        }
        public string LabelName
        {
            get { return _labelName; }
            set { _labelName = value; }
        }
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Returns the label name, so anywhere the object is turned into text shows that name; a
        /// label with no name yields null.
        /// </summary>
        public override string ToString()
        {
            return _labelName;
        }
        #endregion
    }
}
