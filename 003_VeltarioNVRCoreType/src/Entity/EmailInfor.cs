/*
 * Holds the settings for sending an e-mail: the server address and whether it is given as a URL,
 * sender and recipient addresses, login name and password, and the subject and content. Every
 * field starts null and none is checked. The password is kept as an ordinary string in memory for
 * as long as the object lives.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class EmailInfor
    {
        private bool _isUrl;
        private string _serverAddress;
        private string _senderEmail;
        private string _userName;
        private string _password;
        private string _recieverEmail;
        private string _subject;
        private string _content;
        

        /// <summary>
        /// IsUrl is the only value type here, so it reads false until set, while every string reads
        /// null.
        /// </summary>
        public bool IsUrl
        {
            get { return _isUrl; }
            set { _isUrl = value; }
        }
        public string ServerAddress
        {
            get { return _serverAddress; }
            set { _serverAddress = value; }
        }
        public string SenderEmail
        {
            get { return _senderEmail; }
            set { _senderEmail = value; }
        }
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        public string RecieverEmail
        {
            get { return _recieverEmail; }
            set { _recieverEmail = value; }
        }
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
    }
}
