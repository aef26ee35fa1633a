/*
 * Wraps the downloader ActiveX control so that one instance fetches one recorded clip from a
 * recorder server. StartDownload parses a colon-separated clip key into server, camera and time
 * fields, gets a file name and a local path from ReplayFileManager, and starts the transfer.
 * InitDownload fills the same fields without starting anything. The control's four events are
 * passed to delegates set through RegisteCallBack, tagged with the view and download indexes.
 * ReplayFileManager status entries are added on start, updated on success and removed on failure
 * or stop, and most forwarding is skipped during synchronized playback unless NeverSyncPlayback is
 * set.
 */
using System;
using System.Windows.Forms;
using AxDownloaderLib;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Biz;

namespace Veltario.NVR.Common.Biz
{
    /// <summary>
    /// ´¿ÓÚÏÂÔØµÄ¿Ø¼þ,Éè¼ÆContainer¿ÉÒÔÉèÖÃÒªÏÂÔØµÄ²ÎÊý
    /// </summary>
    public class DownControl : AxDownloader
    {
        /// <summary>
        /// Stream number, combined with the camera id to form the channel sent to
        /// SetDownloadServer2.
        /// </summary>
        private int _streamNo;
        /// <summary>
        /// Parts of the clip start time that InitDownloader receives. The key supplies year through
        /// minute, the caller passes the second separately, and Reset sets all of them to -1.
        /// </summary>
        private int _year = 0;
        private int _month = 0;
        private int _day = 0;
        private int _hour = 0;
        private int _minute = 0;
        private int _second = 0;
        private string _serverId = string.Empty;
        private int _cameraId = -1;
        private string _downFilePath = string.Empty;
        private bool _isDownloading = false;
        private string _fileName=string.Empty;
        //½çÃæIndex
        public int _viewIndex = -1;
        //ÏÂÔØ²å¼þIndex
        public int _downIndex = -1; 
        /// <summary>
        /// Reset sets this to ReplayType.None. None of the download paths here read it.
        /// </summary>
        private ReplayType _replayType = ReplayType.DownOneCamera;
        /// <summary>
        /// All four delegates stay null until RegisteCallBack is called, and each event handler
        /// checks for null before calling, so an unregistered control downloads silently.
        /// </summary>
        private DelegateOfTripleIntDateTime _downloadingCallBack = null;
        private DelegateOfDoubleIntString _downloadedDataRedayCallBack = null;
        private DelegateOfDoubleIntString _downloadSuccessCallBack = null;
        private DelegateOfDoubleIntReturnBoolean _downloadFailureCallBack = null;
        /// <summary>
        /// The handlers are attached in the constructor, so every instance forwards the control's
        /// events from the moment it exists, whether or not callbacks have been registered yet.
        /// </summary>
        public DownControl()
        {
            OnDownloadDataReady += new _DDownloaderEvents_OnDownloadDataReadyEventHandler(DownControl_OnDownloadDataReady);
            Downloading += new _DDownloaderEvents_DownloadingEventHandler(DownControl_Downloading);
            Downloaded += new _DDownloaderEvents_DownloadedEventHandler(DownControl_Downloaded);
            DownloadFailed += new _DDownloaderEvents_DownloadFailedEventHandler(DownControl_DownloadFailed);
        }

        #region ÊôÐÔ
        /// <summary>
        /// »ñµÃ¸Ã²å¼þÊÇ·ñÕýÔÚÏÂÔØ
        /// </summary>
        public bool IsDownloading
        {
            get { return _isDownloading; }
            set { _isDownloading = value; }
        }
        /// <summary>
        /// »ñµÃÉèÖÃ¸Ã²å¼þÏÂÔØÀàÐÍ
        /// </summary>
        public ReplayType ReplayType
        {
            get { return _replayType; }
            set { _replayType = value; }
        }
        /// <summary>
        /// »ñµÃÒª²¥·Å/ÏÂÔØµÄÎÄ¼þÃû³Æ
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public int ViewIndex
        {
            get { return _viewIndex; }
            set { _viewIndex = value; }
        }

        public int DownIndex
        {
            get { return _downIndex; }
            set { _downIndex = value; }
        }

