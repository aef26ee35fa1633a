using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.Structs;
using Xunit;

namespace Tests.Analytics
{
    /// <summary>
    /// The NVR "Lobby NVR" (127.0.0.1) logged in to, as the login leaves it in Environments. Its stream
    /// port is a TCP listener of this test on 127.0.0.1 (a free port, below 32768 as the client keeps
    /// ports in a short), standing for the stand-in NVR's.
    /// </summary>
    public sealed class LoggedInNvr : IDisposable
    {
        public const string ServerId = "NVR0001";
        public readonly TcpListener StreamPort;
        private readonly ServerInfor _server;

        public LoggedInNvr()
        {
            for (int port = 20000; StreamPort == null; port++)
            {
                try
                {
                    var listener = new TcpListener(IPAddress.Loopback, port);
                    listener.Start();
                    StreamPort = listener;
                }
                catch (SocketException)
                {
                }
            }
            _server = new ServerInfor { ServerId = ServerId, ServerIp = "127.0.0.1", StreamPort = ((IPEndPoint)StreamPort.LocalEndpoint).Port, Onlined = true };
            Veltario.NVR.Common.Biz.Environments.AddLoginServer(_server, false);
        }

        public void Dispose()
        {
            Veltario.NVR.Common.Biz.Environments.LoginServers.Remove(_server);
            StreamPort.Stop();
        }
    }

    public class VISearchTests : IClassFixture<LoggedInNvr>
    {
        private readonly LoggedInNvr _nvr;

        public VISearchTests(LoggedInNvr nvr)
        {
            _nvr = nvr;
        }

        private static readonly Size Outline = new Size(768, 576);    // half the analytics space each way

        /// <summary>The results of one search, and the recordings it asked about.</summary>
        private sealed class Search
        {
            public readonly List<int[]> Results = new List<int[]>();
            public readonly List<int> Asked = new List<int>();
            public readonly ManualResetEvent Ended = new ManualResetEvent(false);
            public readonly VISearchResultCallBack OnResult;
            public readonly VIJudgeFileExistCallBack OnJudge;
            public Func<int, bool> Recorded = time => true;

            public Search()
            {
                OnResult = (camera, kind, occur, seconds, region) =>
                {
                    lock (Results)
                    {
                        if (occur == 0)
                            Ended.Set();
                        else
                            Results.Add(new[] { camera, kind, occur, seconds, region });
                    }
                };
                OnJudge = (camera, time) =>
                {
                    lock (Results)
                        Asked.Add(time);
                    return Recorded(time);
                };
            }

            public int AskedCount
            {
                get { lock (Results) return Asked.Count; }
            }
        }

        private static VIConditionInfor Condition(VISearchType kind, int camera, DateTime from, DateTime to, params Point[][] regions)
        {
            var condition = new VIConditionInfor
            {
                ServerId = LoggedInNvr.ServerId, ServerIp = "127.0.0.1", CameraId = camera, VISearchType = kind,
                StartTime = from, StopTime = to, Enabled = true
            };
            foreach (Point[] points in regions)
                condition.RegionList.Add(new VIRegionInfor { Points = new List<Point>(points) });
            return condition;
        }

