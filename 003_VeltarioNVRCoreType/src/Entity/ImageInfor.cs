/*
 * Holds the current brightness, saturation, contrast, hue and sharpness, plus a range for each,
 * stored as text with two numbers split by '|'. The constructor sets the five values, GenerateList
 * stores the five range strings, and GetImageProperty turns one stored string into a two-item
 * array. GenerateList must therefore run before any call to GetImageProperty. Equals compares only
 * the five current values and ignores the ranges.
 */
using System;
using System.Text;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// 色彩class 包括色彩量、饱和度、对比值、 色调、隐约
    /// </summary>
    [Serializable]
    public class ImageInfor
    {
        private int _brightness;
        public int Brightness
        {
            get { return _brightness; }
            set { _brightness = value; }
        }

        private int _saturation;
        public int Saturation
        {
            get { return _saturation; }
            set { _saturation = value; }
        }

        private int _contrast;
        public int Contrast
        {
            get { return _contrast; }
            set { _contrast = value; }
        }

        private int _hue;
        public int Hue
        { 
            get { return _hue; }
            set { _hue = value; }
        }

        private int _sharpness;
        public int Sharpness
        {
            get { return _sharpness; }
            set { _sharpness = value; }
        }

        /// <summary>
        /// All five stay null until GenerateList runs, and none is parsed until GetImageProperty
        /// asks for it.
        /// </summary>
        private string _brightnessRange;
        private string _saturationRange;
        private string _contrastRange;
        private string _hueRange;
        private string _sharpnessRange;

        public ImageInfor(int brightness, int staturation, int contrast, int hue, int sharpness)
        {
            _brightness = brightness;
            _saturation = staturation;
            _contrast = contrast;
            _hue = hue;
            _sharpness = sharpness;
        }

        /// <summary>
        /// Overwrites all five ranges together. Pass each one as two integers joined by '|', such
        /// as "0|100".
        /// </summary>
        public void GenerateList(string brightnessRange, string saturationRange, string contrastRange, string hueRange, string sharpnessRange)
        {
            _brightnessRange = brightnessRange;
            _saturationRange = saturationRange;
            _contrastRange = contrastRange;
            _hueRange = hueRange;
            _sharpnessRange = sharpnessRange;
        }

        public int[] GetImageProperty(ImagePropertyType propertyType)
        {
            string range = null;

            switch (propertyType)
            {
                case ImagePropertyType.Brightness:
                    range = _brightnessRange;
                    break;
                case ImagePropertyType.Contrast:
                    range = _contrastRange;
                    break;
                case ImagePropertyType.Hue:
                    range = _hueRange;
                    break;
                case ImagePropertyType.Saturation:
                    range = _saturationRange;
                    break;
                case ImagePropertyType.Sharpness:
                    range = _sharpnessRange;
                    break;
                // An ImagePropertyType value not listed above returns null before any range is
                // read.
                default:
                    return null;
            }

            // "0|100" splits into "0" and "100". Input such as "50" or "0|50|100" gives a
            // different part count, so the method returns null.
            string[] rangeString = range.Split(new char[] { '|' });

            if (rangeString.Length == 2)
            {
                // Convert.ToInt32 throws FormatException when a part is not a whole number, as in
                // "0|abc".
                return new int[] { Convert.ToInt32(rangeString[0]), Convert.ToInt32(rangeString[1]) };
            }

            return null;
        }

        /// <summary>
        /// Produces one "Name-&gt;value" line per setting in a fixed order, such as
        /// "Brightness-&gt;50".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Brightness->" + _brightness);
            sb.AppendLine("Saturation->" + _saturation);
            sb.AppendLine("Contrast->" + _contrast);
            sb.AppendLine("Hue->" + _hue);
            sb.AppendLine("Sharpness->" + _sharpness);

            return sb.ToString();
        }

        public override bool Equals(object obj)
        {
            // Because of the direct cast, obj must be an ImageInfor; any other type throws
            // InvalidCastException.
            ImageInfor otherImageInfor = (ImageInfor) obj;
            if (this._brightness == otherImageInfor.Brightness &&
                this._contrast == otherImageInfor.Contrast &&
                this._hue == otherImageInfor.Hue &&
                this._saturation == otherImageInfor.Saturation &&
                this._sharpness == otherImageInfor.Sharpness)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return _brightness ^ (_saturation << 8) ^ (_contrast << 16) ^ (_hue << 24) ^ _sharpness;
        }
    }
}
