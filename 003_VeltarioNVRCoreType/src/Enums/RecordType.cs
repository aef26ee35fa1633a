/*
 * Recording modes numbered 0 to 4; Always is the default and None comes last.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum RecordType
    {
        Always, //24 Hours, All day
        Motion,
        Event, //{Motion OR AlarmRule}
        NoVideo,
        /// <summary>
        /// For CoreData to filter camera
        /// </summary>
        None
    }
}
