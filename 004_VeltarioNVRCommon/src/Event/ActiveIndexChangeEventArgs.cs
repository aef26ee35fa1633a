using System;

namespace Veltario.NVR.Common.Event
{
    public delegate void ActiveIndexChangeEventHandler(object sender, ActiveIndexChangeEventArgs e);

    /// <summary>
    /// The page index a page control left and the one it moved to.
    /// </summary>
    public class ActiveIndexChangeEventArgs : EventArgs
    {
        public ActiveIndexChangeEventArgs(int oldIndex, int newIndex)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }

        public int OldIndex { get; private set; }

        public int NewIndex { get; private set; }
    }
}
