using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.Sidewipe.DAO;
using Tests.Environments;
using Xunit;
using Env = Veltario.NVR.Common.Biz.Environments;

namespace Tests.Login
{
    /// <summary>
    /// Logging in to the stand-in domain of this machine (stubs/DomainUtility/Domain/Domain.xml: admin/admin,
    /// two NVRs with two cameras each) and the domain's messages, through the client's login window.
    /// </summary>
    public class LoginTests : IClassFixture<EnvironmentsHost>
    {
        private static readonly string DomainFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Domain", "Domain.xml");

        private static LoginWindowForSMR Open(string server, string user, string password)
        {
            var login = new LoginWindowForSMR(false);
            login.Show();
            Ui.Pump(100);
            Ui.Find<CustomComboBox>(login, "cbbServers").Text = server;
            Ui.Find<CustomTextBox>(login, "txbUserName").Text = user;
            Ui.Find<CustomTextBox>(login, "txbPassword").Text = password;
            return login;
        }

        private static void LogIn(LoginDriver driver)
        {
            LoginWindowForSMR login = Open("127.0.0.1", "admin", "admin");
            driver.Click(login, "btnLogin");
            Assert.Equal(DialogResult.OK, login.DialogResult);
        }

        /// <summary>The host's log out: the NVR connections, then the domain (once the domain's files are in).</summary>
        private static void LogOut()
        {
            Ui.PumpUntil(() => Env.JudgeWorkThreadCompleted(WorkThreadType.Download_Camera_Icon, WorkThreadType.Download_View_Config, WorkThreadType.Download_PlugIn_File,
                                                            WorkThreadType.Download_ServerLog_File, WorkThreadType.Download_AlarmMonitor_File));
            SystemUtil.LogoutNVRServer();
            Env.RemoveLoginDomain();
        }

        /// <summary>The domain's data with NVR0002 (127.0.0.2) set offline.</summary>
        internal static string Nvr0002Offline(string domain)
        {
            return domain.Replace("ip=\"127.0.0.2\" omnicomPort=\"2809\" streamPort=\"9090\" module=\"2\" channels=\"16\" version=\"3.1.0\" online=\"true\"",
                                  "ip=\"127.0.0.2\" omnicomPort=\"2809\" streamPort=\"9090\" module=\"2\" channels=\"16\" version=\"3.1.0\" online=\"false\"");
        }

        /// <summary>
        /// Changes the domain's data file as its administrator would, runs the test, puts the file back and waits
        /// until the client is told so (while this test's window still listens).
        /// </summary>
        internal static void WithDomainChanged(Func<string, string> change, Action test, Func<bool> restored)
        {
            string original = File.ReadAllText(DomainFile);
            try
            {
                File.WriteAllText(DomainFile, change(original));
                test();
            }
            finally
            {
                File.WriteAllText(DomainFile, original);
            }
            Ui.PumpUntil(restored);
        }

        [Fact]
        public void AGoodAccountLogsInToTheDomainThenEveryNVR()
        {
            using (var driver = new LoginDriver())
            {
                LogIn(driver);
                Assert.Empty(driver.Messages);
                Assert.Equal("Stand-in Domain", Env.LoginDomain.DomainName);
                Assert.Equal(new[] { "Lobby NVR", "Yard NVR" }, Env.LoginServers.Select(s => s.ServerName).OrderBy(n => n));
                Assert.Equal(2, Env.AllServers.Count);
                Assert.Equal("Gate", Env.GetCamera("NVR0002", 1).CameraName);
                Assert.Equal("admin", Env.LoginAccount.UserName);
                Assert.NotEqual("admin", XmlUtil.GetNode(FileManager.GetUserConfigFileName("SystemConfig.xml"), "clientUserPwd").NodeValue); // kept protected
                LogOut();
            }
        }

