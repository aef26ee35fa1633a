/*
 * Declares a handler type that receives the sender and the SendCameraToPlayBackArgs for playback.
 */
namespace Veltario.NVR.Common.Event
{
    public delegate void SendCameraToPlayBackHandler(object sender, SendCameraToPlayBackArgs e);
}
