namespace Veltario.NVR.Common.Controls
{
    partial class CustomTrackBar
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlExtremum = new System.Windows.Forms.Panel();
            this.lblMinimum = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblMaximum = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblValue = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.pnlValue = new System.Windows.Forms.Panel();
            this.tkb = new System.Windows.Forms.TrackBar();
            this.pnlExtremum.SuspendLayout();
            this.pnlValue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkb)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlExtremum
            // 
            this.pnlExtremum.Controls.Add(this.lblMinimum);
            this.pnlExtremum.Controls.Add(this.lblMaximum);
            this.pnlExtremum.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlExtremum.Location = new System.Drawing.Point(0, 0);
            this.pnlExtremum.Name = "pnlExtremum";
            this.pnlExtremum.Size = new System.Drawing.Size(210, 17);
            this.pnlExtremum.TabIndex = 7;
            // 
            // lblMinimum
            // 
            this.lblMinimum.AutoEllipsis = true;
            this.lblMinimum.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMinimum.ForeColor = System.Drawing.Color.Black;
            this.lblMinimum.Location = new System.Drawing.Point(0, 0);
            this.lblMinimum.Name = "lblMinimum";
            this.lblMinimum.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblMinimum.Size = new System.Drawing.Size(74, 17);
            this.lblMinimum.TabIndex = 3;
            this.lblMinimum.Text = "0";
            this.lblMinimum.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblMaximum
            // 
            this.lblMaximum.AutoEllipsis = true;
            this.lblMaximum.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblMaximum.ForeColor = System.Drawing.Color.Black;
            this.lblMaximum.Location = new System.Drawing.Point(131, 0);
            this.lblMaximum.Name = "lblMaximum";
            this.lblMaximum.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblMaximum.Size = new System.Drawing.Size(79, 17);
            this.lblMaximum.TabIndex = 4;
            this.lblMaximum.Text = "10";
            this.lblMaximum.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lblValue
            // 
            this.lblValue.AutoEllipsis = true;
            this.lblValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblValue.Location = new System.Drawing.Point(5, 13);
            this.lblValue.Margin = new System.Windows.Forms.Padding(0);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(30, 24);
            this.lblValue.TabIndex = 1;
            this.lblValue.Text = "0";
            this.lblValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlValue
            // 
            this.pnlValue.Controls.Add(this.lblValue);
            this.pnlValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlValue.Location = new System.Drawing.Point(210, 0);
            this.pnlValue.Name = "pnlValue";
            this.pnlValue.Size = new System.Drawing.Size(40, 50);
            this.pnlValue.TabIndex = 6;
            // 
            // tkb
            // 
            this.tkb.AutoSize = false;
            this.tkb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tkb.Location = new System.Drawing.Point(0, 17);
            this.tkb.Margin = new System.Windows.Forms.Padding(0);
            this.tkb.Name = "tkb";
            this.tkb.Size = new System.Drawing.Size(210, 33);
            this.tkb.TabIndex = 8;
            this.tkb.ValueChanged += new System.EventHandler(this.tkb_ValueChanged);
            // 
            // CustomTrackBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tkb);
            this.Controls.Add(this.pnlExtremum);
            this.Controls.Add(this.pnlValue);
            this.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CustomTrackBar";
            this.Size = new System.Drawing.Size(250, 50);
            this.EnabledChanged += new System.EventHandler(this.CustomTrackBar_EnabledChanged);
            this.pnlExtremum.ResumeLayout(false);
            this.pnlValue.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tkb)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlExtremum;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblMinimum;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblMaximum;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblValue;
        private System.Windows.Forms.Panel pnlValue;
        private System.Windows.Forms.TrackBar tkb;
    }
}
