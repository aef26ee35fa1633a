/*
 * Converts an image index property for the designer grid. On display, -1 becomes "(none)" and any
 * other value becomes its ToString text. Text typed into the grid is turned back into a number.
 */
using System;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.I18N;
using Veltario.NVR.CommonLibrary.Controls;
using System.ComponentModel;

namespace Veltario.NVR.Common.Controls
{
    class ImageTypeConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // destinationType is not checked here, so every value is returned as its string form.
            if (value.ToString() == "-1")
            {
                return "(none)";
            }
            else
            {
                return value.ToString();
            }
        }

        public override bool CanConvertTo(ITypeDescriptorContext context,
            System.Type destinationType)
        {
            if (destinationType == typeof(string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                // Text containing NONE in any letter case, such as "(none)", or empty text gives
                // -1. Otherwise "12" gives 12 as a short, and non-numeric or out-of-range text
                // makes Convert.ToInt16 throw.
                if (value.ToString().ToUpper().IndexOf("NONE") >= 0 || value.ToString().Length == 0) return -1;
                else return Convert.ToInt16(value.ToString());
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
