using System.Linq;
using Veltario.NVR.CoreType.Entity;
using Xunit;

namespace Tests.CoreType
{
    public class DerivedSetterTests
    {
        [Fact]
        public void ServerModuleNamesItsModel()
        {
            var server = new ServerInfor();
            Assert.Equal(new[] { "NVR 500", "NVR 2100", "VMS", "SMR 8000", "32CH Free VMS", "DEMO" },
                new[] { 0, 4, 11, 23, -2, 5 }.Select(module => { server.Module = module; return server.ModuleName; }));
        }

        [Fact]
        public void ViewStyleDisplaysItsStyleWithTheDivisionCount()
        {
            var style = new ViewStyleInfor { Style = "3x3" };
            Assert.Equal("3x3 (9)", style.Display);

            style = new ViewStyleInfor { ViewNameWide = "wide", Style = "4+1" };
            Assert.Equal("4+1 (5 wide)", style.Display);
        }
    }
}
