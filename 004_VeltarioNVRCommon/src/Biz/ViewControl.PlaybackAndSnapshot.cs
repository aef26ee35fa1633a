/*
 * Drives the video-output, playback-navigation, snapshot and live-view parts of the ActiveX-based
 * view control. Extra output windows are registered by handle with percentage rectangles that are
 * also stored on the window itself, so a resize re-registers the same rectangle. Removing outputs
 * is batched and followed by a single UpdateVideoOutput. Playback navigation maps an index, an
 * order or a scroll time onto the shared _playList, asks ReplayFileManager for the file's download
 * state and then initializes playback or raises OnLoadEmptyFile. The Reset overloads rebuild the
 * play list and the parallel day, month and year lists from colon-separated items, and the
 * snapshot methods gate an ExportWindow dialog on play state and, for some series, on a
 * serial-device scan.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxViewControlLib;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.I18N;
using Veltario.NVR.Common.Utility;
using Timer = System.Threading.Timer;
using System.Threading;
using System.Data;
using System.IO;
using System.Xml;
using System.Linq;
using System.Globalization;
using Veltario.NVR.CommonLibrary.DsBase;

#endregion

namespace Veltario.NVR.Common.Biz
{
    /// <summary>
    /// ViewControl component for showing video information.
    /// </summary>
    public partial class ViewControl : AxViewControl
    {
        /////////////////////////////For Multimonitor in one///////////////////////////////////////////////
        private MultiMonitorInOneFloatForm OpenMultiMonitorInOnePrimaryScreenForm()
        {
            // Opens a maximized, borderless float form bound to this control. If showing it
            // throws, the error is logged and the form is still returned to the caller.
            MultiMonitorInOneFloatForm form = new MultiMonitorInOneFloatForm(this);
            try
            {
                form.WindowState = FormWindowState.Maximized;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Visible = true;
                form.Show();
            }
            catch (System.Exception e)
            {
                Outputer.WriteLog("[Dev.One@OpenMultiMonitorInOnePrimaryScreenForm]", "SetVideoOutput {0}", e);
            }
            return form;
        }

        private void OutputControl_SizeChanged(object sender, EventArgs e)
        {
            // Runs for windows registered through SetVideoOutput, whose AccessibleDescription
            // holds "x,y,width,height" percentages written with the invariant culture, so the same
            // culture parses them back. A window with no description, or with fewer than four
            // parts, is ignored. Otherwise the output is re-added under the same handle with flag
            // 1, whatever flag was first used, so the rectangle follows the new window size.
            Control cntrl = sender as Control;
            if (!string.IsNullOrEmpty(cntrl.AccessibleDescription))
            {
                uint handle = (uint)cntrl.Handle.ToInt32();
                string[] percents = cntrl.AccessibleDescription.Split(new char[] { ',' });
                if (percents.Length >= 4)
                {
                    float xPercent = Convert.ToSingle(percents[0], CultureInfo.InvariantCulture);
                    float yPercent = Convert.ToSingle(percents[1], CultureInfo.InvariantCulture);
                    float widthPercent = Convert.ToSingle(percents[2], CultureInfo.InvariantCulture);
                    float heightPercent = Convert.ToSingle(percents[3], CultureInfo.InvariantCulture);

                    SetVideoOutput(handle, xPercent, yPercent, widthPercent, heightPercent, 1);
                }
            }
        }

        private void SetVideoOutput(uint handle, float xPercent, float yPercent, float widthPercent, float heightPercent, int flag)
        {
            // Logs the request, remembers the rectangle on the target window and registers the
            // output with the base control. For example, x 0.5, y 0, width 0.5 and height 1 is
            // stored as "0.5,0,0.5,1", which OutputControl_SizeChanged splits back into the same
            // four values. Failures are logged and not rethrown.
            try
            {
                Outputer.WriteLog("[Dev.One@ViewControl]", "AddVideoOutput {0} {1} {2} {3} {4} {5}",
                     handle, xPercent, yPercent, widthPercent, heightPercent, flag);

                Outputer.WriteLine("[Dev.One@ViewControl]", "AddVideoOutput {0} {1} {2} {3} {4} {5}",
                    handle, xPercent, yPercent, widthPercent, heightPercent, flag);

                // A handle that belongs to no managed control gives null; the output is then
                // registered without resize tracking.
                Control cntrl = Control.FromHandle(new IntPtr((int)handle));
                if (cntrl != null)
                {
                    cntrl.AccessibleDescription = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", xPercent, yPercent, widthPercent, heightPercent);
                    // Removing the handler before adding it keeps exactly one SizeChanged
                    // subscription. Without this, repeated calls for one window would make a
                    // single resize re-add the output several times.
                    cntrl.SizeChanged -= new EventHandler(OutputControl_SizeChanged);
                    cntrl.SizeChanged += new EventHandler(OutputControl_SizeChanged);
                }
                AddVideoOutput(handle, xPercent, yPercent, widthPercent, heightPercent, (short)flag);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Dev.One@ViewControl]", "AddVideoOutput {0}", ex);
                Outputer.WriteLine("[Dev.One@ViewControl]", "AddVideoOutput {0}", ex);
            }
        }

        private void CloseVideoOutput(uint handle, int flag)
        {
            try
            {
                // The resize handler is detached first so that a later SizeChanged cannot re-add
                // the output being removed. As in SetVideoOutput, errors are only logged.
                Control cntrl = Control.FromHandle(new IntPtr((int)handle));
                if (cntrl != null)
                {
                    cntrl.SizeChanged -= new EventHandler(OutputControl_SizeChanged);
                }

                Outputer.WriteLog("[Dev.One@ViewControl]", "DelVideoOutput Handle {0}, Flag {1}", handle, flag);
                Outputer.WriteLine("[Dev.One@ViewControl]", "DelVideoOutput Handle {0}, Flag {1}", handle, flag);
                // The multi-monitor close methods follow a batch of these removals with one
                // UpdateVideoOutput call.
                DelVideoOutput(handle, (short)flag);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Dev.One@ViewControl]", "DelVideoOutput {0}", ex);
                Outputer.WriteLine("[Dev.One@ViewControl]", "DelVideoOutput {0}", ex);
            }
        }

        /// <summary>
        /// Update video output setting.
        /// </summary>
        public void UpdateVideoOutput()
        {
            // Wraps the base control's UpdateVideoOutput with logging and swallows its exceptions.
            // Callers can therefore apply a batch of added or removed outputs without their own
            // try block.
            try
            {
                Outputer.WriteLog("[Dev.One@ViewControl]", "UpdateVideoOutput");
                Outputer.WriteLine("[Dev.One@ViewControl]", "UpdateVideoOutput");
                base.UpdateVideoOutput();
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Dev.One@ViewControl]", "UpdateVideoOutput {0}", ex);
                Outputer.WriteLine("[Dev.One@ViewControl]", "UpdateVideoOutput {0}", ex);
            }
        }

        public void CloseAllMulitMonitorInOneVideo()
        {
            // Removes the video output of every MultiMonitorInOneFloatForm in MultiOneDic, but
            // leaves the forms open and the dictionary entries in place. Entries that are null or
            // of another control type are skipped. UpdateVideoOutput runs once, and only if at
            // least one output was removed.
            if (MultiOneDic.Count != 0)
            {
                List<Control> list = new List<Control>();
                foreach (KeyValuePair<string, Control> pair in MultiOneDic)
                {
                    list.Add(pair.Value);
                }
                bool updateOutput = false;
                for (int currentFovIndex = 0; currentFovIndex < list.Count; currentFovIndex++)
                {
                    Control control = list[currentFovIndex];
                    if ((control != null) && (control is MultiMonitorInOneFloatForm))
                    {
                        uint controlHandle = (uint)control.Handle.ToInt32();
                        CloseVideoOutput(controlHandle, 0);
                        updateOutput = true;
                    }
                }
                if (updateOutput)
                {
                    UpdateVideoOutput();
                }
            }
        }

        public void CloseMulitMonitorInOne()
        {
            // Does the same removal as CloseAllMulitMonitorInOneVideo, then closes and disposes
            // each form and empties MultiOneDic. The loop runs over a copy of the dictionary
            // values taken beforehand. Entries of other control types are dropped from the
            // dictionary without being closed.
            if (MultiOneDic.Count != 0)
            {
                List<Control> list = new List<Control>();
                foreach (KeyValuePair<string, Control> pair in MultiOneDic)
                {
                    list.Add(pair.Value);
                }
                bool updateOutput = false;
                for (int currentFovIndex = 0; currentFovIndex < list.Count; currentFovIndex++)
                {
                    Control control = list[currentFovIndex];
                    if ((control != null) && (control is MultiMonitorInOneFloatForm))
                    {
                        // The handle is read and the output removed before Close and Dispose,
                        // because reading Handle on a disposed control throws.
                        uint controlHandle = (uint)control.Handle.ToInt32();
                        CloseVideoOutput(controlHandle, 0);
                        updateOutput = true;
                        MultiMonitorInOneFloatForm multiForm = (control as MultiMonitorInOneFloatForm);
                        if (multiForm != null)
                        {
                            multiForm.Close();
                            multiForm.Dispose();
                        }
                    }
                }
                if (updateOutput)
                {
                    UpdateVideoOutput();
                }
                list.Clear();
                MultiOneDic.Clear();
            }
        }


        #region "Private/Protected Routines"

        /// <summary>
        /// Record playback log.
        /// </summary>
        private void RecordPlayBackLog()
        {
            // Writes at most one playback audit entry per file every five minutes.
            // Environments.PlayVideoDTList keeps the last logging time for each full file name,
            // and a call within five minutes of it returns early. The new time is stored before
            // the message is built, so a failure later in the method still counts as logged for
            // that window. Nothing is logged while no file is current, meaning an empty name or
            // index -1.
            try
            {
                if (!string.IsNullOrEmpty(_currentFileName) && _currentFileIndex != -1)
                {
                    if (Environments.PlayVideoDTList.ContainsKey(_currentFileName))
                    {
                        DateTime oldDT = Environments.PlayVideoDTList[_currentFileName];
                        if ((DateTime.Now - oldDT).TotalMinutes <= 5)
                            return;
                        else
                            Environments.PlayVideoDTList[_currentFileName] = DateTime.Now;
                    }
                    else
                        Environments.PlayVideoDTList.Add(_currentFileName, DateTime.Now);
                    string playType = "Play";
                    if (IsBackPlay)
                        playType = "Back Play";
                    // The path is reduced to its base name (the text after the last backslash and
                    // before the last dot) and split on '_'. Parts 0 to 2 give the date, and parts
                    // 3 and 4 give the hour and minute when no seek time is set. A name with fewer
                    // parts throws and ends in the catch below.
                    string videoFile = _currentFileName.Substring(_currentFileName.LastIndexOf("\\") + 1);
                    videoFile = videoFile.Substring(0, videoFile.LastIndexOf("."));
                    string[] fileInfors = videoFile.Split(new char[] { '_' });
                    //2013-05-28 16:50:00
                    string timeNow = "";
                    if (!string.IsNullOrEmpty(_currentSeekTime))
                    {
                        timeNow = string.Format("{0}-{1}-{2} {3}", fileInfors[0], fileInfors[1], fileInfors[2], _currentSeekTime);
                    }
                    else
                    {
                        timeNow = string.Format("{0}-{1}-{2} {3}:{4}:{5}",
                            fileInfors[0], fileInfors[1], fileInfors[2], fileInfors[3], fileInfors[4], "00");
                    }
                    string server = "";
                    if (Environments.GetServerInfor(ServerId) != null)
                    {
                        server = Environments.GetServerInfor(ServerId).ServerName + "_";
                    }
                    // In Enterprise access mode the channel number is shifted by 64, so CameraId 3
                    // is logged as channel 67, padded by StringUtil.PadLeft. In other modes it is
                    // logged as is.
                    int sub = 0;
                    if (Environments.AccessServerType == AccessServerType.Enterprise)
                        sub = 1;
                    int cameraId = CameraId + sub * 64;
                    string message = string.Format("{0} {1} CH_{2} from {3}", playType, server, StringUtil.PadLeft(cameraId), timeNow);

                    // The audit call is made by reflection on the assembly named in
                    // Environments.DLL_DOMAIN_UTILITY, passing the login domain, the user name and
                    // the built message. An exception from it is logged by the catch.
                    ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                        "Veltario.NVR.DomainUtility.DomainUtil", "VideoPlaybackLog", Environments.LoginDomain, Environments.LoginAccount.UserName, message);
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Dev.One@ViewControl]", ex);
            }
        }

        #endregion "Private/Protected Routines"

        #region jump others
        public void JumpPlayIndexForMediaPlayer(int fileIndex)
        {
            // Clears the seek time and marks the jump as automatic before it looks up the file's
            // download state. In remote mode playback is initialized only for a Complete file, and
            // in local mode always, using the source name that GetReplayFileStatus returned.
            // Unlike JumpPlayIndex, this method does not start playing, and it calls
            // OnLoadEmptyFile for every valid index, even after a successful initialization. Index
            // -1 only raises OnLoadEmptyFile, and other out-of-range values do nothing.
            if (fileIndex >= 0 && fileIndex < _playList.Count)
            {
                CurrentSeekTime = "";
                string playItem = GetFileItem(fileIndex);
                string sourceFileName = "";
                isAutojump = true;

                DownloadStateType stateType = ReplayFileManager.GetReplayFileStatus(playItem, out sourceFileName, IsLocalModel, GetStreamNo());
                Outputer.WriteLog("[Dev.Two@ViewControl]", "ReplayFileManager.GetReplayFileStatus ret -> {0}", stateType);
                if (!IsLocalModel)
                {
                    if (stateType == DownloadStateType.Complete)
                    {
                        InitializePlayBack(sourceFileName);
                    }
                }
                else
                {
                    InitializePlayBack(sourceFileName);
                }

                OnLoadEmptyFile(fileIndex);
            }
            else if (fileIndex == -1)
            {
                OnLoadEmptyFile(fileIndex);
            }
        }

        /// <summary>
        /// Jump file list with index and play,for slide and login
        /// </summary>
        /// <param name="fileIndex"></param>
        public void JumpPlayIndex(int fileIndex)
        {
            // In remote mode a Complete file is initialized and played at once, and any other
            // state is reported through OnLoadEmptyFile. In local mode the download state is still
            // queried and logged, but the file is not opened; only OnLoadEmptyFile is raised.
            // Index -1 raises OnLoadEmptyFile, and other out-of-range values are ignored.
            if (fileIndex >= 0 && fileIndex < _playList.Count)
            {
                CurrentSeekTime = "";
                string playItem = GetFileItem(fileIndex);
                string sourceFileName = "";
                isAutojump = true;

                DownloadStateType stateType = ReplayFileManager.GetReplayFileStatus(playItem, out sourceFileName, IsLocalModel, GetStreamNo());
                Outputer.WriteLog("[Dev.Two@ViewControl]", "ReplayFileManager.GetReplayFileStatus ret -> {0}", stateType);
                if (!IsLocalModel)
                {
                    if (stateType == DownloadStateType.Complete)
                    {
                        InitializePlayBack(sourceFileName);
                        this.Play();
                    }
                    else
                    {
                        OnLoadEmptyFile(fileIndex);
                    }
                }
                else
                {
                    OnLoadEmptyFile(fileIndex);
                }
            }
            else if (fileIndex == -1)
            {
                OnLoadEmptyFile(fileIndex);
            }
        }

        /// <summary>
        /// Jump file for slide time
        /// </summary>
        /// <param name="starTtime"></param>
        /// <param name="scrollTime"></param>
        public void JumpPlayTime(System.DateTime starTtime, DateTime scrollTime)
        {
            // The index is the number of whole 600-second steps from starTtime to scrollTime. For
            // example, a start of 08:00:00 and a scroll of 08:25:30 give interval 1530 and index
            // 2. Integer division truncates toward zero, so a scroll time up to 599 seconds before
            // the start still maps to index 0. A scroll 600 to 1199 seconds before the start gives
            // -1, which only raises OnLoadEmptyFile.
            System.TimeSpan dif1 = starTtime.Subtract(Convert.ToDateTime(scrollTime));
            int interval = -(int)dif1.TotalSeconds;
            int fileIndex = interval / 600;
            if (fileIndex >= 0 && fileIndex < _playList.Count)
            {
                CurrentSeekTime = "";
                string playItem = GetFileItem(fileIndex);
                string sourceFileName = "";
                isAutojump = true;

                DownloadStateType stateType = ReplayFileManager.GetReplayFileStatus(playItem, out sourceFileName, IsLocalModel, GetStreamNo());
                Outputer.WriteLog("[Dev.Two@ViewControl]", "ReplayFileManager.GetReplayFileStatus ret -> {0}", stateType);
                // Handles the file as JumpPlayIndex does, except that a Complete remote file is
                // only initialized and not played.
                if (!IsLocalModel)
                {
                    if (stateType == DownloadStateType.Complete)
                    {
                        InitializePlayBack(sourceFileName);
                    }
                    else
                    {
                        OnLoadEmptyFile(fileIndex);
                    }
                }
                else
                {
                    OnLoadEmptyFile(fileIndex);
                }
            }
            else if (fileIndex == -1)
            {
                OnLoadEmptyFile(fileIndex);
            }

        }

        /// <summary>
        /// Jump file list and play,for next or previous
        /// </summary>
        /// <param name="order"></param>
        public bool JumpPlayOrder(OrderType order, bool isAuto = false)
        {
            // Moves _playIndex, or returns false without loading anything when the move is
            // impossible: Next at the last entry, Prev at the first entry, or an unknown order.
            // First and Last set the index without a range check, so on an empty list Last sets it
            // to -1, and JudgeFileListExist then decides whether anything is loaded.
            switch (order)
            {
                case OrderType.First:
                    _playIndex = 0;
                    break;

                case OrderType.Last:
                    _playIndex = _playList.Count - 1;
                    break;

                case OrderType.Next:
                    if (_playIndex < _playList.Count - 1)
                        _playIndex++;
                    else
                        return false;
                    break;

                case OrderType.Prev:
                    if (_playIndex > 0)
                        _playIndex--;
                    else
                        return false;
                    break;

                default:
                    return false;
            }
            // On success the file at the new index is initialized, the play state is taken from
            // DisplayStateType and playback continues. Forward play then seeks to the beginning of
            // the file, while back play skips the seek.
            if (JudgeFileListExist())
            {
                Outputer.WriteLine("DevThree@JumpPlayOrder", "IsBackPlay {0}", IsBackPlay);
                InitializePlayBack(_playIndex);
                _playState = DisplayStateType;
                PlayContinue();
                if (!IsBackPlay)
                {
                    SeekToBegin();
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Reset all properties to default.
        /// </summary>
        public void Reset()
        {
            // Returns the control to its idle defaults. It closes the float and DIO area forms,
            // drops the picture-in-picture links, and clears the play, load, date, server-file and
            // preset lists. It sets volume 100, speed 0, play time "00:00:00" and both the play
            // and display states to Close. It does not call Stop or Close on the base control;
            // ResetActiveX adds those calls.
            CloseFloatForm();
            CloseFloatDIOAreaForm();
            _pnpMain = false;
            _pnpOther = false;
            _pnpOtherSelected = false;
            _pnpViewControlList.Clear();
            _pnpAreaInfor = null;
            _pnpMainVct = null;
            _pnpViewInfor = null;
            _pnpOutputControl = null;
            _volume = 100;
            _zoomed = false;
            _keeped = false;
            isload = false;
            if (_isBackPlay)
            {
                _isBackPlay = false;

            }

            _isProcess = false;
            ServerFileList.Clear();
            _playState = PlayStateType.Close;
            _displayStateType = PlayStateType.Close;
            _playList.Clear();
            _loadFileList.Clear();
            _daysList.Clear();
            _yearsList.Clear();
            _monthsList.Clear();
            _looped = false;
            _cueIn = string.Empty;
            _cueOut = string.Empty;
            _speed = 0;
            _playTime = "00:00:00";
            _playIndex = 0;
            _connectState = ConnectStateType.NoExit;
            _isHighDefinition = false;
            _presetList.Clear();
        }

        public void setReslutionLimit(bool flag)
        {
            try
            {
                // When called from a worker thread, it re-invokes itself synchronously on the
                // control's UI thread, where InvokeRequired is false and the base
                // SetResolutionLimit runs. Exceptions, including those raised through Invoke, are
                // logged and not rethrown.
                if (this.InvokeRequired)
                {
                    DelegateOfBoolean inVoker = new DelegateOfBoolean(setReslutionLimit);
                    this.Invoke(inVoker, flag);
                    return;
                }
                else
                {
                    this.SetResolutionLimit(flag);
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("ResolutionException", ex);
            }
        }

        public void ResetActiveX()
        {
            // The order is: Reset clears the state fields, Stop and Close act on the base control,
            // and then _playState is set to Stop, replacing the Close value that Reset left.
            Reset();
            Stop();
            Close();
            _playState = PlayStateType.Stop;
        }
        /// <summary>
        /// Rest with a list of play files.
        /// </summary>
        /// <param name="playItemList"></param>
        public void Reset(List<string> playItemList)
        {
            // Acts only in VideoPlayback mode; any other play type leaves everything untouched.
            // Each item is a colon-separated string: fields 2, 3 and 4 are parsed as year, month
            // and day, and fields 5 and 6 form the play time, so "16" and "50" give "16:50:00". A
            // non-numeric field makes Convert.ToInt32 throw, and that exception is not caught
            // here.
            if (_playType == PlayType.VideoPlayback)
            {
                _zoomed = false;
                _playIndex = 0;
                _initIndex = -1;
                _playList.Clear();
                _loadFileList.Clear();
                _daysList.Clear();
                _yearsList.Clear();
                _monthsList.Clear();
                _loadFileList.Clear();
                _currentFileName = "";
                _currentFileIndex = -1;
                _currentLoadFileName = "";
                _currentSeekTime = "";
                _playList.AddRange(playItemList);

                // The local model is always off in Enterprise mode. Otherwise it is on only when
                // the server IP, held in the variable named serverId, is local according to
                // SystemUtil.IpIsLocal. The jump methods use it to decide whether a download state
                // must be Complete.
                string serverId = Environments.GetServerIp(ServerId);
                if (Environments.AccessServerType == AccessServerType.Enterprise)
                {
                    _isLocalModel = false;
                }
                else
                {
                    if (SystemUtil.IpIsLocal(serverId))
                    {
                        _isLocalModel = true;
                    }
                    else
                    {
                        _isLocalModel = false;
                    }
                }

                // Only the first item sets _year, _month, _day and _playTime. The loop below fills
                // the day, year and month lists in the same order as _playList, so index i in each
                // list describes the same item.
                if (playItemList.Count > 0)
                {
                    string[] playInfors = playItemList[0].Split(':');
                    _year = Convert.ToInt32(playInfors[2]);
                    _month = Convert.ToInt32(playInfors[3]);
                    _day = Convert.ToInt32(playInfors[4]);
                    _playTime = string.Format("{0}:{1}:00", playInfors[5], playInfors[6]);
                }

                foreach (string sourceFileName in playItemList)
                {
                    string fileItem = sourceFileName;
                    string[] videoInforList = fileItem.Split(':');
                    _daysList.Add(Convert.ToInt32(videoInforList[4]));
                    _yearsList.Add(Convert.ToInt32(videoInforList[2]));
                    _monthsList.Add(Convert.ToInt32(videoInforList[3]));
                }
                GenerateMenuItem();
            }
        }

        /// <summary>
        /// Add files to play list.
        /// </summary>
        /// <param name="replayDate"></param>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        public void ResetSomeListForPlayback(DateTime replayDate, int start, int stop)
        {
            // Rebuilds _playList from slot numbers start (inclusive) to stop (exclusive), where
            // slot i has hour i/6 and minute i%6*10. Slots 0 to 143 fall on replayDate, and slots
            // from 144 on fall on the next day. For example, slot 75 is 12:30 on replayDate and
            // slot 150 is 01:00 on the day after. Nothing happens when ServerId is empty or
            // CameraId is -1, and start >= stop leaves the lists empty.
            string serverId = ServerId;
            int cameraId = CameraId;
            if (!string.IsNullOrEmpty(serverId) && cameraId != -1)
            {
                if (_playList != null)
                {
                    _playList.Clear();
                    _daysList.Clear();
                    _yearsList.Clear();
                    _monthsList.Clear();
                    for (int i = start; i < stop; i++)
                    {
                        DateTime newReplayDate = replayDate;
                        if (i > 143)
                        {
                            newReplayDate = replayDate.AddDays(1);
                        }

                        string playItem = FileManager.GenerateReplayFileItem(serverId, cameraId,
                            newReplayDate.Year, newReplayDate.Month, newReplayDate.Day, (i <= 143 ? i / 6 : (i - 144) / 6),
                            (i <= 143 ? i % 6 * 10 : (i - 144) % 6 * 10));
                        _playList.Add(playItem);
                    }

                    // Unlike Reset(List), this leaves _loadFileList, the current-file fields and
                    // the menu untouched. Only the parallel date lists are rebuilt, from fields 2
                    // to 4 of each item.
                    foreach (string sourceFileName in _playList)
                    {
                        string[] videoInforList = sourceFileName.Split(':');
                        _daysList.Add(Convert.ToInt32(videoInforList[4]));
                        _yearsList.Add(Convert.ToInt32(videoInforList[2]));
                        _monthsList.Add(Convert.ToInt32(videoInforList[3]));
                    }
                }
            }
        }

        /// <summary>
        /// Snapshot for D1/HD.
        /// </summary>
        public void SnapShot()
        {
            // Offers a snapshot only while playing or paused. For playback and live preview on the
            // SMR and NVR series, a serial device must be found first. Live preview also returns
            // silently when isHavePlug is true and warns when no stream is connected. Other play
            // types go straight to the dialog.
            if (_playState == PlayStateType.Playing || _playState == PlayStateType.Paused)
            {
                switch (_playType)
                {
                    case PlayType.VideoPlayback:
                        if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
                        {
                            if (!USBUtil.ScanSerialDevice())
                            {
                                AlarmBox.Show(3118);
                                return;
                            }
                        }
                        break;
                    case PlayType.LivePreview:
                        if (isHavePlug())
                            return;
                        if (!IsConnectStream())
                        {
                            AlarmBox.Show(1507, AlarmType.Warning);
                            return;
                        }

                        if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
                        {
                            if (!USBUtil.ScanSerialDevice())
                            {
                                AlarmBox.Show(3118);
                                return;
                            }
                        }

                        break;
                }

                // The dialog is modal and owned by this control. The result message appears only
                // when it closes with OK, where IsSuccess chooses between the success and failure
                // codes, so cancelling shows nothing.
                ExportWindow wnd = new ExportWindow("jpg", Adapter.GetValue("GF_FILE_TYPE_JPG"), this);
                wnd.WindowsCaption = Adapter.GetValue("GF_CONTROL_SNAPSHOT");
                DialogResult result = wnd.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    if (wnd.IsSuccess)
                    {
                        AlarmBox.Show(1527, AlarmType.Notify);
                    }
                    else
                    {
                        AlarmBox.Show(1539);
                    }
                }
                wnd.Dispose();
            }
            else
            {
                // When nothing is playing, the message depends on the play type; other play types
                // show nothing.
                switch (_playType)
                {
                    case PlayType.VideoPlayback:
                        AlarmBox.Show(1507);
                        break;
                    case PlayType.LivePreview:
                        AlarmBox.Show(1502);
                        break;
                }
            }
        }

        private void setPath(string lastPath)
        {
            // Stores a path in the user's lastPath.xml under the "jpg" node. The url of the node's
            // first child is overwritten, or, when the node has no children, a "lastPath" child
            // carrying the url is added. If the file does not exist, nothing is written; getPath
            // is the method that creates the file.
            string fileName = FileManager.GetUserConfigFileName("lastPath.xml");
            if (File.Exists(fileName))
            {
                XmlNodeInfor oldNodeInfor = XmlUtil.GetNode(fileName, "jpg");
                if (oldNodeInfor.ChildNodes.Count != 0)
                {
                    oldNodeInfor.ChildNodes[0].Properties["url"] = lastPath;
                    XmlUtil.UpdateNode(fileName, "jpg", oldNodeInfor);
                }
                else
                {
                    oldNodeInfor.NodeName = "lastPath";
                    oldNodeInfor.Properties.Add("url", lastPath);
                    XmlUtil.AddNode(fileName, "jpg", oldNodeInfor);
                }
            }
        }
        private string getPath()
        {
            // Returns the url of the first child of the "jpg" node, or null. A missing file is
            // created with a "Path" root holding an empty "jpg" element, which setPath can later
            // fill. A missing "jpg" node is added under "Path". Any exception is logged and also
            // gives null.
            try
            {
                string fileName = FileManager.GetUserConfigFileName("lastPath.xml");
                if (File.Exists(fileName))
                {
                    XmlNodeInfor nodeInfor = XmlUtil.GetNode(fileName, "jpg");
                    if (nodeInfor != null)
                    {
                        string path = nodeInfor.ChildNodes[0].Properties["url"];
                        return path;
                    }
                    else
                    {
                        XmlNodeInfor childNodeInfor = new XmlNodeInfor();
                        childNodeInfor.NodeName = "jpg";
                        XmlUtil.AddNode(fileName, "Path", childNodeInfor);

                        return null;
                    }
                }
                else
                {
                    XmlDocument document = new XmlDocument();
                    XmlNode node = document.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    document.AppendChild(node);
                    XmlElement element = document.CreateElement("", "Path", "");
                    document.AppendChild(element);
                    XmlElement child = document.CreateElement("", "jpg", "");
                    document.ChildNodes.Item(1).AppendChild(child);
                    XmlUtil.SaveXmlFile(ref document, fileName);

                    return null;
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[dev.four]@ExportWindow::getPath::Exception", ex);
                return null;
            }
        }
        public void SnapShotForMediaPlayer(IWin32Window owner)
        {
            // Works like SnapShot, but the dialog is owned by the given window. The VMS and CMS
            // series skip the serial-device check. Every other series must pass the check before
            // the play state is looked at, and a failed scan shows message 3118. Unlike SnapShot,
            // nothing is shown when the player is neither playing nor paused.
            if (Environments.SeriesName == "VMS" || Environments.SeriesName == "CMS")
            {
                if (_playState == PlayStateType.Playing || _playState == PlayStateType.Paused)
                {
                    ExportWindow wnd = new ExportWindow("jpg", Adapter.GetValue("GF_FILE_TYPE_JPG"), this);
                    wnd.WindowsCaption = Adapter.GetValue("GF_CONTROL_SNAPSHOT");
                    DialogResult result = wnd.ShowDialog(owner);
                    if (result == DialogResult.OK)
                    {
                        if (wnd.IsSuccess)
                        {
                            AlarmBox.Show(1527, AlarmType.Notify);
                        }
                        else
                        {
                            AlarmBox.Show(1539);
                        }
                    }
                    wnd.Dispose();
                }
            }
            else
            {
                if (USBUtil.ScanSerialDevice())
                {
                    if (_playState == PlayStateType.Playing || _playState == PlayStateType.Paused)
                    {
                        ExportWindow wnd = new ExportWindow("jpg", Adapter.GetValue("GF_FILE_TYPE_JPG"), this);
                        wnd.WindowsCaption = Adapter.GetValue("GF_CONTROL_SNAPSHOT");
                        DialogResult result = wnd.ShowDialog(owner);
                        if (result == DialogResult.OK)
                        {
                            if (wnd.IsSuccess)
                            {
                                AlarmBox.Show(1527, AlarmType.Notify);
                            }
                            else
                            {
                                AlarmBox.Show(1539);
                            }
                        }
                        wnd.Dispose();
                    }
                }
                else
                {
                    AlarmBox.Show(3118);
                    return;
                }
            }
        }
        public void SwitchStream(int streamId)
        {
            // Stream 1 uses the camera's own id, and any other stream id adds 64, so camera 5 on
            // stream 2 is opened as 69. Without a Tag the id stays -1 and the state becomes
            // NoExit. An empty server IP gives NoServerIp.
            string serverIp = string.Empty;
            int cameraId = -1;
            string serverId = "";
            object tag = base.Tag;
            if (tag != null)
            {
                CameraInfor cameraInfor = tag as CameraInfor;
                cameraId = streamId == 1 ? cameraInfor.CameraId : cameraInfor.CameraId + 64;
                serverIp = cameraInfor.Owner.ServerIp;
                serverId = cameraInfor.Owner.ServerId;
            }
            if (cameraId == -1)
            {
                CurrentConnectState = ConnectStateType.NoExit;
                return;
            }

            if (serverIp == string.Empty)
            {
                CurrentConnectState = ConnectStateType.NoServerIp;
                return;
            }
            else
            {
                #region Initialize LiveVew
                // Closed before the new stream starts: on a thread of its own, the close could come after it.
                UninitializeLiveView(false);
                // The stream port stays Environments.LiveStreamPort unless the camera's owner has
                // a server id. Enterprise mode connects to the login domain's IP instead of the
                // camera's server.
                int streamPort = Environments.LiveStreamPort;
                if (serverId != "")
                {
                    streamPort = Environments.GetServerStreamPort(serverId);
                }

                if (Environments.AccessServerType == AccessServerType.Enterprise)
                    serverIp = Environments.LoginDomain.DomainIp;
                PlayFisyeye();
                // The DIO area form gets the camera id without the stream offset, so 69 becomes 5
                // again.
                OpenFloatDIOAreaForm(serverId, cameraId >= 64 ? cameraId - 64 : cameraId);
                #endregion
                // PlayStream runs on a new thread, so SwitchStream returns before the stream is
                // connected.
                System.Threading.Thread thread = new System.Threading.Thread(() => PlayStream(serverIp, streamPort, SystemParams.PORT_NUMBER, cameraId));
                thread.Start();
            }
        }

        /// <summary>
        /// Initialize live view with ServerIp and CameraId using Tag field.
        /// </summary>
        public void InitializeLiveView()
        {
            // Reads the camera from Tag and checks in order: no Tag gives NoExit, an empty server
            // IP gives NoServerIp, and a camera unknown to Environments.GetCamera gives NoExit.
            // Only when all checks pass is the stream opened. IsUsed is set in every case,
            // including the failures.
            string serverIp = string.Empty;
            string serverId = string.Empty;
            int cameraId = -1;
            object tag = base.Tag;
            if (tag != null)
            {
                CameraInfor cameraInfor = tag as CameraInfor;
                cameraId = cameraInfor.CameraId;
                serverIp = cameraInfor.Owner.ServerIp;
                serverId = cameraInfor.Owner.ServerId;
            }

            if (cameraId == -1)
            {
                CurrentConnectState = ConnectStateType.NoExit;
            }
            else if (serverIp == string.Empty)
            {
                CurrentConnectState = ConnectStateType.NoServerIp;
            }
            else if (Environments.GetCamera(serverId, cameraId) == null)
            {
                CurrentConnectState = ConnectStateType.NoExit;
            }
            else
            {
                InitializeLiveView(serverIp, cameraId, serverId);
            }
            IsUsed = true;

        }



        /// <summary>
        /// Initialize live view with ServerIp and CameraId using Tag field for full screen only
        /// </summary>
        public void InitializeLiveViewForFullScreen()
        {
            // Runs the same checks as InitializeLiveView except the Environments.GetCamera lookup.
            // A camera missing from that list therefore still goes on to full-screen
            // initialization, and IsUsed is again set on every path.
            string serverIp = string.Empty;
            string serverId = string.Empty;
            int cameraId = -1;
            object tag = base.Tag;
            if (tag != null)
            {
                CameraInfor cameraInfor = tag as CameraInfor;
                cameraId = cameraInfor.CameraId;
                serverIp = cameraInfor.Owner.ServerIp;
                serverId = cameraInfor.Owner.ServerId;
            }

            if (cameraId == -1)
            {
                CurrentConnectState = ConnectStateType.NoExit;
            }
            else if (serverIp == string.Empty)
            {
                CurrentConnectState = ConnectStateType.NoServerIp;
            }
            else
            {
                InitializeLiveViewForFullScreen(serverIp, cameraId, serverId);
            }
            IsUsed = true;
        }
    }
}
