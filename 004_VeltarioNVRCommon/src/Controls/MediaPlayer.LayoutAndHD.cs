using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary;

using System.Drawing;
using System.Linq;

namespace Veltario.NVR.Common.Controls
{
    // This is HD Media Player including media controler
    public partial class MediaPlayer : ModuleBase, ILoadLanguage
    {
        #region Enums/Constants
        const string RewindKey = "REWIND";
        const string FastForwardKey = "FF";
        const string RealTime = "realtime";
        #endregion

        #region Local Variability
        private double _DeltaTime = 1.0;
        private Single _forwardSpeed = 1;
        private Single _rewindSpeed = 0;
        private bool _IsFastBackwardPlay = false;
        private bool _IsFastForward = false;
        private bool _IsRealTime = true;
        private bool _isStop = false;
        private string _sourceName = String.Empty;
        private SearchFilterMode _SearchMode;
        private DateTime _StartTime;
        private DateTime _EndTime;
        private bool? _IsMP4Mode;
        private bool _IsMP4Contained;
        private int _VirtualCameraID;
        #endregion

#if MEDIAPLAYER_HD // the HD variant's constructor: MediaPlayer.Setup.cs holds the one kept
        #region Constructor
        public MediaPlayer()
        {
            InitializeComponent();

            tkbPlay.Size = new Size(tkbPlay.Size.Width, 13);
            this.SetModuleKey((int)Modules.MediaPlayer);
            Tag = Modules.MediaPlayer;
        }
        #endregion
#endif

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaPlayer));
            this.pnlController = new System.Windows.Forms.Panel();
            this.ptbFrame = new PictureButton();
            this.ptbSpeedright = new PictureButton();
            this.ptbSpeedleft = new PictureButton();
            this.ptbBackPlay = new PictureButton();
            this.ptbCapture = new PictureButton();
            this.ptbStop = new PictureButton();
            this.lblStartTime = new CustomLabel();
            this.lblEndTime = new CustomLabel();
            this.lblSpeed = new CustomLabel();
            this.lblTime = new CustomLabel();
            this.pnlCue = new System.Windows.Forms.Panel();
            this.ptbCue = new PictureButton();
            this.lblCue = new CustomLabel();
            this.ptbSave = new PictureButton();
            this.ptbEnable = new PictureButton();
            this.ptbOut = new PictureButton();
            this.ptbIn = new PictureButton();
            this.ptbNext = new PictureButton();
            this.ptbPre = new PictureButton();
            this.ptbDesc = new PictureButton();
            this.ptbPlay = new PictureButton();
            this.tkbPlay = new EnhancedTrackBar();
            this.ptbFrameByFrame = new PictureButton();
            this.ptbAsc = new PictureButton();
            this.label4 = new CustomLabel();
            this.label1 = new CustomLabel();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.pnlSpeedList = new System.Windows.Forms.Panel();
            this.ltbSpeed = new System.Windows.Forms.ListBox();
            this.pnlController.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSpeedright)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSpeedleft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBackPlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCapture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbStop)).BeginInit();
            this.pnlCue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPre)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbFrameByFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbAsc)).BeginInit();
            this.pnlContainer.SuspendLayout();
            this.pnlSpeedList.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlController
            // 
            this.pnlController.BackColor = Color.FromArgb(41, 41, 41);
            this.pnlController.Controls.Add(this.ptbFrame);
            this.pnlController.Controls.Add(this.ptbSpeedright);
            this.pnlController.Controls.Add(this.ptbSpeedleft);
            this.pnlController.Controls.Add(this.ptbBackPlay);
            this.pnlController.Controls.Add(this.ptbCapture);
            this.pnlController.Controls.Add(this.ptbStop);
            this.pnlController.Controls.Add(this.lblStartTime);
            this.pnlController.Controls.Add(this.lblEndTime);
            this.pnlController.Controls.Add(this.lblSpeed);
            this.pnlController.Controls.Add(this.lblTime);
            this.pnlController.Controls.Add(this.pnlCue);
            this.pnlController.Controls.Add(this.ptbSave);
            this.pnlController.Controls.Add(this.ptbEnable);
            this.pnlController.Controls.Add(this.ptbOut);
            this.pnlController.Controls.Add(this.ptbIn);
            this.pnlController.Controls.Add(this.ptbNext);
            this.pnlController.Controls.Add(this.ptbPre);
            this.pnlController.Controls.Add(this.ptbDesc);
            this.pnlController.Controls.Add(this.ptbPlay);
            this.pnlController.Controls.Add(this.tkbPlay);
            this.pnlController.Dock = DockStyle.Bottom;
            this.pnlController.Location = new Point(0, 414);
            this.pnlController.Margin = new Padding(0);
            this.pnlController.Name = "pnlController";
            this.pnlController.Size = new Size(636, 54);
            this.pnlController.TabIndex = 3;
            // 
            // ptbFrame
            // 
            this.ptbFrame.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbFrame.Clicked = false;
            this.ptbFrame.Cursor = Cursors.Hand;
            this.ptbFrame.Image = Veltario.NVR.Common.Properties.Resources.real_time_normal;
            this.ptbFrame.Location = new Point(407, 22);
            this.ptbFrame.Name = "ptbFrame";
            this.ptbFrame.Size = new Size(43, 22);
            this.ptbFrame.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbFrame.TabIndex = 24;
            this.ptbFrame.TabStop = false;
            this.ptbFrame.Tag = "realtime";
            this.ptbFrame.Click += new EventHandler(this.ptbFrame_Click);
            this.ptbFrame.MouseDown += new MouseEventHandler(this.ptbFrame_MouseDown);
            // 
            // ptbSpeedright
            // 
            this.ptbSpeedright.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbSpeedright.Clicked = false;
            this.ptbSpeedright.Image = Veltario.NVR.Common.Properties.Resources.speed_2;
            this.ptbSpeedright.Location = new Point(141, 23);
            this.ptbSpeedright.Name = "ptbSpeedright";
            this.ptbSpeedright.Size = new Size(19, 20);
            this.ptbSpeedright.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbSpeedright.TabIndex = 22;
            this.ptbSpeedright.TabStop = false;
            this.ptbSpeedright.Click += new EventHandler(this.ptbSpeedright_Click);
            // 
            // ptbSpeedleft
            // 
            this.ptbSpeedleft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbSpeedleft.Clicked = false;
            this.ptbSpeedleft.Image = Veltario.NVR.Common.Properties.Resources.speed_x1;
            this.ptbSpeedleft.Location = new Point(121, 23);
            this.ptbSpeedleft.Name = "ptbSpeedleft";
            this.ptbSpeedleft.Size = new Size(20, 20);
            this.ptbSpeedleft.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbSpeedleft.TabIndex = 21;
            this.ptbSpeedleft.TabStop = false;
            this.ptbSpeedleft.Tag = "1";
            this.ptbSpeedleft.Click += new EventHandler(this.ptbSpeedleft_Click);
            this.ptbSpeedleft.Paint += new PaintEventHandler(this.ptbSpeed_Paint);
            // 
            // ptbBackPlay
            // 
            this.ptbBackPlay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbBackPlay.Clicked = false;
            this.ptbBackPlay.Cursor = Cursors.Hand;
            this.ptbBackPlay.Image = Veltario.NVR.Common.Properties.Resources.sp_backplay;
            this.ptbBackPlay.Location = new Point(31, 20);
            this.ptbBackPlay.Name = "ptbBackPlay";
            this.ptbBackPlay.Size = new Size(26, 26);
            this.ptbBackPlay.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbBackPlay.TabIndex = 20;
            this.ptbBackPlay.TabStop = false;
            this.ptbBackPlay.Click += new EventHandler(this.ptbBackPlay_Click);
            // 
            // ptbCapture
            // 
            this.ptbCapture.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbCapture.Clicked = false;
            this.ptbCapture.Cursor = Cursors.Hand;
            this.ptbCapture.Image = Veltario.NVR.Common.Properties.Resources.dc_capture;
            this.ptbCapture.Location = new Point(358, 22);
            this.ptbCapture.Name = "ptbCapture";
            this.ptbCapture.Size = new Size(43, 22);
            this.ptbCapture.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbCapture.TabIndex = 19;
            this.ptbCapture.TabStop = false;
            this.ptbCapture.Click += new EventHandler(this.pictureButton1_Click);
            // 
            // ptbStop
            // 
            this.ptbStop.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbStop.Clicked = false;
            this.ptbStop.Cursor = Cursors.Hand;
            this.ptbStop.Image = (Image)resources.GetObject("ptbStop.Image");
            this.ptbStop.Location = new Point(60, 20);
            this.ptbStop.Name = "ptbStop";
            this.ptbStop.Size = new Size(26, 26);
            this.ptbStop.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbStop.TabIndex = 18;
            this.ptbStop.TabStop = false;
            this.ptbStop.Click += new EventHandler(this.ptbStop_Click);
            // 
            // lblStartTime
            // 
            this.lblStartTime.AutoEllipsis = true;
            this.lblStartTime.Font = new Font("Microsoft Sans Serif", 7.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblStartTime.ForeColor = Color.White;
            this.lblStartTime.Location = new Point(-8, 4);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new Size(62, 13);
            this.lblStartTime.TabIndex = 16;
            this.lblStartTime.Text = "00:00:00";
            this.lblStartTime.TextAlign = ContentAlignment.TopRight;
            // 
            // lblEndTime
            // 
            this.lblEndTime.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblEndTime.AutoEllipsis = true;
            this.lblEndTime.Font = new Font("Microsoft Sans Serif", 7.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblEndTime.ForeColor = Color.White;
            this.lblEndTime.Location = new Point(580, 4);
            this.lblEndTime.Name = "lblEndTime";
            this.lblEndTime.Size = new Size(56, 13);
            this.lblEndTime.TabIndex = 15;
            this.lblEndTime.Text = "00:00:00";
            // 
            // lblSpeed
            // 
            this.lblSpeed.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblSpeed.AutoEllipsis = true;
            this.lblSpeed.Font = new Font("Microsoft Sans Serif", 7.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSpeed.ForeColor = Color.White;
            this.lblSpeed.Location = new Point(597, 26);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new Size(36, 14);
            this.lblSpeed.TabIndex = 3;
            this.lblSpeed.Text = "x 1";
            this.lblSpeed.TextAlign = ContentAlignment.TopRight;
            // 
            // lblTime
            // 
            this.lblTime.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblTime.AutoEllipsis = true;
            this.lblTime.Font = new Font("Microsoft Sans Serif", 7.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.ForeColor = Color.White;
            this.lblTime.Location = new Point(445, 26);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(154, 13);
            this.lblTime.TabIndex = 2;
            this.lblTime.Text = "00:00:00";
            this.lblTime.TextAlign = ContentAlignment.MiddleRight;
            this.lblTime.Click += new EventHandler(this.lblTime_Click);
            // 
            // pnlCue
            // 
            this.pnlCue.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.pnlCue.BackgroundImage = Veltario.NVR.Common.Properties.Resources.mp_bg;
            this.pnlCue.Controls.Add(this.ptbCue);
            this.pnlCue.Controls.Add(this.lblCue);
            this.pnlCue.Location = new Point(217, 22);
            this.pnlCue.Name = "pnlCue";
            this.pnlCue.Size = new Size(36, 22);
            this.pnlCue.TabIndex = 13;
            // 
            // ptbCue
            // 
            this.ptbCue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ptbCue.Clicked = false;
            this.ptbCue.Cursor = Cursors.Hand;
            this.ptbCue.Image = Veltario.NVR.Common.Properties.Resources.sp_cue;
            this.ptbCue.Location = new Point(3, 0);
            this.ptbCue.Name = "ptbCue";
            this.ptbCue.Size = new Size(30, 22);
            this.ptbCue.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbCue.TabIndex = 20;
            this.ptbCue.TabStop = false;
            this.ptbCue.Click += new EventHandler(this.ptbCue_Click);
            // 
            // lblCue
            // 
            this.lblCue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblCue.AutoEllipsis = true;
            this.lblCue.BackColor = Color.Transparent;
            this.lblCue.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCue.ForeColor = Color.FromArgb(144, 144, 144);
            this.lblCue.Location = new Point(22, 0);
            this.lblCue.Name = "lblCue";
            this.lblCue.Size = new Size(36, 22);
            this.lblCue.TabIndex = 11;
            this.lblCue.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ptbSave
            // 
            this.ptbSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbSave.Clicked = false;
            this.ptbSave.Cursor = Cursors.Hand;
            this.ptbSave.Image = Veltario.NVR.Common.Properties.Resources.mp_save;
            this.ptbSave.Location = new Point(318, 22);
            this.ptbSave.Name = "ptbSave";
            this.ptbSave.Size = new Size(37, 22);
            this.ptbSave.TabIndex = 12;
            this.ptbSave.TabStop = false;
            this.ptbSave.Click += new EventHandler(this.ptbSave_Click);
            // 
            // ptbEnable
            // 
            this.ptbEnable.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbEnable.Clicked = false;
            this.ptbEnable.Cursor = Cursors.Hand;
            this.ptbEnable.Image = Veltario.NVR.Common.Properties.Resources.mp_enable;
            this.ptbEnable.Location = new Point(280, 22);
            this.ptbEnable.Name = "ptbEnable";
            this.ptbEnable.Size = new Size(38, 22);
            this.ptbEnable.TabIndex = 12;
            this.ptbEnable.TabStop = false;
            this.ptbEnable.Click += new EventHandler(this.ptbEnable_Click);
            // 
            // ptbOut
            // 
            this.ptbOut.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbOut.Clicked = false;
            this.ptbOut.Cursor = Cursors.Hand;
            this.ptbOut.Image = Veltario.NVR.Common.Properties.Resources.mp_out;
            this.ptbOut.Location = new Point(252, 22);
            this.ptbOut.Name = "ptbOut";
            this.ptbOut.Size = new Size(22, 22);
            this.ptbOut.TabIndex = 10;
            this.ptbOut.TabStop = false;
            this.ptbOut.Click += new EventHandler(this.ptbOut_Click);
            // 
            // ptbIn
            // 
            this.ptbIn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbIn.Clicked = false;
            this.ptbIn.Cursor = Cursors.Hand;
            this.ptbIn.Image = Veltario.NVR.Common.Properties.Resources.mp_in;
            this.ptbIn.Location = new Point(195, 22);
            this.ptbIn.Name = "ptbIn";
            this.ptbIn.Size = new Size(22, 22);
            this.ptbIn.TabIndex = 9;
            this.ptbIn.TabStop = false;
            this.ptbIn.Click += new EventHandler(this.ptbIn_Click);
            // 
            // ptbNext
            // 
            this.ptbNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbNext.Clicked = false;
            this.ptbNext.Cursor = Cursors.Hand;
            this.ptbNext.Image = Veltario.NVR.Common.Properties.Resources.mp_next;
            this.ptbNext.Location = new Point(169, 23);
            this.ptbNext.Name = "ptbNext";
            this.ptbNext.Size = new Size(20, 20);
            this.ptbNext.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbNext.TabIndex = 8;
            this.ptbNext.TabStop = false;
            this.ptbNext.Click += new EventHandler(this.ptbNext_Click);
            // 
            // ptbPre
            // 
            this.ptbPre.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbPre.Clicked = false;
            this.ptbPre.Cursor = Cursors.Hand;
            this.ptbPre.Image = Veltario.NVR.Common.Properties.Resources.mp_previous;
            this.ptbPre.Location = new Point(8, 23);
            this.ptbPre.Name = "ptbPre";
            this.ptbPre.Size = new Size(20, 20);
            this.ptbPre.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbPre.TabIndex = 7;
            this.ptbPre.TabStop = false;
            this.ptbPre.Click += new EventHandler(this.ptbPre_Click);
            // 
            // ptbDesc
            // 
            this.ptbDesc.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbDesc.Clicked = false;
            this.ptbDesc.Image = Veltario.NVR.Common.Properties.Resources.mp_desc;
            this.ptbDesc.Location = new Point(31, 22);
            this.ptbDesc.Name = "ptbDesc";
            this.ptbDesc.Size = new Size(22, 22);
            this.ptbDesc.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbDesc.TabIndex = 5;
            this.ptbDesc.TabStop = false;
            this.ptbDesc.Visible = false;
            this.ptbDesc.Click += new EventHandler(this.ptbDesc_Click);
            // 
            // ptbPlay
            // 
            this.ptbPlay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbPlay.Clicked = false;
            this.ptbPlay.Cursor = Cursors.Hand;
            this.ptbPlay.Image = Veltario.NVR.Common.Properties.Resources.sp_play;
            this.ptbPlay.Location = new Point(89, 20);
            this.ptbPlay.Name = "ptbPlay";
            this.ptbPlay.Size = new Size(26, 26);
            this.ptbPlay.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbPlay.TabIndex = 4;
            this.ptbPlay.TabStop = false;
            this.ptbPlay.Click += new EventHandler(this.ptbPlay_Click);
            // 
            // tkbPlay
            // 
            this.tkbPlay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tkbPlay.BackColor = Color.FromArgb(38, 38, 38);
            this.tkbPlay.BorderColor = SystemColors.ActiveBorder;
            this.tkbPlay.CuePointSize = 4;
            this.tkbPlay.EventValue = -1;
            this.tkbPlay.FirstFileSegmentCount = -1;
            this.tkbPlay.Flags = (List<int>)resources.GetObject("tkbPlay.Flags");
            this.tkbPlay.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tkbPlay.ForeColor = Color.FromArgb(123, 125, 123);
            this.tkbPlay.GuageColor = Color.FromArgb(43, 122, 183);
            this.tkbPlay.ImeMode = ImeMode.NoControl;
            this.tkbPlay.IndentHeight = 0;
            this.tkbPlay.IndentWidth = 0;
            this.tkbPlay.IsArcForFlags = false;
            this.tkbPlay.IsFirstTenMimutes = false;
            this.tkbPlay.IsHideTkb = false;
            this.tkbPlay.LargeChange = 1;
            this.tkbPlay.Location = new Point(57, 4);
            this.tkbPlay.Margin = new Padding(0);
            this.tkbPlay.Maximum = 599;
            this.tkbPlay.Minimum = 0;
            this.tkbPlay.Name = "tkbPlay";
            this.tkbPlay.SegmentCount = 144;
            this.tkbPlay.ShowFocus = false;
            this.tkbPlay.Size = new Size(520, 13);
            this.tkbPlay.TabIndex = 1;
            this.tkbPlay.TextTickStyle = TickStyle.None;
            this.tkbPlay.TickColor = Color.FromArgb(148, 146, 148);
            this.tkbPlay.TickHeight = 1;
            this.tkbPlay.TickStyle = TickStyle.None;
            this.tkbPlay.TrackerColor = Color.FromArgb(24, 130, 198);
            this.tkbPlay.TrackerSize = new Size(10, 13);
            this.tkbPlay.TrackLineColor = Color.FromArgb(28, 28, 28);
            this.tkbPlay.TrackLineHeight = 8;
            this.tkbPlay.Value = 0;
            this.tkbPlay.ValueChanged += new ValueChangedHandler(this.tkbPlay_ValueChanged);
            this.tkbPlay.Scroll += new EventHandler(this.tkbPlay_Scroll);
            this.tkbPlay.AfterSetCuePoint += new AfterSetCuePointEventHandler(this.tkbPlay_AfterSetCuePoint);
            // 
            // ptbFrameByFrame
            // 
            this.ptbFrameByFrame.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbFrameByFrame.Clicked = false;
            this.ptbFrameByFrame.Image = Veltario.NVR.Common.Properties.Resources.mp_asc;
            this.ptbFrameByFrame.Location = new Point(577, 377);
            this.ptbFrameByFrame.Name = "ptbFrameByFrame";
            this.ptbFrameByFrame.Size = new Size(22, 22);
            this.ptbFrameByFrame.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbFrameByFrame.TabIndex = 23;
            this.ptbFrameByFrame.TabStop = false;
            this.ptbFrameByFrame.Visible = false;
            // 
            // ptbAsc
            // 
            this.ptbAsc.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ptbAsc.Clicked = false;
            this.ptbAsc.Image = Veltario.NVR.Common.Properties.Resources.mp_asc;
            this.ptbAsc.Location = new Point(611, 377);
            this.ptbAsc.Name = "ptbAsc";
            this.ptbAsc.Size = new Size(22, 22);
            this.ptbAsc.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ptbAsc.TabIndex = 6;
            this.ptbAsc.TabStop = false;
            this.ptbAsc.Visible = false;
            this.ptbAsc.Click += new EventHandler(this.ptbAsc_Click);
            // 
            // label4
            // 
            this.label4.AutoEllipsis = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 7.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = Color.FromArgb(88, 88, 88);
            this.label4.Location = new Point(280, 231);
            this.label4.Name = "label4";
            this.label4.Size = new Size(32, 12);
            this.label4.TabIndex = 17;
            this.label4.TextAlign = ContentAlignment.TopCenter;
            this.label4.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 7.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.FromArgb(88, 88, 88);
            this.label1.Location = new Point(184, 231);
            this.label1.Name = "label1";
            this.label1.Size = new Size(40, 12);
            this.label1.TabIndex = 14;
            this.label1.TextAlign = ContentAlignment.TopCenter;
            this.label1.Visible = false;
            // 
            // pnlContainer
            // 
            this.pnlContainer.BackColor = Color.Black;
            this.pnlContainer.Controls.Add(this.pnlSpeedList);
            this.pnlContainer.Controls.Add(this.ptbFrameByFrame);
            this.pnlContainer.Controls.Add(this.label1);
            this.pnlContainer.Controls.Add(this.label4);
            this.pnlContainer.Controls.Add(this.ptbAsc);
            this.pnlContainer.Dock = DockStyle.Fill;
            this.pnlContainer.Location = new Point(0, 0);
            this.pnlContainer.Margin = new Padding(0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new Size(636, 414);
            this.pnlContainer.TabIndex = 11;
            // 
            // pnlSpeedList
            // 
            this.pnlSpeedList.Controls.Add(this.ltbSpeed);
            this.pnlSpeedList.Location = new Point(125, 300);
            this.pnlSpeedList.Name = "pnlSpeedList";
            this.pnlSpeedList.Size = new Size(55, 113);
            this.pnlSpeedList.TabIndex = 23;
            this.pnlSpeedList.Visible = false;
            // 
            // ltbSpeed
            // 
            this.ltbSpeed.FormattingEnabled = true;
            this.ltbSpeed.ItemHeight = 15;
            this.ltbSpeed.Items.AddRange(new object[] {
            "8",
            "4",
            "2",
            "1",
            "1/2",
            "1/4",
            "1/8"});
            this.ltbSpeed.Location = new Point(0, 0);
            this.ltbSpeed.Name = "ltbSpeed";
            this.ltbSpeed.Size = new Size(55, 109);
            this.ltbSpeed.TabIndex = 0;
            this.ltbSpeed.MouseEnter += new EventHandler(this.ltbSpeed_MouseEnter);
            this.ltbSpeed.MouseLeave += new EventHandler(this.ltbSpeed_MouseLeave);
            this.ltbSpeed.Click += new EventHandler(this.ltbSpeed_Click);
            // 
            // MediaPlayer
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(636, 468);
            this.Controls.Add(this.pnlContainer);
            this.Controls.Add(this.pnlController);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(642, 496);
            this.Name = "MediaPlayer";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MediaPlayer";
            this.Load += new EventHandler(this.MediaPlayer_Load);
            this.SizeChanged += new EventHandler(this.MediaPlayer_SizeChanged);
            this.FormClosing += new FormClosingEventHandler(this.MediaPlayer_FormClosing);
            this.pnlController.ResumeLayout(false);
            this.pnlController.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSpeedright)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSpeedleft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBackPlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCapture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbStop)).EndInit();
            this.pnlCue.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptbCue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPre)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbFrameByFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbAsc)).EndInit();
            this.pnlContainer.ResumeLayout(false);
            this.pnlSpeedList.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Properties
        public Single ForwardSpeed
        {
            get { return _forwardSpeed; }
            set { _forwardSpeed = value; }
        }

        public Single RewindSpeed
        {
            get { return _rewindSpeed; }
            set { _rewindSpeed = value; }
        }

        public bool IsFastBackwardPlay
        {
            get { return _IsFastBackwardPlay; }
            set { _IsFastBackwardPlay = value; }
        }

        public bool IsFastForward
        {
            get { return _IsFastForward; }
            set { _IsFastForward = value; }
        }

        public TimeSpan DiffTime
        {
            get
            {
                return EndTime.Subtract(StartTime);
            }
        }

        public int ServerIndex { get; set; }

        public int CameraIndex { get; set; }
        public int CameraID { get; set; }
        public int VirtualCameraID
        {
            get { return _VirtualCameraID; }
            set { _VirtualCameraID = value; }
        }
        public string SourceName
        {
            get { return _sourceName; }
        }

        public DateTime StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        public DateTime EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }

        /// <summary>
        /// if is true is search by mp4,otherwise is by db
        /// </summary>
        public bool IsMP4Contained
        {
            get { return _IsMP4Contained; }
            set { _IsMP4Contained = value; }
        }

        public void ResetMediaPlayer()
        {
            _isStop = true;

            lblTime.Text = NvrClientContext.TimeFormatter.DateTimeToDateTimeForTimeline(StartTime);
            tkbPlay.CueInValue = 0;
            tkbPlay.CueOutValue = 0;

            if (tkbPlay.FirstFileSegmentCount > 0)
            {
                tkbPlay.FirstFileSegmentCount = 0;
                tkbPlay.Maximum = 599;
                tkbPlay.Value = 0;
            }

            ptbPlay.Image = Veltario.NVR.Common.Properties.Resources.sp_play;

            IsRealTime = false;

            SetSpeed(1);

            ClearTimeline();

            _startMP4Timer = true;
            IsMP4Contained = true;
            
            this.ptbDesc.Enabled = false;    

            _currentSegementNumber = 0;
            _currentTimelineSegementIndex = 0;
        }

        public bool IsDownloading { get; set; }

        public void SearchByGUID(string guid)
        {
            NvrSystem nvrsystem = NvrSystem.Instance(ServerIndex);

            if (nvrsystem.Connected)
            {
                _SearchMode = SearchFilterMode.ByGuid;
                nvrsystem.RetrieveVideoSyncAsync(Int32.Parse(guid));
            }
        }

        public void SearchByServerTime(int cameraId, DateTime startTime, DateTime endTime)
        {
            _SearchMode = SearchFilterMode.ByServerTime;
            string data_record = cameraId + "###" + NvrClientContext.TimeFormatter.DateTimeToDateTimeForExport(startTime) + "###flag" + "###preloadvideosegment" + "###syncstate";
            string message = "mplayer:searchrecord:data_record:" + data_record;

            Expand(100);

            NvrSystem nvrsystem = NvrSystem.Instance(ServerIndex);
                 if (nvrsystem.Connected)
                 nvrsystem.SendCommandAndDataToExternal(message);
        }

        public void Setting()
        {
            tkbPlay.Focus();

            if (IsFastBackwardPlay)
            {
                if (SourceName == MediaSourceName.Log)
                    tkbPlay.PlayDegreeSwitch(TkbModeSwitch.Report);
                else if (SourceName == RewindKey || SourceName == MediaSourceName.Backup)
                    tkbPlay.PlayDegreeSwitch(TkbModeSwitch.LiveMulti);
                else
                    tkbPlay.PlayDegreeSwitch(TkbModeSwitch.PlayMulti);
            }
            else
            {
                if (SourceName == MediaSourceName.Log)
                    tkbPlay.PlayDegreeSwitch(TkbModeSwitch.Report);
                else if (SourceName == FastForwardKey || SourceName == MediaSourceName.Backup)
                    tkbPlay.PlayDegreeSwitch(TkbModeSwitch.LiveMulti);
                else
                    tkbPlay.PlayDegreeSwitch(TkbModeSwitch.PlayMulti);
            }

            /* Generate Cue Point Time Text */
            int primaryIndex = 0;

            if (StartTime.Hour >= 8)
                primaryIndex = (StartTime.Hour - 8) * 6 + (StartTime.Minute / 10);
            else
                primaryIndex = StartTime.Hour * 6 + (StartTime.Minute / 10);

            if (tkbPlay.FirstFileSegmentCount < 0 && primaryIndex > 0)
            {
                if (primaryIndex < 144)
                {
                    tkbPlay.SegmentCount = _firstFileSegmentCount;
                    tkbPlay.FirstFileSegmentCount = _firstFileSegmentCount;
                    tkbPlay.Maximum = 143;
                }
                else if (primaryIndex == 144)   // Start Time is 7:59:59
                {
                    tkbPlay.SegmentCount = 143;
                    tkbPlay.Maximum = 143;
                    tkbPlay.FirstFileSegmentCount = 143;
                }
            }
            if (tkbPlay.IsFirstTenMimutes)
            {
                if (_currentTimelineSegementIndex - 1 != 0)
                    _currentTimelineSegementIndex = _currentTimelineSegementIndex - 1;
            }

        }

        public void SetFlag(UInt32 time, bool isend)
        {
            int firstSegmentRemain = 0;
            List<TimelineSegment> vsInfoSegementList = _NvrSystem.RetrieveSegmentListForController(VirtualCameraID);

            if (vsInfoSegementList == null)
                return;

            if (time > 0)
                _currentSegementNumber = (int)time - 1;
            else
                _currentSegementNumber = 0;

            if (IsMP4Contained && EndTime.Day == StartTime.Day && !IsDownloading)
                _startMP4Timer = false;
            else
                if (IsMP4Contained && EndTime.Day == StartTime.Day && IsDownloading)
                    _startMP4Timer = true;
                else
                    if (IsMP4Contained && EndTime.Day != StartTime.Day && IsDownloading)
                        _startMP4Timer = true;
                    else
                        if (IsMP4Contained && EndTime.Day != StartTime.Day && !IsDownloading)
                            _startMP4Timer = true;
                        else
                            _startMP4Timer = true;

            if (time > 0)
            {
                if (_currentSegementNumber >= vsInfoSegementList.Count)
                    _currentSegementNumber = vsInfoSegementList.Count - 1;

                List<Byte> flags = _NvrSystem.RetrieveFlags(VirtualCameraID, _currentSegementNumber);        // if flag is greater than 1 for the segement, we will use it to split segments
                Int32 prevFlagCount = _NvrSystem.RetrieveFlagCounts(VirtualCameraID, _currentSegementNumber - 1);

                if (prevFlagCount == -1)
                    prevFlagCount = 0;

                List<List<byte>> FlagList = new List<List<byte>>();

                for (int i = 0; i < 6 && i < flags.Count; i++)
                {
                    List<Byte> flag = new List<byte>();
                    flag.Add(flags[i]);
                    FlagList.Add(flag);
                }

                if (flags.Count == 0)
                {
                    tkbPlay.FlagList = null;
                }
                else
                {
                    tkbPlay.FlagList = FlagList;
                }

                if (prevFlagCount > 1 && flags.Count == 0)
                {
                    tkbPlay.FlagList = null;
                }
                else if (prevFlagCount > 1)
                {
                    tkbPlay.FlagList = null;
                }
                else if (flags.Count >= 1 && IsDownloading)
                {
                    tkbPlay.FlagList = null;
                }

                if (_currentSegementNumber == 0 && vsInfoSegementList.Count == 1)
                {
                    tkbPlay.CueInValue = 0;
                    tkbPlay.CueOutValue = vsInfoSegementList[_currentSegementNumber].Length - 1;

                }
                else
                {
                    if (vsInfoSegementList[_currentSegementNumber].Length == 0 && _currentSegementNumber + 1 < vsInfoSegementList.Count)		// invalid segment length
                        tkbPlay.SetCurvePointTimeText(_currentSegementNumber, vsInfoSegementList[_currentSegementNumber + 1].Length);
                    else																// valid segment length
                        tkbPlay.SetCurvePointTimeText(_currentSegementNumber, vsInfoSegementList[_currentSegementNumber].Length);
                }

                SetCurvePointTextForTextForMultiFile(_currentSegementNumber, Convert.ToUInt32(vsInfoSegementList[_currentSegementNumber].VirtualTime.TotalSeconds), isend);

                if (_currentSegementNumber == vsInfoSegementList.Count - 1 && vsInfoSegementList.Count > 1)	// a single segment keeps the cues set above
                {
                    if (vsInfoSegementList[_currentSegementNumber].Length != 0)
                    {
                        if (vsInfoSegementList[_currentSegementNumber - 1].Length != 0)		// Should display 59:59-END, // case3
                        {
                            tkbPlay.CueInValue = tkbPlay.CueInValue - 1 + _firstFileSegmentCount;
                            tkbPlay.CueOutValue = (int)vsInfoSegementList[_currentSegementNumber].Length - 1 + _firstFileSegmentCount;
                            firstSegmentRemain = (int)vsInfoSegementList[_currentSegementNumber].Length - 1 + _firstFileSegmentCount;
                            CleanCurvePointTextForMultifile(_currentSegementNumber, Convert.ToUInt32(vsInfoSegementList[_currentSegementNumber].VirtualTime.TotalSeconds));
                        }
                        else																// should display 00:00-1, // case4
                        {
                            if (tkbPlay.FirstFileSegmentCount > 0)
                            {
                                tkbPlay.CueInValue = 0;
                                tkbPlay.CueOutValue = (int)vsInfoSegementList[_currentSegementNumber].Length - 1;
                                firstSegmentRemain = (int)vsInfoSegementList[_currentSegementNumber].Length - 1;
                                SetCurvePointTextForTextForCase4(Convert.ToUInt32(vsInfoSegementList[_currentSegementNumber].VirtualTime.TotalSeconds));
                            }
                            else
                            {
                                tkbPlay.CueInValue = tkbPlay.CueInValue - 1 + _firstFileSegmentCount;
                                tkbPlay.CueOutValue = (int)vsInfoSegementList[_currentSegementNumber].Length - 1 + _firstFileSegmentCount;
                                firstSegmentRemain = (int)vsInfoSegementList[_currentSegementNumber].Length - 1 + _firstFileSegmentCount;
                                CleanCurvePointTextForMultifile(_currentSegementNumber, Convert.ToUInt32(vsInfoSegementList[_currentSegementNumber].VirtualTime.TotalSeconds));
                            }
                        }

                        if (_currentSegementNumber == 1)
                        {
                            tkbPlay.FirstFileSegmentCount = 0;
                            tkbPlay.CueOutValue = firstSegmentRemain + _firstFileSegmentCount;
                            this.ptbDesc.Enabled = false;
                            SetDefaultCurvePointTextForMultifile();
                        }
                        else
                            this.ptbDesc.Enabled = true;

                    }
                    else																	// should display 00:00=END, // case5
                    {
                        tkbPlay.CueInValue = 0;
                        tkbPlay.CueOutValue = (int)vsInfoSegementList[_currentSegementNumber - 1].Length;
                        this.ptbDesc.Enabled = false;
                        SetDefaultCurvePointTextForMultifile();
                    }
                }
                else if (vsInfoSegementList.Count > 1)
                {
                    tkbPlay.CueInValue = tkbPlay.CueInValue - 1 + _firstFileSegmentCount;
                    tkbPlay.CueOutValue = (int)vsInfoSegementList[_currentSegementNumber].Length - 1 + _firstFileSegmentCount;
                    firstSegmentRemain = (int)vsInfoSegementList[_currentSegementNumber].Length - 1 + _firstFileSegmentCount;
                }

                if (IsMP4Contained)
                    if (EndTime.Day != StartTime.Day)
                    {
                        tkbPlay.CueInValue = firstSegmentRemain;
                        tkbPlay.CueOutValue = _currentSegementNumber * 600 + firstSegmentRemain;
                    }
                    else
                    {
                        tkbPlay.CueOutValue = _currentSegementNumber * 600;
                        tkbPlay.CueInValue = 0;
                    }
                lblEndTime.Text = NvrClientContext.TimeFormatter.DateTimeToDateTimeForTimeline(EndTime);
            }
            else
            {
                if (vsInfoSegementList.Count > 1 && time == 0)			// case 2
                {
                    tkbPlay.CueInValue = 1;
                    tkbPlay.CueOutValue = (int)vsInfoSegementList[_currentSegementNumber + 1].Length + 1;
                    tkbPlay.SetCurvePointTimeText(time.ToString() + "-" + (tkbPlay.CueOutValue - tkbPlay.CueInValue).ToString());
                }
                else if (vsInfoSegementList.Count == 1 && time == 0)		// case 1
                {
                    tkbPlay.CueInValue = 0;
                    tkbPlay.CueOutValue = (int)vsInfoSegementList[_currentSegementNumber].Length - 1;
                }

                lblEndTime.Text = "00:00:00";
            }

            if (IsMP4Contained == false)
                if (vsInfoSegementList.Count > 1)
                    tkbPlay.Maximum = (((int)EndTime.Subtract(StartTime).TotalMinutes + (StartTime.Hour * 60) - 480 - ((StartTime.Hour + 1) * 60)) - 21) * 6 - 5;	// case 4, case 3, case2
                else
                    tkbPlay.Maximum = (int)EndTime.Subtract(StartTime).TotalMinutes * 6 - 2 - 1;	//case 1, case 5

            if (IsMP4Contained)
                if (EndTime.Day == StartTime.Day)
                    tkbPlay.Maximum = (int)EndTime.Subtract(StartTime).TotalMinutes * 6 - 2 - 1;
                else if (EndTime.Hour > 8)
                    tkbPlay.Maximum = (int)EndTime.Subtract(StartTime).TotalMinutes * 6;
                else
                    tkbPlay.Maximum = (int)EndTime.Subtract(StartTime).TotalMinutes * 6 - 6;

            _currentChangeValue = Convert.ToInt16(tkbPlay.Maximum);

            tkbPlay.Focus();
        }

        public void SetFirstFileSegmentCount(int firstFileSegmentCount)
        {
            _firstFileSegmentCount = firstFileSegmentCount;
        }

        public void SetFilename(string fileName)
        {
            lblTime.Text = fileName;
        }

        public string TimeLineText
        {
            get { return lblTime.Text; }
        }

        public string GetToolTime()
        {
            long starttime = Convert.ToInt64(lblStartTime.Text.Substring(0, 2)) * 3600 + Convert.ToInt64(lblStartTime.Text.Substring(3, 2)) * 60 + Convert.ToInt64(lblStartTime.Text.Substring(6, 2));
            long endtime = Convert.ToInt64(lblEndTime.Text.Substring(0, 2)) * 3600 + Convert.ToInt64(lblEndTime.Text.Substring(3, 2)) * 60 + Convert.ToInt64(lblEndTime.Text.Substring(6, 2));

            TimeSpan playtime = TimeSpan.FromSeconds((double)((endtime - starttime) * tkbPlay.Value / tkbPlay.Maximum));

            playtime = playtime.Add(TimeSpan.FromSeconds(starttime));
            string strtime = playtime.Hours.ToString("D2") + ":" + playtime.Minutes.ToString("D2") + ":" + playtime.Seconds.ToString("D2");
            return strtime;
        }

        #endregion

        #region Members the HD part uses
        private bool _startMP4Timer;
        private int _currentSegementNumber;
        private int _currentTimelineSegementIndex;
        private int _firstFileSegmentCount;
        private short _currentChangeValue;

        public bool IsRealTime
        {
            get { return _IsRealTime; }
            set { _IsRealTime = value; }
        }

        /// <summary>Plays at this multiple of the normal speed (1, 2, 4, 8, 1/2, 1/4, 1/8).</summary>
        private void SetSpeed(Single speed)
        {
            _vct.Speed = (int)Math.Round(Math.Log(speed, 2));
            SetSpeed();
        }

        private void ClearTimeline()
        {
            tkbPlay.Flags = new List<int>();
            tkbPlay.ResetEffectData();
            tkbPlay.SetCurvePointTimeText(String.Empty);
        }

        /// <summary>Sizes the player to this share (in percent) of its screen's working area.</summary>
        private void Expand(int percent)
        {
            Rectangle area = Screen.FromControl(this).WorkingArea;
            Size = new Size(area.Width * percent / 100, area.Height * percent / 100);
        }

        /// <summary>Minutes and seconds of a time on the timeline.</summary>
        private static string CurvePointTime(UInt32 virtualSeconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(virtualSeconds);
            return string.Format("{0:00}:{1:00}", (int)time.TotalMinutes % 60, time.Seconds);
        }

        private void SetCurvePointTextForTextForMultiFile(int segmentNumber, UInt32 virtualSeconds, bool isEnd)
        {
            tkbPlay.SetCurvePointTimeText(CurvePointTime(virtualSeconds) + "-" + (isEnd ? "END" : (segmentNumber + 1).ToString()));
        }

        /// <summary>The last segment: from its start to the end.</summary>
        private void CleanCurvePointTextForMultifile(int segmentNumber, UInt32 virtualSeconds)
        {
            tkbPlay.SetCurvePointTimeText(CurvePointTime(virtualSeconds) + "-END");
        }

        /// <summary>The first segment of a last segment that has a single one before it.</summary>
        private void SetCurvePointTextForTextForCase4(UInt32 virtualSeconds)
        {
            tkbPlay.SetCurvePointTimeText(CurvePointTime(virtualSeconds) + "-1");
        }

        private void SetDefaultCurvePointTextForMultifile()
        {
            tkbPlay.SetCurvePointTimeText("00:00-END");
        }
        #endregion
    }
}
