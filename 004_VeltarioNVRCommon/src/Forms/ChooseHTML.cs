/*
 * Lets the user type or browse to an HTML page address and returns it through the modal dialog
 * result. The OK button keeps the dialog open until the trimmed text is non-empty, and the caller
 * then reads URL. Browsing opens one of two pickers, chosen by Environments.SeriesName. Both write
 * the chosen path into the text field, so OK and URL treat it the same as typed text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.I18N;

// ReSharper disable once CheckNamespace
namespace Veltario.NVR.Common.Forms
{
    public class ChooseHTML : ModuleBase, ILoadLanguage
    {
        private CustomLabel lblOpen;
        private CustomTextBox txtURL;
        private CustomButton btnOK;
        private CustomButton btnCancel;
        private CustomButton btnBrowse;
        private CustomLabel lblInfo;
        private OpenFileDialog openFileDialog1;

        public int type = 0;

        public int index = -1;

        private IContainer components = null;

        public ChooseHTML()
        {
            // LoadLanguage must run after InitializeComponent, because it writes to the labels and
            // buttons created there and replaces their designer text.
            InitializeComponent();
            FontUtil.InitFont(this);
            LoadLanguage();
        }

        public void LoadLanguage()
        {
            Text = Adapter.GetValue("LI_CAP_OPENURL_FORM");
            lblOpen.Text = Adapter.GetValue("LI_LBL_OPEN");
            lblInfo.Text = Adapter.GetValue("LI_LBL_INFO");
            btnOK.Text = Adapter.GetValue("GF_CONTROL_OK");
            btnCancel.Text = Adapter.GetValue("GF_CONTROL_CANCEL");
            btnBrowse.Text = Adapter.GetValue("GF_CONTROL_BROWSE");
        }

        private void ChooseHTML_Load(object sender, EventArgs e)
        {

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Whitespace-only input trims to empty, so it is refused like an empty field. Leaving
        /// DialogResult unset keeps the dialog open for another try.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            var text = txtURL.Text.Trim();
            if (text == "")
            {
                AlarmBox.Show(2118);
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Trimmed the same way btnOK_Click checks it, so a value read after an OK result matches
        /// what was validated.
        /// </summary>
        public string URL
        {
            get
            {
                return txtURL.Text.Trim();
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {

            if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
            {
                // A false scan stops here before any picker opens, and the field keeps its current
                // text.
                if (!USBUtil.ScanSerialDevice())
                {
                    AlarmBox.Show(3118);
                    return;
                }
                OpenDialog dlg = new OpenDialog("", "HTML(*.HTML;*.HTM;*.MHT)|*.HTML;*.HTM;*.MHT", "HTML(*.HTML;*.HTM;*.MHT)|*.HTML;*.HTM;*.MHT");
                dlg.ShowDialog(this);
                // Only an OK result copies FileFullName, so cancelling the picker leaves the
                // existing text unchanged.
                if (dlg.DialogResult == DialogResult.OK)
                {
                    txtURL.Text = dlg.FileFullName;
                }
                dlg.Dispose();
            }
            else
            {
                string filePath = ProductManager.ShowOpenFileDialog(".html", "HTML(*.HTML;*.HTM;*.MHT)|*.HTML;*.HTM;*.MHT", this);
                txtURL.Text = filePath;
            }
        }

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string fileName = openFileDialog1.FileName;
            txtURL.Text = fileName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblOpen = new CustomLabel();
            this.txtURL = new CustomTextBox();
            this.btnOK = new CustomButton();
            this.btnCancel = new CustomButton();
            this.btnBrowse = new CustomButton();
            this.lblInfo = new CustomLabel();
            this.openFileDialog1 = new OpenFileDialog();
            this.SuspendLayout();
            // 
            // lblOpen
            // 
            this.lblOpen.AutoEllipsis = true;
            this.lblOpen.Location = new Point(15, 48);
            this.lblOpen.Name = "lblOpen";
            this.lblOpen.Size = new Size(52, 15);
            this.lblOpen.TabIndex = 1;
            this.lblOpen.Text = "Open:";
            // 
            // txtURL
            // 
            this.txtURL.Location = new Point(73, 46);
            this.txtURL.Margin = new Padding(3, 4, 3, 4);
            this.txtURL.Name = "txtURL";
            this.txtURL.OpenKeyboardReadOnly = false;
            this.txtURL.ShowKeyPic = true;
            this.txtURL.Size = new Size(313, 21);
            this.txtURL.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.AutoEllipsis = true;
            this.btnOK.Location = new Point(230, 74);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(311, 74);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.AutoEllipsis = true;
            this.btnBrowse.Location = new Point(73, 73);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(85, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoEllipsis = true;
            this.lblInfo.Location = new Point(18, 7);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(368, 35);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Enter the URL or path to a HTML page on the internet, your computer, or your network that you want to display.";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "HTML(*.HTML;*.HTM;*MHT)|*.HTML;*.HTM;*MHT";
            this.openFileDialog1.Title = "Open";
            this.openFileDialog1.FileOk += new CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // ChooseHTML
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(415, 101);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtURL);
            this.Controls.Add(this.lblOpen);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(423, 135);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(423, 135);
            this.Name = "ChooseHTML";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Open URL";
            this.Load += new EventHandler(this.ChooseHTML_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
