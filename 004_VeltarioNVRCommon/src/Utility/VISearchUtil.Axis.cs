/*
 * The other half of VISearchUtil: converting a search condition's regions and object sizes between
 * client space (the outline the user draws on, width x height pixels) and analytics space, which is
 * InterCoordinateWidth x InterCoordinateHeight whatever the picture's size. A region holds up to 8
 * points in VI_CONFIG.region (17 ints a region: the point count, the x values from offset 1, the y
 * values from offset 9); objPos holds object sizes, one for the whole search (ET_SIZE_NONE) or one
 * a region (ET_SIZE_INTRUSION), scaled so that the object keeps its share of the picture's area.
 * Each returns 0, or a negative value when the size or the region is not valid.
 */
using System;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.Structs;

namespace Veltario.NVR.Common.Utility
{
    public partial class VISearchUtil
    {
        private const int RegionInts = 17;
        private const int MaxRegions = 8;
        private const int MaxRegionPoints = 8;

        private static unsafe int transRegionToVi(int width, int height, VI_CONDITION* condition, int regionIndex)
        {
            if (width <= 0 || height <= 0)
                return -1;
            return TransRegion(condition, regionIndex, InterCoordinateWidth / width, InterCoordinateHeight / height);
        }

        private static unsafe int transRegionToClient(int width, int height, VI_CONDITION* condition, int regionIndex)
        {
            if (width <= 0 || height <= 0)
                return -1;
            return TransRegion(condition, regionIndex, width / InterCoordinateWidth, height / InterCoordinateHeight);
        }

        private static unsafe int transObjectToVi(int width, int height, VI_CONDITION* condition, EventType sizeType)
        {
            if (width <= 0 || height <= 0)
                return -1;
            return TransObjectSize(condition, sizeType, Math.Sqrt(InterCoordinateWidth / width * InterCoordinateHeight / height));
        }

        private static unsafe int transObjectToClient(int width, int height, VI_CONDITION* condition, EventType sizeType)
        {
            if (width <= 0 || height <= 0)
                return -1;
            return TransObjectSize(condition, sizeType, Math.Sqrt(width / InterCoordinateWidth * height / InterCoordinateHeight));
        }

        private static unsafe int TransRegion(VI_CONDITION* condition, int regionIndex, double scaleX, double scaleY)
        {
            if (regionIndex < 0 || regionIndex >= MaxRegions)
                return -2;
            int* region = condition->VIConfig.region + regionIndex * RegionInts;
            int count = region[0];
            if (count < 0 || count > MaxRegionPoints)
                return -2;
            for (int i = 0; i < count; i++)
            {
                region[1 + i] = (int)Math.Round(region[1 + i] * scaleX);
                region[1 + MaxRegionPoints + i] = (int)Math.Round(region[1 + MaxRegionPoints + i] * scaleY);
            }
            return 0;
        }

        private static unsafe int TransObjectSize(VI_CONDITION* condition, EventType sizeType, double scale)
        {
            int count;
            if (sizeType == EventType.ET_SIZE_NONE)
                count = 1;
            else if (sizeType == EventType.ET_SIZE_INTRUSION)
                count = Math.Min(MaxRegions, Math.Max(1, condition->VIConfig.regionCount));
            else
                return -2;
            for (int i = 0; i < count; i++)
                condition->VIConfig.objPos[i] = (int)Math.Round(condition->VIConfig.objPos[i] * scale);
            return 0;
        }
    }
}
