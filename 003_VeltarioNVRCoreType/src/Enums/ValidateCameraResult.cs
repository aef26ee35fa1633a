/*
 * Result of validating a camera's settings; TR_OK (0) is a camera that passed.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ValidateCameraResult
    {
        TR_OK
    }
}
