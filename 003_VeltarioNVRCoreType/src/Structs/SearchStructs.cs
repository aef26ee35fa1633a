/*
 * Interop structs of event and video-analytics searches, notes and logs. VI_CONDITION and
 * TDoubleLine go by pointer to the analytics and geometry libraries; the others travel between
 * the client and the servers. Text travels in fixed byte buffers (ANSI, NUL-padded) sized for the
 * longest value the client writes or reads; the layout is sequential.
 */
using System.Runtime.InteropServices;
using Veltario.NVR.CommonLibrary.Structs;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Structs
{
    /// <summary>Where the analytics engine takes the stream from; serverIp is packed in a uint.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VI_NET_CONFIG
    {
        public uint serverIp, tcpPort, udpPort;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VI_DEVICE
    {
        public VI_NET_CONFIG netConfig;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VI_STREAM
    {
        public VI_DEVICE viDevice;
        public int cameraId;
    }

    /// <summary>
    /// An analytics search for up to 8 regions. region holds 17 ints a region: the point count, 8
    /// x values, then 8 y values, the y list ending early with the count of line indexes and the
    /// indexes when the region has fewer than 8 points.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct VI_CONFIG
    {
        public VISearchType eventType;
        public TIMESTAMP startTime, stopTime;
        public int eventEnable, interval, regionCount;
        public fixed int enabled[8], region[8 * 17], pixelThrd[8], timeThrd[8], spaceThrd[8], objPos[8];
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VI_CONDITION
    {
        public VI_STREAM VIStream;
        public VI_CONFIG VIConfig;
    }

    /// <summary>Two parallel lines with arrows, and the edit applied to them, for the geometry library.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TDoubleLine
    {
        public int ImgWidth, ImgHeight, direction;
        public Coordinates drawcoor;
        public Operation operation;

        [StructLayout(LayoutKind.Sequential)]
        public struct Arrow
        {
            public int centerpoleX1, centerpoleY1, centerpoleX2, centerpoleY2, leftedgeX1, leftedgeY1, rightedgeX1, rightedgeY1;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct Coordinates
        {
            public int topLineX1, topLineY1, topLineX2, topLineY2, botLineX1, botLineY1, botLineX2, botLineY2;
            public int topLeftX, topLeftY, topRightX, topRightY, botLeftX, botLeftY, botRightX, botRightY;
            public Arrow topArrow, botArrow;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct Operation
        {
            public int operationId;
            public Rotation rotation;
            public Transfer transfer;
            public Spacing spaceing;
            public Broaden broaden;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct Rotation { public int pointId, x, y; }

        [StructLayout(LayoutKind.Sequential)]
        public struct Transfer { public int x, y; }

        [StructLayout(LayoutKind.Sequential)]
        public struct Spacing { public int lineId, x, y; }

        [StructLayout(LayoutKind.Sequential)]
        public struct Broaden { public int startX, startY, endX, endY; }
    }

    /// <summary>One event found; eventType 0 ends the list, stopTime counts from occurTime.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct EVENT_SEARCH_RESULT
    {
        public int cameraId, eventType, occurTime, stopTime;
    }

    /// <summary>A note on an event; the times are Unix seconds.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct NOTE
    {
        public int noteId, type, cameraId, eventType, eventTime, noteTime;
        public uint labelId;
        public fixed byte cameraName[32], noteContent[256];
    }

    /// <summary>A note label; flag is 1 for a read-only label.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct NOTE_LABEL_SB
    {
        public uint labelId;
        public short flag;
        public fixed byte labelName[128];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct LOG
    {
        public int Time, Type, Level, CameraId;
        public fixed byte ModuleName[21], UserName[21], Content[101];
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct vpTimeStamp
    {
        public int year, mon, day, hour, min, sec;
    }
}
