/*
 * Results of logging in to an NVR server; 0 is success.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum LoginNVRStatus
    {
        LoginNVRSuccess = 0,
        CannotConnectNVS = 1,
        NotFoundNVSInFL = 2,
        ApplyIdInvaild = 3,
        NotNVSIdError = 4
    }
}
