namespace Veltario.NVR.Common.Controls
{
    partial class HollowWindow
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HollowWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(194, 174);
            this.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HollowWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "HollowWindow";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.HollowWindow_Load);
            this.ResizeBegin += new System.EventHandler(this.HollowWindow_ResizeBegin);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HollowWindow_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HollowWindow_Paint);
            this.SizeChanged += new System.EventHandler(this.HollowWindow_SizeChanged);
            this.Move += new System.EventHandler(this.HollowWindow_Move);
            this.ResizeEnd += new System.EventHandler(this.HollowWindow_ResizeEnd);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
