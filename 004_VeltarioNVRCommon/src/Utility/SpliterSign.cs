namespace Veltario.NVR.Common.Utility
{
    /// <summary>
    /// Separators of the file items and cue points ("srv:cam:y:m:d:h:min", "hh:mm:ss").
    /// </summary>
    public static class SpliterSign
    {
        public const char SPLITE_SIGN_COLON = ':';
    }
}
