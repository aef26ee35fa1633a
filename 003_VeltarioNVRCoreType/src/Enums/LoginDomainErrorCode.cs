/*
 * Results of logging in to the domain server: 0 is success, and the login window tells the
 * negative codes apart.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum LoginDomainErrorCode
    {
        LoginSuccess = 0,
        ConnectServerFail = -1,
        ConnectDDNSFail = -2,
        NVOP = -3,
        KillClienetFail = -5,
        UserValidateFailed = -7
    }
}
