/*
 * Delete-rule options, from size limits to counts, numbered 0 to 6.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum DeleteRuleType
    {
        LeastTwoGiga,
        LeastFourGiga,
        MostTwoGiga,
        MostFourGiga,
        TopTen,
        TopTwenty,
        OnlyOne
    }
}
