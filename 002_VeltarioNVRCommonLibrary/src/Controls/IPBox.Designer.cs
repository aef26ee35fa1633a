namespace Veltario.NVR.CommonLibrary.Controls
{
    partial class IPBox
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

        private void InitializeComponent()
        {
            this.lblSplit0 = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblSplit1 = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblSplit2 = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.txbValue1 = new System.Windows.Forms.TextBox();
            this.txbValue2 = new System.Windows.Forms.TextBox();
            this.txbValue3 = new System.Windows.Forms.TextBox();
            this.txbValue0 = new System.Windows.Forms.TextBox();
            this.ptbBoxKeyboard = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBoxKeyboard)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSplit0
            // 
            this.lblSplit0.AutoEllipsis = true;
            this.lblSplit0.Location = new System.Drawing.Point(30, 2);
            this.lblSplit0.Margin = new System.Windows.Forms.Padding(0);
            this.lblSplit0.Name = "lblSplit0";
            this.lblSplit0.Size = new System.Drawing.Size(10, 15);
            this.lblSplit0.TabIndex = 0;
            this.lblSplit0.Text = ".";
            this.lblSplit0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSplit1
            // 
            this.lblSplit1.AutoEllipsis = true;
            this.lblSplit1.Location = new System.Drawing.Point(70, 2);
            this.lblSplit1.Margin = new System.Windows.Forms.Padding(0);
            this.lblSplit1.Name = "lblSplit1";
            this.lblSplit1.Size = new System.Drawing.Size(10, 15);
            this.lblSplit1.TabIndex = 1;
            this.lblSplit1.Text = ".";
            this.lblSplit1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSplit2
            // 
            this.lblSplit2.AutoEllipsis = true;
            this.lblSplit2.Location = new System.Drawing.Point(110, 2);
            this.lblSplit2.Margin = new System.Windows.Forms.Padding(0);
            this.lblSplit2.Name = "lblSplit2";
            this.lblSplit2.Size = new System.Drawing.Size(10, 15);
            this.lblSplit2.TabIndex = 2;
            this.lblSplit2.Text = ".";
            this.lblSplit2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txbValue1
            // 
            this.txbValue1.BackColor = System.Drawing.Color.White;
            this.txbValue1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbValue1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbValue1.Location = new System.Drawing.Point(40, 3);
            this.txbValue1.Margin = new System.Windows.Forms.Padding(0);
            this.txbValue1.Name = "txbValue1";
            this.txbValue1.Size = new System.Drawing.Size(30, 14);
            this.txbValue1.TabIndex = 4;
            this.txbValue1.Tag = "1";
            this.txbValue1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbValue1.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.txbValue1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txbValue1.Enter += new System.EventHandler(this.TextBox_Enter);
            this.txbValue1.EnabledChanged += new System.EventHandler(this.TextBox_EnabledChanged);
            // 
            // txbValue2
            // 
            this.txbValue2.BackColor = System.Drawing.Color.White;
            this.txbValue2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbValue2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbValue2.Location = new System.Drawing.Point(80, 3);
            this.txbValue2.Margin = new System.Windows.Forms.Padding(0);
            this.txbValue2.Name = "txbValue2";
            this.txbValue2.Size = new System.Drawing.Size(30, 14);
            this.txbValue2.TabIndex = 5;
            this.txbValue2.Tag = "2";
            this.txbValue2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbValue2.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.txbValue2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txbValue2.Enter += new System.EventHandler(this.TextBox_Enter);
            this.txbValue2.EnabledChanged += new System.EventHandler(this.TextBox_EnabledChanged);
            // 
            // txbValue3
            // 
            this.txbValue3.BackColor = System.Drawing.Color.White;
            this.txbValue3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbValue3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbValue3.Location = new System.Drawing.Point(120, 3);
            this.txbValue3.Margin = new System.Windows.Forms.Padding(0);
            this.txbValue3.Name = "txbValue3";
            this.txbValue3.Size = new System.Drawing.Size(30, 14);
            this.txbValue3.TabIndex = 6;
            this.txbValue3.Tag = "3";
            this.txbValue3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbValue3.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.txbValue3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txbValue3.Enter += new System.EventHandler(this.TextBox_Enter);
            this.txbValue3.EnabledChanged += new System.EventHandler(this.TextBox_EnabledChanged);
            // 
            // txbValue0
            // 
            this.txbValue0.BackColor = System.Drawing.Color.White;
            this.txbValue0.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbValue0.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbValue0.Location = new System.Drawing.Point(0, 3);
            this.txbValue0.Margin = new System.Windows.Forms.Padding(0);
            this.txbValue0.Name = "txbValue0";
            this.txbValue0.Size = new System.Drawing.Size(30, 14);
            this.txbValue0.TabIndex = 3;
            this.txbValue0.Tag = "0";
            this.txbValue0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbValue0.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.txbValue0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txbValue0.Enter += new System.EventHandler(this.TextBox_Enter);
            this.txbValue0.EnabledChanged += new System.EventHandler(this.TextBox_EnabledChanged);
            // 
            // ptbBoxKeyboard
            // 
            this.ptbBoxKeyboard.BackgroundImage = global::Veltario.NVR.CommonLibrary.Properties.Resources.keyboard;
            this.ptbBoxKeyboard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ptbBoxKeyboard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ptbBoxKeyboard.Location = new System.Drawing.Point(158, 2);
            this.ptbBoxKeyboard.Name = "ptbBoxKeyboard";
            this.ptbBoxKeyboard.Size = new System.Drawing.Size(17, 14);
            this.ptbBoxKeyboard.TabIndex = 7;
            this.ptbBoxKeyboard.TabStop = false;
            this.ptbBoxKeyboard.MouseLeave += new System.EventHandler(this.ptbBoxKeyboard_MouseLeave);
            this.ptbBoxKeyboard.Click += new System.EventHandler(this.ptbBoxKeyboard_Click);
            this.ptbBoxKeyboard.MouseEnter += new System.EventHandler(this.ptbBoxKeyboard_MouseEnter);
            // 
            // IPBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.ptbBoxKeyboard);
            this.Controls.Add(this.txbValue3);
            this.Controls.Add(this.lblSplit2);
            this.Controls.Add(this.txbValue2);
            this.Controls.Add(this.lblSplit1);
            this.Controls.Add(this.txbValue1);
            this.Controls.Add(this.lblSplit0);
            this.Controls.Add(this.txbValue0);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "IPBox";
            this.Size = new System.Drawing.Size(179, 20);
            this.VisibleChanged += new System.EventHandler(this.IPBox_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.ptbBoxKeyboard)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CustomLabel lblSplit0;
        private CustomLabel lblSplit1;
        private CustomLabel lblSplit2;
        private System.Windows.Forms.TextBox txbValue1;
        private System.Windows.Forms.TextBox txbValue2;
        private System.Windows.Forms.TextBox txbValue3;
        private System.Windows.Forms.TextBox txbValue0;
        private System.Windows.Forms.PictureBox ptbBoxKeyboard;
    }
}
