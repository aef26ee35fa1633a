/*
 * Pairs a downloaded file's path with its DownloadStateType so each file's state can be tracked.
 * The path starts null and the state starts at the enum's zero value.
 */
namespace Veltario.NVR.CoreType.PO
{
    using Veltario.NVR.CommonLibrary.Structs;
    using Veltario.NVR.CoreType.Enums;

    public class DownloadedFileInfor
    {
        private string _path;
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        private DownloadStateType _downloadedState;

        public DownloadStateType DownloadedState
        {
            get { return _downloadedState; }
            set { _downloadedState = value; }
        }
    }
}
