/*
 * Carries three integers for a view-control event; they are fixed at construction and exposed
 * read-only as ViewIndex, FileIndex and DownGuage, with no range checks.
 */
using System;

namespace Veltario.NVR.Common.Event
{
    public class ViewControlEventArgs : EventArgs
    {
        int _viewIndex;
        int _fileIndex;
        int _downGuage;

        public ViewControlEventArgs(int viewIndex, int fileIndex, int downGuage)
        {
            _viewIndex = viewIndex;
            _fileIndex = fileIndex;
            _downGuage = downGuage;
        }

        public int ViewIndex {
            get { return _viewIndex; }
        }

        public int FileIndex {
            get { return _fileIndex; }
        }

        public int DownGuage {
            get { return _downGuage; }
        }
    }
}
