/*
 * Carries one stream's encoder settings on top of the routing header from BaseEntity: codec type,
 * GOV length, frame rate, rate control type, bitrate, frame width and height, and a quality value.
 * All are unsigned and start at zero. The class checks no ranges or combinations, so any limits
 * are left to the code that fills or applies them.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class VideoCodecInfor : BaseEntity
    {
        private uint codecType;

        public uint CodecType
        {
            get { return codecType; }
            set { codecType = value; }
        }

        private uint govLength;

        public uint GovLength
        {
            get { return govLength; }
            set { govLength = value; }
        }

        private uint fps;

        public uint Fps
        {
            get { return fps; }
            set { fps = value; }
        }

        private uint rateControlType;

        public uint RateControlType
        {
            get { return rateControlType; }
            set { rateControlType = value; }
        }

        private uint bitrate;

        public uint Bitrate
        {
            get { return bitrate; }
            set { bitrate = value; }
        }

        private uint width;

        public uint Width
        {
            get { return width; }
            set { width = value; }
        }

        private uint height;

        public uint Height
        {
            get { return height; }
            set { height = value; }
        }

        private uint qValue;

        public uint QValue
        {
            get { return qValue; }
            set { qValue = value; }
        }
    }
}
