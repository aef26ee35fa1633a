/*
 * Interop structs of recording schedules, alarm-rule actions and the alarms the servers raise.
 * Text travels in fixed byte buffers (ANSI, NUL-padded) sized for the longest value the client
 * writes or reads; the layout is sequential.
 */
using System.Runtime.InteropServices;

namespace Veltario.NVR.CoreType.Structs
{
    /// <summary>One day's schedule, a grid byte per hour.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DAILY_SCHEDULE
    {
        public int CameraId, GlobalFlag, ScheduleType, Year, Month, Day;
        public fixed byte ScheduleGrids[24];
    }

    /// <summary>A week's schedule, a grid byte per hour of the week.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct WEEKLY_SCHEDULE
    {
        public int CameraId, GlobalFlag, ScheduleType;
        public fixed byte ScheduleGrids[168];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct RULE_ACTION_POPUP
    {
        public int All, Num;
        public fixed byte Prompt[256];
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RULE_ACTION_PTZ
    {
        public int CameraId, ExistFlag, MoveToIndex, ReturnToIndex, Duration;
    }

    /// <summary>Cameras to record: CameraList[id] is 1 for each of the 64 camera ids chosen.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct RULE_ACTION_RECORDING
    {
        public fixed byte CameraList[64];
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RULE_ACTION_RELAY_OUTPUT
    {
        public int CameraId, Port, Count, Status, ReturnStatus, Duration;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RULE_ACTION_WARNING_SOUND
    {
        public int All, Num, Index;
    }

    /// <summary>An alarm for the popup window; OccurTime is "yyyyMMddHHmmss".</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct POPUP
    {
        public int rid, CameraId, EventType, subType;
        public fixed byte CameraName[64], ServerId[64], OccurTime[15], Content[256];
    }

    /// <summary>An alarm for the alarm monitor, laid out as POPUP.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Monitor_Alarm
    {
        public int rid, CameraId, EventType, subType;
        public fixed byte CameraName[64], ServerId[64], OccurTime[15], Content[256];
    }
}
