namespace Veltario.NVR.CoreType.Enums
{
    public enum RequestType
    {
        Set,
        Get
    }
}
