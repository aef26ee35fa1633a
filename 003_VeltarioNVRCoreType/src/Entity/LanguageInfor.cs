/*
 * Pairs display text with a language identifier.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class LanguageInfor
    {
        private string _display;
        public string Display
        {
            get { return _display; }
            set { _display = value; }
        }

        private string _language;
        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }

        /// <summary>
        /// Returns only the display text, so controls that render items through ToString show
        /// Display. The result is null if Display was never set.
        /// </summary>
        public override string ToString()
        {
            return _display;
        }
    }
}
