/*
 * Commands of a video-analytics configuration; GetCondition (0) asks for the search condition.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum VICommandType
    {
        GetCondition
    }
}
