/*
 * Describes one disk as listed on the disk screen: its size, index, logical drive name, speed and
 * status text. No unit is fixed here for size or speed, and the status is free text passed through
 * unchanged.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class DiskInfor
    {
        private int diskSize;
        private int index;
        private string lDName;
        /// <summary>
        /// Speed is stored as a short, so values above 32767 cannot be held.
        /// </summary>
        private short speed;
        private string status;

        public int DiskSize
        {
            get
            {
                return diskSize;
            }
            set
            {
                diskSize = value;
            }
        }
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
        public string LDName
        {
            get
            {
                return lDName;
            }
            set
            {
                lDName = value;
            }
        }
        public short Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
            }
        }
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
    }
}
