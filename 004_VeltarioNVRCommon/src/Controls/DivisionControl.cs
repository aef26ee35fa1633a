/*
 * A Windows Forms toolbar that turns clicks into events for the live view, playback and TV-wall
 * screens. Each layout button carries a "count#style" Tag, which GenerateViewInfor parses into a
 * ViewInfor sent out through DivisionChange. Loaded views feed changeScreenBtnEnableStatus, which
 * enables only the layouts with no more panes than the view holds. Messages 11060 and 68 reach
 * LoadData and then ProcessPopup: 11060 makes the alarm button blink through tmrAlarm, and 68
 * queues the alarm in _monitorAlarmPopupList. A background thread started in the constructor
 * drains that queue one monitor at a time, and _alarmMonitorLock guards the queue and the process
 * map it shares with the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Event;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.I18N;
using Veltario.NVR.OptimusPrime.Base;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Event;

namespace Veltario.NVR.Common.Controls
{
    /// <summary>
    /// DivisionControl
    /// </summary>
    public class DivisionControl : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// Occurs when the snapshot button is clicked.
        /// </summary>
        public event EventHandler ClickSnapShot;

        /// <summary>
        /// Raised from ptbVolume_Click with the click's own EventArgs. After raising it the control
        /// only reloads the button's tooltip, so whatever the volume click does is decided entirely
        /// by the subscriber.
        /// </summary>
        public event EventHandler ClickVolume;

        /// <summary>
        /// Raised from ThreadVoice on the worker thread that Voice starts, not on the UI thread.
        /// The value is true for the multi-voice button and false for the single voice button, so
        /// handlers must marshal any UI work themselves.
        /// </summary>
        public event EventHandlerOfBoolean ClickVoice;

        /// <summary>
        /// Raised by ptbAlarm_Click with a newly built list holding only the first queued popup.
        /// _popups is cleared before the handler runs, so the handler owns that list and the
        /// control keeps nothing pending.
        /// </summary>
        public event EventHandlerOfPopupList ClickAlarm;

        /// <summary>
        /// Carries either the dwelling value read from ptbSpot.Tag, which starts or updates auto
        /// page turning, or -1, which stops it. OnAutoTurnPageEnabled and changeSpotStatus decide
        /// which value is sent.
        /// </summary>
        public event EventHandlerOfInt AutoTurnPageEnabled;

        /// <summary>
        /// Forwards pctMain page changes unchanged through OnTurnPage, so subscribers see the
        /// PaginationControl's own event args.
        /// </summary>
        public event PageChangeEventHandler TurnPage;

        /// <summary>
        /// Raised with the ViewInfor parsed from the clicked layout button, or with null from the
        /// full-screen buttons, plus the PlayType of the row the button sits in.
        /// </summary>
        public event DivisionChangeEventHandler DivisionChange;

        /// <summary>
        /// Raised by ptbHome_Click before the home button is disabled. A subscriber can set Cancel
        /// on the args to keep the current view and leave the button as it is.
        /// </summary>
        public event BeforeChangeEventHandler RevertDivision;

        /// <summary>
        /// Forwards page changes from pctTVWall, the pager shown only in TV-wall mode.
        /// </summary>
        public event PageChangeEventHandler TurnPageForTVWall;

        /// <summary>
        /// Queried synchronously by FatchFloatOrSecondScreenWindowCount. The subscriber writes the
        /// window count into the CommonEventArgs it receives, and the control reads that value back
        /// after the call returns.
        /// </summary>
        public event CommonEventHandler GetFloatOrSecondScreenWindowCount;

        /// <summary>
        /// Owns toolTip, tmrAlarm and tmrIgnore, which are created with this container, so Dispose
        /// releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; child controls are released by the
            // base Dispose call that follows.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlCommon = new System.Windows.Forms.Panel();
            this.ptbAlarm = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.pnlFunction = new System.Windows.Forms.Panel();
            this.ptbMultiVoice = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbVoice = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbVolum = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbCapture = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlDivision = new System.Windows.Forms.Panel();
            this.pnlTVWall = new System.Windows.Forms.Panel();
            this.lblSelectVS = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.cbbVS = new Veltario.NVR.CommonLibrary.Controls.CustomComboBox();
            this.pnlReplay = new System.Windows.Forms.Panel();
            this.ptbReplay = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbSync = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.btnSync = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.ptbReplay1 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbReplay4 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.pnlLive = new System.Windows.Forms.Panel();
            this.ptbLive12 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLive28 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLive36 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLive25 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLive16 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbSpot = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLive9 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbHome = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLiveFull = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLive17 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLive15 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLive13 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLive1 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbLive4 = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.pctMain = new Veltario.NVR.Common.Controls.PaginationControl();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tmrAlarm = new System.Windows.Forms.Timer(this.components);
            this.tmrIgnore = new System.Windows.Forms.Timer(this.components);
            this.pctTVWall = new Veltario.NVR.Common.Controls.PaginationControl();
            this.pnlCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbAlarm)).BeginInit();
            this.pnlFunction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbMultiVoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbVoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbVolum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCapture)).BeginInit();
            this.pnlDivision.SuspendLayout();
            this.pnlTVWall.SuspendLayout();
            this.pnlReplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbReplay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSync)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbReplay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbReplay4)).BeginInit();
            this.pnlLive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSpot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbHome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLiveFull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive4)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlCommon
            // 
            this.pnlCommon.Controls.Add(this.ptbAlarm);
            this.pnlCommon.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlCommon.Location = new System.Drawing.Point(1583, 0);
            this.pnlCommon.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCommon.Name = "pnlCommon";
            this.pnlCommon.Size = new System.Drawing.Size(54, 108);
            this.pnlCommon.TabIndex = 0;
            // 
            // ptbAlarm
            // 
            this.ptbAlarm.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ptbAlarm.Clicked = false;
            this.ptbAlarm.Image = global::Veltario.NVR.Common.Properties.Resources.dc_alarm;
            this.ptbAlarm.Location = new System.Drawing.Point(6, 42);
            this.ptbAlarm.Name = "ptbAlarm";
            this.ptbAlarm.Size = new System.Drawing.Size(38, 25);
            this.ptbAlarm.TabIndex = 3;
            this.ptbAlarm.TabStop = false;
            this.ptbAlarm.Tag = 1;
            this.ptbAlarm.Click += new System.EventHandler(this.ptbAlarm_Click);
            // 
            // pnlFunction
            // 
            this.pnlFunction.Controls.Add(this.ptbMultiVoice);
            this.pnlFunction.Controls.Add(this.ptbVoice);
            this.pnlFunction.Controls.Add(this.ptbVolum);
            this.pnlFunction.Controls.Add(this.ptbCapture);
            this.pnlFunction.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlFunction.Location = new System.Drawing.Point(0, 0);
            this.pnlFunction.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFunction.Name = "pnlFunction";
            this.pnlFunction.Size = new System.Drawing.Size(160, 108);
            this.pnlFunction.TabIndex = 3;
            // 
            // ptbMultiVoice
            // 
            this.ptbMultiVoice.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ptbMultiVoice.Clicked = false;
            this.ptbMultiVoice.Image = global::Veltario.NVR.Common.Properties.Resources.Voice_batton;
            this.ptbMultiVoice.Location = new System.Drawing.Point(120, 42);
            this.ptbMultiVoice.Name = "ptbMultiVoice";
            this.ptbMultiVoice.Size = new System.Drawing.Size(38, 25);
            this.ptbMultiVoice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbMultiVoice.TabIndex = 4;
            this.ptbMultiVoice.TabStop = false;
            this.ptbMultiVoice.Click += new System.EventHandler(this.ptbMultiVoice_Click);
            // 
            // ptbVoice
            // 
            this.ptbVoice.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ptbVoice.Clicked = false;
            this.ptbVoice.Image = global::Veltario.NVR.Common.Properties.Resources.Voice_batton;
            this.ptbVoice.Location = new System.Drawing.Point(82, 42);
            this.ptbVoice.Name = "ptbVoice";
            this.ptbVoice.Size = new System.Drawing.Size(38, 25);
            this.ptbVoice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbVoice.TabIndex = 3;
            this.ptbVoice.TabStop = false;
            this.ptbVoice.Click += new System.EventHandler(this.ptbVoice_Click);
            // 
            // ptbVolum
            // 
            this.ptbVolum.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ptbVolum.Clicked = false;
            this.ptbVolum.Image = global::Veltario.NVR.Common.Properties.Resources.dc_sound;
            this.ptbVolum.Location = new System.Drawing.Point(44, 42);
            this.ptbVolum.Name = "ptbVolum";
            this.ptbVolum.Size = new System.Drawing.Size(38, 25);
            this.ptbVolum.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbVolum.TabIndex = 2;
            this.ptbVolum.TabStop = false;
            this.ptbVolum.Click += new System.EventHandler(this.ptbVolume_Click);
            // 
            // ptbCapture
            // 
            this.ptbCapture.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ptbCapture.Clicked = false;
            this.ptbCapture.Image = global::Veltario.NVR.Common.Properties.Resources.dc_capture_3;
            this.ptbCapture.Location = new System.Drawing.Point(3, 42);
            this.ptbCapture.Name = "ptbCapture";
            this.ptbCapture.Size = new System.Drawing.Size(41, 25);
            this.ptbCapture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbCapture.TabIndex = 1;
            this.ptbCapture.TabStop = false;
            this.ptbCapture.Click += new System.EventHandler(this.ptbSnapShot_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(75)))), ((int)(((byte)(81)))));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(162, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(5, 108);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(19)))), ((int)(((byte)(21)))));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(160, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(2, 108);
            this.panel2.TabIndex = 0;
            this.panel2.Visible = false;
            // 
            // pnlDivision
            // 
            this.pnlDivision.Controls.Add(this.pnlTVWall);
            this.pnlDivision.Controls.Add(this.pnlReplay);
            this.pnlDivision.Controls.Add(this.pnlLive);
            this.pnlDivision.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDivision.Location = new System.Drawing.Point(167, 0);
            this.pnlDivision.Margin = new System.Windows.Forms.Padding(0);
            this.pnlDivision.Name = "pnlDivision";
            this.pnlDivision.Size = new System.Drawing.Size(1219, 108);
            this.pnlDivision.TabIndex = 6;
            // 
            // pnlTVWall
            // 
            this.pnlTVWall.Controls.Add(this.lblSelectVS);
            this.pnlTVWall.Controls.Add(this.cbbVS);
            this.pnlTVWall.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTVWall.Location = new System.Drawing.Point(0, 72);
            this.pnlTVWall.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTVWall.Name = "pnlTVWall";
            this.pnlTVWall.Size = new System.Drawing.Size(1219, 36);
            this.pnlTVWall.TabIndex = 2;
            // 
            // lblSelectVS
            // 
            this.lblSelectVS.AutoEllipsis = true;
            this.lblSelectVS.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblSelectVS.Location = new System.Drawing.Point(6, 12);
            this.lblSelectVS.Name = "lblSelectVS";
            this.lblSelectVS.Size = new System.Drawing.Size(206, 15);
            this.lblSelectVS.TabIndex = 1;
            this.lblSelectVS.Text = "Select Video Station:";
            this.lblSelectVS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbbVS
            // 
            this.cbbVS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbVS.FormattingEnabled = true;
            this.cbbVS.Location = new System.Drawing.Point(218, 7);
            this.cbbVS.Name = "cbbVS";
            this.cbbVS.Size = new System.Drawing.Size(213, 23);
            this.cbbVS.TabIndex = 0;
            this.cbbVS.SelectedIndexChanged += new System.EventHandler(this.cbbVS_SelectedIndexChanged);
            // 
            // pnlReplay
            // 
            this.pnlReplay.Controls.Add(this.ptbReplay);
            this.pnlReplay.Controls.Add(this.ptbSync);
            this.pnlReplay.Controls.Add(this.btnSync);
            this.pnlReplay.Controls.Add(this.ptbReplay1);
            this.pnlReplay.Controls.Add(this.ptbReplay4);
            this.pnlReplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlReplay.Location = new System.Drawing.Point(0, 36);
            this.pnlReplay.Margin = new System.Windows.Forms.Padding(0);
            this.pnlReplay.Name = "pnlReplay";
            this.pnlReplay.Size = new System.Drawing.Size(1219, 36);
            this.pnlReplay.TabIndex = 1;
            // 
            // ptbReplay
            // 
            this.ptbReplay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbReplay.Clicked = false;
            this.ptbReplay.Image = global::Veltario.NVR.Common.Properties.Resources.dc_fullscreen;
            this.ptbReplay.Location = new System.Drawing.Point(3, 6);
            this.ptbReplay.Name = "ptbReplay";
            this.ptbReplay.Size = new System.Drawing.Size(38, 25);
            this.ptbReplay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbReplay.TabIndex = 13;
            this.ptbReplay.TabStop = false;
            this.ptbReplay.Click += new System.EventHandler(this.ptbReplay_Click);
            // 
            // ptbSync
            // 
            this.ptbSync.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbSync.Clicked = false;
            this.ptbSync.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ptbSync.Enabled = false;
            this.ptbSync.Image = global::Veltario.NVR.Common.Properties.Resources.sync_disable;
            this.ptbSync.Location = new System.Drawing.Point(132, 6);
            this.ptbSync.Name = "ptbSync";
            this.ptbSync.Size = new System.Drawing.Size(40, 25);
            this.ptbSync.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbSync.TabIndex = 12;
            this.ptbSync.TabStop = false;
            this.ptbSync.Tag = "Sync";
            this.ptbSync.Click += new System.EventHandler(this.ptbSync_Click);
            // 
            // btnSync
            // 
            this.btnSync.AutoEllipsis = true;
            this.btnSync.BackColor = System.Drawing.Color.White;
            this.btnSync.Enabled = false;
            this.btnSync.Location = new System.Drawing.Point(199, 6);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(62, 23);
            this.btnSync.TabIndex = 11;
            this.btnSync.Text = "Sync";
            this.btnSync.Visible = false;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // ptbReplay1
            // 
            this.ptbReplay1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbReplay1.Clicked = false;
            this.ptbReplay1.Image = global::Veltario.NVR.Common.Properties.Resources.dc_1;
            this.ptbReplay1.Location = new System.Drawing.Point(42, 6);
            this.ptbReplay1.Name = "ptbReplay1";
            this.ptbReplay1.Size = new System.Drawing.Size(38, 25);
            this.ptbReplay1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbReplay1.TabIndex = 10;
            this.ptbReplay1.TabStop = false;
            this.ptbReplay1.Tag = "1#1x1";
            this.ptbReplay1.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbReplay4
            // 
            this.ptbReplay4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbReplay4.Clicked = false;
            this.ptbReplay4.Enabled = false;
            this.ptbReplay4.Image = global::Veltario.NVR.Common.Properties.Resources.dc_4;
            this.ptbReplay4.Location = new System.Drawing.Point(88, 6);
            this.ptbReplay4.Name = "ptbReplay4";
            this.ptbReplay4.Size = new System.Drawing.Size(38, 25);
            this.ptbReplay4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbReplay4.TabIndex = 9;
            this.ptbReplay4.TabStop = false;
            this.ptbReplay4.Tag = "4#2x2";
            this.ptbReplay4.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // pnlLive
            // 
            this.pnlLive.Controls.Add(this.ptbLive12);
            this.pnlLive.Controls.Add(this.ptbLive28);
            this.pnlLive.Controls.Add(this.ptbLive36);
            this.pnlLive.Controls.Add(this.ptbLive25);
            this.pnlLive.Controls.Add(this.ptbLive16);
            this.pnlLive.Controls.Add(this.ptbSpot);
            this.pnlLive.Controls.Add(this.ptbLive9);
            this.pnlLive.Controls.Add(this.ptbHome);
            this.pnlLive.Controls.Add(this.ptbLiveFull);
            this.pnlLive.Controls.Add(this.ptbLive17);
            this.pnlLive.Controls.Add(this.ptbLive15);
            this.pnlLive.Controls.Add(this.ptbLive13);
            this.pnlLive.Controls.Add(this.ptbLive1);
            this.pnlLive.Controls.Add(this.ptbLive4);
            this.pnlLive.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLive.Location = new System.Drawing.Point(0, 0);
            this.pnlLive.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLive.Name = "pnlLive";
            this.pnlLive.Size = new System.Drawing.Size(1219, 36);
            this.pnlLive.TabIndex = 0;
            // 
            // ptbLive12
            // 
            this.ptbLive12.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive12.Clicked = false;
            this.ptbLive12.Image = global::Veltario.NVR.Common.Properties.Resources.dc_12_3;
            this.ptbLive12.Location = new System.Drawing.Point(299, 6);
            this.ptbLive12.Name = "ptbLive12";
            this.ptbLive12.Size = new System.Drawing.Size(38, 25);
            this.ptbLive12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive12.TabIndex = 21;
            this.ptbLive12.TabStop = false;
            this.ptbLive12.Tag = "12#4x3";
            this.ptbLive12.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbLive28
            // 
            this.ptbLive28.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive28.Clicked = false;
            this.ptbLive28.Image = global::Veltario.NVR.Common.Properties.Resources.dc_2_8_3;
            this.ptbLive28.Location = new System.Drawing.Point(262, 6);
            this.ptbLive28.Name = "ptbLive28";
            this.ptbLive28.Size = new System.Drawing.Size(38, 25);
            this.ptbLive28.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive28.TabIndex = 20;
            this.ptbLive28.TabStop = false;
            this.ptbLive28.Tag = "10#2+8";
            this.ptbLive28.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbLive36
            // 
            this.ptbLive36.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive36.Clicked = false;
            this.ptbLive36.Image = global::Veltario.NVR.Common.Properties.Resources.dc_36_3;
            this.ptbLive36.Location = new System.Drawing.Point(410, 6);
            this.ptbLive36.Name = "ptbLive36";
            this.ptbLive36.Size = new System.Drawing.Size(38, 25);
            this.ptbLive36.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive36.TabIndex = 19;
            this.ptbLive36.TabStop = false;
            this.ptbLive36.Tag = "36#6x6";
            this.ptbLive36.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbLive25
            // 
            this.ptbLive25.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive25.Clicked = false;
            this.ptbLive25.Image = global::Veltario.NVR.Common.Properties.Resources.dc_25_3;
            this.ptbLive25.Location = new System.Drawing.Point(373, 6);
            this.ptbLive25.Name = "ptbLive25";
            this.ptbLive25.Size = new System.Drawing.Size(38, 25);
            this.ptbLive25.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive25.TabIndex = 18;
            this.ptbLive25.TabStop = false;
            this.ptbLive25.Tag = "25#5x5";
            this.ptbLive25.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbLive16
            // 
            this.ptbLive16.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive16.Clicked = false;
            this.ptbLive16.Image = global::Veltario.NVR.Common.Properties.Resources.dc_16_3;
            this.ptbLive16.Location = new System.Drawing.Point(336, 6);
            this.ptbLive16.Name = "ptbLive16";
            this.ptbLive16.Size = new System.Drawing.Size(38, 25);
            this.ptbLive16.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive16.TabIndex = 17;
            this.ptbLive16.TabStop = false;
            this.ptbLive16.Tag = "16#4x4";
            this.ptbLive16.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbSpot
            // 
            this.ptbSpot.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbSpot.Clicked = false;
            this.ptbSpot.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ptbSpot.Enabled = false;
            this.ptbSpot.Image = global::Veltario.NVR.Common.Properties.Resources.dc_spot_3;
            this.ptbSpot.Location = new System.Drawing.Point(447, 6);
            this.ptbSpot.Name = "ptbSpot";
            this.ptbSpot.Size = new System.Drawing.Size(43, 25);
            this.ptbSpot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbSpot.TabIndex = 11;
            this.ptbSpot.TabStop = false;
            this.ptbSpot.Tag = "30"; //set default to 30 s
            this.ptbSpot.MouseLeave += new System.EventHandler(this.ptbSpot_MouseLeave);
            this.ptbSpot.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ptbSpot_MouseClick);
            this.ptbSpot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ptbSpot_MouseDown);
            this.ptbSpot.MouseEnter += new System.EventHandler(this.ptbSpot_MouseEnter);
            // 
            // ptbLive9
            // 
            this.ptbLive9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive9.Clicked = false;
            this.ptbLive9.Image = global::Veltario.NVR.Common.Properties.Resources.dc_9_3;
            this.ptbLive9.Location = new System.Drawing.Point(225, 6);
            this.ptbLive9.Name = "ptbLive9";
            this.ptbLive9.Size = new System.Drawing.Size(38, 25);
            this.ptbLive9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive9.TabIndex = 10;
            this.ptbLive9.TabStop = false;
            this.ptbLive9.Tag = "9#3x3";
            this.ptbLive9.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbHome
            // 
            this.ptbHome.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbHome.Clicked = false;
            this.ptbHome.Enabled = false;
            this.ptbHome.Image = global::Veltario.NVR.Common.Properties.Resources.dc_home_3;
            this.ptbHome.Location = new System.Drawing.Point(490, 6);
            this.ptbHome.Name = "ptbHome";
            this.ptbHome.Size = new System.Drawing.Size(43, 25);
            this.ptbHome.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbHome.TabIndex = 9;
            this.ptbHome.TabStop = false;
            this.ptbHome.Click += new System.EventHandler(this.ptbHome_Click);
            // 
            // ptbLiveFull
            // 
            this.ptbLiveFull.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLiveFull.Clicked = false;
            this.ptbLiveFull.Image = global::Veltario.NVR.Common.Properties.Resources.dc_fullscreen;
            this.ptbLiveFull.Location = new System.Drawing.Point(3, 6);
            this.ptbLiveFull.Name = "ptbLiveFull";
            this.ptbLiveFull.Size = new System.Drawing.Size(38, 25);
            this.ptbLiveFull.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLiveFull.TabIndex = 8;
            this.ptbLiveFull.TabStop = false;
            this.ptbLiveFull.Click += new System.EventHandler(this.ptbLiveFull_Click);
            // 
            // ptbLive17
            // 
            this.ptbLive17.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive17.Clicked = false;
            this.ptbLive17.Image = global::Veltario.NVR.Common.Properties.Resources.dc_1_7_3;
            this.ptbLive17.Location = new System.Drawing.Point(188, 6);
            this.ptbLive17.Name = "ptbLive17";
            this.ptbLive17.Size = new System.Drawing.Size(38, 25);
            this.ptbLive17.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive17.TabIndex = 7;
            this.ptbLive17.TabStop = false;
            this.ptbLive17.Tag = "8#1+7";
            this.ptbLive17.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbLive15
            // 
            this.ptbLive15.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive15.Clicked = false;
            this.ptbLive15.Image = global::Veltario.NVR.Common.Properties.Resources.dc_1_5_3;
            this.ptbLive15.Location = new System.Drawing.Point(151, 6);
            this.ptbLive15.Name = "ptbLive15";
            this.ptbLive15.Size = new System.Drawing.Size(38, 25);
            this.ptbLive15.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive15.TabIndex = 6;
            this.ptbLive15.TabStop = false;
            this.ptbLive15.Tag = "6#1+5";
            this.ptbLive15.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbLive13
            // 
            this.ptbLive13.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive13.Clicked = false;
            this.ptbLive13.Image = global::Veltario.NVR.Common.Properties.Resources.dc_1_3_4;
            this.ptbLive13.Location = new System.Drawing.Point(114, 6);
            this.ptbLive13.Name = "ptbLive13";
            this.ptbLive13.Size = new System.Drawing.Size(38, 25);
            this.ptbLive13.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive13.TabIndex = 5;
            this.ptbLive13.TabStop = false;
            this.ptbLive13.Tag = "4#1+3";
            this.ptbLive13.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbLive1
            // 
            this.ptbLive1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive1.Clicked = false;
            this.ptbLive1.Image = global::Veltario.NVR.Common.Properties.Resources.dc_1_31;
            this.ptbLive1.Location = new System.Drawing.Point(40, 6);
            this.ptbLive1.Name = "ptbLive1";
            this.ptbLive1.Size = new System.Drawing.Size(38, 25);
            this.ptbLive1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive1.TabIndex = 4;
            this.ptbLive1.TabStop = false;
            this.ptbLive1.Tag = "1#1x1";
            this.ptbLive1.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // ptbLive4
            // 
            this.ptbLive4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ptbLive4.Clicked = false;
            this.ptbLive4.Image = global::Veltario.NVR.Common.Properties.Resources.dc_4_3;
            this.ptbLive4.Location = new System.Drawing.Point(77, 6);
            this.ptbLive4.Name = "ptbLive4";
            this.ptbLive4.Size = new System.Drawing.Size(38, 25);
            this.ptbLive4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbLive4.TabIndex = 3;
            this.ptbLive4.TabStop = false;
            this.ptbLive4.Tag = "4#2x2";
            this.ptbLive4.Click += new System.EventHandler(this.ptbDivision_Click);
            // 
            // pctMain
            // 
            this.pctMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(75)))), ((int)(((byte)(81)))));
            this.pctMain.CurrentPage = 1;
            this.pctMain.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctMain.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pctMain.IsPlayback = false;
            this.pctMain.Location = new System.Drawing.Point(1386, 0);
            this.pctMain.Name = "pctMain";
            this.pctMain.Size = new System.Drawing.Size(197, 108);
            this.pctMain.TabIndex = 5;
            this.pctMain.TotalPage = 33;
            this.pctMain.Load += new System.EventHandler(this.pctMain_Load);
            this.pctMain.PageChange += new Veltario.NVR.Common.Event.PageChangeEventHandler(this.pctMain_PageChange);
            this.pctMain.TotalPageNumberChanged += new Veltario.NVR.CommonLibrary.Event.EventHandlerOfInt(this.pctMain_TotalPageNumberChanged);
            // 
            // tmrAlarm
            // 
            this.tmrAlarm.Tick += new System.EventHandler(this.tmrAlarm_Tick);
            // 
            // tmrIgnore
            // 
            this.tmrIgnore.Interval = 500;
            this.tmrIgnore.Tick += new System.EventHandler(this.tmrIgnore_Tick);
            // 
            // pctTVWall
            // 
            this.pctTVWall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(75)))), ((int)(((byte)(81)))));
            this.pctTVWall.CurrentPage = 1;
            this.pctTVWall.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctTVWall.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pctTVWall.IsPlayback = false;
            this.pctTVWall.Location = new System.Drawing.Point(1187, 0);
            this.pctTVWall.Name = "pctTVWall";
            this.pctTVWall.Size = new System.Drawing.Size(199, 108);
            this.pctTVWall.TabIndex = 7;
            this.pctTVWall.TotalPage = 1;
            this.pctTVWall.Visible = false;
            this.pctTVWall.PageChange += new Veltario.NVR.Common.Event.PageChangeEventHandler(this.pctTVWall_PageChange);
            // 
            // DivisionControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(75)))), ((int)(((byte)(81)))));
            this.ClientSize = new System.Drawing.Size(1637, 108);
            this.Controls.Add(this.pctTVWall);
            this.Controls.Add(this.pnlDivision);
            this.Controls.Add(this.pctMain);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlFunction);
            this.Controls.Add(this.pnlCommon);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DivisionControl";
            this.Load += new System.EventHandler(this.DivisionControl_Load);
            this.pnlCommon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptbAlarm)).EndInit();
            this.pnlFunction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptbMultiVoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbVoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbVolum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCapture)).EndInit();
            this.pnlDivision.ResumeLayout(false);
            this.pnlTVWall.ResumeLayout(false);
            this.pnlReplay.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptbReplay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSync)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbReplay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbReplay4)).EndInit();
            this.pnlLive.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSpot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbHome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLiveFull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLive4)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlCommon;
        private System.Windows.Forms.Panel pnlFunction;
        /// <summary>
        /// Its Tag alternates between 0 and 1 on each tmrAlarm tick to pick which alarm bitmap is
        /// shown. The designer starts it at 1.
        /// </summary>
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbAlarm;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// The live-view pager. A change in its total page count turns the spot button on or off
        /// through pctMain_TotalPageNumberChanged.
        /// </summary>
        private PaginationControl pctMain;
        private System.Windows.Forms.Panel pnlDivision;
        private System.Windows.Forms.Panel pnlReplay;
        private System.Windows.Forms.Panel pnlLive;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbVolum;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbCapture;
        /// <summary>
        /// Its Tag holds the dwelling value read by DwellingTime: the designer's string "30" at
        /// first, and an int once DwellingTime is set. Unlike the layout buttons, this Tag is not
        /// in the "count#style" form.
        /// </summary>
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbSpot;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive9;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbHome;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLiveFull;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive17;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive15;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive13;
        /// <summary>
        /// The live layout buttons share ptbDivision_Click. Their Tags, such as "1#1x1", give the
        /// pane count and the style string that GenerateViewInfor splits on '#'.
        /// </summary>
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive1;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive4;
        /// <summary>
        /// ClickDivisionLayout treats a button as a playback button only because its Name contains
        /// "Replay", so renaming ptbReplay1 or ptbReplay4 would send their clicks as RealTime.
        /// </summary>
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbReplay1;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbReplay4;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// No Interval is set, so the WinForms default of 100 ms applies. Each tick flips the alarm
        /// image, which makes the button blink.
        /// </summary>
        private System.Windows.Forms.Timer tmrAlarm;
        private System.Windows.Forms.Timer tmrIgnore;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbVoice;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel btnSync;
        /// <summary>
        /// Its Tag holds "Sync" or "Async", set by ChangeSyncAndSingle. The Tag names the mode that
        /// a click switches to.
        /// </summary>
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbSync;
        private PaginationControl pctTVWall;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbReplay;
        private System.Windows.Forms.Panel pnlTVWall;
        /// <summary>
        /// Items are VideoStationInfor objects. Changing the selection to a different station ID
        /// loads that station's cameras through cbbVS_SelectedIndexChanged.
        /// </summary>
        private Veltario.NVR.CommonLibrary.Controls.CustomComboBox cbbVS;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblSelectVS;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbMultiVoice;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive12;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive28;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive36;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive25;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbLive16;

        #region Variables
        /// <summary>
        /// The last page type passed to ChangeFunctionVisible (0 live view, 2 playback, 3 or 4
        /// settings). ChangeAllBtnPanelVisibleStatus replays it in Media mode.
        /// </summary>
        private int _functionType = 0;

        /// <summary>
        /// Whether auto page turning has been started. OnAutoTurnPageEnabled sets and clears it,
        /// ChangeSpotUIStatus(false) clears it, and ptbSpot_MouseLeave reads it to choose the spot
        /// image.
        /// </summary>
        private bool isSpotting = false;
        /// <summary>
        /// Holds at most one entry, because ProcessPopup removes the first entry before adding the
        /// newest alarm.
        /// </summary>
        private List<PopupInfor> _popups = new List<PopupInfor>();

        /// <summary>
        /// ID of the station whose cameras were last loaded. It is reset to "" when the combo
        /// becomes empty, so a station added again later is reloaded.
        /// </summary>
        private string _oldVideoStationID = "";
        /// <summary>
        /// Not cleared when stations are removed, so AddVideoStationListToComboboxForInit can
        /// select the same station again after the combo is refilled.
        /// </summary>
        private string _lastVideoStationID = "";

        private ViewInfor _currentViewInfor = null;

        // Alarm Monitor Variables
        private Dictionary<string, PopupInfor> _monitorAlarmProcessIdList = new Dictionary<string, PopupInfor>();
        /// <summary>
        /// FIFO queue of message-68 alarms waiting for the monitor thread. Entries are added by
        /// DataProcess68, pruned by InitAlarmMoniterInfor and removed once played. Every access in
        /// this class takes _alarmMonitorLock.
        /// </summary>
        private ArrayList _monitorAlarmPopupList = new ArrayList();
        /// <summary>
        /// Maps ServerId concatenated with RId, for example "S1"+"R2" giving "S1R2", to the monitor
        /// index string read from AlarmMonitor.xml.
        /// </summary>
        private Dictionary<string, string> _alarmMonitorIndexList = new Dictionary<string, string>();
        /// <summary>
        /// Interval per ServerId+RId key. The monitor thread multiplies it by 1000 and compares it
        /// with Environment.TickCount milliseconds.
        /// </summary>
        private Dictionary<string, int> _alarmVideoIntervalList = new Dictionary<string, int>();
        /// <summary>
        /// Playback duration per ServerId+RId key. It is passed to CameraLiveUtil.PlayCameraLive
        /// and also added to the interval wait in ThreadAlarmMonitor.
        /// </summary>
        private Dictionary<string, int> _alarmVideoDurationTimeList = new Dictionary<string, int>();
        /// <summary>
        /// Created and started only in the constructor's first product-type branch. It is a
        /// background thread with an endless loop.
        /// </summary>
        Thread _alarmMonitorThread = null;
        /// <summary>
        /// Guards _monitorAlarmPopupList and _monitorAlarmProcessIdList, which the UI thread and
        /// the alarm monitor thread both read and change.
        /// </summary>
        private readonly object _alarmMonitorLock = new object();

        /// <summary>
        /// Which voice mode was last requested: true for the multi-voice button, false for the
        /// single one. Voice compares it with the new request and closes the open session when they
        /// differ.
        /// </summary>
        private bool _allCmeraVoice = false;

        /// <summary>
        /// Camera Alarm
        /// </summary>
        private Bitmap dc_alarm = Resources.dc_alarm;
        /// <summary>
        /// Resource bitmaps are loaded once per control into fields. Most layouts have a pair
        /// passed to InitializePictureButton (base name and _2) and a separate image used while the
        /// button is disabled.
        /// </summary>
        private Bitmap dc_alarm3 = Resources.dc_alarm3;

        /// <summary>
        /// 1 * 1
        /// </summary>
        private Bitmap dc_1_31 = Resources.dc_1_31;
        /// <summary>
        /// Disabled images for the smaller live layouts. Most end in _3; 1x1 uses dc_1_31 and 1+3
        /// uses dc_1_3_4.
        /// </summary>
        private Bitmap dc_4_3 = Resources.dc_4_3;
        private Bitmap dc_1_3_4 = Resources.dc_1_3_4;
        private Bitmap dc_1_5_3 = Resources.dc_1_5_3;
        private Bitmap dc_1_7_3 = Resources.dc_1_7_3;
        private Bitmap dc_9_3 = Resources.dc_9_3;

        private Bitmap dc_1 = Resources.dc_1;
        private Bitmap dc_1_2 = Resources.dc_1_2;
        private Bitmap dc_fullscreen = Resources.dc_fullscreen;
        private Bitmap dc_fullscreen2 = Resources.dc_fullscreen2;
        private Bitmap dc_fullscreen_disable = Resources.dc_fullscreen_disable;
        private Bitmap dc_4 = Resources.dc_4;
        private Bitmap dc_4_2 = Resources.dc_4_2;
        private Bitmap dc_1_3 = Resources.dc_1_3;
        private Bitmap dc_1_3_2 = Resources.dc_1_3_2;
        private Bitmap dc_1_5 = Resources.dc_1_5;
        private Bitmap dc_1_5_2 = Resources.dc_1_5_2;
        private Bitmap dc_1_7 = Resources.dc_1_7;
        private Bitmap dc_1_7_2 = Resources.dc_1_7_2;
        private Bitmap dc_9 = Resources.dc_9;
        private Bitmap dc_9_2 = Resources.dc_9_2;

        /// <summary>
        /// Image pairs for ptbSync; the pair is chosen by whether its Tag says "Sync" or "Async".
        /// sync_disable is used while synchronised playback is unavailable.
        /// </summary>
        private Bitmap sync = Resources.sync;
        private Bitmap sync_hover = Resources.sync_hover;
        private Bitmap async = Resources.async;
        private Bitmap async_hover = Resources.async_hover;
        private Bitmap sync_disable = Resources.sync_disable;

        /// <summary>
        /// Spot images: dc_spot_1 while spotting or on a left press, dc_spot as the normal image,
        /// dc_spot_2 on hover and dc_spot_3 while disabled.
        /// </summary>
        private Bitmap dc_spot_1 = Resources.dc_spot_1;  // Mouse Leave
        private Bitmap dc_spot_3 = Resources.dc_spot_3;
        private Bitmap dc_spot = Resources.dc_spot;
        private Bitmap dc_home_3 = Resources.dc_home_3;
        private Bitmap dc_home = Resources.dc_home;
        private Bitmap dc_home_2 = Resources.dc_home_2;

        private Bitmap dc_sound3 = Resources.dc_sound3;
        private Bitmap fullScreen_capture_click = Resources.fullScreen_capture_click;
        private Bitmap dc_sound = Resources.dc_sound;
        private Bitmap dc_sound2 = Resources.dc_sound2;
        private Bitmap fullScreen_capture = Resources.fullScreen_capture;
        private Bitmap fullScreen_capture_hhover = Resources.fullScreen_capture_hhover;
        private Bitmap dc_help = Resources.dc_help;
        private Bitmap dc_help2 = Resources.dc_help2; 

        private Bitmap dc_spot_2 = Resources.dc_spot_2;
        private Bitmap dc_2_8 = Resources.dc_2_8;
        private Bitmap dc_2_8_2 = Resources.dc_2_8_2;
        private Bitmap dc_2_8_3 = Resources.dc_2_8_3;
        private Bitmap dc_16 = Resources.dc_16;
        private Bitmap dc_16_2 = Resources.dc_16_2;
        private Bitmap dc_16_3 = Resources.dc_16_3;
        private Bitmap dc_12 = Resources.dc_12;
        private Bitmap dc_12_2 = Resources.dc_12_2;
        private Bitmap dc_12_3 = Resources.dc_12_3;
        private Bitmap dc_25 = Resources.dc_25;
        private Bitmap dc_25_2 = Resources.dc_25_2;
        private Bitmap dc_25_3 = Resources.dc_25_3;
        private Bitmap dc_36 = Resources.dc_36;
        private Bitmap dc_36_2 = Resources.dc_36_2;
        private Bitmap dc_36_3 = Resources.dc_36_3;

        private Bitmap Voice_click = Resources.Voice_click;  //点击后的单路状态图片
        private Bitmap Voice_batton = Resources.Voice_batton;  // 默认正常状态图片
        private Bitmap Voice_over = Resources.Voice_over;  //  鼠标移动上去的界面
        private Bitmap Voice_null = Resources.Voice_null;  // 灰化状态图片

        private Bitmap Voice_more_click = Resources.Voice_more_click;  //点击后的多路状态图片
        private Bitmap Voice_more_batton = Resources.Voice_more_batton;  // 默认正常状态图片
        private Bitmap Voice_more_over = Resources.Voice_more_over;  //  鼠标移动上去的界面
        private Bitmap Voice_more_null = Resources.Voice_more_null;  // 灰化状态图片

        /// <summary>
        /// Native audio entry points. The code treats dcIsOpened as whether a voice session is open
        /// and dcClose as ending it; the int returned by dcClose is only logged.
        /// </summary>
        [DllImport("DualAudio.dll")]
        static extern int dcClose();
        [DllImport("DualAudio.dll")]
        static extern bool dcIsOpened();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DivisionControl()
        {
            InitializeComponent();           
            // Runs after InitializeComponent, because it needs the designer's child controls to
            // exist.
            FontUtil.InitFont(this);
            // Hides both voice buttons when the speaker function is absent. checkForLiveview can
            // later restore them from the same check.
            LoadFunction();
            // Publishes this instance through Environments.DVControl; a later-constructed
            // DivisionControl replaces it there.
            Environments.DVControl = this;

            

            // The designer lays out 108 pixels, but only one 36-pixel row shows. pnlLive,
            // pnlReplay and pnlTVWall are all docked to the top, so hiding two of them moves the
            // visible one to the top.
            Height = 36;
            // In this product type the function and alarm panels are shown, the alarm-monitor
            // config events are handled and the monitor thread runs. Otherwise every live layout
            // button, spot, home and the pager are hidden and no monitor thread exists.
            if (Environments.ProductType == ProductType.DigitalCenter)
            {
                pnlFunction.Visible = true;
                pnlCommon.Visible = true;
                // On this model flag the 5x5 and 6x6 buttons are hidden.
                // changeScreenBtnEnableStatus still sets their Enabled and images, but they stay
                // out of view.
                if (Environments.IsSMR5000)
                {
                    ptbLive25.Visible = false;
                    ptbLive36.Visible = false;
                }

                // Both handlers re-read AlarmMonitor.xml through InitAlarmMoniterInfor, so
                // configuration changes take effect without rebuilding the control.
                Environments.UpdateAlarmMonitorConfig += new EventHandler(Environments_UpdateAlarmMonitorConfig);
                Environments.DownloadDomainFileComplete += Environments_DownloadDomainFileComplete;
                // The lambda keeps a reference to this control, and the loop never exits, so the
                // thread lives for the rest of the process.
                _alarmMonitorThread = new Thread(() => { ThreadAlarmMonitor(); });
                _alarmMonitorThread.IsBackground = true;
                _alarmMonitorThread.Start();
            }
            else
            {
                pnlFunction.Visible = false;
                pnlCommon.Visible = false;
                ptbLive1.Visible = false;
                ptbLive4.Visible = false;
                ptbLive13.Visible = false;
                ptbLive15.Visible = false;
                ptbLive17.Visible = false;
                ptbLive9.Visible = false;
                ptbLive28.Visible = false;
                ptbLive12.Visible = false;
                ptbLive16.Visible = false;
                ptbLive25.Visible = false;
                ptbLive36.Visible = false;
                ptbSpot.Visible = false;
                ptbHome.Visible = false;
                pctMain.Visible = false;
            }

            // Registers for messages 11060 and 68. Environments delivers them to LoadData, which
            // passes them to ProcessPopup.
            Environments.AddSendModule(11060, this);
            Environments.AddSendModule(68, this);
            Environments.LogoutDomainServer += new EventHandler(Environments_LogoutDomainServer);
            Environments.ResetTimeSearchDivision += new EventHandler(Environments_ResetTimeSearchDivision);

            // Without this flag only the playback full-screen button stays in the playback row;
            // the 1x1, 2x2 and sync buttons are hidden.
            if (Environments.EnableFour == false)
            {
                ptbReplay1.Visible = false;
                ptbReplay4.Visible = false;
                ptbSync.Visible = false;
            }

            this.LoadLanguage();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Dwelling time used for automatic page turning.
        /// </summary>
        internal int DwellingTime
        {
            // Convert.ToInt32 accepts both the designer's string "30" and the int stored by the
            // setter, so the Tag's type can change without breaking reads.
            get
            {
                return Convert.ToInt32(ptbSpot.Tag);
            }
            set
            {
                ptbSpot.Tag = value;
                // Passes changeStatus false. If spotting is already on, the new value is resent
                // without stopping; if it is off, this starts spotting.
                OnAutoTurnPageEnabled(value, false);
            }
        }

        #region Divisions
        DivisionView _divisionViewLiveview = null;
        /// <summary>
        /// Every non-null assignment adds the four handlers again, and nothing here removes them
        /// from a view that is replaced.
        /// </summary>
        public DivisionView DivisionViewLiveview
        {
            get
            {
                return this._divisionViewLiveview;
            }
            set
            {
                this._divisionViewLiveview = value;
                if (this._divisionViewLiveview != null)
                {
                    this.RegistryDivisionViewLiveviewEvent();
                }
            }
        }
        DivisionView _divisionViewPlayback = null;
        /// <summary>
        /// Assignment wires load-complete and sync events, plus grid changes when DvtMain is
        /// already set at that moment.
        /// </summary>
        public DivisionView DivisionViewPlayback
        {
            get
            {
                return this._divisionViewPlayback;
            }
            set
            {
                this._divisionViewPlayback = value;
                if (this._divisionViewPlayback != null)
                {
                    this.RegistryDivisionViewPlaybackEvent();
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets which row and pager are visible for a page type. Types not listed in the switch
        /// change only _functionType.
        /// </summary>
        public void ChangeFunctionVisible(int functionType)
        {
            _functionType = functionType;
            switch (functionType)
            {
                case 0:   // PageType.LiveView
                    pnlLive.Visible = true;
                    pnlReplay.Visible = false;
                    pctMain.Visible = true;
                    break;
                case 2:   // PageType.Playback
                    pnlLive.Visible = false;
                    pnlReplay.Visible = true;
                    pctMain.Visible = false;
                    //播放的权限         
                    if (!Environments.LoginAccount.IsHasPermission(PermissionType.PlayBack))
                    {
                        ptbReplay1.Enabled = false;
                        ptbReplay4.Enabled = false;
                        return;
                    }
                    else
                    {

                        // The button for the current layout is disabled and the other is enabled.
                        // Values other than 1 or 4 leave both buttons as they are.
                        if (Environments._playBackDivisionNum == 1)
                        {
                            ptbReplay1.Enabled = false;
                            ptbReplay4.Enabled = true;
                        }
                        else if (Environments._playBackDivisionNum == 4)
                        {
                            ptbReplay1.Enabled = true;
                            ptbReplay4.Enabled = false;
                        }
                    }
                    break;
                case 3:   // PageType.Setting
                case 4:   // PageType.QuickSetup
                    pnlLive.Visible = false;
                    pnlReplay.Visible = false;
                    pctMain.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// According totalPage to initialized page number.
        /// </summary>
        /// <param name="totalPage"></param>
        public void InitializePageNo(int totalPage)
        {
            // Called with 1 from the Load handler. It is also set from
            // DivisionView_ChildViewEnabled whenever the live view reports a new page count.
            pctMain.TotalPage = totalPage;
        }

        /// <summary>
        /// The Tag names the mode a click switches to: when playback is not synchronised the Tag
        /// becomes "Sync", so ptbSync_Click then sets IsSyncPlay to true.
        /// </summary>
        public void ChangeSyncAndSingle(bool isSync)
        {
            if (!isSync)
            {
                ptbSync.Tag = "Sync";
                ptbSync.InitializePictureButton(sync, sync_hover);
            }
            else
            {
                ptbSync.Tag = "Async";
                ptbSync.InitializePictureButton(async, async_hover);

            }
        }
      
        /// <summary>
        /// Load Data
        /// </summary>
        public override void LoadData(int did, object data)
        {
            // Only the two ids registered in the constructor are handled; any other did is
            // ignored.
            switch (did)
            {
                case 68:
                case 11060:
                    ProcessPopup(data, did);
                    break;
            }
        }

        public void ClearPopupList()
        {
            // Stops the blinking first, so a pending tick cannot swap the image back after the
            // reset below.
            TimerUtil.Stop(tmrAlarm);
            _popups.Clear();
            ptbAlarm.InitializePictureButton(dc_alarm, Adapter.GetValue("GF_CONTROL_ALARM"));
        }

        /// <summary>
        /// Switch screan layout button status.
        /// </summary>
        /// <param name="divisionNum">e.g. 1, 4</param>
        public void SwitchDivisionButtonStatus(int divisionNum, PlayType playType)
        {
            // Only Media playback changes the buttons, disabling the one for the current layout so
            // it cannot be clicked again. Counts other than 1 and 4 are ignored.
            switch (divisionNum)
            {
                case 1:
                    if (playType == PlayType.Media)
                    {
                        ptbReplay1.Enabled = false;
                        ptbReplay4.Enabled = true;
                    }
                    break;
                case 4:
                    if (playType == PlayType.Media)
                    {
                        ptbReplay1.Enabled = true;
                        ptbReplay4.Enabled = false;
                    }
                    break;
            }
        }

        public void EnableSynchronizePlayBack()
        {
            // Switch division layout 2x2 for playback
            if (ptbReplay4.Enabled)
            {
                // An enabled 2x2 button means the grid is not already 2x2, so this switches it
                // through the same path as a user click.
                ClickDivisionLayout(ptbReplay4);
            }
        }

        /// <summary>
        /// Three states: open with multi mode shows the multi button as clicked, open with single
        /// mode shows the single button as clicked, and closed shows both as normal.
        /// </summary>
        public void UpdataVoiceBtn()
        {
            if (dcIsOpened())
            {
                if (_allCmeraVoice)
                {
                    ptbVoice.InitializePictureButton(Voice_batton, Voice_over, Adapter.GetValue("GF_CONTROL_VOICE"));
                    ptbMultiVoice.InitializePictureButton(Voice_more_click, Voice_more_over, Adapter.GetValue("LBL_MULTI_VOICE"));
                }
                else
                {
                    ptbVoice.InitializePictureButton(Voice_click, Voice_over, Adapter.GetValue("GF_CONTROL_VOICE"));
                    ptbMultiVoice.InitializePictureButton(Voice_more_batton, Voice_more_over, Adapter.GetValue("LBL_MULTI_VOICE"));
                }
            }
            else
            {
                ptbVoice.InitializePictureButton(Voice_batton, Voice_over, Adapter.GetValue("GF_CONTROL_VOICE"));
                ptbMultiVoice.InitializePictureButton(Voice_more_batton, Voice_more_over, Adapter.GetValue("LBL_MULTI_VOICE"));
            }
        }

        public void InitializePageNoForTVWall(int totalPage)
        {
            // Each new total also moves the TV-wall pager back to the first page.
            pctTVWall.TotalPage = totalPage;
            pctTVWall.CurrentPage = 1;
        }

        public void ChangeVideoStationToCombobox(VideoStationInfor videoStationInfor)
        {
            // Contains and IndexOf use VideoStationInfor's equality. Putting the same object back
            // at its index refreshes the shown text; stations not in the list are ignored.
            if (cbbVS.Items.Contains(videoStationInfor))
            {
                cbbVS.Items[cbbVS.Items.IndexOf(videoStationInfor)] = videoStationInfor;
            }
        }

        public void AddVideoStationToComboboxForCreateVideoStation(VideoStationInfor videoStationInfor)
        {
            if (!cbbVS.Items.Contains(videoStationInfor))
            {
                cbbVS.Items.Add(videoStationInfor);
                // Selecting the new item raises SelectedIndexChanged, which loads the new
                // station's cameras right away.
                cbbVS.SelectedIndex = cbbVS.Items.Count - 1;
            }
        }

        /// <summary>
        /// Items already present are skipped. The remembered station is selected only if it was
        /// added in this call; otherwise the first item is selected. Example: empty combo, list [A,
        /// B, C], remembered ID of B gives index 1.
        /// </summary>
        public void AddVideoStationListToComboboxForInit(List<VideoStationInfor> videoStationInforList)
        {
            int lastSelectIndex = -1;
            foreach (VideoStationInfor item in videoStationInforList)
            {
                if (!cbbVS.Items.Contains(item))
                {
                    cbbVS.Items.Add(item);
                    if (item.ID == _lastVideoStationID)
                    {
                        lastSelectIndex = cbbVS.Items.Count - 1;
                    }
                }
            }

            if (cbbVS.Items.Count > 0)
            {
                // The upper bound can only fail if items were removed in between; with -1 the
                // first item is selected.
                if ((lastSelectIndex >= 0) && (lastSelectIndex <= cbbVS.Items.Count - 1))
                {
                    cbbVS.SelectedIndex = lastSelectIndex;
                }
                else
                {
                    cbbVS.SelectedIndex = 0;
                }
            }
        }

        public void DeleteVideoStationFromCombobox(VideoStationInfor videoStationInfor)
        {
            // Deleting the selected station removes it and then selects the first remaining one,
            // which loads that station's cameras.
            VideoStationInfor currentVideoStationInfor = cbbVS.SelectedItem as VideoStationInfor;
            if (currentVideoStationInfor != null && currentVideoStationInfor.ID == videoStationInfor.ID)
            {
                cbbVS.Items.RemoveAt(cbbVS.SelectedIndex);
                if (cbbVS.Items.Count != 0)
                {
                    cbbVS.SelectedIndex = 0;
                }
            }
            else
            {
                // Matches by ID rather than by equality, and removes only the first match.
                for (int index = 0; index < cbbVS.Items.Count; index++)
                {
                    VideoStationInfor currentVSInfor = cbbVS.Items[index] as VideoStationInfor;
                    if (currentVSInfor.ID == videoStationInfor.ID)
                    {
                        cbbVS.Items.RemoveAt(index);
                        break;
                    }
                }
            }
            // With no stations left, the loaded ID is forgotten so the same station loads again
            // when it is re-added.
            if(cbbVS.Items.Count==0)
            {
                _oldVideoStationID = "";
            }
        }

        /// <summary>
        /// Shows the row, pagers and alarm button for a play type. Other play types change nothing.
        /// </summary>
        public void ChangeAllBtnPanelVisibleStatus(PlayType playType)
        {
            if (playType == PlayType.RealTime)
            {
                pnlFunction.Visible = true;
                pnlLive.Visible = true;
                pnlReplay.Visible = false;
                pnlTVWall.Visible = false;

                pctMain.Visible = true;
                pctTVWall.Visible = false;

                ptbAlarm.Visible = true;
            }
            else if (playType == PlayType.Media)
            {
                pnlFunction.Visible = true;
                pnlLive.Visible = false;
                pnlReplay.Visible = true;
                pnlTVWall.Visible = false;

                ptbAlarm.Visible = true;
                // Runs last, so ChangeFunctionVisible with the stored page type sets the final
                // live/replay row and pctMain state for Media, after the lines above.
                ChangeFunctionVisible(this._functionType);
            }
            else if (playType == PlayType.TVWall)
            {
                pnlFunction.Visible = false;
                pnlLive.Visible = false;
                pnlReplay.Visible = false;
                pnlTVWall.Visible = true;

                pctMain.Visible = false;
                pctTVWall.Visible = true;

                ptbAlarm.Visible = false;
            }
        }
        #endregion

        #region Event Methods
        private void DivisionControl_Load(object sender, EventArgs e)
        {
            // Order matters: images are set first, then changeScreenBtnEnableStatus(null) swaps
            // the live layout buttons to disabled images until a view is loaded.
            InitializePageNo(1);
            Outputer.WriteLine("Dev.Beta@DivisionControl", "InitializePageNo");
            InitializePictureButton();
            Outputer.WriteLine("Dev.Beta@DivisionControl", "InitializePictureButton");
            changeScreenBtnEnableStatus(null);
            Outputer.WriteLine("Dev.Beta@DivisionControl", "changeScreenBtnEnableStatus");

            Outputer.WriteLine("Dev.Beta@DivisionControl", "LoadServerPermission");
            Outputer.WriteLine("Dev.Beta@DivisionControl", "Environments.SeriesName{0}", Environments.SeriesName);
            // The volume button's visibility depends on series and model flags; other series keep
            // the designer's visible state.
            if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
            {
                if (Environments.IsSMR8000 || Environments.IsSMR6000)
                {
                    ptbVolum.Visible = true;
                }
                else
                {
                    ptbVolum.Visible = false;
                }
            }
        }

        private void ptbSnapShot_Click(object sender, EventArgs e)
        {
            OnClickSnapShot(e);
            // ReloadToolTip runs after the handlers, so the tooltip is set up again after whatever
            // they changed.
            ptbCapture.ReloadToolTip();
        }

        private void ptbVolume_Click(object sender, EventArgs e)
        {
            OnClickVolume(e);
            ptbVolum.ReloadToolTip();
        }
        private void ptbMultiVoice_Click(object sender, EventArgs e)//多路
        {
            Voice(true);
        }

        private void ptbVoice_Click(object sender, EventArgs e)//单路
        {
            Voice(false);
        }

        /// <summary>
        /// Clicking the same voice button again closes the open session. Clicking the other button
        /// first closes the session, then opens one in the new mode. Example: single open, multi
        /// clicked: dcClose runs, so the next check can start a multi session.
        /// </summary>
        private void Voice(bool allCamera)
        {
            if (_allCmeraVoice != allCamera) 
            {
                Outputer.WriteLine("[Dev.Alpha@DivisionView@Voice]", "dcClose In _allCameraVoice != allCamera Start");
                int dcCloseret = dcClose();
                Outputer.WriteLine("[Dev.Alpha@DivisionView@Voice]", "dcClose In _allCameraVoice != allCamera Ret {0}", dcCloseret);
            }

            bool isVoiceOpen = dcIsOpened();
            Outputer.WriteLine("[Dev.Alpha@DivisionControl@Voice]", "Audio Is Opened : {0}", isVoiceOpen);
            if (isVoiceOpen)
            {
                Outputer.WriteLine("[Dev.Alpha@DivisionView@Voice]", "dcClose Start");
                int dcCloseret = dcClose();
                Outputer.WriteLine("[Dev.Alpha@DivisionView@Voice]", "dcClose Ret {0}", dcCloseret);
            }
            else
            {
                // ClickVoice handlers run on this new thread, and ThreadVoice calls
                // Environments.StopLoad when they return, pairing the StartLoad made here.
                Thread t = new Thread(() => { ThreadVoice(allCamera); });
                t.Start();
                Environments.StartLoad(this, 300000);
                // The result is checked right after StartLoad returns, and message 2372 or 2373 is
                // shown depending on it.
                isVoiceOpen = dcIsOpened();
                Outputer.WriteLine("[Dev.Alpha@DivisionControl@Voice]", "Audio Is Opened After Connect Voice: {0}", isVoiceOpen);
                if (isVoiceOpen)
                {
                    AlarmBox.Show(2372, AlarmType.OK);
                }
                else
                {
                    AlarmBox.Show(2373, AlarmType.OK);
                }
            }
            // Stored even when this call closed the session, so the next click compares against
            // the last mode requested.
            _allCmeraVoice = allCamera;
            UpdataVoiceBtn();
        }

        private void ThreadVoice(bool allCamera)
        {
            OnclickVoice(allCamera);
            Environments.StopLoad(ProcessResultType.OK, 0);
        }

        private void ptbLiveFull_Click(object sender, EventArgs e)
        {
            // A null ViewInfor tells DivisionChange subscribers that no layout was chosen, only a
            // RealTime full-screen request.
            OnDivisionChange(new DivisionChangeEventArgs(null, PlayType.RealTime));
            ptbLiveFull.ReloadToolTip();
        }

        private void ptbDivision_Click(object sender, EventArgs e)
        {
            // All layout buttons, live and replay, share this handler. The sender's Tag and Name
            // decide what ClickDivisionLayout does.
            PictureButton ptbDivision = sender as PictureButton;
            this.ClickDivisionLayout(ptbDivision);
            ptbDivision.ReloadToolTip();
        }

        private void ptbSpot_MouseClick(object sender, MouseEventArgs e)
        {
            // changeStatus true makes the click toggle: it starts spotting when off and stops it
            // with -1 when on.
            OnAutoTurnPageEnabled(Convert.ToInt32(ptbSpot.Tag), true);
        }

        private void ptbSpot_MouseDown(object sender, MouseEventArgs e)
        {
            // A right press opens SpotControl as a modal dialog at the press point, with this
            // control as owner, and disposes it afterwards. Any other button only shows the
            // pressed image.
            if (e.Button == MouseButtons.Right)
            {
                SpotControl choseSpot = new SpotControl(this);
                choseSpot.Location = ptbSpot.PointToScreen(e.Location);
                choseSpot.ShowDialog(this);
                choseSpot.Dispose();
            }
            else
            {
                ptbSpot.Image = dc_spot_1;
            }
        }

        private void ptbHome_Click(object sender, EventArgs e)
        {
            BeforeChangeEventArgs ert = new BeforeChangeEventArgs(false);
            OnRevertDivision(ert);
            // The home button stays enabled when a subscriber cancels the revert.
            if (ert.Cancel) return;
            changeHomeStatus(false);
        }

        private void ptbAlarm_Click(object sender, EventArgs e)
        {
            // Nothing happens when no server is logged in, and any pending popup is kept.
            if (Environments.LoginServers.Count == 0)
            {
                return;
            }
            Outputer.WriteLine("Div   Click   PopupsCount::   {0}", _popups.Count.ToString());
            if (_popups.Count > 0)
            {
                TimerUtil.Stop(tmrAlarm);
                ptbAlarm.InitializePictureButton(dc_alarm);
                List<PopupInfor> _popupsTemp = new List<PopupInfor>();
                // _popups holds at most one entry, so sending only index 0 hands over everything
                // pending.
                _popupsTemp.Add(_popups[0]);
                _popups.Clear();
                OnClickAlarm(_popupsTemp);
            }
        }

        private void pctMain_PageChange(object sender, PageChangeEventArgs e)
        {
            OnTurnPage(e);
        }

        private void DivisionView_ChildViewEnabled(object sender, int e)
        {
            // A single page leaves nothing to return from, so the home button is disabled.
            this.pctMain.TotalPage = e;
            if (e == 1) this.changeHomeStatus(false);
        }

        private void DivisionView_LoadLiveViewComplete(object sender, object e)
        {
            this.changeScreenBtnEnableStatus(e);
        }

        private void DivisionView_SwitchForDefaultView(object sender, EventArgs e)
        {            
            // Behaves like a user click on the 4x4 button, including the model checks in
            // ClickDivisionLayout.
            this.ptbDivision_Click(this.ptbLive16, new EventArgs());         
        }

        private void Environments_IsPlayBcakDivisonChange(object sender, int e)
        {
            Environments._playBackDivisionNum = e;
        }
        private void DivisionViewTableLayoutControl_DivisionChanged(object sender, int e)
        {
            // Stores the playback layout count that ChangeFunctionVisible reads, then updates the
            // 1x1/2x2 buttons.
            Environments._playBackDivisionNum = e;
            this.SwitchDivisionButtonStatus(e, PlayType.Media);
        }

        private void DivisionView_SwitchToChildView(object sender, bool e)
        {
            // Entering a child view disables home; leaving it enables home.
            if (e) this.changeHomeStatus(false);
            else this.changeHomeStatus(true);
        }

        private void tmrAlarm_Tick(object sender, EventArgs e)
        {
            // Logging out stops blinking and drops the pending popup, so a stale alarm cannot be
            // clicked afterwards.
            if (Environments.LoginServers.Count == 0)
            {
                TimerUtil.Stop(tmrAlarm);
                ptbAlarm.InitializePictureButton(dc_alarm);
                _popups.Clear();
                return;
            }

            // Tag alternates the images. Example: Tag 1 from the designer makes the first tick
            // show dc_alarm and set 0, and the next tick shows dc_alarm3 and sets 1.
            int tempTagFlag = Convert.ToInt32(ptbAlarm.Tag);
            Bitmap tempImage;
            if (tempTagFlag == 0)
            {
                tempImage = dc_alarm3;
                ptbAlarm.Tag = 1;
            }
            else
            {
                tempImage = dc_alarm;
                ptbAlarm.Tag = 0;
            }
            ptbAlarm.InitializePictureButton(tempImage, Adapter.GetValue("GF_CONTROL_ALARM"));
        }

        private void tmrIgnore_Tick(object sender, EventArgs e)
        {
        }

        private void Environments_LogoutDomainServer(object sender, EventArgs e)
        {
            // May be raised off the UI thread; LogoutDomainServer marshals itself with Invoke.
            LogoutDomainServer();
        }

        public void Environments_ResetTimeSearchDivision(object sender, EventArgs e)
        {
            // Goes through ClickDivisionLayout even when 2x2 is already current, so DivisionChange
            // is raised with a 2x2 Media view either way.
            ClickDivisionLayout(ptbReplay4);
        }

        private void Environments_UpdateAlarmMonitorConfig(object sender, EventArgs e)
        {
            // Both config events take this path; InitAlarmMoniterInfor marshals itself onto the UI
            // thread.
            this.InitAlarmMoniterInfor();
        }

        private void Environments_DownloadDomainFileComplete(object sender, DomainFileType e)
        {
            if (e == DomainFileType.AlarmMonitorConfig)
            {
                this.InitAlarmMoniterInfor();
            }
        }

        private void cbbVS_SelectedIndexChanged(object sender, EventArgs e)
        {
            VideoStationInfor selectedVideoStationInfor = cbbVS.SelectedItem as VideoStationInfor;
            // Null selections, such as after the last item is removed, do nothing.
            if (selectedVideoStationInfor != null && _oldVideoStationID != selectedVideoStationInfor.ID)
            {
                // 如果选择的Video Station没变，无需重新加载摄像机
                LoadVideoStationInforToUIEventArgs le = new LoadVideoStationInforToUIEventArgs(selectedVideoStationInfor);
                Environments.OnLoadVideoStationInforToUI(le);
                _oldVideoStationID = selectedVideoStationInfor.ID;
                // Kept apart from _oldVideoStationID, so the choice survives
                // DeleteVideoStationFromCombobox emptying the combo.
                _lastVideoStationID = selectedVideoStationInfor.ID;
            }
        }

        private void pctMain_TotalPageNumberChanged(object sender, int e)
        {
            // With zero or one page there is nothing to turn, so the spot button is disabled and
            // -1 stops any running auto turn.
            if (e == 1 || e == 0)
            {
                changeSpotStatus(false);
            }
            else
            {
                changeSpotStatus(true);
            }
        }

        private void ptbSpot_MouseEnter(object sender, EventArgs e)
        {
            ptbSpot.Image = dc_spot_2;
            // The tooltip text is set again on each hover, so it follows the current language.
            toolTip.SetToolTip(ptbSpot, Adapter.GetValue("AB_2107"));
        }

        private void ptbSpot_MouseLeave(object sender, EventArgs e)
        {
            // On leave the image shows whether spotting is on, undoing the hover image.
            if (isSpotting)
                ptbSpot.Image = dc_spot_1;
            else
                ptbSpot.Image = dc_spot;

        }

        private void pctTVWall_PageChange(object sender, PageChangeEventArgs e)
        {
            OnTurnPageForTVWall(e);
        }
        private void btnSync_Click(object sender, EventArgs e)
        {
            // Reads the label's text rather than a Tag: "Sync" turns synchronised playback on, any
            // other text turns it off.
            if (btnSync.Text == "Sync")
            {
                Environments.IsSyncPlay = true;
            }
            else
            {
                Environments.IsSyncPlay = false;
            }
        }

        private void ptbSync_Click(object sender, EventArgs e)
        {
            if (ptbSync.Tag == "Sync")
            {
                Environments.IsSyncPlay = true;
            }
            else
            {
                Environments.IsSyncPlay = false;
            }
            // Playback button state is announced after the flag is set, so listeners read the new
            // value.
            Environments.OnBackPlayButtonEnable(Environments.IsSyncPlay);
        }

        private void pctMain_Load(object sender, EventArgs e)
        {

        }

        private void ptbReplay_Click(object sender, EventArgs e)
        {
            // Same null ViewInfor as the live full-screen button, but with Media as the play type.
            OnDivisionChange(new DivisionChangeEventArgs(null, PlayType.Media));
            ptbReplay.ReloadToolTip();
        }
        #endregion

        #region Supplementary Methods
        private void LoadFunction()
        {
            // Voice buttons need the speaker function; without it they are hidden for the
            // control's lifetime unless checkForLiveview runs.
            if (!Environments.IsHaveFunction(ModuleFunctionType.SpeakerThreading))
            {
                ptbVoice.Visible = false;
                ptbMultiVoice.Visible = false;
            }
        }

        private void InitAlarmMoniterInfor()
        {
            // Invoke blocks the calling thread until the UI thread has rebuilt the maps.
            if (this.InvokeRequired)
            {
                DelegateNone de = new DelegateNone(InitAlarmMoniterInfor);
                this.Invoke(de);
            }
            else
            {
                try
                {
                    string fileName = FileManager.GetUserConfigFileName("AlarmMonitor.xml");
                    // If the file is missing, the three maps keep their old contents, and the
                    // queue below is pruned against them.
                    if (File.Exists(fileName))
                    {
                        this._alarmMonitorIndexList.Clear();
                        this._alarmVideoDurationTimeList.Clear();
                        this._alarmVideoIntervalList.Clear();
                        // The maps are cleared before parsing. If a LastTime or IntervalTime value
                        // fails to convert, the catch logs it and the maps keep only the nodes
                        // read so far.
                        List<XmlNodeInfor> _xmlMonitors = XmlUtil.GetAllNodes(fileName, "Monitors");
                        foreach (XmlNodeInfor x in _xmlMonitors)
                        {
                            string serverId = x.Properties["ServerId"];
                            string ruleId = x.Properties["RuleId"];
                            string monitorIndex = x.Properties["ID"];
                            int lastTime = Convert.ToInt32(x.Properties["LastTime"]);
                            int intervalTime = Convert.ToInt32(x.Properties["IntervalTime"]);
                            // Keys join ServerId and RuleId without a separator, matching the
                            // ServerId+RId keys built in DataProcess68 and SetPopupAlarmInfor. A
                            // later node with the same key overwrites an earlier one.
                            string key = serverId + ruleId;
                            if (this._alarmMonitorIndexList.ContainsKey(key)) this._alarmMonitorIndexList[key] = monitorIndex;
                            else this._alarmMonitorIndexList.Add(key, monitorIndex);
                            if (this._alarmVideoDurationTimeList.ContainsKey(key)) this._alarmVideoDurationTimeList[key] = lastTime;
                            else this._alarmVideoDurationTimeList.Add(key, lastTime);
                            if (this._alarmVideoIntervalList.ContainsKey(key)) this._alarmVideoIntervalList[key] = intervalTime;
                            else this._alarmVideoIntervalList.Add(key, intervalTime);
                        }
                    }
                    // The lock covers only the for statement that follows. Queued alarms whose key
                    // is no longer configured are removed, and i-- keeps the index on the element
                    // that shifted into the removed slot.
                    lock (_alarmMonitorLock)
                    for (int i = 0; i < _monitorAlarmPopupList.Count; i++)
                    {
                        PopupInfor popupInfor = (PopupInfor)_monitorAlarmPopupList[i];
                        string key = popupInfor.ServerId + popupInfor.RId;
                        if (!_alarmMonitorIndexList.ContainsKey(key))
                        {
                            _monitorAlarmPopupList.RemoveAt(i);
                            i--;
                        }
                    }
                }
                catch (Exception ea)
                {
                    Outputer.WriteLog("[Dev.Alpha@DivisionControl]", ea);
                }
            }
        }

        /// <summary>
        /// When sync is possible the button gets the image pair for its current Tag; otherwise it
        /// gets the disabled image. Enabled always follows e.
        /// </summary>
        private void DivisionView_EnableSyncPlayBack(object sender, bool e)
        {
            if (e)
            {
                if (ptbSync.Tag == "Sync")
                {
                    ptbSync.InitializePictureButton(sync, sync_hover);
                }
                else
                {
                    ptbSync.InitializePictureButton(async, async_hover);
                }
            }
            else
            {
                ptbSync.InitializePictureButton(sync_disable);
            }
            ptbSync.Enabled = e;
        }

        /// <summary>
        /// Sets the normal images and tooltips for every button. Load then calls
        /// changeScreenBtnEnableStatus(null), which swaps the live layout buttons to disabled
        /// images.
        /// </summary>
        private void InitializePictureButton()
        {
            ptbCapture.InitializePictureButton(fullScreen_capture, fullScreen_capture_hhover, Adapter.GetValue("GF_CONTROL_SNAPSHOT"));
            ptbVolum.InitializePictureButton(dc_sound, dc_sound2, Adapter.GetValue("LI_CAP_AUDIO_SETTING"));
            UpdataVoiceBtn();
            ptbLiveFull.InitializePictureButton(dc_fullscreen, dc_fullscreen2, Adapter.GetValue("GF_PER_LIVEVIEW_FULLCREEN"));
            ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
            ptbLive4.InitializePictureButton(dc_4, dc_4_2, "2x2");
            ptbLive13.InitializePictureButton(dc_1_3, dc_1_3_2, "1+3");
            ptbLive15.InitializePictureButton(dc_1_5, dc_1_5_2, "1+5");
            ptbLive17.InitializePictureButton(dc_1_7, dc_1_7_2, "1+7");
            ptbLive9.InitializePictureButton(dc_9, dc_9_2, "3x3");
            ptbLive28.InitializePictureButton(dc_2_8, dc_2_8_2, "2+8");
            ptbLive12.InitializePictureButton(dc_12, dc_12_2, "4x3");
            ptbLive16.InitializePictureButton(dc_16, dc_16_2, "4x4");
            ptbLive25.InitializePictureButton(dc_25, dc_25_2, "5x5");
            ptbLive36.InitializePictureButton(dc_36, dc_36_2, "6x6");

            ptbReplay.InitializePictureButton(dc_fullscreen, dc_fullscreen2, Adapter.GetValue("GF_PER_LIVEVIEW_FULLCREEN"));
            ptbReplay1.InitializePictureButton(dc_1, dc_1_2, "1x1");
            ptbReplay4.InitializePictureButton(dc_4, dc_4_2, "2x2");

            ptbAlarm.InitializePictureButton(dc_alarm);
        }

        private ViewInfor GenerateViewInfor(PictureButton ptb)
        {
            // Example: Tag "10#2+8" gives DivisionNum 10 and Style "2+8". A Tag without '#' would
            // make tagWord[1] throw, so only the layout buttons reach here.
            string[] tagWord = ptb.Tag.ToString().Split(new char[] { '#' });
            ViewInfor viewInfor = new ViewInfor
            {
                DivisionNum = Convert.ToInt32(tagWord[0]),
                Style = tagWord[1],
            };
            return viewInfor;
        }      

        private void LogoutDomainServer()
        {
            if (this.InvokeRequired)
            {
                DelegateNone de = new DelegateNone(LogoutDomainServer);
                this.Invoke(de);
            }
            else
            {
                // Behaves as if no view is loaded: layouts and full screen are disabled, and
                // spotting is stopped.
                this.changeScreenBtnEnableStatus(null);
                // A current page of 0 is left alone; otherwise the pager returns to page 1 and
                // auto turning is stopped.
                if (pctMain.CurrentPage != 0)
                {
                    pctMain.CurrentPage = 1;
                    changeSpotStatus(false);
                }
                _popups.Clear();
                TimerUtil.Stop(tmrAlarm);
                ptbAlarm.InitializePictureButton(dc_alarm);
            }
        }

        private void ClickDivisionLayout(PictureButton ptbDivision)
        {
            ViewInfor viewInfor = GenerateViewInfor(ptbDivision);
            PlayType playType;
            // The play type comes from the button's Name, not from which row is visible.
            if (ptbDivision.Name.Contains("Replay"))
            {
                playType = PlayType.Media;
                SwitchDivisionButtonStatus(viewInfor.DivisionNum, playType);
            }
            else
            {
                playType = PlayType.RealTime;
                // On these model flags the 2x2 style is refused while floating or second-screen
                // windows are open, or when CheckFloatWindow4Hight fails. Message 2299 is shown
                // and no DivisionChange is raised.
                if (Environments.IsSMR8000 || Environments.IsSMR6000)
                {
                    if (viewInfor.Style == "2x2")
                    {
                        int windowCount = FatchFloatOrSecondScreenWindowCount();
                        if (windowCount != 0)
                        {
                            AlarmBox.Show(this, 2299, AlarmType.Warning);
                            return;
                        }
                        if (!Environments.CheckFloatWindow4Hight())
                        {
                            AlarmBox.Show(this, 2299, AlarmType.Warning);
                            return;
                        }
                        // Enable4High is false only for the 2x2 style; any other live layout sets
                        // it true. The 1+3 layout also has four panes but takes the true branch.
                        Environments.Enable4High = false;
                    }
                    else
                    {
                        Environments.Enable4High = true;
                    }
                }
            }
            OnDivisionChange(new DivisionChangeEventArgs(viewInfor, playType));
        }

        private void RegistryDivisionViewLiveviewEvent()
        {
            if (_divisionViewLiveview != null)
            {
                // These handlers feed the pager's page count, the home button state, the layout
                // buttons and the default 4x4 switch.
                _divisionViewLiveview.TotalPageNumChanged += new EventHandlerOfInt(DivisionView_ChildViewEnabled);
                _divisionViewLiveview.SwitchToChildView += new EventHandlerOfBoolean(DivisionView_SwitchToChildView);
                _divisionViewLiveview.LoadLiveViewComplete += new EventHandlerOfObject(DivisionView_LoadLiveViewComplete);
                _divisionViewLiveview.SwitchForDefaultView += new EventHandler(DivisionView_SwitchForDefaultView);
            }
        }

        private void RegistryDivisionViewPlaybackEvent()
        {
            if (_divisionViewPlayback != null)
            {
                _divisionViewPlayback.LoadLiveViewComplete += new EventHandlerOfObject(DivisionView_LoadLiveViewComplete);
                _divisionViewPlayback.EnableSyncPlayBack += new EventHandlerOfBoolean(DivisionView_EnableSyncPlayBack);
                // When DvtMain is null at assignment time, playback grid changes are not tracked,
                // and _playBackDivisionNum keeps its old value.
                if (_divisionViewPlayback.DvtMain != null)
                {
                    _divisionViewPlayback.DvtMain.DivisionChanged += new EventHandlerOfInt(DivisionViewTableLayoutControl_DivisionChanged);
                }
            }
        }

        private int FatchFloatOrSecondScreenWindowCount()
        {
            // With no subscriber the count is 0, so the 2x2 check in ClickDivisionLayout goes on
            // to CheckFloatWindow4Hight.
            if (GetFloatOrSecondScreenWindowCount != null)
            {
                CommonEventArgs args = new CommonEventArgs(0);
                GetFloatOrSecondScreenWindowCount(this, args);
                return args.Value;
            }
            return 0;
        }
        #endregion
        #region Supplementary Methods -> Change Multi-PictureBox
        /// <summary>
        /// obj null means no view: full screen and pager are disabled and spotting is stopped. A
        /// ViewSequenceInfor enables audio and capture but no layouts. A ViewInfor enables layouts
        /// up to its pane count.
        /// </summary>
        private void changeScreenBtnEnableStatus(object obj)
        {
            int divisionNum = 0;
            if (obj == null)
            {
                if (Environments.ProductType == ProductType.DigitalCenter)
                {
                    ptbLiveFull.Enabled = false;
                    ptbLiveFull.Image = dc_fullscreen_disable;
                }
                pctMain.Enabled = false;
                divisionNum = 0;
                changeSpotStatus(false);
            }
            else if (obj is ViewSequenceInfor)
            {
                if (Environments.ProductType == ProductType.DigitalCenter)
                {
                    ptbLiveFull.Enabled = false;
                    ptbLiveFull.Image = dc_fullscreen_disable;
                   
                }
                ptbVolum.Enabled = true;
                ptbCapture.Enabled = true;
                ptbVoice.Enabled = true;
                ptbMultiVoice.Enabled = true;
                ptbVolum.InitializePictureButton(dc_sound, dc_sound2, Adapter.GetValue("LI_CAP_AUDIO_SETTING"));
                ptbCapture.InitializePictureButton(fullScreen_capture, fullScreen_capture_hhover, Adapter.GetValue("GF_CONTROL_SNAPSHOT"));
                pctMain.Enabled = true;                
                divisionNum = 0;
            }
            else if (obj is ViewInfor)
            {
                ptbLiveFull.Enabled = true;
                ptbVolum.Enabled = true;
                ptbCapture.Enabled = true;
                ptbVoice.Enabled = true;
                ptbMultiVoice.Enabled = true;
                ptbLiveFull.InitializePictureButton(dc_fullscreen, dc_fullscreen2, Adapter.GetValue("GF_PER_LIVEVIEW_FULLCREEN"));
                ptbVolum.InitializePictureButton(dc_sound, dc_sound2, Adapter.GetValue("LI_CAP_AUDIO_SETTING"));
                ptbCapture.InitializePictureButton(fullScreen_capture, fullScreen_capture_hhover, Adapter.GetValue("GF_CONTROL_SNAPSHOT"));
                pctMain.Enabled = true;
                ViewInfor viewInfor = obj as ViewInfor;
                divisionNum = viewInfor.DivisionNum;
                // List and tree-with-list views get no layout choices, so their pane count is
                // treated as 0.
                if (viewInfor.ViewType == ViewType.List || viewInfor.ViewType == ViewType.TreeWithList)
                {
                    divisionNum = 0;

                }
                // For map views only the spot UI is disabled; unlike changeSpotStatus, no -1 is
                // sent to AutoTurnPageEnabled.
                if (viewInfor.ViewType == ViewType.Map)
                {
                    ChangeSpotUIStatus(false);
                }
            }
            // Round down to the nearest supported layout
            if (divisionNum >= 36) divisionNum = 36;
            else if (divisionNum >= 25) divisionNum = 25;
            else if (divisionNum >= 16) divisionNum = 16;
            else if (divisionNum >= 12) divisionNum = 12;
            else if (divisionNum >= 10) divisionNum = 10;
            else if (divisionNum >= 9) divisionNum = 9;
            else if (divisionNum >= 8) divisionNum = 8;
            else if (divisionNum >= 6) divisionNum = 6;
            else if (divisionNum >= 4) divisionNum = 4;
            else if (divisionNum >= 1) divisionNum = 1;
            else divisionNum = 0;
            // divisionNum has been rounded down to a layout size. Example: 20 becomes 16, 7
            // becomes 6, 2 becomes 1, and 0 or a negative value becomes 0, so the switch only sees
            // the listed cases.
            switch (divisionNum)
            {
                case 0:     // Not be covered
                    // With no view every layout is disabled and shows its disabled image, which
                    // InitializePictureButton sets as the normal one.
                    ptbLive1.Enabled = false;
                    ptbLive4.Enabled = false;
                    ptbLive13.Enabled = false;
                    ptbLive15.Enabled = false;
                    ptbLive17.Enabled = false;
                    ptbLive9.Enabled = false;
                    ptbLive28.Enabled = false;
                    ptbLive12.Enabled = false;
                    ptbLive16.Enabled = false;
                    ptbLive25.Enabled = false;
                    ptbLive36.Enabled = false;
                    ptbLive1.InitializePictureButton(dc_1_31, dc_1_2, "1x1");
                    ptbLive4.InitializePictureButton(dc_4_3, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3_4, dc_1_3_2, "1+3");
                    ptbLive15.InitializePictureButton(dc_1_5_3, dc_1_5_2, "1+5");
                    ptbLive17.InitializePictureButton(dc_1_7_3, dc_1_7_2, "1+7");
                    ptbLive9.InitializePictureButton(dc_9_3, dc_9_2, "3x3");
                    ptbLive28.InitializePictureButton(dc_2_8_3, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12_3, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16_3, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25_3, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36_3, dc_36_2, "6x6");
                    break;
                case 1:     // 1x1
                    // Only 1x1 fits one pane, so it alone gets its normal image.
                    ptbLive1.Enabled = true;
                    ptbLive4.Enabled = false;
                    ptbLive13.Enabled = false;
                    ptbLive15.Enabled = false;
                    ptbLive17.Enabled = false;
                    ptbLive9.Enabled = false;
                    ptbLive28.Enabled = false;
                    ptbLive12.Enabled = false;
                    ptbLive16.Enabled = false;
                    ptbLive25.Enabled = false;
                    ptbLive36.Enabled = false;
                    ptbLive4.InitializePictureButton(dc_4_3, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3_4, dc_1_3_2, "1+3");
                    ptbLive15.InitializePictureButton(dc_1_5_3, dc_1_5_2, "1+5");
                    ptbLive17.InitializePictureButton(dc_1_7_3, dc_1_7_2, "1+7");
                    ptbLive9.InitializePictureButton(dc_9_3, dc_9_2, "3x3");
                    ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
                    ptbLive28.InitializePictureButton(dc_2_8_3, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12_3, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16_3, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25_3, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36_3, dc_36_2, "6x6");
                    break;
                case 4:     // 2x2
                    // The four-pane layouts 1x1, 2x2 and 1+3 are enabled; layouts needing more
                    // panes stay disabled with disabled images.
                    ptbLive1.Enabled = true;
                    ptbLive4.Enabled = true;
                    ptbLive13.Enabled = true;
                    ptbLive15.Enabled = false;
                    ptbLive17.Enabled = false;
                    ptbLive9.Enabled = false;
                    ptbLive28.Enabled = false;
                    ptbLive12.Enabled = false;
                    ptbLive16.Enabled = false;
                    ptbLive25.Enabled = false;
                    ptbLive36.Enabled = false;
                    ptbLive15.InitializePictureButton(dc_1_5_3, dc_1_5_2, "1+5");
                    ptbLive17.InitializePictureButton(dc_1_7_3, dc_1_7_2, "1+7");
                    ptbLive9.InitializePictureButton(dc_9_3, dc_9_2, "3x3");
                    ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
                    ptbLive4.InitializePictureButton(dc_4, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3, dc_1_3_2, "1+3");
                    ptbLive28.InitializePictureButton(dc_2_8_3, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12_3, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16_3, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25_3, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36_3, dc_36_2, "6x6");
                    break;
                case 6:     // 1+5
                    // Six panes also allow 1+5, besides every layout allowed at four.
                    ptbLive1.Enabled = true;
                    ptbLive4.Enabled = true;
                    ptbLive13.Enabled = true;
                    ptbLive15.Enabled = true;
                    ptbLive17.Enabled = false;
                    ptbLive9.Enabled = false;
                    ptbLive28.Enabled = false;
                    ptbLive12.Enabled = false;
                    ptbLive16.Enabled = false;
                    ptbLive25.Enabled = false;
                    ptbLive36.Enabled = false;
                    ptbLive17.InitializePictureButton(dc_1_7_3, dc_1_7_2, "1+7");
                    ptbLive9.InitializePictureButton(dc_9_3, dc_9_2, "3x3");
                    ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
                    ptbLive4.InitializePictureButton(dc_4, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3, dc_1_3_2, "1+3");
                    ptbLive15.InitializePictureButton(dc_1_5, dc_1_5_2, "1+5");
                    ptbLive28.InitializePictureButton(dc_2_8_3, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12_3, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16_3, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25_3, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36_3, dc_36_2, "6x6");
                    break;
                case 8:     // 1+7
                    // Eight panes add 1+7; each case enables every layout whose pane count is no
                    // more than divisionNum.
                    ptbLive1.Enabled = true;
                    ptbLive4.Enabled = true;
                    ptbLive13.Enabled = true;
                    ptbLive15.Enabled = true;
                    ptbLive17.Enabled = true;
                    ptbLive9.Enabled = false;
                    ptbLive28.Enabled = false;
                    ptbLive12.Enabled = false;
                    ptbLive16.Enabled = false;
                    ptbLive25.Enabled = false;
                    ptbLive36.Enabled = false;
                    ptbLive9.InitializePictureButton(dc_9_3, dc_9_2, "3x3");
                    ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
                    ptbLive4.InitializePictureButton(dc_4, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3, dc_1_3_2, "1+3");
                    ptbLive15.InitializePictureButton(dc_1_5, dc_1_5_2, "1+5");
                    ptbLive17.InitializePictureButton(dc_1_7, dc_1_7_2, "1+7");
                    ptbLive28.InitializePictureButton(dc_2_8_3, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12_3, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16_3, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25_3, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36_3, dc_36_2, "6x6");
                    break;
                case 9:     // 3x3
                    // Nine panes add 3x3, while 2+8 (ten panes) and larger stay disabled.
                    ptbLive1.Enabled = true;
                    ptbLive4.Enabled = true;
                    ptbLive13.Enabled = true;
                    ptbLive15.Enabled = true;
                    ptbLive17.Enabled = true;
                    ptbLive9.Enabled = true;
                    ptbLive28.Enabled = false;
                    ptbLive12.Enabled = false;
                    ptbLive16.Enabled = false;
                    ptbLive25.Enabled = false;
                    ptbLive36.Enabled = false;
                    ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
                    ptbLive4.InitializePictureButton(dc_4, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3, dc_1_3_2, "1+3");
                    ptbLive15.InitializePictureButton(dc_1_5, dc_1_5_2, "1+5");
                    ptbLive17.InitializePictureButton(dc_1_7, dc_1_7_2, "1+7");
                    ptbLive9.InitializePictureButton(dc_9, dc_9_2, "3x3");
                    ptbLive28.InitializePictureButton(dc_2_8_3, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12_3, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16_3, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25_3, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36_3, dc_36_2, "6x6");
                    break;
                case 10:    // 2+8
                    // Ten panes add 2+8, the layout whose Tag count is 10.
                    ptbLive1.Enabled = true;
                    ptbLive4.Enabled = true;
                    ptbLive13.Enabled = true;
                    ptbLive15.Enabled = true;
                    ptbLive17.Enabled = true;
                    ptbLive9.Enabled = true;
                    ptbLive28.Enabled = true;
                    ptbLive12.Enabled = false;
                    ptbLive16.Enabled = false;
                    ptbLive25.Enabled = false;
                    ptbLive36.Enabled = false;
                    ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
                    ptbLive4.InitializePictureButton(dc_4, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3, dc_1_3_2, "1+3");
                    ptbLive15.InitializePictureButton(dc_1_5, dc_1_5_2, "1+5");
                    ptbLive17.InitializePictureButton(dc_1_7, dc_1_7_2, "1+7");
                    ptbLive9.InitializePictureButton(dc_9, dc_9_2, "3x3");
                    ptbLive28.InitializePictureButton(dc_2_8, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12_3, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16_3, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25_3, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36_3, dc_36_2, "6x6");
                    break;
                case 12:    // 4x3
                    // Twelve panes add the 4x3 layout.
                    ptbLive1.Enabled = true;
                    ptbLive4.Enabled = true;
                    ptbLive13.Enabled = true;
                    ptbLive15.Enabled = true;
                    ptbLive17.Enabled = true;
                    ptbLive9.Enabled = true;
                    ptbLive28.Enabled = true;
                    ptbLive12.Enabled = true;
                    ptbLive16.Enabled = false;
                    ptbLive25.Enabled = false;
                    ptbLive36.Enabled = false;
                    ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
                    ptbLive4.InitializePictureButton(dc_4, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3, dc_1_3_2, "1+3");
                    ptbLive15.InitializePictureButton(dc_1_5, dc_1_5_2, "1+5");
                    ptbLive17.InitializePictureButton(dc_1_7, dc_1_7_2, "1+7");
                    ptbLive9.InitializePictureButton(dc_9, dc_9_2, "3x3");
                    ptbLive28.InitializePictureButton(dc_2_8, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16_3, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25_3, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36_3, dc_36_2, "6x6");
                    break;
                case 16:    // 4x4
                    // Sixteen panes enable everything except 5x5 and 6x6.
                    ptbLive1.Enabled = true;
                    ptbLive4.Enabled = true;
                    ptbLive13.Enabled = true;
                    ptbLive15.Enabled = true;
                    ptbLive17.Enabled = true;
                    ptbLive9.Enabled = true;
                    ptbLive28.Enabled = true;
                    ptbLive12.Enabled = true;
                    ptbLive16.Enabled = true;
                    ptbLive25.Enabled = false;
                    ptbLive36.Enabled = false;
                    ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
                    ptbLive4.InitializePictureButton(dc_4, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3, dc_1_3_2, "1+3");
                    ptbLive15.InitializePictureButton(dc_1_5, dc_1_5_2, "1+5");
                    ptbLive17.InitializePictureButton(dc_1_7, dc_1_7_2, "1+7");
                    ptbLive9.InitializePictureButton(dc_9, dc_9_2, "3x3");
                    ptbLive28.InitializePictureButton(dc_2_8, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25_3, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36_3, dc_36_2, "6x6");
                    break;
                case 25:    // 5x5
                    // Twenty-five panes leave only 6x6 disabled.
                    ptbLive1.Enabled = true;
                    ptbLive4.Enabled = true;
                    ptbLive13.Enabled = true;
                    ptbLive15.Enabled = true;
                    ptbLive17.Enabled = true;
                    ptbLive9.Enabled = true;
                    ptbLive28.Enabled = true;
                    ptbLive12.Enabled = true;
                    ptbLive16.Enabled = true;
                    ptbLive25.Enabled = true;
                    ptbLive36.Enabled = false;
                    ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
                    ptbLive4.InitializePictureButton(dc_4, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3, dc_1_3_2, "1+3");
                    ptbLive15.InitializePictureButton(dc_1_5, dc_1_5_2, "1+5");
                    ptbLive17.InitializePictureButton(dc_1_7, dc_1_7_2, "1+7");
                    ptbLive9.InitializePictureButton(dc_9, dc_9_2, "3x3");
                    ptbLive28.InitializePictureButton(dc_2_8, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36_3, dc_36_2, "6x6");
                    break;
                case 36:    // 6x6
                    // A view of 36 panes or more enables every layout with its normal image.
                    ptbLive1.Enabled = true;
                    ptbLive4.Enabled = true;
                    ptbLive13.Enabled = true;
                    ptbLive15.Enabled = true;
                    ptbLive17.Enabled = true;
                    ptbLive9.Enabled = true;
                    ptbLive28.Enabled = true;
                    ptbLive12.Enabled = true;
                    ptbLive16.Enabled = true;
                    ptbLive25.Enabled = true;
                    ptbLive36.Enabled = true;
                    ptbLive1.InitializePictureButton(dc_1, dc_1_2, "1x1");
                    ptbLive4.InitializePictureButton(dc_4, dc_4_2, "2x2");
                    ptbLive13.InitializePictureButton(dc_1_3, dc_1_3_2, "1+3");
                    ptbLive15.InitializePictureButton(dc_1_5, dc_1_5_2, "1+5");
                    ptbLive17.InitializePictureButton(dc_1_7, dc_1_7_2, "1+7");
                    ptbLive9.InitializePictureButton(dc_9, dc_9_2, "3x3");
                    ptbLive28.InitializePictureButton(dc_2_8, dc_2_8_2, "2+8");
                    ptbLive12.InitializePictureButton(dc_12, dc_12_2, "4x3");
                    ptbLive16.InitializePictureButton(dc_16, dc_16_2, "4x4");
                    ptbLive25.InitializePictureButton(dc_25, dc_25_2, "5x5");
                    ptbLive36.InitializePictureButton(dc_36, dc_36_2, "6x6");
                    break;
            }
        }

        private void ChangeSpotUIStatus(bool flag)
        {
            // Disabling also clears isSpotting, but does not notify AutoTurnPageEnabled;
            // changeSpotStatus adds that notification.
            if (!flag)
            {
                ptbSpot.Enabled = false;
                ptbSpot.Image = dc_spot_3;
                isSpotting = false;
            }
            else
            {
                // Enabling only makes spotting possible; it does not start auto turning.
                ptbSpot.Enabled = true;
                ptbSpot.Image = dc_spot;
            }
        }

        private void changeSpotStatus(bool flag)
        {
            ChangeSpotUIStatus(flag);

            if (!flag)
            {
                // Sends -1 directly rather than through OnAutoTurnPageEnabled, so the stop does
                // not depend on isSpotting, which ChangeSpotUIStatus has already cleared.
                if (this.AutoTurnPageEnabled != null) this.AutoTurnPageEnabled(this, -1);
            }
        }

        private void changeHomeStatus(bool flag)
        {
            if (!flag)
            {
                // Acts only when the state actually changes, so repeated calls do not reload the
                // image or tooltip.
                if (ptbHome.Enabled != flag)
                {
                    ptbHome.Image = dc_home_3;
                    ptbHome.Enabled = flag;
                }
            }
            else
            {
                if (ptbHome.Enabled != flag)
                {
                    // Enabling sets up the image pair and tooltip, while disabling sets just the
                    // grey Image.
                    ptbHome.InitializePictureButton(dc_home, dc_home_2, Adapter.GetValue("GF_CONTROL_REVERT"));
                    ptbHome.Enabled = flag;
                }
            }
        }

        public void checkForPlayback()
        {
            ptbVoice.Visible = false;
            ptbMultiVoice.Visible = false;
        }

        public void checkForLiveview()
        {
            // Restores the voice buttons only when the speaker function exists, mirroring
            // LoadFunction.
            ptbVoice.Visible = Environments.IsHaveFunction(ModuleFunctionType.SpeakerThreading);
            ptbMultiVoice.Visible = Environments.IsHaveFunction(ModuleFunctionType.SpeakerThreading);
        }

        private void ProcessPopup(object data, int did)
        {
            // Data that is not a PopupInfor is ignored for both message ids.
            if (data is PopupInfor)
            {
                PopupInfor popupInfor = (PopupInfor)data;
                if (did == 11060)
                {
                    var newPopupItem = new Veltario.NVR.CoreType.Entity.PopupInfor();
                    Outputer.WriteLog("[Dev.Gamma]@DivisionControl Event:SubType", popupInfor.EventType + ":" + popupInfor.SubType);
                    // Keeps up to six alarms per ServerId+CameraId key in
                    // Environments.CameraAlarmList. Example: a list with 6 entries drops its
                    // oldest, then adds the new one, leaving 6.
                    if (Environments.CameraAlarmList.ContainsKey(popupInfor.ServerId + popupInfor.CameraId))
                    {
                        if (Environments.CameraAlarmList[popupInfor.ServerId + popupInfor.CameraId].Count >= 6)
                        {
                            Environments.CameraAlarmList[popupInfor.ServerId + popupInfor.CameraId].RemoveAt(0);
                        }
                        Environments.CameraAlarmList[popupInfor.ServerId + popupInfor.CameraId].Add(popupInfor);
                    }
                    else
                    {
                        List<PopupInfor> _cameraPopupItemList = new List<PopupInfor>();
                        _cameraPopupItemList.Add(popupInfor);
                        Environments.CameraAlarmList.Add(popupInfor.ServerId + popupInfor.CameraId, _cameraPopupItemList);
                    }

                    // _popups keeps only the newest alarm, as a new PopupInfor holding just
                    // ServerId, CameraId and RId.
                    if (_popups.Count >= 1)
                    {
                        _popups.RemoveAt(0);
                    }

                    newPopupItem.ServerId = popupInfor.ServerId;
                    newPopupItem.CameraId = popupInfor.CameraId;
                    newPopupItem.RId = popupInfor.RId;

                    _popups.Add(newPopupItem);
                    Outputer.WriteLine("Div      PopupsCount:: {0}", _popups.Count.ToString());
                    // Starting the timer makes the button blink; tmrAlarm_Tick then alternates the
                    // image each interval.
                    TimerUtil.Start(tmrAlarm);
                    ptbAlarm.InitializePictureButton(dc_alarm, Adapter.GetValue("GF_CONTROL_ALARM"));
                }
                else if (did == 68)
                {
                    // Message 68 is queued only when the alarm-monitor function exists.
                    if (Environments.IsHaveFunction(ModuleFunctionType.AlarmMonitor))
                    {
                        this.DataProcess68(popupInfor);
                    }
                }
            }
        }

        private void DataProcess68(PopupInfor popupInfor)
        {
            string key = popupInfor.ServerId + popupInfor.RId;
            string monitorIndex = _alarmMonitorIndexList.ContainsKey(key) ? _alarmMonitorIndexList[key] : "";
            int lastTime = _alarmVideoDurationTimeList.ContainsKey(key) ? _alarmVideoDurationTimeList[key] : -1;
            int intervalTime = _alarmVideoIntervalList.ContainsKey(key) ? _alarmVideoIntervalList[key] : -1;
            // The alarm is queued only when a monitor index and both times are configured, and
            // only if a connected screen's trimmed name equals that index; otherwise it is
            // dropped.
            if (!string.IsNullOrEmpty(monitorIndex) && intervalTime != -1 && lastTime != -1)
            {
                Screen[] screens = Screen.AllScreens;
                foreach (Screen screen in screens)
                {
                    if (monitorIndex == Environments.TrimScreenName(screen))
                    {
                        popupInfor.MonitorIndex = monitorIndex;
                        popupInfor.AlarmVideoIntervalTime = intervalTime;
                        popupInfor.AlarmVideoDurationTime = lastTime;
                        lock (_alarmMonitorLock) this._monitorAlarmPopupList.Add(popupInfor);
                        break;
                    }

                }
            }
        }

        protected void OnClickSnapShot(EventArgs e)
        {
            // The On methods all raise their event synchronously and skip it when nobody
            // subscribed.
            if (ClickSnapShot != null) this.ClickSnapShot(this, e);
        }

        protected void OnClickVolume(EventArgs e)
        {
            if (ClickVolume != null) this.ClickVolume(this, e);
        }

        protected void OnclickVoice(bool e)
        {
            if (ClickVoice != null) this.ClickVoice(this, e);
        }

        protected void OnDivisionChange(DivisionChangeEventArgs e)
        {
            if (DivisionChange != null) this.DivisionChange(this, e);
        }
        protected void OnClickAlarm(List<PopupInfor> e)
        {
            if (ClickAlarm != null) this.ClickAlarm(this, e);
        }

        protected void OnRevertDivision(BeforeChangeEventArgs e)
        {
            if (RevertDivision != null) this.RevertDivision(this, e);
        }

        protected void OnTurnPage(PageChangeEventArgs e)
        {
            if (TurnPage != null) this.TurnPage(this, e);
        }

        /// <summary>
        /// Not spotting: any call starts it. Spotting without changeStatus: the new value is
        /// resent. Spotting with changeStatus: -1 stops it. Example: click sends 30, a second click
        /// sends -1. With no subscriber, isSpotting stays unchanged.
        /// </summary>
        protected void OnAutoTurnPageEnabled(int e,bool changeStatus)
        {
            if (this.AutoTurnPageEnabled != null)
            {
                if (this.isSpotting == false)
                {
                    isSpotting = true;
                    this.AutoTurnPageEnabled(this, e);
                }
                else
                {
                    if (!changeStatus)
                    {
                        this.AutoTurnPageEnabled(this, e);
                    }
                   else
                    {
                      
                        isSpotting = false;
                        this.AutoTurnPageEnabled(this, -1);
                        ptbSpot.Image = dc_spot;
                    }
                }
            }
        }

        protected void OnTurnPageForTVWall(PageChangeEventArgs e)
        {
            if (TurnPageForTVWall != null) this.TurnPageForTVWall(this, e);
        }
        #endregion

        #region LoadLanguage
        public void LoadLanguage()
        {
            // Only the station label depends on the language here; button tooltips come from
            // Adapter.GetValue when images are set.
            lblSelectVS.Text = Adapter.GetValue("TV_LBL_SEELC_VIDEO_STATION", InterpunctionType.None);
        }
        #endregion

        #region forGeneralIntelligence
        private void PlayPopupCameraLive(PopupInfor popupInfor)
        {
            // Called from the monitor thread, so Invoke runs the launch on the UI thread and
            // blocks the thread until it returns.
            if (this.InvokeRequired)
            {
                DelegateOfPopupInfor de = new DelegateOfPopupInfor(PlayPopupCameraLive);
                this.Invoke(de, new object[] { popupInfor });
            }
            else
            {
                // The tick is recorded before launching, so the monitor thread's interval wait
                // counts from the start of this playback.
                popupInfor.LastAlarmVideoTick = Environment.TickCount;
                int processId = CameraLiveUtil.PlayCameraLive(popupInfor, this, popupInfor.ServerId, popupInfor.CameraId,
                    popupInfor.AlarmVideoDurationTime, true, popupInfor.MonitorIndex, "AlarmMonitor", "");
                // A process id of 0 is not recorded, so that monitor counts as free and the next
                // alarm can launch without waiting.
                if (processId != 0)
                {
                    popupInfor.ProcessId = processId;
                    lock (_alarmMonitorLock)
                    if (!this._monitorAlarmProcessIdList.ContainsKey(popupInfor.MonitorIndex))
                        this._monitorAlarmProcessIdList.Add(popupInfor.MonitorIndex, popupInfor);
                    else this._monitorAlarmProcessIdList[popupInfor.MonitorIndex] = popupInfor;
                }
            }
        }
        private void SetPopupAlarmInfor(PopupInfor popupInfor)
        {
            if (this.InvokeRequired)
            {
                DelegateOfPopupInfor de = new DelegateOfPopupInfor(SetPopupAlarmInfor);
                this.Invoke(de, new object[] { popupInfor });
            }
            else
            {
                // Reloads the monitor index and times from the current config. Unconfigured keys
                // leave the values set when the alarm was queued.
                string key = popupInfor.ServerId + popupInfor.RId;
                string monitorIndex = _alarmMonitorIndexList.ContainsKey(key) ? _alarmMonitorIndexList[key] : "";
                int lastTime = _alarmVideoDurationTimeList.ContainsKey(key) ? _alarmVideoDurationTimeList[key] : -1;
                int intervalTime = _alarmVideoIntervalList.ContainsKey(key) ? _alarmVideoIntervalList[key] : -1;
                if (!string.IsNullOrEmpty(monitorIndex) && intervalTime != -1 && lastTime != -1)
                {
                    popupInfor.MonitorIndex = monitorIndex;
                    popupInfor.AlarmVideoIntervalTime = intervalTime;
                    popupInfor.AlarmVideoDurationTime = lastTime;
                }
            }

        }

        private PopupInfor GetMonitorProcessInfor(string monitorIndex)
        {
            PopupInfor popupInfor;
            lock (_alarmMonitorLock)
            {
                // Returns null when the monitor has no recorded playback, which the monitor thread
                // treats as free to launch.
                return this._monitorAlarmProcessIdList.TryGetValue(monitorIndex, out popupInfor) ? popupInfor : null;
            }
        }

        private bool IsMonitorAlarmPending(PopupInfor popupInfor)
        {
            lock (_alarmMonitorLock)
            {
                // Contains uses PopupInfor equality. InitAlarmMoniterInfor pruning the entry makes
                // this false, which ends the waits in ThreadAlarmMonitor.
                return this._monitorAlarmPopupList.Contains(popupInfor);
            }
        }

        private void ThreadAlarmMonitor()
        {
            while (true)
            {
                PopupInfor popupInfor = null;
                lock (_alarmMonitorLock)
                {
                    // Peeks at the head without removing it, so the alarm stays visible to pruning
                    // while the thread waits.
                    if (this._monitorAlarmPopupList.Count != 0) popupInfor = (PopupInfor)this._monitorAlarmPopupList[0];
                }
                if (popupInfor != null)
                {
                    SetPopupAlarmInfor(popupInfor);
                    if (GetMonitorProcessInfor(popupInfor.MonitorIndex) != null)
                    {
                        PopupInfor tempPopupInfor = GetMonitorProcessInfor(popupInfor.MonitorIndex);
                        if (tempPopupInfor != null)
                        {
                            int tick = Environment.TickCount;
                            // Waits until interval plus duration seconds have passed since the
                            // previous launch on that monitor, checking once per second. Example:
                            // interval 10 and duration 20 wait until 30000 ms after
                            // LastAlarmVideoTick. Int subtraction keeps working when TickCount
                            // wraps.
                            while (tick - tempPopupInfor.LastAlarmVideoTick <= tempPopupInfor.AlarmVideoIntervalTime * 1000 +
                                tempPopupInfor.AlarmVideoDurationTime * 1000)
                            {
                                if (!IsMonitorAlarmPending(popupInfor))
                                {
                                    break;
                                }
                                tick = Environment.TickCount;
                                Thread.Sleep(1000);
                            }
                        }
                    }
                    // Launches only when the monitor has no recorded playback, or when the
                    // recorded process id cannot be found.
                    while (true)
                    {
                        bool goOn = false;
                        if (!IsMonitorAlarmPending(popupInfor))
                        {
                            break;
                        }
                        if (GetMonitorProcessInfor(popupInfor.MonitorIndex) == null) //go on
                        {
                            goOn = true;
                        }
                        else
                        {
                            PopupInfor tempPopupInfor = GetMonitorProcessInfor(popupInfor.MonitorIndex);
                            if (tempPopupInfor != null)
                            {
                                int processId = tempPopupInfor.ProcessId;
                                System.Diagnostics.Process p = null;
                                try
                                {
                                    // GetProcessById throws for a process that is not running; the
                                    // catch leaves p null, which counts as free.
                                    p = System.Diagnostics.Process.GetProcessById(processId);
                                }
                                catch
                                {
 
                                }
                                if (p == null)
                                {
                                    goOn = true;
                                }
                            }
                            else goOn = true;

                        }
                        if (goOn)
                        {
                            // The popup is removed from the queue only after the launch, so a
                            // pruned entry is not played.
                            this.PlayPopupCameraLive(popupInfor);
                            lock (_alarmMonitorLock)
                            {
                                this._monitorAlarmPopupList.Remove(popupInfor);
                            }
                            break;
                        }
                        else
                        {
                            // The previous playback is still running, so the thread checks again
                            // after a second.
                            Thread.Sleep(1000);
                        }
                    }
                }
                else
                    Thread.Sleep(10);                

            }

        }
        #endregion
    }
}
