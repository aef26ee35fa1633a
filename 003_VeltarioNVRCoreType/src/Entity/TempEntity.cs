/*
 * Pairs a numeric server id with a server date and time. It stores them with no checks, and the
 * date starts as DateTime.MinValue.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    public class TempEntity
    {
        private long serverId;

        public long ServerId
        {
            get { return serverId; }
            set { serverId = value; }
        }
        private DateTime serverDateTime;

        public DateTime ServerDateTime
        {
            get { return serverDateTime; }
            set { serverDateTime = value; }
        }
    }
}
