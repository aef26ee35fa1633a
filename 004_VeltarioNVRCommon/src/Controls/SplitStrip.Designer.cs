namespace Veltario.NVR.Common.Controls
{
    partial class SplitStrip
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
            this.ptbSplit = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            ((System.ComponentModel.ISupportInitialize)(this.ptbSplit)).BeginInit();
            this.SuspendLayout();
            // 
            // ptbSplit
            // 
            this.ptbSplit.Image = global::Veltario.NVR.Common.Properties.Resources.ss_left1;
            this.ptbSplit.Location = new System.Drawing.Point(0, 24);
            this.ptbSplit.Name = "ptbSplit";
            this.ptbSplit.Size = new System.Drawing.Size(14, 153);
            this.ptbSplit.TabIndex = 0;
            this.ptbSplit.TabStop = false;
            this.ptbSplit.Click += new System.EventHandler(this.ptbSplit_Click);
            // 
            // SplitStrip
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.ptbSplit);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SplitStrip";
            this.Size = new System.Drawing.Size(14, 200);
            this.Load += new System.EventHandler(this.SplitStrip_Load);
            this.SizeChanged += new System.EventHandler(this.SplitStrip_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.ptbSplit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbSplit;
    }
}
