/*
 * Summarises one disk volume for display: total, recording, other and free sizes as doubles, plus
 * a status text. The class does no arithmetic, so nothing here makes the parts add up to the
 * total, and it fixes no size unit.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class DiskOverviewInfor
    {
        private string _diskVolume;
        private double _totalSize;
        private double _recordingSize;
        private double _otherSize;
        private double _freeSize;
        /// <summary>
        /// Status reads Normal until a caller sets another text.
        /// </summary>
        private string _status = "Normal";
        public string DiskVolume
        {
            get { return _diskVolume; }
            set { _diskVolume = value; }
        }

        public double TotalSize
        {
            get { return _totalSize; }
            set { _totalSize = value; }
        }

        public double RecordingSize
        {
            get { return _recordingSize; }
            set { _recordingSize = value; }
        }

        public double OtherSize
        {
            get { return _otherSize; }
            set { _otherSize = value; }
        }

        public double FreeSize
        {
            get { return _freeSize; }
            set { _freeSize = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
