/*
 * Shows an alarm popup dialog with a server and camera tree on the left, a media player for
 * recorded video, a strip of up to six alarm thumbnails and an information panel with rule
 * details. On load the form asks each logged-in server for its rule list, one server at a time,
 * through a dispatcher method reached by reflection. Each reply comes back into LoadData, which
 * stores it and sends the next request; after the last server answers, ProcessDate builds the
 * tree. Alarm records are read from Environments.CameraAlarmList, keyed by server id joined to
 * camera id. Cameras with stored or newly pushed alarms, other than the one on display, get a
 * worker thread that blinks the node's back colour; these threads are tracked in _threadList under
 * the same key. Clicking a camera node rebuilds the thumbnails and player for that camera. Cancel,
 * OK and closing the form all abort the blink threads and dispose the thumbnails and the player.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CommonLibrary.Structs;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using System.Linq;
using Veltario.NVR.I18N;

namespace Veltario.NVR.Common.Forms
{
    /// <summary>
    /// Alarm popup module. It is loaded through ModuleBase.LoadData for pushed data and through
    /// ILoadLanguage.LoadLanguage for captions.
    /// </summary>
    public class PopupForm1 : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// Tree image index for a disabled camera. CreateCameraNode assigns it directly, with no
        /// offset added.
        /// </summary>
        private const int CAMERA_DISABLE_ICON_OFFSET = 3;
        /// <summary>
        /// Base tree image index for an enabled camera. CreateCameraNode adds the camera's IconId
        /// to it and falls back to this value when the sum runs past the image list.
        /// </summary>
        private const int CAMERA_ICON_OFFSET = 4;
        private const int SERVER_LOGIN_SUCCESS = 0;
        private const int SERVER_LOGIN_FAILURE = 1;
        /// <summary>
        /// Position in Environments.LoginServers of the server whose rule request is pending. It
        /// starts at -1 so that the first increment in PopupForm1_Load picks server 0.
        /// </summary>
        private int _serverIndex = -1;
        /// <summary>
        /// The thumbnail currently marked as focused. oc_OutlineFocused unmarks the previous one
        /// before replacing it, and clearAlaramList disposes it.
        /// </summary>
        private OutlineControl _oc = null;
        private List<PopupInfor> listPopupInfor = new List<PopupInfor>();
        /// <summary>
        /// Camera whose alarms are on display. Only its CameraId is set and read in this form,
        /// always paired with occurServerId.
        /// </summary>
        private CameraInfor occurCameraInfor = new CameraInfor();
        /// <summary>
        /// Server id of the camera on display. It is joined to the camera id to build keys into
        /// _alarmList and _threadList.
        /// </summary>
        private string occurServerId = "";
        private MediaPlayer mediaPlayer = null;
        /// <summary>
        /// TypeLanguage(int,int) sets this as a side effect, and showCameraEventList passes it to
        /// each new OutlineControl. Each thumbnail therefore carries the search type of the event
        /// whose label was computed just before it.
        /// </summary>
        private VISearchType method = VISearchType.GeneralMotion;
        /// <summary>
        /// Blink threads keyed by server id joined to camera id. Before a new thread is stored
        /// under a key, the old one is aborted and removed, so at most one thread is tracked per
        /// camera.
        /// </summary>
        private Dictionary<string, Thread> _threadList = new Dictionary<string, Thread>();
        /// <summary>
        /// Alarm records per camera. The key is the server id string with the camera id appended;
        /// for example server "S1" and camera 12 give the key "S112".
        /// </summary>
        private Dictionary<string, List<PopupInfor>> _alarmList = new Dictionary<string, List<PopupInfor>>();
        /// <summary>
        /// While this is false, addAlarmList ignores new thumbnails. The node click handler clears
        /// it only while it removes the old strip, but clearAlaramList leaves it false for good.
        /// </summary>
        private bool isAddAlarmList = true;
        /// <summary>
        /// Holds the same ServerInfor objects as Environments.LoginServers, in the same order,
        /// captured in the constructor. delServerById removes entries from this list only.
        /// </summary>
        private List<ServerInfor> _serverInfors = new List<ServerInfor>();
        /// <summary>
        /// Rule lists returned by the servers, keyed by server id. LoadData adds one entry per
        /// reply.
        /// </summary>
        private Dictionary<string, List<RuleInfor>> _ruleList = new Dictionary<string, List<RuleInfor>>();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Number of servers captured into _serverInfors when the form was constructed.
        /// </summary>
        private int _serverNumber = 0;
        private bool firstRule = false;
        private string sendServerId = string.Empty;
        /// <summary>
        /// The alarm the form was opened for: server, camera and rule id of the first popupList
        /// entry. InitAlarmList may overwrite the rule id.
        /// </summary>
        private PopupInfor po = new PopupInfor();

        private System.Windows.Forms.Panel pnlPopup;
        private System.Windows.Forms.GroupBox infromation;
        private System.Windows.Forms.GroupBox alarmList;
        private CustomLabel cameraName;
        private CustomLabel lblDateTime;
        private CustomLabel lblEventType;
        private CustomButton btnCancel;
        private CustomLabel _envetTime;
        private CustomLabel _eventType;
        private CustomLabel _cameraName;
        private System.Windows.Forms.TreeView trvPannel;
        private System.Windows.Forms.ImageList imlCameraPopup;
        private System.Windows.Forms.ImageList imlServer;
        private CustomLabel lblNVRServer;
        private CustomLabel _NvrServer;
        private CustomLabel lblClipEndTime;
        private CustomLabel lblClipStartTime;
        private CustomLabel _clipEndTime;
        private CustomLabel _clipStartTime;
        private CustomButton btnOk;
        private CustomLabel lblDetail;
        private System.Windows.Forms.DataGridView dgvDetail;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;

        /// <summary>
        /// 构造
        /// </summary>
        public PopupForm1(List<PopupInfor> popupList)
        {
            // The controls must exist before fonts and translated captions are applied to them.
            InitializeComponent();
            FontUtil.InitFont(this);
            // Registers this form under the id that LoadData handles in its first case.
            // btnCancel_Click removes that registration again.
            Environments.AddSendModule(12060, this);
            LoadLanguage();
            // With a null or empty list, po keeps its default values, so InitAlarmList looks up an
            // empty server id and the default camera id.
            if (popupList != null && popupList.Count != 0)
            {
                this.po.ServerId = popupList[0].ServerId;
                this.po.CameraId = popupList[0].CameraId;
                this.po.RId = popupList[0].RId;
            }
            // Chooses the camera to display and its rule id. This must happen before ProcessDate
            // builds the tree and selects that camera.
            InitAlarmList(po);         
            // The image list must be filled before CreateCameraNode runs, because it checks icon
            // indexes against the image count.
            GenerateImageList();
            // The player is docked to fill pnlPopup. PopupForm1_Load later fixes its size to the
            // panel's size.
            mediaPlayer = new MediaPlayer(0);
            mediaPlayer.AsControl();
            mediaPlayer.Dock = DockStyle.Fill;
            pnlPopup.Controls.Add(mediaPlayer);        
            ServerInfor si;
            // The new ServerInfor made on the next line is replaced at once by s, so the list ends
            // up holding the login server objects themselves.
            foreach (ServerInfor s in Environments.LoginServers)
            {
                si = new ServerInfor();
                si = s;
                _serverInfors.Add(si);
            }
            _serverNumber = _serverInfors.Count;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the two image lists created in InitializeComponent, so disposing it
            // releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: tree on the left, video panel at the top middle, information box on
        /// the right, alarm strip below, OK and Cancel at the bottom right. The Load, FormClosing
        /// and button click handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlPopup = new System.Windows.Forms.Panel();
            this.infromation = new System.Windows.Forms.GroupBox();
            this.dgvDetail = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblDetail = new CustomLabel();
            this._NvrServer = new CustomLabel();
            this.lblNVRServer = new CustomLabel();
            this._envetTime = new CustomLabel();
            this._eventType = new CustomLabel();
            this._cameraName = new CustomLabel();
            this.lblDateTime = new CustomLabel();
            this.lblEventType = new CustomLabel();
            this.cameraName = new CustomLabel();
            this._clipEndTime = new CustomLabel();
            this._clipStartTime = new CustomLabel();
            this.lblClipStartTime = new CustomLabel();
            this.lblClipEndTime = new CustomLabel();
            this.alarmList = new System.Windows.Forms.GroupBox();
            this.btnCancel = new CustomButton();
            this.trvPannel = new System.Windows.Forms.TreeView();
            this.imlCameraPopup = new System.Windows.Forms.ImageList(this.components);
            this.imlServer = new System.Windows.Forms.ImageList(this.components);
            this.btnOk = new CustomButton();
            this.infromation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPopup
            // 
            this.pnlPopup.Location = new System.Drawing.Point(213, 8);
            this.pnlPopup.Name = "pnlPopup";
            this.pnlPopup.Size = new System.Drawing.Size(642, 354);
            this.pnlPopup.TabIndex = 1;
            this.pnlPopup.TabStop = true;
            // 
            // infromation
            // 
            this.infromation.Controls.Add(this.dgvDetail);
            this.infromation.Controls.Add(this.lblDetail);
            this.infromation.Controls.Add(this._NvrServer);
            this.infromation.Controls.Add(this.lblNVRServer);
            this.infromation.Controls.Add(this._envetTime);
            this.infromation.Controls.Add(this._eventType);
            this.infromation.Controls.Add(this._cameraName);
            this.infromation.Controls.Add(this.lblDateTime);
            this.infromation.Controls.Add(this.lblEventType);
            this.infromation.Controls.Add(this.cameraName);
            this.infromation.Controls.Add(this._clipEndTime);
            this.infromation.Controls.Add(this._clipStartTime);
            this.infromation.Controls.Add(this.lblClipStartTime);
            this.infromation.Controls.Add(this.lblClipEndTime);
            this.infromation.Location = new System.Drawing.Point(861, 8);
            this.infromation.Name = "infromation";
            this.infromation.Size = new System.Drawing.Size(348, 354);
            this.infromation.TabIndex = 2;
            this.infromation.TabStop = false;
            this.infromation.Text = "infromation";
            // 
            // dgvDetail
            // 
            this.dgvDetail.AllowUserToAddRows = false;
            this.dgvDetail.AllowUserToDeleteRows = false;
            this.dgvDetail.AllowUserToResizeRows = false;
            this.dgvDetail.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvDetail.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvDetail.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.Color.Silver;
            headerCellStyle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Window;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.Window;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDetail.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgvDetail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dgvDetail.EnableHeadersVisualStyles = false;
            this.dgvDetail.Location = new System.Drawing.Point(28, 190);
            this.dgvDetail.Name = "dgvDetail";
            this.dgvDetail.ReadOnly = true;
            this.dgvDetail.RowHeadersVisible = false;
            this.dgvDetail.RowTemplate.Height = 23;
            this.dgvDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvDetail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDetail.Size = new System.Drawing.Size(296, 156);
            this.dgvDetail.TabIndex = 14;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.HeaderText = "Rule Name";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.HeaderText = "Action";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // lblDetail
            // 
            this.lblDetail.AutoEllipsis = true;
            this.lblDetail.Location = new System.Drawing.Point(25, 165);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(131, 15);
            this.lblDetail.TabIndex = 13;
            this.lblDetail.Text = "Detail :";
            // 
            // _NvrServer
            // 
            this._NvrServer.AutoEllipsis = true;
            this._NvrServer.Location = new System.Drawing.Point(162, 60);
            this._NvrServer.Name = "_NvrServer";
            this._NvrServer.Size = new System.Drawing.Size(162, 35);
            this._NvrServer.TabIndex = 10;
            this._NvrServer.Text = "[NVR Server]";
            // 
            // lblNVRServer
            // 
            this.lblNVRServer.AutoEllipsis = true;
            this.lblNVRServer.Location = new System.Drawing.Point(24, 60);
            this.lblNVRServer.Name = "lblNVRServer";
            this.lblNVRServer.Size = new System.Drawing.Size(132, 15);
            this.lblNVRServer.TabIndex = 7;
            this.lblNVRServer.Text = "NVR Server :";
            // 
            // _envetTime
            // 
            this._envetTime.AutoEllipsis = true;
            this._envetTime.Location = new System.Drawing.Point(162, 130);
            this._envetTime.Name = "_envetTime";
            this._envetTime.Size = new System.Drawing.Size(162, 36);
            this._envetTime.TabIndex = 6;
            this._envetTime.Text = "[Event Time]";
            // 
            // _eventType
            // 
            this._eventType.AutoEllipsis = true;
            this._eventType.Location = new System.Drawing.Point(162, 95);
            this._eventType.Name = "_eventType";
            this._eventType.Size = new System.Drawing.Size(178, 35);
            this._eventType.TabIndex = 5;
            this._eventType.Text = "[Event]";
            // 
            // _cameraName
            // 
            this._cameraName.AutoEllipsis = true;
            this._cameraName.Location = new System.Drawing.Point(162, 25);
            this._cameraName.Name = "_cameraName";
            this._cameraName.Size = new System.Drawing.Size(178, 35);
            this._cameraName.TabIndex = 4;
            this._cameraName.Text = "[Camera Name]";
            // 
            // lblDateTime
            // 
            this.lblDateTime.AutoEllipsis = true;
            this.lblDateTime.Location = new System.Drawing.Point(24, 130);
            this.lblDateTime.Name = "lblDateTime";
            this.lblDateTime.Size = new System.Drawing.Size(132, 15);
            this.lblDateTime.TabIndex = 2;
            this.lblDateTime.Text = "Event Time :";
            // 
            // lblEventType
            // 
            this.lblEventType.AutoEllipsis = true;
            this.lblEventType.Location = new System.Drawing.Point(24, 95);
            this.lblEventType.Name = "lblEventType";
            this.lblEventType.Size = new System.Drawing.Size(132, 15);
            this.lblEventType.TabIndex = 1;
            this.lblEventType.Text = "Event Type :";
            // 
            // cameraName
            // 
            this.cameraName.AutoEllipsis = true;
            this.cameraName.Location = new System.Drawing.Point(24, 25);
            this.cameraName.Name = "cameraName";
            this.cameraName.Size = new System.Drawing.Size(132, 15);
            this.cameraName.TabIndex = 0;
            this.cameraName.Text = "Camera Name :";
            // 
            // _clipEndTime
            // 
            this._clipEndTime.AutoEllipsis = true;
            this._clipEndTime.Location = new System.Drawing.Point(162, 240);
            this._clipEndTime.Name = "_clipEndTime";
            this._clipEndTime.Size = new System.Drawing.Size(91, 15);
            this._clipEndTime.TabIndex = 12;
            this._clipEndTime.Text = "[Clip End Time]";
            this._clipEndTime.Visible = false;
            // 
            // _clipStartTime
            // 
            this._clipStartTime.AutoEllipsis = true;
            this._clipStartTime.Location = new System.Drawing.Point(162, 200);
            this._clipStartTime.Name = "_clipStartTime";
            this._clipStartTime.Size = new System.Drawing.Size(94, 15);
            this._clipStartTime.TabIndex = 11;
            this._clipStartTime.Text = "[Clip Start Time]";
            this._clipStartTime.Visible = false;
            // 
            // lblClipStartTime
            // 
            this.lblClipStartTime.AutoEllipsis = true;
            this.lblClipStartTime.Location = new System.Drawing.Point(24, 200);
            this.lblClipStartTime.Name = "lblClipStartTime";
            this.lblClipStartTime.Size = new System.Drawing.Size(94, 15);
            this.lblClipStartTime.TabIndex = 8;
            this.lblClipStartTime.Text = "Clip Start Time :";
            this.lblClipStartTime.Visible = false;
            // 
            // lblClipEndTime
            // 
            this.lblClipEndTime.AutoEllipsis = true;
            this.lblClipEndTime.Location = new System.Drawing.Point(24, 240);
            this.lblClipEndTime.Name = "lblClipEndTime";
            this.lblClipEndTime.Size = new System.Drawing.Size(91, 15);
            this.lblClipEndTime.TabIndex = 9;
            this.lblClipEndTime.Text = "Clip End Time :";
            this.lblClipEndTime.Visible = false;
            // 
            // alarmList
            // 
            this.alarmList.Location = new System.Drawing.Point(213, 362);
            this.alarmList.Name = "alarmList";
            this.alarmList.Size = new System.Drawing.Size(996, 195);
            this.alarmList.TabIndex = 3;
            this.alarmList.TabStop = false;
            this.alarmList.Text = "Alarm List";
            // 
            // btnCancel
            // 
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.Location = new System.Drawing.Point(1119, 560);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "[cancel]";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // trvPannel
            // 
            this.trvPannel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.trvPannel.HideSelection = false;
            this.trvPannel.Location = new System.Drawing.Point(3, 8);
            this.trvPannel.Name = "trvPannel";
            this.trvPannel.Size = new System.Drawing.Size(206, 549);
            this.trvPannel.TabIndex = 8;
            // 
            // imlCameraPopup
            // 
            this.imlCameraPopup.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imlCameraPopup.ImageSize = new System.Drawing.Size(16, 16);
            this.imlCameraPopup.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imlServer
            // 
            this.imlServer.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imlServer.ImageSize = new System.Drawing.Size(16, 16);
            this.imlServer.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnOk
            // 
            this.btnOk.AutoEllipsis = true;
            this.btnOk.Location = new System.Drawing.Point(1007, 560);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 25);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "[ok]";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click_1);
            // 
            // PopupForm1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1214, 587);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.alarmList);
            this.Controls.Add(this.trvPannel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.infromation);
            this.Controls.Add(this.pnlPopup);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PopupForm1";
            this.Text = "PopupForm1";
            this.Load += new System.EventHandler(this.PopupForm1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PopupForm1_FormClosing);
            this.infromation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetail)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Receives data pushed to this module. The id 12060 forwards the data to showPicToPopup.
        /// The id 40 carries one server's rule list in reply to the request for the server at
        /// _serverIndex. All other ids are ignored.
        /// </summary>
        public override void LoadData(int did, object data)
        { 
            switch (did)
            {
                case 12060:
                    showPicToPopup(data);
                    break;

                case 40://收到回来的Rule信息
                    // Stores the reply under the server that was asked last. Dictionary.Add throws
                    // if the same server id is stored twice.
                    _ruleList.Add(Environments.LoginServers[_serverIndex].ServerId, data as List<RuleInfor>);
                    // With three servers, the replies for index 0 and 1 trigger requests to
                    // servers 1 and 2. The reply for index 2 fails this test and goes on to build
                    // the tree.
                    if (_serverIndex < Environments.LoginServers.Count - 1)//还有下一台服务器的信息，继续发送
                    {
                        _serverIndex = _serverIndex + 1;
                        // Calls the dispatcher's SendRequest by reflection, passing this form, id
                        // 40, the next server id, false and an argument array holding -1. The
                        // reply comes back into this method.
                        ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest", new Type[] { typeof(Veltario.NVR.OptimusPrime.Base.BizFormBase), typeof(int), typeof(String), typeof(bool), typeof(object[]) }, this, 40, Environments.LoginServers[_serverIndex].ServerId, false, new object[] { -1 });
                        Outputer.WriteLine("RULE SERVER:", "Send again!");
                    }
                    else
                    {
                        // All servers have answered. The rule-fetch module is unregistered and the
                        // loading indicator is ended with Success before the tree is built.
                        Environments.RemoveSendModuleForGetRule();
                        Outputer.WriteLine("RULE SERVER:", "create process");
                        Environments.StopLoadForGetRule(ProcessResultType.Success, 0);
                        Outputer.WriteLine("RULE SERVER:", "create process 1");

                        try
                        {
                            // The tree is built exactly once, after the last reply. Any exception
                            // is logged and the form stays open.
                            ProcessDate();
                        }
                        catch (Exception e)
                        {
                            Outputer.WriteLog("Exception:", e.ToString());
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 界面加载
        /// </summary>
        private void PopupForm1_Load(object sender, EventArgs e)
        {
            // Min, max and current size are all pinned to the panel, so the player can neither
            // grow nor shrink.
            mediaPlayer.MaximumSize = new System.Drawing.Size(pnlPopup.Width, pnlPopup.Height);
            mediaPlayer.MinimumSize = new System.Drawing.Size(pnlPopup.Width, pnlPopup.Height);
            mediaPlayer.Size = new System.Drawing.Size(pnlPopup.Width, pnlPopup.Height);
            // Starts the rule request chain with server 0. With no logged-in servers the test is
            // -1 < -1, which is false, so nothing is requested and the tree is never built.
            if (_serverIndex < Environments.LoginServers.Count - 1)//还有下一台服务器的信息，继续发送
            {
                _serverIndex = _serverIndex + 1;
                ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest", new Type[] { typeof(Veltario.NVR.OptimusPrime.Base.BizFormBase), typeof(int), typeof(String), typeof(bool), typeof(object[]) }, this, 40, Environments.LoginServers[_serverIndex].ServerId, false, new object[] { -1 });
                // Only the next line depends on this test: the loading indicator with 10000 is
                // shown when more than one server has to answer. The logout subscription below
                // runs whenever the request chain starts.
                if(Environments.LoginServers.Count>1)
                 Environments.StartLoad(this, 10000);
                 // btnCancel_Click removes this subscription during teardown.
                 Environments.LogoutNVRServer += new EventHandlerOfServerInfor(Environments_LogoutNVRServer);
            }
        }
        /// <summary>
        /// Server已经注销
        /// </summary>
        void Environments_LogoutNVRServer(object sender, ServerInfor e)
        {
            // The alarm box is shown for every logout, before checking whether the server appears
            // in the tree.
            AlarmBox.Show(5401);
            // Finds the root node of the logged-out server. The thumbnails and player are reset
            // only when the selected node is that server or one of its cameras.
            foreach (TreeNode node in trvPannel.Nodes)
            {
                if (node.Tag != null)
                {
                    ServerInfor serverInfor = node.Tag as ServerInfor;
                    if (serverInfor.ServerId == e.ServerId)
                    {
                        // A selected node that has a parent is a camera, so its parent's server id
                        // is compared.
                        if (trvPannel.SelectedNode != null && trvPannel.SelectedNode.Parent != null)
                        {
                            if (trvPannel.SelectedNode.Parent.Tag is ServerInfor && (trvPannel.SelectedNode.Parent.Tag as ServerInfor ).ServerId == e.ServerId)
                            {
                                ResetControl();
                            }
                        }
                        else
                        {
                            // A selected node without a parent is a server root node, so its own
                            // tag is compared.
                            if (trvPannel.SelectedNode != null && trvPannel.SelectedNode.Tag is ServerInfor && (trvPannel.SelectedNode.Tag as ServerInfor).ServerId == e.ServerId) 
                            {
                                ResetControl();
                            
                            }
                        }
                        // Removes the camera nodes and moves the server icon one past the first
                        // server image. With 10 camera images, an online server uses index 10 and
                        // a logged-out one uses 11.
                        node.Nodes.Clear();
                        node.ImageIndex = 1 + SystemUtil.GeneratImageList(EnumImageType.EnumWhole).Count;
                        node.SelectedImageIndex = 1 + SystemUtil.GeneratImageList(EnumImageType.EnumWhole).Count;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the first entry with this id from _serverInfors only. The break is required,
        /// because the foreach would throw on its next step after the list has been changed.
        /// </summary>
        private void delServerById(string sId)
        {
            foreach (ServerInfor s in _serverInfors)
            {
                if (s.ServerId == sId)
                {
                    _serverInfors.Remove(s);
                    break;
                }
            }
        }
        /// <summary>
        /// 设置摄影头的详细信息
        /// </summary>
        private void setRuleDetail(List<RuleInfor> lrs, int rId)
        {
            // Fills the grid from the first rule whose RuleId equals rId, with one row per action
            // and the rule name repeated on each row. For example, a rule with Email and Recording
            // actions gives two rows. A null list or no matching rule leaves the grid empty.
            dgvDetail.Rows.Clear();
            if (lrs != null)
            {
                foreach (RuleInfor rsr in lrs)
                {
                    if (rsr.RuleId == rId)
                    {
                        foreach (RuleActionType r in rsr.ActionList)
                        {
                            dgvDetail.Rows.Add(rsr.RuleName, TypeLanguage(r));
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 处理服务器数据
        /// </summary>
        private void ProcessDate()
        {
            // Builds one root node per logged-in server, each with its camera children. It starts
            // blink threads for cameras that have stored alarms, skipping the camera on display.
            // It then selects the displayed camera, attaches the click handler and shows that
            // camera's alarms.
            try
            {
                string serverId;
                TreeNode serverNode;
                List<CameraInfor> lsci;
                int i;
                Thread tFont;
                Thread tFontClose;
                foreach (ServerInfor server in Environments.LoginServers)
                {
                    serverId = server.ServerId;
                    serverNode = new TreeNode(server.ServerName);
                    lsci = server.Cameras;

                    serverNode.Nodes.Clear();
                    // The first image after the full camera set is the first server image that
                    // GenerateImageList appends, so its index equals the camera image count.
                    serverNode.ImageIndex = SystemUtil.GeneratImageList(EnumImageType.EnumWhole).Count;
                    serverNode.SelectedImageIndex = SystemUtil.GeneratImageList(EnumImageType.EnumWhole).Count;
                    i = 0;
                    foreach (CameraInfor cameraInfor in lsci)
                    {
                        ThreadStart ts = null;
                        TreeNode trnCamera = CreateCameraNode(cameraInfor);
                        // The ToString() key form here and the int-appending form used with
                        // _threadList give the same string.
                        if (_alarmList.ContainsKey(serverId + cameraInfor.CameraId.ToString()))
                        {
                            if (serverId + cameraInfor.CameraId.ToString() != occurServerId + occurCameraInfor.CameraId.ToString())
                            {
                                // ts is always null at this point, so a new delegate is made each
                                // time. Because trnCamera is declared inside the loop body, each
                                // thread captures its own node.
                                if (ts == null) 
                               ts = delegate() { flashFont(trnCamera); };
                                tFont = new Thread(ts);

                                tFont.Start();

                                // Any earlier blink thread under this key is aborted and removed
                                // before the new one is stored, so the Add below cannot hit a
                                // duplicate key.
                                if (_threadList.ContainsKey(serverId + cameraInfor.CameraId))
                                {
                                    tFontClose = _threadList[serverId + cameraInfor.CameraId];
                                    try
                                    {
                                        if (tFontClose != null) tFontClose.Abort();
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    finally
                                    {
                                        tFontClose = null;
                                    }
                                    _threadList.Remove(serverId + cameraInfor.CameraId);
                                }

                                _threadList.Add(serverId + cameraInfor.CameraId, tFont);

                                // A non-empty ToolTipText marks the node as already blinking, and
                                // updateCameraIcon skips such nodes.
                                trnCamera.ToolTipText = cameraInfor.CameraName;
                            }
                        }
                        // Every camera node ends up with image 0, which replaces the icon chosen
                        // by CreateCameraNode.
                        trnCamera.ImageIndex = 0;
                        trnCamera.SelectedImageIndex = 0;
                        serverNode.Nodes.Add(trnCamera);
                        Outputer.WriteLog("[Kai.Lund],ImgCount:", Convert.ToString(trnCamera.Tag));
                    }
                    trvPannel.Nodes.Add(serverNode);
                    // Later code reads the root node tags back as ServerInfor.
                    serverNode.Tag = server;
                }

                // Expands every server. Within the server on display, it selects the camera whose
                // tag equals the displayed camera id; only the first matching server is searched.
                foreach (TreeNode rootNode in trvPannel.Nodes)
                {
                    rootNode.Expand();
                    if (rootNode.Tag != null && ((ServerInfor)rootNode.Tag).ServerId == occurServerId)
                    {
                        foreach (TreeNode node in rootNode.Nodes)
                        {
                            if (node.Tag != null && Convert.ToInt32(node.Tag) == occurCameraInfor.CameraId)
                            {
                                trvPannel.Select();
                                trvPannel.SelectedNode = node;
                                break;
                            }
                        }
                        break;
                    }
                }
                // The click handler is attached only after the tree is filled, so node clicks do
                // nothing while the rule replies are still pending.
                trvPannel.NodeMouseClick += new TreeNodeMouseClickEventHandler(trvPannel_NodeMouseClick);
                 try
                {
                    // Fills the thumbnail strip and the player for the camera chosen by
                    // InitAlarmList.
                    showCameraEventList(occurServerId, occurCameraInfor.CameraId);
                }
                catch(Exception e)
                {
                    Outputer.WriteLog("Eception:",  e.ToString());
                }
         
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("Exception:", ex.ToString());
            }
        }
    
        /// <summary>
        /// 初始化告警列表
        /// </summary>
        /// <param name="po"></param>
        private void InitAlarmList(PopupInfor po)
        {
           
            // flag stays true when po.ServerId matches no logged-in server. In that case po's
            // alarm entry is removed and the display falls back to the first record under
            // Keys.Last(). Otherwise po's camera is displayed. RId is taken from the last matching
            // record in po's entry, or set to -1 when there is no entry.
            try
            {
                _alarmList = Environments.CameraAlarmList;
                bool flag = true;
                foreach (ServerInfor s in Environments.LoginServers)
                {
                    if (po.ServerId == s.ServerId)
                    {
                       flag=false;
                       break;
                    }
                }
                if (flag)
                {
                    // Uses the same key form as elsewhere: the server id with the camera id
                    // appended.
                    if (_alarmList.ContainsKey(po.ServerId+ po.CameraId))
                    {
                        _alarmList.Remove(po.ServerId+ po.CameraId);
                    }
                }
                List<PopupInfor> l = _alarmList.ContainsKey(po.ServerId+ po.CameraId) ? _alarmList[po.ServerId + po.CameraId] : null;
                if (l != null && l.Count != 0)
                {
                    // Every record is checked, so the RId of the last matching record wins.
                    foreach (PopupInfor pop in l)
                    {
                        if (pop.ServerId == po.ServerId && pop.CameraId == po.CameraId)
                        {
                            po.RId = pop.RId;
                        }
                    }
                }
                else
                {
                    // An absent or empty entry gives po.RId = -1.
                    po.RId = -1;
                }
                if (flag)
                {
                    // If the dictionary or that entry is empty, this throws. The catch logs it,
                    // and the displayed camera keeps its default id and empty server id.
                    occurCameraInfor.CameraId = _alarmList[_alarmList.Keys.Last()][0].CameraId;
                    occurServerId = _alarmList[_alarmList.Keys.Last()][0].ServerId;
                }
                else
                {
                    occurCameraInfor.CameraId = po.CameraId;
                    occurServerId = po.ServerId;
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[kai.lund]@InitAlarmList:exception",e);
            }
        }
        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="cameraInfor"></param>
        /// <returns></returns>
        private TreeNode CreateCameraNode(CameraInfor cameraInfor)
        {
            // Picks the icon for an enabled camera from its IconId. For example, offset 4 + IconId
            // 3 = 7; if the list holds only 6 images, 7 ≥ 6 and the index falls back to 4.
            TreeNode cameraNode = new TreeNode(cameraInfor.CameraName);
            if (cameraInfor.Enabled)
            {
                int iconIndex = CAMERA_ICON_OFFSET + cameraInfor.IconId;
                if (iconIndex >= imlCameraPopup.Images.Count)
                {
                    iconIndex = CAMERA_ICON_OFFSET;
                }
                cameraNode.ImageIndex = iconIndex;
                cameraNode.SelectedImageIndex = iconIndex;
            }
            else
            {
                cameraNode.ImageIndex = CAMERA_DISABLE_ICON_OFFSET;
                cameraNode.SelectedImageIndex = CAMERA_DISABLE_ICON_OFFSET;
            }

            // The tag holds the camera id as an int. Other methods read it back with
            // Convert.ToInt32 and compare it with camera ids.
            cameraNode.Tag = cameraInfor.CameraId;

            return cameraNode;
        }

        /// <summary>
        /// 生成图片列表
        /// </summary>
        private void GenerateImageList()
        {
            // When called from another thread, the method re-enters itself on the UI thread
            // through Invoke.
            if (InvokeRequired)
            {
                DelegateNone handler = new DelegateNone(GenerateImageList);
                Invoke(handler);
            }
            else
            {
                // The combined list holds the full camera set at indexes 0..N-1, then the server
                // images, then the camera service images at the end. With N = 10 and 2 server
                // images, the server images sit at 10–11 and the service images start at 12.
                imlCameraPopup.Images.Clear();
                imlServer.Images.Clear();
                imlServer.Images.AddRange(SystemUtil.GeneratImageList(EnumImageType.EnumServerOff).Values.ToArray());
                imlCameraPopup.Images.AddRange(SystemUtil.GeneratImageList(EnumImageType.EnumWhole).Values.ToArray());
                Outputer.WriteLog("[kai.lund] befor",imlCameraPopup.Images.Count);
                foreach (Image img in imlServer.Images)
                {
                    imlCameraPopup.Images.Add(img);
                }
                Outputer.WriteLog("[kai.lund] after",imlCameraPopup.Images.Count);
                imlCameraPopup.Images.AddRange(SystemUtil.GeneratImageList(EnumImageType.EnumCameraService).Values.ToArray());//放在最末尾
            }
            // This line is outside the else block, so after a marshalled call it runs again on the
            // calling thread.
            trvPannel.ImageList = imlCameraPopup;
        }
        /// <summary>
        /// 设置最近告警信息
        /// </summary>
        private void SetCameraInformation(PopupInfor pi)
        {
            // A non-null record fills the labels from that record, showing the server's name when
            // it is logged in and its raw id otherwise. Null shows the displayed camera and
            // server, and clears the event, time and clip labels and the rule grid.
            if ( pi != null)
            {
                this._cameraName.Text = Convert.ToString(pi.CameraName);
                this._eventType.Text = TypeLanguage(pi.EventType,pi.SubType);
                this._envetTime.Text = pi.OccurTime.ToString("yyyy-MM-dd HH:mm:ss");
                   
                if(Environments.GetLoginServer(pi.ServerId)==null)
                this._NvrServer.Text = pi.ServerId;
                else
                this._NvrServer.Text = Environments.GetLoginServer(pi.ServerId).ServerName;
            }
            else
            {

                this._cameraName.Text = Environments.GetCameraName(occurServerId, occurCameraInfor.CameraId);
               
                if(Environments.GetLoginServer(occurServerId)==null)
                this._NvrServer.Text = occurServerId;
                else
                    this._NvrServer.Text = Environments.GetLoginServer(occurServerId).ServerName;
                this._clipEndTime.Text = "";
                this._clipStartTime.Text = "";
                this._eventType.Text = "";
                this._envetTime.Text = "";
                dgvDetail.Rows.Clear();
            }
        }
        //设置摄影头状态（加载状态）
        private void updateCameraIcon(string serverId, int cameraId)
        {
            // Starts blinking the first camera node under the matching server whose tag equals
            // cameraId and whose tooltip is empty. A set tooltip means the node is already
            // blinking, so repeated alarms do not start extra threads. isold stops the search
            // after the first match.
            TreeNodeCollection trnServers;
            bool isold = false;
            if (trvPannel.Nodes.Count > 0)
            {//只需要刷新单台已经选中的服务器就OK
                trnServers = trvPannel.Nodes;
                
                foreach (TreeNode sNode in trnServers)
                {
                    if (sNode.Tag != null && ((ServerInfor)sNode.Tag).ServerId == serverId)
                    {
                       
                      
                        if (!isold)
                        {
                            foreach (TreeNode t in sNode.Nodes)
                            {
                                if ((t.ToolTipText == null || t.ToolTipText == "") && Convert.ToInt32(t.Tag) == cameraId)
                                {
                                    ThreadStart threadstraut = null;
                                    if (threadstraut == null) 
                                    
                                    threadstraut = delegate() { flashFont(t); };
                                    Thread threadFont = new Thread(threadstraut);
                                    // Builds the key from the server id and the int camera id, the
                                    // same form ProcessDate uses, so an existing thread for this
                                    // camera is found.
                                    if (_threadList.ContainsKey(((ServerInfor)sNode.Tag).ServerId + Convert.ToInt32(t.Tag)))
                                    {
                                        Thread threadFontClose = _threadList[((ServerInfor)sNode.Tag).ServerId + Convert.ToInt32(t.Tag)];
                                        try
                                        {
                                            if (threadFontClose != null) threadFontClose.Abort();
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                        finally
                                        {
                                            threadFontClose = null;
                                        }
                                        _threadList.Remove(((ServerInfor)sNode.Tag).ServerId + Convert.ToInt32(t.Tag));
                                    }
                                    // The new thread is started only after any old thread for this
                                    // key has been aborted and removed.
                                    threadFont.Start();
                                    _threadList.Add(((ServerInfor)sNode.Tag).ServerId + Convert.ToInt32(t.Tag),threadFont);
                                    // Setting the tooltip to the server id marks the node as
                                    // blinking. trvPannel_NodeMouseClick clears the mark again.
                                    t.ToolTipText = serverId;
                                    isold = true;
                                    break;
                                }  
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  设置摄影头name字体闪动效果（加载状态）
        /// </summary>
        private void flashFont(TreeNode treeNode)
        {
            // Runs on its own thread and toggles the node between orange and white every 400 ms, a
            // full cycle every 800 ms. The change is made through BeginInvoke so that it happens
            // on the UI thread. The loop ends when BeginInvoke throws InvalidOperationException,
            // such as when the tree has no window handle, or when the thread is aborted.
            while (true)
            {//通过线程一直在运行
                try
                {
                    trvPannel.BeginInvoke((MethodInvoker)delegate
                    {
                        if (treeNode.BackColor == System.Drawing.Color.Orange)
                            treeNode.BackColor = System.Drawing.Color.White;
                        else
                            treeNode.BackColor = System.Drawing.Color.Orange;//主状态颜色
                    });
                }
                catch (InvalidOperationException)
                {
                    break;
                }
                Thread.Sleep(400);
            }

        }

        /// <summary>
        /// Handles a pushed alarm record. Data that is not a PopupInfor, and records with an empty
        /// server id, are ignored. Alarms for the camera on display leave the tree as it is. Alarms
        /// for other cameras start blinking their node. The thumbnail strip is not updated here.
        /// </summary>
        private void showPicToPopup(object data)
        {
            try
            {
                if (data is PopupInfor)
                {
                    PopupInfor pInfor = data as PopupInfor;
                    string ip = Environments.GetServerIp(pInfor.ServerId);
                    string serverId = pInfor.ServerId;
                    Int32 cameraId = pInfor.CameraId;
                    if (serverId != string.Empty)
                    {
                        if (serverId == occurServerId && cameraId == occurCameraInfor.CameraId)
                        {//如果是选择当前的摄影头，不更改摄影头状态
                        }
                        else
                         {
                        try
                        {
                            updateCameraIcon(serverId, cameraId);
                        }
                        catch (Exception e)
                        {
                            Outputer.WriteLog("Exception:",  e.ToString());
                        }
                     }
                    }
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Kai.lund]@popupForm1 ShowPicToPopup Exception", e);
            }
        }
        /// <summary>
        /// 添加告警列表
        /// </summary>
        /// <param name="oc"></param>
        private void addAlarmList(OutlineControl oc)
        {
            // Shows a thumbnail only while adding is enabled and the strip holds fewer than six
            // controls. A seventh thumbnail is closed and disposed instead. When adding is
            // disabled, the control is neither shown nor disposed.
            if (isAddAlarmList)
            {
                if (alarmList.Controls.Count == 6)
                {
                    oc.Close();
                    oc.Dispose();
                    oc = null;
                    GC.Collect();
                }
                else
                {
                    oc.Show();
                    alarmList.Controls.Add(oc);
                }
            }
        }

        private List<PopupInfor> getCameraEventInforsByCameraId(string sId, int cId)
        {
            // An unknown key gives a new empty list. A known key gives the list object stored in
            // _alarmList.
            List<PopupInfor> list = new List<PopupInfor>();
            if (_alarmList.ContainsKey(sId + cId.ToString()))
            {
                list = _alarmList[sId + cId.ToString()];
            }
            return list;
        }

        private void showCameraEventList(string serverID, int cameraID)
        { 

            try
            {
                // Rebuilds the strip from the newest alarms, at most six. For example, with 9
                // records count becomes 6 and i runs from 3 to 8. The record at index 8 is
                // selected, played and has its rule details shown.
                List<PopupInfor> alarmList = getCameraEventInforsByCameraId(serverID, cameraID);
                mediaPlayer.StopAllButton();
                this.alarmList.Controls.Clear();
                Bitmap leftImage = null;
                Size thumbnailSize = new Size(160, 120);
                PopupInfor popupInfor = new PopupInfor();
                // count is read before the null test. This works because
                // getCameraEventInforsByCameraId never returns null.
                int count = alarmList.Count;
                if (alarmList != null && alarmList.Count != 0)
                {
                    mediaPlayer.ReStart();
                    if (count > 6)
                    {
                        count = 6;
                    }
                    for (int i = alarmList.Count - count; i < alarmList.Count; i++)
                    {
                        // The strip is cleared above, so this return is reached only if six
                        // controls are already present.
                        if (this.alarmList.Controls.Count == 6)
                        {
                            return;
                        }

                        popupInfor = alarmList[i];
                        DateTime dt=popupInfor.OccurTime;
                        // Fetches a 160×120 thumbnail covering the 10 seconds that start at the
                        // alarm time, passing both times as Unix seconds.
                        leftImage = StreamUtil.GetIFrmaeMaskOutline(Environments.GetServerIp(popupInfor.ServerId), popupInfor.CameraId, DateTimeUtil.ToUnixSeconds(popupInfor.OccurTime), DateTimeUtil.ToUnixSeconds(dt.AddSeconds(10)), thumbnailSize, false, popupInfor.ServerId);

                        // TypeLanguage also sets method, which the next line passes to the
                        // OutlineControl, so these two lines must stay in this order.
                        string eventType = TypeLanguage(popupInfor.EventType,popupInfor.SubType);
                        OutlineControl oc = new OutlineControl(popupInfor.ServerId, popupInfor.CameraId, leftImage, DateTimeUtil.ToUnixSeconds(popupInfor.OccurTime.Year, popupInfor.OccurTime.Month, popupInfor.OccurTime.Day, popupInfor.OccurTime.Hour, popupInfor.OccurTime.Minute, popupInfor.OccurTime.Second), DateTimeUtil.ToShortTime(getTimeStamp(popupInfor.OccurTime)), method, popupInfor.CameraName, popupInfor.RId);
                        oc.ContextMenuStrip = null;
                        oc.AsControl();
                        oc.Dock = DockStyle.Left;
                        oc.Width = 151;
                        oc.Visible = true;
                        oc.OutlineFocused += new EventHandler(oc_OutlineFocused);
                        oc.OutlineClick += new OutlineClickEventHandler(oc_OutlineClick);
                        oc.OutlineDoubleClick += new OutlineClickEventHandler(oc_OutlineDoubleClick);
                        addAlarmList(oc);
                        // Records are in list order, so the last index is taken as the most recent
                        // alarm.
                        if (i == alarmList.Count - 1)//默认选中最近的告警
                        {
                            SetCameraInformation(popupInfor);
                            oc.Focused = true;
                            this._eventType.Text = TypeLanguage(popupInfor.EventType,popupInfor.SubType);
                            this._envetTime.Text = popupInfor.OccurTime.ToString("yyyy-MM-dd HH:mm:ss");
                            // Starts backup playback at the alarm time, with 10 * 60 = 600 passed
                            // as the length argument.
                            mediaPlayer.InitializePlayFile(popupInfor.ServerId, popupInfor.CameraId, popupInfor.OccurTime, 10 * 60, PlayType.Backup);
                            mediaPlayer.PlayFile();
                            dgvDetail.Rows.Clear();
                            try
                            {
                                // The rule grid is filled for the newest alarm's rule id only when
                                // stored rules exist. A failure here is logged so that the rest of
                                // the view stays in place.
                                if (_ruleList.ContainsKey(occurServerId) && _ruleList[occurServerId] != null && _ruleList[occurServerId].Count != 0)
                                {
                                    setRuleDetail(_ruleList[serverID], popupInfor.RId);
                                }
                            }
                            catch (Exception e)
                            {
                                Outputer.WriteLog("Exception:", e.ToString());
                            }
                        }
                    }

                }
                else
                {
                    // With no alarms, the player is stopped and reset, and the labels are cleared
                    // through the null path of SetCameraInformation.
                    mediaPlayer.StopAllButton();
                    mediaPlayer.ReSet();
                    popupInfor = null;
                    SetCameraInformation(popupInfor);
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Ben.Ortz@PopupForm1]",e);
            }

        }
 
        /// <summary>
        /// 转换时间
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private STREAM_TIMESTAMP getTimeStamp(DateTime dt)
        {
            // Packs the date and time parts into the stream timestamp struct, with the year as
            // UInt16 and the other parts as bytes. Here it only feeds the short time label of a
            // thumbnail.
            return new STREAM_TIMESTAMP()
            {
                year = Convert.ToUInt16(dt.Year),
                month = Convert.ToByte(dt.Month),
                day = Convert.ToByte(dt.Day),
                hour = Convert.ToByte(dt.Hour),
                minute = Convert.ToByte(dt.Minute),
                second = Convert.ToByte(dt.Second)
            };
        }

        /// <summary>
        /// 加载语言文件
        /// </summary>
        public void LoadLanguage()
        {
            // Sets the captions from language keys. Labels placed in front of a value use the
            // InterpunctionType.Colon overload.
            Text = Adapter.GetValue("AL_CAP_POPUP_WINDOW");
            lblEventType.Text = Adapter.GetValue("GF_CONTROL_EVENT_TYPE", InterpunctionType.Colon);
           cameraName.Text =   Adapter.GetValue("GF_CONTROL_CAMERA_NAME", InterpunctionType.Colon);
           lblDateTime.Text =  Adapter.GetValue("GF_CONTROL_EVENT_TIME", InterpunctionType.Colon);
            btnCancel.Text = Adapter.GetValue("GF_CONTROL_CANCEL");
            btnOk.Text = Adapter.GetValue("GF_CONTROL_OK");
            infromation.Text = Adapter.GetValue("GF_GPB_INFORMATION"); 
            alarmList.Text = Adapter.GetValue("GF_GPB_ALARM_LIST");
            lblClipStartTime.Text = Adapter.GetValue("GF_LBL_CLIP_START_TIME");
            lblClipEndTime.Text = Adapter.GetValue("GF_LBL_CLIP_END_TIME");
            lblNVRServer.Text = Adapter.GetValue("GF_CONTROL_NVR_NAME", InterpunctionType.Colon);
            lblDetail.Text = Adapter.GetValue("ST_GPB_DETAIL", InterpunctionType.Colon);
        }
       
        /// <summary>
        /// 事件类型语言转换
        /// </summary>
        private string TypeLanguage(int type, int viType)
        {
        // For type 0, viType selects a video analytics label and sets method. Types 1–3 also set
        // method. Types 4 and 5 set only the label, so method keeps its previous value. Any other
        // combination returns "" and leaves method as it was. For example, type 0 with sub type 7
        // gives the virtual fence label and method VirtualFence.
        string  s = "";
        if(type==0)
        {
            switch (viType)
            {
                case 0:
                    s= Adapter.GetValue("GF_EVE_CAMERA_MOTION");
                    method=VISearchType.CameraMotion;
                    break;
                case 1:
                     s= Adapter.GetValue("GF_EVE_GENERAL_MOTION");
                     method=VISearchType.GeneralMotion;
                    break;
                case 2:
                      s = Adapter.GetValue("GF_EVE_FOREIGN_OBJECT");
                    method=VISearchType.ForeignObject;
                    break;
                case 3:
                       s = Adapter.GetValue("GF_EVE_FORBIDEN_AREA");
                    method=VISearchType.InhabitedArea;
                    break;
                case 4:
                      s = Adapter.GetValue("GF_EVE_INTRUSION_DETECTION");
                    method=VISearchType.IntrusionDetection;
                    break;
                case 5:
                       s = Adapter.GetValue("GF_EVE_MISSING_OBJECT");
                    method=VISearchType.MissingObject;
                    break;
                case 6: 
                     s = Adapter.GetValue("GF_EVE_TEMPERING_DETECTION");
                    method=VISearchType.TamperingDetection;
                    break;
                case 7:
                      s = Adapter.GetValue("GF_EVE_VIRTUAL_FENCE");
                    method=VISearchType.VirtualFence;
                    break;
                case 8:
                     s =Adapter.GetValue("GF_EVE_COUNTING");
                    method=VISearchType.LineCounting;
                    break;
                case 9:
                      s = Adapter.GetValue("GF_EVE_GOING_OUT_DETECTION");
                    method=VISearchType.WrongDirection;
                    break;
                case 10:
                     s =Adapter.GetValue("GF_EVE_TAILGATING_DETECTION");
                    method=VISearchType.Tailgating;
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case 1:
                    s = Adapter.GetValue("GF_EVE_CAMERA_VIDEO_LOSS");
                    method=VISearchType.VDLoss;
                    break;
                case 2:
                    s = Adapter.GetValue("GF_EVE_SENSOR_INPUT");
                    method=VISearchType.SensorInput;
                    break;
                case 3:
                    s = Adapter.GetValue("GF_EVE_CLOCK_ALARM");
                    method=VISearchType.ClockAlarm;
                    break;
                case 4:
                    s = Adapter.GetValue("GF_EVE_DISK_ERROR");
                    break;
                case 5:
                    s = Adapter.GetValue("AL_LBL_RAID_FAILURE");
                    break;   
            }
            }

        return s;
        }

        /// <summary>
        /// 根据RuleActionType 来判断规则的type
        /// </summary>
        private string TypeLanguage(RuleActionType ruleActionType)
        {
            // Maps each rule action to its translated caption for the grid's Action column. An
            // action not listed returns null, which leaves that cell empty.
            switch (ruleActionType)
            {
                case RuleActionType.Email:
                    return Adapter.GetValue("AL_CKB_EMAIL"); 
                case RuleActionType.Event:
                    return Adapter.GetValue("GF_LBL_EVENT");
                case RuleActionType.PTZ:
                    return Adapter.GetValue("AL_CKB_PTZ_CONTROL");
                case RuleActionType.Recording:
                    return Adapter.GetValue("GF_CONTROL_RECORDING");
                case RuleActionType.RelayOutput:
                    return Adapter.GetValue("GF_CONTROL_RELAY_OUTPUT"); 
                case RuleActionType.SMS:
                    return Adapter.GetValue("AL_CKB_SMS");
                case RuleActionType.VAP:
                    return Adapter.GetValue("AL_CKB_VAP"); ;
                case RuleActionType.VideoPopup:
                    return Adapter.GetValue("AL_CKB_VIDEO_POP");
                case RuleActionType.AlarmSound:
                    return Adapter.GetValue("GF_CONTROL_ALARM_SOUND"); 
                  
            }
            return null;
        }

        /// <summary>
        /// 保存无效时间
        /// </summary> 
        private void SaveNegligibleTime()
        {
        
        }

        /// <summary>
        /// 清除界面资源
        /// </summary>
        private void clearAlaramList()
        {
            // Disables adding first, so no thumbnail gets into the strip during teardown; adding
            // stays disabled afterwards. Each pass removes the control at index 0, so icount
            // passes empty the strip, and every pass has its own try so one failure does not stop
            // the rest.
            isAddAlarmList = false;
            int icount = alarmList.Controls.Count;
            for (int i = 0; i < icount; i++)
            {
                 try
                    {
                OutlineControl oc = (OutlineControl)alarmList.Controls[0];
                alarmList.Controls.RemoveAt(0);
                oc.Close();
                oc.Dispose();
                oc = null;
                GC.Collect();
                Outputer.WriteLog("[kai.lund]@popup Delete:", i);
                    }catch(Exception e)
                    {
                        Outputer.WriteLog("[kai.lund]Exception@PopupForm1::Method::ClaeraAlaramList",e);
                    }
            }

            try
            {
                // After this, mediaPlayer is null.
                if (mediaPlayer != null)
                {
                    mediaPlayer.Close();
                    mediaPlayer.Dispose();
                    mediaPlayer = null;
                }
                 GC.Collect();
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[kai.lund]Exception@PopupForm1::Method::ClaeraAlaramList", e);
            }

            // Disposes the thumbnail last focused through _oc, if one was set.
            if (_oc != null)
            {
                _oc.Dispose();
                _oc = null;
            }
        }

        /// <summary>
        /// 服务器已经离线或者退出，清除界面资源
        /// </summary>
        private void ResetControl()
        {
            // Empties the strip in the same way clearAlaramList does. It does not change
            // isAddAlarmList and keeps the player alive, only stopping and resetting it before
            // clearing the labels.
            int icount = alarmList.Controls.Count;
            for (int i = 0; i < icount; i++)
            {
                 try
                {
                OutlineControl oc = (OutlineControl)alarmList.Controls[0];
                alarmList.Controls.RemoveAt(0);
                oc.Close();
                oc.Dispose();
                oc = null;
                Outputer.WriteLog("[kai.lund]@popup Delete:", i);
                 }catch(Exception e)
                    {
                        Outputer.WriteLog("[kai.lund]Exception@PopupForm1::Method::Server off line",e);
                    }
            }
            mediaPlayer.StopAllButton();
            mediaPlayer.ReSet();
            SetCameraInformation(null);
        }
        /// <summary>
        /// 单击outlineControl事件处理
        /// </summary>
        private void oc_OutlineFocused(object sender, EventArgs e)
        {
            // Keeps one thumbnail focused: the previous one is unmarked, and the sender becomes
            // _oc and is marked.
            if (_oc != null && _oc != (sender as OutlineControl))
            {
                _oc.Focused = false;
            }
            _oc = sender as OutlineControl;
            _oc.Focused = true;
        }
        /// <summary>
        /// 双击outlineControl事件处理
        /// </summary>
        private void oc_OutlineDoubleClick(object sender, OutlineClickEventArgs e)
        {
            // Replays the chosen alarm. The event's StopTime is used as the alarm time, the player
            // is reset and restarted for 600 from that time, and the rule grid is refilled from
            // e.ServerId and e.RId. Exceptions are logged.
            try
            {
                PopupInfor popupInfor = new PopupInfor();
                popupInfor.ServerId = e.ServerId;
                popupInfor.CameraId = e.CameraId;
                popupInfor.OccurTime = e.StopTime;
                popupInfor.EventType = e.EventType;
                // Takes the event label from VISearchUtil by casting the event type, not from
                // TypeLanguage.
                this._eventType.Text = VISearchUtil.GetEventDescription((VISearchType)popupInfor.EventType);
                this._envetTime.Text = popupInfor.OccurTime.ToString("yyyy-MM-dd HH:mm:ss");
                mediaPlayer.ReSet();
                mediaPlayer.ReStart();
                mediaPlayer.InitializePlayFile(e.ServerId, e.CameraId, popupInfor.OccurTime, 10 * 60, PlayType.Backup);
                mediaPlayer.PlayFile();
                dgvDetail.Rows.Clear();

                try
                {
                    if (_ruleList.ContainsKey(e.ServerId) && _ruleList[e.ServerId]!=null && _ruleList[e.ServerId].Count != 0)
                    {
                        setRuleDetail(_ruleList[e.ServerId], e.RId);
                    }
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[kai.lund]@PopupForm Exception", ex.ToString());
                }

            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[kai.lund]@PopupForm Exception", ex.ToString());
            }
        }


        /// <summary>
        /// 单击outlineControl事件处理
        /// </summary>
        private void oc_OutlineClick(object sender, OutlineClickEventArgs e)
        {
                // Updates the event, time and server labels and the rule grid for the clicked
                // thumbnail, but does not change playback.
                PopupInfor popupInfor = new PopupInfor();
                popupInfor.ServerId = e.ServerId;
                popupInfor.CameraId = e.CameraId;
                popupInfor.OccurTime = e.StopTime;
                popupInfor.EventType = e.EventType;
                this._eventType.Text = VISearchUtil.GetEventDescription((VISearchType)popupInfor.EventType);
                this._envetTime.Text = popupInfor.OccurTime.ToString("yyyy-MM-dd HH:mm:ss");
                this._NvrServer.Text = Environments.GetLoginServer(popupInfor.ServerId) == null ? popupInfor.ServerId : Environments.GetLoginServer(popupInfor.ServerId).ServerName;
                dgvDetail.Rows.Clear();
                try
                {
                    if (_ruleList.ContainsKey(e.ServerId) && _ruleList[e.ServerId]!=null && _ruleList[e.ServerId].Count != 0)
                    {
                        setRuleDetail(_ruleList[e.ServerId], e.RId);
                    }
                }
                catch (Exception ex)
                {
                  Outputer.WriteLog("[kai.lund]@PopupForm Exception",ex.ToString());
                }

        }
        /// <summary>
        /// 平台树状图鼠标单击事件处理
        /// </summary>
        private void trvPannel_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Only nodes with a parent are cameras. Clicks on server root nodes do nothing.
                if (e.Node != null && e.Node.Parent != null)//摄影头
                {
                    TreeNode camera = e.Node;
                    TreeNode server = camera.Parent;
                    int icount = alarmList.Controls.Count;
                    // Adding is disabled only while the old strip is removed, then enabled again
                    // so that showCameraEventList can fill it.
                    isAddAlarmList = false;
                    for (int i = 0; i < icount; i++)
                    {
                        OutlineControl oc = (OutlineControl)alarmList.Controls[0];
                        alarmList.Controls.RemoveAt(0);
                        oc.Close();
                        oc.Dispose();
                        oc = null;
                        GC.Collect();
                        Outputer.WriteLog("[kai.lund]@popup Delete:", i);
                    }
                    isAddAlarmList = true;

                    // Stops the node's blinking by setting it to white and aborting its thread.
                    // The aborted thread stays in _threadList, and ProcessDate or updateCameraIcon
                    // remove it before storing a replacement.
                    if (camera.Parent != null && camera.Tag != null)//清除该摄影头消息
                    {
                        camera.BackColor = System.Drawing.Color.White;
                          if (_threadList.ContainsKey(((ServerInfor)server.Tag).ServerId + Convert.ToInt32(camera.Tag)))
                                    {
                                        Thread threadFontClose = _threadList[((ServerInfor)server.Tag).ServerId + Convert.ToInt32(camera.Tag)];
                                        try
                                        {
                                            if (threadFontClose != null) threadFontClose.Abort();
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                        finally
                                        {
                                            threadFontClose = null;
                                        }
                                       
                                    }

                        Outputer.WriteLog("[kai.lund]@PopupForm1 MouseClick e.tag.cmaeraID", Convert.ToInt32(camera.Tag));
                        // Makes the clicked camera the displayed one and then rebuilds the strip
                        // and player for it.
                        occurCameraInfor.CameraId = Convert.ToInt32(camera.Tag);
                        occurServerId = ((ServerInfor)server.Tag).ServerId;
                        showCameraEventList(((ServerInfor)server.Tag).ServerId, Convert.ToInt32(camera.Tag));
                    }

                    // Clearing the tooltip lets updateCameraIcon start this node blinking again on
                    // its next alarm.
                    camera.ToolTipText = null;

                }
               
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("Eception:",  ex.ToString());
            }
         
          
        }
        /// <summary>
        /// Popup界面关闭事件处理
        /// </summary>
        private void PopupForm1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Reuses the Cancel teardown. Passing FormClosingEventArgs stops btnCancel_Click from
            // disposing the form during the close.
            btnCancel_Click(sender, e);
            // Iterates over a snapshot list, because the loop removes controls from the collection
            // it came from.
            foreach (Control ctrl in alarmList.Controls.Cast<Control>().ToList())
            {
                OutlineControl oc = (OutlineControl)ctrl;
                alarmList.Controls.Remove(oc);
                oc.Close();
                oc.Dispose();
                oc = null;
            }
            // Unregisters this module and then hands the form's controls to GCUtil for disposal.
            Environments.RemoveSendModule(this);
            GCUtil.DisposeControl(this);
        }

        /// <summary>
        /// 取消事件处理
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Teardown shared by Cancel, OK and closing: it unsubscribes from logouts, unregisters
            // the push id and aborts every blink thread. Exceptions from Abort are swallowed so
            // that the remaining threads are still stopped.
            Environments.LogoutNVRServer -= new EventHandlerOfServerInfor(Environments_LogoutNVRServer);
            Environments.RemoveSendModule(12060);
            foreach (KeyValuePair<string,Thread> kvp in _threadList)
            {
                Thread threadFontClose = kvp.Value;
                try
                {
                    if (threadFontClose != null) threadFontClose.Abort();
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    threadFontClose = null;
                }

            }
            // The entries are cleared after the loop, because changing the dictionary inside the
            // foreach would throw.
            _threadList.Clear();

            clearAlaramList();
         
            // When e is a FormClosingEventArgs the form is already closing, so Dispose is skipped;
            // the Cancel and OK buttons do dispose the form.
            if (!(e is FormClosingEventArgs))
                Dispose();
            DialogResult = DialogResult.Cancel;

        }
        /// <summary>
        /// 保存无效事件处理
        /// </summary>
        private void btnOk_Click_1(object sender, EventArgs e)
        {
            // OK runs the same teardown as Cancel, so DialogResult ends as Cancel on both buttons.
            btnCancel_Click(this, e);
        }
   
    }
}
