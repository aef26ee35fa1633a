/*
 * Wraps the native video-intelligence library in static methods for three separate runs: a search,
 * a live stream and a simulation. Each start converts the caller's entity into a VI_CONDITION in
 * the library's coordinate system through TransToVIAxis. It keeps that struct in a static field
 * and passes its address to the native start. The matching pause, continue or stop hands a copy of
 * the stored struct back, so each stop should follow its own start, and these statics are shared
 * process-wide. TransToClientAxis runs the coordinate conversion the other way and rebuilds an
 * entity.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.Structs;
using Veltario.NVR.I18N;
using Veltario.NVR.Common.Properties;

namespace Veltario.NVR.Common.Utility
{
    /// <summary> 视频智能工具类。</summary>
    public partial class VISearchUtil
    {
        /// <summary>
        /// Last condition given to StartVISearch or ContinueVISearch. PauseVISearch and the
        /// parameterless StopVISearch reuse it.
        /// </summary>
        private static VI_CONDITION _searchCondition = new VI_CONDITION();
        /// <summary>
        /// Last condition given to StartVIStream, reused by StopVIStream.
        /// </summary>
        private static VI_CONDITION _streamCondition = new VI_CONDITION();
        /// <summary>
        /// Last condition given to StartVISimulation, reused by StopVISimulation.
        /// </summary>
        private static VI_CONDITION _simulationCondition = new VI_CONDITION();
        /// <summary>
        /// Set by StartVISearch and cleared by the parameterless StopVISearch, so that overload
        /// calls the native stop at most once per start.
        /// </summary>
        private static bool _isStarted = false;

        private const double InterCoordinateWidth = 1536;
        private const double InterCoordinateHeight = 1152;

        /// <summary>
        /// Every native entry point takes a pointer to a VI_CONDITION. The wrappers below therefore
        /// hold the struct in a local and pass its address.
        /// </summary>
        [DllImport("vicore.dll")]
        unsafe static extern int StartVISearch(VI_CONDITION* viCondition, VISearchResultCallBack viSearchResultCallBack, VIJudgeFileExistCallBack judgeFileExistCallBack);
        [DllImport("vicore.dll")]
        unsafe static extern int StopVISearch(VI_CONDITION* viCondition);
        [DllImport("vicore.dll")]
        unsafe static extern int PauseVISearch(VI_CONDITION* viCondition);
        [DllImport("vicore.dll")]
        unsafe static extern int ContinueVISearch(VI_CONDITION* viCondition);
        [DllImport("vicore.dll")]
        unsafe static extern int TransToVIAxis(int vctWidth, int vctHeight, VI_CONDITION* pCondition);
        [DllImport("vicore.dll")]
        unsafe static extern int TransRegionToClientAxis(int vctWidth, int vctHeight, VI_CONDITION* pCondition, int zoneCount);
        [DllImport("vicore.dll")]
        unsafe static extern int TransObjSizeToClientAxis(int vctWidth, int vctHeight, VI_CONDITION* pCondition, int objectCount);
        [DllImport("vicore.dll")]
        unsafe static extern int TransRegionToVIAxis(
            int vctWidth, int vctHeight, VI_CONDITION* pCondition, int zoneCount);
        [DllImport("vicore.dll")]
        unsafe static extern int TransObjSizeToVIAxis(int vctWidth, int vctHeight, VI_CONDITION* pCondition, int objectCount);
        [DllImport("vicore.dll")]
        unsafe static extern int Start_Stream_of_VISimulationNew(VI_CONDITION* viCondition, VIStreamCallBack viStreamCallBack);
        [DllImport("vicore.dll")]
        unsafe static extern int Stop_Stream_of_VISimulationNew(VI_CONDITION* viCondition);
        [DllImport("vicore.dll")]
        unsafe static extern int Start_VISimulationNew(VI_CONDITION* viCondition);
        [DllImport("vicore.dll")]
        unsafe static extern int Stop_VISimulationNew(VI_CONDITION* viCondition);
        /// <summary>
        /// Enables or disables one direction for one region index inside the given condition.
        /// TransToVIAxis uses EnableDirection for fence and counting regions.
        /// </summary>
        [DllImport("geometry.dll")]
        public static unsafe extern int EnableDirection(int regionID, int direction, VI_CONDITION* pctx);
        [DllImport("geometry.dll")]
        public static unsafe extern int DisableDirection(int regionID, int direction, VI_CONDITION* pctx);

        /// <summary> 开始视频智能分析。</summary>
        public static unsafe int StartVISearch(VIConditionInfor viCondition, Size outlineSize, VISearchResultCallBack viSearchResult, VIJudgeFileExistCallBack judgeFileExist)
        {

           // The flag is set before the native call, so it stays true even when the native start
           // returns an error, and the parameterless stop will still issue a native stop.
           _isStarted = true;
           
            VI_CONDITION viStructCondition = TransToVIAxis(viCondition, outlineSize);
            // Stored before the native start so pause and stop can pass the same condition back.
            // The native result code is returned unchanged.
            _searchCondition = viStructCondition;
            int ret = StartVISearch(&viStructCondition, viSearchResult, judgeFileExist);
            return ret;
        }

        /// <summary>
        /// 暂停视频智能分析。
        /// </summary>
        public static unsafe int PauseVISearch()
        {
            // The stored struct is copied into a local because the native call needs an address.
            // The native side receives the condition from the last start or continue.
            VI_CONDITION viStructCondition = new VI_CONDITION();
            viStructCondition =_searchCondition;
            int ret = PauseVISearch(&viStructCondition);
            Outputer.WriteLine("[ALEX.KIM]", ("PauseVISearch ret -> {0}"), ret);
            return ret;
        }

        /// <summary>
        /// 继续视频智能分析。
        /// </summary>
        public static unsafe int ContinueVISearch(VIConditionInfor viCondition, Size outlineSize)
        {
            // Continue takes a fresh entity, converted exactly as a start is. It replaces the
            // stored condition, so a later pause or stop uses it.
            VI_CONDITION viStructCondition = TransToVIAxis(viCondition, outlineSize);
            _searchCondition = viStructCondition;
            int ret = ContinueVISearch(&viStructCondition);
            Outputer.WriteLine("[ALEX.KIM]", ("ContinueVISearch ret -> {0}"), ret);
            return ret;
        }

        /// <summary>
        /// 停止视频智能分析。
        /// </summary>
        public static unsafe int StopVISearch()
        {
            int ret = 0;
            // Without a prior StartVISearch this returns 0 and calls nothing native.
            if (_isStarted)
            {
                VI_CONDITION viStructCondition = new VI_CONDITION();
                viStructCondition = _searchCondition;
                ret = StopVISearch(&viStructCondition);
                Outputer.WriteLine("[ALEX.KIM]", ("StopVISearch ret -> {0}"), ret);
                _isStarted = false;
            }
            return ret;
        }
        public static unsafe int StopVISearch(VIConditionInfor viCondition)
        {
            // Converts the entity straight to a struct without coordinate conversion, and neither
            // checks nor clears _isStarted.
            VI_CONDITION viStructCondition = ConvertUtil.EntityToStruct(viCondition);
            int ret = StopVISearch(&viStructCondition);
            Outputer.WriteLine("[ALEX.KIM]", ("StopVISearch ret -> {0}"), ret);
            return ret;
        }

        /// <summary> 获取视频智能事件描述。</summary>
        public static string GetEventDescription(VISearchType eventType)
        {
            // Any type without a case below returns this empty string.
            string eventDesc = string.Empty;
            switch (eventType)
            {
                case VISearchType.ForbiddenArea:
                    eventDesc = Adapter.GetValue("GF_EVE_FORBIDEN_AREA");
                    break;
                case VISearchType.ForeignObj:
                    eventDesc = Adapter.GetValue("GF_EVE_FOREIGN_OBJECT");
                    break;
                case VISearchType.GeneralMod:
                    eventDesc = Adapter.GetValue("GF_EVE_GENERAL_MOTION");
                    break;
                case VISearchType.Intrusion:
                    eventDesc = Adapter.GetValue("GF_EVE_INTRUSION_DETECTION");
                    break;
                case VISearchType.MissingObj:
                    eventDesc = Adapter.GetValue("GF_EVE_MISSING_OBJECT");
                    break;
                case VISearchType.Tamping:
                    eventDesc = Adapter.GetValue("GF_EVE_TEMPERING_DETECTION");
                    break;
                case VISearchType.CameraMotion:
                    eventDesc = Adapter.GetValue("GF_EVE_CAMERA_MOTION");
                    break;
                case VISearchType.CameraInput:
                    eventDesc = Adapter.GetValue("GF_EVE_CAMERA_DI");
                    break;
                case VISearchType.CameraOut:
                    eventDesc = Adapter.GetValue("GF_EVE_CAMERA_DO");
                    break;
                case VISearchType.CameraBlind:
                    eventDesc = Adapter.GetValue("GF_EVE_CAMERA_TAMPERING");
                    break;
                case VISearchType.CameraVideoLost:
                    eventDesc = Adapter.GetValue("GF_EVE_CAMERA_VIDEO_LOSS");
                    break;
                case VISearchType.SensorInput:
                    eventDesc = Adapter.GetValue("GF_EVE_SENSOR_INPUT");
                    break;
                case VISearchType.ClockAlarm:
                    eventDesc = Adapter.GetValue("GF_EVE_CLOCK_ALARM");
                    break;
                case VISearchType.VirtualFence:
                    eventDesc = Adapter.GetValue("GF_EVE_VIRTUAL_FENCE");
                    break;
                case VISearchType.Counting:
                    eventDesc = Adapter.GetValue("GF_EVE_COUNTING");
                    break;
                case VISearchType.GoingOutDetection:
                    eventDesc = Adapter.GetValue("GF_EVE_GOING_OUT_DETECTION");
                    break;
                case VISearchType.TailgatingDetection:
                    eventDesc = Adapter.GetValue("GF_EVE_TAILGATING_DETECTION");
                    break;
            }
            return eventDesc;
        }

        /// <summary>
        /// 开始智能视频流
        /// </summary>
        public static unsafe void StartVIStream(VIConditionInfor viCondition, Size imageSize, VIStreamCallBack viStreamCallBack)
        {
            int ret = -1;
            // retryFlag is the call count plus one. Only the result -2001 triggers a retry after a
            // 1 s pause, and the loop ends once retryFlag exceeds 3. Trace: call 1 makes it 2 and
            // may retry, call 2 makes it 3 and may retry, and call 3 makes it 4 and always ends,
            // so there are at most three calls. The final result is only logged, since the method
            // returns nothing.
            int retryFlag = 1;

                VI_CONDITION viStructCondition = TransToVIAxis(viCondition, imageSize);
                _streamCondition = viStructCondition;

                Outputer.WriteLine("[MAX.BERG@VISearchUtil@StartVIStream]", "Begin Start_Stream_of_VISimulationNew");

                while (true)
                {
                    ret = Start_Stream_of_VISimulationNew(&viStructCondition, viStreamCallBack);
                    retryFlag++;

                    Outputer.WriteLine("[MAX.BERG@VISearchUtil@StartVIStream]", "Ebd Start_Stream_of_VISimulationNew ret -> {0}", ret);
                    if (!(ret == -2001 && retryFlag <= 3 ))
                        break;
                    Thread.Sleep(1000);
                }

        }

        /// <summary>
        /// 停止智能视频流
        /// </summary>
        public static unsafe void StopVIStream()
        {
            VI_CONDITION viStructCondition = new VI_CONDITION();
            viStructCondition = _streamCondition;
            // The copy sent to the native stop has its TCP port set to 9090, whatever port was
            // used at start. The native result is not returned.
            viStructCondition.VIStream.viDevice.netConfig.tcpPort = 9090;

            int ret = Stop_Stream_of_VISimulationNew(&viStructCondition);


        }

        /// <summary>
        /// 开始智能视频仿真
        /// </summary>
        public static unsafe int StartVISimulation(VIConditionInfor viCondition, Size imageSize)
        {
            // Same convert-and-store pattern as StartVISearch but without callbacks; the native
            // result is returned.
            VI_CONDITION viStructCondition = TransToVIAxis(viCondition, imageSize);
            _simulationCondition = viStructCondition;
            int ret = Start_VISimulationNew(&viStructCondition);
            return ret;
        }

        /// <summary>
        /// 停止智能视频仿真
        /// </summary>
        public static unsafe int StopVISimulation()
        {
            VI_CONDITION viStructCondition = new VI_CONDITION();
            viStructCondition = _simulationCondition;
            int ret = Stop_VISimulationNew(&viStructCondition);
            return ret;
        }

        /// <summary>
        /// 转成SDK坐标系
        /// </summary>
        public static unsafe VI_CONDITION TransToVIAxis(VIConditionInfor viCondition, Size outlineSize)
        {
            // ConvertUtil first copies the entity into the struct. Coordinates are converted only
            // when viCondition.Init is false, while the stream port and server address below are
            // set in every case.
            VI_CONDITION viStructCondition = ConvertUtil.EntityToStruct(viCondition);

            int ret;
            // 坐标转换为视频智能坐标
            if (false == viCondition.Init)
            {
                // 转换区域坐标系
                int regionCount = viStructCondition.VIConfig.regionCount;
                if (regionCount >= 1)
                {
                    // Regions are converted one index at a time for the outline size. The first
                    // nonzero result is logged and ends the loop, leaving later regions
                    // unconverted and without a direction.
                    for (int i = 0; i < regionCount; i++)
                    {
                        ret = transRegionToVi(
                            outlineSize.Width,
                            outlineSize.Height,
                            &viStructCondition,
                            i);

                        if (ret != 0)
                        {
                            Outputer.WriteLog("[SAM.LEE]", "TransRegionToVIAxis failed,ret =" + ret);
                            break;
                        }
                        // For fences and counting, each successfully converted region gets the
                        // direction stored at the same index of RegionList, so RegionList must
                        // hold at least regionCount entries.
                        if (viCondition.VISearchType == VISearchType.VirtualFence || viCondition.VISearchType==VISearchType.Counting)
                        {
                            EnableDirection(i, viCondition.RegionList[i].Direction, &viStructCondition);
                        }

                    }
                }


                // 转换最大和最小矩形
                if (viStructCondition.VIConfig.objPos[0] > 15)
                {
                    // Reached only when the first objPos entry exceeds 15. Intrusion, foreign
                    // object, counting, tailgating and going-out convert sizes with ET_SIZE_NONE,
                    // and every other type uses ET_SIZE_INTRUSION. TransToClientAxis uses the same
                    // split, so a round trip uses matching modes.
                    switch (viCondition.VISearchType)
                    {
                        case VISearchType.Intrusion:
                        case VISearchType.ForeignObj:
                        case VISearchType.Counting:
                        case VISearchType.TailgatingDetection:
                        case VISearchType.GoingOutDetection:
                            ret = transObjectToVi(
                            outlineSize.Width,
                            outlineSize.Height,
                            &viStructCondition,
                            EventType.ET_SIZE_NONE);
                            break;
                        default:
                            ret = transObjectToVi(
                            outlineSize.Width,
                            outlineSize.Height,
                            &viStructCondition,
                            EventType.ET_SIZE_INTRUSION);
                            break;
                    }


                    // A failed size conversion is only logged; the struct is still returned.
                    if (ret != 0)
                    {
                        Outputer.WriteLog("[SAM.LEE]", "TransObjSizeToVIAxis failed,ret =" + ret);
                    }
                }

            }

            // A non-empty ServerId selects that server's stream port; otherwise the global live
            // stream port is used.
            string ipPortSection = viCondition.ServerId;
            short liveStreamPort = Environments.LiveStreamPort;
            if (ipPortSection != string.Empty)
            {
                liveStreamPort = Environments.GetServerStreamPort(ipPortSection);
            }
            viStructCondition.VIStream.viDevice.netConfig.tcpPort = (uint)liveStreamPort;
            if (Environments.AccessServerType == AccessServerType.SurveillanceServer)
                viStructCondition.VIStream.viDevice.netConfig.serverIp = (UInt32)System.Net.IPAddress.Parse(Environments.LoginDomain.DomainIp).Address;

            return viStructCondition;
        }

        /// <summary>
        /// 转成Client坐标系
        /// </summary>
        public static unsafe VIConditionInfor TransToClientAxis(VI_CONDITION viCondition, Size outlineSize)
        {
            // viCondition is a by-value parameter, so the native conversions change this method's
            // copy, not the caller's struct. Unlike TransToVIAxis, there is no Init check: regions
            // and sizes are always converted.
            int ret;
            // 转换区域坐标系
            int regionCount = viCondition.VIConfig.regionCount;
            if (regionCount >= 1)
            {
                for (int i = 0; i < regionCount; i++)
                {
                    ret = transRegionToClient(
                        outlineSize.Width,
                        outlineSize.Height,
                        &viCondition,
                        i);

                    if (ret != 0)
                    {
                        Outputer.WriteLog("[SAM.LEE]", "TransRegionToClientAxis failed,ret =" + ret);
                        break;
                    }

                }
            }

            // 转换最大和最小矩形
            if (viCondition.VIConfig.objPos[0] > 15)
            {
                // The event type here comes from the struct's VIConfig.eventType, not from an
                // entity field.
                switch (viCondition.VIConfig.eventType)
                {
                    case VISearchType.Intrusion:
                    case VISearchType.ForeignObj:
                    case VISearchType.Counting:
                    case VISearchType.TailgatingDetection:
                    case VISearchType.GoingOutDetection:
                        ret = transObjectToClient(
                        outlineSize.Width,
                        outlineSize.Height,
                        &viCondition,
                        EventType.ET_SIZE_NONE);
                        break;
                    default:
                        ret = transObjectToClient(
                        outlineSize.Width,
                        outlineSize.Height,
                        &viCondition,
                        EventType.ET_SIZE_INTRUSION);
                        break;
                }

                if (ret != 0)
                {
                    Outputer.WriteLog("[SAM.LEE]", "TransObjSizeToClientAxis failed,ret =" + ret);
                }
            }

            // Conversion failures are logged rather than raised, so the returned entity may hold
            // partly converted coordinates.
            VIConditionInfor viStruct = ConvertUtil.StructToEntity(viCondition);

            return viStruct;

        }

    }
}
