using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.OptimusPrime.Base;
using Veltario.NVR.Sidewipe.DAO;
using Xunit;

namespace Tests.Environments
{
    /// <summary>
    /// Starts the client's environment once, as a host does: the registry names the install folder (this
    /// test's output, which holds the shipped Config), a fresh user configuration folder and a buffer folder.
    /// </summary>
    public class EnvironmentsHost : IDisposable
    {
        public const string KEY = @"Software\Veltario\VMS-MonitorCenter";
        public readonly string Root = Path.Combine(Path.GetTempPath(), "env-" + Guid.NewGuid().ToString("N"));

        public EnvironmentsHost()
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(KEY);
            key.SetValue("Location", AppDomain.CurrentDomain.BaseDirectory);
            key.SetValue("ConfigPath", Path.Combine(Root, "User"));
            key.SetValue("BufferPath", Path.Combine(Root, "Buffer"));
            key.Close();
            // The host's own folder, which Application.StartupPath gives an exe started from there.
            FileManager.InitializeFileManager(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(Root, "User"), Path.Combine(Root, "Buffer"));
            Veltario.NVR.Common.Biz.Environments.InitializeEnvironments();
            Veltario.NVR.Common.Biz.Environments.LoginAccount.Group = "GF_AGP_ADMIN";
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(KEY);
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// One environment for every test class that needs it: a process starts the client's static classes
    /// once (FontUtil writes Font.xml into the first user folder only).
    /// </summary>
    [CollectionDefinition("Environments")]
    public class EnvironmentsCollection : ICollectionFixture<EnvironmentsHost>
    {
    }

    [Collection("Environments")]
    public class EnvironmentsTests
    {
        private readonly EnvironmentsHost _host;

        public EnvironmentsTests(EnvironmentsHost host)
        {
            _host = host;
        }

        [Fact]
        public void InitializeReadsTheShippedConfiguration()
        {
            Assert.Equal(ProductType.MonitorCenter, Veltario.NVR.Common.Biz.Environments.ProductType);
            Assert.True(Veltario.NVR.Common.Biz.Environments.IsVMS);
            Assert.True(File.Exists(FileManager.GetUserConfigFileName("ViewStyle.xml")));        // the user folder starts as a copy
            Assert.Equal(9, Veltario.NVR.Common.Biz.Environments.GetViewStyleDivisionNum("3x3"));
            Assert.Equal(5, Veltario.NVR.Common.Biz.Environments.DivisionStyleList.Count);
            Assert.Equal(6002, Veltario.NVR.Common.Biz.Environments.CommunicationPort);
            Assert.Equal(9090, Veltario.NVR.Common.Biz.Environments.LiveStreamPort);
            Assert.Equal(DBType.Sqlite, Veltario.NVR.Common.Biz.Environments.DBType);
            Assert.Equal(-1, Veltario.NVR.Common.Biz.Environments.DefaultAudioCameraId);
            Assert.True(Veltario.NVR.Common.Biz.Environments.EnablePlayBack);
            Assert.False(Veltario.NVR.Common.Biz.Environments.IsSMR5000);
        }

        [Fact]
        public void ViewsAndSequencesAreSavedAndReloaded()
        {
            ViewInfor view = new ViewInfor { ViewId = 7, ViewName = "Lobby", Style = "2x2", DivisionNum = 4, ViewType = ViewType.Normal };
            Veltario.NVR.Common.Biz.Environments.AddView(view, PlayType.Liveview);
            ViewSequenceInfor sequence = new ViewSequenceInfor { SequenceId = 3, SequenceName = "Tour" };
            sequence.Views.Add((ViewInfor)view.Clone());
            Veltario.NVR.Common.Biz.Environments.AddSequence(sequence);

            view.ViewName = "Hall";
            Veltario.NVR.Common.Biz.Environments.UpdateView(view, "Lobby", "");
            sequence.SequenceName = "Round";
            Veltario.NVR.Common.Biz.Environments.UpdateSequence(sequence);

            Assert.True(Veltario.NVR.Common.Biz.Environments.InitializeViewConfig(false));
            ViewInfor reloaded = Veltario.NVR.Common.Biz.Environments.ViewList.Find(v => v.ViewId == 7);
            Assert.Equal("Hall", reloaded.ViewName);
            Assert.Equal(4, reloaded.ViewCells.Count);
            Assert.Equal("Round", Veltario.NVR.Common.Biz.Environments.SequenceList.Find(s => s.SequenceId == 3).SequenceName);

            Veltario.NVR.Common.Biz.Environments.DeleteSequence(sequence);
            Veltario.NVR.Common.Biz.Environments.DeleteView(reloaded);
            Veltario.NVR.Common.Biz.Environments.InitializeViewConfig(false);
            Assert.Null(Veltario.NVR.Common.Biz.Environments.ViewList.Find(v => v.ViewId == 7));
            Assert.Empty(Veltario.NVR.Common.Biz.Environments.SequenceList);
            Assert.NotNull(Veltario.NVR.Common.Biz.Environments.ViewList.Find(v => v.ViewId == 12345));
        }

