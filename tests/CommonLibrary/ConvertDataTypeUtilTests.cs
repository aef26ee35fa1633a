using System;
using System.Text;
using Veltario.NVR.CommonLibrary.Structs;
using Veltario.NVR.CommonLibrary.Utility;
using Xunit;

namespace Tests.CommonLibrary
{
    public class ConvertDataTypeUtilTests
    {
        [Fact]
        public unsafe void TurnsBytesAndPointersIntoStrings()
        {
            byte[] bytes = Encoding.UTF8.GetBytes(" Cam\0era\0\0");
            Assert.Equal("Cam era", ConvertDataTypeUtil.ArrayToString(bytes));
            Assert.Equal(" Camera", ConvertDataTypeUtil.ArrayToStringNotTrim(bytes));
            Assert.Equal("Größe", ConvertDataTypeUtil.ArrayToString(Encoding.Unicode.GetBytes("Größe\0"), Encoding.Unicode));
            fixed (byte* pointer = bytes)
            {
                // The sized forms stop at the first NUL; the plain one reads single bytes up to it.
                Assert.Equal("Cam", ConvertDataTypeUtil.PointToString(pointer, bytes.Length));
                Assert.Equal(" Cam", ConvertDataTypeUtil.PointToStringNotTrim(pointer, bytes.Length));
                Assert.Equal(" Cam", ConvertDataTypeUtil.PointToString(pointer));
                Assert.Equal(" Cam", ConvertDataTypeUtil.PointToString((sbyte*)pointer));
            }
            fixed (char* pointer = "NVR\0x")
            {
                Assert.Equal("NVR", ConvertDataTypeUtil.PointToString(pointer));
            }
        }

        [Fact]
        public void TurnsAStringIntoBytesWithOrWithoutEncoding()
        {
            Assert.Equal(new byte[] { 0xC3, 0xA9 }, ConvertDataTypeUtil.StringToBytes("\u00e9", true));
            Assert.Equal(new byte[] { 0xE9, (byte)'A', (byte)'7' }, ConvertDataTypeUtil.StringToBytes("\u00e9A7", false));
        }

        [Fact]
        public unsafe void CopiesIntsBetweenPointersAndArrays()
        {
            int* buffer = stackalloc int[3];
            ConvertDataTypeUtil.ArrayToPoint(new[] { 7, 8, 9 }, ref buffer);
            Assert.Equal(new[] { 7, 8, 9 }, ConvertDataTypeUtil.PointToArray(buffer, 3));
        }

        [Fact]
        public unsafe void ConvertsIpAddressesBetweenTheirForms()
        {
            Assert.Equal(new byte[] { 192, 168, 1, 20 }, ConvertDataTypeUtil.IpToBytes("192.168.1.20"));
            Assert.Equal(new byte[] { 20, 1, 168, 192 }, ConvertDataTypeUtil.IpToBytess("192.168.1.20"));
            Assert.Equal("192.168.1.20", ConvertDataTypeUtil.BytesToIp(new byte[] { 192, 168, 1, 20 }));

            int value = ConvertDataTypeUtil.IpToInt("192.168.1.20");
            Assert.Equal(BitConverter.ToInt32(new byte[] { 192, 168, 1, 20 }, 0), value);
            Assert.Equal("192.168.1.20", ConvertDataTypeUtil.IntToIp(value));
            Assert.Equal("20.1.168.192", ConvertDataTypeUtil.IntToIp(ConvertDataTypeUtil.IpToInts("192.168.1.20")));

            IP ip = ConvertDataTypeUtil.StringToIP("10.0.0.254");
            Assert.Equal(254, ip.AddressItems[3]);
            Assert.Equal("10.0.0.254", ConvertDataTypeUtil.IPToString(ip));
            Assert.Equal("0.0.0.0", ConvertDataTypeUtil.IPToString(ConvertDataTypeUtil.StringToIP(null)));
        }

        [Fact]
        public void ConvertsTimestampsAndDateTimes()
        {
            DateTime time = new DateTime(2024, 2, 29, 23, 59, 58);
            TIMESTAMP stamp = ConvertDataTypeUtil.EntityToStruct(time);
            Assert.Equal(2024u, stamp.year);
            Assert.Equal(29u, stamp.day);
            Assert.Equal(time, ConvertDataTypeUtil.StructToEntity(stamp));
            // An unset date reads as the first day of the era.
            Assert.Equal(new DateTime(1, 1, 1), ConvertDataTypeUtil.StructToEntity(new TIMESTAMP { hour = 5 }));

            int seconds = DateTimeUtil.ToUnixSeconds(stamp);
            Assert.Equal(time, DateTimeUtil.ToUnixDateTime(seconds));
            Assert.Equal(stamp, DateTimeUtil.ToUnixTimeStamp(seconds));
            Assert.Equal("23:59:58", DateTimeUtil.ToShortTime(stamp));
            Assert.Equal("7:5:9", DateTimeUtil.ToShortTime(new STREAM_TIMESTAMP { hour = 7, minute = 5, second = 9 }));
        }
    }
}
