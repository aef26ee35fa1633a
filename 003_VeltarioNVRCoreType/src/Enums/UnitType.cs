/*
 * Time units of the instant-playback menu items, whose names are the unit's name. The upper-case
 * spellings share the value, and so the name, of Second and Minute.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum UnitType
    {
        Second = 0, SECOND = Second,
        Minute = 1, MINUTE = Minute,
        Hour = 2
    }
}