        [Fact]
        public void AWrongPasswordAndAnEmptyFieldGiveTheirMessages()
        {
            using (var driver = new LoginDriver())
            {
                LoginWindowForSMR login = Open("127.0.0.1", "admin", "wrong");
                driver.Click(login, "btnLogin");
                Ui.Find<CustomTextBox>(login, "txbPassword").Text = "";
                driver.Click(login, "btnLogin");
                Assert.Equal(new[] { "The user name or the password of admin is wrong.", "Please enter the user name and the password." }, driver.Messages);
                Assert.Null(Env.LoginDomain);
                Assert.Empty(Env.LoginServers);
                Assert.NotEqual(DialogResult.OK, login.DialogResult);
            }
        }

        [Fact]
        public void TheDomainsFilesArriveAfterLogin()
        {
            using (var driver = new LoginDriver())
            {
                // An installed client has its permission database: the domain's copy replaces it at login.
                new PermissionDAO(Env.PermissionDBPath, Env.DBType).Get("GF_AGP_ADMIN");
                LogIn(driver);
                string images = FileManager.UserConfigPath + @"Images\Camera\1.png";
                string plugImage = Env.ConfigPath + @"Config\ImagePlug\Door.png";
                string emap = FileManager.GetUserConfigFileName("XmlEmap.xml");
                Ui.PumpUntil(() => File.Exists(images) && File.Exists(plugImage) && File.Exists(emap) && Env.ViewList.Any(v => v.ViewName == "Lobby"));
                Assert.Contains("Ground floor", File.ReadAllText(emap));
                Assert.Equal(4, Env.ViewList.Single(v => v.ViewName == "Lobby").DivisionNum);
                Assert.True(Env.LoginAccount.IsHasPermission(PermissionType.SNAPSHOT, PermissionType.DEVICE_NVR_STORAGE)); // the domain's Permission.db
                LogOut();
            }
        }

        /// <summary>The next start of the example client, as the saved settings of a login with Auto Login ask.</summary>
        [Fact]
        public void RememberedPasswordAndAutoLogin()
        {
            using (var driver = new LoginDriver())
            {
                LoginWindowForSMR login = Open("127.0.0.1", "admin", "admin");
                Ui.Find<CustomCheckbox>(login, "chkAutoLogin").Checked = true; // remembers the account and password too
                driver.Click(login, "btnLogin");
                LogOut();
                Assert.Equal("admin", CryptographyUtil.UnprotectText(XmlUtil.GetNode(FileManager.UserConfigPath + @"Config\DefaultPasswordConfig.xml", "default").GetProperty("password", "")));
                Assert.NotEqual("admin", XmlUtil.GetNode(FileManager.GetUserConfigFileName("SystemConfig.xml"), "clientUserPwd").NodeValue);

                // Auto Login on: the window logs in by itself.
                LoginWindowForSMR automatic = Veltario.NVR.Example.Program.OpenLoginWindow(driver.Main);
                automatic.Show();
                Ui.PumpUntil(() => automatic.DialogResult == DialogResult.OK);
                Assert.Equal(2, Env.LoginServers.Count);
                Ui.Find<CustomCheckbox>(automatic, "chkAutoLogin").Checked = false;
                LogOut();

                // Auto Login off: the window waits, filled in with the saved account.
                LoginWindowForSMR remembered = Veltario.NVR.Example.Program.OpenLoginWindow(driver.Main);
                remembered.Show();
                Ui.Pump(500);
                Assert.Equal("admin", Ui.Find<CustomTextBox>(remembered, "txbUserName").Text);
                Assert.Equal("admin", Ui.Find<CustomTextBox>(remembered, "txbPassword").Text);
                Assert.NotEqual(DialogResult.OK, remembered.DialogResult);
                Assert.Null(Env.LoginDomain);
            }
        }

