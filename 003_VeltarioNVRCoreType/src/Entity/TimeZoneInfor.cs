/*
 * Describes one selectable time zone: a display name, an index kept as a string, and two flags.
 * One flag says whether the zone supports daylight saving and the other whether daylight saving is
 * on. Nothing here stops DaylightSaving being true while SupportDaylightSaving is false.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    public class TimeZoneInfor
    {
        private string disPlayName;

        public string DisPlayName
        {
            get { return disPlayName; }
            set { disPlayName = value; }
        }
        private bool supportDaylightSaving;

        public bool SupportDaylightSaving
        {
            get { return supportDaylightSaving; }
            set { supportDaylightSaving = value; }
        }
        private string index;

        public string Index
        {
            get { return index; }
            set { index = value; }
        }
        private bool daylightSaving;

        public bool DaylightSaving
        {
            get { return daylightSaving; }
            set { daylightSaving = value; }
        }
    }
}
