/*
 * The video-analytics search condition as the client passes it by pointer to the vicore and
 * geometry stand-ins (Veltario.NVR.CoreType.Structs.VI_CONDITION, sequential layout, 4-byte
 * fields). A region is 17 ints: the point count, 8 x values, 8 y values (analytics space,
 * 1536 x 1152). Bit 0 of enabled[i] switches region i on; bit d marks crossing direction d of a
 * tripwire region (geometry's EnableDirection).
 */
#ifndef VI_CONDITION_H
#define VI_CONDITION_H

#define VI_REGIONS 8
#define VI_REGION_INTS 17
#define VI_REGION_POINTS 8

typedef struct
{
    unsigned int year, month, day, hour, minute, second, milliSecond;
} TIMESTAMP;

typedef struct
{
    unsigned int serverIp, tcpPort, udpPort; /* serverIp: the address bytes in network order */
    int cameraId;
} VI_STREAM;

typedef struct
{
    int eventType; /* VISearchType */
    TIMESTAMP startTime, stopTime;
    int eventEnable, interval, regionCount;
    int enabled[VI_REGIONS], region[VI_REGIONS * VI_REGION_INTS], pixelThrd[VI_REGIONS],
        timeThrd[VI_REGIONS], spaceThrd[VI_REGIONS], objPos[VI_REGIONS];
} VI_CONFIG;

typedef struct
{
    VI_STREAM VIStream;
    VI_CONFIG VIConfig;
} VI_CONDITION;

#endif