        [Fact]
        public void ScanWindowFindsTheDomainAndAddsIt()
        {
            using (var driver = new LoginDriver())
            {
                LoginWindowForSMR login = Open("", "admin", "admin");
                Thread firstScan = null;
                bool firstScanEnded = false;
                DateTime? shown = null;
                var scanner = new System.Windows.Forms.Timer { Interval = 50 };
                scanner.Tick += delegate
                {
                    // Acts as a person would, a moment after the scan's results are shown.
                    ScanWindow window = Application.OpenForms.OfType<ScanWindow>().FirstOrDefault(w => w.Visible);
                    bool done = window != null && Ui.Find<Button>(window, "btnOk").Enabled;
                    if (!done || shown == null) shown = done ? DateTime.Now : (DateTime?)null;
                    if (!done || DateTime.Now - shown.Value < TimeSpan.FromMilliseconds(500)) return;
                    Thread scan = Ui.Field<Thread>(window, "_scanThread");
                    if (firstScan == null)
                    {
                        firstScan = scan;
                        shown = null;
                        Ui.Find<Button>(window, "btnTrigger").PerformClick(); // scan again
                        return;
                    }
                    // A scan's thread ends once its results are shown; the window closes after both have ended.
                    if ((firstScan.IsAlive || scan.IsAlive) && DateTime.Now - shown.Value < TimeSpan.FromSeconds(15)) return;
                    scanner.Stop();
                    firstScanEnded = !firstScan.IsAlive;
                    if (!firstScanEnded) firstScan.Abort();
                    if (scan.IsAlive) scan.Abort();
                    DataGridView grid = Ui.Find<DataGridView>(window, "dgvDetail");
                    grid.Rows[0].Cells[0].Value = true;
                    Ui.Find<Button>(window, "btnOk").PerformClick();
                };
                scanner.Start();
                driver.Click(login, "btnSearch");
                scanner.Dispose();

                DomainInfor selected = (DomainInfor)Ui.Find<CustomComboBox>(login, "cbbServers").SelectedItem;
                Assert.Equal("127.0.0.1", selected.DomainIp);
                Assert.Contains(XmlUtil.GetNode(FileManager.GetUserConfigFileName("ServerConfig.xml"), "Domain").ChildNodes, n => n.Properties["ip"] == "127.0.0.1");
                Assert.Equal("Stand-in Domain", selected.DomainName);
                Assert.True(firstScanEnded);
            }
        }

        [Fact]
        public void LogOutClosesTheNVRConnectionsAndTheDomainSession()
        {
            using (var driver = new LoginDriver())
            {
                LogIn(driver);
                omnicomLib.nvrServer connection = Env.GetLoginServer("NVR0001").ServerConnect;
                LogOut();
                Assert.Null(Env.LoginDomain);
                Assert.Empty(Env.LoginServers);
                Assert.Empty(Env.AllServers);
                Assert.Equal("", Env.LoginAccount.UserName);
                uint alive = 0, a = 0, b = 0;
                ((omnicomLib.InvrServer)connection).Dispatch(ref alive, 0, 0, 0, ref a, ref b);
                Assert.NotEqual(0u, alive);
            }
        }

        [Fact]
        public void AServerGoingOfflineIsLoggedOut()
        {
            using (var driver = new LoginDriver())
            {
                LogIn(driver);
                WithDomainChanged(Nvr0002Offline, () =>
                {
                    Ui.PumpUntil(() => Env.GetLoginServer("NVR0002") == null);
                    Assert.NotNull(Env.GetLoginServer("NVR0001"));
                    Assert.False(Env.GetServerInfor("NVR0002").Onlined);
                }, () => Env.GetLoginServer("NVR0002") != null);
                LogOut();
            }
        }

        [Fact]
        public void AServerThatChangesItsAddressStaysLoggedIn()
        {
            using (var driver = new LoginDriver())
            {
                LogIn(driver);
                WithDomainChanged(d => d.Replace("ip=\"127.0.0.2\"", "ip=\"127.0.0.3\""), () =>
                {
                    Ui.PumpUntil(() => Env.GetServerInfor("NVR0002").ServerIp == "127.0.0.3");
                    Assert.NotNull(Env.GetLoginServer("NVR0002"));
                }, () => Env.GetServerInfor("NVR0002").ServerIp == "127.0.0.2");
                LogOut();
            }
        }

