/*
 * Shows a borderless progress window while files are saved, reporting progress in one of two ways
 * chosen by Environments.IsSyncPlay: a percentage driven by the CurrentIndex setter, or a per-file
 * line through UpdateUIForSaveAVI. Worker threads may call CurrentIndex, UpdateUIForSaveAVI and
 * CloseThis, because each re-enters itself on the UI thread through Invoke before touching
 * controls. On load the Close command is stripped from the system menu. Cancel asks for
 * confirmation, then clears FileOperatorUtil.IsSave, asks any VideoClipUtil to stop and closes the
 * form.
 */
using System;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CoreType.Entity;
using System.Runtime.InteropServices;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.Common.Forms
{
    public class ProgressForm : Veltario.NVR.OptimusPrime.Base.BizFormBase
    {
        /// <summary>
        /// Matches UpdateUIForSaveAVI's signature so that method can pass itself to Invoke with
        /// both arguments.
        /// </summary>
        public delegate void DelegateOfTwoIntString(int args0, string args1);

        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblInfor;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblProgress;
        private ProgressBar pgbSave;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnCanel;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblPencent;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblSaveAviProgress;
        /// <summary>
        /// Denominator of the percentage and the upper bound that CurrentIndex is clamped to.
        /// </summary>
        private int totalNum = 0;
        private int currentIndex = 0;
        /// <summary>
        /// Stays null when the two-argument constructor is used; cancelling then only clears the
        /// save flag and closes.
        /// </summary>
        private VideoClipUtil _vcu = null;
        private System.ComponentModel.IContainer components = null;

        [DllImport("USER32.DLL")]
        public static extern int GetSystemMenu(int hwnd, int bRevert);
        [DllImport("USER32.DLL")]
        public static extern int RemoveMenu(int hMenu, int nPosition, int wFlags);
        const int MF_REMOVE = 0x1000;
        const int SC_RESTORE = 0xF120;
        const int SC_MOVE = 0xF010;
        const int SC_SIZE = 0xF000;
        const int SC_MINIMIZE = 0xF020;
        const int SC_MAXIMIZE = 0xF030;
        const int SC_CLOSE = 0xF060;

        public ProgressForm(int totalFile, string formName,VideoClipUtil vcu)
        {
            InitializeComponent();

            Veltario.NVR.Common.Utility.FontUtil.InitFont(this);
            LoadLanguage();

            totalNum = totalFile;
            this.Text = formName;
            _vcu = vcu;

            // Sync play shows the percentage labels and hides the per-file label; otherwise the
            // reverse.
            if (Environments.IsSyncPlay)
            {
                lblSaveAviProgress.Visible = false;
            }
            else
            {
                lblPencent.Visible = false;
                lblProgress.Visible = false;
            }
        }

        /// <summary>
        /// Leaves the designer visibility as it is: lblPencent hidden, lblProgress and
        /// lblSaveAviProgress shown.
        /// </summary>
        public ProgressForm(int totalFile, string formName)
        {
            InitializeComponent();

            Veltario.NVR.Common.Utility.FontUtil.InitFont(this);

            LoadLanguage();

            totalNum = totalFile;
            this.Text = formName;
        }



        public int CurrentIndex
        {
            get { return currentIndex; }
            set
            {
                currentIndex = value;
                // Clamps only from above so the display never passes 100%. For example, with
                // totalNum 4, setting 6 stores 3, which shows (3+1)/4 = 100%.
                if (!(currentIndex < totalNum)) currentIndex = totalNum - 1;
                UpdateUI();
            }
        }

        private void ProgressForm_Load(object sender, EventArgs e)
        {
            int hmenu;
            try
            {
                // The imports take int handles, so the window handle is narrowed to 32 bits.
                hmenu = GetSystemMenu(this.Handle.ToInt32(), 0);
                RemoveMenu(hmenu, SC_CLOSE, MF_REMOVE);
            }
            catch (EntryPointNotFoundException)
            {
                // The system menu is Windows's (user32): elsewhere the form keeps its close box.
            }
        }

        private void btnCanel_Click(object sender, EventArgs e)
        {
            // Only a Yes answer from the confirmation box cancels; any other answer leaves the
            // save running.
            DialogResult result = AlarmBox.Show(1105, AlarmType.InformationOKCancel);
            if (result == DialogResult.Yes)
            {
                // Clears the shared flag before asking the clip utility to cancel.
                FileOperatorUtil.IsSave = false;
                if (_vcu != null) _vcu.CancelSaveVideoClip();
                this.Close();
            }
        }

        private void UpdateUI()
        {
            try
            {
                // Outside sync play nothing is updated, matching the hidden percentage labels.
                if (Environments.IsSyncPlay)
                {
                    if (this.InvokeRequired)
                    {
                        // Invoke blocks the calling thread until the UI thread has run the update.
                        Veltario.NVR.CommonLibrary.Biz.DelegateNone d = new Veltario.NVR.CommonLibrary.Biz.DelegateNone(UpdateUI);
                        this.Invoke(d);
                    }
                    else
                    {
                        //更新進度百分比
                        lblProgress.Text = I18N.Adapter.GetFormatValue("ST_LBL_CURRENT_PROGRESS", new object[] { ((int)(((double)(currentIndex + 1) / (double)totalNum) * 100)).ToString() });
                        // The index is 0-based, so one is added, and the cast truncates. For
                        // example, currentIndex 1 with totalNum 3 gives 2/3 × 100 = 66.67, shown
                        // as 66%.
                        lblPencent.Text = ((int)(((double)(currentIndex + 1) / (double)totalNum) * 100)).ToString() + "%";
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Fills the localized template with the 1-based file number, the file name, the progress
        /// value and the total. With currentIndex 0 and totalNum 3 it reports file 1 of 3.
        /// </summary>
        public void UpdateUIForSaveAVI(int progress,string fileName)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    DelegateOfTwoIntString d = new DelegateOfTwoIntString(UpdateUIForSaveAVI);
                    this.Invoke(d, new object[] { progress, fileName });
                }
                else
                {
                    //更新文件名
                    lblSaveAviProgress.Text = I18N.Adapter.GetFormatValue("ST_LBL_SAVE_AVI_PROGRESS", new object[] { currentIndex + 1, fileName, progress, totalNum });
                }
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Lets a worker thread dismiss the form by marshalling Close onto the UI thread.
        /// </summary>
        public void CloseThis()
        {
            if (this.InvokeRequired)
            {
                CommonLibrary.Biz.DelegateNone d = new Veltario.NVR.CommonLibrary.Biz.DelegateNone(CloseThis);
                this.Invoke(d);
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Runs after font setup in both constructors and resets the progress text to 0.
        /// </summary>
        public void LoadLanguage()
        {
            lblInfor.Text = I18N.Adapter.GetValue("ST_LBL_PLEASE_WAIT");
            lblProgress.Text = I18N.Adapter.GetFormatValue("ST_LBL_CURRENT_PROGRESS", new object[] { "0" });
            btnCanel.Text = I18N.Adapter.GetValue("GF_CONTROL_CANCEL");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixes the size at 360×180 with no border. The marquee bar animates on its own and does
        /// not reflect reported progress.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
            this.lblInfor = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblProgress = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.pgbSave = new System.Windows.Forms.ProgressBar();
            this.btnCanel = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.lblPencent = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblSaveAviProgress = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.SuspendLayout();
            // 
            // lblInfor
            // 
            this.lblInfor.AutoEllipsis = true;
            this.lblInfor.Location = new System.Drawing.Point(12, 10);
            this.lblInfor.Name = "lblInfor";
            this.lblInfor.Size = new System.Drawing.Size(332, 37);
            this.lblInfor.TabIndex = 0;
            this.lblInfor.Text = "Please Wait... This might take several minutes.";
            // 
            // lblProgress
            // 
            this.lblProgress.AutoEllipsis = true;
            this.lblProgress.Location = new System.Drawing.Point(12, 63);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(287, 13);
            this.lblProgress.TabIndex = 1;
            this.lblProgress.Text = "Current progress:";
            // 
            // pgbSave
            // 
            this.pgbSave.Location = new System.Drawing.Point(10, 106);
            this.pgbSave.Name = "pgbSave";
            this.pgbSave.Size = new System.Drawing.Size(340, 25);
            this.pgbSave.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pgbSave.TabIndex = 3;
            // 
            // btnCanel
            // 
            this.btnCanel.AutoEllipsis = true;
            this.btnCanel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCanel.Location = new System.Drawing.Point(269, 145);
            this.btnCanel.Name = "btnCanel";
            this.btnCanel.Size = new System.Drawing.Size(75, 25);
            this.btnCanel.TabIndex = 4;
            this.btnCanel.Text = "Cancel";
            this.btnCanel.UseVisualStyleBackColor = true;
            this.btnCanel.Click += new System.EventHandler(this.btnCanel_Click);
            // 
            // lblPencent
            // 
            this.lblPencent.AutoEllipsis = true;
            this.lblPencent.Location = new System.Drawing.Point(101, 63);
            this.lblPencent.Name = "lblPencent";
            this.lblPencent.Size = new System.Drawing.Size(198, 13);
            this.lblPencent.TabIndex = 2;
            this.lblPencent.Text = "0%";
            this.lblPencent.Visible = false;
            // 
            // lblSaveAviProgress
            // 
            this.lblSaveAviProgress.AutoEllipsis = true;
            this.lblSaveAviProgress.Location = new System.Drawing.Point(11, 52);
            this.lblSaveAviProgress.Name = "lblSaveAviProgress";
            this.lblSaveAviProgress.Size = new System.Drawing.Size(339, 35);
            this.lblSaveAviProgress.TabIndex = 5;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCanel;
            this.ClientSize = new System.Drawing.Size(360, 180);
            this.Controls.Add(this.lblSaveAviProgress);
            this.Controls.Add(this.lblPencent);
            this.Controls.Add(this.btnCanel);
            this.Controls.Add(this.pgbSave);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblInfor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(360, 180);
            this.MinimumSize = new System.Drawing.Size(360, 180);
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProgressForm";
            this.Load += new System.EventHandler(this.ProgressForm_Load);
            this.ResumeLayout(false);

        }

        public delegate void SAVE_CLIP_CALLBACK(int diskstatus, int downloadprogress);
    }
}
