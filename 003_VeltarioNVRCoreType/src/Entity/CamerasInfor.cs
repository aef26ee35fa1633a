/*
 * Groups a list of recorder cameras with a begin time and an end time, and can travel wherever a
 * BaseEntity is expected. Nothing here checks that the begin time precedes the end time.
 */
using System;
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class CamerasInfor : BaseEntity
    {
        /// <summary>
        /// Starts null, so callers must assign a list before adding cameras to it.
        /// </summary>
        private List<NVRCameraInfor> cameraList;

        public List<NVRCameraInfor> CameraList
        {
            get { return cameraList; }
            set { cameraList = value; }
        }
        private DateTime beginDateTime;

        public DateTime BeginDateTime
        {
            get { return beginDateTime; }
            set { beginDateTime = value; }
        }
        private DateTime endDateTime;

        public DateTime EndDateTime
        {
            get { return endDateTime; }
            set { endDateTime = value; }
        }
    }
}
