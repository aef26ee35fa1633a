/*
 * Holds a camera's network settings: a Fixed flag plus IP, mask, gateway and DNS kept as plain
 * strings. No format checks are made, so any text assigned comes back unchanged.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class CameraNetworkInfor
    {
        #region Private Fields
        private bool _fixed;
        private string _Ip;
        private string _mask;
        private string _gateway;
        private string _dns;
        #endregion

        #region Public Properties
        public bool Fixed
        {
            get { return _fixed; }
            set { _fixed = value; }
        }
        public string IP
        {
            get { return _Ip; }
            set { _Ip = value; }
        }
        public string Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }
        public string Gateway
        {
            get { return _gateway; }
            set { _gateway = value; }
        }
        public string DNS
        {
            get { return _dns; }
            set { _dns = value; }
        }
        #endregion

    }
}
