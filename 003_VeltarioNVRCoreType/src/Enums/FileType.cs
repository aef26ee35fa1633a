/*
 * File kinds, from AVI (0, the default) through TXT (6).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum FileType
    {
        AVI,
        XML,
        CFG,
        ZIP,
        BMP,
        LOG,
        TXT
    }
}
