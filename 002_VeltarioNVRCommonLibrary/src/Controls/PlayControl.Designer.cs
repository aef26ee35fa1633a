namespace Veltario.NVR.CommonLibrary.Controls
{
    partial class PlayControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayControl));
            this.lblStartTime = new CustomLabel();
            this.lblEndTime = new CustomLabel();
            this.lblSpeed = new CustomLabel();
            this.lblTime = new CustomLabel();
            this.cbbSpeed = new CustomComboBox();
            this.ptbFrame = new PictureButton();
            this.ptbCapture = new PictureButton();
            this.ptbSave = new PictureButton();
            this.ptbLoop = new PictureButton();
            this.ptbCueIn = new PictureButton();
            this.ptbCue = new PictureButton();
            this.ptbCueOut = new PictureButton();
            this.ptbNext = new PictureButton();
            this.ptbBackPlay = new PictureButton();
            this.ptbStop = new PictureButton();
            this.ptbPlay = new PictureButton();
            this.ptbPre = new PictureButton();
            this.tkbBar = new EnhancedTrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.ptbFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCapture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLoop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCueIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCueOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBackPlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPre)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStartTime
            // 
            this.lblStartTime.AutoEllipsis = true;
            this.lblStartTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStartTime.ForeColor = System.Drawing.Color.White;
            this.lblStartTime.Location = new System.Drawing.Point(3, 4);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(63, 16);
            this.lblStartTime.TabIndex = 17;
            this.lblStartTime.Text = "00:00:00";
            this.lblStartTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblEndTime
            // 
            this.lblEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEndTime.AutoEllipsis = true;
            this.lblEndTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEndTime.ForeColor = System.Drawing.Color.White;
            this.lblEndTime.Location = new System.Drawing.Point(570, 4);
            this.lblEndTime.Name = "lblEndTime";
            this.lblEndTime.Size = new System.Drawing.Size(65, 16);
            this.lblEndTime.TabIndex = 18;
            this.lblEndTime.Text = "00:00:00";
            this.lblEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSpeed
            // 
            this.lblSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSpeed.AutoEllipsis = true;
            this.lblSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpeed.ForeColor = System.Drawing.Color.White;
            this.lblSpeed.Location = new System.Drawing.Point(553, 30);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(61, 18);
            this.lblSpeed.TabIndex = 20;
            this.lblSpeed.Text = "x1";
            this.lblSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTime
            // 
            this.lblTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTime.AutoEllipsis = true;
            this.lblTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.ForeColor = System.Drawing.Color.White;
            this.lblTime.Location = new System.Drawing.Point(419, 31);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(129, 16);
            this.lblTime.TabIndex = 21;
            this.lblTime.Text = "00:00:00";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbbSpeed
            // 
            this.cbbSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbSpeed.FormattingEnabled = true;
            this.cbbSpeed.Location = new System.Drawing.Point(141, 25);
            this.cbbSpeed.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbbSpeed.Name = "cbbSpeed";
            this.cbbSpeed.Size = new System.Drawing.Size(43, 23);
            this.cbbSpeed.TabIndex = 27;
            // 
            // ptbFrame
            // 
            this.ptbFrame.Clicked = false;
            this.ptbFrame.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ptbFrame.Image = Properties.Resources.real_time_normal;
            this.ptbFrame.Location = new System.Drawing.Point(377, 26);
            this.ptbFrame.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbFrame.Name = "ptbFrame";
            this.ptbFrame.Size = new System.Drawing.Size(37, 22);
            this.ptbFrame.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbFrame.TabIndex = 35;
            this.ptbFrame.TabStop = false;
            this.ptbFrame.Click += new System.EventHandler(this.ptbFrame_Click);
            // 
            // ptbCapture
            // 
            this.ptbCapture.Clicked = false;
            this.ptbCapture.Image = Properties.Resources.capture_1;
            this.ptbCapture.Location = new System.Drawing.Point(336, 26);
            this.ptbCapture.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbCapture.Name = "ptbCapture";
            this.ptbCapture.Size = new System.Drawing.Size(37, 22);
            this.ptbCapture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbCapture.TabIndex = 33;
            this.ptbCapture.TabStop = false;
            this.ptbCapture.Click += new System.EventHandler(this.ptbCapture_Click);
            // 
            // ptbSave
            // 
            this.ptbSave.Clicked = false;
            this.ptbSave.Image = Properties.Resources.save_1;
            this.ptbSave.Location = new System.Drawing.Point(296, 26);
            this.ptbSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbSave.Name = "ptbSave";
            this.ptbSave.Size = new System.Drawing.Size(38, 22);
            this.ptbSave.TabIndex = 32;
            this.ptbSave.TabStop = false;
            this.ptbSave.Click += new System.EventHandler(this.ptbSave_Click);
            // 
            // ptbLoop
            // 
            this.ptbLoop.Clicked = false;
            this.ptbLoop.Image = Properties.Resources.loop_1;
            this.ptbLoop.Location = new System.Drawing.Point(262, 26);
            this.ptbLoop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbLoop.Name = "ptbLoop";
            this.ptbLoop.Size = new System.Drawing.Size(38, 22);
            this.ptbLoop.TabIndex = 31;
            this.ptbLoop.TabStop = false;
            this.ptbLoop.Click += new System.EventHandler(this.ptbLoop_Click);
            // 
            // ptbCueIn
            // 
            this.ptbCueIn.Clicked = false;
            this.ptbCueIn.Image = Properties.Resources.cue_in_1;
            this.ptbCueIn.Location = new System.Drawing.Point(189, 26);
            this.ptbCueIn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbCueIn.Name = "ptbCueIn";
            this.ptbCueIn.Size = new System.Drawing.Size(22, 22);
            this.ptbCueIn.TabIndex = 28;
            this.ptbCueIn.TabStop = false;
            this.ptbCueIn.Click += new System.EventHandler(this.ptbCueIn_Click);
            // 
            // ptbCue
            // 
            this.ptbCue.Clicked = false;
            this.ptbCue.Image = Properties.Resources.cue_1;
            this.ptbCue.Location = new System.Drawing.Point(210, 26);
            this.ptbCue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbCue.Name = "ptbCue";
            this.ptbCue.Size = new System.Drawing.Size(30, 22);
            this.ptbCue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbCue.TabIndex = 30;
            this.ptbCue.TabStop = false;
            this.ptbCue.Click += new System.EventHandler(this.ptbCue_Click);
            // 
            // ptbCueOut
            // 
            this.ptbCueOut.Clicked = false;
            this.ptbCueOut.Image = Properties.Resources.cue_out_1;
            this.ptbCueOut.Location = new System.Drawing.Point(239, 26);
            this.ptbCueOut.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbCueOut.Name = "ptbCueOut";
            this.ptbCueOut.Size = new System.Drawing.Size(22, 22);
            this.ptbCueOut.TabIndex = 29;
            this.ptbCueOut.TabStop = false;
            this.ptbCueOut.Click += new System.EventHandler(this.ptbCueOut_Click);
            // 
            // ptbNext
            // 
            this.ptbNext.Clicked = false;
            this.ptbNext.Image = Properties.Resources.next_1;
            this.ptbNext.Location = new System.Drawing.Point(114, 24);
            this.ptbNext.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbNext.Name = "ptbNext";
            this.ptbNext.Size = new System.Drawing.Size(22, 22);
            this.ptbNext.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbNext.TabIndex = 26;
            this.ptbNext.TabStop = false;
            this.ptbNext.Click += new System.EventHandler(this.ptbNext_Click);
            // 
            // ptbBackPlay
            // 
            this.ptbBackPlay.Clicked = false;
            this.ptbBackPlay.Image = Properties.Resources.backplay_1;
            this.ptbBackPlay.Location = new System.Drawing.Point(32, 22);
            this.ptbBackPlay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbBackPlay.Name = "ptbBackPlay";
            this.ptbBackPlay.Size = new System.Drawing.Size(26, 26);
            this.ptbBackPlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbBackPlay.TabIndex = 25;
            this.ptbBackPlay.TabStop = false;
            this.ptbBackPlay.Click += new System.EventHandler(this.ptbBackPlay_Click);
            // 
            // ptbStop
            // 
            this.ptbStop.Clicked = false;
            this.ptbStop.Image = Properties.Resources.stop_1;
            this.ptbStop.Location = new System.Drawing.Point(59, 22);
            this.ptbStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbStop.Name = "ptbStop";
            this.ptbStop.Size = new System.Drawing.Size(26, 26);
            this.ptbStop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbStop.TabIndex = 24;
            this.ptbStop.TabStop = false;
            this.ptbStop.Click += new System.EventHandler(this.ptbStop_Click);
            // 
            // ptbPlay
            // 
            this.ptbPlay.Clicked = false;
            this.ptbPlay.Image = Properties.Resources.play_1;
            this.ptbPlay.Location = new System.Drawing.Point(86, 22);
            this.ptbPlay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbPlay.Name = "ptbPlay";
            this.ptbPlay.Size = new System.Drawing.Size(26, 26);
            this.ptbPlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbPlay.TabIndex = 23;
            this.ptbPlay.TabStop = false;
            this.ptbPlay.Click += new System.EventHandler(this.ptbPlay_Click);
            // 
            // ptbPre
            // 
            this.ptbPre.Clicked = false;
            this.ptbPre.Image = Properties.Resources.previous_1;
            this.ptbPre.Location = new System.Drawing.Point(8, 24);
            this.ptbPre.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ptbPre.Name = "ptbPre";
            this.ptbPre.Size = new System.Drawing.Size(22, 22);
            this.ptbPre.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbPre.TabIndex = 22;
            this.ptbPre.TabStop = false;
            this.ptbPre.Click += new System.EventHandler(this.ptbPre_Click);
            // 
            // tkbBar
            // 
            this.tkbBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tkbBar.BackColor = System.Drawing.Color.Transparent;
            this.tkbBar.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.tkbBar.CuePointSize = 4;
            this.tkbBar.EventValue = -1;
            this.tkbBar.FirstFileSegmentCount = -1;
            this.tkbBar.Flags = ((System.Collections.Generic.List<int>)(resources.GetObject("tkbBar.Flags")));
            this.tkbBar.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tkbBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
            this.tkbBar.GuageColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(122)))), ((int)(((byte)(183)))));
            this.tkbBar.IndentHeight = 0;
            this.tkbBar.IndentWidth = 0;
            this.tkbBar.IsArcForFlags = false;
            this.tkbBar.IsFirstTenMimutes = false;
            this.tkbBar.IsHideTkb = false;
            this.tkbBar.Location = new System.Drawing.Point(71, 7);
            this.tkbBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tkbBar.Maximum = 600;
            this.tkbBar.Minimum = 0;
            this.tkbBar.Name = "tkbBar";
            this.tkbBar.SegmentCount = 144;
            this.tkbBar.ShowFocus = false;
            this.tkbBar.Size = new System.Drawing.Size(488, 13);
            this.tkbBar.TabIndex = 34;
            this.tkbBar.TextTickStyle = System.Windows.Forms.TickStyle.None;
            this.tkbBar.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.tkbBar.TickHeight = 1;
            this.tkbBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tkbBar.TrackerColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(130)))), ((int)(((byte)(198)))));
            this.tkbBar.TrackerSize = new System.Drawing.Size(10, 13);
            this.tkbBar.TrackLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(93)))), ((int)(((byte)(90)))));
            this.tkbBar.TrackLineHeight = 3;
            this.tkbBar.Value = 0;
            this.tkbBar.ValueChanged += new ValueChangedHandler(this.tkbBar_ValueChanged);
            this.tkbBar.Scroll += new System.EventHandler(this.tkbBar_Scroll);
            // 
            // PlayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(41)))), ((int)(((byte)(41)))));
            this.Controls.Add(this.ptbFrame);
            this.Controls.Add(this.tkbBar);
            this.Controls.Add(this.ptbCapture);
            this.Controls.Add(this.ptbSave);
            this.Controls.Add(this.ptbLoop);
            this.Controls.Add(this.ptbCueIn);
            this.Controls.Add(this.ptbCue);
            this.Controls.Add(this.ptbCueOut);
            this.Controls.Add(this.cbbSpeed);
            this.Controls.Add(this.ptbNext);
            this.Controls.Add(this.ptbBackPlay);
            this.Controls.Add(this.ptbStop);
            this.Controls.Add(this.ptbPlay);
            this.Controls.Add(this.ptbPre);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblSpeed);
            this.Controls.Add(this.lblEndTime);
            this.Controls.Add(this.lblStartTime);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "PlayControl";
            this.Size = new System.Drawing.Size(638, 52);
            ((System.ComponentModel.ISupportInitialize)(this.ptbFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCapture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLoop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCueIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCueOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBackPlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPre)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CustomLabel lblStartTime;
        private CustomLabel lblEndTime;
        private CustomLabel lblSpeed;
        private CustomLabel lblTime;
        private PictureButton ptbPre;
        private PictureButton ptbBackPlay;
        private PictureButton ptbStop;
        private PictureButton ptbPlay;
        private PictureButton ptbNext;
        private CustomComboBox cbbSpeed;
        private PictureButton ptbCueIn;
        private PictureButton ptbCue;
        private PictureButton ptbCueOut;
        private PictureButton ptbCapture;
        private PictureButton ptbSave;
        private PictureButton ptbLoop;
        private EnhancedTrackBar tkbBar;
        private PictureButton ptbFrame;
    }
}
