/*
 * Builds the right-click menu of a video window and keeps its items in step with the window's play
 * type and state. It also checks whether replay files are present on disk, shows the camera's
 * connection state in the window's on-screen text, enables menu items by the logged-in account's
 * permissions, and raises the control's events. GenerateMenuItem creates the menu items as fields.
 * CreatePresetPointMenuItem and LoadPermission then work on the items that only its live branch
 * creates, so they depend on that branch having run. The event raisers check for subscribers, then
 * invoke with this control as sender, ignoring any sender they are given.
 */
namespace Veltario.NVR.Common.Biz
{
    using Veltario.NVR.Common.Controls;
    using Veltario.NVR.Common.Event;
    using Veltario.NVR.Common.Utility;
    using Veltario.NVR.CommonLibrary.Event;
    using Veltario.NVR.CommonLibrary.Utility;
    using Veltario.NVR.CoreType.Entity;
    using Veltario.NVR.CoreType.Enums;
    using Veltario.NVR.I18N;
    using System;
    using System.IO;
    using System.Windows.Forms;

    public partial class ViewControl : AxViewControlLib.AxViewControl
    {
        /// <summary>
        /// 重新生成MenuItem(使UI显示和当前选中的窗口一致)
        /// </summary>
        private void GenerateMenuItem()
        {
            // ReleaseMenu runs before any item is created, so each rebuild starts from whatever
            // state it leaves _cms and the item fields in.
            this.ReleaseMenu();
            //数字放大
            this.tmiDigital = new ToolStripMenuItem();
            this.tmiDigital.Name = "DigitalZoom";
            this.tmiDigital.Text = Adapter.GetValue("GF_CONTROL_DIGITAL_ZOOM");
            this.tmiDigital.Click += new EventHandler(this.tmiDigital_Click);

            // 移除摄像机
            this.tmiClear = new ToolStripMenuItem();
            this.tmiClear.Text = Adapter.GetValue("GF_CONTROL_REMOVE_CAMERA");
            this.tmiClear.Click += new EventHandler(this.tmiClear_Click);

            //窗口大小调整
            this.tmiScreenSize = new ToolStripMenuItem();
            this.tmiScreenSize.Name = "AspectRatio";
            this.tmiScreenSize.Text = Adapter.GetValue("LI_TSP_FIT_SIZE");
            this.tmiScreenSize.Click += new EventHandler(this.tmiScreenSize_Click);

            // Digital zoom is added before the play type is checked, so it is the first item in
            // every mode. In a live window that is in instant playback, or is a live camera, the
            // returns below leave it as the only item, and the Clear and Screen Size items created
            // above are never added.
            this._cms.Items.Add(this.tmiDigital);
            if (this._playType == PlayType.Live)
            {
                if (this._isInstantPlayBack)
                {
                    return;
                }
                if (this._isCameraLive)
                {
                    return;
                }
                // 即播
                this.tmiInstantPlayBack = new ToolStripMenuItem();
                this.tmiInstantPlayBack.Text = Adapter.GetValue("GF_CONTROL_INSTANT_PLAY");

                // The 5-second choice is created and added to the submenu, but it stays hidden.
                this.tmiInstantPlayBackSecond5 = new ToolStripMenuItem();
                // Each instant playback choice carries its unit in Name and its count in Tag, and
                // all of them share one click handler. So only the pair tells them apart: the
                // 20-second item has Name "Second" and Tag 20, while the 5-minute item has Name
                // "Minute" and Tag 5.
                this.tmiInstantPlayBackSecond5.Name = UnitType.Second.ToString();
                this.tmiInstantPlayBackSecond5.Text = 5 + " " + Adapter.GetValue("GF_UNITS_SECOND");
                this.tmiInstantPlayBackSecond5.Tag = 5;
                this.tmiInstantPlayBackSecond5.Enabled = true;
                this.tmiInstantPlayBackSecond5.Visible = false;
                this.tmiInstantPlayBackSecond5.Click += new EventHandler(this.tmiInstantPlayBack_Click);

                this.tmiInstantPlayBackSecond20 = new ToolStripMenuItem();
                this.tmiInstantPlayBackSecond20.Name = UnitType.Second.ToString();
                this.tmiInstantPlayBackSecond20.Text = 20 + " " + Adapter.GetValue("GF_UNITS_SECOND");
                this.tmiInstantPlayBackSecond20.Tag = 20;
                this.tmiInstantPlayBackSecond20.Enabled = true;
                this.tmiInstantPlayBackSecond20.Click += new EventHandler(this.tmiInstantPlayBack_Click);

                this.tmiInstantPlayBackMinute1 = new ToolStripMenuItem();
                this.tmiInstantPlayBackMinute1.Name = UnitType.Minute.ToString();
                this.tmiInstantPlayBackMinute1.Text = 1 + " " + Adapter.GetValue("GF_UNITS_MINUTE");
                this.tmiInstantPlayBackMinute1.Tag = 1;
                this.tmiInstantPlayBackMinute1.Enabled = true;
                this.tmiInstantPlayBackMinute1.Click += new EventHandler(this.tmiInstantPlayBack_Click);

                this.tmiInstantPlayBackMinute5 = new ToolStripMenuItem();
                this.tmiInstantPlayBackMinute5.Name = UnitType.Minute.ToString();
                this.tmiInstantPlayBackMinute5.Text = 5 + " " + Adapter.GetValue("GF_UNITS_MINUTE");
                this.tmiInstantPlayBackMinute5.Tag = 5;
                this.tmiInstantPlayBackMinute5.Enabled = true;
                this.tmiInstantPlayBackMinute5.Click += new EventHandler(this.tmiInstantPlayBack_Click);

                this.tmiInstantPlayBackMinute15 = new ToolStripMenuItem();
                this.tmiInstantPlayBackMinute15.Name = UnitType.Minute.ToString();
                this.tmiInstantPlayBackMinute15.Text = 15 + " " + Adapter.GetValue("GF_UNITS_MINUTE");
                this.tmiInstantPlayBackMinute15.Tag = 15;
                this.tmiInstantPlayBackMinute15.Enabled = true;
                this.tmiInstantPlayBackMinute15.Click += new EventHandler(this.tmiInstantPlayBack_Click);

                this.tmiInstantPlayBackMinute30 = new ToolStripMenuItem();
                this.tmiInstantPlayBackMinute30.Name = UnitType.Minute.ToString();
                this.tmiInstantPlayBackMinute30.Text = 30 + " " + Adapter.GetValue("GF_UNITS_MINUTE");
                this.tmiInstantPlayBackMinute30.Tag = 30;
                this.tmiInstantPlayBackMinute30.Enabled = true;
                this.tmiInstantPlayBackMinute30.Click += new EventHandler(this.tmiInstantPlayBack_Click);

                // The Text and Tag of this item both use 45, so the menu offers and passes 45
                // minutes.
                this.tmiInstantPlayBackMinute40 = new ToolStripMenuItem();
                this.tmiInstantPlayBackMinute40.Name = UnitType.Minute.ToString();
                this.tmiInstantPlayBackMinute40.Text = 45 + " " + Adapter.GetValue("GF_UNITS_MINUTE");
                this.tmiInstantPlayBackMinute40.Tag = 45;
                this.tmiInstantPlayBackMinute40.Enabled = true;
                this.tmiInstantPlayBackMinute40.Click += new EventHandler(this.tmiInstantPlayBack_Click);

                this.tmiInstantPlayBack.DropDownItems.Add(this.tmiInstantPlayBackSecond5);
                this.tmiInstantPlayBack.DropDownItems.Add(this.tmiInstantPlayBackSecond20);
                this.tmiInstantPlayBack.DropDownItems.Add(this.tmiInstantPlayBackMinute1);
                this.tmiInstantPlayBack.DropDownItems.Add(this.tmiInstantPlayBackMinute5);
                this.tmiInstantPlayBack.DropDownItems.Add(this.tmiInstantPlayBackMinute15);
                this.tmiInstantPlayBack.DropDownItems.Add(this.tmiInstantPlayBackMinute30);
                this.tmiInstantPlayBack.DropDownItems.Add(this.tmiInstantPlayBackMinute40);

                // 手动加锁录像
                this.tmiManulRecording = new ToolStripMenuItem();
                this.tmiManulRecording.Text = Adapter.GetValue("GF_CONTROL_MANUAL_RECORD");

                // The manual recording durations are created disabled. In this document only their
                // parent item is switched on or off, by LoadPermission.
                this.tmiManualRecordingMinute5 = new ToolStripMenuItem();
                this.tmiManualRecordingMinute5.Text = 5 + " " + Adapter.GetValue("GF_UNITS_MINUTE");
                this.tmiManualRecordingMinute5.Tag = 5;
                this.tmiManualRecordingMinute5.Enabled = false;
                this.tmiManualRecordingMinute5.Click += new EventHandler(this.tmiManualRecording_Click);

                this.tmiManualRecordingMinute10 = new ToolStripMenuItem();
                this.tmiManualRecordingMinute10.Text = 10 + " " + Adapter.GetValue("GF_UNITS_MINUTE");
                this.tmiManualRecordingMinute10.Tag = 10;
                this.tmiManualRecordingMinute10.Enabled = false;
                this.tmiManualRecordingMinute10.Click += new EventHandler(this.tmiManualRecording_Click);

                this.tmiManualRecordingMinute30 = new ToolStripMenuItem();
                this.tmiManualRecordingMinute30.Text = 30 + " " + Adapter.GetValue("GF_UNITS_MINUTE");
                this.tmiManualRecordingMinute30.Tag = 30;
                this.tmiManualRecordingMinute30.Enabled = false;
                this.tmiManualRecordingMinute30.Click += new EventHandler(this.tmiManualRecording_Click);

                this.tmiManulRecording.DropDownItems.Add(this.tmiManualRecordingMinute5);
                this.tmiManulRecording.DropDownItems.Add(this.tmiManualRecordingMinute10);
                this.tmiManulRecording.DropDownItems.Add(this.tmiManualRecordingMinute30);

                // 画面增强
                this.tmiImageSettings = new ToolStripMenuItem();
                this.tmiImageSettings.Text = Adapter.GetValue("LI_TMI_CAMERAIAMGE_SETTING");
                this.tmiImageSettings.Click += new EventHandler(this.tmiImageSettings_Click);

                // 预设位
                this.tmiPresetPoint = new ToolStripMenuItem();
                this.tmiPresetPoint.Name = "PresetPoint";
                this.tmiPresetPoint.Text = Adapter.GetValue("GF_CONTROL_PRESET");
                // The preset list is not filled here. It is rebuilt each time the submenu opens,
                // through the DropDownOpening handler, so the entries reflect the current
                // _presetList.
                this.tmiPresetPoint.DropDownOpening += new EventHandler(this.tmiPresetPoint_DropDownOpening);

                // 恢复
                this.tmiRevert = new ToolStripMenuItem();
                this.tmiRevert.Text = Adapter.GetValue("GF_CONTROL_REVERT");
                this.tmiRevert.Click += new EventHandler(this.tmiRevert_Click);

                // Revert starts as the submenu's only child, which gives the submenu an item
                // before the preset list is loaded. CreatePresetPointMenuItem keeps it at index 0.
                this.tmiPresetPoint.DropDownItems.Add(this.tmiRevert);

                // 运行/停止IR控制
                this.tmiTrigger = new ToolStripMenuItem();
                this.tmiTrigger.Text = Adapter.GetValue("LI_PTB_RUNIRCONTROL");
                // The IR trigger item starts with the string Tag "Stopped". Its Enabled state is
                // later set by CreatePresetPointMenuItem from the preset count.
                this.tmiTrigger.Tag = "Stopped";
                this.tmiTrigger.Click += new EventHandler(this.tmiTrigger_Click);

                // 插件
                this.tmiPlugIn = new ToolStripMenuItem();
                this.tmiPlugIn.Text = Adapter.GetValue("LI_TMI_PLUG_IN");

                this.tmiPlugInImage = new ToolStripMenuItem();
                this.tmiPlugInImage.Text = Adapter.GetValue("GF_CONTROL_PLUG_IMAGE");
                this.tmiPlugInImage.Click += new EventHandler(this.tmiPlugInImage_Click);

                this.tmiPlugInHtml = new ToolStripMenuItem();
                this.tmiPlugInHtml.Text = Adapter.GetValue("GF_CONTROL_PLUG_HTML");
                this.tmiPlugInHtml.Click += new EventHandler(this.tmiPlugInHtml_Click);

                // The order matters. LoadPermission enables the plug-in children by index, so
                // image must stay at 0 and HTML at 1.
                this.tmiPlugIn.DropDownItems.Add(this.tmiPlugInImage);
                this.tmiPlugIn.DropDownItems.Add(this.tmiPlugInHtml);

                // 发送给二号屏
                this.tmiSendToBig = new ToolStripMenuItem();
                this.tmiSendToBig.Text = Adapter.GetValue("LI_TMI_SEND_TO_BIG");
                this.tmiSendToBig.Click += new EventHandler(this.tmiSendToBig_Click);

                // 重新连接
                this.tmiReconnect = new ToolStripMenuItem();
                this.tmiReconnect.Text = Adapter.GetValue("LI_TMI_RECONNECT");
                this.tmiReconnect.Click += new EventHandler(this.tmiReconnect_Click);

                // 其它功能
                this.tmiOther = new System.Windows.Forms.ToolStripMenuItem();
                this.tmiOther.Text = Adapter.GetValue("GF_FCT_OTHER");
                this.tmiOther.Name = "Other";

                // In live mode the Screen Size and Clear items, created at the top for every mode,
                // are nested under Other. In playback mode they are added to the top level
                // instead.
                this.tmiOther.DropDownItems.Add(this.tmiImageSettings);
                this.tmiOther.DropDownItems.Add(this.tmiScreenSize);
                this.tmiOther.DropDownItems.Add(this.tmiPlugIn);
                this.tmiOther.DropDownItems.Add(this.tmiSendToBig);
                this.tmiOther.DropDownItems.Add(this.tmiReconnect);
                this.tmiOther.DropDownItems.Add(this.tmiClear);

                // 切换串流
                this.tmiSwitchStream = new ToolStripMenuItem();
                this.tmiSwitchStream.Text = Adapter.GetValue("LBL_LV_STREAM");

                this.tmiSwitchStream1 = new ToolStripMenuItem();
                this.tmiSwitchStream1.Text = Adapter.GetFormatValue("LBL_LV_STREAM_NUMBER", 1);
                // The three stream choices share one handler and are told apart by their string
                // Tags "1", "2" and "2ToAll". The last one uses a separate text key for the "to
                // all" wording.
                this.tmiSwitchStream1.Tag = "1";
                this.tmiSwitchStream1.Click += new EventHandler(this.tmiSwitchStream_Click);

                this.tmiSwitchStream2 = new ToolStripMenuItem();
                this.tmiSwitchStream2.Text = Adapter.GetFormatValue("LBL_LV_STREAM_NUMBER", 2);
                this.tmiSwitchStream2.Tag = "2";
                this.tmiSwitchStream2.Click += new EventHandler(this.tmiSwitchStream_Click);

                this.tmiSwitchStream2ToAll = new ToolStripMenuItem();
                this.tmiSwitchStream2ToAll.Text = Adapter.GetFormatValue("LBL_LV_STREAM_NUMBER_TO_ALL", 2);
                this.tmiSwitchStream2ToAll.Tag = "2ToAll";
                this.tmiSwitchStream2ToAll.Click += new EventHandler(this.tmiSwitchStream_Click);

                this.tmiSwitchStream.DropDownItems.Add(this.tmiSwitchStream1);
                this.tmiSwitchStream.DropDownItems.Add(this.tmiSwitchStream2);
                this.tmiSwitchStream.DropDownItems.Add(this.tmiSwitchStream2ToAll);

                // These calls set the top-level order of the live menu: digital zoom, instant
                // playback, manual recording, preset, stream and Other.
                this._cms.Items.Add(this.tmiInstantPlayBack);
                this._cms.Items.Add(this.tmiManulRecording);
                this._cms.Items.Add(this.tmiPresetPoint);
                this._cms.Items.Add(this.tmiSwitchStream);
                this._cms.Items.Add(this.tmiOther);
            }
            else
            {
                // 画面增强
                this.tmiEnhance = new ToolStripMenuItem();
                this.tmiEnhance.Text = Adapter.GetValue("LI_TMI_CAMERAIAMGE_SETTING");
                this.tmiEnhance.Click += new EventHandler(this.tmiEnhance_Click);

                this._cms.Items.Add(this.tmiEnhance);
                this._cms.Items.Add(this.tmiScreenSize);
                this._cms.Items.Add(this.tmiClear);
            }
        }

