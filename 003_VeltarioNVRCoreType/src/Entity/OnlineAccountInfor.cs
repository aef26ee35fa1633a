/*
 * Describes one logged-in account: the user name, login time and group, and the address and port
 * it connected from. LoginTime is kept as a string and never parsed here, so its format is
 * whatever the caller stored. All strings start null.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class OnlineAccountInfor
    {
        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        private string _loginTime;
        public string LoginTime
        {
            get { return _loginTime; }
            set { _loginTime = value; }
        }


        private string _group;

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// 上線IP address
        /// </summary>
        private string _ip;
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        /// <summary>
        /// 上線Port
        /// </summary>
        private int _port;
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }
    }
}
