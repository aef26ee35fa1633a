namespace Veltario.NVR.Common.Forms
{
    partial class VideoWindow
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gpbEnhance = new System.Windows.Forms.GroupBox();
            this.capHue = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.capContrast = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.capSaturation = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.capBrightness = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblSaturation = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblContrast = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblHue = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblBrightness = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.tkbHue = new System.Windows.Forms.TrackBar();
            this.tkbContrast = new System.Windows.Forms.TrackBar();
            this.tkbSaturation = new System.Windows.Forms.TrackBar();
            this.tkbBright = new System.Windows.Forms.TrackBar();
            this.btnOk = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.btnCancel = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.btnDefault = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.gpbEnhance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkbHue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkbContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkbSaturation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkbBright)).BeginInit();
            this.SuspendLayout();
            // 
            // gpbEnhance
            // 
            this.gpbEnhance.Controls.Add(capHue);
            this.gpbEnhance.Controls.Add(capContrast);
            this.gpbEnhance.Controls.Add(capSaturation);
            this.gpbEnhance.Controls.Add(capBrightness);
            this.gpbEnhance.Controls.Add(lblSaturation);
            this.gpbEnhance.Controls.Add(lblContrast);
            this.gpbEnhance.Controls.Add(lblHue);
            this.gpbEnhance.Controls.Add(lblBrightness);
            this.gpbEnhance.Controls.Add(this.tkbHue);
            this.gpbEnhance.Controls.Add(this.tkbContrast);
            this.gpbEnhance.Controls.Add(this.tkbSaturation);
            this.gpbEnhance.Controls.Add(this.tkbBright);
            this.gpbEnhance.Location = new System.Drawing.Point(12, 12);
            this.gpbEnhance.Name = "gpbEnhance";
            this.gpbEnhance.Size = new System.Drawing.Size(303, 176);
            this.gpbEnhance.TabIndex = 0;
            this.gpbEnhance.TabStop = false;
            this.gpbEnhance.Text = "Image Setting";
            // 
            // capHue
            // 
            this.capHue.AutoEllipsis = true;
            this.capHue.Location = new System.Drawing.Point(14, 136);
            this.capHue.Name = "capHue";
            this.capHue.Size = new System.Drawing.Size(85, 15);
            this.capHue.TabIndex = 6;
            this.capHue.Text = "Hue";
            // 
            // capContrast
            // 
            this.capContrast.AutoEllipsis = true;
            this.capContrast.Location = new System.Drawing.Point(14, 101);
            this.capContrast.Name = "capContrast";
            this.capContrast.Size = new System.Drawing.Size(85, 15);
            this.capContrast.TabIndex = 4;
            this.capContrast.Text = "Contrast";
            // 
            // capSaturation
            // 
            this.capSaturation.AutoEllipsis = true;
            this.capSaturation.Location = new System.Drawing.Point(14, 66);
            this.capSaturation.Name = "capSaturation";
            this.capSaturation.Size = new System.Drawing.Size(85, 15);
            this.capSaturation.TabIndex = 2;
            this.capSaturation.Text = "Saturation";
            // 
            // capBrightness
            // 
            this.capBrightness.AutoEllipsis = true;
            this.capBrightness.Location = new System.Drawing.Point(14, 31);
            this.capBrightness.Name = "capBrightness";
            this.capBrightness.Size = new System.Drawing.Size(85, 15);
            this.capBrightness.TabIndex = 0;
            this.capBrightness.Text = "Brightness";
            // 
            // lblSaturation
            // 
            this.lblSaturation.AutoEllipsis = true;
            this.lblSaturation.Location = new System.Drawing.Point(254, 68);
            this.lblSaturation.Name = "lblSaturation";
            this.lblSaturation.Size = new System.Drawing.Size(30, 15);
            this.lblSaturation.TabIndex = 11;
            this.lblSaturation.Text = "100";
            this.lblSaturation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblContrast
            // 
            this.lblContrast.AutoEllipsis = true;
            this.lblContrast.Location = new System.Drawing.Point(254, 103);
            this.lblContrast.Name = "lblContrast";
            this.lblContrast.Size = new System.Drawing.Size(30, 15);
            this.lblContrast.TabIndex = 10;
            this.lblContrast.Text = "100";
            this.lblContrast.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHue
            // 
            this.lblHue.AutoEllipsis = true;
            this.lblHue.Location = new System.Drawing.Point(254, 138);
            this.lblHue.Name = "lblHue";
            this.lblHue.Size = new System.Drawing.Size(30, 15);
            this.lblHue.TabIndex = 9;
            this.lblHue.Text = "100";
            this.lblHue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBrightness
            // 
            this.lblBrightness.AutoEllipsis = true;
            this.lblBrightness.Location = new System.Drawing.Point(254, 33);
            this.lblBrightness.Name = "lblBrightness";
            this.lblBrightness.Size = new System.Drawing.Size(30, 15);
            this.lblBrightness.TabIndex = 8;
            this.lblBrightness.Text = "100";
            this.lblBrightness.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tkbHue
            // 
            this.tkbHue.AutoSize = false;
            this.tkbHue.Location = new System.Drawing.Point(105, 136);
            this.tkbHue.Maximum = 100;
            this.tkbHue.Name = "tkbHue";
            this.tkbHue.Size = new System.Drawing.Size(143, 19);
            this.tkbHue.TabIndex = 7;
            this.tkbHue.Tag = "6";
            this.tkbHue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tkbHue.Value = 50;
            this.tkbHue.Scroll += new System.EventHandler(this.tkbHue_Scroll);
            // 
            // tkbContrast
            // 
            this.tkbContrast.AutoSize = false;
            this.tkbContrast.Location = new System.Drawing.Point(105, 101);
            this.tkbContrast.Maximum = 100;
            this.tkbContrast.Name = "tkbContrast";
            this.tkbContrast.Size = new System.Drawing.Size(143, 19);
            this.tkbContrast.TabIndex = 5;
            this.tkbContrast.Tag = "4";
            this.tkbContrast.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tkbContrast.Value = 50;
            this.tkbContrast.Scroll += new System.EventHandler(this.tkbContrast_Scroll);
            // 
            // tkbSaturation
            // 
            this.tkbSaturation.AutoSize = false;
            this.tkbSaturation.Location = new System.Drawing.Point(105, 66);
            this.tkbSaturation.Maximum = 100;
            this.tkbSaturation.Name = "tkbSaturation";
            this.tkbSaturation.Size = new System.Drawing.Size(143, 19);
            this.tkbSaturation.TabIndex = 3;
            this.tkbSaturation.Tag = "7";
            this.tkbSaturation.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tkbSaturation.Value = 50;
            this.tkbSaturation.Scroll += new System.EventHandler(this.tkbSaturation_Scroll);
            // 
            // tkbBright
            // 
            this.tkbBright.AutoSize = false;
            this.tkbBright.Location = new System.Drawing.Point(105, 31);
            this.tkbBright.Maximum = 100;
            this.tkbBright.Name = "tkbBright";
            this.tkbBright.Size = new System.Drawing.Size(143, 19);
            this.tkbBright.TabIndex = 1;
            this.tkbBright.Tag = "5";
            this.tkbBright.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tkbBright.Value = 50;
            this.tkbBright.Scroll += new System.EventHandler(this.tkbBright_Scroll);
            // 
            // btnOk
            // 
            this.btnOk.AutoEllipsis = true;
            this.btnOk.Location = new System.Drawing.Point(159, 194);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(240, 194);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDefault
            // 
            this.btnDefault.AutoEllipsis = true;
            this.btnDefault.Location = new System.Drawing.Point(12, 194);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(92, 23);
            this.btnDefault.TabIndex = 8;
            this.btnDefault.Text = "Default";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // VideoWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(327, 231);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gpbEnhance);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(335, 265);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(335, 265);
            this.Name = "VideoWindow";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VideoWindow";
            this.Load += new System.EventHandler(this.VideoWindow_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VideoWindow_FormClosing);
            this.gpbEnhance.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tkbHue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkbContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkbSaturation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkbBright)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gpbEnhance;
        private CommonLibrary.Controls.CustomButton btnOk;
        private CommonLibrary.Controls.CustomButton btnCancel;
        private System.Windows.Forms.TrackBar tkbHue;
        private System.Windows.Forms.TrackBar tkbContrast;
        private System.Windows.Forms.TrackBar tkbSaturation;
        private System.Windows.Forms.TrackBar tkbBright;
        private CommonLibrary.Controls.CustomLabel lblSaturation;
        private CommonLibrary.Controls.CustomLabel lblContrast;
        private CommonLibrary.Controls.CustomLabel lblHue;
        private CommonLibrary.Controls.CustomLabel lblBrightness;
        private CommonLibrary.Controls.CustomLabel capContrast;
        private CommonLibrary.Controls.CustomLabel capSaturation;
        private CommonLibrary.Controls.CustomLabel capBrightness;
        private CommonLibrary.Controls.CustomLabel capHue;
        private CommonLibrary.Controls.CustomButton btnDefault;

    }
}
