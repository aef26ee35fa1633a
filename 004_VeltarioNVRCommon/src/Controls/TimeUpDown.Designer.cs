namespace Veltario.NVR.Common.Controls
{
    partial class TimeUpDown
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.ptbDown = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.ptbUp = new Veltario.NVR.CommonLibrary.Controls.PictureButton();
            this.lblSplit = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.txbMinute = new Veltario.NVR.CommonLibrary.Controls.CustomTextBox();
            this.txbHour = new Veltario.NVR.CommonLibrary.Controls.CustomTextBox();
            this.ptbBoxKeyboard = new System.Windows.Forms.PictureBox();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBoxKeyboard)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlButtons.Controls.Add(this.ptbDown);
            this.pnlButtons.Controls.Add(this.ptbUp);
            this.pnlButtons.Location = new System.Drawing.Point(75, 1);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(14, 19);
            this.pnlButtons.TabIndex = 0;
            // 
            // ptbDown
            // 
            this.ptbDown.Clicked = false;
            this.ptbDown.Image = Veltario.NVR.Common.Properties.Resources.ud_down;
            this.ptbDown.Location = new System.Drawing.Point(0, 10);
            this.ptbDown.Name = "ptbDown";
            this.ptbDown.Size = new System.Drawing.Size(14, 8);
            this.ptbDown.TabIndex = 1;
            this.ptbDown.TabStop = false;
            this.ptbDown.Click += new System.EventHandler(this.ptbDown_Click);
            // 
            // ptbUp
            // 
            this.ptbUp.Clicked = false;
            this.ptbUp.Image = Veltario.NVR.Common.Properties.Resources.ud_up;
            this.ptbUp.Location = new System.Drawing.Point(0, 1);
            this.ptbUp.Name = "ptbUp";
            this.ptbUp.Size = new System.Drawing.Size(14, 8);
            this.ptbUp.TabIndex = 0;
            this.ptbUp.TabStop = false;
            this.ptbUp.Click += new System.EventHandler(this.ptbUp_Click);
            // 
            // lblSplit
            // 
            this.lblSplit.AutoEllipsis = true;
            this.lblSplit.Location = new System.Drawing.Point(18, 2);
            this.lblSplit.Name = "lblSplit";
            this.lblSplit.Size = new System.Drawing.Size(10, 15);
            this.lblSplit.TabIndex = 3;
            this.lblSplit.Text = ":";
            this.lblSplit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txbMinute
            // 
            this.txbMinute.BackColor = System.Drawing.Color.White;
            this.txbMinute.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbMinute.FocusControl = null;
            this.txbMinute.Location = new System.Drawing.Point(30, 3);
            this.txbMinute.MaxLength = 2;
            this.txbMinute.Name = "txbMinute";
            this.txbMinute.OpenKeyboardReadOnly = true;
            this.txbMinute.ShowKeyPic = false;
            this.txbMinute.Size = new System.Drawing.Size(16, 14);
            this.txbMinute.TabIndex = 2;
            this.txbMinute.Text = "00";
            this.txbMinute.TextChanged += new System.EventHandler(this.txbMinute_TextChanged);
            this.txbMinute.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbMinute_KeyDown);
            this.txbMinute.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txbMinute_MouseDown);
            this.txbMinute.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txbMinute_KeyPress);
            this.txbMinute.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txbMinute_MouseUp);
            // 
            // txbHour
            // 
            this.txbHour.BackColor = System.Drawing.Color.White;
            this.txbHour.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbHour.FocusControl = null;
            this.txbHour.Location = new System.Drawing.Point(2, 3);
            this.txbHour.MaxLength = 2;
            this.txbHour.Name = "txbHour";
            this.txbHour.OpenKeyboardReadOnly = false;
            this.txbHour.ShowKeyPic = false;
            this.txbHour.Size = new System.Drawing.Size(13, 14);
            this.txbHour.TabIndex = 1;
            this.txbHour.Text = "00";
            this.txbHour.TextChanged += new System.EventHandler(this.txbHour_TextChanged);
            this.txbHour.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbHour_KeyDown);
            this.txbHour.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txbHour_MouseDown);
            this.txbHour.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txbHour_KeyPress);
            this.txbHour.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txbHour_MouseUp);
            // 
            // ptbBoxKeyboard
            // 
            this.ptbBoxKeyboard.BackgroundImage = Veltario.NVR.Common.Properties.Resources.keyboard;
            this.ptbBoxKeyboard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ptbBoxKeyboard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ptbBoxKeyboard.Location = new System.Drawing.Point(52, 3);
            this.ptbBoxKeyboard.Name = "ptbBoxKeyboard";
            this.ptbBoxKeyboard.Size = new System.Drawing.Size(17, 14);
            this.ptbBoxKeyboard.TabIndex = 8;
            this.ptbBoxKeyboard.TabStop = false;
            this.ptbBoxKeyboard.Click += new System.EventHandler(this.ptbBoxKeyboard_Click);
            // 
            // TimeUpDown
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ptbBoxKeyboard);
            this.Controls.Add(this.txbMinute);
            this.Controls.Add(this.txbHour);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lblSplit);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TimeUpDown";
            this.Size = new System.Drawing.Size(91, 25);
            this.Load += new System.EventHandler(this.TimeUpDown_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UpDown_Paint);
            this.Leave += new System.EventHandler(this.TimeUpDown_Leave);
            this.Enter += new System.EventHandler(this.TimeUpDown_Enter);
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptbDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBoxKeyboard)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlButtons;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbDown;
        private Veltario.NVR.CommonLibrary.Controls.PictureButton ptbUp;
        private Veltario.NVR.CommonLibrary.Controls.CustomTextBox txbHour;
        private Veltario.NVR.CommonLibrary.Controls.CustomTextBox txbMinute;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblSplit;
        private System.Windows.Forms.PictureBox ptbBoxKeyboard;
    }
}
