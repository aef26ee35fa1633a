namespace Veltario.NVR.Common.Forms
{
    partial class MultiMonitorInOneFloatForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblOSD = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.SuspendLayout();
            // 
            // lblOSD
            // 
            this.lblOSD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOSD.AutoEllipsis = true;
            this.lblOSD.BackColor = System.Drawing.Color.Transparent;
            this.lblOSD.ForeColor = System.Drawing.Color.White;
            this.lblOSD.Location = new System.Drawing.Point(51, 151);
            this.lblOSD.Name = "lblOSD";
            this.lblOSD.Size = new System.Drawing.Size(391, 14);
            this.lblOSD.TabIndex = 5;
            this.lblOSD.Text = "customLabel1";
            this.lblOSD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOSD.Visible = false;
            this.lblOSD.SizeChanged += new System.EventHandler(this.lblOSD_SizeChanged);
            // 
            // MultiMonitorInOneFloatForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(493, 316);
            this.Controls.Add(this.lblOSD);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiMonitorInOneFloatForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MultiMonitorInOneFloatForm";
            this.SizeChanged += new System.EventHandler(this.MultiMonitorInOneFloatForm_SizeChanged);
            this.ResumeLayout(false);

        }

        #endregion

        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblOSD;
    }
}
