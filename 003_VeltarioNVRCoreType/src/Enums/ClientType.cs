/*
 * Kinds of client program, numbered 0 to 3 in declaration order.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ClientType
    {
        CLIENT_STATION,
        DOMAIN_CONSOLE,
        WEB_CLIENT,
        IPHONE
    }
}
