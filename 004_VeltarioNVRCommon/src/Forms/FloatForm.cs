/*
 * A borderless window, hidden from the taskbar, that shows one label of overlay text set through
 * SetOSD. Its back colour is also its TransparencyKey, so the black background is see-through and
 * only the label shows. StartPosition is Manual, so the caller places it.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;

namespace Veltario.NVR.Common.Forms
{
    public class FloatForm : ModuleBase
    {
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblOSD;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblOSD = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.SuspendLayout();
            // 
            // lblOSD
            // 
            this.lblOSD.AutoEllipsis = true;
            this.lblOSD.BackColor = System.Drawing.Color.Transparent;
            this.lblOSD.Location = new System.Drawing.Point(11, 26);
            this.lblOSD.Name = "lblOSD";
            this.lblOSD.Size = new System.Drawing.Size(100, 23);
            this.lblOSD.TabIndex = 0;
            // 
            // FloatForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(293, 184);
            this.Controls.Add(this.lblOSD);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FloatForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TransparencyKey = System.Drawing.Color.Black;
            this.ResumeLayout(false);
        }

        public FloatForm()
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            this.lblOSD.ForeColor = Color.FromArgb(255, 153, 0);
            // Changes the typeface to SimSun but keeps the label's current font size.
            this.lblOSD.Font = new Font("SimSun", lblOSD.Font.Size);
            this.lblOSD.SetAutoSize(true);
        }

        public void SetOSD(string osd)
        {
            lblOSD.Text = osd;
        }
    }
}