        [Fact]
        public void DeletingTheLastViewOfAUserLeavesAClosedList()
        {
            string file = FileManager.GetUserConfigFileName("ViewConfig.xml");
            XmlNodeInfor user = new XmlNodeInfor("loacuser");
            user.Properties.Add("name", "bob");
            user.Properties.Add("userview", "12345,8");
            user.Properties.Add("default", "8");
            XmlUtil.AddNode(file, "root", user);
            ViewInfor view = new ViewInfor { ViewId = 8, ViewName = "Gate", Style = "2x2", DivisionNum = 4, ViewType = ViewType.Normal };
            Veltario.NVR.Common.Biz.Environments.AddView(view, PlayType.Liveview);

            Veltario.NVR.Common.Biz.Environments.DeleteView(view);
            XmlNodeInfor saved = XmlUtil.GetNode(file, "loacuser");
            Assert.Equal("12345", saved.Properties["userview"]);
            Assert.Equal("12345", saved.Properties["default"]);
        }

        [Fact]
        public void ACameraPutOnATileIsSavedInThatTileAlone()
        {
            ServerInfor server = new ServerInfor { ServerId = "nvr-2", ServerName = "Yard", ServerIp = "127.0.0.2" };
            Veltario.NVR.Common.Biz.Environments.AddServer(server);
            Veltario.NVR.Common.Biz.Environments.AddLoginServer(server, false);
            // A view not yet in ViewConfig.xml (a tile's picture-in-picture view) is written with all its tiles.
            ViewInfor view = new ViewInfor { ViewId = 9, ViewName = "Pnp", Style = "2x2", DivisionNum = 4, ViewType = ViewType.Normal };
            Veltario.NVR.Common.Biz.Environments.UpdateView(view, new ViewCellInfor { Index = 1, ServerId = "nvr-2", CameraId = 3, PnpAreaInfor = "10,10,50,50" }, PlayType.None);
            Veltario.NVR.Common.Biz.Environments.UpdateView(view, new ViewCellInfor { Index = 2, ServerId = "nvr-2", CameraId = 4 });

            Veltario.NVR.Common.Biz.Environments.InitializeViewConfig(false);
            ViewInfor reloaded = Veltario.NVR.Common.Biz.Environments.ViewList.Find(v => v.ViewId == 9);
            Veltario.NVR.Common.Biz.Environments.DeleteView(reloaded);
            Veltario.NVR.Common.Biz.Environments.RemoveLoginServer("nvr-2");
            Veltario.NVR.Common.Biz.Environments.RemoveServer("nvr-2");
            Assert.Equal(new[] { 0, 3, 4, 0 }, reloaded.ViewCells.ConvertAll(c => c.CameraId).ToArray());
            Assert.Equal(new[] { "", "10,10,50,50", "", "" }, reloaded.ViewCells.ConvertAll(c => c.PnpAreaInfor).ToArray());
        }

        [Fact]
        public void AViewIsSavedWithAnEmptyTileOrACameraOfAServerNotLoggedIn()
        {
            // A null tile of the list is saved as the empty tile of its place.
            ViewInfor gaps = new ViewInfor { ViewId = 10, ViewName = "Gaps", Style = "2x2", DivisionNum = 4, ViewType = ViewType.Normal };
            gaps.ViewCells = new List<ViewCellInfor> { new ViewCellInfor { Index = 0 }, null, new ViewCellInfor { Index = 2 }, new ViewCellInfor { Index = 3 } };
            Veltario.NVR.Common.Biz.Environments.UpdateView(gaps, PlayType.Liveview);
            // A new view whose camera's NVR isn't logged in.
            ViewInfor away = new ViewInfor { ViewId = 11, ViewName = "Away", Style = "2x2", DivisionNum = 4, ViewType = ViewType.Normal };
            Veltario.NVR.Common.Biz.Environments.UpdateView(away, new ViewCellInfor { Index = 1, ServerId = "nvr-9", CameraId = 3 });

            Assert.True(Veltario.NVR.Common.Biz.Environments.InitializeViewConfig(false));
            gaps = Veltario.NVR.Common.Biz.Environments.ViewList.Find(v => v.ViewId == 10);
            away = Veltario.NVR.Common.Biz.Environments.ViewList.Find(v => v.ViewId == 11);
            Assert.Equal(new[] { 0, 1, 2, 3 }, gaps.ViewCells.ConvertAll(c => c.Index).ToArray());
            Assert.Equal(new[] { 0, 3, 0, 0 }, away.ViewCells.ConvertAll(c => c.CameraId).ToArray());
            Veltario.NVR.Common.Biz.Environments.DeleteView(gaps);
            Veltario.NVR.Common.Biz.Environments.DeleteView(away);
        }

