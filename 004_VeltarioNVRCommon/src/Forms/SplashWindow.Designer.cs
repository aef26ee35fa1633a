namespace Veltario.NVR.Common.Forms {
    partial class SplashWindow {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public SplashWindow() {
            InitializeComponent();
            Veltario.NVR.Common.Utility.FontUtil.InitFont(this);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblBuffer = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblCopyRight = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblAbout = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblVersionNum = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblVersion = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblEdition = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblProduct = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblSeries = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.SuspendLayout();
            // 
            // lblBuffer
            // 
            this.lblBuffer.AutoEllipsis = true;
            this.lblBuffer.BackColor = System.Drawing.Color.Transparent;
            this.lblBuffer.Font = new System.Drawing.Font("Arial", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBuffer.ForeColor = System.Drawing.Color.Black;
            this.lblBuffer.Location = new System.Drawing.Point(40, 201);
            this.lblBuffer.Name = "lblBuffer";
            this.lblBuffer.Size = new System.Drawing.Size(500, 13);
            this.lblBuffer.TabIndex = 7;
            this.lblBuffer.TextChanged += new System.EventHandler(this.lblBuffer_TextChanged);
            // 
            // lblCopyRight
            // 
            this.lblCopyRight.AutoEllipsis = true;
            this.lblCopyRight.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyRight.Font = new System.Drawing.Font("Arial", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyRight.ForeColor = System.Drawing.Color.Black;
            this.lblCopyRight.Location = new System.Drawing.Point(84, 224);
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.Size = new System.Drawing.Size(474, 13);
            this.lblCopyRight.TabIndex = 6;
            this.lblCopyRight.Text = "© 1999-2010 Example Vision Lab 和许可证颁发者，保留所有权利。";
            // 
            // lblAbout
            // 
            this.lblAbout.AutoEllipsis = true;
            this.lblAbout.BackColor = System.Drawing.Color.Transparent;
            this.lblAbout.Font = new System.Drawing.Font("Arial", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAbout.ForeColor = System.Drawing.Color.Black;
            this.lblAbout.Location = new System.Drawing.Point(84, 237);
            this.lblAbout.Name = "lblAbout";
            this.lblAbout.Size = new System.Drawing.Size(474, 24);
            this.lblAbout.TabIndex = 5;
            this.lblAbout.Text = "请参见“关于”框中的专利声明和其他法律声明。";
            // 
            // lblVersionNum
            // 
            this.lblVersionNum.AutoEllipsis = true;
            this.lblVersionNum.BackColor = System.Drawing.Color.Transparent;
            this.lblVersionNum.Font = new System.Drawing.Font("Arial", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionNum.ForeColor = System.Drawing.Color.SlateBlue;
            this.lblVersionNum.Location = new System.Drawing.Point(109, 178);
            this.lblVersionNum.Name = "lblVersionNum";
            this.lblVersionNum.Size = new System.Drawing.Size(431, 13);
            this.lblVersionNum.TabIndex = 4;
            this.lblVersionNum.Text = "2.4.A06.20101010.01";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoEllipsis = true;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Font = new System.Drawing.Font("Arial", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.ForeColor = System.Drawing.Color.SlateBlue;
            this.lblVersion.Location = new System.Drawing.Point(40, 178);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(64, 13);
            this.lblVersion.TabIndex = 3;
            this.lblVersion.Text = "Version:";
            this.lblVersion.SizeChanged += new System.EventHandler(this.lblVersion_SizeChanged);
            // 
            // lblEdition
            // 
            this.lblEdition.AutoEllipsis = true;
            this.lblEdition.BackColor = System.Drawing.Color.Transparent;
            this.lblEdition.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEdition.ForeColor = System.Drawing.Color.SlateBlue;
            this.lblEdition.Location = new System.Drawing.Point(297, 109);
            this.lblEdition.Name = "lblEdition";
            this.lblEdition.Size = new System.Drawing.Size(216, 24);
            this.lblEdition.TabIndex = 2;
            this.lblEdition.Text = "EC4";
            this.lblEdition.Visible = false;
            // 
            // lblProduct
            // 
            this.lblProduct.AutoEllipsis = true;
            this.lblProduct.BackColor = System.Drawing.Color.Transparent;
            this.lblProduct.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProduct.ForeColor = System.Drawing.Color.SlateBlue;
            this.lblProduct.Location = new System.Drawing.Point(118, 109);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(138, 24);
            this.lblProduct.TabIndex = 1;
            this.lblProduct.Text = "ClientStation";
            this.lblProduct.Visible = false;
            this.lblProduct.SizeChanged += new System.EventHandler(this.lblProduct_SizeChanged);
            // 
            // lblSeries
            // 
            this.lblSeries.AutoEllipsis = true;
            this.lblSeries.BackColor = System.Drawing.Color.Transparent;
            this.lblSeries.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeries.ForeColor = System.Drawing.Color.SlateBlue;
            this.lblSeries.Location = new System.Drawing.Point(38, 153);
            this.lblSeries.Name = "lblSeries";
            this.lblSeries.Size = new System.Drawing.Size(502, 24);
            this.lblSeries.TabIndex = 0;
            this.lblSeries.Text = "NVR";
            this.lblSeries.SizeChanged += new System.EventHandler(this.lblSeries_SizeChanged);
            // 
            // SplashWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = Veltario.NVR.Common.Properties.Resources.sw_bg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(570, 270);
            this.Controls.Add(this.lblBuffer);
            this.Controls.Add(this.lblCopyRight);
            this.Controls.Add(this.lblAbout);
            this.Controls.Add(this.lblVersionNum);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblEdition);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblSeries);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SplashWindow_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SplashWindow_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblSeries;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblProduct;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblEdition;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblVersion;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblVersionNum;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblAbout;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblCopyRight;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblBuffer;
    }
}
