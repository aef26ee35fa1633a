/*
 * Download states, from None (0) to DownloadFail (3).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum DownloadStateType
    {
        None,
        Downloading,
        Downloaded,
        DownloadFail
    }
}
