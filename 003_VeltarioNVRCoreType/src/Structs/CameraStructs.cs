/*
 * Interop structs of the camera settings that the client exchanges with an NVR server, passed by
 * address to its connection. Text travels in fixed byte buffers (ANSI, NUL-padded) sized for the
 * longest value the client writes or reads; the layout is sequential.
 */
using System.Runtime.InteropServices;
using Veltario.NVR.CommonLibrary.Structs;

namespace Veltario.NVR.CoreType.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA
    {
        public int CameraId;
        public IP CameraIp;
        public fixed byte CameraName[64];
        public int CameraUsedType, Enabled, Initied, HttpPort, StreamPort, IconId, DvrveId, DvrveCard;
        public fixed byte MacAddress[6];
        public fixed byte Vendor[20], Model[20], UserName[20], Password[20];
        public fixed byte Description[128];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_INFOR
    {
        public fixed byte CameraName[64];
        public int CameraUsedType, Enabled, HttpPort, StreamPort, IconId;
        public fixed byte Vendor[20], Model[20], UserName[20], Password[20];
        public fixed byte Description[128];
    }

    /// <summary>Validation request of a camera; Camera_Validate1 adds the camera's guid.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Camera_Validate
    {
        public int ID, Http_Ip, Http_Port, Sub_ID, RTSP_Port, DVR_ID;
        public fixed byte Name[32], Vendor[32], Model[32], User[32], Pass[32];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Camera_Validate1
    {
        public int ID, Http_Ip, Http_Port, Sub_ID, RTSP_Port, DVR_ID;
        public fixed byte Name[32], Vendor[32], Model[32], User[32], Pass[32];
        public fixed byte guid[128];
    }

    /// <summary>Image values; each list holds the allowed range as "lo|hi".</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_IMAGE
    {
        public int Brightness, Contrast, Hue, Saturation, Sharpness;
        public fixed byte Brightnesslist[32], Contrastlist[32], Huelist[32], Saturationlist[32], Sharpnesslist[32];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_VIDEO
    {
        public int DecodeType, QualityFlag;
        public fixed byte Resolution[32], Fps[32], Quality[32], Bitrate[32];
    }

    /// <summary>
    /// Choices of one codec: ResolutionList holds "a|b|c", and FpsList, QualityList and
    /// BitrateList one slot of 32, 64 and 128 bytes per resolution, for up to 16 resolutions.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_VIDEO_PROPERTY
    {
        public int Enabled, QualityEnabled, BitrateEnabled, ResolutionCount;
        public fixed byte ResolutionList[512];
        public fixed byte FpsList[16 * 32], QualityList[16 * 64], BitrateList[16 * 128];
    }

    /// <summary>As CAMERA_VIDEO_PROPERTY, with slots three times as wide.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_VIDEO_PROPERTY_FORSANXING
    {
        public int Enabled, QualityEnabled, BitrateEnabled, ResolutionCount;
        public fixed byte ResolutionList[512];
        public fixed byte FpsList[16 * 96], QualityList[16 * 192], BitrateList[16 * 384];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_VIDEO_ForSanXing
    {
        public int DecodeType, QualityFlag, BoolManualBitrate;
        public fixed byte Resolution[32], Fps[32], Quality[32], Bitrate[32];
        public CAMERA_VIDEO_PROPERTY_FORSANXING MPEG4, MJPEG, H264;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_OSD
    {
        public int Enabled, TextShowFlag, DateShowFlag, TimeShowFlag, TranslucentFlag;
        public fixed byte Text[64];
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CAMERA_NETWORK
    {
        public int IsFixed;
        public IP CameraIp, Mask, Gateway, Dns;
    }

    /// <summary>Privacy mask: Count points, stored x, y, x, y, ... (up to 16 points).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_MASK
    {
        public int Count;
        public fixed int Points[32];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_MOTION
    {
        public int Enabled, X, Y, Width, Height, Sensitivity, Percent;
        public fixed byte WindowName[256];
    }

    /// <summary>PTZ speeds; each list holds the allowed range as "lo|hi".</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_PTZ
    {
        public int PanSpeed, PitchingSpeed, ZoomSpeed, FocusSpeed, AutoSpeed, Cap;
        public fixed byte PanSpeedList[32], PitchingSpeedList[32], ZoomSpeedList[32], FocusSpeedList[32], AutoSpeedList[32];
    }

    /// <summary>A preset, 68 bytes: the patrol list and its readers count on that size.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_PRESET
    {
        public int Index;
        public fixed byte PresetName[64];
    }

    /// <summary>Header of a preset list; Size is the bytes of the header and its Count presets.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PRESET_LIST
    {
        public int CameraId, Count, Size;
    }

    /// <summary>A patrol: up to 30 CAMERA_PRESETs of 68 bytes in PatrolList.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CAMERA_PATROL
    {
        public int Actived, DwellingTime, RunTime, Count;
        public fixed byte PatrolList[30 * 68];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct IOBOX
    {
        public int IOBOXID, IOBOXIsDel, IOBOXPort, IOBOXDiCount, IOBOXDoCount;
        public fixed byte IOBOXIp[64], IOBOXName[32], IOBOXVendor[32], IOBOXModel[32], UserName[32], IOBOXPassword[64];
    }

    /// <summary>A digital input or output; List holds its states as "On|Off".</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DIO
    {
        public int DioPort, DioType;
        public fixed byte Name[64], Status[32], List[128];
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct In_SetCaptureCard
    {
        public int CardId, ModeId;
    }

    /// <summary>The stream URLs of a camera.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct StreamSetting
    {
        public int cameraId;
        public fixed byte sStreamId1[256], sStreamId2[256];
    }

    /// <summary>A camera whose audio is fetched; serverIp holds the address in UTF-16.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct In_AudioCamera
    {
        public fixed byte serverIp[64];
        public uint serverPort, cameraId;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Video_Codec_Infor
    {
        public uint CodecType, width, height, fps, bitrate, qValue, govLength, rateControlType;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X, Y;
    }
}