        [Fact]
        public void ServersAndCamerasAreCatalogued()
        {
            ServerInfor server = new ServerInfor { ServerId = "nvr-1", ServerName = "Gate", ServerIp = "127.0.0.1" };
            var deleted = new List<CameraInfor>();
            EventHandlerOfCameraInfor onDeleted = (s, c) => deleted.Add(c);
            Veltario.NVR.Common.Biz.Environments.CameraDeleted += onDeleted;
            Veltario.NVR.Common.Biz.Environments.AddServer(server);
            Veltario.NVR.Common.Biz.Environments.AddLoginServer(server, false);
            Veltario.NVR.Common.Biz.Environments.AddCamera("nvr-1", new CameraInfor { CameraId = 2, CameraName = "Door" });

            Veltario.NVR.Common.Biz.Environments.UpdateCameraInfor("nvr-1", 2, "Front door");
            Assert.Equal("Front door", Veltario.NVR.Common.Biz.Environments.GetCameraName("nvr-1", 2));
            Assert.Equal("nvr-1", Veltario.NVR.Common.Biz.Environments.GetServerId("127.0.0.1"));
            Assert.Same(server, Veltario.NVR.Common.Biz.Environments.GetCamera("nvr-1", 2).Owner);

            Veltario.NVR.Common.Biz.Environments.DeleteCamera("nvr-1", 2);
            Veltario.NVR.Common.Biz.Environments.CameraDeleted -= onDeleted;
            Assert.Single(deleted);
            Assert.Null(Veltario.NVR.Common.Biz.Environments.GetCamera("nvr-1", 2));
            Veltario.NVR.Common.Biz.Environments.RemoveLoginServer("nvr-1");
            Veltario.NVR.Common.Biz.Environments.RemoveServer("nvr-1");
            Assert.Null(Veltario.NVR.Common.Biz.Environments.GetServerInfor("nvr-1"));
        }

        [Fact]
        public void DamagedConfigFileIsRestoredFromConfigBake()
        {
            string file = FileManager.GetUserConfigFileName("Build.xml");
            XmlNodeInfor node = XmlUtil.GetNode(file, "BuildDate");
            node.NodeValue = "2024";
            XmlUtil.UpdateNode(file, "BuildDate", node);                    // a save also bakes the file
            File.WriteAllText(file, "<root><BuildDate");

            Assert.Equal("2024", XmlUtil.GetNode(file, "BuildDate").NodeValue);
            Assert.Equal("2024", XmlUtil.GetNode(file, "BuildDate").NodeValue);

            // The start checks every user file, also those it does not read itself, such as the views.
            string views = FileManager.GetUserConfigFileName("ViewConfig.xml");
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(views);
            XmlUtil.SaveXmlFile(ref doc, views);
            File.WriteAllText(views, "<root><Views");
            Veltario.NVR.Common.Biz.Environments.InitializeEnvironments();
            Assert.True(Veltario.NVR.Common.Biz.Environments.InitializeViewConfig(false));
            Assert.NotNull(Veltario.NVR.Common.Biz.Environments.ViewList.Find(v => v.ViewId == 12345));
        }

        [Fact]
        public void DownloadRecordIsSavedAndReadBack()
        {
            string video = Path.Combine(_host.Root, @"nvr-1\CH_02\2024_01_02_03_10.video");
            var stopped = new List<string>();
            Veltario.NVR.CommonLibrary.Event.EventHandlerOfString onStop = (s, f) => stopped.Add(f);
            FileManager.StopDownload += onStop;
            FileManager.UpdateDownloadRecord(video, DownloadStateType.Downloading);
            FileManager.UpdateDownloadRecord(video, DownloadStateType.Downloaded);
            FileManager.StopDownload -= onStop;

            var dao = new DownloadedFileDAO(Veltario.NVR.Common.Biz.Environments.DBPath, Veltario.NVR.Common.Biz.Environments.DBType);
            Assert.Equal(new[] { video, video }, stopped);
            Assert.Empty(dao.GetAll(DownloadStateType.Downloading.ToString()));
            Assert.Equal(video, dao.GetAll(DownloadStateType.Downloaded.ToString())[0].Path);
        }

