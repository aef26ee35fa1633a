namespace Veltario.NVR.Common.Forms
{
    partial class FloatMetaAreaForm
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
            this.components = new System.ComponentModel.Container();
            this.cmsArea = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmiCliearRegion = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsArea
            // 
            this.cmsArea.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmiCliearRegion,
            this.tmiClearAll});
            this.cmsArea.Name = "cmsArea";
            this.cmsArea.Size = new System.Drawing.Size(152, 48);
            // 
            // tmiCliearRegion
            // 
            this.tmiCliearRegion.Name = "tmiCliearRegion";
            this.tmiCliearRegion.Size = new System.Drawing.Size(151, 22);
            this.tmiCliearRegion.Text = "Clear Region";
            this.tmiCliearRegion.Click += new System.EventHandler(this.tmiCliearRegion_Click);
            // 
            // tmiClearAll
            // 
            this.tmiClearAll.Name = "tmiClearAll";
            this.tmiClearAll.Size = new System.Drawing.Size(151, 22);
            this.tmiClearAll.Text = "Clear All";
            this.tmiClearAll.Click += new System.EventHandler(this.tmiClearAll_Click);
            // 
            // FloatMetaAreaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FloatMetaAreaForm";
            this.Opacity = 0.5D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FloatAreaForm";
            this.TransparencyKey = System.Drawing.Color.Black;
            this.Load += new System.EventHandler(this.FloatDIOAreaForm_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FloatMetaAreaForm_MouseUp);
            this.SizeChanged += new System.EventHandler(this.FloatAreaForm_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FloatAreaForm_FormClosing);
            this.LocationChanged += new System.EventHandler(this.FloatAreaForm_LocationChanged);
            this.cmsArea.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip cmsArea;
        private System.Windows.Forms.ToolStripMenuItem tmiCliearRegion;
        private System.Windows.Forms.ToolStripMenuItem tmiClearAll;
    }
}
