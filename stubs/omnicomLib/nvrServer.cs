/*
 * Stand-in for omnicomLib, the interop assembly of the COM library (omnicom.dll) that carries the
 * client's connection to an NVR server; that library can't be had here. nvrServer is the
 * connection object a ServerInfor holds once its server is logged in.
 */
namespace omnicomLib
{
    public class nvrServer
    {
    }
}
