/*
 * Runs a synchronous event search against NVR servers, turns each received record into a
 * SearchResultInfor passed to a callback, and builds a localised description of event type flags.
 * StartEventSearch walks each camera of the condition and, for each selected day, computes a
 * Unix-second window, opens a socket to a stream port and sends a PLAY /log command. If the reply
 * begins with VIDEO, it reads pairs of binary result and note structs until a record with event
 * type 0 arrives. One static flag lets StopEventSearch end the running search before the next day
 * or the next callback, and each day's socket is destroyed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Structs;
using Veltario.NVR.CoreType.Enums;
using System.Net.Sockets;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CoreType.PO;

namespace Veltario.NVR.Common.Utility
{
    public class EventSearchUtil
    {
        /// <summary>
        /// Cleared at the start of every StartEventSearch and set by StopEventSearch; being static,
        /// one stop request affects whichever search is running.
        /// </summary>
        private static bool _stoped = false;

        /// <summary>
        /// 开始事件搜索，每搜索到一条结果，调用一次回调函数
        /// </summary>
        public static unsafe void StartEventSearch(object target, EventConditionInfor eventCondition, EventSearchResultCallBack eventSearchResultCallBack)
        {
            Outputer.WriteLine( "[JOHN.DOE]",  "StartEventSearch IN=IN=IN");

            // Resetting here means a stop requested before the search starts is discarded.
            _stoped = false;
            // Split parts of the begin and end times; indexes 0 and 1 are passed after year, month
            // and day in each ToUnixSeconds call below.
            int[] result = DateTimeUtil.SplitTime(eventCondition.BeginTime);
            int[] arrayEndTime = DateTimeUtil.SplitTime(eventCondition.EndTime);

            foreach (CameraInfor cameraInfor in eventCondition.CameraInfors)
            {
                // The camera's own server IP is reported in every result, even when the connection
                // goes to a domain address.
                string serverIp = cameraInfor.Owner.ServerIp;
                string serverId = cameraInfor.Owner.ServerId;
                int cameraId = cameraInfor.CameraId;
                string cameraName = cameraInfor.CameraName;

                DateTime oTime = new DateTime();
                try
                {
                    // Sorting puts the earliest day first and the latest last, so the first-day
                    // and last-day cases below get the right dates; any sort exception is
                    // swallowed and the search carries on with the list as it is. The list is
                    // sorted again for each camera.
                    eventCondition.SelectedDays.Sort();
                }
                catch (Exception)
                {
                }
                for (int i = 0; i < eventCondition.SelectedDays.Count; i++)
                {
                    // Checked before each day and again before each result callback; returning
                    // here skips the closing log line.
                    if (_stoped)
                    {
                        return;
                    }
                    DateTime date = eventCondition.SelectedDays[i];
                    int startTimeLog = 0;
                    int endTimeLog = 0;
                    // With one selected day, the window runs from the begin time on that day to
                    // the end time on that day, or on the next day when the end time converts to 0
                    // through DateTimeUtil.ToInt.
                    if (eventCondition.SelectedDays.Count == 1)
                    {
                        startTimeLog = DateTimeUtil.ToUnixSeconds(date.Year, date.Month, date.Day, result[0], result[1], 0);
                        if (DateTimeUtil.ToInt(eventCondition.EndTime) == 0)
                            oTime = date.AddDays(1);
                        else
                            oTime = date;
                        endTimeLog = DateTimeUtil.ToUnixSeconds(oTime.Year, oTime.Month, oTime.Day, arrayEndTime[0], arrayEndTime[1], 0);
                    }
                    else
                    {
                        // With several days, for example D1, D2 and D3 after sorting, the windows
                        // are D1 begin time to D2 midnight, D2 midnight to D3 midnight, and D3
                        // midnight to the end time on D3, or on the day after D3 when the end time
                        // converts to 0. Each listed day gets its own query, so gaps between days
                        // are not searched.
                        if (i == 0)
                        {
                            startTimeLog = DateTimeUtil.ToUnixSeconds(date.Year, date.Month, date.Day, result[0], result[1], 0);
                            oTime = date.AddDays(1);
                            endTimeLog = DateTimeUtil.ToUnixSeconds(oTime.Year, oTime.Month, oTime.Day, 0, 0, 0);
                        }
                        else if (i == eventCondition.SelectedDays.Count - 1)
                        {
                            startTimeLog = DateTimeUtil.ToUnixSeconds(date.Year, date.Month, date.Day, 0, 0, 0);
                            if (DateTimeUtil.ToInt(eventCondition.EndTime) == 0)
                                oTime = date.AddDays(1);
                            else
                                oTime = date;
                            endTimeLog = DateTimeUtil.ToUnixSeconds(oTime.Year, oTime.Month, oTime.Day, arrayEndTime[0], arrayEndTime[1], 0);
                        }
                        else
                        {
                            startTimeLog = DateTimeUtil.ToUnixSeconds(date.Year, date.Month, date.Day, 0, 0, 0);
                            oTime = date.AddDays(1);
                            endTimeLog = DateTimeUtil.ToUnixSeconds(oTime.Year, oTime.Month, oTime.Day, 0, 0, 0);
                        }
                    }

                    // Stream port
                    ushort streamPort = (ushort)Environments.LiveStreamPort;
                    // Starts from the live stream port and switches to the server's own stream
                    // port whenever a server id is present; both values are narrowed to ushort by
                    // a cast.
                    if (serverId != string.Empty)
                        streamPort = (ushort)Environments.GetServerStreamPort(serverId);

                    string serverStreamIp = serverIp;

                    // In domain access mode every query goes to the login domain's IP instead of
                    // the camera's server.
                    if (Environments.AccessServerType == AccessServerType.Domain)
                        serverStreamIp = Environments.LoginDomain.DomainIp;

                    // When no socket is created, the day is skipped silently and no callback runs
                    // for it.
                    Socket socket = SocketFactory.CreateSocketObjectForNVRServer(serverStreamIp, streamPort);
                    if (socket != null)
                    {
                        try
                        {
                            // The window is sent in Unix seconds, together with the event type as
                            // an int and the label index.
                            string cmdEvent = string.Format("PLAY /log?ch={0} start={1} end={2} type={3} label={4} count={5}", cameraId, startTimeLog, endTimeLog,
                                ( int )eventCondition.EventSearchType, eventCondition.LabelIndex, 24 );

                            Outputer.WriteLine( "[JOHN.DOE]",  cmdEvent);
                            socket.Send(ConvertDataTypeUtil.StringToBytes(cmdEvent));

                            // An empty reply skips to the next day; the continue still passes
                            // through finally, so the socket is destroyed.
                            byte[] result2 = SocketUtil.ReceiveData(socket, 512);

                            if (result2.Length == 0)
                            {
                                continue;
                            }

                            string responseMSG = ConvertDataTypeUtil.ArrayToString(result2);
                            Outputer.WriteLine( "[JOHN.DOE]",  responseMSG);

                            // A reply not starting with VIDEO ends this day's query with no
                            // results and no error.
                            if (responseMSG.StartsWith("VIDEO"))
                            {
                                while (true)
                                {
                                    // Each record is an EVENT_SEARCH_RESULT followed by a NOTE
                                    // read straight from the stream; an event type of 0, including
                                    // the zeroed struct returned on a short read, ends the loop.
                                    EVENT_SEARCH_RESULT searchResult = ReceiveSearchResultData(socket);
                                    if (searchResult.eventType == 0)
                                        break;
                                    NOTE note = ReceiveEventNoteData(socket);

                                    int mStartTime = searchResult.occurTime;
                                    // stopTime is added to occurTime as an offset: an occur time
                                    // of 1000 with stopTime 30 gives a StopTime of 1030.
                                    int mStopTime = mStartTime + searchResult.stopTime;


                                    SearchResultInfor searchResultInfor = new SearchResultInfor();

                                    searchResultInfor.CameraId = searchResult.cameraId;
                                    searchResultInfor.EventType = searchResult.eventType;
                                    searchResultInfor.LabelId = note.labelId;
                                    searchResultInfor.NoteContent = ConvertDataTypeUtil.PointToString(note.noteContent, 256);
                                    searchResultInfor.NoteId = note.noteId;
                                    searchResultInfor.NoteTime = note.noteTime;
                                    searchResultInfor.Reserve = 2;
                                    searchResultInfor.SearchType = 1;
                                    searchResultInfor.ServerIp = serverIp;
                                    searchResultInfor.StartTime = mStartTime;
                                    searchResultInfor.StopTime = mStopTime;

                                    // Checked after the record is read but before the callback, so
                                    // results that arrive after a stop are dropped; the return
                                    // still runs finally and destroys the socket.
                                    if (_stoped)
                                    {
                                        return;
                                    }

                                    // Invokes the delegate's method by reflection on the given
                                    // target object rather than on the delegate's own target, and
                                    // target is ignored if that method is static. Exceptions from
                                    // the callback arrive wrapped in TargetInvocationException,
                                    // are logged below and end only this day's query.
                                    eventSearchResultCallBack.Method.Invoke(target, new object[] { searchResultInfor });
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors are logged and swallowed, and the loop continues with the
                            // next day.
                            Outputer.WriteLog( "[JOHN.DOE]",  ex);
                        }
                        finally
                        {
                            SocketFactory.DestroySocketObject(socket);
                        }
                    }
                }
            }

            Outputer.WriteLine( "[JOHN.DOE]",  "StartEventSearch OUT=OUT=OUT");
        }

        /// <summary>
        /// Only sets the shared flag; the running search notices it at its next day or next result
        /// and returns.
        /// </summary>
        public static void StopEventSearch()
        {
            _stoped = true;
        }

        /// <summary>
        /// Joins the localised names of the flags that are set in eventType and also listed in
        /// eventTypes, in a fixed order; a set flag missing from eventTypes is left out.
        /// </summary>
        public static string GetEventDescription(EventSearchType eventType, List<EventSearchType> eventTypes)
        {
            StringBuilder builder = new StringBuilder();

            // The mask test requires every bit of the flag to be set in eventType, and each piece
            // is fetched with the comma symbol key ahead of the event's name key.
            if (eventTypes.Contains(EventSearchType.Motion) && ((eventType & EventSearchType.Motion) == EventSearchType.Motion))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_GENERAL_MOTION"));
            }
            if (eventTypes.Contains(EventSearchType.Tampering) && ((eventType & EventSearchType.Tampering) == EventSearchType.Tampering))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_TEMPERING_DETECTION"));
            }
            if (eventTypes.Contains(EventSearchType.Trespassing) && ((eventType & EventSearchType.Trespassing) == EventSearchType.Trespassing))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_INTRUSION_DETECTION"));
            }
            if (eventTypes.Contains(EventSearchType.MissingObject) && ((eventType & EventSearchType.MissingObject) == EventSearchType.MissingObject))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_MISSING_OBJECT"));
            }
            if (eventTypes.Contains(EventSearchType.ForeignObject) && ((eventType & EventSearchType.ForeignObject) == EventSearchType.ForeignObject))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_FOREIGN_OBJECT"));
            }
            if (eventTypes.Contains(EventSearchType.ForbidenArea) && ((eventType & EventSearchType.ForbidenArea) == EventSearchType.ForbidenArea))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_FORBIDEN_AREA"));
            }
            if (eventTypes.Contains(EventSearchType.CameraMotion) && ((eventType & EventSearchType.CameraMotion) == EventSearchType.CameraMotion))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_CAMERA_MOTION"));
            }
            if (eventTypes.Contains(EventSearchType.CameraTampering) && ((eventType & EventSearchType.CameraTampering) == EventSearchType.CameraTampering))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_CAMERA_TEMPERING"));
            }
            if (eventTypes.Contains(EventSearchType.VideoLoss) && ((eventType & EventSearchType.VideoLoss) == EventSearchType.VideoLoss))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_CAMERA_VIDEO_LOSS"));
            }
            if (eventTypes.Contains(EventSearchType.DIEvent) && ((eventType & EventSearchType.DIEvent) == EventSearchType.DIEvent))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_CAMERA_DI"));
            }
            if (eventTypes.Contains(EventSearchType.DOEvent) && ((eventType & EventSearchType.DOEvent) == EventSearchType.DOEvent))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_CAMERA_DO"));
            }
            if (eventTypes.Contains(EventSearchType.VirtualFence) && ((eventType & EventSearchType.VirtualFence) == EventSearchType.VirtualFence))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_VIRTUAL_FENCE"));
            }
            if (eventTypes.Contains(EventSearchType.Counting) && ((eventType & EventSearchType.Counting) == EventSearchType.Counting))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_COUNTING"));
            }
            if (eventTypes.Contains(EventSearchType.TailgatingDetection) && ((eventType & EventSearchType.TailgatingDetection) == EventSearchType.TailgatingDetection))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_GOING_OUT_DETECTION"));
            }
            if (eventTypes.Contains(EventSearchType.TailgatingCountingDetection) && ((eventType & EventSearchType.TailgatingCountingDetection) == EventSearchType.TailgatingCountingDetection))
            {
                builder.Append(I18N.Adapter.GetComboValue("GF_SYM_COMMA", "GF_EVE_TAILGATING_DETECTION"));
            }

            string result = builder.ToString();
            if (result.Length > 0)
            {
                // The first character of the joined text is removed; with no matching flags the
                // empty string is returned unchanged.
                result = result.Substring(1, result.Length - 1);
            }

            return result;

        }

        /// <summary>
        /// Reads one NOTE-sized block and converts it to a NoteInfor through
        /// ConvertUtil.StructToEntity; a null or short read returns null instead.
        /// </summary>
        private static unsafe NoteInfor ReceiveNoteData(Socket socket)
        {
            NoteInfor noteInfor = new NoteInfor();

            // The bytes are reinterpreted in place through a pointer, so the NOTE layout must
            // match the received bytes exactly.
            byte[] result = SocketUtil.ReceiveData(socket, sizeof(NOTE));
            if ( result == null || result.Length < sizeof(NOTE) )
                return null;
            fixed (byte* dataBuffer = result)
            {
                NOTE* ptrNote = ( NOTE* )dataBuffer;
                noteInfor = Veltario.NVR.Common.Utility.ConvertUtil.StructToEntity(*ptrNote);

                return noteInfor;
            }
        }

        /// <summary>
        /// Reads one EVENT_SEARCH_RESULT-sized block and copies it out by pointer; a null or short
        /// read returns the zeroed struct, whose event type of 0 stops the caller's loop.
        /// </summary>
        private static unsafe EVENT_SEARCH_RESULT ReceiveSearchResultData(Socket socket)
        {
            EVENT_SEARCH_RESULT searchResult = new EVENT_SEARCH_RESULT();

            byte[] result = SocketUtil.ReceiveData(socket, sizeof(EVENT_SEARCH_RESULT));
            if (result == null || result.Length < sizeof(EVENT_SEARCH_RESULT))
                return searchResult;

            fixed (byte* dataBuffer = result)
            {
                EVENT_SEARCH_RESULT* ptrResult = (EVENT_SEARCH_RESULT*)dataBuffer;
                searchResult = *ptrResult;

                return searchResult;
            }
        }


        /// <summary>
        /// Same pattern for NOTE: a null or short read yields a zeroed note, which the caller still
        /// turns into a result.
        /// </summary>
        private static unsafe NOTE ReceiveEventNoteData(Socket socket)
        {
            NOTE note = new NOTE();

            byte[] result = SocketUtil.ReceiveData(socket, sizeof(NOTE));
            if (result == null || result.Length < sizeof(NOTE))
                return note;

            fixed (byte* dataBuffer = result)
            {
                NOTE* ptrNote = (NOTE*)dataBuffer;
                note = *ptrNote;

                return note;
            }
        }
    }
}
