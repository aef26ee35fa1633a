/*
 * EventArgs subclass that carries one VideoStationInfor. The value is set in the constructor and
 * exposed only through a getter, so handlers cannot replace the payload.
 */
using System;
using Veltario.NVR.CoreType.Entity;

namespace Veltario.NVR.Common.Event
{
    public class LoadVideoStationInforToUIEventArgs:EventArgs 
    {
        private VideoStationInfor _videoStationInfor;

        public LoadVideoStationInforToUIEventArgs(VideoStationInfor videoStationInfor)
        {
            this._videoStationInfor = videoStationInfor;
        }

        public VideoStationInfor VideoStationInfor
        {
            get
            {
                return this._videoStationInfor;
            }
        }

    }
}
