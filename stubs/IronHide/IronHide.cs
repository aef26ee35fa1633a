/*
 * Stand-in for IronHide.dll, the client's request bus to its NVR servers, which the client loads by
 * reflection (Environments.DLL_IRONHIDE) and which can't be had here. A form sends a request with
 * Dispatcher.SendRequest(form, did, serverId, crossDomain, args); the answer comes back to that form
 * through its LoadData(did, data), which Receiver.CallBackLoadDataByReflect calls on the form's own
 * thread: the form that last sent a request of that did, or else Receiver.Sender, the form that sent
 * last. The stand-in NVRs answer no request kind yet, so a request only registers its sender.
 * Receiver.Process takes the joystick's messages that a window gets (FloatWindow's WM_USER + 1); no
 * joystick stands here, so none of them carries a command.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Veltario.NVR.IronHide
{
    public static class Dispatcher
    {
        public static void SendRequest(Form sender, int did, string serverId, bool crossDomain, object[] args)
        {
            Receiver.Register(did, sender);
        }
    }

    public static class Receiver
    {
        private static readonly Dictionary<int, Form> Senders = new Dictionary<int, Form>();

        public static Form Sender { get; set; }

        internal static void Register(int did, Form sender)
        {
            lock (Senders)
                Senders[did] = sender;
            Sender = sender;
        }

        public static void Process(ref Message m)
        {
        }

        public static void CallBackLoadDataByReflect(int did, object data)
        {
            Form target;
            lock (Senders)
                if (!Senders.TryGetValue(did, out target) || target.IsDisposed) target = Sender;
            MethodInfo loadData = target == null ? null : target.GetType().GetMethod("LoadData", new[] { typeof(int), typeof(object) });
            if (loadData == null || target.IsDisposed) return;
            if (target.InvokeRequired)
                target.BeginInvoke(new MethodInvoker(() => loadData.Invoke(target, new[] { did, data })));
            else
                loadData.Invoke(target, new[] { did, data });
        }
    }
}
