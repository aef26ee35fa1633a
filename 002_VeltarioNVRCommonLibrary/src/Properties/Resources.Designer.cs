namespace Veltario.NVR.CommonLibrary.Properties
{
    /// <summary>
    /// Strongly typed access to the bitmaps of Resources.resx (placeholders until the real images are
    /// dropped into src/Resources under the same names).
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("Veltario.NVR.CommonLibrary.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap backplay_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("backplay_1"); }
        }

        internal static System.Drawing.Bitmap backplay_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("backplay_2"); }
        }

        internal static System.Drawing.Bitmap backplay_disable
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("backplay_disable"); }
        }

        internal static System.Drawing.Bitmap capture_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("capture_1"); }
        }

        internal static System.Drawing.Bitmap capture_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("capture_2"); }
        }

        internal static System.Drawing.Bitmap cue_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cue_1"); }
        }

        internal static System.Drawing.Bitmap cue_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cue_2"); }
        }

        internal static System.Drawing.Bitmap cue_in_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cue_in_1"); }
        }

        internal static System.Drawing.Bitmap cue_in_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cue_in_2"); }
        }

        internal static System.Drawing.Bitmap cue_out_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cue_out_1"); }
        }

        internal static System.Drawing.Bitmap cue_out_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cue_out_2"); }
        }

        internal static System.Drawing.Bitmap frame_by_frame_disable
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("frame_by_frame_disable"); }
        }

        internal static System.Drawing.Bitmap frame_by_frame_hover
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("frame_by_frame_hover"); }
        }

        internal static System.Drawing.Bitmap frame_by_frame_normal
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("frame_by_frame_normal"); }
        }

        internal static System.Drawing.Bitmap key_frame_disable
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("key_frame_disable"); }
        }

        internal static System.Drawing.Bitmap key_frame_hover
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("key_frame_hover"); }
        }

        internal static System.Drawing.Bitmap key_frame_normal
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("key_frame_normal"); }
        }

        internal static System.Drawing.Bitmap keyboard
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("keyboard"); }
        }

        internal static System.Drawing.Bitmap loop_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("loop_1"); }
        }

        internal static System.Drawing.Bitmap loop_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("loop_2"); }
        }

        internal static System.Drawing.Bitmap loop_cancel_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("loop_cancel_1"); }
        }

        internal static System.Drawing.Bitmap loop_cancel_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("loop_cancel_2"); }
        }

        internal static System.Drawing.Bitmap next_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("next_1"); }
        }

        internal static System.Drawing.Bitmap next_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("next_2"); }
        }

        internal static System.Drawing.Bitmap next_disable
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("next_disable"); }
        }

        internal static System.Drawing.Bitmap pause_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pause_1"); }
        }

        internal static System.Drawing.Bitmap pause_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pause_2"); }
        }

        internal static System.Drawing.Bitmap play_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("play_1"); }
        }

        internal static System.Drawing.Bitmap play_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("play_2"); }
        }

        internal static System.Drawing.Bitmap play_disable
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("play_disable"); }
        }

        internal static System.Drawing.Bitmap previous_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("previous_1"); }
        }

        internal static System.Drawing.Bitmap previous_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("previous_2"); }
        }

        internal static System.Drawing.Bitmap previous_disable
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("previous_disable"); }
        }

        internal static System.Drawing.Bitmap real_time_disable
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("real_time_disable"); }
        }

        internal static System.Drawing.Bitmap real_time_hover
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("real_time_hover"); }
        }

        internal static System.Drawing.Bitmap real_time_normal
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("real_time_normal"); }
        }

        internal static System.Drawing.Bitmap save_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save_1"); }
        }

        internal static System.Drawing.Bitmap save_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save_2"); }
        }

        internal static System.Drawing.Bitmap stop_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("stop_1"); }
        }

        internal static System.Drawing.Bitmap stop_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("stop_2"); }
        }

        internal static System.Drawing.Bitmap stop_disable
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("stop_disable"); }
        }
    }
}
