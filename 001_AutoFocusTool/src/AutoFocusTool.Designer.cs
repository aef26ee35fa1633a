namespace AutoFocusTool
{
    partial class AutoFocusTool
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
            this.gpbNetInfo = new System.Windows.Forms.GroupBox();
            this.btnShow = new System.Windows.Forms.Button();
            this.txbCameraIP = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbUserName = new System.Windows.Forms.TextBox();
            this.labPassword = new System.Windows.Forms.Label();
            this.labUserName = new System.Windows.Forms.Label();
            this.tbCameraPort = new System.Windows.Forms.TextBox();
            this.labPort = new System.Windows.Forms.Label();
            this.labIP = new System.Windows.Forms.Label();
            this.gpbView = new System.Windows.Forms.GroupBox();
            this.panView = new System.Windows.Forms.Panel();
            this.txbRange = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labManualStep = new System.Windows.Forms.Label();
            this.tbManualSteps = new System.Windows.Forms.TextBox();
            this.btnReduceStep = new System.Windows.Forms.Button();
            this.gpbAutoScan = new System.Windows.Forms.GroupBox();
            this.labZoom = new System.Windows.Forms.Label();
            this.btnAutoScan = new System.Windows.Forms.Button();
            this.cbZoom = new System.Windows.Forms.ComboBox();
            this.labFocusStrokeTo = new System.Windows.Forms.Label();
            this.tbFocusStrokeTo = new System.Windows.Forms.TextBox();
            this.tbFocusStrokeFrom = new System.Windows.Forms.TextBox();
            this.labFocusStrokeFrom = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labPercent3 = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.labMaxSharpnessValue3 = new System.Windows.Forms.Label();
            this.labPercentValue3 = new System.Windows.Forms.Label();
            this.labMaxSharpness3 = new System.Windows.Forms.Label();
            this.labCurSharpnessValue3 = new System.Windows.Forms.Label();
            this.labCurSharpness3 = new System.Windows.Forms.Label();
            this.ManueFouces = new System.Windows.Forms.TabControl();
            this.autoFouces = new System.Windows.Forms.TabPage();
            this.tbpManualFouces = new System.Windows.Forms.TabPage();
            this.pnlManual = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.labTrackBar = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.ptbCurrentPiont = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.ptbOldFocusPiont = new System.Windows.Forms.PictureBox();
            this.ptbPresetPiont = new System.Windows.Forms.PictureBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.cbzoom2 = new System.Windows.Forms.ComboBox();
            this.gpbNetInfo.SuspendLayout();
            this.gpbView.SuspendLayout();
            this.gpbAutoScan.SuspendLayout();
            this.ManueFouces.SuspendLayout();
            this.autoFouces.SuspendLayout();
            this.tbpManualFouces.SuspendLayout();
            this.pnlManual.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCurrentPiont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbOldFocusPiont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPresetPiont)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbNetInfo
            // 
            this.gpbNetInfo.Controls.Add(this.btnShow);
            this.gpbNetInfo.Controls.Add(this.txbCameraIP);
            this.gpbNetInfo.Controls.Add(this.tbPassword);
            this.gpbNetInfo.Controls.Add(this.tbUserName);
            this.gpbNetInfo.Controls.Add(this.labPassword);
            this.gpbNetInfo.Controls.Add(this.labUserName);
            this.gpbNetInfo.Controls.Add(this.tbCameraPort);
            this.gpbNetInfo.Controls.Add(this.labPort);
            this.gpbNetInfo.Controls.Add(this.labIP);
            this.gpbNetInfo.Location = new System.Drawing.Point(2, 528);
            this.gpbNetInfo.Name = "gpbNetInfo";
            this.gpbNetInfo.Size = new System.Drawing.Size(808, 40);
            this.gpbNetInfo.TabIndex = 8;
            this.gpbNetInfo.TabStop = false;
            this.gpbNetInfo.Visible = true;
            // 
            // btnShow
            // 
            this.btnShow.Location = new System.Drawing.Point(721, 11);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(71, 25);
            this.btnShow.TabIndex = 17;
            this.btnShow.Tag = "startShow";
            this.btnShow.Text = "Start Show";
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // txbCameraIP
            // 
            this.txbCameraIP.Location = new System.Drawing.Point(75, 12);
            this.txbCameraIP.MaxLength = 32;
            this.txbCameraIP.Name = "txbCameraIP";
            this.txbCameraIP.Size = new System.Drawing.Size(143, 21);
            this.txbCameraIP.TabIndex = 19;
            this.txbCameraIP.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.txbCameraIP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txbCameraIP_KeyPress);
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(597, 12);
            this.tbPassword.MaxLength = 32;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(96, 21);
            this.tbPassword.TabIndex = 13;
            this.tbPassword.Text = "admin";
            this.tbPassword.TextChanged += new System.EventHandler(this.tbPassword_TextChanged);
            this.tbPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPassword_KeyPress);
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(414, 12);
            this.tbUserName.MaxLength = 32;
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(96, 21);
            this.tbUserName.TabIndex = 12;
            this.tbUserName.Text = "admin";
            this.tbUserName.TextChanged += new System.EventHandler(this.tbUserName_TextChanged);
            this.tbUserName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbUserName_KeyPress);
            // 
            // labPassword
            // 
            this.labPassword.AutoSize = true;
            this.labPassword.Location = new System.Drawing.Point(534, 16);
            this.labPassword.Name = "labPassword";
            this.labPassword.Size = new System.Drawing.Size(53, 12);
            this.labPassword.TabIndex = 11;
            this.labPassword.Text = "Password";
            // 
            // labUserName
            // 
            this.labUserName.AutoSize = true;
            this.labUserName.Location = new System.Drawing.Point(345, 16);
            this.labUserName.Name = "labUserName";
            this.labUserName.Size = new System.Drawing.Size(59, 12);
            this.labUserName.TabIndex = 10;
            this.labUserName.Text = "User Name";
            // 
            // tbCameraPort
            // 
            this.tbCameraPort.Location = new System.Drawing.Point(281, 12);
            this.tbCameraPort.MaxLength = 5;
            this.tbCameraPort.Name = "tbCameraPort";
            this.tbCameraPort.Size = new System.Drawing.Size(40, 21);
            this.tbCameraPort.TabIndex = 9;
            this.tbCameraPort.Text = "6002";
            this.tbCameraPort.TextChanged += new System.EventHandler(this.tbCameraPort_TextChanged);
            this.tbCameraPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCameraPort_KeyPress);
            // 
            // labPort
            // 
            this.labPort.AutoSize = true;
            this.labPort.Location = new System.Drawing.Point(242, 16);
            this.labPort.Name = "labPort";
            this.labPort.Size = new System.Drawing.Size(29, 12);
            this.labPort.TabIndex = 8;
            this.labPort.Text = "Port";
            // 
            // labIP
            // 
            this.labIP.AutoSize = true;
            this.labIP.Location = new System.Drawing.Point(6, 16);
            this.labIP.Name = "labIP";
            this.labIP.Size = new System.Drawing.Size(59, 12);
            this.labIP.TabIndex = 6;
            this.labIP.Text = "Camera IP";
            // 
            // gpbView
            // 
            this.gpbView.Controls.Add(this.panView);
            this.gpbView.Location = new System.Drawing.Point(-1, -7);
            this.gpbView.Name = "gpbView";
            this.gpbView.Size = new System.Drawing.Size(638, 493);
            this.gpbView.TabIndex = 12;
            this.gpbView.TabStop = false;
            // 
            // panView
            // 
            this.panView.BackColor = System.Drawing.Color.Black;
            this.panView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panView.Location = new System.Drawing.Point(1, 5);
            this.panView.Name = "panView";
            this.panView.Size = new System.Drawing.Size(643, 482);
            this.panView.TabIndex = 2;
            this.panView.Paint += new System.Windows.Forms.PaintEventHandler(this.panView_Paint);
            // 
            // txbRange
            // 
            this.txbRange.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txbRange.Location = new System.Drawing.Point(157, 58);
            this.txbRange.Name = "txbRange";
            this.txbRange.Size = new System.Drawing.Size(40, 21);
            this.txbRange.TabIndex = 26;
            this.txbRange.TextChanged += new System.EventHandler(this.txbRange_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(16, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 25;
            this.label4.Text = "Offset Range :";
            // 
            // btnReset
            // 
            this.btnReset.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.Location = new System.Drawing.Point(315, 142);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(71, 25);
            this.btnReset.TabIndex = 8;
            this.btnReset.Text = "Restart";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSave.Location = new System.Drawing.Point(410, 142);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(71, 25);
            this.btnSave.TabIndex = 24;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(50, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 15);
            this.label3.TabIndex = 14;
            this.label3.Text = "Old focus point";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(172)))), ((int)(((byte)(0)))));
            this.label2.Location = new System.Drawing.Point(196, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 15);
            this.label2.TabIndex = 13;
            this.label2.Text = "Preset point";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(134)))), ((int)(((byte)(0)))));
            this.label1.Location = new System.Drawing.Point(337, 107);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 15);
            this.label1.TabIndex = 12;
            this.label1.Text = "Current focus point";
            // 
            // labManualStep
            // 
            this.labManualStep.AutoSize = true;
            this.labManualStep.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labManualStep.Location = new System.Drawing.Point(21, 184);
            this.labManualStep.Name = "labManualStep";
            this.labManualStep.Size = new System.Drawing.Size(35, 12);
            this.labManualStep.TabIndex = 0;
            this.labManualStep.Text = "Steps";
            // 
            // tbManualSteps
            // 
            this.tbManualSteps.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbManualSteps.Location = new System.Drawing.Point(57, 144);
            this.tbManualSteps.Name = "tbManualSteps";
            this.tbManualSteps.Size = new System.Drawing.Size(40, 21);
            this.tbManualSteps.TabIndex = 1;
            this.tbManualSteps.Text = "3";
            this.tbManualSteps.TextChanged += new System.EventHandler(this.tbManualSteps_TextChanged);
            // 
            // btnReduceStep
            // 
            this.btnReduceStep.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReduceStep.Location = new System.Drawing.Point(122, 143);
            this.btnReduceStep.Name = "btnReduceStep";
            this.btnReduceStep.Size = new System.Drawing.Size(71, 25);
            this.btnReduceStep.TabIndex = 2;
            this.btnReduceStep.Text = "Move";
            this.btnReduceStep.UseVisualStyleBackColor = true;
            this.btnReduceStep.Click += new System.EventHandler(this.btnReduceStep_Click);
            // 
            // gpbAutoScan
            // 
            this.gpbAutoScan.Controls.Add(this.labZoom);
            this.gpbAutoScan.Controls.Add(this.btnAutoScan);
            this.gpbAutoScan.Controls.Add(this.cbZoom);
            this.gpbAutoScan.Controls.Add(this.labFocusStrokeTo);
            this.gpbAutoScan.Controls.Add(this.tbFocusStrokeTo);
            this.gpbAutoScan.Controls.Add(this.tbFocusStrokeFrom);
            this.gpbAutoScan.Controls.Add(this.labFocusStrokeFrom);
            this.gpbAutoScan.Location = new System.Drawing.Point(6, 9);
            this.gpbAutoScan.Name = "gpbAutoScan";
            this.gpbAutoScan.Size = new System.Drawing.Size(796, 49);
            this.gpbAutoScan.TabIndex = 19;
            this.gpbAutoScan.TabStop = false;
            this.gpbAutoScan.Text = "Auto Focus";
            // 
            // labZoom
            // 
            this.labZoom.AutoSize = true;
            this.labZoom.Location = new System.Drawing.Point(21, 23);
            this.labZoom.Name = "labZoom";
            this.labZoom.Size = new System.Drawing.Size(83, 12);
            this.labZoom.TabIndex = 42;
            this.labZoom.Text = "Optical Zoom:";
            // 
            // btnAutoScan
            // 
            this.btnAutoScan.Location = new System.Drawing.Point(677, 17);
            this.btnAutoScan.Name = "btnAutoScan";
            this.btnAutoScan.Size = new System.Drawing.Size(105, 25);
            this.btnAutoScan.TabIndex = 49;
            this.btnAutoScan.Tag = "startAutoScan";
            this.btnAutoScan.Text = "Auto Focus";
            this.btnAutoScan.UseVisualStyleBackColor = true;
            this.btnAutoScan.Click += new System.EventHandler(this.btnAutoScan_Click);
            // 
            // cbZoom
            // 
            this.cbZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZoom.FormattingEnabled = true;
            this.cbZoom.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.cbZoom.Items.AddRange(new object[] {
            "1X",
            "1.5X",
            "2X",
            "2.5X",
            "3X"});
            this.cbZoom.Location = new System.Drawing.Point(128, 19);
            this.cbZoom.Name = "cbZoom";
            this.cbZoom.Size = new System.Drawing.Size(63, 20);
            this.cbZoom.TabIndex = 41;
            this.cbZoom.SelectedIndexChanged += new System.EventHandler(this.cbZoom_SelectedIndexChanged);
            // 
            // labFocusStrokeTo
            // 
            this.labFocusStrokeTo.AutoSize = true;
            this.labFocusStrokeTo.Location = new System.Drawing.Point(436, 22);
            this.labFocusStrokeTo.Name = "labFocusStrokeTo";
            this.labFocusStrokeTo.Size = new System.Drawing.Size(17, 12);
            this.labFocusStrokeTo.TabIndex = 47;
            this.labFocusStrokeTo.Text = "to";
            // 
            // tbFocusStrokeTo
            // 
            this.tbFocusStrokeTo.Location = new System.Drawing.Point(460, 19);
            this.tbFocusStrokeTo.MaxLength = 5;
            this.tbFocusStrokeTo.Name = "tbFocusStrokeTo";
            this.tbFocusStrokeTo.ReadOnly = true;
            this.tbFocusStrokeTo.Size = new System.Drawing.Size(40, 21);
            this.tbFocusStrokeTo.TabIndex = 45;
            this.tbFocusStrokeTo.Text = "370";
            // 
            // tbFocusStrokeFrom
            // 
            this.tbFocusStrokeFrom.Location = new System.Drawing.Point(389, 19);
            this.tbFocusStrokeFrom.MaxLength = 5;
            this.tbFocusStrokeFrom.Name = "tbFocusStrokeFrom";
            this.tbFocusStrokeFrom.ReadOnly = true;
            this.tbFocusStrokeFrom.Size = new System.Drawing.Size(40, 21);
            this.tbFocusStrokeFrom.TabIndex = 46;
            this.tbFocusStrokeFrom.Text = "330";
            // 
            // labFocusStrokeFrom
            // 
            this.labFocusStrokeFrom.AutoSize = true;
            this.labFocusStrokeFrom.Location = new System.Drawing.Point(300, 22);
            this.labFocusStrokeFrom.Name = "labFocusStrokeFrom";
            this.labFocusStrokeFrom.Size = new System.Drawing.Size(83, 12);
            this.labFocusStrokeFrom.TabIndex = 44;
            this.labFocusStrokeFrom.Text = "Range of Scan";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Silver;
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(0, 474);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(636, 27);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.groupBox1_Paint);
            // 
            // labPercent3
            // 
            this.labPercent3.AutoSize = true;
            this.labPercent3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labPercent3.Location = new System.Drawing.Point(645, 153);
            this.labPercent3.Name = "labPercent3";
            this.labPercent3.Size = new System.Drawing.Size(89, 12);
            this.labPercent3.TabIndex = 55;
            this.labPercent3.Text = "Focus Percent:";
            // 
            // btnClear
            // 
            this.btnClear.Enabled = false;
            this.btnClear.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.Location = new System.Drawing.Point(643, 313);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(84, 25);
            this.btnClear.TabIndex = 52;
            this.btnClear.Text = "Refresh";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // labMaxSharpnessValue3
            // 
            this.labMaxSharpnessValue3.AutoSize = true;
            this.labMaxSharpnessValue3.BackColor = System.Drawing.Color.Silver;
            this.labMaxSharpnessValue3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labMaxSharpnessValue3.ForeColor = System.Drawing.Color.Blue;
            this.labMaxSharpnessValue3.Location = new System.Drawing.Point(643, 47);
            this.labMaxSharpnessValue3.MinimumSize = new System.Drawing.Size(56, 20);
            this.labMaxSharpnessValue3.Name = "labMaxSharpnessValue3";
            this.labMaxSharpnessValue3.Size = new System.Drawing.Size(56, 22);
            this.labMaxSharpnessValue3.TabIndex = 52;
            this.labMaxSharpnessValue3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labPercentValue3
            // 
            this.labPercentValue3.AutoSize = true;
            this.labPercentValue3.BackColor = System.Drawing.Color.Silver;
            this.labPercentValue3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labPercentValue3.ForeColor = System.Drawing.Color.DarkGreen;
            this.labPercentValue3.Location = new System.Drawing.Point(644, 195);
            this.labPercentValue3.MinimumSize = new System.Drawing.Size(58, 20);
            this.labPercentValue3.Name = "labPercentValue3";
            this.labPercentValue3.Size = new System.Drawing.Size(58, 22);
            this.labPercentValue3.TabIndex = 54;
            this.labPercentValue3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labMaxSharpness3
            // 
            this.labMaxSharpness3.AutoSize = true;
            this.labMaxSharpness3.Location = new System.Drawing.Point(643, 18);
            this.labMaxSharpness3.Name = "labMaxSharpness3";
            this.labMaxSharpness3.Size = new System.Drawing.Size(113, 12);
            this.labMaxSharpness3.TabIndex = 50;
            this.labMaxSharpness3.Text = "Best Focus Value :";
            // 
            // labCurSharpnessValue3
            // 
            this.labCurSharpnessValue3.AutoSize = true;
            this.labCurSharpnessValue3.BackColor = System.Drawing.Color.Silver;
            this.labCurSharpnessValue3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCurSharpnessValue3.ForeColor = System.Drawing.Color.DarkGreen;
            this.labCurSharpnessValue3.Location = new System.Drawing.Point(643, 113);
            this.labCurSharpnessValue3.MinimumSize = new System.Drawing.Size(56, 20);
            this.labCurSharpnessValue3.Name = "labCurSharpnessValue3";
            this.labCurSharpnessValue3.Size = new System.Drawing.Size(56, 22);
            this.labCurSharpnessValue3.TabIndex = 53;
            this.labCurSharpnessValue3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labCurSharpness3
            // 
            this.labCurSharpness3.AutoSize = true;
            this.labCurSharpness3.Location = new System.Drawing.Point(643, 78);
            this.labCurSharpness3.Name = "labCurSharpness3";
            this.labCurSharpness3.Size = new System.Drawing.Size(125, 12);
            this.labCurSharpness3.TabIndex = 51;
            this.labCurSharpness3.Text = "Current Focus Value:";
            // 
            // ManueFouces
            // 
            this.ManueFouces.Controls.Add(this.autoFouces);
            this.ManueFouces.Controls.Add(this.tbpManualFouces);
            this.ManueFouces.Enabled = false;
            this.ManueFouces.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ManueFouces.Location = new System.Drawing.Point(4, 605);
            this.ManueFouces.Name = "ManueFouces";
            this.ManueFouces.Padding = new System.Drawing.Point(10, 6);
            this.ManueFouces.SelectedIndex = 0;
            this.ManueFouces.Size = new System.Drawing.Size(816, 214);
            this.ManueFouces.TabIndex = 23;
            this.ManueFouces.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // autoFouces
            // 
            this.autoFouces.Controls.Add(this.gpbAutoScan);
            this.autoFouces.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.autoFouces.Location = new System.Drawing.Point(4, 30);
            this.autoFouces.Name = "autoFouces";
            this.autoFouces.Padding = new System.Windows.Forms.Padding(3);
            this.autoFouces.Size = new System.Drawing.Size(812, 178);
            this.autoFouces.TabIndex = 0;
            this.autoFouces.Text = "Auto Calibration";
            this.autoFouces.UseVisualStyleBackColor = true;
            // 
            // tbpManualFouces
            // 
            this.tbpManualFouces.Controls.Add(this.pnlManual);
            this.tbpManualFouces.Controls.Add(this.groupBox7);
            this.tbpManualFouces.Location = new System.Drawing.Point(4, 30);
            this.tbpManualFouces.Name = "tbpManualFouces";
            this.tbpManualFouces.Padding = new System.Windows.Forms.Padding(3);
            this.tbpManualFouces.Size = new System.Drawing.Size(808, 180);
            this.tbpManualFouces.TabIndex = 1;
            this.tbpManualFouces.Text = "Manual Calibration";
            this.tbpManualFouces.UseVisualStyleBackColor = true;
            // 
            // pnlManual
            // 
            this.pnlManual.Controls.Add(this.label6);
            this.pnlManual.Controls.Add(this.labTrackBar);
            this.pnlManual.Controls.Add(this.pictureBox2);
            this.pnlManual.Controls.Add(this.ptbCurrentPiont);
            this.pnlManual.Controls.Add(this.pictureBox1);
            this.pnlManual.Controls.Add(this.btnReset);
            this.pnlManual.Controls.Add(this.pictureBox3);
            this.pnlManual.Controls.Add(this.ptbOldFocusPiont);
            this.pnlManual.Controls.Add(this.label1);
            this.pnlManual.Controls.Add(this.btnReduceStep);
            this.pnlManual.Controls.Add(this.ptbPresetPiont);
            this.pnlManual.Controls.Add(this.btnSave);
            this.pnlManual.Controls.Add(this.label2);
            this.pnlManual.Controls.Add(this.tbManualSteps);
            this.pnlManual.Controls.Add(this.labManualStep);
            this.pnlManual.Controls.Add(this.label3);
            this.pnlManual.Location = new System.Drawing.Point(308, 5);
            this.pnlManual.Name = "pnlManual";
            this.pnlManual.Size = new System.Drawing.Size(494, 171);
            this.pnlManual.TabIndex = 44;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(18, 148);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 12);
            this.label6.TabIndex = 44;
            this.label6.Text = "Steps";
            // 
            // labTrackBar
            // 
            this.labTrackBar.Image = global::AutoFocusTool.Properties.Resources.刻度线;
            this.labTrackBar.Location = new System.Drawing.Point(28, 39);
            this.labTrackBar.Name = "labTrackBar";
            this.labTrackBar.Size = new System.Drawing.Size(436, 16);
            this.labTrackBar.TabIndex = 8;
            this.labTrackBar.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::AutoFocusTool.Properties.Resources.current_focus_point;
            this.pictureBox2.InitialImage = null;
            this.pictureBox2.Location = new System.Drawing.Point(310, 93);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(17, 37);
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            // 
            // ptbCurrentPiont
            // 
            this.ptbCurrentPiont.Image = global::AutoFocusTool.Properties.Resources.current_focus_point;
            this.ptbCurrentPiont.InitialImage = null;
            this.ptbCurrentPiont.Location = new System.Drawing.Point(248, 4);
            this.ptbCurrentPiont.Name = "ptbCurrentPiont";
            this.ptbCurrentPiont.Size = new System.Drawing.Size(17, 37);
            this.ptbCurrentPiont.TabIndex = 6;
            this.ptbCurrentPiont.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::AutoFocusTool.Properties.Resources.preset_point;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(169, 93);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(17, 37);
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::AutoFocusTool.Properties.Resources.old_focus_point_1;
            this.pictureBox3.InitialImage = null;
            this.pictureBox3.Location = new System.Drawing.Point(21, 93);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(17, 37);
            this.pictureBox3.TabIndex = 11;
            this.pictureBox3.TabStop = false;
            // 
            // ptbOldFocusPiont
            // 
            this.ptbOldFocusPiont.Image = global::AutoFocusTool.Properties.Resources.old_focus_point;
            this.ptbOldFocusPiont.InitialImage = null;
            this.ptbOldFocusPiont.Location = new System.Drawing.Point(248, 52);
            this.ptbOldFocusPiont.Name = "ptbOldFocusPiont";
            this.ptbOldFocusPiont.Size = new System.Drawing.Size(17, 37);
            this.ptbOldFocusPiont.TabIndex = 5;
            this.ptbOldFocusPiont.TabStop = false;
            // 
            // ptbPresetPiont
            // 
            this.ptbPresetPiont.Image = global::AutoFocusTool.Properties.Resources.preset_point;
            this.ptbPresetPiont.InitialImage = null;
            this.ptbPresetPiont.Location = new System.Drawing.Point(456, 4);
            this.ptbPresetPiont.Name = "ptbPresetPiont";
            this.ptbPresetPiont.Size = new System.Drawing.Size(17, 37);
            this.ptbPresetPiont.TabIndex = 7;
            this.ptbPresetPiont.TabStop = false;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.button1);
            this.groupBox7.Controls.Add(this.label5);
            this.groupBox7.Controls.Add(this.label4);
            this.groupBox7.Controls.Add(this.cbzoom2);
            this.groupBox7.Controls.Add(this.txbRange);
            this.groupBox7.Location = new System.Drawing.Point(18, 30);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(240, 131);
            this.groupBox7.TabIndex = 43;
            this.groupBox7.TabStop = false;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(67, 100);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(101, 25);
            this.button1.TabIndex = 43;
            this.button1.Text = "Set";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(16, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 42;
            this.label5.Text = "Optical Zoom :";
            // 
            // cbzoom2
            // 
            this.cbzoom2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbzoom2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbzoom2.FormattingEnabled = true;
            this.cbzoom2.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.cbzoom2.Items.AddRange(new object[] {
            "1X",
            "1.5X",
            "2X",
            "2.5X",
            "3X"});
            this.cbzoom2.Location = new System.Drawing.Point(157, 24);
            this.cbzoom2.Name = "cbzoom2";
            this.cbzoom2.Size = new System.Drawing.Size(63, 20);
            this.cbzoom2.TabIndex = 41;
            this.cbzoom2.SelectedIndexChanged += new System.EventHandler(this.cbzoom2_SelectedIndexChanged);
            // 
            // AutoFocusTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(822, 823);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.labPercent3);
            this.Controls.Add(this.labPercentValue3);
            this.Controls.Add(this.gpbNetInfo);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.labMaxSharpnessValue3);
            this.Controls.Add(this.labCurSharpnessValue3);
            this.Controls.Add(this.ManueFouces);
            this.Controls.Add(this.labCurSharpness3);
            this.Controls.Add(this.gpbView);
            this.Controls.Add(this.labMaxSharpness3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "AutoFocusTool";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Focus Tool";
            this.Load += new System.EventHandler(this.AutoFocusTool_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoFocusTool_FormClosing);
            this.gpbNetInfo.ResumeLayout(false);
            this.gpbNetInfo.PerformLayout();
            this.gpbView.ResumeLayout(false);
            this.gpbAutoScan.ResumeLayout(false);
            this.gpbAutoScan.PerformLayout();
            this.ManueFouces.ResumeLayout(false);
            this.autoFouces.ResumeLayout(false);
            this.tbpManualFouces.ResumeLayout(false);
            this.pnlManual.ResumeLayout(false);
            this.pnlManual.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCurrentPiont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbOldFocusPiont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPresetPiont)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gpbNetInfo;
        private System.Windows.Forms.TextBox tbCameraPort;
        private System.Windows.Forms.Label labPort;
        private System.Windows.Forms.Label labIP;
        private System.Windows.Forms.GroupBox gpbView;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.TextBox tbUserName;
        private System.Windows.Forms.Label labPassword;
        private System.Windows.Forms.Label labUserName;
        private System.Windows.Forms.GroupBox gpbAutoScan;
        private System.Windows.Forms.Button btnShow;
        private System.Windows.Forms.Panel panView;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labPercent3;
        private System.Windows.Forms.Label labMaxSharpnessValue3;
        private System.Windows.Forms.Label labPercentValue3;
        private System.Windows.Forms.Label labCurSharpnessValue3;
        private System.Windows.Forms.Label labMaxSharpness3;
        private System.Windows.Forms.Label labCurSharpness3;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label labFocusStrokeTo;
        private System.Windows.Forms.TextBox tbFocusStrokeTo;
        private System.Windows.Forms.TextBox tbFocusStrokeFrom;
        private System.Windows.Forms.Label labFocusStrokeFrom;
        private System.Windows.Forms.ComboBox cbZoom;
        private System.Windows.Forms.Label labZoom;
        private System.Windows.Forms.Button btnReduceStep;
        private System.Windows.Forms.TextBox tbManualSteps;
        private System.Windows.Forms.Label labManualStep;
        private System.Windows.Forms.Button btnAutoScan;
        private System.Windows.Forms.PictureBox ptbOldFocusPiont;
        private System.Windows.Forms.PictureBox ptbPresetPiont;
        private System.Windows.Forms.PictureBox ptbCurrentPiont;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.PictureBox labTrackBar;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox txbRange;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabControl ManueFouces;
        private System.Windows.Forms.TabPage autoFouces;
        private System.Windows.Forms.TabPage tbpManualFouces;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbzoom2;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel pnlManual;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txbCameraIP;
    }
}
