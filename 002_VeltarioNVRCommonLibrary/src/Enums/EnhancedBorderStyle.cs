namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// Border styles of the Enhanced controls: the 3D styles drawn by ControlPaint.DrawBorder3D and the flat ones drawn in a colour by ControlPaint.DrawBorder; Lowered (TimeUpDown) is the sunken 3D border
    /// </summary>
    public enum EnhancedBorderStyle
    {
        None,
        Adjust,
        Bump,
        Etched,
        Flat,
        Raised,
        RaisedInner,
        RaisedOuter,
        Sunken,
        SunkenInner,
        SunkenOuter,
        Dashed,
        Dotted,
        Inset,
        Outset,
        Solid,
        Lowered = Sunken
    }
}
