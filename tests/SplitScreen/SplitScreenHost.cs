using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.OptimusPrime.Base;
using Xunit;
using Xunit.Abstractions;
using Env = Veltario.NVR.Common.Biz.Environments;

[assembly: TestCollectionOrderer("Tests.SplitScreen.SplitScreenLast", "Tests")]

namespace Tests.SplitScreen
{
    /// <summary>
    /// The example client's main form (Example/Program.cs) after a login to the stand-in domain through its
    /// login window, which fetches the domain's files; the live view shows the domain's default view of its cameras.
    /// </summary>
    public class SplitScreenHost : Tests.Environments.EnvironmentsHost, IDisposable
    {
        public readonly BizFormBase Main;
        public readonly DivisionView Division;
        public readonly DivisionControl ToolBar;

        public SplitScreenHost()
        {
            Env.InitialViewControlPool(16, 4, 2);
            Main = Veltario.NVR.Example.Program.CreateMainForm();
            Main.Size = new System.Drawing.Size(1000, 800);
            Division = Main.Controls.OfType<DivisionView>().Single();
            ToolBar = Main.Controls.OfType<DivisionControl>().Single();
            Main.Show();

            // The login window as the example opens it at a first start; the login registers the main window for the domain's messages.
            Form login = Veltario.NVR.Example.Program.OpenLoginWindow(Main);
            login.Show();
            Ui.Pump(100);
            login.Controls.Find("cbbServers", true)[0].Text = "127.0.0.1";
            login.Controls.Find("txbUserName", true)[0].Text = "admin";
            login.Controls.Find("txbPassword", true)[0].Text = "admin";
            ((Button)login.Controls.Find("btnLogin", true)[0]).PerformClick();
            Assert.Equal(DialogResult.OK, login.DialogResult);
            login.Close();
            Assert.Equal(2, Env.LoginServers.Count);
            Ui.PumpUntil(() => Division.CurrentView != null && Division.Vcts.TrueForAll(v => v.Tag == null || v.CurrentConnectState == ConnectStateType.CONNECT_SUCCESS), 30000);
        }

        /// <summary>Logs out and leaves the environment as the login found it; the hidden form stays, as its views keep listening.</summary>
        public new void Dispose()
        {
            Division.UninitializeControl();
            Main.Hide();
            SystemUtil.LogoutNVRServer();
            SystemUtil.LogoutDomainServer();
            foreach (var server in Env.AllServers.ToArray()) Env.RemoveServer(server.ServerId);
            Env.MainForm = null;
            base.Dispose();
        }
    }

    [CollectionDefinition("SplitScreen")]
    public class SplitScreenCollection : ICollectionFixture<SplitScreenHost>
    {
    }

    /// <summary>
    /// The split-screen tests run after the others: their views keep listening to the environment, and
    /// the first environment of the process gets the fonts file.
    /// </summary>
    public class SplitScreenLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName == "SplitScreen" ? 1 : 0);
        }
    }

    /// <summary>Runs the message loop while a test waits, and answers the modal windows that a step opens.</summary>
    public static class Ui
    {
        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static void PumpUntil(Func<bool> done, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }

        /// <summary>Once a form of type T (and of that type name, when given) opens, hands it to answer (which closes it).</summary>
        public static void Answer<T>(Action<T> answer, string typeName = null) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                    if (form is T && form.Visible && (typeName == null || form.GetType().Name == typeName))
                    {
                        timer.Dispose();
                        answer((T)form);
                        return;
                    }
            };
            timer.Start();
        }

        /// <summary>The control's children and theirs.</summary>
        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in All(child)) yield return inner;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Raises a protected On* handler of the control's own type, as the user's action would.</summary>
        public static void Raise(Control control, string handler, EventArgs e)
        {
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        public static void Click(Control control)
        {
            Tests.CommonLibrary.Ui.Click(control);
        }
    }
}
