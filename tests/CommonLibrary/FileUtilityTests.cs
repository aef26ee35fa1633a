using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Veltario.NVR.CommonLibrary.Utility;
using Xunit;

namespace Tests.CommonLibrary
{
    public class FileUtilityTests : TempFolder
    {
        [Fact]
        public void DesEncryptsAndDecryptsAFileInPlace()
        {
            string path = File("ServerList.xml", "<Servers><Server>10.0.0.1</Server></Servers>");
            Assert.True(CryptographyUtil.EncryptFile(path, "k3y-8byt"));
            Assert.DoesNotContain("Server", System.IO.File.ReadAllText(path));
            Assert.False(System.IO.File.Exists(path + ".bak"));

            Assert.True(CryptographyUtil.DecryptFile(path, "k3y-8byt"));
            Assert.Equal("<Servers><Server>10.0.0.1</Server></Servers>", System.IO.File.ReadAllText(path));
            // A key that is not 8 bytes long is refused and the file is left alone.
            Assert.False(CryptographyUtil.EncryptFile(path, "short"));
            Assert.Equal("<Servers><Server>10.0.0.1</Server></Servers>", System.IO.File.ReadAllText(path));
        }

        [Fact]
        public void Md5TagShowsWhetherAFileWasChanged()
        {
            string path = File("View.xml", "<View id=\"1\"/>");
            string tag = MD5Util.EncryptFile(path, "secret");
            Assert.Equal(32, tag.Length);
            Assert.EndsWith(tag, System.IO.File.ReadAllText(path));
            Assert.True(MD5Util.Check(path, "secret"));
            Assert.False(MD5Util.Check(path, "other"));

            System.IO.File.WriteAllText(path, System.IO.File.ReadAllText(path).Replace("1", "2"));
            Assert.False(MD5Util.Check(path, "secret"));
            Assert.Equal("YWRtaW46MTIzNA==", MD5Util.EncryptString("admin:1234"));
            Assert.Equal("admin:1234", MD5Util.DecryptString("YWRtaW46MTIzNA=="));
        }

        [Fact]
        public void ZipsAFolderAndUnzipsIt()
        {
            File("logs/a.txt", "first");
            File("logs/day/b.txt", "second");
            string zip = Path + "/logs.zip";
            using (System.IO.File.Open(File("logs/open.txt", "busy"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Assert.True(ZipUtil.ZipFile(Path + "/logs", zip));
            }

            Assert.True(ZipUtil.UnZipFile(zip, Path + "/out"));
            Assert.Equal("first", System.IO.File.ReadAllText(Path + "/out/logs/a.txt"));
            Assert.Equal("second", System.IO.File.ReadAllText(Path + "/out/logs/day/b.txt"));
            // A file that another handle holds open is left out.
            Assert.False(System.IO.File.Exists(Path + "/out/logs/open.txt"));
        }

        [Fact]
        public void UnzipSkipsEntriesThatLeaveTheTargetFolder()
        {
            string zip = Path + "/slip.zip";
            using (ZipOutputStream stream = new ZipOutputStream(System.IO.File.Create(zip)))
            {
                foreach (string name in new[] { "../evil.txt", "good.txt" })
                {
                    stream.PutNextEntry(new ZipEntry(name));
                    stream.Write(new byte[] { 65 }, 0, 1);
                }
            }
            Assert.True(ZipUtil.UnZipFile(zip, Path + "/out"));
            Assert.True(System.IO.File.Exists(Path + "/out/good.txt"));
            Assert.False(System.IO.File.Exists(Path + "/evil.txt"));
        }

        [Fact]
        public void ComparersSortFilesAndFoldersByTime()
        {
            FileInfo older = new FileInfo(File("b.log", "b")), newer = null;
            // Written again until the file system's clock has moved on.
            Ui.PumpUntil(() => (newer = new FileInfo(File("a.log", "a"))).CreationTime > older.CreationTime);
            FileInfo[] files = { newer, older };
            Array.Sort(files, new FileComparerByCreationTime());
            Assert.Equal(new[] { older.Name, newer.Name }, files.Select(f => f.Name));

            older.LastWriteTime = new DateTime(2030, 1, 1);
            Array.Sort(files, new FileComparerByModifyTime());
            Assert.Equal(new[] { newer.Name, older.Name }, files.Select(f => f.Name));

            DirectoryInfo first = Directory.CreateDirectory(Path + "/d1");
            DirectoryInfo second = Directory.CreateDirectory(Path + "/d2");
            first.LastWriteTime = new DateTime(2031, 1, 1);
            DirectoryInfo[] folders = { first, second };
            Array.Sort(folders, new DirectoryComparerByModifyTime());
            Assert.Equal(new[] { "d2", "d1" }, folders.Select(d => d.Name));
        }

        [Fact]
        public void OutputerWritesTheDaysLogFileOnlyWhenLoggingIsOn()
        {
            string logs = Path + "/Log";
            string today = logs + "/" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            try
            {
                Outputer.InitializeOutputer(false, false, logs);
                Outputer.WriteLog("[Test]", "not written");
                Assert.False(Directory.Exists(logs));

                Outputer.InitializeOutputer(false, true, logs);
                Outputer.WriteLog("[Test]", "camera {0} lost", 3);
                Outputer.WriteLog("[Test]", new InvalidOperationException("boom"));
                Outputer.WriteLogByName("Download", "[Test]", "file {0}", "a.avi");
            }
            finally
            {
                Outputer.InitializeOutputer(false, false, string.Empty);
            }
            string text = System.IO.File.ReadAllText(today);
            Assert.Contains("[Test]: camera 3 lost", text);
            Assert.Contains("boom", text);
            Assert.Contains("file a.avi", System.IO.File.ReadAllText(logs + "/Download " + DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
        }
    }
}
