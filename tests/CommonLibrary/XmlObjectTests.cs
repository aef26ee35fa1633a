using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Entity;
using Xunit;

namespace Tests.CommonLibrary
{
    public class XmlObjectTests : TempFolder
    {
        private readonly XmlObject xml = new XmlObject();
        private readonly string config;

        public XmlObjectTests()
        {
            config = File("Config.xml",
                "<Config>" +
                "<Servers><Server id=\"1\" port=\"80\">10.0.0.1</Server><Server id=\"2\" port=\"81\">10.0.0.2</Server></Servers>" +
                "<Options><Language>en</Language></Options>" +
                "</Config>");
        }

        private static KeyValuePair<string, string> Pair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        [Fact]
        public void ReadsNodesByTagAndByAttributes()
        {
            Assert.Equal("Config", xml.GetTopNodeName(config));
            Assert.Equal("en", xml.GetNode(config, "Language").NodeValue);
            Assert.Equal(2, xml.GetRootNodes(config).Count);

            List<XmlNodeInfor> servers = xml.GetAllNodes(config, "Servers");
            Assert.Equal("81", servers[1].Properties["port"]);
            Assert.Equal("10.0.0.2", xml.GetNode(config, "Server", Pair("id", "2")).NodeValue);
            Assert.Equal("10.0.0.2", xml.GetNode(config, "Server", new List<KeyValuePair<string, string>> { Pair("id", "2"), Pair("port", "81") }).NodeValue);
            Assert.Null(xml.GetNode(config, "Server", new List<KeyValuePair<string, string>> { Pair("id", "2"), Pair("port", "80") }));
            Assert.Null(xml.GetNode(config, "Missing"));
        }

        [Fact]
        public void AddsUpdatesReplacesAndDeletesNodesInTheFile()
        {
            XmlNodeInfor added = new XmlNodeInfor("Server", "10.0.0.3");
            added.AddProperty("id", "3");
            xml.AddNode(config, "Servers", added);
            Assert.Equal("10.0.0.3", xml.GetNode(config, "Server", Pair("id", "3")).NodeValue);

            xml.UpdateNode(config, "Server", Pair("id", "1"), Pair("port", "8080"));
            xml.UpdateNodes(config, "Servers", "Server", Pair("id", "1"), "10.0.0.9");
            XmlNodeInfor first = xml.GetNode(config, "Server", Pair("id", "1"));
            Assert.Equal("8080", first.GetProperty("port", ""));
            Assert.Equal("10.0.0.9", first.NodeValue);

            XmlNodeInfor language = new XmlNodeInfor("Language", "fr");
            xml.UpdateNode(config, "Language", language);
            Assert.Equal("fr", xml.GetNode(config, "Language").NodeValue);

            XmlNodeInfor replacement = new XmlNodeInfor("Server", "192.168.0.2");
            replacement.AddProperty("id", "2");
            xml.RelplaceNode(config, "Server", Pair("id", "2"), replacement);
            XmlNodeInfor second = xml.GetNode(config, "Server", Pair("id", "2"));
            Assert.Equal("192.168.0.2", second.NodeValue);
            Assert.False(second.Properties.ContainsKey("port"));

            xml.DeleteNode(config, "Server", Pair("id", "1"));
            Assert.Null(xml.GetNode(config, "Server", Pair("id", "1")));
            Assert.Equal(2, xml.GetAllNodes(config, "Servers").Count);

            // A parent found by its attributes, not an earlier one of the same name with fewer.
            XmlNodeInfor spare = new XmlNodeInfor("Language");
            spare.AddProperty("id", "2");
            xml.AddNode(config, "Options", spare);
            xml.AddNode(config, spare, new XmlNodeInfor("Region", "AT"));
            Assert.Equal("AT", xml.GetNode(config, "Language", Pair("id", "2")).ChildNodes[0].NodeValue);
        }

        [Fact]
        public void UpdateDeletesTheChildrenMarkedDelete()
        {
            XmlNodeInfor servers = xml.GetNode(config, "Servers");
            servers.ChildNodes[0].Delete = true;
            xml.UpdateNode(config, "Servers", servers);
            Assert.Null(xml.GetNode(config, "Server", Pair("id", "1")));
            Assert.NotNull(xml.GetNode(config, "Server", Pair("id", "2")));
        }

        [Fact]
        public void ValidatesAgainstASchema()
        {
            string schema = File("Config.xsd",
                "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">" +
                "<xs:element name=\"Config\"><xs:complexType><xs:sequence><xs:any processContents=\"skip\" maxOccurs=\"unbounded\"/></xs:sequence></xs:complexType></xs:element>" +
                "</xs:schema>");
            Assert.Equal(0, xml.validateXmlBySchema(config, schema));
            Assert.Equal(-1, xml.validateXmlBySchema(File("Other.xml", "<Other/>"), schema));
        }

        public class Camera
        {
            public string Name;
            public int Port;
        }

        public class Broken
        {
            public string Name { get { throw new IOException("unreadable"); } set { } }
        }

        [Fact]
        public void SerializesAnObjectToAFile()
        {
            string path = Path + "/Camera.xml";
            xml.SerializableObject(path, new Camera { Name = "gate", Port = 554 });
            using (FileStream stream = System.IO.File.OpenRead(path))
            {
                Camera camera = (Camera)new XmlSerializer(typeof(Camera)).Deserialize(stream);
                Assert.Equal("gate", camera.Name);
                Assert.Equal(554, camera.Port);
            }

            // An object that can't be written leaves the file as it was, and the caller is told.
            Assert.Throws<System.InvalidOperationException>(() => xml.SerializableObject(path, new Broken()));
            Assert.Contains("gate", System.IO.File.ReadAllText(path));
        }
    }
}
