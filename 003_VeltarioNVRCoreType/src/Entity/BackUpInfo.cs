/*
 * Tracks one camera's backup job: the camera, the file list, the time span, the sizes and a
 * progress string. Setting BakedSize recomputes the progress text from BakedSize and TotalSize, so
 * TotalSize must be set first.
 */
using System;
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class BackUpInfo
    {
        public BackUpInfo()
        {
        }

        private int cameraId;
        private string cameraName;
        private double size;
        /// <summary>
        /// Starts empty and is returned by reference, so files added through the getter go into
        /// this job directly.
        /// </summary>
        private List<string> fileList = new List<string>();
        private DateTime startTime;
        private DateTime endTime;
        private string progess;

        public string Progess
        {
            get { return progess; }
            set { progess = value; }
        }

        public int CameraId
        {
            get { return cameraId; }
            set { cameraId = value; }
        }

        public string CameraName
        {
            get { return cameraName; }
            set { cameraName = value; }
        }

        public double Size
        {
            get { return size; }
            set { size = value; }
        }

        public List<string> FileList
        {
            get { return fileList; }
            set { fileList = value; }
        }

        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        /// <summary>
        /// Setting TotalSize alone does not refresh Progess; only the BakedSize setter does.
        /// </summary>
        private long _totalSize;
        public long TotalSize
        {
            get { return _totalSize; }
            set { _totalSize = value; }
        }

        private long _bakedSize;
        public long BakedSize
        {
            get { return _bakedSize; }
            set
            {
                _bakedSize = value;
                // When TotalSize is 0 the division is skipped and Progess keeps its previous text,
                // which starts null.
                if (_totalSize != 0)
                {
                    // The ratio is truncated, not rounded. For example, 333 of 1000 gives 33.3,
                    // which is cast to 33, so Progess becomes "33%".
                    progess = ((int)((double)_bakedSize / (double)TotalSize * 100)).ToString() + "%";
                }
            }
        }
    }
}
