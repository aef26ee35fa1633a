/*
 * Kinds of file downloaded from an NVR server through its connection; ServerConfig (0) is the
 * server's configuration.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum NVSDownloadFileType
    {
        ServerConfig
    }
}
