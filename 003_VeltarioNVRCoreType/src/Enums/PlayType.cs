/*
 * Play modes: LiveView (0), PlayBack (1) and TVWALL (2).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum PlayType
    {
        LiveView,
        PlayBack, 
        TVWALL
    }
}
