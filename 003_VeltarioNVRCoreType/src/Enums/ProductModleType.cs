/*
 * Product model kinds: CMS (0), VMS (1) or Other (2), then BARE_METAL (3) to Trinity (6).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ProductModleType
    {
        CMS,
        VMS,
        Other,
        BARE_METAL = 3,
        EmbeddedClient = 4,
        NX = 5,
        Trinity = 6
    }
}
