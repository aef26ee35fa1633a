using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CommonLibrary.Utility;
using Xunit;

namespace Tests.CommonLibrary
{
    public class SystemUtilityTests
    {
        [Fact]
        public void RegistryReadsAndWritesValuesOfAnExistingKey()
        {
            string key = @"Software\VeltarioTests\" + Guid.NewGuid().ToString("N");
            Registry.CurrentUser.CreateSubKey(key).Close();
            try
            {
                RegistryUtil.SetPropertyValue(RegistryMainKeyType.CURRENT_USER, key, "InstallPath", @"C:\NVR");
                RegistryUtil.SetPropertyValue(RegistryMainKeyType.CURRENT_USER, key, "Port", 6002);
                Assert.Equal(@"C:\NVR", RegistryUtil.GetPropertyValue(RegistryMainKeyType.CURRENT_USER, key, "InstallPath"));
                Dictionary<string, string> values = RegistryUtil.GetProperties(RegistryMainKeyType.CURRENT_USER, key);
                Assert.Equal("6002", values["Port"]);
                Assert.Equal(2, values.Count);

                Assert.Throws<KeyNotFoundException>(() => RegistryUtil.GetPropertyValue(RegistryMainKeyType.CURRENT_USER, key, "Missing"));
                Assert.Throws<KeyNotFoundException>(() => RegistryUtil.SetPropertyValue(RegistryMainKeyType.CURRENT_USER, key + @"\none", "x", 1));
                Assert.Empty(RegistryUtil.GetProperties(RegistryMainKeyType.CURRENT_USER, key + @"\none"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\VeltarioTests");
            }
        }

        [Fact]
        public void ReflectionLoadsAnAssemblyAndCallsItsMembers()
        {
            string dll = typeof(ComboBoxItem).Assembly.Location;
            string itemClass = typeof(ComboBoxItem).FullName;
            object item = ReflectionUtil.CreateInstance(dll, itemClass);
            Type type = item.GetType();
            ReflectionUtil.SetProperty(type, "Text", item, "x2");
            Assert.Equal("x2", ReflectionUtil.GetProperty(type, "Text", item));
            Assert.Equal("x2", ReflectionUtil.InvokeMethod(type, "ToString", item));
            Assert.Equal("x2", ReflectionUtil.InvokeMethod(dll, itemClass, "ToString", item));

            string util = typeof(StringUtil).FullName;
            Assert.Equal("007", ReflectionUtil.InvokeStaticMethod(dll, util, "PadLeft", new[] { typeof(object), typeof(int), typeof(char) }, 7, 3, '0'));
            Assert.Null(ReflectionUtil.InvokeStaticMethod(dll, util, "NoSuchMethod"));

            string outputer = typeof(Outputer).AssemblyQualifiedName;
            ReflectionUtil.SetStaticProperty(outputer, "IsWriteLog", true);
            Assert.Equal(true, ReflectionUtil.GetStaticProperty(outputer, "IsWriteLog"));
            ReflectionUtil.SetStaticProperty(outputer, "IsWriteLog", false);
            Assert.False(Outputer.IsWriteLog);
        }

        [Fact]
        public void SocketFactoryMakesAServerAndAClientOnLoopback()
        {
            Socket server = SocketFactory.CreateSocketObject("127.0.0.1", 0, SocketFactory.SOCKET_AS_SERVER);
            server.Listen(1);
            int port = ((IPEndPoint)server.LocalEndPoint).Port;
            Socket client = SocketFactory.CreateSocketObjectForNVRServer("127.0.0.1", port);
            Socket accepted = server.Accept();
            client.Send(new byte[] { 1, 2, 3 });
            byte[] buffer = new byte[3];
            Assert.Equal(3, accepted.Receive(buffer));
            Assert.Equal(new byte[] { 1, 2, 3 }, buffer);

            SocketFactory.DestroySocketObject(client);
            SocketFactory.DestroySocketObject(accepted);
            SocketFactory.DestroySocketObject(server);
            // Nothing listens on the port any more, so a client can't be made.
            Assert.Null(SocketFactory.CreateSocketObject("127.0.0.1", port, SocketFactory.SOCKET_AS_CLIENT));
        }
    }
}
