using System.Collections.Generic;
using Microsoft.Win32;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Enums;
using Xunit;

namespace Tests.Common
{
    public class ProductManagerTests
    {
        [Fact]
        public void InstallPathsAreReadUnderTheLocalMachineKeyOfTheProduct()
        {
            string key = ProductManager.GetRegistryKey(ProductType.CLIENT_STATION);
            Registry.LocalMachine.DeleteSubKeyTree(ProductManager.GetRegistryKey(ProductType.CENTER_STATION), false);
            try
            {
                using (RegistryKey sub = Registry.LocalMachine.CreateSubKey(key))
                    sub.SetValue("Location", @"C:\Client Station\");
                Assert.Equal(@"C:\Client Station\", ProductManager.GetClientStationPath());
                Assert.Null(ProductManager.GetDomainConsolePath());
                Registry.LocalMachine.DeleteSubKeyTree(key);
                Assert.Throws<KeyNotFoundException>(() => ProductManager.GetClientStationPath());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
        }
    }
}
