/*
 * Download states, from None (0) to DownloadFail (3), which other spellings share (NONE,
 * InProgress, Complete, ...), then the further states from Cancel (4) to WAITING_FOR_DOWNLOAD (12).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum DownloadStateType
    {
        None,
        Downloading,
        Downloaded,
        DownloadFail,
        NONE = None,
        DOWNLOADING = Downloading, InProgress = Downloading,
        Complete = Downloaded, Success = Downloaded,
        Falied = DownloadFail,
        Cancel = 4,
        Cached = 5,
        DataReady = 6,
        InComplete = 7,
        NotExist = 8,
        NotFind = 9,
        NotDownload = 10, NoDownload = NotDownload,
        Stop = 11,
        WAITING_FOR_DOWNLOAD = 12
    }
}
