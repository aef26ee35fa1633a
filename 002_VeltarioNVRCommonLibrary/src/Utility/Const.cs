using System.Windows.Media;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// Shared settings of the client: the sound-wave helper program (its file and process name, set
    /// per product by Environments), whether the service is still starting, and the colours of active
    /// video-analytics zones and object boundaries.
    /// </summary>
    public static class Const
    {
        public static string SOUND_WAVE = "SoundWave.exe";
        public static string SOUND_WAVE_1 = "SoundWave";

        /// <summary>
        /// True while the NVR service is starting; the sound-wave and heartbeat steps wait for it.
        /// </summary>
        public static bool ServiceStatu;

        // Properties, not fields: a static field of a WPF type keeps Mono (no WPF) from loading the class.
        public static Color VI_DETECT_ZONE_ACTIVE_BORDER_COLOR { get { return Colors.Yellow; } }
        public static Color VI_OBJECT_ACTIVE_BOUNDARY_ACTIVE_BORDER_COLOR { get { return Colors.Red; } }
    }
}
