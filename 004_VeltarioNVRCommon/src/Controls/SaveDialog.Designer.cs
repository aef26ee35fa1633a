namespace Veltario.NVR.Common.Controls
{
    partial class SaveDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.cbbPath = new Veltario.NVR.CommonLibrary.Controls.CustomComboBox();
            this.cmsView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmiSmall = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiList = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiTile = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.lblName = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblType = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.btnSave = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.txbName = new Veltario.NVR.CommonLibrary.Controls.CustomTextBox();
            this.cbbType = new Veltario.NVR.CommonLibrary.Controls.CustomComboBox();
            this.lblPartition = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.ltvFiles = new System.Windows.Forms.ListView();
            this.cohFileName = new System.Windows.Forms.ColumnHeader();
            this.cohFileSize = new System.Windows.Forms.ColumnHeader();
            this.cohFileType = new System.Windows.Forms.ColumnHeader();
            this.iltLarge = new System.Windows.Forms.ImageList(this.components);
            this.iltSmall = new System.Windows.Forms.ImageList(this.components);
            this.lblPath = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.lblPathLable = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.ptbView = new System.Windows.Forms.PictureBox();
            this.ptbUp = new System.Windows.Forms.PictureBox();
            this.ptbNew = new System.Windows.Forms.PictureBox();
            this.ptbBack = new System.Windows.Forms.PictureBox();
            this.cmsView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBack)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.Location = new System.Drawing.Point(367, 352);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(97, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // cbbPath
            // 
            this.cbbPath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbPath.FormattingEnabled = true;
            this.cbbPath.Location = new System.Drawing.Point(124, 11);
            this.cbbPath.Name = "cbbPath";
            this.cbbPath.Size = new System.Drawing.Size(155, 23);
            this.cbbPath.TabIndex = 2;
            this.cbbPath.SelectedIndexChanged += new System.EventHandler(this.CbbPath_SelectedIndexChanged);
            // 
            // cmsView
            // 
            this.cmsView.AllowMerge = false;
            this.cmsView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmiSmall,
            this.tmiLarge,
            this.tmiList,
            this.tmiTile,
            this.tmiDetails});
            this.cmsView.Name = "contextMenuStrip1";
            this.cmsView.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmsView.Size = new System.Drawing.Size(139, 114);
            // 
            // tmiSmall
            // 
            this.tmiSmall.Name = "tmiSmall";
            this.tmiSmall.Size = new System.Drawing.Size(138, 22);
            this.tmiSmall.Text = "Small Icon";
            this.tmiSmall.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // tmiLarge
            // 
            this.tmiLarge.Checked = true;
            this.tmiLarge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tmiLarge.Name = "tmiLarge";
            this.tmiLarge.Size = new System.Drawing.Size(138, 22);
            this.tmiLarge.Text = "Large Icon";
            this.tmiLarge.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // tmiList
            // 
            this.tmiList.Name = "tmiList";
            this.tmiList.Size = new System.Drawing.Size(138, 22);
            this.tmiList.Text = "List";
            this.tmiList.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // tmiTile
            // 
            this.tmiTile.Name = "tmiTile";
            this.tmiTile.Size = new System.Drawing.Size(138, 22);
            this.tmiTile.Text = "Tile";
            this.tmiTile.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // tmiDetails
            // 
            this.tmiDetails.Name = "tmiDetails";
            this.tmiDetails.Size = new System.Drawing.Size(138, 22);
            this.tmiDetails.Text = "Details";
            this.tmiDetails.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblName.AutoEllipsis = true;
            this.lblName.Location = new System.Drawing.Point(10, 331);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(93, 15);
            this.lblName.TabIndex = 8;
            this.lblName.Text = "File Name:";
            // 
            // lblType
            // 
            this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblType.AutoEllipsis = true;
            this.lblType.Location = new System.Drawing.Point(12, 357);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(91, 15);
            this.lblType.TabIndex = 9;
            this.lblType.Text = "File Type:";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.AutoEllipsis = true;
            this.btnSave.Location = new System.Drawing.Point(367, 326);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(97, 23);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // txbName
            // 
            this.txbName.FocusControl = null;
            this.txbName.Location = new System.Drawing.Point(109, 327);
            this.txbName.Name = "txbName";
            this.txbName.OpenKeyboardReadOnly = false;
            this.txbName.ShowKeyPic = true;
            this.txbName.Size = new System.Drawing.Size(231, 21);
            this.txbName.TabIndex = 11;
            // 
            // cbbType
            // 
            this.cbbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbType.FormattingEnabled = true;
            this.cbbType.Location = new System.Drawing.Point(109, 354);
            this.cbbType.Name = "cbbType";
            this.cbbType.Size = new System.Drawing.Size(231, 23);
            this.cbbType.TabIndex = 12;
            // 
            // lblPartition
            // 
            this.lblPartition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPartition.AutoEllipsis = true;
            this.lblPartition.Location = new System.Drawing.Point(10, 15);
            this.lblPartition.Name = "lblPartition";
            this.lblPartition.Size = new System.Drawing.Size(108, 15);
            this.lblPartition.TabIndex = 13;
            this.lblPartition.Text = "Partition:";
            // 
            // ltvFiles
            // 
            this.ltvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cohFileName,
            this.cohFileSize,
            this.cohFileType});
            this.ltvFiles.LargeImageList = this.iltLarge;
            this.ltvFiles.Location = new System.Drawing.Point(12, 62);
            this.ltvFiles.MultiSelect = false;
            this.ltvFiles.Name = "ltvFiles";
            this.ltvFiles.Size = new System.Drawing.Size(452, 254);
            this.ltvFiles.SmallImageList = this.iltSmall;
            this.ltvFiles.TabIndex = 7;
            this.ltvFiles.UseCompatibleStateImageBehavior = false;
            this.ltvFiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LtvFiles_MouseDoubleClick);
            this.ltvFiles.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LtvFiles_MouseClick);
            // 
            // cohFileName
            // 
            this.cohFileName.Text = "File Name";
            this.cohFileName.Width = 180;
            // 
            // cohFileSize
            // 
            this.cohFileSize.Text = "Size";
            // 
            // cohFileType
            // 
            this.cohFileType.Text = "Type";
            // 
            // iltLarge
            // 
            this.iltLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.iltLarge.ImageSize = new System.Drawing.Size(32, 32);
            this.iltLarge.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // iltSmall
            // 
            this.iltSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.iltSmall.ImageSize = new System.Drawing.Size(16, 16);
            this.iltSmall.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblPath
            // 
            this.lblPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Location = new System.Drawing.Point(70, 41);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(373, 15);
            this.lblPath.TabIndex = 18;
            this.lblPath.Text = "C:\\";
            this.lblPath.TextChanged += new System.EventHandler(this.LblPath_TextChanged);
            // 
            // lblPathLable
            // 
            this.lblPathLable.AutoEllipsis = true;
            this.lblPathLable.Location = new System.Drawing.Point(10, 41);
            this.lblPathLable.Name = "lblPathLable";
            this.lblPathLable.Size = new System.Drawing.Size(54, 15);
            this.lblPathLable.TabIndex = 19;
            this.lblPathLable.Text = "Path:";
            // 
            // ptbView
            // 
            this.ptbView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ptbView.Image = global::Veltario.NVR.Common.Properties.Resources.view;
            this.ptbView.Location = new System.Drawing.Point(352, 12);
            this.ptbView.Margin = new System.Windows.Forms.Padding(0);
            this.ptbView.Name = "ptbView";
            this.ptbView.Size = new System.Drawing.Size(23, 22);
            this.ptbView.TabIndex = 23;
            this.ptbView.TabStop = false;
            this.ptbView.Tag = "2";
            this.ptbView.MouseLeave += new System.EventHandler(this.ptbBack_MouseLeave);
            this.ptbView.Click += new System.EventHandler(this.ptbView_Click);
            this.ptbView.MouseEnter += new System.EventHandler(this.ptbBack_MouseEnter);
            // 
            // ptbUp
            // 
            this.ptbUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ptbUp.Enabled = false;
            this.ptbUp.Image = global::Veltario.NVR.Common.Properties.Resources.up_dis;
            this.ptbUp.Location = new System.Drawing.Point(323, 12);
            this.ptbUp.Margin = new System.Windows.Forms.Padding(0);
            this.ptbUp.Name = "ptbUp";
            this.ptbUp.Size = new System.Drawing.Size(23, 22);
            this.ptbUp.TabIndex = 22;
            this.ptbUp.TabStop = false;
            this.ptbUp.Tag = "1";
            this.ptbUp.MouseLeave += new System.EventHandler(this.ptbBack_MouseLeave);
            this.ptbUp.Click += new System.EventHandler(this.PtbUp_Click);
            this.ptbUp.MouseEnter += new System.EventHandler(this.ptbBack_MouseEnter);
            // 
            // ptbNew
            // 
            this.ptbNew.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ptbNew.Image = global::Veltario.NVR.Common.Properties.Resources.new1;
            this.ptbNew.Location = new System.Drawing.Point(381, 12);
            this.ptbNew.Margin = new System.Windows.Forms.Padding(0);
            this.ptbNew.Name = "ptbNew";
            this.ptbNew.Size = new System.Drawing.Size(23, 22);
            this.ptbNew.TabIndex = 21;
            this.ptbNew.TabStop = false;
            this.ptbNew.Tag = "3";
            this.ptbNew.MouseLeave += new System.EventHandler(this.ptbBack_MouseLeave);
            this.ptbNew.Click += new System.EventHandler(this.ptbNew_Click);
            this.ptbNew.MouseEnter += new System.EventHandler(this.ptbBack_MouseEnter);
            // 
            // ptbBack
            // 
            this.ptbBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ptbBack.Enabled = false;
            this.ptbBack.Image = global::Veltario.NVR.Common.Properties.Resources.back_dis;
            this.ptbBack.Location = new System.Drawing.Point(295, 12);
            this.ptbBack.Margin = new System.Windows.Forms.Padding(0);
            this.ptbBack.Name = "ptbBack";
            this.ptbBack.Size = new System.Drawing.Size(23, 22);
            this.ptbBack.TabIndex = 20;
            this.ptbBack.TabStop = false;
            this.ptbBack.Tag = "0";
            this.ptbBack.MouseLeave += new System.EventHandler(this.ptbBack_MouseLeave);
            this.ptbBack.Click += new System.EventHandler(this.PtbBack_Click);
            this.ptbBack.MouseEnter += new System.EventHandler(this.ptbBack_MouseEnter);
            // 
            // SaveDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(468, 382);
            this.Controls.Add(this.ptbView);
            this.Controls.Add(this.ptbUp);
            this.Controls.Add(this.ptbNew);
            this.Controls.Add(this.ptbBack);
            this.Controls.Add(this.lblPathLable);
            this.Controls.Add(this.lblPartition);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.cbbType);
            this.Controls.Add(this.txbName);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.ltvFiles);
            this.Controls.Add(this.cbbPath);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(484, 420);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(484, 420);
            this.Name = "SaveDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SaveDialog";
            this.Load += new System.EventHandler(this.SaveDialog_Load);
            this.cmsView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptbView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBack)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnCancel;
        private Veltario.NVR.CommonLibrary.Controls.CustomComboBox cbbPath;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblName;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblType;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnSave;
        private Veltario.NVR.CommonLibrary.Controls.CustomTextBox txbName;
        private Veltario.NVR.CommonLibrary.Controls.CustomComboBox cbbType;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblPartition;
        private System.Windows.Forms.ContextMenuStrip cmsView;
        private System.Windows.Forms.ToolStripMenuItem tmiSmall;
        private System.Windows.Forms.ToolStripMenuItem tmiLarge;
        private System.Windows.Forms.ToolStripMenuItem tmiList;
        private System.Windows.Forms.ToolStripMenuItem tmiTile;
        private System.Windows.Forms.ToolStripMenuItem tmiDetails;
        private System.Windows.Forms.ListView ltvFiles;
        private System.Windows.Forms.ColumnHeader cohFileName;
        private System.Windows.Forms.ColumnHeader cohFileSize;
        private System.Windows.Forms.ColumnHeader cohFileType;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblPath;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblPathLable;
        private System.Windows.Forms.ImageList iltLarge;
        private System.Windows.Forms.ImageList iltSmall;
        private System.Windows.Forms.PictureBox ptbView;
        private System.Windows.Forms.PictureBox ptbUp;
        private System.Windows.Forms.PictureBox ptbNew;
        private System.Windows.Forms.PictureBox ptbBack;
    }
}
