namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// What an IPBox holds: an IP address (a first octet of 0 becomes 1) or a subnet mask
    /// </summary>
    public enum IPBoxType
    {
        IP,
        MASK
    }
}
