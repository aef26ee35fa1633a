/*
 * Stand-in for IronHide.dll, the client's request bus to its NVR servers, which the client loads by
 * reflection (Environments.DLL_IRONHIDE) and which can't be had here. A form sends a request with
 * Dispatcher.SendRequest(form, did, serverId, crossDomain, args); the answer comes back to that form
 * through its LoadData(did, data), which Receiver.CallBackLoadDataByReflect calls on the form's own
 * thread: the form that last sent a request of that did, or else Receiver.Sender, the form that sent
 * last. Of the stand-in NVRs (the domain's data file Domain/Domain.xml beside this assembly), a
 * camera's preset list (did 10, args { cameraId }) is answered: a PresetListInfor of the camera's
 * Preset elements, or -1 for a camera the NVR doesn't have; an NVR's alarm rules (did 40, args
 * { -1 }, all of them) are answered with a RuleInfor for each of its Rule elements (id, name and
 * the actions, RuleActionType names). The PTZ moves the cameras are sent (9, go
 * to a preset 12) have no device here to act on and no answer; other kinds only register the sender.
 * Receiver.Process takes the joystick's messages that a window gets (FloatWindow's WM_USER + 1); no
 * joystick stands here, so none of them carries a command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.IronHide
{
    public static class Dispatcher
    {
        private const int PRESET_LIST = 10;
        private const int RULE_LIST = 40;

        public static void SendRequest(Form sender, int did, string serverId, bool crossDomain, object[] args)
        {
            Receiver.Register(did, sender);
            if (did == PRESET_LIST)
                ThreadPool.QueueUserWorkItem(state => Receiver.Answer(did, Presets(serverId, (int)args[0])));
            else if (did == RULE_LIST)
                ThreadPool.QueueUserWorkItem(state => Receiver.Answer(did, Rules(serverId)));
        }

        private static IEnumerable<XElement> Server(string serverId)
        {
            string data = Path.Combine(Path.GetDirectoryName(typeof(Dispatcher).Assembly.Location), "Domain", "Domain.xml");
            return XElement.Load(data).Elements("Server").Where(s => (string)s.Attribute("id") == serverId);
        }

        private static object Rules(string serverId)
        {
            var rules = new List<RuleInfor>();
            foreach (XElement rule in Server(serverId).Elements("Rule"))
                rules.Add(new RuleInfor
                {
                    RuleId = (int)rule.Attribute("id"),
                    RuleName = (string)rule.Attribute("name"),
                    ActionList = ((string)rule.Attribute("actions")).Split(' ').Select(a => (RuleActionType)Enum.Parse(typeof(RuleActionType), a)).ToList()
                });
            return rules;
        }

        private static object Presets(string serverId, int cameraId)
        {
            XElement camera = Server(serverId).Elements("Camera").FirstOrDefault(c => (int)c.Attribute("id") == cameraId);
            if (camera == null) return -1;
            var list = new PresetListInfor { CameraId = cameraId };
            foreach (XElement preset in camera.Elements("Preset"))
                list.PresetList.Add(new PresetInfor { Index = (int)preset.Attribute("id"), PresetName = (string)preset.Attribute("name") });
            return list;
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

        public static void Process(ref System.Windows.Forms.Message m)
        {
        }

        private static Form Target(int did)
        {
            Form target;
            lock (Senders)
                if (!Senders.TryGetValue(did, out target) || target.IsDisposed) target = Sender;
            return target;
        }

        /// <summary>
        /// An answer from the stand-in's own thread waits for the form's window, so that it reaches the
        /// form on the form's thread (a form just made sends its request before it is shown).
        /// </summary>
        internal static void Answer(int did, object data)
        {
            Form target = Target(did);
            while (target != null && !target.IsHandleCreated && !target.IsDisposed) Thread.Sleep(10);
            if (target == null || target.IsDisposed) return;
            try { target.BeginInvoke(new MethodInvoker(() => CallBackLoadDataByReflect(did, data))); } catch (InvalidOperationException) { }
        }

        public static void CallBackLoadDataByReflect(int did, object data)
        {
            Form target = Target(did);
            MethodInfo loadData = target == null ? null : target.GetType().GetMethod("LoadData", new[] { typeof(int), typeof(object) });
            if (loadData == null || target.IsDisposed) return;
            if (target.InvokeRequired)
                target.BeginInvoke(new MethodInvoker(() => loadData.Invoke(target, new[] { did, data })));
            else
                loadData.Invoke(target, new[] { did, data });
        }
    }
}
