/*
 * Kinds of file uploaded to an NVR server through its connection; ServerConfig (0) is the
 * server's configuration.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum NVSUploadFileType
    {
        ServerConfig
    }
}
