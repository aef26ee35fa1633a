/*
 * Argument type with only an empty constructor and no data; it does not derive from EventArgs.
 */
using Veltario.NVR.CoreType.Entity;

namespace Veltario.NVR.Common.Event
{
    public class LogoutRecordEmapEventArgs
    {
        public LogoutRecordEmapEventArgs() 
        {
        }
    }
}
