/*
 * Shows the presets of a PresetListInfor in a drop-down list and returns the chosen one through
 * DeletePreset. The constructor builds the controls, applies fonts and localized texts, then fills
 * the list. OK closes the dialog only when the selected text passes the name checks, and the
 * caller reads DeletePreset afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.I18N;
using Veltario.NVR.Common.Utility;

namespace Veltario.NVR.Common.Forms
{
    public class DeletePresetWindow : ModuleBase, ILoadLanguage
    {
        private CustomButton btnCancel;
        private CustomButton btnOk;
        private CustomLabel label1;
        private CustomComboBox cbbPresets;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DeletePresetWindow(PresetListInfor presetList)
        {
            // Must run first, because the lines after it use controls created here.
            InitializeComponent();
            FontUtil.InitFont(this);
            this.LoadLanguage();

            this.cbbPresets.Items.AddRange(presetList.PresetList.ToArray());
            // An empty list leaves nothing selected, so DeletePreset is then null.
            if (this.cbbPresets.Items.Count > 0)
                this.cbbPresets.SelectedIndex = 0;
        }

        /// <summary>
        /// The as cast gives null when no item is selected.
        /// </summary>
        public PresetInfor DeletePreset { get { return this.cbbPresets.SelectedItem as PresetInfor; } }

        #region ILoadLanguage Members

        public void LoadLanguage()
        {
            // Replaces the designer's fixed English texts.
            this.Text = Adapter.GetValue("PT_CAP_DEL_PTZ");
            this.label1.Text = Adapter.GetValue("PT_LBL_PRESET_NAME");
            this.btnOk.Text = Adapter.GetValue("GF_CONTROL_OK");
            this.btnCancel.Text = Adapter.GetValue("GF_CONTROL_CANCEL");
        }

        #endregion

        private void btnOk_Click(object sender, EventArgs e)
        {
            string cameraName = this.cbbPresets.Text; ;
            //若名称为空，提示“名称不能为空”。
            if (cameraName.JudgeNull())
            {
                // Returning without setting DialogResult keeps the dialog open, since btnOk has no
                // DialogResult of its own.
                AlarmBox.Show(7009);
                return;
            }
            else if (!cameraName.JudgeNameValidate())
            {
                AlarmBox.Show(1086);
                return;
            }
            // On a dialog shown with ShowDialog, this closes it and returns OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Esc also reaches this handler, because the form's CancelButton is btnCancel.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.btnOk = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.label1 = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.cbbPresets = new Veltario.NVR.CommonLibrary.Controls.CustomComboBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(224, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.AutoEllipsis = true;
            this.btnOk.Location = new System.Drawing.Point(143, 44);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Location = new System.Drawing.Point(3, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Preset Name:";
            // 
            // cbbPresets
            // 
            this.cbbPresets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbPresets.FormattingEnabled = true;
            this.cbbPresets.Location = new System.Drawing.Point(131, 16);
            this.cbbPresets.Name = "cbbPresets";
            this.cbbPresets.Size = new System.Drawing.Size(286, 23);
            this.cbbPresets.TabIndex = 1;
            // 
            // DeletePresetWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(443, 85);
            this.Controls.Add(this.cbbPresets);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DeletePresetWindow";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DeletePresetForm";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
