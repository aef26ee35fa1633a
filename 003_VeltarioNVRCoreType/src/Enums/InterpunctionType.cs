/*
 * Punctuation styles: COLON (0, the default) and BRACKET (1).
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
