using Veltario.NVR.CommonLibrary.Controls;

namespace Veltario.NVR.Common.Forms
{
    partial class LoginWindowForSMR
    {
        #region Components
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlLa = new System.Windows.Forms.PictureBox();
            this.pnlLaImage = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.PictureBox();
            this.txtPort = new CustomTextBox();
            this.lblPort = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.cbbAccessMothed = new Veltario.NVR.CommonLibrary.Controls.CustomComboBox();
            this.lblAccessMethod = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblDomainType = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.cbbDomainType = new Veltario.NVR.CommonLibrary.Controls.CustomComboBox();
            this.btnCancel = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.ptbWord = new System.Windows.Forms.PictureBox();
            this.lblDomain = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.chkAutoLogin = new Veltario.NVR.CommonLibrary.Controls.CustomCheckbox();
            this.lblUserName = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.txbPassword = new CustomTextBox();
            this.lblPassword = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.btnLogin = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.txbUserName = new CustomTextBox();
            this.cbbServers = new Veltario.NVR.CommonLibrary.Controls.CustomComboBox();
            this.btnSearch = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.lblVersion = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.chkSaveAccount = new Veltario.NVR.CommonLibrary.Controls.CustomCheckbox();
            this.chkboxRmbPass = new Veltario.NVR.CommonLibrary.Controls.CustomCheckbox();
            this.lblRights = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.ptbLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLa)).BeginInit();
            this.pnlLa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbWord)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlLa
            // 
            this.pnlLa.BackColor = System.Drawing.Color.Transparent;
            this.pnlLa.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.login_top;
            this.pnlLa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlLa.Controls.Add(this.pnlLaImage);
            this.pnlLa.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLa.Location = new System.Drawing.Point(0, 0);
            this.pnlLa.Name = "pnlLa";
            this.pnlLa.Size = new System.Drawing.Size(1280, 15);
            this.pnlLa.TabIndex = 3;
            this.pnlLa.TabStop = false;
            // 
            // pnlLaImage
            // 
            this.pnlLaImage.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.login_la;
            this.pnlLaImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlLaImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlLaImage.Location = new System.Drawing.Point(1210, 0);
            this.pnlLaImage.Name = "pnlLaImage";
            this.pnlLaImage.Size = new System.Drawing.Size(70, 15);
            this.pnlLaImage.TabIndex = 4;
            this.pnlLaImage.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.Login_Back;
            this.panel1.Controls.Add(this.txtPort);
            this.panel1.Controls.Add(this.lblPort);
            this.panel1.Controls.Add(this.cbbAccessMothed);
            this.panel1.Controls.Add(this.lblAccessMethod);
            this.panel1.Controls.Add(this.lblDomainType);
            this.panel1.Controls.Add(this.cbbDomainType);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.ptbWord);
            this.panel1.Controls.Add(this.lblDomain);
            this.panel1.Controls.Add(this.chkAutoLogin);
            this.panel1.Controls.Add(this.lblUserName);
            this.panel1.Controls.Add(this.txbPassword);
            this.panel1.Controls.Add(this.lblPassword);
            this.panel1.Controls.Add(this.btnLogin);
            this.panel1.Controls.Add(this.txbUserName);
            this.panel1.Controls.Add(this.cbbServers);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Location = new System.Drawing.Point(27, 93);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1196, 664);
            this.panel1.TabIndex = 5;
            this.panel1.TabStop = false;
            this.panel1.Visible = false;
            // 
            // txtPort
            // 
            this.txtPort.FocusControl = null;
            this.txtPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPort.Location = new System.Drawing.Point(720, 287);
            this.txtPort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPort.MaxLength = 30;
            this.txtPort.Name = "txtPort";
            this.txtPort.OpenKeyboardReadOnly = false;
            this.txtPort.ShowKeyPic = true;
            this.txtPort.Size = new System.Drawing.Size(260, 21);
            this.txtPort.TabIndex = 17;
            // 
            // lblPort
            // 
            this.lblPort.AutoEllipsis = true;
            this.lblPort.BackColor = System.Drawing.Color.Transparent;
            this.lblPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPort.Location = new System.Drawing.Point(599, 289);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(115, 15);
            this.lblPort.TabIndex = 26;
            this.lblPort.Text = "Port";
            // 
            // cbbAccessMothed
            // 
            this.cbbAccessMothed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbAccessMothed.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbbAccessMothed.FormattingEnabled = true;
            this.cbbAccessMothed.Location = new System.Drawing.Point(720, 190);
            this.cbbAccessMothed.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbbAccessMothed.Name = "cbbAccessMothed";
            this.cbbAccessMothed.Size = new System.Drawing.Size(260, 23);
            this.cbbAccessMothed.TabIndex = 13;
            this.cbbAccessMothed.SelectedIndexChanged += new System.EventHandler(this.cbbAccessMothed_SelectedIndexChanged);
            // 
            // lblAccessMethod
            // 
            this.lblAccessMethod.AutoEllipsis = true;
            this.lblAccessMethod.BackColor = System.Drawing.Color.Transparent;
            this.lblAccessMethod.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAccessMethod.Location = new System.Drawing.Point(597, 196);
            this.lblAccessMethod.Name = "lblAccessMethod";
            this.lblAccessMethod.Size = new System.Drawing.Size(117, 15);
            this.lblAccessMethod.TabIndex = 24;
            this.lblAccessMethod.Text = "AccessMethod";
            // 
            // lblDomainType
            // 
            this.lblDomainType.AutoEllipsis = true;
            this.lblDomainType.BackColor = System.Drawing.Color.Transparent;
            this.lblDomainType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDomainType.Location = new System.Drawing.Point(597, 228);
            this.lblDomainType.Name = "lblDomainType";
            this.lblDomainType.Size = new System.Drawing.Size(117, 15);
            this.lblDomainType.TabIndex = 22;
            this.lblDomainType.Text = "Type";
            // 
            // cbbDomainType
            // 
            this.cbbDomainType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbDomainType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbbDomainType.FormattingEnabled = true;
            this.cbbDomainType.Location = new System.Drawing.Point(720, 223);
            this.cbbDomainType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbbDomainType.Name = "cbbDomainType";
            this.cbbDomainType.Size = new System.Drawing.Size(260, 23);
            this.cbbDomainType.TabIndex = 14;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(836, 399);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(140, 25);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ptbWord
            // 
            this.ptbWord.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.login_word;
            this.ptbWord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ptbWord.Location = new System.Drawing.Point(531, 110);
            this.ptbWord.Name = "ptbWord";
            this.ptbWord.Size = new System.Drawing.Size(649, 47);
            this.ptbWord.TabIndex = 3;
            this.ptbWord.TabStop = false;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoEllipsis = true;
            this.lblDomain.BackColor = System.Drawing.Color.Transparent;
            this.lblDomain.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDomain.Location = new System.Drawing.Point(597, 259);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(117, 15);
            this.lblDomain.TabIndex = 12;
            this.lblDomain.Text = "Domain Server";
            // 
            // chkAutoLogin
            // 
            this.chkAutoLogin.AutoEllipsis = true;
            this.chkAutoLogin.BackColor = System.Drawing.Color.Transparent;
            this.chkAutoLogin.ForeColor = System.Drawing.Color.White;
            this.chkAutoLogin.Location = new System.Drawing.Point(720, 375);
            this.chkAutoLogin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkAutoLogin.Name = "chkAutoLogin";
            this.chkAutoLogin.Size = new System.Drawing.Size(460, 19);
            this.chkAutoLogin.TabIndex = 20;
            this.chkAutoLogin.Text = "Auto Login";
            this.chkAutoLogin.UseVisualStyleBackColor = false;
            this.chkAutoLogin.CheckedChanged += new System.EventHandler(this.chkAutoLogin_CheckedChanged);
            // 
            // lblUserName
            // 
            this.lblUserName.AutoEllipsis = true;
            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            this.lblUserName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserName.Location = new System.Drawing.Point(597, 321);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(119, 15);
            this.lblUserName.TabIndex = 15;
            this.lblUserName.Text = "User Name";
            // 
            // txbPassword
            // 
            this.txbPassword.FocusControl = null;
            this.txbPassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbPassword.Location = new System.Drawing.Point(720, 346);
            this.txbPassword.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txbPassword.MaxLength = 16;
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.OpenKeyboardReadOnly = false;
            this.txbPassword.ShowKeyPic = true;
            this.txbPassword.Size = new System.Drawing.Size(260, 21);
            this.txbPassword.TabIndex = 19;
            this.txbPassword.UseSystemPasswordChar = true;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoEllipsis = true;
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.Location = new System.Drawing.Point(597, 351);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(117, 15);
            this.lblPassword.TabIndex = 17;
            this.lblPassword.Text = "Password";
            // 
            // btnLogin
            // 
            this.btnLogin.AutoEllipsis = true;
            this.btnLogin.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLogin.ForeColor = System.Drawing.Color.Black;
            this.btnLogin.Location = new System.Drawing.Point(720, 399);
            this.btnLogin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(110, 25);
            this.btnLogin.TabIndex = 21;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // txbUserName
            // 
            this.txbUserName.FocusControl = null;
            this.txbUserName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbUserName.Location = new System.Drawing.Point(720, 316);
            this.txbUserName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txbUserName.MaxLength = 30;
            this.txbUserName.Name = "txbUserName";
            this.txbUserName.OpenKeyboardReadOnly = false;
            this.txbUserName.ShowKeyPic = true;
            this.txbUserName.Size = new System.Drawing.Size(260, 21);
            this.txbUserName.TabIndex = 18;
            // 
            // cbbServers
            // 
            this.cbbServers.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbbServers.FormattingEnabled = true;
            this.cbbServers.ItemHeight = 15;
            this.cbbServers.Location = new System.Drawing.Point(720, 257);
            this.cbbServers.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbbServers.Name = "cbbServers";
            this.cbbServers.Size = new System.Drawing.Size(260, 23);
            this.cbbServers.TabIndex = 15;
            this.cbbServers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbbServers_KeyPress);
            // 
            // btnSearch
            // 
            this.btnSearch.AutoEllipsis = true;
            this.btnSearch.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.ForeColor = System.Drawing.Color.Black;
            this.btnSearch.Location = new System.Drawing.Point(1005, 256);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(69, 25);
            this.btnSearch.TabIndex = 16;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoEllipsis = true;
            this.lblVersion.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblVersion.Location = new System.Drawing.Point(0, 839);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(1280, 30);
            this.lblVersion.TabIndex = 7;
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkSaveAccount
            // 
            this.chkSaveAccount.AutoEllipsis = true;
            this.chkSaveAccount.BackColor = System.Drawing.Color.Transparent;
            this.chkSaveAccount.ForeColor = System.Drawing.Color.White;
            this.chkSaveAccount.Location = new System.Drawing.Point(722, 499);
            this.chkSaveAccount.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkSaveAccount.Name = "chkSaveAccount";
            this.chkSaveAccount.Size = new System.Drawing.Size(135, 19);
            this.chkSaveAccount.TabIndex = 21;
            this.chkSaveAccount.Text = "Remember Account";
            this.chkSaveAccount.UseVisualStyleBackColor = false;
            this.chkSaveAccount.Visible = false;
            // 
            // chkboxRmbPass
            // 
            this.chkboxRmbPass.AutoEllipsis = true;
            this.chkboxRmbPass.BackColor = System.Drawing.Color.Transparent;
            this.chkboxRmbPass.ForeColor = System.Drawing.Color.White;
            this.chkboxRmbPass.Location = new System.Drawing.Point(722, 519);
            this.chkboxRmbPass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkboxRmbPass.Name = "chkboxRmbPass";
            this.chkboxRmbPass.Size = new System.Drawing.Size(148, 19);
            this.chkboxRmbPass.TabIndex = 20;
            this.chkboxRmbPass.Text = "Remember Password";
            this.chkboxRmbPass.UseVisualStyleBackColor = false;
            this.chkboxRmbPass.Visible = false;
            this.chkboxRmbPass.CheckedChanged += new System.EventHandler(this.chkboxRmbPass_CheckedChanged);
            // 
            // lblRights
            // 
            this.lblRights.AutoEllipsis = true;
            this.lblRights.BackColor = System.Drawing.Color.Transparent;
            this.lblRights.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblRights.ForeColor = System.Drawing.Color.White;
            this.lblRights.Location = new System.Drawing.Point(0, 869);
            this.lblRights.Name = "lblRights";
            this.lblRights.Size = new System.Drawing.Size(1280, 31);
            this.lblRights.TabIndex = 1;
            this.lblRights.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlMain.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.login_main;
            this.pnlMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlMain.Controls.Add(this.ptbLogo);
            this.pnlMain.Controls.Add(this.panel1);
            this.pnlMain.Controls.Add(this.pnlLa);
            this.pnlMain.Controls.Add(this.chkSaveAccount);
            this.pnlMain.Controls.Add(this.lblVersion);
            this.pnlMain.Controls.Add(this.lblRights);
            this.pnlMain.Controls.Add(this.chkboxRmbPass);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1280, 900);
            this.pnlMain.TabIndex = 5;
            // 
            // ptbLogo
            // 
            this.ptbLogo.BackColor = System.Drawing.Color.Transparent;
            this.ptbLogo.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.login_logo;
            this.ptbLogo.Location = new System.Drawing.Point(61, 15);
            this.ptbLogo.Name = "ptbLogo";
            this.ptbLogo.Size = new System.Drawing.Size(234, 78);
            this.ptbLogo.TabIndex = 6;
            this.ptbLogo.TabStop = false;
            // 
            // LoginWindowForSMR
            // 
            this.AcceptButton = this.btnLogin;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.login_main;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1280, 900);
            this.ControlBox = false;
            this.Controls.Add(this.pnlMain);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "LoginWindowForSMR";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Login";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.LoginWindowForSMR_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlLa)).EndInit();
            this.pnlLa.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbWord)).EndInit();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptbLogo)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.PictureBox pnlLa;
        private System.Windows.Forms.Panel pnlLaImage;
        private System.Windows.Forms.PictureBox panel1;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnCancel;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblDomain;
        private Veltario.NVR.CommonLibrary.Controls.CustomCheckbox chkAutoLogin;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblUserName;
        private Veltario.NVR.CommonLibrary.Controls.CustomCheckbox chkSaveAccount;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblPassword;
        private Veltario.NVR.CommonLibrary.Controls.CustomCheckbox chkboxRmbPass;
        private Veltario.NVR.CommonLibrary.Controls.CustomComboBox cbbServers;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnSearch;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnLogin;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblRights;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.PictureBox ptbLogo;
        private System.Windows.Forms.PictureBox ptbWord;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblVersion;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblDomainType;
        private Veltario.NVR.CommonLibrary.Controls.CustomComboBox cbbDomainType;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblAccessMethod;
        private Veltario.NVR.CommonLibrary.Controls.CustomComboBox cbbAccessMothed;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblPort;
        private Veltario.NVR.CommonLibrary.Controls.CustomTextBox txbUserName;
        private Veltario.NVR.CommonLibrary.Controls.CustomTextBox txbPassword;
        private Veltario.NVR.CommonLibrary.Controls.CustomTextBox txtPort;
    }
}
