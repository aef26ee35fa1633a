/*
 * Device explorer kinds; NONE is 6, so the default is SERVER_DEVICE.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ExplorerType
    {
        SERVER_DEVICE,
        VIEW_DEVICE,
        EMAP_DEVICE,
        TIME_SEARCH_VIDEO_DEVICE,
        VI_SEARCH_VIDEO_DEVICE,
        EVENT_SEARCH_VIDEO_DEVICE,
        NONE
    }
}