        private static int UnixTime(DateTime local)
        {
            return (int)(local.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        [Fact]
        public void ASearchReportsTheRecordedEventsInItsZone()
        {
            DateTime day = new DateTime(2024, 5, 10);
            // The upper left quarter of the picture, drawn on the outline.
            VIConditionInfor condition = Condition(VISearchType.Intrusion, 1, day.AddHours(8), day.AddHours(9),
                new[] { new Point(0, 0), new Point(384, 0), new Point(384, 288), new Point(0, 288) });
            var search = new Search();
            search.Recorded = time => time != UnixTime(day.AddHours(8).AddMinutes(40));   // the 08:40 file is missing

            Assert.Equal(0, VISearchUtil.StartVISearch(condition, Outline, search.OnResult, search.OnJudge));
            Assert.True(search.Ended.WaitOne(10000));

            Assert.Equal(new[] { 1, (int)VISearchType.Intrusion, UnixTime(day.AddHours(8).AddMinutes(3).AddSeconds(12)), 20, 0 }, Assert.Single(search.Results));
            Assert.Equal(6, search.Asked.Count);
        }

        [Fact]
        public unsafe void ZonesAndObjectSizesGoToAnalyticsSpaceAndBack()
        {
            DateTime day = new DateTime(2024, 5, 10);
            VIConditionInfor condition = Condition(VISearchType.Intrusion, 1, day, day.AddHours(1),
                new[] { new Point(100, 50), new Point(300, 50), new Point(300, 200) });
            condition.ObjPosition = 40;

            VI_CONDITION vi = VISearchUtil.TransToVIAxis(condition, Outline);
            int* region = vi.VIConfig.region;
            Assert.Equal(new[] { 3, 200, 600, 600 }, new[] { region[0], region[1], region[2], region[3] });
            Assert.Equal(new[] { 100, 100, 400 }, new[] { region[9], region[10], region[11] });
            Assert.Equal(80, vi.VIConfig.objPos[0]);
            Assert.Equal((uint)((IPEndPoint)_nvr.StreamPort.LocalEndpoint).Port, vi.VIStream.viDevice.netConfig.tcpPort);

            VIConditionInfor back = VISearchUtil.TransToClientAxis(vi, new Size(384, 288));
            Assert.Equal(new[] { new Point(50, 25), new Point(150, 25), new Point(150, 100) }, back.RegionList[0].Points);
            Assert.Equal(20, back.ObjPosition);

            // An object size a zone: each is converted.
            condition = Condition(VISearchType.MissingObject, 1, day, day.AddHours(1),
                new[] { new Point(0, 0), new Point(100, 0), new Point(100, 100) },
                new[] { new Point(200, 0), new Point(300, 0), new Point(300, 100) });
            condition.ObjSizeList.AddRange(new[] { 5, 6 });
            condition.ObjPositionList.AddRange(new[] { 40, 60 });
            vi = VISearchUtil.TransToVIAxis(condition, Outline);
            Assert.Equal(new[] { 80, 120 }, new[] { vi.VIConfig.objPos[0], vi.VIConfig.objPos[1] });
            Assert.Equal(new[] { 40, 60 }, VISearchUtil.TransToClientAxis(vi, Outline).ObjPositionList);
        }

        [Fact]
        public void ASearchPausesContinuesAndStops()
        {
            DateTime day = new DateTime(2024, 5, 10);
            VIConditionInfor condition = Condition(VISearchType.Intrusion, 1, day, day.AddDays(1));
            var search = new Search();
            Assert.Equal(0, VISearchUtil.StartVISearch(condition, Outline, search.OnResult, search.OnJudge));
            Ui.PumpUntil(() => search.AskedCount > 0);

            // A file already begun may still be asked about; a running search asks about one every 0.1 s.
            Assert.Equal(0, VISearchUtil.PauseVISearch());
            int paused = search.AskedCount;
            Thread.Sleep(1000);
            Assert.InRange(search.AskedCount, paused, paused + 1);

            Assert.Equal(0, VISearchUtil.ContinueVISearch(condition, Outline));
            Ui.PumpUntil(() => search.AskedCount > paused + 1);

            // Stop returns once the search has ended: nothing more is asked, and its end is never reported.
            Assert.Equal(0, VISearchUtil.StopVISearch());
            int stopped = search.AskedCount;
            Thread.Sleep(500);
            Assert.Equal(stopped, search.AskedCount);
            Assert.False(search.Ended.WaitOne(0));
        }

        [Fact]
        public void ATripwireFindsTheCrossingsOfItsDirections()
        {
            DateTime day = new DateTime(2024, 5, 10);
            // Two lines across the middle of the picture; the crossings at 09:31 (the arrow's way) and 09:48 (the other).
            Point[] tripwire = { new Point(300, 270), new Point(468, 270), new Point(300, 305), new Point(468, 305) };
            VIConditionInfor condition = Condition(VISearchType.VirtualFence, 1, day.AddHours(9), day.AddHours(10), tripwire);
            condition.RegionList[0].Direction = 1;
            var search = new Search();
            Assert.Equal(0, VISearchUtil.StartVISearch(condition, Outline, search.OnResult, search.OnJudge));
            Assert.True(search.Ended.WaitOne(10000));
            Assert.Equal(UnixTime(day.AddHours(9).AddMinutes(31)), Assert.Single(search.Results)[2]);
        }
    }
}
