using System;
using Veltario.NVR.CommonLibrary.Utility;
using Xunit;

namespace Tests.CommonLibrary
{
    public class DateTimeUtilTests
    {
        [Fact]
        public void SplitsSumsAndBuildsTimeStrings()
        {
            Assert.Equal(new[] { 1, 2, 0 }, DateTimeUtil.SplitTime(" 01:02: "));
            Assert.Equal(3723, DateTimeUtil.SumSecond("01:02:03"));
            Assert.Equal("01:02:03", DateTimeUtil.ScrabbleTime(1, 2, 3));
            Assert.Equal(90, DateTimeUtil.SpanSecond(new DateTime(2024, 1, 1, 10, 0, 0), new DateTime(2024, 1, 1, 10, 1, 30)));
            Assert.Equal("2024-01-02", DateTimeUtil.FormatDate(2024, 1, 2));
        }

        [Fact]
        public void MapsTimesToTenMinuteSlots()
        {
            Assert.Equal(116, DateTimeUtil.ToInt("19:25:00"));
            // ToBigInt rounds up any time past the start of a slot.
            Assert.Equal(116, DateTimeUtil.ToBigInt("19:20:00"));
            Assert.Equal(117, DateTimeUtil.ToBigInt("19:25:00"));
            Assert.Equal(117, DateTimeUtil.ToBigInt("19:20:01"));
            Assert.Equal("19:20", DateTimeUtil.ToString(116));
            Assert.Equal("24:00", DateTimeUtil.ToString(144));
        }

        [Fact]
        public void AddsMinutesAndHours()
        {
            Assert.Equal("11:10:00", DateTimeUtil.AddMinute("10:50:00", 20));
            Assert.Equal("09:55:30", DateTimeUtil.AddMinute("10:05:30", -10));
            Assert.Equal("12:30:00", DateTimeUtil.AddHour("10:30:00", 2, false));
            Assert.Equal("01:30:00", DateTimeUtil.AddHour("23:30:00", 2, true));
            // Without crossing the day the time stops at the end of the day.
            Assert.Equal("24:00:00", DateTimeUtil.AddHour("23:30:15", 2, false));
        }

        [Fact]
        public void BuildsDatesWithHour24AsTheNextMidnight()
        {
            Assert.Equal(new DateTime(2024, 1, 2), DateTimeUtil.ToDateTime(2024, 1, 1, 24, 0, 0));
            Assert.Equal(new DateTime(2024, 1, 1, 8, 9, 10), DateTimeUtil.ToDateTime(2024, 1, 1, 8, 9, 10));
            Assert.Equal(new DateTime(2024, 1, 1, 8, 9, 10), DateTimeUtil.CreateDateTime("2024", 1, 1, 8, "9", 10));
            Assert.True(DateTimeUtil.IsFirstDayOfAD(DateTimeUtil.CreateFirstDayOfAD().AddHours(3)));
            Assert.Equal(1700000000, DateTimeUtil.ToUnixSeconds(DateTimeUtil.ToUnixDateTime(1700000000L)));
        }
    }
}
