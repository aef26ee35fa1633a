using System;
using System.Collections.Generic;
using ENTITY = Veltario.NVR.CoreType.Entity;

namespace Veltario.NVR.Common.Event
{
    /// <summary>
    /// Provide the event args of drop event.
    /// </summary>
    public class DropCameraEventArgs : EventArgs
    {
        private int _viewIndex;
        private Veltario.NVR.CoreType.Entity.CameraInfor _dropedCamera = new Veltario.NVR.CoreType.Entity.CameraInfor();
        private List<string> _usedInfors = new List<string>();
        bool _autoPlay = true;
        int _tkbValue = -1;

        public DropCameraEventArgs(int viewIndex, Veltario.NVR.CoreType.Entity.CameraInfor dropedCamera, List<string> usedInfors)
        {
            _viewIndex = viewIndex;
            _dropedCamera = dropedCamera;
            _usedInfors = usedInfors;
        }

        /// <summary>
        /// Get the view index of the view port that camera be dropped on.
        /// </summary>
        public int ViewIndex
        {
            get { return _viewIndex; }
        }

        /// <summary>
        /// Get the camera which be dragged.
        /// </summary>
        public Veltario.NVR.CoreType.Entity.CameraInfor DropedCamera
        {
            get { return _dropedCamera; }
        }

        /// <summary>
        /// Get the stream guids which are playing under the stream server.
        /// </summary>
        public List<string> UsedInfors
        {
            get { return _usedInfors; }
        }

        /// <summary>
        /// Indicate whether the video should play when front-end by call VideoInfo.Play(true) or not.
        /// </summary>
        public bool AutoPlay
        {
            get { return _autoPlay; }
            set { _autoPlay = value; }
        }

        public int TkbValue
        {
            get { return _tkbValue; }
            set { _tkbValue = value; }
        }

    }
}
