namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// Icon sets of the server/camera trees, as SystemUtil.GeneratImageList numbers them: server
    /// icons (0), camera icons (1) and the icons of cameras out of service (3).
    /// </summary>
    public enum EnumImageType
    {
        EnumServerOff = 0,
        EnumWhole = 1,
        EnumCameraService = 3
    }
}
