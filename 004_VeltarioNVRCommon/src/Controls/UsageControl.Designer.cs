namespace Veltario.NVR.Common.Controls
{
    partial class UsageControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.unused = new System.Windows.Forms.Panel();
            this.used = new System.Windows.Forms.Panel();
            this.lblUsed = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblUnused = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.unused);
            this.panel1.Controls.Add(this.used);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(538, 20);
            this.panel1.TabIndex = 0;
            // 
            // unused
            // 
            this.unused.BackColor = System.Drawing.Color.YellowGreen;
            this.unused.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unused.Location = new System.Drawing.Point(200, 0);
            this.unused.Name = "unused";
            this.unused.Size = new System.Drawing.Size(338, 20);
            this.unused.TabIndex = 1;
            // 
            // used
            // 
            this.used.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.used.Dock = System.Windows.Forms.DockStyle.Left;
            this.used.Location = new System.Drawing.Point(0, 0);
            this.used.Name = "used";
            this.used.Size = new System.Drawing.Size(200, 20);
            this.used.TabIndex = 0;
            // 
            // lblUsed
            // 
            this.lblUsed.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblUsed.Location = new System.Drawing.Point(0, 0);
            this.lblUsed.Name = "lblUsed";
            this.lblUsed.Size = new System.Drawing.Size(269, 20);
            this.lblUsed.TabIndex = 1;
            this.lblUsed.Text = "Used (40%) 80GB";
            this.lblUsed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUnused
            // 
            this.lblUnused.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblUnused.Location = new System.Drawing.Point(269, 0);
            this.lblUnused.Name = "lblUnused";
            this.lblUnused.Size = new System.Drawing.Size(269, 20);
            this.lblUnused.TabIndex = 2;
            this.lblUnused.Text = "Available (60%) 120GB";
            this.lblUnused.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblUsed);
            this.panel2.Controls.Add(this.lblUnused);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 20);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(538, 20);
            this.panel2.TabIndex = 3;
            // 
            // UsageControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UsageControl";
            this.Size = new System.Drawing.Size(538, 40);
            this.SizeChanged += new System.EventHandler(this.StorageManager_SizeChanged);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel unused;
        private System.Windows.Forms.Panel used;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblUsed;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblUnused;
        private System.Windows.Forms.Panel panel2;

    }
}
