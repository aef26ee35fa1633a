/*
 * Interop structs of the servers, accounts, network, storage and notification settings that the
 * client exchanges with the domain and NVR servers. Text travels in fixed byte buffers (ANSI,
 * NUL-padded) sized for the longest value the client writes or reads; the layout is sequential.
 */
using System.Runtime.InteropServices;
using Veltario.NVR.CommonLibrary.Structs;

namespace Veltario.NVR.CoreType.Structs
{
    /// <summary>An NVR server as the domain lists it; OnlineFlag is 1 when it is online.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct NVR_SERVER
    {
        public fixed byte DomainName[128], NvrName[128], Vendor[256], ServerIp[64], UniqueId[128], OldMid[64], GroupIp[64], DomainIp[64];
        public int BroadcastPort, MessagePort, DomainPort;
        public short OnlineFlag;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DOMAIN_SERVER
    {
        public fixed byte DomainName[128], ServerIp[64], UniqueId[128];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DOMAIN_ACCOUNT
    {
        public fixed byte userName[40], password[40], group[40];
        public fixed byte description[800];
        public ulong permissions;
        public long createTime, lastlogin;
        public int onlined;
        public short isEnable;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct ONLINE_SB
    {
        public fixed byte name[40], group[40], loginTime[32], ip[64];
        public int port;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CLIENT
    {
        public fixed byte name[24], addrs[24];
        public int conNum;
        public uint bitRate;
    }

    /// <summary>NVR network settings; ip, mask and gate are addresses packed in an int.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct NVR_NETWORK
    {
        public int type, dhcp, ip, mask, gate;
        public fixed byte dns[16];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct NVR_NETCONNECTION
    {
        public fixed byte nvrnetname1[128], nvrnetname2[128], nvrnetip[128], nvrnetmask[128], nvrnetgate[128], nvrnetdns1[128], nvrnetdns2[128];
        public fixed byte nvrnetmacaddress[256], nvrnetstate[8], nvrnetdescription[512];
        public int nvrdhcpstatus;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct NvrNetInfor
    {
        public fixed byte nvrnetname1[128], nvrnetname2[128];
        public int nvrnetspeed;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DDNS_CFG
    {
        public fixed byte vendor[64], username[64], password[64], hostname[64];
    }

    /// <summary>An allowed or denied address range.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IPLIST
    {
        public byte type;
        public IP begin, end;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct P2P_MAP
    {
        public fixed byte type[40], key[40], value[40];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Out_License
    {
        public int lisid, isdel;
        public fixed byte uselischar[512], uselisch[8], useservertype[16], usestart[16], useend[16], useext[128];
    }

    /// <summary>A disk partition: drive and logPath hold paths of up to 260 bytes.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct PT_INFOR
    {
        public int enable, online;
        public fixed byte szDiskSerialNumber[64];
        public int diskno, ptno, diskType;
        public fixed byte drive[260];
        public int raidLevel, dataType, taltolsize, freesize;
        public fixed byte logPath[260];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Domain_Server_Infor
    {
        public fixed byte DomainServer[24], DomainPort[16], AllowAccessWeb[18];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct WebStream_NVR_Infor
    {
        public int id, port;
        public fixed byte type[32], model[32], name[32], user[32], pass[32], ip[32];
    }

    /// <summary>A download folder of the web stream service, path in UTF-8.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct WebStream_Download_Path
    {
        public uint index;
        public fixed byte path[260];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Client_Video_Station_Message
    {
        public fixed byte Command[64], Content[2048];
    }

    /// <summary>A video-analytics server; ServerIp is the address packed in a uint.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VI_SERVER
    {
        public uint ServerIp;
        public int Port;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct VI_SERVER_SB
    {
        public fixed byte ip[64];
        public int port;
    }

    /// <summary>Scheduled reboot; dayType carries a WeeklyType.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct REBOOT_NVR
    {
        public int isEnable, dayType, hour;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CLOCK_ALARM
    {
        public int Hour, Minute;
    }

    /// <summary>Mail settings; ServerType is '1' for a server given by URL, '2' otherwise.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct EMAIL
    {
        public byte ServerType;
        public fixed byte ServerAddress[1024], UserName[1024], Password[1024], Sender[1024], Reciever[1024], Subject[1024], Content[1024];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct SMS
    {
        public int GAP, PIN;
        public fixed byte TelephoneList[1024], MessageContent[120];
    }
}
