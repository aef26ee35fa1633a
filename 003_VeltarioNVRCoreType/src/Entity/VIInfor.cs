/*
 * Holds the server address and port of a VI endpoint, starting as an empty string and 0.
 */
namespace Veltario.NVR.CoreType.Entity
{
   public class VIInfor
    {
        private string _serverIp = string.Empty;
        public string ServerIp
        {
            get { return _serverIp; }
            set { _serverIp = value; }
        }

        private int _port = 0;
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }
    }
}
