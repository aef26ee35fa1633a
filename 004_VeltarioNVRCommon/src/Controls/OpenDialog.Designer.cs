using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.CommonLibrary.Controls;

namespace Veltario.NVR.Common.Controls
{
    partial class OpenDialog
    {
        private IContainer components = null;

        private CustomButton btnCancel;
        private CustomComboBox cbbPath;
        private CustomButton btnOpen;
        private CustomTextBox txbName;
        private CustomComboBox cbbType;
        private ContextMenuStrip cmsView;
        private ToolStripMenuItem tmiSmall;
        private ToolStripMenuItem tmiLarge;
        private ToolStripMenuItem tmiList;
        private ToolStripMenuItem tmiTile;
        private ToolStripMenuItem tmiDetails;
        private PictureBox ptbBack;
        private PictureBox ptbNew;
        private PictureBox ptbUp;
        private PictureBox ptbView;
        private ListView ltvFiles;
        private ColumnHeader cohFileName;
        private ColumnHeader cohFileSize;
        private ColumnHeader cohFileType;
        private ImageList iltLarge;
        private ImageList iltSmall;
        private CustomLabel lblName;
        private CustomLabel lblType;
        private CustomLabel lblPartition;
        private CustomLabel lblPathLable;
        private CustomLabel lblPath;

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
            this.components = new Container();
            this.btnCancel = new CustomButton();
            this.cbbPath = new CustomComboBox();
            this.cmsView = new ContextMenuStrip(this.components);
            this.tmiSmall = new ToolStripMenuItem();
            this.tmiLarge = new ToolStripMenuItem();
            this.tmiList = new ToolStripMenuItem();
            this.tmiTile = new ToolStripMenuItem();
            this.tmiDetails = new ToolStripMenuItem();
            this.lblName = new CustomLabel();
            this.lblType = new CustomLabel();
            this.btnOpen = new CustomButton();
            this.txbName = new CustomTextBox();
            this.cbbType = new CustomComboBox();
            this.lblPartition = new CustomLabel();
            this.ltvFiles = new ListView();
            this.cohFileName = new ColumnHeader();
            this.cohFileSize = new ColumnHeader();
            this.cohFileType = new ColumnHeader();
            this.iltLarge = new ImageList(this.components);
            this.iltSmall = new ImageList(this.components);
            this.lblPathLable = new CustomLabel();
            this.lblPath = new CustomLabel();
            this.ptbView = new PictureBox();
            this.ptbUp = new PictureBox();
            this.ptbNew = new PictureBox();
            this.ptbBack = new PictureBox();
            this.cmsView.SuspendLayout();
            ((ISupportInitialize)(this.ptbView)).BeginInit();
            ((ISupportInitialize)(this.ptbUp)).BeginInit();
            ((ISupportInitialize)(this.ptbNew)).BeginInit();
            ((ISupportInitialize)(this.ptbBack)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.Location = new Point(368, 352);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // cbbPath
            // 
            this.cbbPath.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbPath.FormattingEnabled = true;
            this.cbbPath.Location = new Point(135, 11);
            this.cbbPath.Name = "cbbPath";
            this.cbbPath.Size = new Size(155, 23);
            this.cbbPath.TabIndex = 2;
            this.cbbPath.SelectedIndexChanged += new System.EventHandler(this.CbbPath_SelectedIndexChanged);
            // 
            // cmsView
            // 
            this.cmsView.AllowMerge = false;
            this.cmsView.Items.AddRange(new ToolStripItem[] {
            this.tmiSmall,
            this.tmiLarge,
            this.tmiList,
            this.tmiTile,
            this.tmiDetails});
            this.cmsView.Name = "contextMenuStrip1";
            this.cmsView.RenderMode = ToolStripRenderMode.System;
            this.cmsView.Size = new Size(139, 114);
            // 
            // tmiSmall
            // 
            this.tmiSmall.Name = "tmiSmall";
            this.tmiSmall.Size = new Size(138, 22);
            this.tmiSmall.Text = "Small Icon";
            this.tmiSmall.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // tmiLarge
            // 
            this.tmiLarge.Checked = true;
            this.tmiLarge.CheckState = CheckState.Checked;
            this.tmiLarge.Name = "tmiLarge";
            this.tmiLarge.Size = new Size(138, 22);
            this.tmiLarge.Text = "Large Icon";
            this.tmiLarge.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // tmiList
            // 
            this.tmiList.Name = "tmiList";
            this.tmiList.Size = new Size(138, 22);
            this.tmiList.Text = "List";
            this.tmiList.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // tmiTile
            // 
            this.tmiTile.Name = "tmiTile";
            this.tmiTile.Size = new Size(138, 22);
            this.tmiTile.Text = "Tile";
            this.tmiTile.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // tmiDetails
            // 
            this.tmiDetails.Name = "tmiDetails";
            this.tmiDetails.Size = new Size(138, 22);
            this.tmiDetails.Text = "Details";
            this.tmiDetails.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // lblName
            // 
            this.lblName.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblName.AutoEllipsis = true;
            this.lblName.Location = new Point(10, 331);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(93, 15);
            this.lblName.TabIndex = 8;
            this.lblName.Text = "File Name:";
            // 
            // lblType
            // 
            this.lblType.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblType.AutoEllipsis = true;
            this.lblType.Location = new Point(12, 357);
            this.lblType.Name = "lblType";
            this.lblType.Size = new Size(91, 15);
            this.lblType.TabIndex = 9;
            this.lblType.Text = "File Type:";
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOpen.AutoEllipsis = true;
            this.btnOpen.Location = new Point(368, 326);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new Size(75, 23);
            this.btnOpen.TabIndex = 10;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // txbName
            // 
            this.txbName.FocusControl = null;
            this.txbName.Location = new Point(109, 327);
            this.txbName.Name = "txbName";
            this.txbName.OpenKeyboardReadOnly = false;
            this.txbName.ReadOnly = true;
            this.txbName.ShowKeyPic = true;
            this.txbName.Size = new Size(231, 21);
            this.txbName.TabIndex = 11;
            // 
            // cbbType
            // 
            this.cbbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbType.FormattingEnabled = true;
            this.cbbType.Location = new Point(109, 354);
            this.cbbType.Name = "cbbType";
            this.cbbType.Size = new Size(231, 23);
            this.cbbType.TabIndex = 12;
            // 
            // lblPartition
            // 
            this.lblPartition.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblPartition.AutoEllipsis = true;
            this.lblPartition.Location = new Point(10, 15);
            this.lblPartition.Name = "lblPartition";
            this.lblPartition.Size = new Size(119, 15);
            this.lblPartition.TabIndex = 13;
            this.lblPartition.Text = "Partition:";
            // 
            // ltvFiles
            // 
            this.ltvFiles.Columns.AddRange(new ColumnHeader[] {
            this.cohFileName,
            this.cohFileSize,
            this.cohFileType});
            this.ltvFiles.LargeImageList = this.iltLarge;
            this.ltvFiles.Location = new Point(12, 62);
            this.ltvFiles.MultiSelect = false;
            this.ltvFiles.Name = "ltvFiles";
            this.ltvFiles.Size = new Size(431, 254);
            this.ltvFiles.SmallImageList = this.iltSmall;
            this.ltvFiles.TabIndex = 7;
            this.ltvFiles.UseCompatibleStateImageBehavior = false;
            this.ltvFiles.MouseDoubleClick += new MouseEventHandler(this.LtvFiles_MouseDoubleClick);
            this.ltvFiles.MouseClick += new MouseEventHandler(this.LtvFiles_MouseClick);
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
            this.iltLarge.ColorDepth = ColorDepth.Depth32Bit;
            this.iltLarge.ImageSize = new Size(32, 32);
            this.iltLarge.TransparentColor = Color.Transparent;
            // 
            // iltSmall
            // 
            this.iltSmall.ColorDepth = ColorDepth.Depth32Bit;
            this.iltSmall.ImageSize = new Size(16, 16);
            this.iltSmall.TransparentColor = Color.Transparent;
            // 
            // lblPathLable
            // 
            this.lblPathLable.AutoEllipsis = true;
            this.lblPathLable.Location = new Point(10, 41);
            this.lblPathLable.Name = "lblPathLable";
            this.lblPathLable.Size = new Size(54, 15);
            this.lblPathLable.TabIndex = 19;
            this.lblPathLable.Text = "Path:";
            // 
            // lblPath
            // 
            this.lblPath.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Location = new Point(70, 41);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new Size(373, 15);
            this.lblPath.TabIndex = 18;
            this.lblPath.TextChanged += new System.EventHandler(this.LblPath_TextChanged);
            // 
            // ptbView
            // 
            this.ptbView.Cursor = Cursors.Hand;
            this.ptbView.Image = Resources.view;
            this.ptbView.Location = new Point(360, 12);
            this.ptbView.Margin = new Padding(0);
            this.ptbView.Name = "ptbView";
            this.ptbView.Size = new Size(23, 22);
            this.ptbView.TabIndex = 17;
            this.ptbView.TabStop = false;
            this.ptbView.Tag = "2";
            this.ptbView.MouseLeave += new System.EventHandler(this.ptbBack_MouseLeave);
            this.ptbView.Click += new System.EventHandler(this.ptbView_Click);
            this.ptbView.MouseEnter += new System.EventHandler(this.ptbBack_MouseEnter);
            // 
            // ptbUp
            // 
            this.ptbUp.Cursor = Cursors.Hand;
            this.ptbUp.Enabled = false;
            this.ptbUp.Image = Resources.up_dis;
            this.ptbUp.Location = new Point(331, 12);
            this.ptbUp.Margin = new Padding(0);
            this.ptbUp.Name = "ptbUp";
            this.ptbUp.Size = new Size(23, 22);
            this.ptbUp.TabIndex = 16;
            this.ptbUp.TabStop = false;
            this.ptbUp.Tag = "1";
            this.ptbUp.MouseLeave += new System.EventHandler(this.ptbBack_MouseLeave);
            this.ptbUp.Click += new System.EventHandler(this.PtbUp_Click);
            this.ptbUp.MouseEnter += new System.EventHandler(this.ptbBack_MouseEnter);
            // 
            // ptbNew
            // 
            this.ptbNew.Cursor = Cursors.Hand;
            this.ptbNew.Image = Resources.new1;
            this.ptbNew.Location = new Point(389, 12);
            this.ptbNew.Margin = new Padding(0);
            this.ptbNew.Name = "ptbNew";
            this.ptbNew.Size = new Size(23, 22);
            this.ptbNew.TabIndex = 15;
            this.ptbNew.TabStop = false;
            this.ptbNew.Tag = "3";
            this.ptbNew.MouseLeave += new System.EventHandler(this.ptbBack_MouseLeave);
            this.ptbNew.Click += new System.EventHandler(this.ptbNew_Click);
            this.ptbNew.MouseEnter += new System.EventHandler(this.ptbBack_MouseEnter);
            // 
            // ptbBack
            // 
            this.ptbBack.Cursor = Cursors.Hand;
            this.ptbBack.Enabled = false;
            this.ptbBack.Image = Resources.back_dis;
            this.ptbBack.Location = new Point(303, 12);
            this.ptbBack.Margin = new Padding(0);
            this.ptbBack.Name = "ptbBack";
            this.ptbBack.Size = new Size(23, 22);
            this.ptbBack.TabIndex = 14;
            this.ptbBack.TabStop = false;
            this.ptbBack.Tag = "0";
            this.ptbBack.MouseLeave += new System.EventHandler(this.ptbBack_MouseLeave);
            this.ptbBack.Click += new System.EventHandler(this.PtbBack_Click);
            this.ptbBack.MouseEnter += new System.EventHandler(this.ptbBack_MouseEnter);
            // 
            // OpenDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(447, 382);
            this.Controls.Add(this.lblPathLable);
            this.Controls.Add(this.ptbView);
            this.Controls.Add(this.ptbUp);
            this.Controls.Add(this.ptbNew);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.ptbBack);
            this.Controls.Add(this.lblPartition);
            this.Controls.Add(this.cbbType);
            this.Controls.Add(this.txbName);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.ltvFiles);
            this.Controls.Add(this.cbbPath);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MaximumSize = new Size(463, 420);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(463, 420);
            this.Name = "OpenDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "OpenDialog";
            this.Load += new System.EventHandler(this.OpenDialog_Load);
            this.cmsView.ResumeLayout(false);
            ((ISupportInitialize)(this.ptbView)).EndInit();
            ((ISupportInitialize)(this.ptbUp)).EndInit();
            ((ISupportInitialize)(this.ptbNew)).EndInit();
            ((ISupportInitialize)(this.ptbBack)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
