/*
 * Event payload for a click that moves the selection between view indexes, carrying the previous
 * and new index plus a server id and a camera id. All four values are set once in the constructor
 * and exposed read-only.
 */
using System;
using Veltario.NVR.CommonLibrary.Controls;

namespace Veltario.NVR.Common.Event
{
    public class ViewClickEvnetArgs : EventArgs
    {
        private int _newIndex;
        private int _oldIndex;

        private string _serverId;
        private int _cameraId;

        /// <summary>
        /// The constructor takes the old index before the new one, the reverse of the field order
        /// above.
        /// </summary>
        public ViewClickEvnetArgs(int oldIndex, int newIndex, string serverId, int cameraId)
        {
            _oldIndex = oldIndex;
            _newIndex = newIndex;

            _serverId = serverId;
            _cameraId = cameraId;
        }

        public int OldIndex
        {
            get
            {
                return _oldIndex;
            }
        }
        public int NewIndex
        {
            get
            {
                return _newIndex;
            }
        }

        public string ServerId
        {
            get 
            {
                return _serverId; 
            }
        }

        public int CameraId
        {
            get
            {
                return _cameraId;
            }
        }
    }
}
