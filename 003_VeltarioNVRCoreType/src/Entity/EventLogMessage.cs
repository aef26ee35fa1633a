/*
 * Wraps a batch of LogInfor entries as one message, and the list starts empty, not null, unless a
 * caller replaces it.
 */
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class EventLogMessage
    {
        private List<LogInfor> _eventLogs = new List<LogInfor>();

        public List<LogInfor> EventLogs
        {
            get { return _eventLogs; }
            set { _eventLogs = value; }
        }
    }
}
