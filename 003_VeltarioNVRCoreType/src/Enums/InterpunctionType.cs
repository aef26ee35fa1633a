/*
 * Punctuation styles: COLON (0, the default, also Colon), BRACKET (1) and None (2).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum InterpunctionType
    {
        COLON,
        BRACKET,
        Colon = COLON,
        None = 2
    }
}