        /// <summary>
        /// Read-only from outside. StartDownload and InitDownload set it, and Reset clears it.
        /// </summary>
        public string DownFilePath
        {
            get { return _downFilePath; }
        }
        /// <summary>
        /// Õâ¸öÊÇËæ»ú²¥ÅÅ³ýOzSync²¥·ÅµÄ
        /// </summary>
        private bool _neverSyncPlayback=false;
        /// <summary>
        /// When true, the event handlers forward even while Environments.IsSyncPlay is on, and
        /// Reset actually clears the state. When false, Reset changes nothing.
        /// </summary>
        public bool NeverSyncPlayback
        {
            get { return _neverSyncPlayback; }
            set { _neverSyncPlayback = value; }
        }
        /// <summary>
        /// »ñµÃÒª²¥·ÅµÄÉãÏñ»úµÄ·þÎñÆ÷id
        /// </summary>
        public string ServerId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }
        /// <summary>
        /// »ñµÃÒª²¥·ÅµÄÉãÏñ»úµÄID
        /// </summary>
        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }
        /// <summary>
        /// ×îÏÈ´ÓMainFrameÉèÖÃµ½ÕâÀï
        /// </summary>
        public int Year
        {
            get { return _year; }
            set { _year = value; }
        }

        public int Month
        {
            get { return _month; }
            set { _month = value; }
        }

        public int Day
        {
            get { return _day; }
            set { _day = value; }
        }

        public int Hour
        {
            get { return _hour; }
            set { _hour = value; }
        }

        public int Minute
        {
            get { return _minute; }
            set { _minute = value; }
        }

        public int Second
        {
            get { return _second; }
            set { _second = value; }
        }

        public int StreamNo { get => _streamNo; set => _streamNo = value; }
        #endregion

        #region ÓÐÓÃµÄº¯Êý
        /// <summary>
        /// Òª»ñµÃÏÂÔØ½ø¶È£¬start,stop,successÊµÏÖcallback
        /// </summary>
        /// <param name="downloadingCallBack"></param>
        /// <param name="downloadSuccessCallBack"></param>
        /// <param name="downloadFailureCallBack"></param>
        public void RegisteCallBack(DelegateOfTripleIntDateTime downloadingCallBack, DelegateOfDoubleIntString downloadSuccessCallBack, DelegateOfDoubleIntReturnBoolean downloadFailureCallBack, DelegateOfDoubleIntString downloadedDataRedayCallBack)
        {
            // Replaces all four delegates at once, so a caller that passes null for one of them
            // turns that notification off.
            this._downloadedDataRedayCallBack = downloadedDataRedayCallBack;
            this._downloadingCallBack = downloadingCallBack;
            this._downloadSuccessCallBack = downloadSuccessCallBack;
            this._downloadFailureCallBack = downloadFailureCallBack;
        }
        /// <summary>
        /// Òª»ñµÃÏÂÔØ½ø¶È£¨ÓÕ»ÀsetpoistionÄÇ¸ö£©£¨×î³õÐèÇó£©,Íê³É²Å×¢ÏúÕâ¸öÊÂ¼þ
        /// </summary>
        public void UnRegisteCallBack()
        {
            // Clears every delegate, so later events from the control still run their handlers but
            // reach no caller.
            this._downloadedDataRedayCallBack = null;
            _downloadingCallBack = null;
            _downloadSuccessCallBack = null;
            _downloadFailureCallBack = null;
        }
        /// <summary>
        /// ³õÊ¼»¯Ïà¹Ø²ÎÊý£¬²¢¿ªÊ¼ÏÂÔØ
        /// </summary>
        /// <param name="fileItem">¸ñÊ½ serverId:cameraId:year:month:day:hour</param>
        /// <param name="viewIndex">ÎÄ¼þÊô¶ÔÓ¦viewµÄÐòºÅ</param>
        /// <param name="downIndex">ÎÄ¼þÏÂÔØÐòºÅ</param>
        /// <param name="second">µÚ¼¸Ãî¶ÀÁ¢ÏÂÔØÇ°ÊÇÕâ¸öÔÜÃëÖµ£¬ÏÐÖÃÊÇ0£©</param>
        public void StartDownload(string fileItem, int viewIndex, int downIndex, int second,int streamNo)
        {
            this._viewIndex = viewIndex;
            this._downIndex = downIndex;
            // The key needs at least seven fields: server, camera, year, month, day, hour and
            // minute at indexes 0 to 6. Fewer fields throw IndexOutOfRangeException, and a
            // non-numeric field throws FormatException before any field after it is set.
            string[] item = fileItem.Split(':');
            this._serverId = item[0];
            this._cameraId = Convert.ToInt32(item[1]);
            this._year = Convert.ToInt32(item[2]);
            this._month = Convert.ToInt32(item[3]);
            this._day = Convert.ToInt32(item[4]);
            this._hour = Convert.ToInt32(item[5]);
            this._minute = Convert.ToInt32(item[6]);
            // The second comes from the parameter, not from the key.
            this._second = second;
            this._streamNo = streamNo;
            // The transfer starts only with a non-empty server id and a camera id other than -1.
            // Otherwise the call only logs, and the parsed fields stay in place.
            if (_serverId != string.Empty && _cameraId !=-1)
            {
                // The file name is built from the whole key plus the stream. The path depends only
                // on server, camera and stream, so every clip of one camera stream shares a folder
                // path.
                this._fileName = ReplayFileManager.GenerateReplayFileName(fileItem, streamNo);
                this._downFilePath = ReplayFileManager.GenerateReplayFilePath(_serverId, _cameraId, streamNo);
                StartDownload();
            }
            else
            {
                Outputer.WriteLog("[J.DOE@DownControl]", "ServerId or CameraId is null [{0}]", fileItem);
            }
        }

        /// <summary>
        /// Parses the key the same way as StartDownload and sets the file name and path, but it
        /// never adds a file status and never starts the control.
        /// </summary>
        public void InitDownload(string fileItem, int viewIndex, int downIndex, int second, int streamNo)
        {
            this._viewIndex = viewIndex;
            this._downIndex = downIndex;
            string[] item = fileItem.Split(':');
            this._serverId = item[0];
            this._cameraId = Convert.ToInt32(item[1]);
            this._year = Convert.ToInt32(item[2]);
            this._month = Convert.ToInt32(item[3]);
            this._day = Convert.ToInt32(item[4]);
            this._hour = Convert.ToInt32(item[5]);
            this._minute = Convert.ToInt32(item[6]);
            this._second = second;
            this._streamNo = streamNo;
            if (_serverId != string.Empty && _cameraId != -1)
            {
                this._fileName = ReplayFileManager.GenerateReplayFileName(fileItem, streamNo);
                this._downFilePath = ReplayFileManager.GenerateReplayFilePath(_serverId, _cameraId, streamNo);
            }
            else
            {
                Outputer.WriteLog("[J.DOE@DownControl]", "ServerId or CameraId is null [{0}]", fileItem);
            }
        }
        /// <summary>
        /// Í£Ö¹ÏÂÔØ
        /// </summary>
        public void StopDownload()
        {
            // The callbacks are cleared before stopping, so any event the control raises while
            // stopping reaches no caller delegate.
            UnRegisteCallBack();
            // Removes the status entry that StartDownload added for this file name.
            if (!string.IsNullOrEmpty(_fileName)) ReplayFileManager.RemoveReplayFileStatus(_fileName);
            Stop();
            Reset();
        }
        /// <summary>
        /// ÖØÆôµÄ»°»á°ÑÏÂÃæÕâÐ©ÉèÎªnull
        /// </summary>
        public void Reset()
        {
            // Acts only when NeverSyncPlayback is true. Otherwise every field and callback keeps
            // its value, which lets a later ReDownload reuse them.
            if (NeverSyncPlayback)
            {
                _replayType = ReplayType.None;
                _serverId = string.Empty;
                _cameraId = -1;
                _viewIndex = -1;
                _downIndex = -1;
                _downloadFailureCallBack = null;
                _downloadingCallBack = null;
                _downloadSuccessCallBack = null;
                _downloadedDataRedayCallBack = null;
                _downFilePath = string.Empty;
                _fileName = string.Empty;
                _year = -1;
                _month = -1;
                _day = -1;
                _hour = -1;
                _minute = -1;
                _second = -1;
            }
        }
        #endregion

        #region ÏÂÔØControlÊÂ¼þÏìÓéº¯Êý AxDownloaderLib Ä¬ÈÏµÄÊÇ1Ãë¼´Òªµ÷ÓÃÒ»´Î
        /// <summary>
        /// ÏÂÔØÊ§°Ü
        /// ×¢ÏúÏÂÔØ½ø¶È»Øµ÷º¯Êý²Ù×÷
        /// ºÏ²¢²¥·Å·½Ê½ Í³Ò»Éè¼ÆÕûÌå²¥·Å·½Ê½
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DownControl_DownloadFailed(object sender, _DDownloaderEvents_DownloadFailedEvent e)
        {
            Outputer.WriteLine("Kite@DownControl", "DownControl_DownloadFailed {0}", sender.GetHashCode());
            // In sync mode, unless NeverSyncPlayback is set, a failure is only logged: no status
            // is removed, no retry happens and no reset happens.
            if ((!Environments.IsSyncPlay) || (this._neverSyncPlayback))
            {
                //Ê§°Ü²»ÔÚÓÕ»ÀÍËµôÕâ¸öÊÂ¼þ£¬ÖØ´ÓdownloadManager.redownload»ò·ÅÆúÏÂÔØ»òÕßÖØÐÂÏÂÔØ¸øÖØÐÂ×¢²á
                if (!string.IsNullOrEmpty(_fileName)) ReplayFileManager.RemoveReplayFileStatus(_fileName);
                // Stays false when no failure callback is registered, so the control resets
                // instead of retrying.
                bool isreDown = false;
                //_downloadFailureCallBack»Øµ÷º¯ÊýÊÇµÚÒ»¸ö²å¼þ×¢²áµÄ____brush×ö¿Õ³ý»­Ãæ¡£
                if (_downloadFailureCallBack != null)
                {
                    //_downloadFailureCallBackµ÷ÓÃmanager.GetDownControlByViewIndex£¬»ñµÃ²»Í¬viewÖÐµÄreplay×´Ì¬¡£
                    isreDown = _downloadFailureCallBack(_viewIndex, _downIndex, _fileName);
                }
                // A retry reuses the unchanged server, camera, time and callbacks, because nothing
                // was cleared. StartDownload re-adds the status entry removed above.
                if (isreDown)
                {
                    ReDownload();
                }
                else
                {
                    Reset();
                }
            }
        }
        /// <summary>
        /// ÏÂÔØÍê³É
        /// ×¢ÏúÏÂÔØ½ø¶È»Øµ÷º¯Êý²Ù×÷
        /// ºÏ²¢²¥·Å·½Ê½ Í³Ò»Éè¼ÆÕûÌå²¥·Å·½Ê½
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DownControl_Downloaded(object sender, _DDownloaderEvents_DownloadedEvent e)
        {
            Outputer.WriteLine("Kite@DownControl", "DownControl_Downloaded {0}", sender.GetHashCode());
            if ((!Environments.IsSyncPlay) || (this._neverSyncPlayback))
            {
                if (_downloadSuccessCallBack != null)
                {
                    // The callback runs before Reset, so it still sees the view index, download
                    // index and file name.
                    _downloadSuccessCallBack(_viewIndex, _downIndex,  _fileName);
                }
            }
            // The status update and the Reset run even in sync mode, when the success callback was
            // skipped.
            if (!string.IsNullOrEmpty(_fileName)) ReplayFileManager.UpdateReplayFileStatus(_fileName);
            Reset();
          
        }
        /// <summary>
        /// DownloadingÊÇ´òÓ¡ÏÂÔØ½ø¶È²¢»Øµ÷º¯ÊýÒÆ¶¯ÄÇµÞ»¬¿éÏÔÊ¾ÏÂÔØ½ø¶È
        /// ×¢ÏúÏÂÔØ½ø¶È»Øµ÷º¯Êý²Ù×÷
        /// ºÏ²¢²¥·Å·½Ê½ Í³Ò»Éè¼ÆÕûÌå²¥·Å·½Ê½
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownControl_Downloading(object sender, _DDownloaderEvents_DownloadingEvent e)
        {
            Outputer.WriteLine("Kite@DownControl", "DownControl_Downloading {0}", sender.GetHashCode());
            if (_downloadingCallBack != null)
            {
                // Progress is forwarded in every mode. lPos is passed through unchanged, and the
                // event's separate date parts are joined into one DateTime through DateTimeUtil.
                _downloadingCallBack(_viewIndex, _downIndex, e.lPos, DateTimeUtil.CreateDateTime(e.wYear, e.wMonth, e.wDay, e.wHour, e.wMinute, e.wSecond));
            }
        }
        /// <summary>
        /// ´´½¨view****
        /// ºÏ²¢²¥·Å·½Ê½ Í³Ò»Éè¼ÆÕûÌå²¥·Å·½Ê½
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownControl_OnDownloadDataReady(object sender, _DDownloaderEvents_OnDownloadDataReadyEvent e)
        {
            Outputer.WriteLine("Kite@DownControl", "DownControl_OnDownloadDataReady {0}", sender.GetHashCode());
            // Same sync gate as the success and failure handlers. Data-ready notices are dropped
            // during synchronized playback unless NeverSyncPlayback is set.
            if ((!Environments.IsSyncPlay) || (this._neverSyncPlayback))
            {
                Outputer.WriteLine("Kite@DownControl", "DownControl_OnDownloadDataReady  _downloadedDataRedayCallBack{0}" ,_downloadedDataRedayCallBack);   
                
                if (_downloadedDataRedayCallBack != null)
                {
                    _downloadedDataRedayCallBack(_viewIndex, _downIndex, _fileName);
                }
            }    
        }
        #endregion
        #region Helper
        /// <summary>
        /// ½øÐÐÏÂÔØ
        /// </summary>
        private void StartDownload()
        {
            // Sets the flag to true. No shown path sets it back to false.
            _isDownloading = true;
            //³õÊ¼»¯ÏÂÔØ²ÎÊý
            string remoteIp = Environments.GetServerIp(_serverId);
            // Marks the file as in progress in ReplayFileManager before the control is
            // reconfigured.
            if (!string.IsNullOrEmpty(_fileName)) ReplayFileManager.AddReplayFileStatus(_fileName);
            // Stops any transfer still running on this control before new server and time settings
            // are applied, which is what makes ReDownload on the same instance possible.
            Stop();
            // The port defaults to the live stream port and is replaced by the per-server stream
            // port when a server id is set.
            short port = Environments.LiveStreamPort;
            if (_serverId != string.Empty)
                port = Environments.GetServerStreamPort(_serverId);
            // With domain access, the address comes from the login domain rather than from the
            // per-server address.
            if (Environments.AccessServerType == AccessServerType.Domain)
                remoteIp = Environments.LoginDomain.DomainIp;

            Outputer.WriteLine("KiteShield@Download", "StartDownload");
            // Channel is cameraId + 64 * streamNo, cast to short: camera 3 on stream 1 gives 3 +
            // 64 = 67, and stream 0 leaves the camera id unchanged.
            SetDownloadServer2(remoteIp, port, "", "", remoteIp, (short)(_cameraId+64*_streamNo));

            // Each time part is narrowed to short, and the second is the one passed in by the
            // caller.
            InitDownloader(_downFilePath, (short)_year, (short)_month, (short)_day, (short)_hour, (short)_minute, (short)_second);
            Start();
        }

        /// <summary>
        /// Starts over with the current fields. It is called only from the failure handler when the
        /// failure callback returns true.
        /// </summary>
        private void ReDownload()
        {
            StartDownload();
        }


        /// <summary>
        /// Only shows an AlarmBox with a fixed id. It neither stops nor resets the download.
        /// </summary>
        public void AlarmNoSpace()
        {
            //ÆôÓÃ±¨¾¯,×¢ÏúÏÂÔØ¿Ø¼þ
            AlarmBox.Show(1538);
        }
        public void AlarmNoReveredSpace()
        {
            //ÆôÓÃ±¨¾¯,×¢ÏúÏÂÔØ¿Ø¼þ
            AlarmBox.Show(2283);
        }
        #endregion
    }


}
