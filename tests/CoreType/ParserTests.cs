using System.Collections.Generic;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Xunit;

namespace Tests.CoreType
{
    public class ParserTests
    {
        [Fact]
        public void ImageAndPtzRangesAreTwoNumbersJoinedByAPipe()
        {
            var image = new ImageInfor(50, 50, 50, 50, 50);
            image.GenerateList("0|100", "0|255", "10|90", "50", "1|2|3");
            Assert.Equal(new[] { 0, 100 }, image.GetImageProperty(ImagePropertyType.Brightness));
            Assert.Null(image.GetImageProperty(ImagePropertyType.Sharpness));

            var ptz = new PTZInfor();
            ptz.GenerateList("1|8", "1|4", "1|3", "5", "0|1|2");
            Assert.Equal(new[] { 1, 8 }, ptz.GetPTZProperty(PTZPropertyType.PanSpeed));
            Assert.Null(ptz.GetPTZProperty(PTZPropertyType.AutoSpeed));
        }

        [Fact]
        public void VideoListsAreSplitExpandedOrSingleOnePerResolution()
        {
            var video = new VideoPropertyInfor(true, true, false);
            video.GenerateList("1920x1080|1280x720", new[] { "1-5", "30" }, new[] { "Low|High", "Best" }, null);

            Assert.Equal(new List<string> { "1920x1080", "1280x720" }, video.GetVideoProperty(ImagePropertyType.Resolution, 0));
            Assert.Equal(new List<string> { "1", "2", "3", "4", "5" }, video.GetVideoProperty(ImagePropertyType.Fps, 0));
            Assert.Equal(new List<string> { "30" }, video.GetVideoProperty(ImagePropertyType.Fps, 1));
            Assert.Equal(new List<string> { "Low", "High" }, video.GetVideoProperty(ImagePropertyType.Quality, 0));
            Assert.Equal(new List<string> { "Best" }, video.GetVideoProperty(ImagePropertyType.Quality, 1));
            Assert.Empty(video.GetVideoProperty(ImagePropertyType.Bitrate, 0));
        }

        [Fact]
        public void DioStatesSplitAndJoinOnAPipe()
        {
            var dio = new DIOInfor();
            dio.InitializeDioStatusList("On|Off|Alarm");
            Assert.Equal("On|Off|Alarm", dio.RevertDioStatusList());
            Assert.Equal(string.Empty, new DIOInfor().RevertDioStatusList());
        }
    }
}
