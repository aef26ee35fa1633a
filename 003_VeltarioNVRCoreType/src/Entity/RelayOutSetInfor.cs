/*
 * Holds the settings for one relay output as plain mutable integers. Nothing here validates the
 * values, so callers decide the meaning and range of each one.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class RelayOutSetInfor
    {
        private int port;

        public int Port
        {
            get { return port; }
            set { port = value; }
        }
        private int status;

        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        private int ret_status;

        public int Ret_status
        {
            get { return ret_status; }
            set { ret_status = value; }
        }
        private int duration;

        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }
        private int num;

        public int Num
        {
            get { return num; }
            set { num = value; }
        }
        /// <summary>
        /// Starts as a one-element array holding 0, so it is never null on a new object. The setter
        /// stores the caller's array reference as is, so later changes to that array show through
        /// here.
        /// </summary>
        int[] cameras = new int[1];

        public int[] Cameras
        {
            get { return cameras; }
            set { cameras = value; }
        }

    }
}
