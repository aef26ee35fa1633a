namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// Window messages that a control's WndProc handles.
    /// </summary>
    public enum WindowsMessageType
    {
        PAINT = 0x000F
    }
}
