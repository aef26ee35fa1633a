/*
 * Runs a dialog that searches for domain servers on a background thread and lets the user tick the
 * ones to keep. On load, and on each rescan, EnableScan clears the lists and locks the controls. A
 * worker thread then calls SearchDomains by reflection and passes its results to the UI thread one
 * per 200 ms tick, moving each into the grid-bound list. When none remain, DisableScan unlocks the
 * controls, and OK copies the ticked rows into SelectedServers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.I18N;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Utility;

namespace Veltario.NVR.Common.Forms
{
    public class ScanWindow : ModuleBase, ILoadLanguage
    {
        private IContainer components = null;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnCancel;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnOk;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnAll;
        private DataGridView dgvDetail;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel capStatus;
        private ProgressBar pgbSearch;
        private Veltario.NVR.CommonLibrary.Controls.CustomLabel lblStatus;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnTrigger;
        private DataGridViewCheckBoxColumn dgcChecked;
        private Veltario.NVR.CommonLibrary.Controls.CustomButton btnNone;
        private Veltario.NVR.CommonLibrary.Controls.CustomCheckbox ckbSearchAll;
        /// <summary>
        /// Has two roles: while scanning it holds results not yet shown in the grid, and after OK
        /// it holds the ticked servers returned by SelectedServers.
        /// </summary>
        private List<DomainInfor> _tempList = new List<DomainInfor>();
        /// <summary>
        /// Bound to dgvDetail in InitializeForm, so adding or clearing items here adds or removes
        /// grid rows.
        /// </summary>
        private SortableBindingList<DomainInfor> _dataSource = new SortableBindingList<DomainInfor>();
        /// <summary>
        /// Set when the user stops a running scan, so DisableScan only greys out the trigger
        /// instead of marking the scan complete.
        /// </summary>
        private bool isStop = false;
        private Thread _scanThread;
        /// <summary>
        /// Becomes true once every scan result has been moved into the grid; this ends the worker
        /// loop in ScanDevices.
        /// </summary>
        private bool isGetList = false;
        /// <summary>
        /// Stays false until SearchDomains returns, and FormClosing refuses to close the dialog
        /// while it is false.
        /// </summary>
        private bool _isCompleteUpdateForm = false;
        private delegate void UpdateUIDelegate();

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component
        private void InitializeComponent()
        {
            this.btnCancel = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.btnOk = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.btnAll = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.dgvDetail = new System.Windows.Forms.DataGridView();
            this.dgcChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.capStatus = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.pgbSearch = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new Veltario.NVR.CommonLibrary.Controls.CustomLabel();
            this.btnTrigger = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.btnNone = new Veltario.NVR.CommonLibrary.Controls.CustomButton();
            this.ckbSearchAll = new Veltario.NVR.CommonLibrary.Controls.CustomCheckbox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(426, 267);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.AutoEllipsis = true;
            this.btnOk.Location = new System.Drawing.Point(345, 267);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnAll
            // 
            this.btnAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAll.AutoEllipsis = true;
            this.btnAll.Location = new System.Drawing.Point(171, 267);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(75, 23);
            this.btnAll.TabIndex = 5;
            this.btnAll.Text = "Select All";
            this.btnAll.UseVisualStyleBackColor = false;
            this.btnAll.Visible = false;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // dgvDetail
            // 
            this.dgvDetail.AllowUserToAddRows = false;
            this.dgvDetail.AllowUserToDeleteRows = false;
            this.dgvDetail.AllowUserToResizeColumns = false;
            this.dgvDetail.AllowUserToResizeRows = false;
            this.dgvDetail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvDetail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDetail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgcChecked});
            this.dgvDetail.EnableHeadersVisualStyles = false;
            this.dgvDetail.Location = new System.Drawing.Point(12, 56);
            this.dgvDetail.Name = "dgvDetail";
            this.dgvDetail.ReadOnly = true;
            this.dgvDetail.RowHeadersVisible = false;
            this.dgvDetail.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvDetail.RowTemplate.Height = 23;
            this.dgvDetail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDetail.Size = new System.Drawing.Size(489, 205);
            this.dgvDetail.TabIndex = 4;
            this.dgvDetail.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvDetail_CellMouseClick);
            // 
            // dgcChecked
            // 
            this.dgcChecked.HeaderText = "";
            this.dgcChecked.Name = "dgcChecked";
            this.dgcChecked.ReadOnly = true;
            this.dgcChecked.Width = 30;
            // 
            // capStatus
            // 
            this.capStatus.AutoEllipsis = true;
            this.capStatus.Location = new System.Drawing.Point(12, 9);
            this.capStatus.Name = "capStatus";
            this.capStatus.Size = new System.Drawing.Size(45, 15);
            this.capStatus.TabIndex = 0;
            this.capStatus.Text = "Status:";
            // 
            // pgbSearch
            // 
            this.pgbSearch.Location = new System.Drawing.Point(12, 33);
            this.pgbSearch.MarqueeAnimationSpeed = 20;
            this.pgbSearch.Name = "pgbSearch";
            this.pgbSearch.Size = new System.Drawing.Size(397, 11);
            this.pgbSearch.TabIndex = 2;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.Location = new System.Drawing.Point(63, 9);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(346, 15);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Detection complete";
            // 
            // btnTrigger
            // 
            this.btnTrigger.AutoEllipsis = true;
            this.btnTrigger.Location = new System.Drawing.Point(426, 27);
            this.btnTrigger.Name = "btnTrigger";
            this.btnTrigger.Size = new System.Drawing.Size(75, 23);
            this.btnTrigger.TabIndex = 3;
            this.btnTrigger.Text = "Scan";
            this.btnTrigger.UseVisualStyleBackColor = true;
            this.btnTrigger.Click += new System.EventHandler(this.btnTrigger_Click);
            // 
            // btnNone
            // 
            this.btnNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNone.AutoEllipsis = true;
            this.btnNone.Location = new System.Drawing.Point(252, 267);
            this.btnNone.Name = "btnNone";
            this.btnNone.Size = new System.Drawing.Size(75, 23);
            this.btnNone.TabIndex = 6;
            this.btnNone.Text = "Clear All";
            this.btnNone.UseVisualStyleBackColor = false;
            this.btnNone.Visible = false;
            this.btnNone.Click += new System.EventHandler(this.btnNone_Click);
            // 
            // ckbSearchAll
            // 
            this.ckbSearchAll.AutoEllipsis = true;
            this.ckbSearchAll.Location = new System.Drawing.Point(15, 270);
            this.ckbSearchAll.Name = "ckbSearchAll";
            this.ckbSearchAll.Size = new System.Drawing.Size(324, 19);
            this.ckbSearchAll.TabIndex = 9;
            this.ckbSearchAll.Text = "Select/Deselect All";
            this.ckbSearchAll.UseVisualStyleBackColor = true;
            this.ckbSearchAll.Click += new System.EventHandler(this.ckbSearchAll_Click);
            // 
            // ScanWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(513, 298);
            this.Controls.Add(this.ckbSearchAll);
            this.Controls.Add(this.btnNone);
            this.Controls.Add(this.btnTrigger);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.pgbSearch);
            this.Controls.Add(this.capStatus);
            this.Controls.Add(this.dgvDetail);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScanWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SearchDomain";
            this.Load += new System.EventHandler(this.ScanWindow_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScanWindow_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetail)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #region ctor
        /// <summary>
        /// Constructor
        /// </summary>
        public ScanWindow()
        {
            // Controls must exist before fonts are applied and before InitializeForm binds the
            // grid and looks up its columns.
            InitializeComponent();
            FontUtil.InitFont(this);
            this.InitializeForm();
        }
        #endregion
        #region Property

        /// <summary>
        /// IPs that you have added and clicked OK button in dialog
        /// </summary>
        public List<DomainInfor> SelectedServers
        {
            // Holds the user's choice only after OK succeeds; during a scan it holds pending
            // results instead.
            get { return _tempList; }
        }
        #endregion

        #region Event
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Collects the ticked rows and relies on each row index matching the item's position in
        /// _dataSource. If nothing is ticked, it shows alarm 1095 and leaves the dialog open.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {

            int index;
            foreach (DataGridViewRow dgrv in dgvDetail.Rows)
            {
                index = dgrv.Index;
                if (Convert.ToBoolean(dgrv.Cells[0].Value))
                {
                    _tempList.Add(_dataSource[index]);
                }
            }
            if (_tempList.Count == 0)
            {
                AlarmBox.Show(1095);
                return;
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            SelectAllSwitch(true);
        }

        private void btnNone_Click(object sender, EventArgs e)
        {
            SelectAllSwitch(false);
        }

        private void btnTrigger_Click(object sender, EventArgs e)
        {
            Button btn = (sender as Button);
            // The Tag holds the scan state. STOP, COMPLETE or ERROR starts a fresh scan, while
            // SCANNING or RESCANNING requests a stop.
            switch ((ScanStateType)btn.Tag)
            {
                case ScanStateType.STOP:
                case ScanStateType.COMPLETE:
                case ScanStateType.ERROR:
                    isStop = false;
                    // Closing is blocked again until the new search returns.
                    _isCompleteUpdateForm = false;
                    EnableScan();
                    StartScanDevices();
                    break;
                case ScanStateType.SCANNING:
                case ScanStateType.RESCANNING:
                    isStop = true;
                    // isGetList is false mid-scan, so this call only disables the trigger button.
                    DisableScan();
                    break;
            }
        }

        private void ScanWindow_Load(object sender, EventArgs e)
        {
            // LoadLanguage sets the trigger text to SCAN, but EnableScan then replaces it with
            // RESCAN.
            LoadLanguage();
            EnableScan();
            StartScanDevices();
        }

        private void dgvDetail_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The grid is read-only, so the check box in column 0 is toggled by hand. A RowIndex
            // of -1 is the header row and is ignored.
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                DataGridViewCheckBoxCell cell = dgvDetail[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
                cell.Value = !Convert.ToBoolean(cell.Value);
            }
        }

        private void ScanWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the search has not returned, closing is cancelled. This also applies to Cancel
            // and the window's close box.
            if (!this._isCompleteUpdateForm)
            {
                e.Cancel = true;
                return;
            }

            _dataSource.Clear();
            try
            {
                // Any exception from stopping the worker is swallowed, and the field is always
                // cleared.
                if (_scanThread != null) _scanThread.Abort();
            }
            catch { }
            finally
            {
                _scanThread = null;
            }

        }

        private void ckbSearchAll_Click(object sender, EventArgs e)
        {
            // Applies the box's new state to every row, so one control both ticks and unticks all
            // rows.
            if (ckbSearchAll.Checked)
            {
                SelectAllSwitch(true);
            }
            else
            {
                SelectAllSwitch(false);
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Inital form
        /// </summary>
        private void InitializeForm()
        {
            // Set default properties
            btnTrigger.Tag = ScanStateType.STOP;
            // Set default source for datagridview
            dgvDetail.DataSource = _dataSource;

            // Set header and display in datagridview
            Type type = typeof(DomainInfor);
            // The grid generates one column per DomainInfor property once DataSource is set. Only
            // the name and IP columns are shown, at display positions 1 and 2 after the check-box
            // column, and every other generated column is hidden.
            PropertyInfo[] props = type.GetProperties();
            foreach (PropertyInfo prop in props)
            {
                DataGridViewColumn col = dgvDetail.Columns[prop.Name];
                switch (prop.Name)
                {
                    case "DomainName":
                        col.Visible = true;
                        col.Width = 200;
                        // The header text is formatted with "VMS" or "SCC" depending on
                        // Environments.IsVMS.
                        col.HeaderText = I18N.Adapter.GetFormatValue("GF_CONTROL_X_SERVER_NAME",
                                                    Environments.IsVMS ? "VMS" : "SCC");
                        col.DisplayIndex = 1;
                        col.SortMode = DataGridViewColumnSortMode.Automatic;
                        break;
                    case "DomainIp":
                        col.Visible = true;
                        col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        col.HeaderText = I18N.Adapter.GetValue("GF_CONTROL_IP_ADDRESS");
                        col.DisplayIndex = 2;
                        col.SortMode = DataGridViewColumnSortMode.Automatic;
                        break;
                    default:
                        if (col != null) col.Visible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Enbale scan led
        /// </summary>
        private void EnableScan()
        {
            btnTrigger.Text = I18N.Adapter.GetValue("GF_CONTROL_RESCAN");
            btnTrigger.Tag = ScanStateType.SCANNING;
            pgbSearch.Style = ProgressBarStyle.Marquee;
            lblStatus.Text = I18N.Adapter.GetValue("GF_CONTROL_DETECTING");
            // Reset so the new worker's loop runs until this scan's results are all shown.
            isGetList = false;
            btnAll.Enabled = false;
            btnNone.Enabled = false;
            btnOk.Enabled = false;
            btnCancel.Enabled = false;
            btnTrigger.Enabled = false;
            ckbSearchAll.Enabled = false;

            // Clearing both lists discards the previous scan's rows and any earlier selection.
            dgvDetail.Rows.Clear();
            _tempList.Clear();
            _dataSource.Clear();
        }

        /// <summary>
        /// Disable scan led
        /// </summary>
        private void DisableScan()
        {
            // A stop requested before all results are shown only disables the trigger. Otherwise
            // the scan is marked COMPLETE and the controls are unlocked.
            if (isStop && !isGetList)
            {
                this.btnTrigger.Enabled = false;
            }
            else
            {
                btnTrigger.Tag = ScanStateType.COMPLETE;
                btnTrigger.Text = I18N.Adapter.GetValue("GF_CONTROL_RESCAN");
                pgbSearch.Style = ProgressBarStyle.Blocks;
                lblStatus.Text = I18N.Adapter.GetValue("GF_CONTROL_DETECTED");
                btnTrigger.Enabled = true;
                btnAll.Enabled = true;
                btnNone.Enabled = true;
                btnOk.Enabled = true;
                btnCancel.Enabled = true;
                ckbSearchAll.Enabled = true;
            }
        }

        /// <summary>
        /// Start thread to scan and connect devices
        /// </summary>
        private void StartScanDevices()
        {
            // A new thread is started for each scan; _scanThread keeps only the latest one for
            // FormClosing.
            _scanThread = new Thread(new ThreadStart(ScanDevices));
            _scanThread.Start();
        }

        /// <summary>
        /// Background thread procedure
        /// Scan local area devices
        /// </summary>
        private void ScanDevices()
        {
            // Calls the static SearchDomains in the domain utility assembly by reflection, with no
            // arguments, and expects a List of DomainInfor back.
            object wizard = ReflectionUtil.InvokeStaticMethod(
                                                        Environments.DLL_DOMAIN_UTILITY,
                                                        "Veltario.NVR.DomainUtility.DomainUtil",
                                                        "SearchDomains",
                                                        new object[0]);

            _tempList = (List<DomainInfor>)wizard;

            // Allows the dialog to close from this point, before the results have been moved into
            // the grid.
            this._isCompleteUpdateForm = true;
            do
            {
                // Each pass shows one more result. For example, with 3 results the third call
                // empties _tempList, sets isGetList and calls DisableScan, and the loop then exits
                // after its sleep.
                this.UpdateUIFunction();
                Thread.Sleep(200);
            }
            while (!isGetList);
        }

        /// <summary>
        /// Deal with UI update, onec time, once obj
        /// </summary>
        private void UpdateUIFunction()
        {
            // Called from the worker thread, this re-enters itself on the UI thread through
            // Invoke, which blocks until the UI work finishes.
            if (InvokeRequired)
            {
                UpdateUIDelegate ud = new UpdateUIDelegate(UpdateUIFunction);
                Invoke(ud);
            }
            else
            {
                if (_tempList.Count > 0)
                {
                    _dataSource.Add(_tempList[0]);
                    _tempList.RemoveAt(0);
                }

                // Checked after the move, so an empty result list finishes the scan on the first
                // call.
                if (_tempList.Count == 0)
                {
                    isGetList = true;
                    DisableScan();
                }
            }
        }

        // Sets users selection
        private void SelectAllSwitch(bool isSelect)
        {
            // Sets the cell in column 0, the check-box column, of every row to the same value.
            if (dgvDetail.Rows.Count > 0)
            {
                foreach (DataGridViewRow row in dgvDetail.Rows)
                {
                    row.Cells[0].Value = isSelect;
                }
            }
        }
        #endregion

        #region Language
        public void LoadLanguage()
        {
            this.Text = I18N.Adapter.GetValue("SY_CAP_SCAN_WINDOW");
            capStatus.Text = I18N.Adapter.GetValue("GF_CONTROL_STATUS", InterpunctionType.Colon);
            btnAll.Text = I18N.Adapter.GetValue("GF_CONTROL_SELECT_ALL");
            btnNone.Text = I18N.Adapter.GetValue("GF_CONTROL_UNSELECT_ALL");
            btnOk.Text = I18N.Adapter.GetValue("GF_CONTROL_OK");
            btnCancel.Text = I18N.Adapter.GetValue("GF_CONTROL_CANCEL");
            btnTrigger.Text = I18N.Adapter.GetValue("GF_CONTROL_SCAN");
            ckbSearchAll.Text = I18N.Adapter.GetValue("GF_CONTROL_SELECT_UNSELECT");
        }
        #endregion
    }
}
