/*
 * Holds the settings for sending a text message: GAP and PIN as integers, the phone numbers as one
 * unparsed string, and the message body. Nothing is validated, and the strings start null.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class SMSInfor
    {
        private int _gap;
        public int GAP
        {
            get { return _gap; }
            set { _gap = value; }
        }

        private int _pin;
        public int PIN
        {
            get { return _pin; }
            set { _pin = value; }
        }

        private string _telephoneList;
        public string TelephoneList
        {
            get { return _telephoneList; }
            set { _telephoneList = value; }
        }

        private string _messageContent;
        public string MessageContent
        {
            get { return _messageContent; }
            set { _messageContent = value; }
        }
    }
}
