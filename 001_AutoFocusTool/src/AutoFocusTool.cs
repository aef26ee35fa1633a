/*
 * Windows Forms front end for a native focus library: it logs into a camera, receives frames and
 * sharpness readings through callbacks, and drives automatic or manual lens focus. On load, four
 * callback delegates are held with GCHandles and registered with the library; those callbacks run
 * on library threads and hand UI work back to the form's thread with Invoke or BeginInvoke. Start
 * Show validates the login fields and opens the stream. The zoom combo sets a scan range and
 * aperture before Auto Focus starts, and a completion callback clears the busy state. Manual focus
 * counts steps against a reference position from Set, draws them on a right-to-left track bar, and
 * saves an offset on Save or when the form closes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using SearchTool.common;

namespace AutoFocusTool
{
    public partial class AutoFocusTool : Form
    {
        /// <summary>
        /// Normal GCHandles keep the four callback delegates reachable while the native library
        /// holds pointers to them, so the collector cannot reclaim them between calls.
        /// </summary>
        GCHandle showGch, autoGch, enableAutoGch, showRangeGch;

        //显示标志
        bool showFlag = false;
        //自动对焦标志
        bool autoFocusFlag = false;
        /// <summary>
        /// Address the stream was opened with: validateStart fills it from the text box and
        /// closeCamera clears it to empty after closing, so it must stay unchanged between the two.
        /// </summary>
        private string cameraIP = "";
		/// <summary>
		/// Created on the first frame and then reused; later frames only replace its Image.
		/// </summary>
		private PictureBox pic;
        private int port;
		
		/// <summary>
		/// Latest frame; a new Bitmap is built for every callback.
		/// </summary>
		Bitmap bmp;


        /// <summary>
        /// Bounds of the focus range in motor positions. The zoom table or the Set button writes
        /// them, and every track-bar pixel calculation and the step limit (max minus min) depend on
        /// them. They start at the 1X range that the Designer's scan-range boxes show.
        /// </summary>
        float rangeMaxNum = 370, rangeMinNum = 330;
        /// <summary>
        /// Steps moved with Move since the last Set or Restart; the save formula adds it to
        /// rangeMinNum.
        /// </summary>
        int totalStep = 0;
        /// <summary>
        /// Track-bar pixels per motor step, the bar width divided by the range span. With the
        /// 436-pixel bar and a 330 to 370 range it is 10.9.
        /// </summary>
        float oneStepWitd = 0;
        /// <summary>
        /// Reference focus position: returned by SetZoomByHand, then set to rangeMinNum plus
        /// totalStep after a successful save.
        /// </summary>
        int Eeprom = 0;
        /// <summary>
        /// Default step size that initManualPanel writes into the steps box.
        /// </summary>
        int stepNumber = 3;
        /// <summary>
        /// Offset radius accepted by the Set button; the range around Eeprom is derived from it.
        /// </summary>
        int rangeNumber = 0;

        float curZoom = 1;
        /// <summary>
        /// Upper cap for rangeMaxNum in the Set button's range calculation.
        /// </summary>
        int rangeFrom = 0, rangeTo = 0, maxOffset = 0;
        /// <summary>
        /// Turns false after Move or Restart and back to true on a successful save, on stop and on
        /// a zoom change.
        /// </summary>
        bool isSaved = true;
        bool isAutoFocus = true;
        int oldEeprom = 0;
        /// <summary>
        /// False while a manual position is unsaved; the closing handler then offers to save it.
        /// </summary>
        bool isClose = true;
        /// <summary>
        /// Last accepted text of the steps and range boxes; invalid entries are reverted to these.
        /// </summary>
        string oldNumber = "";
        string oldRangeNumber = "";

        /// <summary>
        /// Last accepted IP text; textBox1_TextChanged restores it when an edit breaks the
        /// dotted-quad shape.
        /// </summary>
        string tempIps = "";

        /// <summary>
        /// HTTP port passed to OpenCamera, 80 unless a constructor supplies one.
        /// </summary>
        int httpPort = 80;

        /// <summary>
        /// Busy overlay shown during auto focus; ShowWaingClose closes it and sets this back to
        /// null.
        /// </summary>
        ShowIcon showWait;
        /// <summary>
        /// Set only by the six-argument constructor.
        /// </summary>
        private bool IsAgain = false;

        public AutoFocusTool()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Prefills the login fields so the view can be opened without typing; the camera port is
        /// kept as text and the HTTP port as a field.
        /// </summary>
        public AutoFocusTool(string _ip, string _port, int _httpPort, string _username,string _password)
        {
            InitializeComponent();
            this.txbCameraIP.Text = _ip;
            this.tbCameraPort.Text = _port;
            this.tbUserName.Text = _username;
            this.tbPassword.Text = _password;
            this.httpPort = _httpPort;
        }
        /// <summary>
        /// Same as the previous constructor, also storing _isagain in IsAgain.
        /// </summary>
        public AutoFocusTool(string _ip, string _port, int _httpPort, string _username, string _password, bool _isagain)
        {
            InitializeComponent();
            this.txbCameraIP.Text = _ip;
            this.tbCameraPort.Text = _port;
            this.tbUserName.Text = _username;
            this.tbPassword.Text = _password;
            this.httpPort = _httpPort;
            this.IsAgain = _isagain;
        }
        /// <summary>
        /// 自动打开视频调用
        /// </summary>
        public void openCameraView()
        {
            // Runs the Start Show logic as if the button were clicked, so it toggles: called while
            // showing, it stops the stream instead.
            btnShow_Click(this, new System.EventArgs());
        }
        /// <summary>
        /// 显示按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShow_Click(object sender, EventArgs e)
        {
            // Disables the login group and buttons first, so a second click cannot arrive while
            // the camera opens or closes.
            chargeGpbNetInfoStatus(false);
            // Flips the button tag and showFlag, so from here showFlag tells which action was
            // requested: true means start.
            setShowBtn();

            //点击开始显示
            if (showFlag)
            {
                // openCamera reports its own failures through printError, which flips the button
                // back to Start Show.
                if (validateStart())
                {
                    openCamera();
                }
                else
                {
                    // Validation failed: restore the login group and flip the button back;
                    // setShowBtn's stop branch also re-enables btnShow.
                    gpbNetInfo.Enabled = true;
                    setShowBtn();
                    return;
                }
            }
            //停止显示
            else
            {
                // Stop closes the stream and resets isSaved and isAutoFocus; isClose keeps its
                // value, so an unsaved point is still offered on close.
                closeCamera();
                isAutoFocus = true;
                isSaved = true;
                btnShow.Enabled = true;
                gpbNetInfo.Enabled = true;
            }
            // Re-enables the groups; chargeGpbNetInfoStatus also enables the focus tabs only while
            // showFlag is true.
            chargeGpbStatus();
            chargeGpbNetInfoStatus(true);
        }
        /// <summary>
        /// Shows a warning and returns false at the first failed check; true lets btnShow_Click
        /// open the camera.
        /// </summary>
        private bool validateStart()
        {
            // Stores the address for openCamera and closeCamera even when the checks below fail.
            cameraIP = txbCameraIP.Text;
            if (cameraIP.Equals(""))
            {
                MessageBox.Show("Please input the right IP、Port、User Name and Password!", "Warning");
                return false;
            }
            // Dotted-quad check: four parts separated by dots, each written as one or two digits,
            // 1xx, 200 to 249 or 250 to 255.
            if (!Regex.IsMatch(cameraIP, @"^((\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5]))$"))
            {
                MessageBox.Show("Invalid IP", "Warning");
                return false;
            }
            // Port, user name and password must each be non-empty after trimming; the port's
            // digits-only shape is kept by tbCameraPort_TextChanged.
            if (tbCameraPort.Text.Trim() == null || tbCameraPort.Text.Trim().Equals(""))
            {
                MessageBox.Show("Please input the right IP、Port、User Name and Password!", "Warning");
                return false;
            }

            if (tbUserName.Text.Trim() == null || tbUserName.Text.Trim().Equals(""))
            {
                MessageBox.Show("Please input the right IP、Port、User Name and Password!", "Warning");
                return false;
            }

            if (tbPassword.Text.Trim() == null || tbPassword.Text.Trim().Equals(""))
            {
                MessageBox.Show("Please input the right IP、Port、User Name and Password!", "Warning");
                return false;
            }

            return true;
        }
        private void LoadLanguage()
        {
            // Texts are looked up by key through CommonSet; only the title, the three sharpness
            // captions and the refresh button are translated here.
            this.Text = CommonSet.GetLangageValue("MF_toolFocusTool").ToString();

            labMaxSharpness3.Text = CommonSet.GetLangageValue("AM_2244").ToString();
            labCurSharpness3.Text = CommonSet.GetLangageValue("AM_2245").ToString();
            labPercent3.Text = CommonSet.GetLangageValue("AM_2246").ToString();
            btnClear.Text = CommonSet.GetLangageValue("AM_2247").ToString();
        }
        private unsafe void AutoFocusTool_Load(object sender, EventArgs e)
        {
            try
            {
                LoadLanguage();
                // Each callback becomes a delegate, is held by a GCHandle, and the same instance
                // is passed to RegisterCallbacks. Holding and registering the same instance is
                // what keeps the library from calling into a collected delegate.
                DrawImageCallBack drawImage = drawImageCallBack;
                showGch = GCHandle.Alloc(drawImage);

                ShowSharpnessCallBack showSharpness = showSharpnessCallBack;
                autoGch = GCHandle.Alloc(showSharpness);

                EnableStartAutoScanCallBack setAutoScanBtn = setAutoScanBtnDel;
                enableAutoGch = GCHandle.Alloc(setAutoScanBtn);

                ShowFocusRangeCallBack showRange = showFocusRange;
                showRangeGch = GCHandle.Alloc(showRange);
                txbCameraIP.TabIndex = 0;

                //设置Groupboxn控件状态
                chargeGpbStatus();
                chargeBtnCalibreate();
                // All four delegates are handed to the library at once; an exception here, for
                // example when autofocus.dll cannot be loaded, is shown in a message box.
                int ret = RegisterCallbacks(drawImage, showSharpness,setAutoScanBtn,showRange);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        //进行自动对焦
        private void btnAutoScan_Click(object sender, EventArgs e)
        {
            // autoFocusFlag chooses start or stop. The zoom combo is locked while scanning because
            // changing it resets the scan range; setAutoBtn unlocks it when the library reports
            // the end.
            if (!autoFocusFlag)
            {
                // The overlay stays open until the completion callback reaches ShowWaingClose.
                ShowWaiting();
                cbZoom.Enabled = false;
                startAutoScan();
            }
            else
            {
                stopAutoScan();
                cbZoom.Enabled = true;
            }
            isAutoFocus = true;
        }
        private void tbCamerIP_TextChanged(object sender, EventArgs e)
        {
            // An edit while showing flips the button back, disables the auto group and closes the
            // stream.
            if (showFlag)
            {
                setShowBtn();
                chargeGpbStatus();
                closeCamera();
            }
        }

        private void tbCameraPort_TextChanged(object sender, EventArgs e)
        {
            if (showFlag)
            {
                setShowBtn();
                chargeGpbStatus();
                closeCamera();
            }
            // Keeps the port box digits only: a non-digit entry is removed by cutting the last
            // character, which assumes it was typed at the end. Setting Text raises this handler
            // again on the shortened value.
            string cameraPort = tbCameraPort.Text.Trim();
            if (cameraPort != null && cameraPort != "")
            {
                if (Regex.IsMatch(cameraPort, "^[0-9]*$"))
                {
                    if (Convert.ToInt32(cameraPort) < 0)
                    {
                        MessageBox.Show("Must be greater than 0 !", "Offset");
                        tbCameraPort.Text = "";
                    }
                }
                else
                {
                    tbCameraPort.Text = cameraPort.Substring(0, cameraPort.Length - 1);
                }
            }
        }
        /// <summary>
        /// btnZoom下拉选项发生改变时调用插件，设置参数
        /// </summary>
        private void btnZoomValueChanged()
        {
            // Stays 0 to 0 when nothing is selected, index -1.
            int min = 0, max = 0;
            try
            {
                //获取cbZoom下拉框输入的变倍设置
                switch (cbZoom.SelectedIndex)
                {
                    // Each zoom item has a fixed scan range 40 wide: picking 1.5X, index 1, gives
                    // 910 to 950.
                    case 0: min=330;max =370;break;
                    case 1: min = 910; max = 950; break;
                    case 2: min = 1180; max = 1220; break;
                    case 3: min = 1230; max = 1270; break;
                    case 4: min = 1227; max = 1267; break;
                    default: break;
                }
                //重置变倍范围
                changeFocusStrokRange(min, max);
                // The item text without its X is the zoom factor: "2.5X" becomes 2.5, sent to
                // SetApertureByHand after the range is updated.
                float cameraZoom = (float)Convert.ToDouble(cbZoom.Text.Replace("X", ""));
                SetApertureByHand(cameraZoom);
                // Re-enables the auto group that cbZoom_SelectedIndexChanged disabled; if anything
                // above throws, the message is shown and the group stays disabled.
                gpbAutoScan.Enabled = showFlag ? true : false;
            }
            catch (System.Exception ex)
            {
                
                MessageBox.Show(ex.Message);
            }
        }
       
        private void initAutoPanel()
        {
            // Pushes rangeFrom and rangeTo into the text boxes and range fields before the combo
            // is set.
            changeFocusStrokRange(rangeFrom, rangeTo);
            // The float's text picks the combo item; a value not listed leaves the selection
            // unchanged. Setting SelectedIndex raises cbZoom_SelectedIndexChanged, which while
            // showing replaces the range with that zoom's table values, so the lines after the
            // switch copy the resulting range back into the boxes.
            switch (curZoom.ToString())
            {

                case "1": cbZoom.SelectedIndex = 0; break;
                case "1.5": cbZoom.SelectedIndex = 1; break;
                case "2": cbZoom.SelectedIndex = 2; break;
                case "2.5": cbZoom.SelectedIndex = 3; break;
                case "3": cbZoom.SelectedIndex = 4; break;
            }
            tbFocusStrokeFrom.Text = rangeMinNum.ToString();
            tbFocusStrokeTo.Text = rangeMaxNum.ToString();
        }

        private void initManualPanel()
        {
            // Remembers the current texts as revert targets before overwriting them with
            // rangeNumber and stepNumber.
            oldNumber = tbManualSteps.Text;
            oldRangeNumber = txbRange.Text;
            cbzoom2.SelectedItem = cbZoom.SelectedItem;
            txbRange.Text = rangeNumber.ToString();
            tbManualSteps.Text = stepNumber.ToString();
            // Pixel scale for the markers. The bar runs from max on the left to min on the right,
            // so a position p sits (max - p) * scale from the left edge: with 330 to 370, width
            // 436 and Eeprom 350 that is 20 * 10.9 = 218 pixels, and the 17-wide marker is drawn
            // from 218 - 8.
            oneStepWitd = (float)labTrackBar.Width / (rangeMaxNum - rangeMinNum);
            float originDivPoint = (rangeMaxNum - (float)Eeprom) * oneStepWitd;
            int originDivInt = Convert.ToInt32(originDivPoint);
            // With a reference position of 0 the old-point marker keeps its current place.
            if (Eeprom > 0)
            {
                this.ptbOldFocusPiont.Location = new Point(this.labTrackBar.Location.X + originDivInt - this.ptbOldFocusPiont.Width / 2, this.ptbOldFocusPiont.Location.Y);
            }
            // The preset marker starts over the old point; the current marker goes to the right
            // end, the rangeMinNum end, 2 pixels in from half its width.
            this.ptbPresetPiont.Location = new Point(this.ptbOldFocusPiont.Location.X, this.ptbPresetPiont.Location.Y);
            this.ptbCurrentPiont.Location = new Point(this.labTrackBar.Location.X + this.labTrackBar.Width - this.ptbCurrentPiont.Width / 2 - 2, this.ptbCurrentPiont.Location.Y);
                }

        private unsafe void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Entering a tab loads its panel from the library: the zoom and scan range on the
            // Auto tab, the zoom, offset range, step, stored position and limit on the Manual tab.
            float zoom = 0;
            int from = 0, to = 0, range = 0, step = 0, eeprom = 0, max = 0;
            if (e.TabPage == autoFouces && getautopara(&zoom, &from, &to) == 0)
            {
                curZoom = zoom; rangeFrom = from; rangeTo = to;
                initAutoPanel();
            }
            else if (e.TabPage == tbpManualFouces && startmanualfocus(&zoom, &range, &step, &eeprom, &max) == 0)
            {
                curZoom = zoom; rangeNumber = range; stepNumber = step; Eeprom = eeprom; maxOffset = max;
                initManualPanel();
            }
        }

        private void initMainPanel()
        {
            // Fills the auto panel before the manual one, since initManualPanel copies the zoom
            // selection and uses the range set there.
            initAutoPanel();
            initManualPanel();

        }
        
        
        private void changeFocusStrokRange(int from, int to)
        {
            // Text boxes and range fields are written together so the displayed range matches the
            // one used for limits and drawing.
            tbFocusStrokeFrom.Text = from + "";
            tbFocusStrokeTo.Text = to + "";
            rangeMinNum = from;
            rangeMaxNum = to;
        }

        private void AutoFocusTool_FormClosing(object sender, FormClosingEventArgs e)
        {
            // isClose is false only after Move or Restart without a later save.
            if (!isClose)
            {
                DialogResult MsgBoxResult;
                MsgBoxResult = MessageBox.Show("Save the current point ?", "Message", MessageBoxButtons.YesNo);
                if (MsgBoxResult == System.Windows.Forms.DialogResult.Yes)
                {
                    // Same offset as btnSave_Click, rangeMinNum + totalStep - Eeprom; here a
                    // success only shows a message and leaves the markers and Eeprom unchanged.
                    int ret = SaveManualFocusResult(Convert.ToInt32(rangeMinNum) + totalStep - Eeprom);
                    if (ret == 0)
                    {
                        MessageBox.Show("Save Success !", "Message");
                    }
                }
            }
            CommonSet.OnchangeFlag(false);
            // stopCamera runs on a separate thread, so the closing handler returns without waiting
            // for CloseCamera.
            Thread thread = new Thread(new ThreadStart(stopCamera));
            thread.Start();     
        }
        #region---------------------------GropBox中应用插件的方法-----------------------------

        /// <summary>
        /// 设置显示按钮的状态
        /// </summary>
        private void setShowBtn()
        {
            // The button's Tag holds the state: startShow means the stream is off, and this call
            // switches to showing and locks the login fields.
            if (btnShow.Tag.ToString().Equals("startShow"))
            {
                btnShow.Text = "Stop Show";
                btnShow.Tag = "stopShow";
                showFlag = true;
                txbCameraIP.Enabled = false;
                tbCameraPort.Enabled = false;
                tbUserName.Enabled = false;
                tbPassword.Enabled = false;
            }
            else
            {
                btnShow.Text = "Start Show";
                btnShow.Tag = "startShow";
                showFlag = false;
                btnShow.Enabled = true;
                txbCameraIP.Enabled = true;
                tbCameraPort.Enabled = true;
                tbUserName.Enabled = true;
                tbPassword.Enabled = true;
            }
        }
        /// <summary>
        /// 自动对焦按钮状态
        /// </summary>
        /// <returns></returns>
        private int setAutoScanBtn()
        {
            // Same Tag-driven toggle for the auto-scan button; returns 0 in both branches.
            if (btnAutoScan.Tag.ToString().Equals("startAutoScan"))
            {
                btnAutoScan.Text = "Auto Scan Stop";
                btnAutoScan.Tag = "stopAutoScan";
                autoFocusFlag = true;
            }
            else
            {
                btnAutoScan.Text = "Auto Scan";
                btnAutoScan.Tag = "startAutoScan";
                autoFocusFlag = false;
            }
            return 0;
        }
        private delegate void showFocusRangeDelegate(int from, int to);
        /// <summary>
        /// Called by the library with a new scan range. Invoke is synchronous, so the library's
        /// thread waits until the UI thread has written the range.
        /// </summary>
        private void showFocusRange(int from,int to)
        {
            if (this.InvokeRequired)
            {
                showFocusRangeDelegate dd = delegate(int from1, int to1)
                {
                    changeFocusStrokRange(from1,to1);
                };
                this.Invoke(dd,new object[]{from,to});
            }
            else
            {
                changeFocusStrokRange(from,to);
            }
        }
        public unsafe delegate int EnableStartAutoScanCallBack(int* ret);
        public delegate void ShowFocusRangeCallBack(int from, int to);
        private delegate void setAutoScanBtnDelegate();
        /// <summary>
        /// Completion callback for auto focus. A status of 0 is passed on as 0 and any other value
        /// becomes -1, so the UI only tells success from failure. The library gets 0 back in every
        /// case, and exceptions are written to the console rather than thrown into the native
        /// caller.
        /// </summary>
        private unsafe int setAutoScanBtnDel(int* ret)
        {
            int result = -1;
            if(*ret == 0)
            {
                result = *ret;
            }
            try
            {
                if (this.InvokeRequired)
                {
                    setAutoScanBtnDelegate dd = delegate
                    {
                        setAutoBtn(result);
                    };
                    this.Invoke(dd);
                }
                else
                {
                    setAutoBtn(result);
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            
            return 0;
        }
        /// <summary>
        /// Runs on the UI thread: closes the overlay, resets the button text and flag, unlocks the
        /// zoom combo, and shows Finished only for status 0.
        /// </summary>
        private void setAutoBtn(int _result)
        {
            ShowWaingClose();
            btnAutoScan.Text = "Auto Scan";
            autoFocusFlag = false;
            cbZoom.Enabled = true;
            if (_result == 0)
            {
                MessageBox.Show("Finished");
            }
        }
        #endregion
        /// <summary>
        /// 设置GroupBox控件可用与否状态
        /// </summary>
        private void chargeGpbStatus()
        {
            // Auto-focus controls are usable only while the stream is shown.
            gpbAutoScan.Enabled = showFlag ? true : false;
        }
        /// <summary>
        /// 打开摄像机
        /// </summary>
        private unsafe void openCamera()
        {
            try
            {
                // The port text must parse as an int here; a format or overflow exception is
                // caught below and its message shown.
                port = Convert.ToInt32(tbCameraPort.Text.Trim());
                System.Net.IPAddress ipAddr = System.Net.IPAddress.Parse(cameraIP);
                Int64 ipaddr = ipAddr.Address;
                uint ip = (uint)ipaddr;
                string userName = tbUserName.Text.Trim();
                string password = tbPassword.Text.Trim();
                // Credentials go to the library as NUL-terminated ASCII bytes. fixed pins both
                // arrays only for the OpenCamera call; the pointers are not valid after the block.
                byte[] userNameByte = System.Text.Encoding.ASCII.GetBytes(userName + "\0");
                byte[] passwordByte = System.Text.Encoding.ASCII.GetBytes(password + "\0");

                fixed (byte* user = userNameByte)
                {
                    fixed (byte* pwd = passwordByte)
                    {
                        int ret;
                        //打开摄像机
                        ret = OpenCamera(ip, port, httpPort, user,  pwd);
                        //提示用户输入信息
                        if (ret !=0)
                        {
                            // printError shows the message and flips the button back to Start
                            // Show.
                            printError(ret);
                           
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 输出错误信息
        /// </summary>
        /// <param name="ret"></param>
        private void printError(int ret)
        {
            // Codes -3, -4 and -5 share the out-of-memory message. Any other nonzero code shows
            // nothing but still resets the button and the auto group below.
            switch (ret)
            {
                case -1:
                    MessageBox.Show("Can not find file VideoStream.dll");
                    break;
                case -2:
                    MessageBox.Show("Can not open video stream");
                    break;
                case -3://申请内存失败
                case -4:
                case -5:
                    MessageBox.Show("Out of memory");
                    break;
                case -6:
                    MessageBox.Show("Get video stream failed, please input the right IP, Port, User Name and Password");
                    break;
                case -7:
                    MessageBox.Show("Fail to open thread");
                    break;
            }
            // A failed open leaves showFlag true until this flips it back.
            setShowBtn();
            chargeGpbStatus();
        }
        /// <summary>
        /// 设置网络信息可用状态
        /// </summary>
        private void chargeGpbNetInfoStatus(bool status)
        {
            btnShow.Enabled = status;
            gpbNetInfo.Enabled = status;
            btnClear.Enabled = status;
            // The focus tabs follow showFlag rather than status, so they stay disabled whenever
            // the stream is off.
            ManueFouces.Enabled = showFlag;
        }

        /// <summary>
        /// 停止摄像机视频与对焦
        /// </summary>
        private void stopCamera()
        {
            // Closes only when a stream is shown; runs on the thread started by the closing
            // handler.
            if (showFlag)
            {
                closeCamera();
            }
        }
        private void closeCamera()
        {
            try
            {
                // Same address conversion as openCamera, so CloseCamera gets the ip and port pair
                // that opened the stream.
                System.Net.IPAddress ipAddr = System.Net.IPAddress.Parse(cameraIP);
                Int64 ipaddr = ipAddr.Address;
                uint ip = (uint)ipaddr;
                int ret = CloseCamera(ip, port);
                // After clearing, another close without a new start fails in IPAddress.Parse and
                // its message is shown.
                cameraIP = "";
            }
            catch (System.Exception ex)
            {
                
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 自动调用此函数，将视频信息显示到panel面板上。因为无法知道具体什么时候调用，所以不能设置停止标志
        /// </summary>
        /// <param name="outptr"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        unsafe private int drawImageCallBack(byte* outptr, int width, int height)
        {
            // The frame arrives as packed 3-byte pixels, width * height * 3 bytes: a 640 by 480
            // frame is 921,600 bytes, copied into a managed array so the bitmap is filled from
            // managed memory.
            Size size = new Size(width, height);
            int len = width * height * 3;
            byte[] rgbValues = new byte[len];//存储待生成成位图图片每个像素值
            for (int i = 0; i < rgbValues.Length; i++)
            {
                rgbValues[i] = outptr[i];
            }
            bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);//初使化Bitmap图片

            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);//锁定区域，即整个图像
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);//锁定位图
            IntPtr ptr = bmpData.Scan0;//获取位图首地址
            Marshal.Copy(rgbValues, 0, ptr, len);//赋值
                        
            bmp.UnlockBits(bmpData);//解除锁定
            // Flip X followed by a 180-degree turn equals a vertical flip: rows end up reversed
            // top to bottom and columns keep their order.
            bmp.RotateFlip(RotateFlipType.RotateNoneFlipX);
            bmp.RotateFlip(RotateFlipType.Rotate180FlipNone);

            bool addFlag = true;
            // The first frame creates the fill-docked PictureBox and adds it to panView; later
            // frames only swap its Image.
            if (pic == null)
            {
                pic = new PictureBox();
                pic.Dock = DockStyle.Fill;
            }
            else addFlag = false;
            setPicImage(bmp);
            if (addFlag)
            {
                addPicToView();
                addFlag = false;
            }
            return 0;
        }
        private void setPicImage(Bitmap frame)
        {
            try
            {
                // Once the picture box is on the form, its image is swapped on the form's thread,
                // and the frame it showed before is released.
                if (pic.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate { setPicImage(frame); });
                }
                else
                {
                    Image old = pic.Image;
                    pic.Image = frame;
                    if (old != null)
                        old.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }
        private delegate void AddPicDelegate();
        private void addPicToView()
        {
            // Callbacks run off the UI thread, so the add is re-run through Invoke on the form's
            // thread.
            if (panView.InvokeRequired)
            {
                AddPicDelegate dd = addPicToView;
                this.Invoke(dd);
            }
            else
            {
                panView.Controls.Add(pic);
            }
        }
       
        private void moveTrackBarPtn()
        {
            // The current marker moves left from the right end by totalStep * scale: with 10.9
            // pixels per step and totalStep 6 that is 65.4, rounded to 65 pixels.
            int mLen = Convert.ToInt32(totalStep * oneStepWitd);
            ptbCurrentPiont.Location = new Point(this.labTrackBar.Location.X + this.labTrackBar.Width - mLen - this.ptbCurrentPiont.Width/2, this.ptbCurrentPiont.Location.Y);
            System.Console.WriteLine((totalStep * oneStepWitd).ToString());
        }

        /// <summary>
        /// 调焦
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReduceStep_Click(object sender, EventArgs e)
        {
            try
            {
                if (tbManualSteps.Text.Trim() != null && tbManualSteps.Text.Trim() != "")
                {
                    int step = Convert.ToInt32(tbManualSteps.Text.Trim());
                    
                    // The step is added first and undone if the sum passes the range span: with
                    // span 40, totalStep 39 and step 3, 42 is rejected, totalStep stays 39, and
                    // the motor is not called.
                    totalStep += step;
                    if (totalStep > (rangeMaxNum - rangeMinNum))
                    {
                        totalStep -= step;
                        MessageBox.Show("out of range !", "Message");
                        return;
                    }
                    // Motor and marker move only after the range check; marking the point unsaved
                    // makes the closing handler ask to save.
                    SetCameraMotorByHand(0, step);
                    moveTrackBarPtn();
                    isSaved = false;
                    isClose = false;
                }
                else
                {
                    MessageBox.Show("input a number !", "Steps");
                    return;
                }
            }
            catch (System.Exception ex)
            {
                
                MessageBox.Show(ex.Message);
            }
           
        }

        private void btnRaiseStep_Click(object sender, EventArgs e)
        {
            try
            {
                // The opposite of Move: the step is taken back from totalStep, refused below 0,
                // and the motor and marker move the other way.
                int step = Convert.ToInt32(tbManualSteps.Text.Trim());
                totalStep -= step;
                if (totalStep < 0)
                {
                    totalStep += step;
                    MessageBox.Show("out of range !", "Message");
                    return;
                }
                SetCameraMotorByHand(1, step);
                moveTrackBarPtn();
                isSaved = false;
                isClose = false;
            }
            catch (System.Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 设置增减按钮状态，增减按钮默认开启的
        /// </summary>
        private void chargeScanBtnStatus()
        {
            // Move is enabled only while the steps box has text.
            if (tbManualSteps.Text.Trim() == "" || tbManualSteps.Text.Trim() == null)
            {
                btnReduceStep.Enabled = false;
            }
            else
            {
                btnReduceStep.Enabled = true;
            }
        }
        /// <summary>
        /// 启动自动对焦
        /// </summary>
        private void startAutoScan()
        {
            try
            {
                // A nonzero return is shown as a raw code; on 0 the button text and flag switch to
                // the running state until setAutoBtn resets them.
                int ret = StartCameraAutoFocus();
                if (ret != 0)
                {
                    // No completion callback follows a failed start: the overlay and the zoom
                    // combo are reset here.
                    setAutoBtn(ret);
                    MessageBox.Show("ret =" + ret);
                }
                else
                {
                    btnAutoScan.Text = "Stop Auto Scan";
                     autoFocusFlag = true;                }
            }
            catch (System.Exception ex)
            {
                setAutoBtn(-1);
                MessageBox.Show(ex.Message);
            }
           
        }
        /// <summary>
        /// 停止自动对焦
        /// </summary>
        private void stopAutoScan()
        {
            // The stop result is checked the same way; the UI state is reset later by the
            // completion callback.
            int ret = StopCameraAutoFocus();
            if (ret != 0)
                MessageBox.Show("ret =" + ret);
        }
        /// <summary>
        /// 显示清晰度值
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        unsafe private int showSharpnessCallBack(int* data)
        {
            // The library passes ten ints; they are copied into a managed array so the UI thread
            // never reads through the native pointer.
            int[] mdata = new int[10];
            for (int i = 0; i < 10; i++)
            {
                mdata[i] = data[i];
            }
            showSharpness(mdata);
            return 0;
        }
        unsafe public delegate int DrawImageCallBack(byte* outptr, int width, int height);
        public unsafe delegate int ShowSharpnessCallBack(int* data);
        

        private delegate void showSharpnessDelegate(int[] data);
        private void showSharpness(int[] data)
        {
            try
            {
                // Invoke waits for the labels to update; an exception there is written to the
                // console instead of reaching the native caller.
                if (this.InvokeRequired)
                {
                    showSharpnessDelegate dd = delegate(int[] data1)
                    {
                        setFocusValue(data1);
                    };
                    this.Invoke(dd, new object[] { data });
                }
                else
                {
                    setFocusValue(data);
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }
        private void setFocusValue(int[] data)
        {
            // Index 4 is the current value and index 5 the best value; both are shown as absolute
            // values.
            this.labCurSharpnessValue3.Text = Math.Abs(data[4]).ToString();
            this.labMaxSharpnessValue3.Text = Math.Abs(data[5]).ToString();
            if (data[5] != 0)
            {
                // Percent is current over best, truncated toward zero: 450 of 600 gives 75%. A
                // best value of 0 shows 0% instead of dividing.
                int per = (int)((double)data[4] / (double)data[5] * 100);
                this.labPercentValue3.Text = Math.Abs(per) + "%";
            }
            else
            {
                this.labPercentValue3.Text = "0%";
            }
        }
        private unsafe void btnCalibrate_Click(object sender, EventArgs e)
        {
            try
            {
                // Both bounds must be non-empty; a non-number throws and its message is shown.
                string from = tbFocusStrokeFrom.Text.Trim();
                string to = tbFocusStrokeTo.Text.Trim();
                if (from != "" && to != "")
                {
                    int fromInt = Convert.ToInt32(from);
                    int toInt = Convert.ToInt32(to);
                    // GetStroke returns 0 on success; any other value is shown as an error number.
                    int ret = GetStroke(fromInt, toInt);
                    if (ret == 0)
                        MessageBox.Show("Success");
                    else
                    {
                        MessageBox.Show("Error number:" + ret);
                    }
                }
                else
                {
                    MessageBox.Show("Please input the steps!");
                }
            }
            catch (System.Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 判断手动调焦控件值有效性
        /// </summary>
        private void chargeBtnCalibreate()
        {
            
            string strokeFrom = tbFocusStrokeFrom.Text.Trim();
            string strokeTo = tbFocusStrokeTo.Text.Trim();
            if (Regex.IsMatch(strokeFrom, @"^\d+$") && Regex.IsMatch(strokeTo, @"^\d+$"))
            {
            }
            
        }
        /// <summary>
        /// 光学变倍最小值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbFocusStrokeFrom_TextChanged(object sender, EventArgs e)
        {
            chargeBtnCalibreate();
        }
        /// <summary>
        /// 清楚清晰度值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears the sharpness values held by the library.
            Clearsharpness();
        }
        /// <summary>
        /// 显示帮助按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Help.txt next to the executable is opened with its associated program; if it
                // cannot be opened, the exception message is shown.
                string path = Application.StartupPath;

                string filePath = path + @"\Help.txt";
                Process.Start(filePath);
            }
            catch (System.Exception ex)
            {
                
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 光学变倍值点发生改变时，清晰度值或消失
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts only while showing: the auto group is disabled and isSaved set before the new
            // range and aperture are sent.
            if (showFlag)
            {
                isAutoFocus = true;
                isSaved = true;
                gpbAutoScan.Enabled = false;
                btnZoomValueChanged();
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            DialogResult MsgBoxResult;
            MsgBoxResult = MessageBox.Show("This action will  reset the point , continue ?", "Warning", MessageBoxButtons.YesNo);
            if (MsgBoxResult == System.Windows.Forms.DialogResult.Yes)
            {
                // Sends 3 with rangeMinNum to the motor call, then resets totalStep to 0 and puts
                // the current marker back at the right end; the preset marker takes the current
                // marker's old place.
                SetCameraMotorByHand(3, Convert.ToInt32( rangeMinNum));
                totalStep = 0;
                this.ptbPresetPiont.Location = this.ptbCurrentPiont.Location;
                this.ptbCurrentPiont.Location = new Point(this.labTrackBar.Location.X + this.labTrackBar.Width - this.ptbCurrentPiont.Width/2 -2, this.ptbCurrentPiont.Location.Y);
                // The restarted point counts as unsaved, so closing will ask to save.
                isSaved = false;
                isClose = false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DialogResult MsgBoxResult;
            MsgBoxResult = MessageBox.Show("Save current piont ?", "Confirm", MessageBoxButtons.YesNo);
            if (MsgBoxResult == System.Windows.Forms.DialogResult.Yes)
            {
                // Saves the offset from the reference: with rangeMinNum 330, totalStep 12 and
                // Eeprom 350 it sends -8.
                int ret = SaveManualFocusResult(Convert.ToInt32(rangeMinNum) + totalStep - Eeprom);

                if (ret == 0)
                {
                    // On success the old-point and preset markers jump to the current marker, and
                    // Eeprom becomes rangeMinNum + totalStep, 342 in that example, so the next
                    // save is measured from here.
                    this.ptbOldFocusPiont.Location = new Point(this.ptbCurrentPiont.Location.X, this.ptbOldFocusPiont.Location.Y);
                    this.ptbPresetPiont.Location = this.ptbCurrentPiont.Location;
                    this.gpbAutoScan.Enabled = true;
                    isSaved = true;
                    isAutoFocus = true;
                    isClose = true;
                    Eeprom = totalStep + Convert.ToInt32( rangeMinNum);
                    MessageBox.Show("Save success", "Message");
                }
                else
                {
                    MessageBox.Show("Save flied", "Message");
                }
            }
        }

        private void btnSetRange_Click(object sender, EventArgs e)
        {
        }

        private void SetRange(float curZoom)
        {
            // Same zoom-to-range table as btnZoomValueChanged, chosen by the float's text. This
            // overload takes a float, so calls with a float bind here rather than to the native
            // SetRange(int).
            int range_min = 0;
            int range_max = 0;
            switch (curZoom.ToString())
            {

                case "1": range_min = 330; range_max = 370; break;
                case "1.5": range_min = 910; range_max = 950; break;
                case "2": range_min = 1180; range_max = 1220; break;
                case "2.5": range_min = 1230; range_max = 1270; break;
                case "3": range_min = 1227; range_max = 1267; break;
            }
            if (Eeprom + rangeNumber > range_max)
            {
                rangeMaxNum = range_max;
            }
            else
            {
                rangeMaxNum = rangeNumber;
            }
            if(Eeprom - rangeNumber >= range_min)
            {
                rangeMinNum = rangeNumber;
            }else
            {
                rangeMinNum = range_min;
            }
        }

        private void txbRange_TextChanged(object sender, EventArgs e)
        {
            // Range box: non-digits and values below 1 revert to oldRangeNumber; an accepted value
            // becomes the new revert target.
            string range = txbRange.Text;
            if (txbRange.Text != null &&  txbRange.Text.Trim()!= "")
            {
                if (Regex.IsMatch(range, "^[0-9]*$"))
                {
                    if (Eeprom - Convert.ToInt32(range.Trim()) < 0 && Eeprom + Convert.ToInt32(range.Trim()) > this.maxOffset)
                    {
                        txbRange.Text = oldRangeNumber;
                        MessageBox.Show("Out of range !", "Offset");
                    }
                    else if (Convert.ToInt32(range.Trim()) < 1)
                    {
                        txbRange.Text = oldRangeNumber;
                        MessageBox.Show("Must be greater than 0 !", "Offset");
                    }
                    else
                        oldRangeNumber = range;
                }
                else
                {
                    txbRange.Text = oldRangeNumber;
                }
            }
            else
                txbRange.Text = "";

        }

        private void txbRange_FontChanged(object sender, EventArgs e)
        {
            // Runs whenever the range box's font changes.
            MessageBox.Show("Focuse Changed!");
        }

        

        private void tbManualSteps_TextChanged(object sender, EventArgs e)
        {
            // The steps box accepts only a whole number from 1 to the range span. An accepted
            // value goes to the library through setstep and becomes the revert target; anything
            // else restores oldNumber, which raises this handler again on the restored text.
            string step = this.tbManualSteps.Text;
            if (this.tbManualSteps.Text != null && this.tbManualSteps.Text.Trim() != "")
            {
                if (Regex.IsMatch(step, "^[0-9]*$"))
                {
                    if (Convert.ToInt32(step.Trim()) > 0)
                    {
                        if (Convert.ToInt32(step.Trim()) <= rangeMaxNum - rangeMinNum)
                        {
                            setstep(Convert.ToInt32(step.Trim()));

                            oldNumber = step;
                        }
                        else
                        {
                            this.tbManualSteps.Text = oldNumber;
                            MessageBox.Show("out of range!", "Steps");
                        }
                    }
                    else
                    {
                        this.tbManualSteps.Text = oldNumber;
                        MessageBox.Show("Must be greater than 0!", "Steps");
                    }
                }
                else
                {
                    tbManualSteps.Text = oldNumber;
                }
            }
            else
                tbManualSteps.Text = "";
        }
        /// <summary>
        /// 显示等待界面
        /// </summary>
        private void ShowWaiting()
        {
            // A new overlay is made for each scan; the black background with a black
            // TransparencyKey leaves only the non-black parts visible.
            showWait = new ShowIcon(this);
            showWait.BackColor = Color.Black;
            showWait.ShowInTaskbar = false;
            showWait.TransparencyKey = Color.Black;
            showWait.TopLevel = true;
            int h = this.panView.Height;
            // Placed at panView's bottom-right, 3 pixels from the right and 8 from the bottom,
            // measured from the panel's size plus its own location, then converted to screen
            // coordinates for the top-level overlay.
            System.Drawing.Point panPoint = this.panView.PointToScreen(new System.Drawing.Point(this.panView.Location.X + this.panView.Width - showWait.Width - 3,
                this.panView.Location.Y + h - showWait.Height - 8));
            showWait.StartPosition = FormStartPosition.Manual;
            showWait.Location = panPoint;
            showWait.Show();
        }
        private void ShowWaingClose()
        {
            // Also called from the completion callback's thread, so it reposts itself with
            // BeginInvoke, which does not wait; the null check makes repeated calls do nothing.
            if (this.InvokeRequired)
            {
                MethodInvoker mi = delegate
                {
                    ShowWaingClose();
                };
                this.BeginInvoke(mi);
            }
            else
            {
              
                if (showWait != null)
                {
                    showWait.Close();

                    showWait = null;

                    GC.Collect();
                }
            }
        }

        private void cbzoom2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The zoom comes from the manual tab's combo text: "3X" becomes 3; with no zoom chosen
            // the message is shown and nothing is set.
            float cameraZoom;
            try
            {
                cameraZoom = (float)Convert.ToDouble(this.cbzoom2.Text.Replace("X", ""));
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            if (this.txbRange.Text.Trim() == null || this.txbRange.Text.Trim() == "")
            {
                this.txbRange.Text = this.oldRangeNumber;
                MessageBox.Show("input a number!", "Offset");
            }
            else
            {
                int range1 = Convert.ToInt32(this.txbRange.Text);
                this.rangeNumber = range1;
                // A result of 0 or more is taken as the new reference position; a negative one is
                // reported as failure. The manual panel is disabled while SetZoomByHand runs and
                // re-enabled after either result.
                pnlManual.Enabled = false;
                int ret = SetZoomByHand( cameraZoom, range1);
                if (ret >= 0)
                {
                    Eeprom = ret;
                    oldEeprom = Eeprom;
                    // Range around the reference: min is Eeprom - range, or 10 when that is not
                    // above 0; max is Eeprom + range capped at maxOffset. With Eeprom 350 and
                    // range 20 this gives 330 and 370 when maxOffset is at least 370.
                    this.rangeMinNum = Eeprom - rangeNumber > 0 ? (Eeprom - rangeNumber) : 10;
                    
                    this.rangeMaxNum = Eeprom + rangeNumber > maxOffset ? maxOffset : Eeprom + rangeNumber;
                    // Markers are redrawn from the new range with the same formula as
                    // initManualPanel; totalStep restarts at 0 with the current marker at the
                    // right end.
                    oneStepWitd = (float)labTrackBar.Width / (rangeMaxNum - rangeMinNum);
                    float originDivPoint =(rangeMaxNum - (float)Eeprom) * oneStepWitd;
                    int originDivInt = Convert.ToInt32(originDivPoint);
                    this.ptbOldFocusPiont.Location = new Point(this.labTrackBar.Location.X +originDivInt - this.ptbOldFocusPiont.Width/2, this.ptbOldFocusPiont.Location.Y);
                    this.ptbPresetPiont.Location = new Point(this.ptbOldFocusPiont.Location.X, this.ptbPresetPiont.Location.Y);
                    this.ptbCurrentPiont.Location = new Point(this.labTrackBar.Location.X + this.labTrackBar.Width - this.ptbCurrentPiont.Width/2 -2, this.ptbCurrentPiont.Location.Y);
                    totalStep = 0;
                    MessageBox.Show("Success!", "Message");
                    pnlManual.Enabled = true;
                }
                else
                {
                    MessageBox.Show("Failed!", "Message");
                    pnlManual.Enabled = true;
                }
            }
        }

        private void tbUserName_TextChanged(object sender, EventArgs e)
        {
            // A forbidden character in the trimmed name brings a warning, and the last character
            // is dropped on the assumption that it was the one just typed.
            string userName = this.tbUserName.Text.Trim();
            if (userName != null && userName != "")
            {
                if (Regex.IsMatch(userName, @"[\\/:*?""<>|\s-=\+\[\]\{\}]"))
                {
                    MessageBox.Show("Forbidden character", "Message");
                    this.tbUserName.Text = userName.Substring(0, userName.Length - 1);
                }
            }
            
        }

        private void tbPassword_TextChanged(object sender, EventArgs e)
        {
            // Same forbidden-character rule as the user name box, applied to the trimmed password.
            string passWord = this.tbPassword.Text.Trim();
            if (passWord != null && passWord != "")
            {
                if (Regex.IsMatch(passWord, @"[\\/:*?""<>|\s-=\+\[\]\{\}]"))
                {
                    MessageBox.Show("Forbidden character", "Message");
                    this.tbPassword.Text = passWord.Substring(0, passWord.Length - 1);
                }
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Checks the address as it is typed and restores tempIps on any bad edit. Digits and
            // dots only, at most four parts, each at most three digits and 255; only the last part
            // may be empty, so 192.168. is accepted while 192..1 is not. Accepted text becomes the
            // new tempIps.
            string ip = this.txbCameraIP.Text.Trim();
            if (ip != null && ip !="")
            {
                if (Regex.IsMatch(ip, "^[0-9.]*$"))
                {
                    if (ip.Contains("."))
                    {
                        int i = 0;
                        
                        string[] ipString = ip.Split('.');
                        
                        if (ipString.Length >= 5)
                        {
                            this.txbCameraIP.Text = tempIps;
                            return;
                        }
                        foreach(string str in ipString)
                        {
                            
                            if (i == ipString.Length - 1)
                            {
                                if (str.Equals("")){
                                    tempIps = ip;
                                    return;
                                }
                                if (Convert.ToInt32(str) > 255 || str.Length > 3){
                                    this.txbCameraIP.Text = tempIps;
                                    return;
                                }
                            }
                            if (str.Equals("")){
                                this.txbCameraIP.Text = tempIps;
                                return;
                            }
                            if (Convert.ToInt32(str) > 255 || str.Length > 3)
                            {
                                this.txbCameraIP.Text = tempIps;
                                return;
                            }
                            i++;

                            
                        }
                    }
                    else
                    {
                        
                        // Without a dot the whole text is the first part: 256 or four digits
                        // restores the previous text.
                        if (Convert.ToInt32(ip) > 255 || ip.Length > 3)
                        {
                            this.txbCameraIP.Text = tempIps;
                            return;
                        }
                    }
                    tempIps = ip;
                }
                else
                {
                    this.txbCameraIP.Text = tempIps;
                }
            }
               
        }

        private void tbPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter starts the stream when the password is non-empty; the login fields are
            // disabled while showing, so this path can only start.
            if (e.KeyChar == '\r')
            {
                if (tbPassword.Text.Trim() != null && tbPassword.Text != "")
                {
                    btnShow_Click(this, new System.EventArgs());
                }
                else
                {
                    MessageBox.Show("Input password!", "Warning");
                }
            }
        }

        private void tbUserName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same Enter handling as the password box, checked against the user name.
            if (e.KeyChar == '\r')
            {
                if (tbUserName.Text.Trim() != null && tbUserName.Text != "")
                {
                    btnShow_Click(this, new System.EventArgs());
                }
                else
                {
                    MessageBox.Show("Input username!", "Warning");
                }
            }
        }

        private void tbCameraPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same Enter handling, checked against the port text.
            if (e.KeyChar == '\r')
            {
                if (tbCameraPort.Text.Trim() != null && tbCameraPort.Text != "")
                {
                    btnShow_Click(this, new System.EventArgs());
                }
                else
                {
                    MessageBox.Show("Input port!", "Warning");
                }
            }
        }

        private void txbCameraIP_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter in the address box starts the stream; validateStart reports bad input.
                btnShow_Click(this, new System.EventArgs());
                
            }
        }

        private void groupBox1_Paint(object sender, PaintEventArgs e)
        {
            
            // Fills the whole box with the form's background colour, painting over its border.
            e.Graphics.Clear(this.BackColor);
            
        }

        private void panView_Paint(object sender, PaintEventArgs e)
        {

        }
    }
    #region---------------------------插件引入的方法-----------------------------------
    unsafe public partial class AutoFocusTool : Form
    {
        /// <summary>
        /// 打开摄像机
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "OpenCamera")]
        public static extern unsafe int OpenCamera(UInt32 ip, Int32 port,int httpport, byte* userName, byte* password);
        /// <summary>
        /// 关闭摄像机
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "CloseCamera")]
        public static unsafe extern int CloseCamera(UInt32 ip, Int32 port);

        /// <summary>
        /// 手动调焦调用此函数，设置每一步之间的步数
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "SetCameraMotorByHand")]
        public static extern int SetCameraMotorByHand(int isLeft, int step);

        /// <summary>
        /// 启动自动对焦
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "StartCameraAutoFocus")]
        public static extern int StartCameraAutoFocus();

        /// <summary>
        /// 停止自动对焦
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "StopCameraAutoFocus")]
        public static extern int StopCameraAutoFocus();

        /// <summary>
        /// 当摄像机启动显示真是监控效果后，自动对焦，线程回调该方法
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "RegisterCallbacks")]
        public static extern int RegisterCallbacks(DrawImageCallBack drawImage, ShowSharpnessCallBack ShowSharpness, EnableStartAutoScanCallBack enableStartAutoScan,ShowFocusRangeCallBack showFocusRange);
        /// <summary>
        /// 光学变倍添加权值，设置调焦范围
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "SetApertureByHand")]
        public static extern int SetApertureByHand(float aperturesize);

        /// <summary>
        /// 手动设置速度
        /// </summary>
        /// <param name="MinPos"></param>
        /// <param name="MaxPos"></param>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "GetStroke")]
        public static extern int GetStroke(int MinPos,int MaxPos);

        /// <summary>
        ///清除清晰度
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "Clearsharpness")]
        public static extern void Clearsharpness();

        /// <summary>
        ///接口功能：手动调焦开始调用回调
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "startmanualfocus")]
        public static extern unsafe int startmanualfocus(float* zoom, int* currage, int* currstep, int* curfocuspos, int* maxoffset);

        /// <summary>
        ///接口功能：保存当前手动调焦位置
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "SaveManualFocusResult")]
        public static extern int SaveManualFocusResult(int step);

        /// <summary>
        ///接口功能：设置手动调焦起始位置
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "setstep")]
        public static extern int setstep(int step);

        /// <summary>
        ///接口功能：设置调焦范围
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "SetRange")]
        public static extern int SetRange( int radius);

        /// <summary>
        ///接口功能：获取手动对焦参数
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "getautopara")]
        public static extern unsafe int getautopara(float* curzoom,int* frompos,int* topos);

        /// <summary>
        ///光学变倍
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("autofocus.dll", EntryPoint = "SetZoomByHand")]
        public static extern int SetZoomByHand(float zoom, int radius);
        
    }

    #endregion
}
