/*
 * Callback and delegate types of the utilities: the clip export asks its host whether a recorded
 * file is on disk and has it downloaded; the event search hands each result back; the NVR login
 * and the message box are marshalled onto the UI thread. The video-analytics engine (vicore.dll)
 * hands back what a search finds, asks whether the recording of a camera at a time is there before
 * it searches it, and hands on the frames of its analytics stream.
 */
using System;
using System.Collections.Generic;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;

namespace Veltario.NVR.Common.Utility
{
    public delegate void VideoClipDownloadFileCallBack(string fileItem);
    public delegate bool VideoClipGetFileStatusCallBack(string fileItem);
    public delegate void EventSearchResultCallBack(SearchResultInfor searchResult);
    public delegate Dictionary<ServerInfor, int> DelegateOfLoginAllNVRServer(List<ServerInfor> serversList, string userName, string password);
    public delegate void DelegateOfOIntAlarmType(string message, AlarmType alarmType);

    /// <summary>
    /// One event a video-analytics search found: the camera, its kind (VISearchType), when it
    /// began (Unix seconds), how many seconds it lasted and the region (from 0) it was seen in. A
    /// call with occurTime 0 ends the search.
    /// </summary>
    public delegate void VISearchResultCallBack(int cameraId, int eventType, int occurTime, int stopTime, int regionId);
    /// <summary>True when the recording of the camera from this time (Unix seconds, a 10-minute file) is there to search.</summary>
    public delegate bool VIJudgeFileExistCallBack(int cameraId, int time);
    /// <summary>A frame of the analytics stream of a camera.</summary>
    public delegate void VIStreamCallBack(int cameraId, IntPtr frame, int length);

    /// <summary>
    /// The result code of a file download from the domain server.
    /// </summary>
    public enum DownloadFileResult
    {
        Success = 0
    }
}
