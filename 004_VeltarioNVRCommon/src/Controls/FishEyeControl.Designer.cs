using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.Common.Properties;

namespace Veltario.NVR.Common.Controls
{
    partial class FishEyeControl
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

        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.ptb2Spot = new PictureButton();
            this.ptbOri = new PictureButton();
            this.ptbSelected = new PictureButton();
            this.ptb3Spot = new PictureButton();
            this.ptb1Spot = new PictureButton();
            this.cbbLayout = new CustomComboBox();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptb2Spot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbOri)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptb3Spot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptb1Spot)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.ptb2Spot);
            this.pnlTop.Controls.Add(this.ptbOri);
            this.pnlTop.Controls.Add(this.ptbSelected);
            this.pnlTop.Controls.Add(this.ptb3Spot);
            this.pnlTop.Controls.Add(this.ptb1Spot);
            this.pnlTop.Controls.Add(this.cbbLayout);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(603, 38);
            this.pnlTop.TabIndex = 0;
            // 
            // ptb2Spot
            // 
            this.ptb2Spot.Clicked = false;
            this.ptb2Spot.Image = Resources.fiseye_180_normal;
            this.ptb2Spot.Location = new System.Drawing.Point(194, 6);
            this.ptb2Spot.Name = "ptb2Spot";
            this.ptb2Spot.Size = new System.Drawing.Size(40, 26);
            this.ptb2Spot.TabIndex = 5;
            this.ptb2Spot.TabStop = false;
            this.ptb2Spot.Tag = "1";
            this.ptb2Spot.Click += new System.EventHandler(this.FisheyeStyle_Click);
            // 
            // ptbOri
            // 
            this.ptbOri.Clicked = false;
            this.ptbOri.Image = Resources.fisheye_normal;
            this.ptbOri.Location = new System.Drawing.Point(359, 6);
            this.ptbOri.Name = "ptbOri";
            this.ptbOri.Size = new System.Drawing.Size(40, 26);
            this.ptbOri.TabIndex = 4;
            this.ptbOri.TabStop = false;
            this.ptbOri.Tag = "0";
            this.ptbOri.Click += new System.EventHandler(this.FisheyeStyle_Click);
            // 
            // ptbSelected
            // 
            this.ptbSelected.Clicked = false;
            this.ptbSelected.Image = Resources.fiseye_select_normal;
            this.ptbSelected.Location = new System.Drawing.Point(304, 6);
            this.ptbSelected.Name = "ptbSelected";
            this.ptbSelected.Size = new System.Drawing.Size(40, 26);
            this.ptbSelected.TabIndex = 3;
            this.ptbSelected.TabStop = false;
            this.ptbSelected.Tag = "4";
            this.ptbSelected.Click += new System.EventHandler(this.FisheyeStyle_Click);
            // 
            // ptb3Spot
            // 
            this.ptb3Spot.Clicked = false;
            this.ptb3Spot.Image = Resources.fiseye_90_normal;
            this.ptb3Spot.Location = new System.Drawing.Point(249, 6);
            this.ptb3Spot.Name = "ptb3Spot";
            this.ptb3Spot.Size = new System.Drawing.Size(40, 26);
            this.ptb3Spot.TabIndex = 2;
            this.ptb3Spot.TabStop = false;
            this.ptb3Spot.Tag = "3";
            this.ptb3Spot.Click += new System.EventHandler(this.FisheyeStyle_Click);
            // 
            // ptb1Spot
            // 
            this.ptb1Spot.Clicked = false;
            this.ptb1Spot.Image = Resources.fiseye_360_normal;
            this.ptb1Spot.Location = new System.Drawing.Point(139, 6);
            this.ptb1Spot.Name = "ptb1Spot";
            this.ptb1Spot.Size = new System.Drawing.Size(40, 26);
            this.ptb1Spot.TabIndex = 1;
            this.ptb1Spot.TabStop = false;
            this.ptb1Spot.Tag = "2";
            this.ptb1Spot.Click += new System.EventHandler(this.FisheyeStyle_Click);
            // 
            // cbbLayout
            // 
            this.cbbLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbLayout.FormattingEnabled = true;
            this.cbbLayout.Location = new System.Drawing.Point(4, 10);
            this.cbbLayout.Name = "cbbLayout";
            this.cbbLayout.Size = new System.Drawing.Size(121, 20);
            this.cbbLayout.TabIndex = 0;
            // 
            // FishEyeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(603, 185);
            this.Controls.Add(this.pnlTop);
            this.Name = "FishEyeControl";
            this.Load += new System.EventHandler(this.FishEyeControl_Load);
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptb2Spot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbOri)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptb3Spot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptb1Spot)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlTop;
        private CustomComboBox cbbLayout;
        private PictureButton ptb1Spot;
        private PictureButton ptb2Spot;
        private PictureButton ptbOri;
        private PictureButton ptbSelected;
        private PictureButton ptb3Spot;
    }
}
