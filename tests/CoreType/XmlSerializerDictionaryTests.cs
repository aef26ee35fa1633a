using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Veltario.NVR.CoreType.Entity;
using Xunit;

namespace Tests.CoreType
{
    public class XmlSerializerDictionaryTests
    {
        private static T RoundTrip<T>(T value)
        {
            var serializer = new XmlSerializer(typeof(T));
            var stream = new MemoryStream();
            serializer.Serialize(stream, value);
            stream.Position = 0;
            return (T)serializer.Deserialize(stream);
        }

        [Fact]
        public void CameraAlarmListRoundTripsThroughXmlSerializer()
        {
            // The alarm list the client hands to its floating window, keyed by camera.
            var alarms = new XmlSerializerDictionary<string, List<PopupInfor>>();
            alarms["nvr1_3"] = new List<PopupInfor>
            {
                new PopupInfor { CameraId = 3, ServerId = "nvr1", EventType = 4, Content = "motion", OccurTime = new DateTime(2024, 5, 6, 7, 8, 9) },
                new PopupInfor { CameraId = 3, ServerId = "nvr1", EventType = 12 }
            };
            alarms["nvr2_1"] = new List<PopupInfor>();

            var read = RoundTrip(alarms);

            Assert.Equal(new[] { "nvr1_3", "nvr2_1" }, new List<string>(read.Keys).ToArray());
            Assert.Equal(2, read["nvr1_3"].Count);
            Assert.Equal("motion", read["nvr1_3"][0].Content);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), read["nvr1_3"][0].OccurTime);
            Assert.Equal(12, read["nvr1_3"][1].EventType);
            Assert.Empty(read["nvr2_1"]);
            Assert.Empty(RoundTrip(new XmlSerializerDictionary<string, List<PopupInfor>>()));
        }
    }
}
