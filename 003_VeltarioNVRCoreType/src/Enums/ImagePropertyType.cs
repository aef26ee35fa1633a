/*
 * Adjustable image and stream properties, from Brightness (0) to Bitrate (8).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ImagePropertyType
    {
        Brightness,
        Saturation,
        Contrast,
        Hue,
        Sharpness,
        Resolution,
        Fps,
        Quality,
        Bitrate
    }
}
