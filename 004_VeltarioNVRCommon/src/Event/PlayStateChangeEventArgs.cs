/*
 * EventArgs subclass that holds one PlayStateType given to the constructor and returns it
 * unchanged from the CurrentPlaySate getter.
 */
using System;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Event
{
    public class PlayStateChangeEventArgs:EventArgs 
    {
        private PlayStateType _playState;

        public PlayStateChangeEventArgs(PlayStateType playState)
        {
            this._playState = playState;
        }

        public PlayStateType CurrentPlaySate
        {
            get 
            {
                return _playState; 
            }
        }
    }
}
