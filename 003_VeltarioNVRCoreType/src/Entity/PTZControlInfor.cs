/*
 * Carries one pan-tilt-zoom command to be applied to a set of channels: the move and return
 * indexes, zoom, auto-focus, and how long the effect lasts, plus the target channel ids and their
 * count.
 */
namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// 冻结某个channel控制ptz所造成的影响,时长
    /// </summary>
    public class PTZControlInfor
    {
        private int move_pidx;
        private int ret_pidx;
        private int zoom;
        private int auto_focus;
        private int duration;
        /// <summary>
        /// NVR控制的所有channel
        /// </summary>
        private int[] cameras = new int[1];
        /// <summary>
        /// Num is stored apart from Cameras.Length and this class does not keep them in step. The
        /// default array holds a single channel 0 while Num starts at 0, so senders must set both.
        /// </summary>
        private int num;

        public int Move_pidx
        {
            get
            {
                return move_pidx;
            }
            set
            {
                move_pidx = value;
            }
        }

        public int Ret_pidx
        {
            get
            {
                return ret_pidx;
            }
            set
            {
                ret_pidx = value;
            }
        }

        public int Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                zoom = value;
            }
        }

        public int Auto_focus
        {
            get
            {
                return auto_focus;
            }
            set
            {
                auto_focus = value;
            }
        }

        public int Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }
        /// <summary>
        /// 执行上面动作的全部channel
        /// </summary>
        public int[] Cameras
        {
            get { return cameras; }
            set { cameras = value; }
        }
        /// <summary>
        /// 执行上面动作的channel数目
        /// </summary>
        public int Num
        {
            get { return num; }
            set { num = value; }
        }
    }
}
