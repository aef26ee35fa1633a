using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Env = Veltario.NVR.Common.Biz.Environments;
using Veltario.NVR.Common.Forms;

namespace Tests.Login
{
    /// <summary>
    /// Plays the host of the login: a main console window as Env.MainForm, the forms under
    /// test found by control name, the message loop pumped while the domain's answers arrive, and
    /// every message box (MessageFrom) answered from a timer, keeping its text.
    /// </summary>
    sealed class LoginDriver : IDisposable
    {
        public readonly MainConsoleBase Main = new MainConsoleBase();
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };

        public LoginDriver()
        {
            Env.MainForm = Main;
            Env.MainHandle = Main.Handle;
            closer.Tick += delegate { AnswerMessageBoxes(); };
            closer.Start();
        }

        private void AnswerMessageBoxes()
        {
            foreach (MessageFrom box in Application.OpenForms.OfType<MessageFrom>().Where(f => f.Visible).ToList())
            {
                Messages.Add(((Control)typeof(MessageFrom).GetField("lblMessage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).Text);
                box.DialogResult = Answer;
            }
        }

        public static T Get<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public void Click(Control form, string name)
        {
            Get<Button>(form, name).PerformClick();
            Pump(50);
        }

        /// <summary>Runs the message loop for a while, or until the condition holds.</summary>
        public static void Pump(int milliseconds, Func<bool> until = null)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds && (until == null || !until()))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            closer.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            Env.MainForm = null;
        }
    }
}
