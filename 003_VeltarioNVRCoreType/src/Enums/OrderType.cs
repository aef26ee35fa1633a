namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// Navigation positions First, Previous (also Prev), Next and Last, numbered 0 to 3, and the
    /// sort orders ASC and DESC.
    /// </summary>
    public enum OrderType
    {
        First,
        Previous,
        Next,
        Last,
        Prev = Previous,
        ASC = 4,
        DESC = 5
    }
}
