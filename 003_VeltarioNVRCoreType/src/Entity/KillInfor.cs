/*
 * Identifies a session by IP, user name and server id; only serverId starts null.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class KillInfor
    {
        public string Ip = "";
        public string UserName = "";
        public string serverId;
    }
}
