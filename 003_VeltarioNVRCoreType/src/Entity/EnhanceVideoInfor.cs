/*
 * Holds four picture adjustment values (brightness, saturation, contrast and hue) as floats that
 * start at zero. The class sets no range for them, so their scale is decided by the code that
 * applies them.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class EnhanceVideoInfor
    {
        private float _brightness;

        private float _saturation;

        private float _contrast;

        private float _hue;

        public float Brightness
        {
            get { return _brightness; }
            set { _brightness = value; }
        }

        public float Saturation
        {
            get { return _saturation; }
            set { _saturation = value; }
        }

        public float Contrast
        {
            get { return _contrast; }
            set { _contrast = value; }
        }

        public float Hue
        {
            get { return _hue; }
            set { _hue = value; }
        }
    }
}
