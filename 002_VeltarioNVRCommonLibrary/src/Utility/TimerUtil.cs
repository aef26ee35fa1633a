using System.Threading;
using System.Timers;

using Veltario.NVR.CommonLibrary.Utility;


namespace Veltario.NVR.CommonLibrary.Utility
{
    public class TimerUtil
    {
        #region windows.form.timer
        /// <summary>
        /// start the timer
        /// </summary>
        /// <param name="tmr"></param>
        public static void Start(System.Windows.Forms.Timer tmr)
        {
            if (tmr != null)
            {
                tmr.Enabled = true;
                tmr.Start();
            }
        }
        /// <summary>
        /// stop the timer
        /// </summary>
        /// <param name="tmr"></param>
        public static void Stop(System.Windows.Forms.Timer tmr)
        {
            if (tmr != null)
            {
                tmr.Stop();
                tmr.Enabled = false;
            }
        }

        /// <summary>
        /// Restart the timer
        /// </summary>
        /// <param name="tmr"></param>
        public static void ReStart(System.Windows.Forms.Timer tmr)
        {
            if (tmr != null)
            {
                if (!tmr.Enabled)
                    tmr.Enabled = true;
                tmr.Stop();
                tmr.Start();
            }
        }
        #endregion //windows.form.timer

        #region system.timers.timer
        /// <summary>
        /// start the timer
        /// </summary>
        /// <param name="tmr"></param>
        public static void Start(System.Timers.Timer tmr)
        {
            if (tmr != null)
            {
                tmr.Enabled = true;
                tmr.Start();
            }
        }
        /// <summary>
        /// stop the timer
        /// </summary>
        /// <param name="tmr"></param>
        public static void Stop(System.Timers.Timer tmr)
        {
            if (tmr != null)
            {
                tmr.Stop();
                tmr.Enabled = false;
            }
        }

        /// <summary>
        /// Restart the timer
        /// </summary>
        /// <param name="tmr"></param>
        public static void ReStart(System.Timers.Timer tmr)
        {
            if (tmr != null)
            {
                if (!tmr.Enabled)
                    tmr.Enabled = true;
                tmr.Stop();
                tmr.Start();
            }
        }
        #endregion //system.timers.timer
    }
}
