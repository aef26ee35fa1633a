/*
 * Product model kinds: CMS (0), VMS (1) or Other (2).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ProductModleType
    {
        CMS,
        VMS,
        Other
    }
}
