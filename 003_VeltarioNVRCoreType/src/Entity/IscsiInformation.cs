/*
 * Describes an iSCSI target: its name and whether it is connected and persistent, plus a user
 * name, a password and an AutherType number.
 */
namespace Veltario.NVR.CoreType.Entity 
{
    public class IscsiInformation
    {
        private string _targetName;
        private bool _isConnected;
        private bool _isPersistent;
        private string _userName;
        private string _password;
        /// <summary>
        /// AutherType is an int with no named values here. It defaults to 0, and both flags default
        /// to false.
        /// </summary>
        private int _autherType;

        public string TargetName
        {
            get { return _targetName; }
            set { _targetName = value; }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }

        public bool IsPersistent
        {
            get { return _isPersistent; }
            set { _isPersistent = value; }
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
        public int AutherType
        {
            get { return _autherType; }
            set { _autherType = value; }
        }
    }
}
