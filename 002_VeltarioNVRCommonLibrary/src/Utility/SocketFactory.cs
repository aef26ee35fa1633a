/*
 * Creates IPv4 TCP stream sockets that are either connected to a remote endpoint or bound to a
 * local one. Parse, connect and bind failures close the socket and return null instead of
 * throwing. socketType picks the role from the two constants, and any other value returns a socket
 * that is neither connected nor bound. DestroySocketObject disconnects and closes a socket,
 * ignoring errors.
 */
using System;
using System.Net.Sockets;
using System.Net;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public class SocketFactory
    {
        public const int SOCKET_AS_SERVER = 0;
        public const int SOCKET_AS_CLIENT = 1;

        public static Socket CreateSocketObjectForNVRServer(string ip, int port)
        {
            return CreateSocketObject(ip, port, SOCKET_AS_CLIENT);
        }

        public static Socket CreateSocketObject(string ip, int port, int socketType)
        {
            // Connect blocks until it succeeds or fails. The server role only binds; Listen is not
            // called, so the caller must call it before Accept.
            Socket conn = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IPEndPoint ep = new IPEndPoint(IPAddress.Parse(ip), port);
                if (socketType == SOCKET_AS_CLIENT)
                    conn.Connect(ep);
                else if (socketType == SOCKET_AS_SERVER)
                    conn.Bind(ep);
            }
            catch (Exception err)
            {
                conn.Close();
                conn = null;
            }
            return conn;
        }


        public static Socket CreateSocketObject(string ip, int port, int socketType, ProtocolType protocolType)
        {
            // The Socket constructor runs outside the try, so a protocol that does not fit a
            // stream socket throws to the caller instead of returning null.
            Socket conn = new Socket(AddressFamily.InterNetwork, SocketType.Stream, protocolType);
            try
            {
                IPEndPoint ep = new IPEndPoint(IPAddress.Parse(ip), port);
                if (socketType == SOCKET_AS_CLIENT)
                    conn.Connect(ep);
                else if (socketType == SOCKET_AS_SERVER)
                    conn.Bind(ep);
            }
            catch (Exception err)
            {
                conn.Close();
                conn = null;
            }
            return conn;
        }

        public static Socket CreateSocketObject(int port, ProtocolType protocolType)
        {
            Socket conn = new Socket(AddressFamily.InterNetwork, SocketType.Stream, protocolType);
            try
            {
                // Binds on all local IPv4 interfaces; port 0 lets the system pick a port.
                IPEndPoint ep = new IPEndPoint(IPAddress.Any, port);

                conn.Bind(ep);
            }
            catch (Exception err)
            {
                conn.Close();
                conn = null;
            }
            return conn;
        }

        public static void DestroySocketObject(Socket socket)
        {
            // Disconnect throws on a socket that is not connected; that error is swallowed so
            // Close still runs.
            try { socket.Disconnect(false); } catch (Exception err) { }
            try { socket.Close(); } catch (Exception err) { }
            // This clears only the local parameter; the caller's variable still refers to the
            // closed socket.
            socket = null;
        }

    }
}
