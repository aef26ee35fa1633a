/*
 * Carries no data; raising it with an instance is the whole signal.
 */
namespace Veltario.NVR.Common.Event
{
    public class LoginReadEmapConfigInfoEventArgs
    {
        public LoginReadEmapConfigInfoEventArgs()
        {
        }
    }
}
