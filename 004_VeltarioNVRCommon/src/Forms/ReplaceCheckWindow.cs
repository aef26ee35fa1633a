/*
 * Asks a yes/no question about a named spot index and stays open until one of its two buttons is
 * pressed. The constructor stores the owner control, the name and the index, then LoadLanguage
 * fills every caption and formats the message from the name and index. The close flag makes
 * FormClosing refuse every other way of closing. Each button clears that flag, drops the owner
 * reference and sets DialogResult. Toggling the checkbox writes the inverse of its state to the
 * owner's AskCoverFlag property.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.I18N;

namespace Veltario.NVR.Common.Forms
{
    public class ReplaceCheckWindow : ModuleBase, ILoadLanguage
    {
        private System.ComponentModel.IContainer components = null;

        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblContent;

        private Veltario.NVR.CommonLibrary.Controls.CustomCheckbox ckbAllways;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnYes;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnNo;

        private System.Windows.Forms.PictureBox pictureBox1;
        private int _spotIndex = 0;

        /// <summary>
        /// Starts true, so FormClosing cancels every close request until Yes or No clears it.
        /// </summary>
        private bool close = true;
        private Control form;

        private string _name;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblContent = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            ckbAllways = new Veltario.NVR.CommonLibrary.Controls.CustomCheckbox();
            btnYes = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            btnNo = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblContent
            // 
            this.lblContent.AutoEllipsis = true;
            this.lblContent.Location = new System.Drawing.Point(55, 25);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(343, 33);
            this.lblContent.TabIndex = 0;
            this.lblContent.Text = "label1";
            // 
            // ckbAllways
            // 
            this.ckbAllways.AutoEllipsis = true;
            this.ckbAllways.Checked = true;
            this.ckbAllways.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbAllways.Location = new System.Drawing.Point(57, 61);
            this.ckbAllways.Name = "ckbAllways";
            this.ckbAllways.Size = new System.Drawing.Size(319, 16);
            this.ckbAllways.TabIndex = 1;
            this.ckbAllways.Text = "ckb";
            this.ckbAllways.UseVisualStyleBackColor = true;
            this.ckbAllways.CheckedChanged += new System.EventHandler(this.ckbAllways_CheckedChanged);
            // 
            // btnYes
            // 
            this.btnYes.AutoEllipsis = true;
            this.btnYes.Location = new System.Drawing.Point(108, 93);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(75, 23);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "button1";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.AutoEllipsis = true;
            this.btnNo.Location = new System.Drawing.Point(208, 93);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(75, 23);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "button2";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.qmark;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.Location = new System.Drawing.Point(12, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 34);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // ReplaceCheckWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 126);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.ckbAllways);
            this.Controls.Add(this.lblContent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReplaceCheckWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ReplaceCheckWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReplaceCheckWindow_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        public ReplaceCheckWindow(Control control, string name, int spotIndex)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            _name = name;
            _spotIndex = spotIndex;
            form = control;

            this.ckbAllways.Checked = true;
            LoadLanguage();
        }

        #region ILoadLanguage 成员

        public void LoadLanguage()
        {
            this.Text = Adapter.GetValue("AB_CAP_QUESTION");
            this.lblContent.Text = Adapter.GetFormatValue("GF_CHECKWINDOW_LBL_MESSAGE1", _name, _spotIndex);
            this.btnYes.Text = Adapter.GetValue("AB_BTN_YES");
            this.btnNo.Text = Adapter.GetValue("AB_BTN_NO");
            this.ckbAllways.Text = Adapter.GetValue("GF_CKB_ALWAWYS");
        }

        #endregion ILoadLanguage 成员

        private void btnYes_Click(object sender, EventArgs e)
        {
            form = null;
            close = false;
            // Setting DialogResult closes a modally shown dialog, and close was cleared first so
            // FormClosing lets that close through.
            DialogResult = System.Windows.Forms.DialogResult.Yes;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            form = null;
            close = false;
            this.DialogResult = System.Windows.Forms.DialogResult.No;
        }

        private void ckbAllways_CheckedChanged(object sender, EventArgs e)
        {
            // A checked box writes false and an unchecked box writes true. The property is set by
            // name, so the control given to the constructor needs a property called AskCoverFlag.
            ReflectionUtil.SetProperty(form.GetType(), "AskCoverFlag", form, !ckbAllways.Checked);
        }

        private void ReplaceCheckWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = close;
        }
    }
}
