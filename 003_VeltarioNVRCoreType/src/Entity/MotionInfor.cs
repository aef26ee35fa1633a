/*
 * Describes one motion-detection window on a camera image: whether it is on, its name, its
 * rectangle as X, Y, Width and Height, and the percentage and sensitivity thresholds. It is marked
 * serializable so whole instances can be copied or stored with binary serialization.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    [Serializable]
    public class MotionInfor
    {
        #region Field
        /// <summary>
        /// A new window starts disabled with percentage 0. The other fields start at their type
        /// defaults, so the name is null.
        /// </summary>
        private bool _enabled = false;
        private string _windowName;
        private int _x;
        private int _y;
        private int _width;
        private int _height;
        private int _percentage = 0;
        private int _sensitivity;
        #endregion

        #region Property
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public string WindowName
        {
            get { return _windowName; }
            set { _windowName = value; }
        }

        public int X
        {
            get { return _x; }
            set { _x = value; }
        }

        public int Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public int Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }

        public int Sensitivity
        {
            get { return _sensitivity; }
            set { _sensitivity = value; }
        }
        #endregion
    }
}
