/*
 * Callback and delegate types of the utilities: the clip export asks its host whether a recorded
 * file is on disk and has it downloaded; the event search hands each result back; the NVR login
 * and the message box are marshalled onto the UI thread.
 */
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
    /// The result code of a file download from the domain server.
    /// </summary>
    public enum DownloadFileResult
    {
        Success = 0
    }
}
