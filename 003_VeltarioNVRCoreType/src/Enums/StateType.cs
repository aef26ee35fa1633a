/*
 * System and video state of the client. The state goes to its listeners as an int, 0 when all
 * servers are logged in (Normal, also Success) and 1 when some are not (Error, also Fail).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum StateType
    {
        Normal = 0, Success = Normal,
        Error = 1, Fail = Error,
        Unlogin = 2,
        Loop = 3,
        Unused = 4
    }
}
