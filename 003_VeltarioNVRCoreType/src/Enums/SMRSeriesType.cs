/*
 * Product series of the recorder the client runs on.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum SMRSeriesType
    {
        SMR5000,
        SMR6000,
        SMR8000,
        SMR8000U,
        NVR2000,
        NVR2100
    }
}
