using System.Windows.Forms;

namespace Veltario.NVR.OptimusPrime.Base
{
    /// <summary>
    /// Base of every form that talks to the request bus: requests go out with the form as sender, and the
    /// answers and domain push messages come back to it through these two hooks.
    /// </summary>
    public class BizFormBase : Form
    {
        /// <summary>
        /// Receives the answer to request <paramref name="did"/>; a form that sends requests overrides it.
        /// </summary>
        public virtual void LoadData(int did, object data)
        {
        }

        /// <summary>
        /// Receives a message pushed by the domain server; the main console overrides it.
        /// </summary>
        public virtual void DomainMessageProcess(object message)
        {
        }
    }
}