        [Fact]
        public void ALoadingWindowOfAnotherThreadIsClosedFromTheMainFormsThread()
        {
            BizFormBase main = new BizFormBase();
            IntPtr handle = main.Handle;
            Veltario.NVR.Common.Biz.Environments.MainForm = main;
            Thread loader = new Thread(() => Veltario.NVR.Common.Biz.Environments.StartLoad(null, 20000));
            loader.SetApartmentState(ApartmentState.STA);
            loader.Start();
            try
            {
                Ui.PumpUntil(Veltario.NVR.Common.Biz.Environments.CheckWaitFormStatus);
                Veltario.NVR.Common.Biz.Environments.StopLoad(ProcessResultType.Success, 0);
                Assert.True(loader.Join(5000));
            }
            finally
            {
                Veltario.NVR.Common.Biz.Environments.MainForm = null;
                main.Dispose();
            }
        }

        [Fact]
        public void FontIsPickedForTheLanguage()
        {
            // FontUtil reads the user's Font.xml once, at its first use; each step below starts it again.
            string file = FileManager.GetUserConfigFileName("Font.xml");
            File.WriteAllText(file, "<root><Language Language=\"zh-CN\" FamilyName=\"SimSun\" Size=\"9\" Style=\"Regular\" />"
                + "<Language Language=\"en-US\" FamilyName=\"Courier New\" Size=\"12\" Style=\"Bold\" /></root>");
            typeof(FontUtil).TypeInitializer.Invoke(null, null);
            using (MessageFrom box = new MessageFrom("", "", AlarmType.Information))
            {
                Assert.Equal("Courier New", box.Font.OriginalFontName);     // the entry of the interface language
                Assert.Equal(FontStyle.Bold, box.Font.Style);
            }

            File.Delete(file);                                             // without one, it is written from Language.xml
            typeof(FontUtil).TypeInitializer.Invoke(null, null);
            using (MessageFrom box = new MessageFrom("", "", AlarmType.Information))
                Assert.Equal("Arial", box.Font.OriginalFontName);
            XmlNodeInfor english = XmlUtil.GetNode(file, "Language", new KeyValuePair<string, string>("Language", "en-US"));
            Assert.Equal("Arial", english.Properties["FamilyName"]);
        }
    }

    public class ConvertUtilTests
    {
        [Fact]
        public void CameraAndNoteLabelRoundTrip()
        {
            CameraInfor camera = new CameraInfor { CameraId = 5, CameraName = "Yard", CameraIp = "10.1.2.3", MacAddr = "00a1b2c3d4e5", Vendor = "Acme", Model = "X1", UserName = "admin", Password = "pw", HttpPort = 80, Description = "", Enabled = false };
            Veltario.NVR.CoreType.Structs.CAMERA wire = ConvertUtil.EntityToStruct(camera);
            Assert.Equal(1, wire.Enabled);                                   // 0 is an enabled camera on the wire
            CameraInfor back = ConvertUtil.StructToEntity(wire);
            Assert.Equal(new object[] { 5, "Yard", "10.1.2.3", "00A1B2C3D4E5", "Acme", "X1", "admin", "pw", 80, false },
                         new object[] { back.CameraId, back.CameraName, back.CameraIp, back.MacAddr, back.Vendor, back.Model, back.UserName, back.Password, back.HttpPort, back.Enabled });
            camera.Vendor = "Veltario";                                    // the maker's own cameras come back initialised
            Assert.Equal(2, ConvertUtil.StructToEntity(ConvertUtil.EntityToStruct(camera)).InitFlag);

            Assert.False(ConvertUtil.StructToEntity(ConvertUtil.EntityToStruct(new OSDInfor { Enabled = false, TextOverVideo = "" })).Enabled);

            NoteLabelInfor label = ConvertUtil.StructToEntity(ConvertUtil.EntityToStruct(new NoteLabelInfor { LabelId = 9, LabelName = "Gate" }));
            Assert.Equal(9u, label.LabelId);
            Assert.Equal("Gate", label.LabelName);

            DateTime afternoon = new DateTime(2026, 5, 6, 15, 4, 5);             // the wire's time has 24 hours
            PopupInfor popup = new PopupInfor { CameraId = 2, ServerId = "NVR0001", CameraName = "", Content = "", OccurTime = afternoon };
            Assert.Equal(afternoon, ConvertUtil.StructToEntity(ConvertUtil.EntityToStruct(popup)).OccurTime);
        }
    }
}
