/*
 * Live camera placement: EmapType is 0 and ViPanelType is 1.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum CameraLiveType
    {
        EmapType = 0,
        ViPanelType = 1,
    }
}
