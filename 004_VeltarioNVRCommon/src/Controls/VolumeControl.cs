/*
 * Shows a borderless, fixed-size popup with a vertical 0–100 slider that starts at 100 and a mute
 * box, and reports each user change as an int through VolumeChange. Muting reports 0 and disables
 * the slider without moving it, so unmuting reports the slider's earlier level. The popup paints
 * its own raised border and closes as soon as it loses activation. StartPosition is Manual, so
 * callers set its location and subscribe to VolumeChange before showing it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.I18N;

namespace Veltario.NVR.Common.Controls
{
    // ReSharper disable once CheckNamespace
    public class VolumeControl : ModuleBase, ILoadLanguage
    {
        private const int VOLUME_MAXIMUM = 100;
        private const int VOLUME_MINIMUM = 0;

        private CustomCheckbox ckbMute;
        private TrackBar tkbVolume;
        private CustomLabel lblTitle;

        private IContainer components = null;

        public VolumeControl()
        {
            InitializeComponent();
            FontUtil.InitFont(this);
        }

        /// <summary>
        /// 取得或設定音量
        /// </summary>
        public int Volume
        {
            // Returns the slider position even while muted, so it can be nonzero while the last
            // reported volume is 0.
            get
            {
                return tkbVolume.Value;
            }
            set
            {
                // Setting 0 checks the mute box instead of moving the slider, and if the box was
                // unchecked its CheckedChanged handler reports 0. A nonzero value does not clear
                // mute. Assigning TrackBar.Value from code raises no Scroll event, so no
                // VolumeChange is sent. A value outside Minimum..Maximum throws
                // ArgumentOutOfRangeException.
                if (value == 0)
                    ckbMute.Checked = true;
                else
                {
                    if (tkbVolume.Value != value)
                        tkbVolume.Value = value;
                }
            }
        }

        /// <summary>
        /// 取得或設定最大值
        /// </summary>
        public int Maximum
        {
            get
            {
                return tkbVolume.Maximum;
            }
            set
            {
                if (tkbVolume.Maximum != value)
                    tkbVolume.Maximum = value;
            }
        }

        /// <summary>
        /// 取得或設定最小值
        /// </summary>
        public int Minimum
        {
            get
            {
                return tkbVolume.Minimum;
            }
            set
            {
                if (tkbVolume.Minimum != value)
                    tkbVolume.Minimum = value;
            }
        }

        #region 事件

        public event EventHandlerOfInt VolumeChange;

        #endregion

        #region 事件處理

        private void VolumeControl_Paint(object sender, PaintEventArgs e)
        {
            GraphicsUtil.DrawBorder(e.Graphics, EnhancedBorderStyle.RaisedOuter, ClientRectangle);
        }

        /// <summary>
        /// Closing on deactivation makes a click anywhere outside the popup dismiss it.
        /// </summary>
        private void VolumeControl_Deactivate(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Scroll fires only for user movement, so values set through Volume are not echoed back.
        /// </summary>
        private void tkbVolume_Scroll(object sender, EventArgs e)
        {
            OnVolumeChange(tkbVolume.Value);
        }

        private void ckbMute_CheckedChanged(object sender, EventArgs e)
        {
            int iVolume;

            // For example, with the slider at 60, checking mute reports 0 and unchecking reports
            // 60 again.
            if (ckbMute.Checked)
            {
                tkbVolume.Enabled = false;
                iVolume = 0;
            }
            else
            {
                tkbVolume.Enabled = true;
                iVolume = tkbVolume.Value;
            }

            OnVolumeChange(iVolume);
        }

        private void VolumeControl_Load(object sender, EventArgs e)
        {
            LoadLanguage();
        }
        #endregion

        #region protected
        public void LoadLanguage()
        {
            lblTitle.Text = Adapter.GetValue("GF_CONTROL_VOLUME");
            ckbMute.Text = Adapter.GetValue("GF_CONTROL_MUTE");
        }
        #endregion

        /// <summary>
        /// With no subscribers nothing is sent. Subscribers get this control as the sender.
        /// </summary>
        protected void OnVolumeChange(int volume)
        {
            if (VolumeChange != null)
                VolumeChange(this, volume);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ckbMute = new CustomCheckbox();
            this.tkbVolume = new TrackBar();
            this.lblTitle = new CustomLabel();
            ((ISupportInitialize)(this.tkbVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // ckbMute
            // 
            this.ckbMute.AutoEllipsis = true;
            this.ckbMute.Location = new Point(8, 107);
            this.ckbMute.Name = "ckbMute";
            this.ckbMute.Size = new Size(90, 19);
            this.ckbMute.TabIndex = 1;
            this.ckbMute.Text = "Mute";
            this.ckbMute.UseVisualStyleBackColor = true;
            this.ckbMute.CheckedChanged += new EventHandler(this.ckbMute_CheckedChanged);
            // 
            // tkbVolume
            // 
            this.tkbVolume.Location = new Point(29, 25);
            this.tkbVolume.Maximum = VOLUME_MAXIMUM;
            this.tkbVolume.Name = "tkbVolume";
            this.tkbVolume.Orientation = Orientation.Vertical;
            this.tkbVolume.Size = new Size(45, 76);
            this.tkbVolume.TabIndex = 0;
            this.tkbVolume.TickFrequency = 0;
            this.tkbVolume.TickStyle = TickStyle.Both;
            this.tkbVolume.Value = VOLUME_MAXIMUM;
            this.tkbVolume.Scroll += new EventHandler(this.tkbVolume_Scroll);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.Location = new Point(16, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(70, 17);
            this.lblTitle.TabIndex = 6;
            this.lblTitle.Text = "Volume";
            this.lblTitle.TextAlign = ContentAlignment.BottomCenter;
            // 
            // VolumeControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(100, 126);
            this.Controls.Add(this.ckbMute);
            this.Controls.Add(this.tkbVolume);
            this.Controls.Add(this.lblTitle);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximumSize = new Size(100, 126);
            this.MinimumSize = new Size(100, 126);
            this.Name = "VolumeControl";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Deactivate += new EventHandler(this.VolumeControl_Deactivate);
            this.Load += new EventHandler(this.VolumeControl_Load);
            this.Paint += new PaintEventHandler(this.VolumeControl_Paint);
            ((ISupportInitialize)(this.tkbVolume)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
