using Veltario.NVR.CoreType.Entity;
using Xunit;

namespace Tests.CoreType
{
    public class CloneTests
    {
        [Fact]
        public void CloneCopiesEveryPublicPropertyByName()
        {
            var source = new CameraInfor { CameraId = 5, CameraName = "Gate", HttpPort = 8080 };
            var camera = new CameraInfor();
            camera.Clone(source);
            Assert.Equal(5, camera.CameraId);
            Assert.Equal("Gate", camera.CameraName);
            Assert.Equal(8080, camera.HttpPort);
            Assert.Same(source.DioAreaList, camera.DioAreaList);
        }

        [Fact]
        public void AreaClonesTakeTheRectangleOfADioArea()
        {
            var dio = new DIOAreaInfor { DoPort = 2, Note = "door", X = 1, Y = 2, Width = 30, Height = 40, BorderColor = 255, BaseWidth = 640 };

            var pnp = new PNPAreaInfor { ViewControlHandle = 9 };
            pnp.Clone(dio);
            Assert.Equal(new object[] { 1f, 2f, 30f, 40f, 255, 640 }, new object[] { pnp.X, pnp.Y, pnp.Width, pnp.Height, pnp.BorderColor, pnp.BaseWidth });
            Assert.Equal(9u, pnp.ViewControlHandle);
        }
    }
}
