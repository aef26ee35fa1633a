namespace Veltario.NVR.CommonLibrary.Entity
{
    public class ComboBoxItem
    {
        #region attribute
        private string _text = null;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        private object _value = null;

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion

        public override string ToString()
        {
            return _text;
        }
    }
}
