/*
 * Interface languages; EN_US is 0 and therefore the default.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum LanguageType
    {
        EN_US,
        ZH_CN,
        ZH_TW
    }
}
