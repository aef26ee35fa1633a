using Veltario.NVR.CoreType.Entity;
using Xunit;

namespace Tests.CoreType
{
    public class DerivedSetterTests
    {
        [Fact]
        public void ServerModuleNamesItsModel()
        {
            Assert.Equal("SMR 8000", new ServerInfor { Module = 23 }.ModuleName);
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
