/*
 * Exports a list of recording segments to video files by waiting until each segment is available
 * and then passing it, with its cut points, to a native library. StartSaveVideoClip stores the
 * target, cue and mask settings, shows a shared ProgressForm and runs SaveVideoClip on a
 * background thread. That loop asks the registered status and download callbacks about each
 * play-list entry and polls until the entry is ready or the run is canceled. It then derives
 * per-segment cue points and target names and calls the native export. Native progress reaches the
 * form through a callback, and the final result raises the completed or failure event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Veltario.NVR.Common.Forms;
using VeltarioI18N = Veltario.NVR.I18N;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.Common.Event;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CommonLibrary.Event;

namespace Veltario.NVR.Common.Utility
{
    /// <summary>
    /// The fields hold the state that one StartSaveVideoClip call hands to its worker thread, so
    /// starting again on the same instance overwrites that state.
    /// </summary>
    public class VideoClipUtil
    {
        internal const int FILE_TYPE = 1;
        private string _filePath;
        private string _targetFullName;
        private string _cueIn;
        private string _cueOut;
        private DateTime _replayDate;
        private bool _isContainMask;
        private string _serverId;
        private int _cameraId;
        private ProgressForm _proForm = null;
        /// <summary>
        /// -9999 means no result yet; the worker uses the same value when an entry throws.
        /// </summary>
        private int _resultValue = -9999;
        /// <summary>
        /// Both callbacks are set through RegisterCallBack, and the worker calls them without a
        /// null check, so they must be registered before StartSaveVideoClip.
        /// </summary>
        private VideoClipDownloadFileCallBack _downloadFile;
        private VideoClipGetFileStatusCallBack _getFileStatus;
        private List<string> _fileList = new List<string>();
        /// <summary>
        /// Set by the cancel methods from another thread and read at check points in the worker
        /// loop. StartSaveVideoClip does not reset it, so after a cancel IsCancel must be cleared
        /// before the instance is reused.
        /// </summary>
        private bool _isCancel = false;
        private EventHandler _videoClipCompleted;
        private EventHandlerOfInt _saveVideoClipFailure;
        private EventHandler _cancelSaveVideoClip;
        private bool _isLocal = false;
        private string _syncVideoPath;
        /// <summary>
        /// Holds the delegate passed to native code so the garbage collector cannot collect it
        /// while the library may still call back.
        /// </summary>
        private SAVE_CLIP_CALLBACK _saveClipCallback;
        /// <summary>
        /// Signature of the native progress callback: a disk status, a progress value and a
        /// wide-string file name.
        /// </summary>
        public delegate void SAVE_CLIP_CALLBACK(int diskstatus, int downloadprogress, [MarshalAs(UnmanagedType.LPWStr)]string str);
        /// <summary>
        /// Every native entry point takes its paths and cue points as wide strings. fileType 1 is
        /// passed for the AVI target and 0 for the per-channel sync copies.
        /// </summary>
        [DllImport("SaveVideoClip.dll")]
        private static extern int SaveVideoClip([MarshalAs(UnmanagedType.LPWStr)]StringBuilder sourcePath, [MarshalAs(UnmanagedType.LPWStr)]StringBuilder sourceFileNames, [MarshalAs(UnmanagedType.LPWStr)]StringBuilder targetFileName, [MarshalAs(UnmanagedType.LPWStr)]StringBuilder inPoint, [MarshalAs(UnmanagedType.LPWStr)]StringBuilder outPoint, int fileType);
        [DllImport("SaveVideoClip.dll")]
        private static extern int SaveVideoClipWithPrivacyMask([MarshalAs(UnmanagedType.LPWStr)]StringBuilder sourcePath, [MarshalAs(UnmanagedType.LPWStr)]StringBuilder sourceFileNames, [MarshalAs(UnmanagedType.LPWStr)]StringBuilder targetFileName, [MarshalAs(UnmanagedType.LPWStr)]StringBuilder inPoint, [MarshalAs(UnmanagedType.LPWStr)]StringBuilder outPoint, int fileType);
        [DllImport("SaveVideoClip.dll", EntryPoint = "OperatingFlaga")]
        public static extern int OperatingFlag();
        [DllImport("SaveVideoClip.dll")]
        public static extern int SaveVideoClipRegisterCallback(SAVE_CLIP_CALLBACK cb);
        [DllImport("SaveVideoClip.dll")]
        private static extern void CancelSavingVideoClip();
        #region Event
        /// <summary>
        /// The custom accessors add and remove handlers under a lock on this instance; the raising
        /// code reads the field without that lock.
        /// </summary>
        public event EventHandler SaveVideoClipCompleted
        {
            add
            {
                lock (this)
                {
                    this._videoClipCompleted = (EventHandler)System.Delegate.Combine(this._videoClipCompleted, value);
                }
            }
            remove
            {
                lock (this)
                {
                    this._videoClipCompleted = (EventHandler)System.Delegate.Remove(this._videoClipCompleted, value);
                }
            }
        }

        public event EventHandlerOfInt SaveVideoClipFailure
        {
            add
            {
                lock (this)
                {
                    this._saveVideoClipFailure = (EventHandlerOfInt)System.Delegate.Combine(this._saveVideoClipFailure, value);
                }
            }
            remove
            {
                lock (this)
                {
                    this._saveVideoClipFailure = (EventHandlerOfInt)System.Delegate.Remove(this._saveVideoClipFailure, value);
                }
            }
        }

        public event EventHandler SaveVideoCancel
        {
            add
            {
                lock (this)
                {
                    this._cancelSaveVideoClip = (EventHandler)System.Delegate.Combine(this._cancelSaveVideoClip, value);
                }
            }
            remove
            {
                lock (this)
                {
                    this._cancelSaveVideoClip = (EventHandler)System.Delegate.Remove(this._cancelSaveVideoClip, value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Its order decides which item takes the user's cue-in and cue-out, and its count is the
        /// progress total when not syncing.
        /// </summary>
        public List<string> FileList
        {
            get
            {
                return _fileList;
            }
            set
            {
                _fileList = value;
            }
        }

        /// <summary>
        /// Stops the native export, deletes the target file if it exists while ignoring any error,
        /// raises SaveVideoCancel and sets the flag that the worker loop checks.
        /// </summary>
        public void CancelSaveVideoClip()
        {
            CancelSavingVideoClip();
            try
            {
                if (System.IO.File.Exists(_targetFullName))
                {
                    System.IO.File.Delete(_targetFullName);
                }
            }
            catch (Exception)
            {
            }
            if (this._cancelSaveVideoClip != null) this._cancelSaveVideoClip(this, new EventArgs());
            _isCancel = true;
        }

        /// <summary>
        /// Gives the same notification and sets the same flag as CancelSaveVideoClip, but does not
        /// call the native cancel or delete the target.
        /// </summary>
        public void OnCancelSaveVideoClip()
        {

            if (this._cancelSaveVideoClip != null) this._cancelSaveVideoClip(this, new EventArgs());
            _isCancel = true;
        }

        public void StartSaveVideoClip(string serverId, int cameraId, string filePath, string targetFullName, string cueIn, string cueOut, bool isContainMask, DateTime replayDate, bool isSync, int streamNo)
        {
            _serverId = serverId;
            _isLocal = IsLocalModel(_serverId);
            _cameraId = cameraId;
            _filePath = filePath;
            _targetFullName = targetFullName;
            _cueIn = cueIn;
            _cueOut = cueOut;
            _isContainMask = isContainMask;
            _replayDate = replayDate;
            // An existing progress form is reused. In sync mode the total comes from TotalCount
            // rather than FileList.Count, so callers must set TotalCount first.
            if (_proForm == null)
            {
                if (!isSync)
                {
                    _proForm = new ProgressForm(this.FileList.Count, "SaveVideo", this);
                }
                else
                {
                    _proForm = new ProgressForm(this.TotalCount, "SaveVideo", this);
                }

                _proForm.Show();
            }
            // Runs the export on a background thread so the caller's UI stays responsive; a
            // background thread does not keep the process alive on exit.
            System.Threading.Thread t=new Thread(delegate() { SaveVideoClip(isSync, streamNo); });
            t.IsBackground = true;
            t.Start();
        }

        public void RegisterCallBack(VideoClipDownloadFileCallBack downloadFile, VideoClipGetFileStatusCallBack getFileStatus)
        {
            _downloadFile = downloadFile;
            _getFileStatus = getFileStatus;
        }

        public bool IsCancel
        {
            get
            {
                return _isCancel;
            }
            set
            {
                _isCancel = value;
            }
        }

        /// <summary>
        /// Setting the result raises an event at once: 0 raises SaveVideoClipCompleted, and any
        /// other value raises SaveVideoClipFailure. It is set on the worker thread, so handlers run
        /// there.
        /// </summary>
        internal int ResultValue
        {
            set
            {
                _resultValue = value;
                if (_resultValue == 0)
                {
                    OnSaveVideoClipCompleted(new EventArgs());
                }
                else
                {
                    OnSaveVideoClipFailure(_resultValue);
                }
            }
        }

        public string SyncVideoPath
        {
            set
            {
                _syncVideoPath = value;
            }
            get
            {
                return _syncVideoPath;
            }
        }

        public bool IsContainMask
        {
            get
            {
                return _isContainMask;
            }
            set
            {
                _isContainMask = value;
            }
        }

        /// <summary>
        /// The worker sets this to null after closing the form on a cancel, so a later start
        /// creates a new form.
        /// </summary>
        public ProgressForm ProForm
        {
            get
            {
                return _proForm;
            }
            set
            {
                _proForm = value;
            }
        }

        private int _totalCount;
        public int TotalCount
        {
            get
            {
                return _totalCount;
            }
            set
            {
                _totalCount = value;
            }
        }

        private void InitializeFileList(string cueIn, string cueOut)
        {

        }

        private StringBuilder GetStringBuild(string value)
        {
            return new StringBuilder(value);
        }

        /// <summary>
        /// For remote servers, an entry with exactly seven fields becomes fields 2 to 6 joined by
        /// underscores plus .video; any other field count gives the empty string. For local
        /// servers, the FileManager path is cut to its text from the last backslash on, the
        /// backslash included.
        /// </summary>
        private string GetReplayFileName(string fileItem, int streamNo)
        {
            string[] fileNames = fileItem.Split(Utility.SpliterSign.SPLITE_SIGN_COLON);
            string fileName = string.Empty;
            if (!_isLocal)
            {
                if (fileNames.Length == 7)
                    fileName = string.Format("{0}_{1}_{2}_{3}_{4}.video", fileNames[2].PadLeft(), fileNames[3].PadLeft(), fileNames[4].PadLeft(), fileNames[5].PadLeft(), fileNames[6].PadLeft());
            }
            else
            {
                fileName = FileManager.GenerateReplayFileName(fileItem, streamNo);
                if (fileName.Contains("\\")) fileName = fileName.Substring(fileName.LastIndexOf('\\'), fileName.Length - fileName.LastIndexOf('\\'));
            }
            return fileName;
        }

        /// <summary>
        /// Joins field 2, padded to four digits with zeros, and fields 3 and 4 with hyphens. An
        /// entry without exactly seven fields gives the empty string.
        /// </summary>
        private string GetReplayFileDate(string fileItem)
        {
            string[] fileNames = fileItem.Split(Utility.SpliterSign.SPLITE_SIGN_COLON);
            string fileName = string.Empty;
            if (fileNames.Length == 7)
                fileName = string.Format("{0}-{1}-{2}", StringUtil.PadLeft(fileNames[2], 4, '0'), fileNames[3].PadLeft(), fileNames[4].PadLeft());
            return fileName;
        }

        /// <summary>
        /// Returns the directory part of the FileManager path, or the whole value when it has no
        /// backslash. The worker joins it with GetReplayFileName's result to test for the source
        /// file.
        /// </summary>
        private StringBuilder GetFilePath(string fileItem, int streamNo)
        {
            string fileName = FileManager.GenerateReplayFileName(fileItem, streamNo);
            if (fileName.Contains("\\")) return new StringBuilder(fileName.Substring(0, fileName.LastIndexOf('\\')));
            else return new StringBuilder(fileName);
        }

        private StringBuilder GetFileName(string fileItem, int streamNo)
        {
            return new StringBuilder(GetReplayFileName(fileItem, streamNo));
        }

        /// <summary>
        /// Index 0 keeps the chosen name, and with type 0 a trailing avi becomes video, so clip.avi
        /// turns into clip.video. Later indexes drop the last four characters and append the index,
        /// so item 2 of clip.avi gives clip_2.avi for type 1 and clip_2.video for type 0.
        /// </summary>
        private StringBuilder GetTargetFullName(int index, int type)
        {
            StringBuilder fileName = new StringBuilder();
            string targetFullName = _targetFullName;
            if (index == 0)
            {
                fileName.Append(targetFullName);
                if (type == 0)
                {
                    // Math.Max keeps the start index valid for names shorter than three
                    // characters.
                    int extStart = Math.Max(0, fileName.Length - 3);
                    fileName.Replace("avi", "video", extStart, fileName.Length - extStart);
                }
            }
            else
            {
                targetFullName = targetFullName.Substring(0, targetFullName.Length - 4);
                if (type == 1)
                {
                    fileName.Append(string.Format("{0}_{1}.avi", targetFullName, index));
                }
                else
                {
                    fileName.Append(string.Format("{0}_{1}.video", targetFullName, index));
                }
            }
            return fileName;
        }

        /// <summary>
        /// Rebuilds the cue as hour, minute and second joined by the separator, then prefixes the
        /// entry's date from GetReplayFileDate with a space between them.
        /// </summary>
        private StringBuilder GetCuePoint(string cuePoint, string fileItem)
        {
            string _format = "{0}:{1}:{2}";
            cuePoint = string.Format(_format, cuePoint.Split(Utility.SpliterSign.SPLITE_SIGN_COLON)[0].PadLeft(), cuePoint.Split(Utility.SpliterSign.SPLITE_SIGN_COLON)[1].PadLeft(), cuePoint.Split(Utility.SpliterSign.SPLITE_SIGN_COLON)[2].PadLeft());
            return new StringBuilder(string.Format("{0} {1}", GetReplayFileDate(fileItem), cuePoint));
        }

        /// <summary>
        /// Runs once per StartSaveVideoClip. Each entry ends in a native export, is skipped, or is
        /// recorded as failed, and a cancel ends the whole loop.
        /// </summary>
        private void SaveVideoClip(bool isSync, int streamNo)
        {
            SAVE_CLIP_CALLBACK callback = new SAVE_CLIP_CALLBACK(CallBackProgreeFromFunction);
            _saveClipCallback = callback;
            // Registered before any export so that native progress reaches
            // CallBackProgreeFromFunction.
            SaveVideoClipRegisterCallback(callback);
            // Collects failed target names, or raw entries when an entry throws, for the warning
            // shown after the loop.
            List<string> fileList = new List<string>();
            try
            {
                // Holds only the latest entry's result, and that final value alone decides which
                // event ResultValue raises.
                int ret = -9999;
                Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLine("JohnDoe@VideoClip", "SaveVideoClip _fileListcout{0}", _fileList.Count);
                foreach (string fileItem in _fileList)
                {
                    try
                    {
                        string serverId = fileItem.Split(Utility.SpliterSign.SPLITE_SIGN_COLON)[0];

                        //判断文件是否是正常的
                        if (!_getFileStatus(fileItem))
                        {
                            // A remote entry that is not ready is requested for download; a local
                            // entry never is.
                            if (!FileManager.IsLocalModel(serverId))
                                _downloadFile(fileItem);
                        }

                        //当文件正在下载的时候，点击取消按钮的时候，取消视频存储
                        int count = 0;

                        // Checked after the download request and before polling; a cancel here
                        // closes the progress form and ends the whole loop.
                        if (_isCancel)
                        {
                            if (_proForm != null)
                            {
                                _proForm.CloseThis();
                                _proForm = null;
                            }
                            break;
                        }

                        bool isCanceled = false;
                        bool isDownlad;
                        // Polls every 100 ms until the entry is ready, the run is canceled, or the
                        // timeout rule below lets the entry through.
                        while (true)
                        {
                            isDownlad = _getFileStatus(fileItem);
                            Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLine("JohnDoe@VideoClip", "_getFileStatus {0} fileItem {1}", isDownlad, fileItem);
                            if (!isDownlad)
                            {
                                if (_isCancel)
                                {
                                    if (_proForm != null)
                                    {
                                        _proForm.CloseThis();
                                        _proForm = null;
                                    }
                                    isCanceled = true;
                                    break;
                                }
                                // A local entry is treated as ready on its first failed status
                                // check.
                                if (FileManager.IsLocalModel(serverId))
                                {
                                    Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLine("JohnDoe@VideoClip", "isDownlad = true; one");
                                    isDownlad = true;
                                }
                                else
                                {
                                    // After 20 polls, about two seconds, a remote entry whose file
                                    // is still absent is let through. If the file does exist, the
                                    // counter restarts and waiting goes on.
                                    if (count >= 20)
                                    {
                                        StringBuilder filePath = GetFilePath(fileItem, streamNo);
                                        StringBuilder fileName = GetFileName(fileItem, streamNo);
                                        Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLine("JohnDoe@VideoClip", "filePath {0} ,fileName{1}", filePath, fileName);
                                        if (!File.Exists(string.Format(@"{0}\{1}", filePath, fileName)))
                                        {
                                            Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLine("JohnDoe@VideoClip", "isDownlad = true; two");
                                            isDownlad = true;
                                        }
                                        else
                                        {
                                            count = 0;
                                        }
                                    }
                                }
                            }
                            if (isDownlad)//判断文件是否存在，如果存在的话，进行下一步
                            {
                                // The position in the list decides whether the user's cue points
                                // replace the segment bounds.
                                int fileIndex = _fileList.IndexOf(fileItem);
                                string[] _cueIns = fileItem.Split(Utility.SpliterSign.SPLITE_SIGN_COLON);
                                // An entry covers its start time plus ten minutes; the first item
                                // starts at _cueIn and the last ends at _cueOut. With items 14:30,
                                // 14:40 and 14:50, cue-in 14:37:05 and cue-out 14:52:10, the cuts
                                // are 14:37:05 to 14:40:00, 14:40:00 to 14:50:00 and 14:50:00 to
                                // 14:52:10. A single item gets both user cue points.
                                string cueInPoint = string.Format("{0}:{1}:{2}", _cueIns[5], _cueIns[6], "00");
                                string cueOutPoint = DateTimeUtil.AddMinute(_cueIns[5] + ":" + _cueIns[6], 10) + ":00";
                                if (fileIndex == 0) cueInPoint = _cueIn;
                                if (fileIndex == _fileList.Count - 1) cueOutPoint = _cueOut;
                                StringBuilder filePath = GetFilePath(fileItem, streamNo);
                                StringBuilder fileName = GetFileName(fileItem, streamNo);
                                StringBuilder targetFullName = null;
                                // In sync mode only this name's directory is used below, and the
                                // saved file takes the source file's name.
                                if (isSync == false)
                                {
                                    targetFullName = GetTargetFullName(fileIndex, 1);
                                }
                                else
                                {
                                    targetFullName = GetTargetFullName(fileIndex, 0);
                                }
                                StringBuilder cueInPt = GetCuePoint(cueInPoint, fileItem);
                                StringBuilder cueOutPt = GetCuePoint(cueOutPoint, fileItem);
                                Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLine("JohnDoe@VideoClip", "SaveVideoClip filePath{0} fileName{1} targetFullName{2} cueInPoint{3} cueOutPoint{4}", filePath, fileName, targetFullName, cueInPt, cueOutPt);
                                // A source file missing at this point counts as success with ret
                                // 0, so the entry is not listed as failed and is still logged as
                                // exported.
                                if (!File.Exists(string.Format(@"{0}\{1}", filePath, fileName)))
                                {
                                    Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLine("JohnDoe@VideoClip", "ret = 0");
                                    ret = 0;
                                }
                                else
                                {
                                    if (isSync == true)
                                    {
                                        // Builds target folder\serverId-server name\CHnn-camera
                                        // name, with the camera number zero-padded to two digits
                                        // and a name suffix dropped when its info is not found.
                                        // The target name must contain a backslash; otherwise
                                        // Substring throws and the catch below records the entry
                                        // as failed.
                                        string path = targetFullName.ToString();
                                        string strrpath = path.Substring(0, path.LastIndexOf("\\"));
                                        string channelname = "";
                                        ServerInfor ser = Environments.GetServerInfor(_serverId);
                                        if (ser != null)
                                        {
                                            channelname = "-" + ser.ServerName;
                                        }
                                        string cameraname = "";
                                        // The camera name comes from an event raised through
                                        // Environments, whose handler fills in e.CameraInfor.
                                        GetPlaybackCameraEventArgs e = new GetPlaybackCameraEventArgs(_serverId, _cameraId);
                                        Environments.OnGetPlaybackCameraEventHandler(e);
                                        CameraInfor camera = e.CameraInfor;
                                        if (camera != null)
                                        {
                                            cameraname = "-" + camera.CameraName;
                                        }
                                        string channel = _cameraId.PadLeft(2, '0');
                                        string path1 = string.Format(@"{0}\{1}{2}\CH{3}{4}", strrpath, _serverId, channelname, channel, cameraname);
                                        if (!Directory.Exists(path1)) Directory.CreateDirectory(path1);
                                        StringBuilder destPath = new StringBuilder(path1);
                                        destPath = destPath.Append(@"\" + fileName);

                                        if (_isContainMask)
                                        {
                                            ret = SaveVideoClipWithPrivacyMask(filePath, fileName, destPath, cueInPt, cueOutPt, 0);
                                        }
                                        else
                                        {
                                            ret = SaveVideoClip(filePath, fileName, destPath, cueInPt, cueOutPt, 0);
                                        }
                                    }
                                    else
                                    {
                                        if (_isContainMask)
                                        {
                                            ret = SaveVideoClipWithPrivacyMask(filePath, fileName, targetFullName, cueInPt, cueOutPt, 1);
                                        }
                                        else
                                        {
                                            ret = SaveVideoClip(filePath, fileName, targetFullName, cueInPt, cueOutPt, 1);
                                        }
                                    }
                                }
                                if (ret == 0)
                                {
                                    #region For "Export_Import_Log"
                                    if (Environments.ProductType != ProductType.ENTERPRISE)
                                    {
                                        // The logged channel folds in the stream number: camera 5
                                        // on stream 1 becomes channel 69, while on stream 0 it
                                        // stays 5. The log goes through reflection to the assembly
                                        // named by DLL_DOMAIN_UTILITY and is skipped for the
                                        // enterprise product type.
                                        int channel = _cameraId + streamNo * 64;
                                        string content = string.Format("Export CH_{0} video from {1} to {2}", channel.PadLeft(2, '0'), string.Format("{0} {1}", _replayDate.ToString("yyyy-MM-dd"), cueInPoint), string.Format("{0} {1}", _replayDate.ToString("yyyy-MM-dd"), cueOutPoint));
                                        ReflectionUtil.InvokeStaticMethod(Common.Biz.Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil", "RecordVideoExportLog", new object[] { Common.Biz.Environments.LoginDomain, Common.Biz.Environments.LoginAccount.UserName, content });
                                    }
                                    #endregion
                                }
                                // Progress advances once per processed entry, whether the export
                                // succeeded or failed.
                                if (_proForm != null)
                                {
                                    _proForm.CurrentIndex += 1;
                                }
                                Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLog("[Jane.Roe@VideoClipUtil]", "Save Video To AVI return ---> {0}", ret);
                                if (ret != 0)
                                {
                                    fileList.Add(targetFullName.ToString());
                                }
                                // Leaves the polling loop so the outer loop moves on to the next
                                // entry.
                                break;
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(100);
                                count++;
                            }
                        }
                        if (isCanceled)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception for one entry records the raw entry, sets ret to -9999 and
                        // carries on with the next entry.
                        Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLog("[Jane.Roe@VideoClipUtil]", ex);
                        fileList.Add(fileItem);
                        ret = -9999;
                    }
                }

                // Failures are listed one per line, and only when the run was not canceled.
                if (fileList.Count > 0)
                {
                    if (!IsCancel)
                    {
                        string message = "\r\n";
                        foreach (string file in fileList)
                        {
                            message += file + "\r\n";
                        }
                        AlarmBox.Show(1561, 5000, AlarmType.WARNING, message);
                    }
                }
                // Set even after a cancel. If no entry was processed, ret is still -9999 and the
                // failure event fires.
                ResultValue = ret;
            }
            catch (Exception ex)
            {
                // An error outside the per-entry catch shows an alarm and closes the progress
                // form, and no result is set, so neither result event is raised.
                AlarmBox.Show(1533, AlarmType.WARNING);
                if (_proForm != null) _proForm.CloseThis();
                _proForm = null;
                Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLog("[Jane.Roe@VideoClipUtil]", ex);
            }
        }

        #region
        /// <summary>
        /// Called by the native library during an export. A zero disk status passes the progress
        /// value and the file name, with backslashes turned into spaces, to the progress form; any
        /// other status shows an alarm.
        /// </summary>
        private void CallBackProgreeFromFunction(int diskstatus, int downloadprogress, string fileName)
        {
            Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLine("CallBackProgreeFromFunction", "diskstatus{0} downloadprogress{1} fileName{2}", diskstatus, downloadprogress, fileName);
            if (diskstatus == 0)
            {
                if (fileName.ToString().Contains('\\')) fileName=fileName.Replace('\\', ' ');
                _proForm.UpdateUIForSaveAVI(downloadprogress, fileName.ToString());
            }
            else
            {
                AlarmBox.Show(2345);
            }
        }
        #endregion

        protected void OnSaveVideoClipCompleted(EventArgs e)
        {
            if (this._videoClipCompleted != null)
            {
                this._videoClipCompleted(this, e);
            }
        }

        protected void OnSaveVideoClipFailure(int e)
        {
            if (this._saveVideoClipFailure != null) this._saveVideoClipFailure(this, e);
        }

        /// <summary>
        /// A server is local only when the access server type is NVR and the server's IP is a local
        /// address; every other access type counts as remote.
        /// </summary>
        private static bool IsLocalModel(string serverId)
        {
            bool isLocal = false;
            string serverIp = Environments.GetServerIp(serverId);
            if (Environments.AccessServerType == AccessServerType.NVR)
            {
                if (SystemUtil.IpIsLocal(serverIp))
                {
                    isLocal = true;
                }
            }
            else
            {
                isLocal = false;
            }
            return isLocal;
        }
    }
}
