namespace Veltario.NVR.Common.Utility
{
    /// <summary>
    /// Named message ids for AlarmBox.Show: each shows the language text AB_&lt;id&gt;.
    /// </summary>
    public static class AlarmMessage
    {
        public const int SF_NO_USBDEVICE = 9001;
        public const int SF_OPEN_DIRECTORY_FAIL = 9002;
        public const int CO_INPUT_FILENAME = 9003;
        public const int IDS_CONFIRM_OVERWRITE_FILE = 9004;
        public const int PleaseInstallDShowToPlayRecord = 9005;
    }
}
