namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// The socketType of SocketFactory.CreateSocketObject: bind as a server or connect as a client.
    /// </summary>
    public enum SocketMode
    {
        Server = SocketFactory.SOCKET_AS_SERVER,
        Client = SocketFactory.SOCKET_AS_CLIENT
    }
}
