using System.Collections.Generic;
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

            var storage = new StorageInfor();
            storage.Clone(new StorageInfor { drive = "D", taltolsize = 500, freesize = 120, raidLevel = "5" });
            Assert.Equal(new object[] { "D", 500, 120, "5" }, new object[] { storage.drive, storage.taltolsize, storage.freesize, storage.raidLevel });

            var station = new VideoStationInfor();
            station.Clone(new VideoStationInfor { ID = "vs1", IP = "10.0.0.9", Port = 6100, Online = true });
            Assert.Equal(new object[] { "vs1", "10.0.0.9", 6100, true }, new object[] { station.ID, station.IP, station.Port, station.Online });

            var dio = new DIOAreaInfor();
            dio.Clone(new DIOAreaInfor { DoPort = 2, CameraId = 3, X = 10, Width = 40 });
            Assert.Equal(new object[] { 2, 3, 10f, 40f }, new object[] { dio.DoPort, dio.CameraId, dio.X, dio.Width });
        }

        [Fact]
        public void AreaClonesTakeTheRectangleOfADioArea()
        {
            var dio = new DIOAreaInfor { DoPort = 2, Note = "door", X = 1, Y = 2, Width = 30, Height = 40, BorderColor = 255, BaseWidth = 640 };

            var pnp = new PNPAreaInfor { ViewControlHandle = 9 };
            pnp.Clone(dio);
            var meta = new MetaAreaInfor();
            meta.Clone(dio);

            foreach (MetaAreaInfor area in new List<MetaAreaInfor> { pnp, meta })
                Assert.Equal(new object[] { 1f, 2f, 30f, 40f, 255, 640 }, new object[] { area.X, area.Y, area.Width, area.Height, area.BorderColor, area.BaseWidth });
            Assert.Equal(9u, pnp.ViewControlHandle);
        }
    }
}
