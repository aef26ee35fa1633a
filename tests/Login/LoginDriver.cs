using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Env = Veltario.NVR.Common.Biz.Environments;
using Veltario.NVR.Common.Forms;

namespace Tests.Login
{
    /// <summary>
    /// Plays the host of the login: a main console window as Env.MainForm, and every message box
    /// (MessageFrom) answered, keeping its text.
    /// </summary>
    sealed class LoginDriver : IDisposable
    {
        public readonly MainConsoleBase Main = new MainConsoleBase();
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        private readonly DialogDriver closer;

        public LoginDriver()
        {
            Env.MainForm = Main;
            Env.MainHandle = Main.Handle;
            closer = new DialogDriver().On<MessageFrom>(box =>
            {
                Messages.Add(Ui.Field<Control>(box, "lblMessage").Text);
                box.DialogResult = Answer;
            });
        }

        public void Click(Control form, string name)
        {
            Ui.Find<Button>(form, name).PerformClick();
            Ui.Pump(50);
        }

        public void Dispose()
        {
            closer.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            Main.Dispose();
            Env.MainForm = null;
        }
    }
}
