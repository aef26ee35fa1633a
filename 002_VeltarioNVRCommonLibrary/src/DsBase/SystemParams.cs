namespace Veltario.NVR.CommonLibrary.DsBase
{
    /// <summary>
    /// Fixed parameters of the video stream connection.
    /// </summary>
    public static class SystemParams
    {
        /// <summary>
        /// The NVR's HTTP port that a live stream is opened with.
        /// </summary>
        public const int PORT_NUMBER = 80;
    }
}
