/*
 * Sets up a playback control. The constructors and InitControls load button images and tooltips,
 * and the two InitializePlayFile overloads set the camera, the server and the start, end and
 * first-play times of the window to play. LoadData drives a chain of requests, one per entry of
 * _playList: each reply with data id 111291 adds its integers to _plags and asks the dispatcher,
 * through reflection, for the next file, and the last reply hands everything collected to
 * ProcessData. SnapShot moves to the UI thread and checks capture permission before passing this
 * control to _vct.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.Common.Event;
using Veltario.NVR.OptimusPrime;
using Veltario.NVR.OptimusPrime.Base;

namespace Veltario.NVR.Common.Controls
{
    public partial class MediaPlayer : ModuleBase, ILoadLanguage
    {
        #region private

        private System.ComponentModel.IContainer components = null;
        private int _ptbEnableState = 0;
        private int _cueState = 1;
        private bool _isIn = false;
        private PlayType _playType = PlayType.Normal;
        private int _playFirstIndex = 0;
        private string _fileName = "";
        private bool _isDownComplete = false;
        private DownloadStateType _dst = DownloadStateType.NotDownload;
        private List<string> _fileList = new List<string>();
        private int _cameraId = -1;
        private int _start = -1;
        private int frameStep = 0;
        /// <summary>
        /// Subscribers are added and removed under a lock on this instance, so changes to
        /// _downloading made from different threads cannot interleave.
        /// </summary>
        public event ViewControlEventHandler Downloading
        {
            add 
            {
                lock (this)
                {
                    _downloading += value;
                }
            }
            remove 
            {
                lock (this)
                {
                    _downloading -= value;
                }
            }
        }

        private object precision = null;
        private DateTime _eventTime = DateTimeUtil.CreateFirstDayOfAD();
       
        /// <summary>
        /// Index into _playList of the file whose reply LoadData is waiting for; it goes back to 0
        /// when the chain ends.
        /// </summary>
        private int _currentFileIndex = 0;
        private List<string> _playList = new List<string>();
        /// <summary>
        /// Integers gathered from every reply in the LoadData request chain, passed to ProcessData
        /// once the last file has answered.
        /// </summary>
        private List<int> _plags = new List<int>();
        /// <summary>
        /// The default of -1 is what the parameterless constructor leaves, and
        /// InitializePlayFile(serverId, cameraId, endTime, seconds, playType) treats it as the
        /// plain case.
        /// </summary>
        private int _alarmType = -1;//启动时MediaPlayer所在页面类型（即Search页面，Timeline页面，MainPage-RealTime主页面）
        private bool _playInLoad = false;
        private bool _showNoMen = false;
        private VideoClipUtil videoClipUtil = null;//录制视频

        #region for backward

        private Color _cuePointColor = Color.FromArgb(250, 210, 1);
        private bool isBackLoop = false;

        private bool isShowBuff = true;

        #endregion

        #endregion
        #region public
        public MediaPlayer()
        {
            InitializeComponent();

            FontUtil.InitFont(this);

            ptbPre.InitializePictureButton(Resources.sp_previous, Resources.sp_previous_1, I18N.Adapter.GetValue("GF_TTP_PREVIOUS"));
            ptbDesc.InitializePictureButton(Resources.sp_desc, Resources.sp_desc_1, I18N.Adapter.GetValue("GF_TTP_SPEED_DESC"));
            ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_1);
            ptbAsc.InitializePictureButton(Resources.sp_asc, Resources.sp_asc_1, I18N.Adapter.GetValue("GF_TTP_SPEED_ASC"));
            ptbNext.InitializePictureButton(Resources.sp_next, Resources.sp_next_1, I18N.Adapter.GetValue("GF_TTP_NEXT"));
        }

         /// <summary>
         /// Sets only fonts and the page type; unlike the parameterless constructor it assigns no
         /// button images, so InitControls has to supply them.
         /// </summary>
         public MediaPlayer(int alarmType)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            this._alarmType = alarmType;
        }


        public PlayType PlayType
        {
            get { return _playType; }
            set { _playType = value; }
        }
        //5，10，15，30帧每秒倍速播
        public int FrameStep { get { return frameStep; } set { frameStep = value; } }

        public bool PlayInLoad
        {
            get { return _playInLoad; }
            set { _playInLoad = value; }
        }
        #endregion

        #region Load Data
        public override void LoadData(int did, object data)
        {
            Outputer.WriteLine("BisuShield@Times", "Two");
            // Only data id 111291 is handled; any other id does nothing.
            switch (did)
            {
                case 111291:
                    // A reply that is not a List<int> adds nothing, but the chain below still
                    // advances.
                    if (data is List<int>)
                    {
                        List<int> plag = (List<int>)data;
                        for (int i = 0; i < plag.Count; i++)
                        {
                            _plags.Add(plag[i]);
                        }
                    }
                    _currentFileIndex++;
                    Outputer.WriteLine("BisuShield@Times", "fileindex{0}", Convert.ToInt32(_currentFileIndex));
                    // With three entries in _playList, replies move the index to 1 and then 2,
                    // each time requesting that file; the third reply makes it 3, which ends the
                    // chain.
                    if (_currentFileIndex < _playList.Count)
                    {
                        // Uses the IronHide dispatcher loaded by reflection, with this control as
                        // the reply target, request 291 and the server id, and passes the camera,
                        // the file time that _vct gives for the new index, and precision.
                        ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest", 
                            new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) },
                            new object[] { this, 291, _serverId, false, new object[] { _cameraId, _vct.GetFileItemTime(_currentFileIndex), this.precision } });
                    }
                    else
                    {
                        Outputer.WriteLine("BisuShield@Times", "Three");
                        // Resetting first lets a later chain start from the first file, and
                        // removing this data id unregisters it before the collected values are
                        // processed.
                        _currentFileIndex = 0;
                        Environments.RemoveSendModule(did);
                        ProcessData(_plags);
                    }
                    break;
            }
        }
        #endregion
        
        public void InitializePlayFile(string serverId, int cameraId, long startTime, long endTime, long startPlayTime, long eventTime, PlayType playType)
        {
            _cameraId = cameraId;
            _serverId = serverId;
            _endTime = DateTimeUtil.ToUnixDateTime(endTime);
            _startTime = DateTimeUtil.ToUnixDateTime(startTime);
            _startPlayTime = DateTimeUtil.ToUnixDateTime(startPlayTime);
            // Window length in whole seconds; the cast drops any fraction of a second.
            _seconds = (int)(_endTime - _startTime).TotalSeconds;
            _playType = playType;
            _eventOcTome = DateTimeUtil.ToUnixDateTime(eventTime);
        }

        public void InitializePlayFile(string serverId, int cameraId, DateTime endTime, int seconds, PlayType playType)
        {
            _cameraId = cameraId;
            _serverId = serverId;
            _endTime = endTime;
            // For endTime 10:00:00 and seconds 600 with a page type set, the window runs from
            // 09:55:00 to 10:05:00 and play starts PlayBackTime seconds before 10:00:00. Without a
            // page type, the window is 09:50:00 to 10:00:00 and play starts at 09:50:00.
            if (_alarmType != -1)
                _endTime = endTime.AddSeconds(300);
            _startTime = _endTime.AddSeconds(-seconds);
            _startPlayTime = _startTime;
            if (_alarmType != -1)
            {
                // Uses the endTime argument, not the shifted _endTime, so the first-play time and
                // the event time are measured from the moment that was passed in.
                _startPlayTime = endTime.AddSeconds(-Environments.PlayBackTime);
                _eventOcTome = endTime;
            }
            _seconds = seconds;
            _playType = playType;
        }

        public void InitControls()
        {
            // Tag holds a string state for the button; play and back-play both start as "pause".
            this.ptbFrame.Tag = "realtime";
            this.ptbFrame.InitializePictureButton(Resources.real_time_normal, Resources.real_time_hover, I18N.Adapter.GetValue("GF_TTP_REALTIME"));
            ptbPre.InitializePictureButton(Resources.sp_previous, Resources.sp_previous_1, I18N.Adapter.GetValue("GF_TTP_PREVIOUS"));
            ptbDesc.InitializePictureButton(Resources.sp_desc, Resources.sp_desc_1, I18N.Adapter.GetValue("GF_TTP_SPEED_DESC"));
            ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_1, I18N.Adapter.GetValue("GF_TTP_PLAY")); 
            this.ptbPlay.Tag = "pause";
            ptbStop.InitializePictureButton(Resources.sp_stop, Resources.sp_stop_1, I18N.Adapter.GetValue("GF_TTP_STOP"));
            ptbAsc.InitializePictureButton(Resources.sp_asc, Resources.sp_asc_1, I18N.Adapter.GetValue("GF_TTP_SPEED_ASC"));
            ptbNext.InitializePictureButton(Resources.sp_next, Resources.sp_next_1, I18N.Adapter.GetValue("GF_TTP_NEXT"));

            //backward
            this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_1, I18N.Adapter.GetValue("GF_TTP_BACK_PLAY")); 
            this.ptbBackPlay.Tag = "pause";
            ptbIn.InitializePictureButton(Resources.sp_in, Resources.sp_in_1, I18N.Adapter.GetValue("GF_TTP_CUE_IN"));
            ptbCue.InitializePictureButton(Resources.sp_cue, Resources.sp_cue_1, I18N.Adapter.GetValue("GF_TTP_CUE_CLEAR"));
            ptbOut.InitializePictureButton(Resources.sp_out, Resources.sp_out_1, I18N.Adapter.GetValue("GF_TTP_CUE_OUT"));
            ptbEnable.InitializePictureButton(Resources.sp_loop, Resources.sp_loop_1, I18N.Adapter.GetValue("GF_TTP_LOOP_ENABLE"));
            ptbSave.InitializePictureButton(Resources.sp_save, Resources.sp_save_1, I18N.Adapter.GetValue("GF_TTP_SAVE_CLIP"));
            ptbCapture.InitializePictureButton(Resources.dc_capture, Resources.dc_capture2, I18N.Adapter.GetValue("GF_CONTROL_SNAPSHOT"));
        }

        public void SnapShot()
        {
            // Re-enters on the UI thread and returns, so the permission check and the snapshot run
            // only once, on that thread.
            if (base.InvokeRequired)
            {
                MethodInvoker method = new MethodInvoker(() => SnapShot());
                base.Invoke(method);
                return;
            }
            if (!Environments.LoginAccount.IsHasPermission(PermissionType.CaptureVideo))
            {
                AlarmBox.Show(1106, AlarmType.Alert);//User doesn't have the permission.
                return;
            }
            //传递Control
            _vct.SnapShotForMediaPlayer(this);
        }

        #region Events
        private void lblTime_Click(object sender, EventArgs e)
        {

        }
        #endregion
        public void LoadLanguage()
        {
        }

        /// <summary>
        /// 根据license判断对应的功能是否开启
        /// </summary>
        private void LoadFunction()
        {
            // DVR functions
            if (!Environments.IsHaveFunction(ModuleFunctionType.Dvr))
            {
                // Hides the real-time button when the Dvr function is absent; nothing here makes
                // it visible again.
                this.ptbFrame.Visible = false;
            }
        }
    }
}
