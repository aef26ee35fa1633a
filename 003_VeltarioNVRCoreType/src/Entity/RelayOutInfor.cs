/*
 * Holds one relay output record: the camera and its name, the server id, a port, a During value, a
 * Cond_type code, an Rstatus code and a Time string.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class RelayOutInfor
    {
        #region Private Properties 

        /// <summary>
        /// The numeric fields default to 0 and are not validated, so a stored 0 cannot be told
        /// apart from an unset value.
        /// </summary>
        private int cameraId;
        private int cond_type;
        /// <summary>
        /// Time is kept as text with no parsing, so its format is whatever the producer supplied.
        /// </summary>
        private string time;
        private string serverId;
        private int port;
        private int during;
        private int rstatus;
        private string cameraName;

        #endregion

        #region Public Properties 

        public int CameraId
        {
            get { return cameraId; }
            set { cameraId = value; }
        }

        public int Cond_type
        {
            get { return cond_type; }
            set { cond_type = value; }
        }

        public string Time
        {
            get { return time; }
            set { time = value; }
        }

        public string ServerId
        {
            get { return serverId; }
            set { serverId = value; }
        }

        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        public int During
        {
            get { return during; }
            set { during = value; }
        }

        public int Rstatus
        {
            get { return rstatus; }
            set { rstatus = value; }
        }
        public string CameraName
        {
            get { return cameraName; }
            set { cameraName = value; }
        }
        #endregion
    }
}
