/*
 * The NVR as the second module line (ModuleBase.DirectOpen.cs, the HD part of MediaPlayer.LayoutAndHD.cs) sees it.
 * Instance(i) stands for the i-th NVR this client is logged in to (Environments.LoginServers), so
 * Connected is true while that login lasts. CmdHandler creates the module a module key names, for
 * ModuleBase.DirectOpen. The NVR itself is reached through the host program, as in that line: a
 * command for it goes out through the ExternalCommand event, and the host hands the answer of a
 * recording search back with SetTimeline, whose segments and flags the HD player lays on its
 * timeline.
 */
using System;
using System.Collections.Generic;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Forms;

namespace Veltario.NVR.Common.Biz
{
    public class NvrSystem
    {
        private static readonly Dictionary<int, NvrSystem> _instances = new Dictionary<int, NvrSystem>();

        private readonly int _index;
        private readonly ModuleCommandHandler _cmdHandler = new ModuleCommandHandler();
        private readonly Dictionary<int, List<TimelineSegment>> _segments = new Dictionary<int, List<TimelineSegment>>();
        private readonly Dictionary<int, List<List<byte>>> _flags = new Dictionary<int, List<List<byte>>>();

        private NvrSystem(int index)
        {
            _index = index;
        }

        /// <summary>The NVR of this login slot (0 is the first logged-in NVR).</summary>
        public static NvrSystem Instance(int index)
        {
            lock (_instances)
            {
                NvrSystem system;
                if (!_instances.TryGetValue(index, out system))
                {
                    system = new NvrSystem(index);
                    _instances.Add(index, system);
                }
                return system;
            }
        }

        /// <summary>Raised with each command for the NVR; the host program delivers it.</summary>
        public event EventHandlerOfString ExternalCommand;

        public ModuleCommandHandler CmdHandler
        {
            get { return _cmdHandler; }
        }

        public bool Connected
        {
            get { return _index < Environments.LoginServers.Count; }
        }

        public void SendCommandAndDataToExternal(string message)
        {
            EventHandlerOfString handler = ExternalCommand;
            if (handler != null)
                handler(this, message);
        }

        /// <summary>Asks the NVR for the recording with this id; its timeline comes back through SetTimeline.</summary>
        public void RetrieveVideoSyncAsync(int guid)
        {
            SendCommandAndDataToExternal("mplayer:retrievevideo:guid:" + guid);
        }

        /// <summary>Keeps what a recording search found for a camera: its segments, and the flags of each segment.</summary>
        public void SetTimeline(int cameraId, List<TimelineSegment> segments, List<List<byte>> flags)
        {
            lock (_segments)
            {
                _segments[cameraId] = segments;
                _flags[cameraId] = flags;
            }
        }

        /// <summary>The segments of the camera's last search, or null before one.</summary>
        public List<TimelineSegment> RetrieveSegmentListForController(int cameraId)
        {
            lock (_segments)
            {
                List<TimelineSegment> segments;
                return _segments.TryGetValue(cameraId, out segments) ? segments : null;
            }
        }

        /// <summary>The flags of one segment; empty when the segment has none.</summary>
        public List<byte> RetrieveFlags(int cameraId, int segment)
        {
            lock (_segments)
            {
                List<List<byte>> flags;
                if (_flags.TryGetValue(cameraId, out flags) && flags != null && segment >= 0 && segment < flags.Count)
                    return flags[segment];
                return new List<byte>();
            }
        }

        /// <summary>The number of flags of one segment, -1 when there is no such segment.</summary>
        public int RetrieveFlagCounts(int cameraId, int segment)
        {
            lock (_segments)
            {
                List<List<byte>> flags;
                if (_flags.TryGetValue(cameraId, out flags) && flags != null && segment >= 0 && segment < flags.Count)
                    return flags[segment].Count;
                return -1;
            }
        }
    }

    /// <summary>Creates the module that a module key names, for the modules this library holds.</summary>
    public class ModuleCommandHandler
    {
        public ModuleBase GetInstanceForRemote(Modules module)
        {
            switch (module)
            {
                case Modules.LoginControl:
                    return new NUILoginControl();
                case Modules.MediaPlayer:
                    return new MediaPlayer();
                case Modules.Splash:
                    return new SplashWindow();
                default:
                    return null;
            }
        }
    }

    /// <summary>One recorded segment of a camera's timeline: where it starts on the timeline and how long it is.</summary>
    public class TimelineSegment
    {
        public TimeSpan VirtualTime { get; set; }
        public int Length { get; set; }
    }
}
