namespace Veltario.NVR.Common.Forms
{
    partial class ExportWindow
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpbGeneral = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.txbFileName = new Veltario.NVR.CommonLibrary.Controls.CustomTextBox();
            this.lblPath = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.gpbRemove = new System.Windows.Forms.GroupBox();
            this.txbPassword = new Veltario.NVR.CommonLibrary.Controls.CustomTextBox();
            this.txbUserName = new Veltario.NVR.CommonLibrary.Controls.CustomTextBox();
            this.lblPassword = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblUserName = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.ckbRemove = new Veltario.NVR.CommonLibrary.Controls.CustomCheckbox();
            this.btnOk = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.btnCancel = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.gpbGeneral.SuspendLayout();
            this.gpbRemove.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbGeneral
            // 
            this.gpbGeneral.Controls.Add(this.btnBrowse);
            this.gpbGeneral.Controls.Add(this.txbFileName);
            this.gpbGeneral.Controls.Add(this.lblPath);
            this.gpbGeneral.Location = new System.Drawing.Point(12, 12);
            this.gpbGeneral.Name = "gpbGeneral";
            this.gpbGeneral.Size = new System.Drawing.Size(393, 100);
            this.gpbGeneral.TabIndex = 0;
            this.gpbGeneral.TabStop = false;
            this.gpbGeneral.Text = "General";
            // 
            // btnBrowse
            // 
            this.btnBrowse.AutoEllipsis = true;
            this.btnBrowse.Location = new System.Drawing.Point(310, 43);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txbFileName
            // 
            this.txbFileName.Location = new System.Drawing.Point(78, 43);
            this.txbFileName.Name = "txbFileName";
            this.txbFileName.OpenKeyboardReadOnly = false;
            this.txbFileName.ShowKeyPic = true;
            this.txbFileName.Size = new System.Drawing.Size(202, 21);
            this.txbFileName.TabIndex = 1;
            // 
            // lblPath
            // 
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Location = new System.Drawing.Point(7, 46);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(65, 15);
            this.lblPath.TabIndex = 0;
            this.lblPath.Text = "Path:";
            // 
            // gpbRemove
            // 
            this.gpbRemove.Controls.Add(this.txbPassword);
            this.gpbRemove.Controls.Add(this.txbUserName);
            this.gpbRemove.Controls.Add(this.lblPassword);
            this.gpbRemove.Controls.Add(this.lblUserName);
            this.gpbRemove.Enabled = false;
            this.gpbRemove.Location = new System.Drawing.Point(12, 118);
            this.gpbRemove.Name = "gpbRemove";
            this.gpbRemove.Size = new System.Drawing.Size(393, 93);
            this.gpbRemove.TabIndex = 1;
            this.gpbRemove.TabStop = false;
            // 
            // txbPassword
            // 
            this.txbPassword.Location = new System.Drawing.Point(171, 54);
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.OpenKeyboardReadOnly = false;
            this.txbPassword.ShowKeyPic = true;
            this.txbPassword.Size = new System.Drawing.Size(160, 21);
            this.txbPassword.TabIndex = 7;
            this.txbPassword.UseSystemPasswordChar = true;
            // 
            // txbUserName
            // 
            this.txbUserName.Location = new System.Drawing.Point(171, 23);
            this.txbUserName.Name = "txbUserName";
            this.txbUserName.OpenKeyboardReadOnly = false;
            this.txbUserName.ShowKeyPic = true;
            this.txbUserName.Size = new System.Drawing.Size(160, 21);
            this.txbUserName.TabIndex = 5;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoEllipsis = true;
            this.lblPassword.Location = new System.Drawing.Point(7, 58);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(158, 15);
            this.lblPassword.TabIndex = 6;
            this.lblPassword.Text = "Password:";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoEllipsis = true;
            this.lblUserName.Location = new System.Drawing.Point(7, 28);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(158, 15);
            this.lblUserName.TabIndex = 4;
            this.lblUserName.Text = "User Name:";
            // 
            // ckbRemove
            // 
            this.ckbRemove.AutoEllipsis = true;
            this.ckbRemove.Location = new System.Drawing.Point(22, 117);
            this.ckbRemove.Name = "ckbRemove";
            this.ckbRemove.Size = new System.Drawing.Size(145, 19);
            this.ckbRemove.TabIndex = 3;
            this.ckbRemove.Text = "Remove Privacy Mask";
            this.ckbRemove.UseVisualStyleBackColor = true;
            this.ckbRemove.CheckedChanged += new System.EventHandler(this.ckbRemove_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.AutoEllipsis = true;
            this.btnOk.Location = new System.Drawing.Point(241, 218);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(322, 218);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ExportWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(413, 245);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ckbRemove);
            this.Controls.Add(this.gpbRemove);
            this.Controls.Add(this.gpbGeneral);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(419, 277);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(419, 277);
            this.Name = "ExportWindow";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ExportForm";
            this.Load += new System.EventHandler(this.ExportWindow_Load);
            this.Activated += new System.EventHandler(this.ExportWindow_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExportWindow_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportWindow_FormClosing);
            this.gpbGeneral.ResumeLayout(false);
            this.gpbGeneral.PerformLayout();
            this.gpbRemove.ResumeLayout(false);
            this.gpbRemove.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gpbGeneral;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnBrowse;
        private Veltario.NVR.CommonLibrary.Controls.CustomTextBox txbFileName;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblPath;
        private System.Windows.Forms.GroupBox gpbRemove;
        private Veltario.NVR.CommonLibrary.Controls.CustomTextBox txbPassword;
        private Veltario.NVR.CommonLibrary.Controls.CustomTextBox txbUserName;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblPassword;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblUserName;
        private Veltario.NVR.CommonLibrary.Controls.CustomCheckbox ckbRemove;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnOk;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnCancel;
    }
}