        [Fact]
        public void NoteLabelsOfTheDomainAreAddedAndDeleted()
        {
            using (var driver = new LoginDriver())
            {
                driver.Answer = DialogResult.Yes;
                LogIn(driver);
                // Added on the domain, then deleted as the file is put back: each asks before it acts.
                WithDomainChanged(d => d.Replace("<Label id=\"1\" name=\"Checked\" />", "<Label id=\"1\" name=\"Checked\" />\n  <Label id=\"2\" name=\"Night\" />"),
                                  () => Ui.PumpUntil(() => Env.NoteLabelList.Any(l => l.LabelName == "Night")),
                                  () => !Env.NoteLabelList.Any(l => l.LabelName == "Night"));
                Assert.Equal(2, driver.Messages.Count(m => m.StartsWith("Note label")));
                LogOut();
            }
        }

        [Fact]
        public void AUserLoggingInOnAnotherMachineIsTold()
        {
            using (var driver = new LoginDriver())
            using (var elsewhere = new Form())
            {
                LogIn(driver);
                string told = null;
                Veltario.NVR.CommonLibrary.Event.EventHandlerOfString handler = (sender, user) => told = user;
                Env.userLogInOtherMachine += handler;
                try
                {
                    // Another client of the domain connects and logs in.
                    ReflectionUtil.InvokeStaticMethod(Env.DLL_DOMAIN_UTILITY, Env.CLASS_DOMAIN_UTIL, "InitializeConnection", elsewhere.Handle, "127.0.0.1");
                    ReflectionUtil.InvokeStaticMethod(Env.DLL_DOMAIN_UTILITY, Env.CLASS_DOMAIN_UTIL, "LoginDomainServer", "127.0.0.1", "operator", "operator");
                    Ui.PumpUntil(() => told != null);
                    Assert.Equal("operator", told);
                }
                finally
                {
                    Env.userLogInOtherMachine -= handler;
                }
                LogOut();
            }
        }

        [Fact]
        public void AnNVRsConfigurationIsExportedAndImportedOnlyIntoItself()
        {
            using (var driver = new LoginDriver())
            {
                LogIn(driver);
                string lobby = Path.Combine(Path.GetTempPath(), "lobby-" + Guid.NewGuid().ToString("N") + ".conf");
                string yard = Path.Combine(Path.GetTempPath(), "yard-" + Guid.NewGuid().ToString("N") + ".conf");
                try
                {
                    Assert.True(SystemUtil.ExportNVRConfigFile(Env.GetLoginServer("NVR0001"), lobby));
                    Assert.True(SystemUtil.ExportNVRConfigFile(Env.GetLoginServer("NVR0002"), yard));
                    Assert.Contains("Entrance", File.ReadAllText(lobby));
                    Assert.True(SystemUtil.ImportNVRConfigFile(Env.GetLoginServer("NVR0001"), lobby, false));
                    Assert.False(SystemUtil.ImportNVRConfigFile(Env.GetLoginServer("NVR0001"), yard, false));
                }
                finally
                {
                    File.Delete(lobby);
                    File.Delete(yard);
                    LogOut();
                }
            }
        }

        [Fact]
        public void TheWebStreamServicesNvrListLeavesOutRecordsWithoutAnAddress()
        {
            WebStreamServiceUtil.AddOneNVR2WebStreamService(new WebStreamServiceNVRInfor { Id = 1, Port = 9090, NvrIP = "127.0.0.2", CameraName = "Gate", UserName = "admin", Password = "admin" });
            WebStreamServiceUtil.AddOneNVR2WebStreamService(new WebStreamServiceNVRInfor { Id = 2, Port = 9090, NvrIP = "", CameraName = "", UserName = "", Password = "" });
            WebStreamServiceNVRInfor nvr = Assert.Single(WebStreamServiceUtil.GetNVRsInWebStreamService());
            Assert.Equal("Gate", nvr.CameraName);
        }
    }
}
