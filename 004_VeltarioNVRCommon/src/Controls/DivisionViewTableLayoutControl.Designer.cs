using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Controls
{
    partial class DivisionViewTableLayoutControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Environments.TimeSearchCameraClick -= Environments_TimeSearchCameraClick;
                Environments.DomainUpdated -= Environments_DomainUpdated;
                Environments.LogoutNVRServer -= Environments_LogoutNVRServer;
                Environments.LogoutDomainServer -= Environments_LogoutDomainServer;
                Environments.ServerOfCameraLoaded -= Environments_LoginServerAdded;
                Environments.stopDeleteCamera -= Environments_stopDeleteCamera;
                Environments.ViewUpdatedFail -= Environments_ViewUpdatedFail;
                Environments.isLiveView -= Environments_isLiveView;
                Environments.SMRButtonPlayView -= Environments_SMRButtonPlayView;
                Environments.SMRButtonNextControl -= Environments_SMRButtonNextControl;
                Environments.ChangeVideoStatus -= Environments_ChangeVideoStatus;
                Environments.JoyStickButtonEvent -= Environments_JoyStickButtonEvent;
                Environments.DownloadDomainFileComplete -= Environments_DownloadDomainFileComplete;
                Environments.LoginSystemComplete -= Environments_LoginSystemComplete;
                Environments.UpdateDIOArea -= Environments_UpdateDIOArea;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlVeil = new System.Windows.Forms.Panel();
            this.lblInfor = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.pnlFull = new System.Windows.Forms.Panel();
            this.pnlVeil.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AllowDrop = true;
            this.tlpMain.BackColor = System.Drawing.Color.Black;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 2;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Size = new System.Drawing.Size(184, 162);
            this.tlpMain.TabIndex = 0;
            this.tlpMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.tlpMain_DragDrop);
            this.tlpMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.tlpMain_DragEnter);
            this.tlpMain.SizeChanged += new System.EventHandler(this.tlpMain_SizeChanged);
            // 
            // pnlVeil
            // 
            this.pnlVeil.BackColor = System.Drawing.Color.Black;
            this.pnlVeil.Controls.Add(this.lblInfor);
            this.pnlVeil.Location = new System.Drawing.Point(0, 0);
            this.pnlVeil.Margin = new System.Windows.Forms.Padding(0);
            this.pnlVeil.Name = "pnlVeil";
            this.pnlVeil.Size = new System.Drawing.Size(0, 0);
            this.pnlVeil.TabIndex = 1;
            // 
            // lblInfor
            // 
            this.lblInfor.AutoEllipsis = true;
            this.lblInfor.BackColor = System.Drawing.Color.Transparent;
            this.lblInfor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfor.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfor.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblInfor.Location = new System.Drawing.Point(0, 0);
            this.lblInfor.Name = "lblInfor";
            this.lblInfor.Size = new System.Drawing.Size(0, 0);
            this.lblInfor.TabIndex = 0;
            this.lblInfor.Text = "Booted From DOM";
            this.lblInfor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblInfor.Visible = false;
            // 
            // pnlFull
            // 
            this.pnlFull.AllowDrop = true;
            this.pnlFull.BackColor = System.Drawing.Color.Black;
            this.pnlFull.Location = new System.Drawing.Point(0, 0);
            this.pnlFull.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFull.Name = "pnlFull";
            this.pnlFull.Size = new System.Drawing.Size(0, 0);
            this.pnlFull.TabIndex = 2;
            this.pnlFull.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlFull_DragDrop);
            this.pnlFull.DragEnter += new System.Windows.Forms.DragEventHandler(this.tlpMain_DragEnter);
            // 
            // DivisionViewTableLayoutControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(184, 162);
            this.Controls.Add(this.pnlVeil);
            this.Controls.Add(this.pnlFull);
            this.Controls.Add(this.tlpMain);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DivisionViewTableLayoutControl";
            this.pnlVeil.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel pnlVeil;
        private System.Windows.Forms.Panel pnlFull;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblInfor;
    }
}
