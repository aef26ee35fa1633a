/*
 * ConvertUtil's way back from a video-analytics condition struct to its entity
 * (VISearchUtil.TransToClientAxis), the reverse of EntityToStruct(VIConditionInfor): the stream
 * source, the search's kind, times and switches, its regions with their points and line indexes,
 * and the thresholds in the slots EntityToStruct fills for that kind. Bit 0 of a region's enabled
 * value switches it on; geometry.dll's EnableDirection adds a bit for each crossing direction of a
 * tripwire region (1 << direction), which comes back as the region's Direction.
 */
using System.Drawing;
using System.Net;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.Structs;

namespace Veltario.NVR.Common.Utility
{
    public static partial class ConvertUtil
    {
        public static unsafe VIConditionInfor StructToEntity(VI_CONDITION viCondition)
        {
            const int regionInts = 17, maxPoints = 8, regionSlots = 8 * 17;
            VI_NET_CONFIG netConfig = viCondition.VIStream.viDevice.netConfig;
            VI_CONFIG* viConfig = &viCondition.VIConfig;
            var condition = new VIConditionInfor
            {
                ServerIp = new IPAddress(netConfig.serverIp).ToString(),
                TcpPort = netConfig.tcpPort,
                UdpPort = netConfig.udpPort,
                CameraId = viCondition.VIStream.cameraId,
                VISearchType = viConfig->eventType,
                StartTime = ConvertDataTypeUtil.StructToEntity(viConfig->startTime),
                StopTime = ConvertDataTypeUtil.StructToEntity(viConfig->stopTime),
                Interval = viConfig->interval,
                Enabled = viConfig->eventEnable != 0,
                PixelThrd = viConfig->pixelThrd[0],
                TimeThrd = viConfig->timeThrd[0],
                SpaceThrd = viConfig->spaceThrd[0],
                ObjPosition = viConfig->objPos[0]
            };

            int regionCount = System.Math.Min(8, System.Math.Max(0, viConfig->regionCount));
            for (int i = 0; i < regionCount; i++)
            {
                int* region = viConfig->region + i * regionInts;
                int enabled = viConfig->enabled[i];
                var regionInfor = new VIRegionInfor { Enabled = (enabled & 1) != 0 };
                if ((enabled & (1 << 2)) != 0)
                    regionInfor.Direction = 2;
                int pointCount = System.Math.Min(maxPoints, System.Math.Max(0, region[0]));
                for (int j = 0; j < pointCount; j++)
                    regionInfor.Points.Add(new Point(region[1 + j], region[1 + maxPoints + j]));
                int at = i * regionInts + 1 + maxPoints + pointCount;
                if (at < regionSlots)
                {
                    int lineIndexCount = viConfig->region[at];
                    for (int k = 1; k <= lineIndexCount && at + k < regionSlots; k++)
                        regionInfor.LineIndexs.Add(viConfig->region[at + k]);
                }
                condition.RegionList.Add(regionInfor);

                if (condition.VISearchType == VISearchType.Motion)
                {
                    condition.SenstivityList.Add(viConfig->pixelThrd[i]);
                    condition.TrigerThrdList.Add(viConfig->spaceThrd[i]);
                }
                else if (condition.VISearchType == VISearchType.DirectionDetect)
                {
                    condition.InOutWayList.Add(viConfig->timeThrd[i]);
                }
            }

            if (condition.VISearchType == VISearchType.ObjRemoved || condition.VISearchType == VISearchType.DirectionDetect
                || condition.VISearchType == VISearchType.Congregation || condition.VISearchType == VISearchType.Dispersion
                || condition.VISearchType == VISearchType.ArbitraryDispersion)
            {
                for (int z = 0; z < System.Math.Max(1, regionCount); z++)
                {
                    condition.ObjSizeList.Add(viConfig->spaceThrd[z]);
                    condition.ObjPositionList.Add(viConfig->objPos[z]);
                }
            }
            if (regionCount == 0 && condition.VISearchType == VISearchType.DirectionDetect)
                condition.DefaultInOutWay = viConfig->timeThrd[0];

            return condition;
        }
    }
}