        /// <summary>
        /// Reports whether the current play-list entry, at _playIndex, has a local ".video" file.
        /// It looks up the download status of the entry's file name, with the local-model flag and
        /// stream number. The status call also supplies the path that the file check uses.
        /// </summary>
        public bool JudgeFileListExist()
        {
            string item = this._playList[this._playIndex];
            string fileName = this.GetFileItem(this._playIndex);
            string path = string.Empty;
            DownloadStateType downloadState = ReplayFileManager.GetReplayFileStatus(fileName, out path, this.IsLocalModel, GetStreamNo());
            // The check passes when the status is InProgress, InComplete or NotExist and path +
            // ".video" exists. A NotExist status with the file present therefore still returns
            // true; any other status returns false.
            if ((downloadState == DownloadStateType.InProgress || downloadState == DownloadStateType.InComplete
                || downloadState == DownloadStateType.NotExist) && File.Exists(path + ".video"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same check for a chosen play-list index, but stricter: only InProgress or InComplete
        /// count, so a NotExist status returns false even when the ".video" file exists. The status
        /// is also written to the output log.
        /// </summary>
        public bool JudgeFileListExist(int fileIndex)
        {
            string item = this._playList[fileIndex];
            string fileName = this.GetFileItem(fileIndex);
            string path = string.Empty;
            DownloadStateType downloadStateType = ReplayFileManager.GetReplayFileStatus(fileName, out path, this.IsLocalModel, GetStreamNo());
            Outputer.WriteLine("MaxRiver@ViewControl", "dst {0}", new object[] { downloadStateType.ToString() });
            if (downloadStateType == DownloadStateType.InProgress || downloadStateType == DownloadStateType.InComplete)
            {
                if (File.Exists(path + ".video"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 添加预设位
        /// </summary>
        private void CreatePresetPointMenuItem()
        {
            try
            {
                // Clear also removes tmiRevert. It is inserted again at index 0 after the loop, so
                // Revert always ends up as the first entry above the presets.
                this.tmiPresetPoint.DropDownItems.Clear();
                foreach (PresetInfor infor in this._presetList)
                {
                    ToolStripMenuItem item;
                    item = new ToolStripMenuItem();
                    item.Text = infor.PresetName;
                    // The Tag keeps the whole PresetInfor, so the shared tmiPreset_Click handler
                    // can tell which preset was picked.
                    item.Tag = infor;
                    item.Click += new EventHandler(this.tmiPreset_Click);
                    this.tmiPresetPoint.DropDownItems.Add(item);
                }
                // With an empty preset list the submenu holds only a disabled Revert, and the IR
                // trigger is disabled too. One or more presets enable both.
                this.tmiRevert.Enabled = this._presetList.Count != 0;
                this.tmiTrigger.Enabled = this._presetList.Count != 0;
                this.tmiPresetPoint.DropDownItems.Insert(0, this.tmiRevert);
            }
            catch (Exception exception)
            {
                // Any failure while rebuilding is logged and leaves the submenu in whatever
                // partial state it reached.
                Outputer.WriteLog("[Jane.Roe@ViewControl]", exception);
            }
        }

        /// <summary>
        /// 设置当前连接状态
        /// </summary>
        /// <param name="connectState">当前连接状态</param>
        private void SetOSDMessage(ConnectStateType connectState)
        {
            // In live mode, the state actually stored in CurrentConnectState depends on checks
            // made in a fixed order. The passed connectState is used only when the camera is
            // assigned and its server has a login IP; in every other case it is replaced by a
            // fixed state.
            try
            {

                //播放类型为录像信息不显示OSD
                if (this._playType == PlayType.Live)
                {
                    
                    // The control's Tag holds the assigned camera. A null Tag means no camera is
                    // assigned, so the else branch below sets CameraNotAssign.
                    object tag = base.Tag;
                    if (tag != null)
                    {
                        CameraInfor cameraInfor = tag as CameraInfor;
                        string serverID = cameraInfor.Owner.ServerId;
                        int cameraID = cameraInfor.CameraId;
                        string LoginServerID = Environments.GetLoginServerIp(serverID);
                        // A camera id of -1 is checked first, so an unassigned camera reports
                        // CameraNotAssign even when its server is also disconnected.
                        if (cameraID == -1)
                        {
                            CurrentConnectState = ConnectStateType.CameraNotAssign;
                            return;
                        }
                        else if (LoginServerID == string.Empty)
                        {
                            CurrentConnectState = ConnectStateType.ServerDisconnect;
                            return;
                        }
                        else
                        {
                            // The name is read from the camera registered in Environments, not
                            // from the Tag's own object. A null name becomes an empty string.
                            CameraInfor infor2 = Environments.GetCamera(serverID, cameraID);
                            string cameraName = infor2.CameraName ?? "";
                            // If SetCameraName throws, the exception is logged and
                            // CurrentConnectState keeps its previous value, because the assignment
                            // comes after it.
                            try
                            {
                                this.SetCameraName(cameraName);
                                CurrentConnectState = connectState;
                            }
                            catch (Exception exception)
                            {
                                Outputer.WriteLog("[Jane.Roe@ViewControl]", exception);
                            }
                        }
                    }
                    else
                    {
                        CurrentConnectState = ConnectStateType.CameraNotAssign;
                    }
                }
                else
                {
                    // Playback windows show no connection text, so the on-screen message is hidden
                    // whatever connectState was passed.
                    this.HideOSDMessage();
                }
            }
            catch (Exception exception2)
            {
                Outputer.WriteLine("[Jane.Roe@ViewControl]", exception2);
            }
        }


        /// <summary>
        /// 检查权限
        /// </summary>
        private void LoadPermission()
        {
            // Each permission switches one item on or off, and an item is switched off again when
            // its permission is missing. All the items touched here come from the live branch of
            // GenerateMenuItem. An exception stops the remaining checks and is logged.
            try
            {
                if (Environments.LoginAccount.IsHasPermission(new PermissionType[] { PermissionType.Self_Defence }))
                {
                    this.tmiManulRecording.Enabled = true;
                }
                else
                {
                    this.tmiManulRecording.Enabled = false;
                }

                if (Environments.LoginAccount.IsHasPermission(new PermissionType[] { PermissionType.Enhance }))
                {
                    this.tmiImageSettings.Enabled = true;
                }
                else
                {
                    this.tmiImageSettings.Enabled = false;
                }

                if (Environments.LoginAccount.IsHasPermission(new PermissionType[] { PermissionType.AddImagePlugin }))
                {
                    // Index 0 is the image plug-in item and index 1 is the HTML item, following
                    // the order in which GenerateMenuItem adds them.
                    this.tmiPlugIn.DropDownItems[0].Enabled = true;
                }
                else
                {
                    this.tmiPlugIn.DropDownItems[0].Enabled = false;
                }
                if (Environments.LoginAccount.IsHasPermission(new PermissionType[] { PermissionType.AddHtmlPlugin }))
                {
                    this.tmiPlugIn.DropDownItems[1].Enabled = true;
                }
                else
                {
                    this.tmiPlugIn.DropDownItems[1].Enabled = false;
                }
            }
            catch (Exception exception)
            {
                Outputer.WriteLog("[Jane.Roe@ViewControl]", exception);
            }
        }

        /// <summary>
        /// Lets subscribers act, through the passed args object, before the playback Clear menu is
        /// shown.
        /// </summary>
        private void OnBeforeShowPlaybackClearMenu(BeforeShowPlaybackClearMenuEvenArgs args)
        {
            if (this.BeforeShowPlaybackClearMenu != null)
                this.BeforeShowPlaybackClearMenu(this, args);
        }

        /// <summary>
        /// One floating PTZ panel can serve several view controls. When it moves to this control it
        /// is first rebound and hidden, and in every case it is then placed for the given area.
        /// </summary>
        public void SetFloatPTZ(FloatPTZ floatPTZ, int area)
        {
            if (floatPTZ.Vct != this)
            {
                floatPTZ.Vct = this;
                floatPTZ.SetVisible(false);
            }
            floatPTZ.Relocation(area);
        }

        /// <summary>
        /// This takes effect only when the control sits directly inside a FishEyeControl; for any
        /// other parent it does nothing.
        /// </summary>
        public void DisableFisyeye()
        {
            if (base.Parent is FishEyeControl)
            {
                FishEyeControl parent = base.Parent as FishEyeControl;
                parent.DisableFisyeye();
            }
        }

        /// <summary>
        /// Same parent check as DisableFisyeye: fisheye playback is passed to a FishEyeControl
        /// parent and is otherwise skipped.
        /// </summary>
        private void PlayFisyeye()
        {
            if (base.Parent is FishEyeControl)
            {
                FishEyeControl parent = base.Parent as FishEyeControl;
                parent.PlayFisyeye();
            }
        }

        /// <summary>
        /// The sender argument is ignored. Subscribers always receive this control and a new, empty
        /// EventArgs.
        /// </summary>
        protected void OnChangeVideoState(object sender)
        {
            if (this.ChangeVideoState != null)
            {
                this.ChangeVideoState(this, new EventArgs());
            }
        }

        /// <summary>
        /// This overload raises LoadEmptyFile with an OrderType. The int overload below raises a
        /// separate event, LoadEmptyFileindex, with a file index.
        /// </summary>
        protected void OnLoadEmptyFile(OrderType order)
        {
            if (this.LoadEmptyFile != null)
            {
                this.LoadEmptyFile(this, order);
            }
        }

        protected void OnLoadEmptyFile(int fileIndex)
        {
            if (this.LoadEmptyFileindex != null)
            {
                this.LoadEmptyFileindex(this, fileIndex);
            }
        }

        /// <summary>
        /// Public, so code outside the control can raise its GotFocus event with this control as
        /// sender.
        /// </summary>
        public void OnGotFocus(EventArgs e)
        {
            if (this.GotFocus != null)
            {
                this.GotFocus(this, e);
            }
        }

        /// <summary>
        /// Passes the chosen preset's PresetInfor on to subscribers.
        /// </summary>
        protected void OnClickPresetPoint(PresetInfor e)
        {
            if (this.ClickPresetPoint != null)
            {
                this.ClickPresetPoint(this, e);
            }
        }

        protected void OnClickPluginImage(EventArgs e)
        {
            if (this.ClickPluginImage != null)
            {
                this.ClickPluginImage(this, e);
            }
        }

        protected void OnClickPluginHtml(EventArgs e)
        {
            if (this.ClickPluginHtml != null)
            {
                this.ClickPluginHtml(this, e);
            }
        }

        /// <summary>
        /// The sender parameter is not used; the live Clear event always reports this control.
        /// </summary>
        protected void OnClickClear(object sender, EventArgs e)
        {
            if (this.ClickClear != null)
            {
                this.ClickClear(this, e);
            }
        }

        /// <summary>
        /// Raises the playback Clear event, separate from ClickClear, again with this control as
        /// sender.
        /// </summary>
        protected void OnPlaybackClickClear(object sender, EventArgs e)
        {
            if (this.ClickPlaybackClear != null)
            {
                this.ClickPlaybackClear(this, e);
            }
        }

        protected void OnClickImageSettings(EventArgs e)
        {
            if (this.ClickImageSettings != null)
            {
                this.ClickImageSettings(this, e);
            }
        }

        /// <summary>
        /// The int carries the count from the chosen menu item's Tag, such as 20 or 5. Its unit is
        /// not passed here.
        /// </summary>
        protected void OnClickInstantPlayBack(int e)
        {
            if (this.ClickInstantPlayBack != null)
            {
                this.ClickInstantPlayBack(this, e);
            }
        }

        /// <summary>
        /// Passes the chosen manual recording duration, in minutes, taken from the menu item's Tag,
        /// such as 5, 10 or 30.
        /// </summary>
        protected void OnClickManualRecording(int e)
        {
            if (this.ClickManualRecording != null)
            {
                this.ClickManualRecording(this, e);
            }
        }

        protected void OnClickRevertPresetPoint(EventArgs e)
        {
            if (this.ClickRevertPresetPoint != null)
            {
                this.ClickRevertPresetPoint(this, e);
            }
        }

        /// <summary>
        /// The bool is passed on unchanged as the new patrol state.
        /// </summary>
        protected void OnPatrolStatusChanged(bool e)
        {
            if (this.PatrolStatusChanged != null)
            {
                this.PatrolStatusChanged(this, e);
            }
        }

        protected void OnSendToBig(EventArgs e)
        {
        }
    }
}
