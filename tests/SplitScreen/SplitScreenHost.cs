using System;
using System.Collections.Generic;
using System.Linq;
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
            var login = Veltario.NVR.Example.Program.OpenLoginWindow(Main);
            login.Show();
            Ui.Pump(100);
            Ui.Find<Control>(login, "cbbServers").Text = "127.0.0.1";
            Ui.Find<Control>(login, "txbUserName").Text = "admin";
            Ui.Find<Control>(login, "txbPassword").Text = "admin";
            Ui.Find<Button>(login, "btnLogin").PerformClick();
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
}
