namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// Why an EnhancedTrackBar refused a cue point (raised as an int by CuePointFailure): IN at or after OUT, or OUT at or before IN
    /// </summary>
    public enum SliderCueState
    {
        CuePointIsIN,
        CueIOutIsIN
    }
}
