/*
 * Stand-in for omnicomLib, the interop assembly of the COM library (omnicom.dll) that carries the
 * client's connection to an NVR server; that library and its servers can't be had here. nvrServer is
 * the connection object a ServerInfor holds once its server is logged in. It reaches the NVRs of the
 * stand-in site (Site.cs): Connect finds the NVR at an address and omnicom port, Login checks the
 * account against the site's accounts, DownloadFile writes the NVR's configuration (its element of
 * the data file) and UploadFile takes one back, Dispatch with command 0 tells whether the NVR still
 * answers. Every call returns 0 in its first argument for success.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace omnicomLib
{
    public interface InvrServer
    {
        void Dispatch(ref uint ret, int command, int parameter1, int parameter2, ref uint result1, ref uint result2);
    }

    public class nvrServer : InvrServer
    {
        /// <summary>The account is unknown or its password wrong.</summary>
        private const uint Refused = 3;
        /// <summary>The connection reaches no NVR, or is not logged in.</summary>
        private const uint NotLoggedIn = 0x80000010;

        private string _serverId;
        private bool _loggedIn;

        /// <summary>Connects to the NVR at this address and omnicom port (the domain's address with a mapped port reaches the NVR mapped to it); window receives the NVR's messages.</summary>
        public void Connect(ref uint ret, string ip, int port, IntPtr window)
        {
            Site.Server server = Site.Current.ServerAt(ip, port);
            _serverId = server == null ? null : server.Id;
            ret = server == null ? 1u : 0u;
        }

        public void Login(out uint ret, uint pUserName, uint pPassword)
        {
            ret = NotLoggedIn;
            if (Reached() == null) return;
            _loggedIn = Site.Current.Check(ReadString(pUserName), ReadString(pPassword)) != null;
            ret = _loggedIn ? 0 : Refused;
        }

        /// <summary>Logs in again from a client address known to the NVR; clientIp is that address packed in a uint.</summary>
        public void LoginEx(ref uint ret, uint pUserName, uint pPassword, uint clientIp)
        {
            Login(out ret, pUserName, pPassword);
        }

        public void Disconnect(ref uint ret)
        {
            _loggedIn = false;
            _serverId = null;
            ret = 0;
        }

        public void DestroyConnect(ref uint ret, ref uint errorCode, uint cookie)
        {
            Disconnect(ref ret);
            errorCode = 0;
        }

        /// <summary>fileType 0 (ServerConfig): writes the NVR's configuration to the file named by pPath.</summary>
        public void DownloadFile(ref uint ret, uint fileType, uint pPath)
        {
            Site.Server server = LoggedIn();
            ret = 1;
            if (server == null || fileType != 0) return;
            server.Element.Save(ReadString(pPath));
            ret = 0;
        }

        /// <summary>fileType 0 (ServerConfig): the NVR takes the configuration in the file named by pPath, if it is one of this NVR.</summary>
        public void UploadFile(ref uint ret, uint fileType, uint pPath)
        {
            Site.Server server = LoggedIn();
            ret = 1;
            if (server == null || fileType != 0) return;
            XElement configuration;
            try
            {
                configuration = XElement.Load(ReadString(pPath));
            }
            catch (Exception e) when (e is IOException || e is System.Xml.XmlException)
            {
                return;
            }
            if (configuration.Name != "Server" || (string)configuration.Attribute("id") != server.Id) return;
            Site.Current.Replace(server, configuration);
            ret = 0;
        }

        /// <summary>Command 0 asks whether the NVR is alive: ret 0 when it is online and this connection logged in.</summary>
        public void Dispatch(ref uint ret, int command, int parameter1, int parameter2, ref uint result1, ref uint result2)
        {
            ret = command == 0 && LoggedIn() != null ? 0 : NotLoggedIn;
        }

        private Site.Server Reached()
        {
            return _serverId == null ? null : Site.Current.Servers.Find(s => s.Id == _serverId && s.Online);
        }

        private Site.Server LoggedIn()
        {
            return _loggedIn ? Reached() : null;
        }

        /// <summary>
        /// Reads the zero-terminated UTF-8 string that a pointer argument points at. The client hands
        /// pointers over in uint arguments, as its 32-bit build did; in a 64-bit process only the low
        /// half of the address arrives. The caller's buffer is pinned in the managed heap, near a
        /// buffer pinned here: the address with that low half nearest to it is the caller's.
        /// </summary>
        private static unsafe string ReadString(uint pointer)
        {
            if (pointer == 0) return null;
            long address = pointer;
            if (IntPtr.Size == 8)
            {
                byte[] probe = new byte[1];
                fixed (byte* near = probe)
                {
                    long here = (long)near;
                    address = (here & ~0xFFFFFFFFL) | pointer;
                    if (address - here > int.MaxValue) address -= 1L << 32;
                    else if (here - address > int.MaxValue) address += 1L << 32;
                }
            }
            byte* text = (byte*)address;
            int length = 0;
            while (text[length] != 0) length++;
            return Encoding.UTF8.GetString(text, length);
        }
    }
}
