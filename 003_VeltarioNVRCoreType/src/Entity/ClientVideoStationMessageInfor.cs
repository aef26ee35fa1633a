/*
 * Carries one message as two strings, a command and its content, both null until set.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class ClientVideoStationMessageInfor
    {
        private string _command;

        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }
        private string _content;

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
    }
}
