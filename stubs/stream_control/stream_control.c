/*
 * Stand-in for the vendor's native stream_control.dll (Windows), built as libstream_control.so so
 * that Mono finds it for DllImport("stream_control.dll"): the settings of the web stream service,
 * which serves NVR video to web browsers and can't be had here. This stand-in is that service's
 * settings store, kept while the process runs: its NVR list, download folders, video codec, maximum
 * connections, IIS status and port, domain server and stream port, as WebStreamServiceUtil reads
 * and writes them. Calls return 1 for success. The records have the layouts of
 * Veltario.NVR.CoreType.Structs (WebStream_NVR_Infor, WebStream_Download_Path, Video_Codec_Infor,
 * Domain_Server_Infor).
 */
#include <string.h>

#define MAX_NVRS 32
#define MAX_PATHS 26

typedef struct
{
    int id, port;
    unsigned char type[32], model[32], name[32], user[32], pass[32], ip[32];
} WebStream_NVR_Infor;

typedef struct
{
    unsigned int index;
    unsigned char path[260];
} WebStream_Download_Path;

typedef struct
{
    unsigned int CodecType, width, height, fps, bitrate, qValue, govLength, rateControlType;
} Video_Codec_Infor;

typedef struct
{
    unsigned char DomainServer[24], DomainPort[16], AllowAccessWeb[18];
} Domain_Server_Infor;

static WebStream_NVR_Infor nvrs[MAX_NVRS];
static int nvr_count;
static WebStream_Download_Path paths[MAX_PATHS];
static int path_count;
static Video_Codec_Infor codec;
static Domain_Server_Infor domain_server;
static int max_clients, iis_status, iis_port, stream_port;
static char served_ip[64];

int STREAM_CONTROL_GetNVRServerList(unsigned char *list, int *count)
{
    memcpy(list, nvrs, sizeof(WebStream_NVR_Infor) * nvr_count);
    *count = nvr_count;
    return 1;
}

/* Changes the NVR with the record's id; 0 when there is none. */
int STREAM_CONTROL_ModifyNVRServer(const unsigned char *record)
{
    const WebStream_NVR_Infor *nvr = (const WebStream_NVR_Infor *)record;
    int i;
    for (i = 0; i < nvr_count; i++)
    {
        if (nvrs[i].id == nvr->id)
        {
            nvrs[i] = *nvr;
            return 1;
        }
    }
    return 0;
}

/* Adds an NVR, or changes the one with the same id. */
int STREAM_CONTROL_AddNVRServer(const unsigned char *record)
{
    if (STREAM_CONTROL_ModifyNVRServer(record))
        return 1;
    if (nvr_count == MAX_NVRS)
        return 0;
    nvrs[nvr_count++] = *(const WebStream_NVR_Infor *)record;
    return 1;
}

int STREAM_CONTROL_SetRecordPath(const unsigned char *list, int count)
{
    if (count < 0 || count > MAX_PATHS)
        return 0;
    memcpy(paths, list, sizeof(WebStream_Download_Path) * count);
    path_count = count;
    return 1;
}

int STREAM_CONTROL_GetVideoCodec(unsigned char *record)
{
    memcpy(record, &codec, sizeof codec);
    return 1;
}

int STREAM_CONTROL_SetVideoCodec(const unsigned char *record)
{
    memcpy(&codec, record, sizeof codec);
    return 1;
}

int STREAM_CONTROL_GetMaxClientEnable(int *count)
{
    *count = max_clients;
    return 1;
}

int STREAM_CONTROL_SetMaxClientEnable(int count)
{
    max_clients = count;
    return 1;
}

/* The NVR whose video the service serves: its address (characters with no terminating zero, so
   only the leading digits and dots count) and stream port. */
int STREAM_CONTROL_StreamingServerInit(int port, const unsigned char *ip)
{
    int length = 0;
    while (length < 15 && ((ip[length] >= '0' && ip[length] <= '9') || ip[length] == '.'))
    {
        served_ip[length] = (char)ip[length];
        length++;
    }
    served_ip[length] = '\0';
    stream_port = port;
    return 1;
}

int STREAM_CONTROL_GetIISStatus(int *status)
{
    *status = iis_status;
    return 1;
}

int STREAM_CONTROL_SetIISStatus(int status)
{
    iis_status = status;
    return 1;
}

int STREAM_CONTROL_GetIISPort(int *port)
{
    *port = iis_port;
    return 1;
}

int STREAM_CONTROL_SetIISPort(int port)
{
    iis_port = port;
    return 1;
}

int STREAM_CONTROL_GetDomainServer(Domain_Server_Infor *record)
{
    *record = domain_server;
    return 1;
}

int STREAM_CONTROL_SetDomainServer(const Domain_Server_Infor *record)
{
    domain_server = *record;
    return 1;
}

int STREAM_CONTROL_GetStreamServerPort(int *port)
{
    *port = stream_port;
    return 1;
}

int STREAM_CONTROL_SetStreamServerPort(int port)
{
    stream_port = port;
    return 1;
}
