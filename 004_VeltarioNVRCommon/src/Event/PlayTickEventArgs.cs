using System;

namespace Veltario.NVR.Common.Event
{
    public delegate void PlayTickEventHandler(object sender, PlayTickEventArgs e);

    /// <summary>
    /// The current play time of each cell of a playback view, by cell index.
    /// </summary>
    public class PlayTickEventArgs : EventArgs
    {
        public PlayTickEventArgs(string[] playTimes)
        {
            PlayTimes = playTimes;
        }

        public string[] PlayTimes { get; private set; }
    }
}
