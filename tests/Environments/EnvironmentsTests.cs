using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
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

    public class EnvironmentsTests : IClassFixture<EnvironmentsHost>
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
            var env = typeof(Veltario.NVR.Common.Biz.Environments);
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
        public void FontIsPickedForTheLanguage()
        {
            // FontUtil starts once a process, in the user folder of whichever test used it first: again here.
            typeof(FontUtil).TypeInitializer.Invoke(null, null);
            using (Form form = new Form())
            {
                FontUtil.InitFont(form);
                Assert.Equal("Arial", form.Font.OriginalFontName);          // en-US
                Assert.Equal(9f, form.Font.Size);
            }
            XmlNodeInfor chinese = XmlUtil.GetNode(FileManager.GetUserConfigFileName("Font.xml"), "Language", new KeyValuePair<string, string>("Language", "zh-CN"));
            Assert.Equal("SimSun", chinese.Properties["FamilyName"]);
        }

        [Fact]
        public void DomainMessagesAndNoteLabelsAreKept()
        {
            var message = new DomainMessageInfor();
            message.SetMessageEvent("addlabel");
            Veltario.NVR.Common.Biz.Environments.AddDomainMessage(message);
            Veltario.NVR.Common.Biz.Environments.AddDomainMessage(message);
            Assert.True(Veltario.NVR.Common.Biz.Environments.JudgeDomainMessageType(DomainMessageType.AddNoteLabel));
            Veltario.NVR.Common.Biz.Environments.RemoveDomainMessage(DomainMessageType.AddNoteLabel);
            Assert.False(Veltario.NVR.Common.Biz.Environments.JudgeDomainMessageType(DomainMessageType.AddNoteLabel));

            var changes = new List<ListChangedType>();
            ListChangedEventHandler onChanged = (s, e) => changes.Add(e.ListChangedType);
            Veltario.NVR.Common.Biz.Environments.LabelListChanged += onChanged;
            Veltario.NVR.Common.Biz.Environments.AddNoteLabel(new NoteLabelInfor { LabelId = 4, LabelName = "a" });
            Veltario.NVR.Common.Biz.Environments.UpdateNoteLabel(new NoteLabelInfor { LabelId = 4, LabelName = "b" });
            Assert.Equal("b", Veltario.NVR.Common.Biz.Environments.NoteLabelList[0].LabelName);
            Veltario.NVR.Common.Biz.Environments.DeleteNoteLabel(4);
            Veltario.NVR.Common.Biz.Environments.LabelListChanged -= onChanged;
            Assert.Equal(new[] { ListChangedType.ItemAdded, ListChangedType.ItemChanged, ListChangedType.ItemDeleted }, changes.ToArray());
            Assert.Empty(Veltario.NVR.Common.Biz.Environments.NoteLabelList);
        }
    }

    public class ConvertUtilTests
    {
        [Fact]
        public void CameraAndNoteLabelRoundTrip()
        {
            CameraInfor camera = new CameraInfor { CameraId = 5, CameraName = "Yard", CameraIp = "10.1.2.3", MacAddr = "00A1B2C3D4E5", Vendor = "Acme", Model = "X1", UserName = "admin", Password = "pw", HttpPort = 80, Description = "" };
            CameraInfor back = ConvertUtil.StructToEntity(ConvertUtil.EntityToStruct(camera));
            Assert.Equal(new object[] { 5, "Yard", "10.1.2.3", "00A1B2C3D4E5", "Acme", "X1", "admin", "pw", 80 },
                         new object[] { back.CameraId, back.CameraName, back.CameraIp, back.MacAddr, back.Vendor, back.Model, back.UserName, back.Password, back.HttpPort });

            NoteLabelInfor label = ConvertUtil.StructToEntity(ConvertUtil.EntityToStruct(new NoteLabelInfor { LabelId = 9, LabelName = "Gate" }));
            Assert.Equal(9u, label.LabelId);
            Assert.Equal("Gate", label.LabelName);
        }
    }
}
