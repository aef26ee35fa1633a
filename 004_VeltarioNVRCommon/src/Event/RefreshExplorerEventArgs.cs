/*
 * Event payload naming which explorer type to refresh; the value is set once in the constructor
 * and only read afterwards.
 */
using System;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Event
{
    public class RefreshExplorerEventArgs : EventArgs
    {
        private ExplorerType _explorerType;

        public RefreshExplorerEventArgs(ExplorerType explorerType)
        {
            _explorerType = explorerType;
        }

        public ExplorerType ExplorerType
        {
            get
            {
                return _explorerType;
            }
        }
    }
}
