/*
 * Process outcomes; Success is 0 and therefore the default.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ProcessResultType
    {
        Success,
        Failure,
        TimeOut,
        Cancel,
        OK = Success
    }
}
