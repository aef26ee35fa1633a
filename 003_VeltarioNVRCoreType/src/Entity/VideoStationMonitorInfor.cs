/*
 * Represents one monitor of a video station: an identifier, the view it currently shows, and a
 * reference to the owning station. All three are plain references assigned by callers, and nothing
 * here updates the owner when Owner or ViewInfor changes.
 */
using Veltario.NVR.CoreType.PO;


namespace Veltario.NVR.CoreType.Entity
{
    public class VideoStationMonitorInfor
    {
        private string _id;
        private ViewInfor _viewInfor;
        private VideoStationInfor _owner;

        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }


        public ViewInfor ViewInfor
        {
            get
            {
                return _viewInfor;
            }
            set
            {
                _viewInfor = value;
            }
        }

        public VideoStationInfor Owner
        {
            get
            {
                return _owner;
            }
            set
            {
                _owner = value;
            }
        }
    }
}
