/*
 * Runs a maximized login form that collects a server, credentials, a domain type and an access
 * method, connects to a domain server and saves those choices for the next start. Each constructor
 * calls initPage to fill the lists and set images and window bounds. The Load event then runs
 * initData, which restores values from ServerConfig.xml, SystemConfig.xml and LoginDomainType.xml
 * and, in auto-login mode, calls Login at once. Login validates the input, resolves host names,
 * writes connection settings into the shared Environments state and runs
 * GetDomainP2PInforBeforeLogin on a worker thread while Environments.StartLoad runs. The worker's
 * result in _getP2PInforRet decides whether SystemUtil.LoginSystem is tried, and
 * DealAfterLoginDomainSuccess persists the settings and sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.Common.Properties;
using System.Threading;
using Veltario.NVR.OptimusPrime.Base;
using System.Drawing;
using Microsoft.Win32;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.I18N;
using Veltario.NVR.VersionManager;

namespace Veltario.NVR.Common.Forms
{
    public partial class LoginWindowForSMR : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// Form passed to the auto-login constructor. Failed auto-login paths center this window
        /// over it using its Width and Height. The interactive constructor leaves it null, and
        /// every use sits on an auto-login path.
        /// </summary>
        private System.Windows.Forms.Form mainForm;
        private System.Windows.Forms.Timer _waitDoMainOnline;
        /// <summary>
        /// Value returned by UserName. It is set from SystemConfig.xml when isCheck is true, from
        /// the constructor argument during auto-login, and from the text box on every Login call.
        /// </summary>
        private string _userName;

        /// <summary>
        /// These hold the values passed to the auto-login constructor. Login later overwrites
        /// password and domainIP; domainIP then holds the resolved address that the worker thread
        /// and DealAfterLoginDomainSuccess read.
        /// </summary>
        private string userName = "";
        private string password = "";
        private string domainIP = "";
        /// <summary>
        /// Holds the host name when the server was entered as a name rather than an IP address, and
        /// is reset to empty in initData and Login. LoginSystem receives it, and the saved
        /// auto-login settings prefer it to the resolved address.
        /// </summary>
        private string ddns = "";
        /// <summary>
        /// Set only by the auto-login constructor. Resolution, connection or login failures clear
        /// it, so the form then behaves as an ordinary interactive login.
        /// </summary>
        private bool autoLoginFlag = false;
        /// <summary>
        /// When true, initData prefills the user name and the decrypted password from
        /// SystemConfig.xml.
        /// </summary>
        private bool isCheck = false;

        public string UserName
        {
            get { return _userName; }
        }

        /// <summary>
        /// Creates the interactive form. Any exception during setup is logged and swallowed, so the
        /// caller still gets an instance even if initPage stopped partway.
        /// </summary>
        public LoginWindowForSMR(bool check)
        {
            try
            {
                InitializeComponent();
                FontUtil.InitFont(this);
                isCheck = check;
                initPage();
            }
            catch (Exception ee)
            {
                Outputer.WriteLog("aa", ee);
            }
        }

        /// <summary>
        /// Creates the form for auto-login. autoLoginFlag is assigned before initPage because
        /// initPage uses it to decide whether to set MaximizedBounds. The credentials and mainForm
        /// are stored afterwards and are used only once Load runs initData.
        /// </summary>
        public LoginWindowForSMR(string userName, string password, string domainIP, bool autoLoginFlag, Form mainForm)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            this.autoLoginFlag = autoLoginFlag;
            initPage();
            this.userName = userName;
            this.password = password;
            this.domainIP = domainIP;
            this.mainForm = mainForm;
        }

        /// <summary>
        /// Runs once from each constructor, before the form is shown.
        /// </summary>
        private void initPage()
        {
            if (VersionInfor.NoBrand)
                this.lblRights.Visible = false;

            // DisplaySettingsChanged is a static event, so it keeps a reference to this form until
            // LoginWindowForSMR_FormClosing removes the handler.
            SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            this.FormClosing += new FormClosingEventHandler(LoginWindowForSMR_FormClosing);

            // InitAccessMethodSelectlist selects index 0, which Login maps to Direct, and disables
            // the port box to match that choice.
            InitAccessMethodSelectlist();
            InitDomainTypeSelectlist();

            if (Environments.SeriesName == "VMS" || Environments.SeriesName == "NVR")
            {
                this.ptbWord.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.login_word__vms;
            }
            else if (Environments.SeriesName == "CMS")
            {
                this.ptbWord.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.login_word_cms;
            }

            // For series other than SMR and NVR, and only when not auto-logging in, maximizing is
            // limited here. A locked environment uses the full screen bounds; otherwise the
            // working area is used so the taskbar stays visible.
            if (Environments.SeriesName != "SMR" && Environments.SeriesName != "NVR" && !autoLoginFlag)
            {
                if (!Environments.IsLocked)
                    this.MaximizedBounds = Screen.FromControl(this).WorkingArea; //maximized without taskbar
                else
                    this.MaximizedBounds = Screen.FromControl(this).Bounds;
            }

            // On SMR the access method row is hidden and disabled. cbbAccessMothed keeps index 0
            // unless initData restores another index from LoginDomainType.xml.
            if (Environments.SeriesName == "SMR")
            {
                this.lblAccessMethod.Visible = false;
                this.cbbAccessMothed.Visible = false;
                this.cbbAccessMothed.Enabled = false;
            }

            // Centers the credential panel horizontally on the current form width. With the
            // designer width of 1280 and a panel width of 1196, Left = (1280 - 1196) / 2 = 42.
            panel1.Left = (this.Width - panel1.Width) / 2;

            pnlMain.BackColor = System.Drawing.Color.FromArgb(118, 173, 208);
        }

        /// <summary>
        /// Native unlock call from lockup.dll. CloseLoginWindow calls it together with
        /// OSUtil.IftNVRUnLockup just before ending the process.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("lockup.dll")]
        public static extern int IftNVRUnLockup();

        /// <summary>
        /// Offers only VMS and SCC. Login and btnSearch_Click compare the selected text with "VMS"
        /// to set Environments.Connect2VMS, and the text is saved to LoginDomainType.xml, so these
        /// strings must stay in step with those checks.
        /// </summary>
        private void InitDomainTypeSelectlist()
        {
            this.cbbDomainType.Items.Clear();
            this.cbbDomainType.Items.Add("VMS");
            this.cbbDomainType.Items.Add("SCC");
            this.cbbDomainType.SelectedIndex = 0;
        }

        /// <summary>
        /// Login maps index 0 to AccessServerType.Direct and any other index to Internet. The
        /// index, not the localized text, is what gets saved, so the order of these two items must
        /// not change.
        /// </summary>
        private void InitAccessMethodSelectlist()
        {
            this.cbbAccessMothed.Items.Clear();
            this.cbbAccessMothed.Items.Add(Adapter.GetValue("LI_LBL_DIRECTLY_ACCESS"));
            this.cbbAccessMothed.Items.Add(Adapter.GetValue("LI_LBL_INTERNET_PORT_FORWARD"));
            this.cbbAccessMothed.SelectedIndex = 0;
            this.txtPort.Enabled = false;
        }

        /// <summary>
        /// When the display configuration changes, the primary screen's working area becomes both
        /// the maximum size and the current size.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            this.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
            this.Size = this.MaximumSize;
        }

        /// <summary>
        /// Undoes initPage's subscription; removal matches delegates by target and method, so a new
        /// delegate instance works. It also stops and disposes the timer if one exists, unregisters
        /// this module from Environments and disposes the child controls through GCUtil.
        /// </summary>
        private void LoginWindowForSMR_FormClosing(object sender, FormClosingEventArgs e)
        {
            SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingsChanged);
            if (_waitDoMainOnline != null)
            {
                TimerUtil.Stop(_waitDoMainOnline);
                _waitDoMainOnline.Dispose();
            }
            Environments.RemoveSendModule(this);
            GCUtil.DisposeControl(this);
        }

        /// <summary>
        /// Restores saved state after the form loads, in this order: the server list, the captions,
        /// the auto-login values, the isCheck credentials, the domain type, access method and port,
        /// then the auto-login checkbox. The auto-login attempt comes last, so it sees every
        /// restored value.
        /// </summary>
        private void initData()
        {
            ddns = "";
            if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
            {
                // For SMR and NVR the Cancel button stops closing the dialog by itself. Its click
                // goes through CloseLoginWindow, which starts the shutdown flow for these series.
                btnCancel.DialogResult = DialogResult.None;
            }
            this.cbbServers.Items.Clear();
            int lastIndex = 0;
            string configFile = FileManager.GetUserConfigFileName("ServerConfig.xml");
            XmlNodeInfor nodesServer = XmlUtil.GetNode(configFile, "Domain");
            if (nodesServer != null)
            {
                if (nodesServer.Properties.ContainsKey("selected"))
                    lastIndex = Convert.ToInt32(nodesServer.Properties["selected"]);
                else
                    lastIndex = 0;
                // Each child node becomes a DomainInfor built from its ip and name attributes. The
                // combo box holds these objects, and Login reads DomainIp back from SelectedItem.
                foreach (XmlNodeInfor nodeServer in nodesServer.ChildNodes)
                {
                    XmlNodeInfor node = nodeServer;
                    DomainInfor d = new DomainInfor();
                    d.DomainIp = node.Properties["ip"];
                    d.DomainName = node.Properties["name"];
                    if (d != null)
                        this.cbbServers.Items.Add(d);
                }
            }
            if (this.cbbServers.Items.Count > 0)
            {
                // The saved index is clamped to the list. For example, selected="4" with only
                // three stored servers falls back to index 0.
                this.cbbServers.SelectedIndex = lastIndex < this.cbbServers.Items.Count ? lastIndex : 0;
            }
            LoadLanguage();
            // In auto-login mode the constructor's values fill the form. cbbServers receives the
            // address only as text, because Login's auto-login branch reads the domainIP field,
            // not the combo box.
            if (autoLoginFlag)
            {
                this.txbUserName.Text = userName;
                _userName = userName;
                this.txbPassword.Text = password;
                this.cbbServers.Text = domainIP;
            }

            //取兩者都需要登錄時使用的用戶名和密碼
            if (isCheck)
            {
                // Reads the stored user name and protected password. Any failure while reading or
                // decrypting is ignored, so the fields stay as they were. Checking chkboxRmbPass
                // also checks chkSaveAccount through its CheckedChanged handler.
                try
                {
                    string fileName = FileManager.GetUserConfigFileName("SystemConfig.xml");
                    FileInfo fileInfo = new FileInfo(fileName);
                    if (fileInfo.Exists)
                    {
                        XmlNodeInfor info = new XmlNodeInfor();
                        info = XmlUtil.GetNode(fileName, "clientUserName");
                        if (info != null)
                        {
                            txbUserName.Text = info.NodeValue;
                            _userName = txbUserName.Text;
                        }

                        info = XmlUtil.GetNode(fileName, "clientUserPwd");
                        if (info != null)
                        {
                            txbPassword.Text = CryptographyUtil.UnprotectText(info.NodeValue);
                            chkboxRmbPass.Checked = true;
                        }
                    }
                }
                catch { }
            }

            #region revert domain type (VMS/SCC/NVR) and access method(Direct/Internet)
            // This file holds three nodes: LoginDomainType, AccessMethod and Port.
            // DealAfterLoginDomainSuccess creates or updates it after every successful login.
            string loginDomainTypeFile = FileManager.GetUserConfigFileName("LoginDomainType.xml");
            if (File.Exists(loginDomainTypeFile))
            {
                XmlNodeInfor loginDomainTypeNode = XmlUtil.GetNode(loginDomainTypeFile, "LoginDomainType");
                if (loginDomainTypeNode != null)
                {
                    // A stored "CMS" is mapped to "SCC" because the type list holds only VMS and
                    // SCC. Any other unknown value leaves the current selection unchanged.
                    string loginDomainTypeStr = loginDomainTypeNode.NodeValue;
                    if (loginDomainTypeStr == "CMS")
                        loginDomainTypeStr = "SCC";
                    if (this.cbbDomainType.Items.Contains(loginDomainTypeStr))
                    {
                        this.cbbDomainType.SelectedItem = loginDomainTypeStr;
                    }
                }

                // The port is restored whatever the access method. The box stays disabled unless
                // the restored access method index is non-zero, which fires
                // cbbAccessMothed_SelectedIndexChanged and enables it.
                XmlNodeInfor portNode = XmlUtil.GetNode(loginDomainTypeFile, "Port");
                if (portNode != null)
                {
                    string port = portNode.NodeValue;
                    this.txtPort.Text = port;
                }

                XmlNodeInfor accessMethodNode = XmlUtil.GetNode(loginDomainTypeFile, "AccessMethod");
                if (accessMethodNode != null)
                {
                    string accessMethodStr = accessMethodNode.NodeValue;
                    // The stored access method is an index and is applied only when it is below
                    // the item count of 2. The search button is shown only for index 0, the same
                    // rule as cbbAccessMothed_SelectedIndexChanged.
                    int accessMethodInt = Convert.ToInt32(accessMethodStr);
                    if (accessMethodInt < this.cbbAccessMothed.Items.Count)
                    {
                        this.cbbAccessMothed.SelectedIndex = accessMethodInt;
                        if (accessMethodInt == 0)
                        {
                            this.btnSearch.Visible = true;
                        }
                        else
                        {
                            this.btnSearch.Visible = false;
                        }
                    }
                }
            }
            else
            {
                // Without a saved file, the type defaults to SCC when Environments.IsCMS is set
                // and to VMS otherwise.
                if (Environments.IsCMS) this.cbbDomainType.SelectedIndex = 1;
                else this.cbbDomainType.SelectedIndex = 0;
            }
            #endregion

            string sysConfigPath = FileManager.GetUserConfigFileName("SystemConfig.xml");
            XmlNodeInfor node1 = XmlUtil.GetNode(sysConfigPath, "autoLogin");
            XmlNodeInfor nodeKillClient = XmlUtil.GetNode(sysConfigPath, "KillClient");
            // Auto-login is ticked only when the KillClient node exists, its isAutoLogin attribute
            // is true and the autoLogin node's value is true. A change fires
            // chkAutoLogin_CheckedChanged, which also updates both remember boxes and, when
            // clearing, writes autoLogin=False back to SystemConfig.xml.
            if (nodeKillClient != null)
            {
                bool isAutoLogin = Convert.ToBoolean(nodeKillClient.Properties["isAutoLogin"]);
                if (Convert.ToBoolean(node1.NodeValue) && isAutoLogin)
                {
                    chkAutoLogin.Checked = true;
                }
                else chkAutoLogin.Checked = false;
            }

            // An auto-login with an empty user name or password drops back to interactive mode and
            // centers the form over mainForm. Otherwise Login runs straight from the Load event.
            if (autoLoginFlag)
            {
                var password = this.txbPassword.Text;
                var username = this.txbUserName.Text;
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                {
                    this.autoLoginFlag = false;
                    chkAutoLogin.Checked = false;
                    this.WindowState = FormWindowState.Maximized;
                    // Center example: a 1920x1080 main form and a 1280x900 window give the
                    // location (1920/2 - 640, 1080/2 - 450) = (320, 90).
                    this.Location = new Point(mainForm.Width / 2 - this.Width / 2, mainForm.Height / 2 - this.Height / 2);
                }
                else
                    Login();
            }
        }

        /// <summary>
        /// Implements ILoadLanguage by taking every caption from Adapter. Field labels use
        /// InterpunctionType.None, and both footer labels get trailing spaces so their
        /// right-aligned text sits away from the edge.
        /// </summary>
        public void LoadLanguage()
        {
            lblPort.Text = Adapter.GetValue("GF_CONTROL_PORT", InterpunctionType.None);
            lblAccessMethod.Text = Adapter.GetValue("LI_LBL_ACCESS_MOTHED", InterpunctionType.None);
            lblDomainType.Text = Adapter.GetValue("NE_DGC_TYPE", InterpunctionType.None);
            lblDomain.Text = Adapter.GetValue("LBL_FCT_SERVER", InterpunctionType.None);
            lblUserName.Text = Adapter.GetValue("GF_CONTROL_USER_NAME", InterpunctionType.None);
            lblPassword.Text = Adapter.GetValue("GF_CONTROL_PASSWORD", InterpunctionType.None);
            btnSearch.Text = Adapter.GetValue("GF_CONTROL_SEARCH");
            btnLogin.Text = Adapter.GetValue("GF_CONTROL_LOGIN");
            // For SMR and NVR the Cancel button carries the shutdown caption, matching what
            // CloseLoginWindow does for those series.
            if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
                btnCancel.Text = Adapter.GetValue("LI_TMI_SHUTDOWN");
            else
                btnCancel.Text = Adapter.GetValue("GF_CONTROL_CANCEL");
            chkAutoLogin.Text = Adapter.GetValue("AL_CKB_AUTOLOGIN");
            chkboxRmbPass.Text = Adapter.GetValue("LBL_REMENBER_PASSWORD");
            chkSaveAccount.Text = Adapter.GetValue("LBL_REMENBER_USERNAME");
            lblRights.Text = Adapter.GetFormatValue("LBL_LF_RIGHT", "2013") + "                  ";
            lblVersion.Text = string.Format("Version: {0} {1}{2}                  ", Environments.SeriesName, Environments.VersionNum, Environments.ProductBuildDate);
            lblVersion.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Shared close path for the cancel handlers. SMR and NVR hand over, through reflection, to
        /// the main console manager's OpenClientShutdownInLoginForm, passing this form and null.
        /// Other series ask for confirmation first.
        /// </summary>
        private void CloseLoginWindow()
        {
            if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
            {
                ReflectionUtil.InvokeMethod(Environments.MainConsoleManager.GetType(), "OpenClientShutdownInLoginForm", Environments.MainConsoleManager, new object[] { this, null });
            }
            else
            {
                DialogResult dr = AlarmBox.Show(2061, AlarmType.YesNo);
                // On Yes, SendPulseWave is called with its errors ignored, both unlock calls run
                // and the process ends with exit code 0.
                if (dr.ToString().Equals("Yes"))
                {
                    try
                    {
                        SystemUtil.SendPulseWave("WindowsAction=Closed");
                    }
                    catch { }
                    int state = IftNVRUnLockup();
                    OSUtil.IftNVRUnLockup();
                    this.DialogResult = DialogResult.Cancel;
                    Environment.Exit(0);
                }
                else
                {
                    // On No, DialogResult is reset to None, which keeps the form open even though
                    // the designer gives btnCancel a DialogResult of Cancel.
                    this.DialogResult = DialogResult.None;
                }
            }
        }

        /// <summary>
        /// The worker in GetDomainP2PInforBeforeLogin writes this field, and Login reads it after
        /// Environments.StartLoad returns. Only the value 1 lets Login go on to the domain login.
        /// </summary>
        private int _getP2PInforRet = 0;
        /// <summary>
        /// Runs on the UI thread, from btnLogin_Click or from initData in auto-login mode. Every
        /// early return leaves the form open. For auto-login, validation failures only re-maximize
        /// and re-center the form, while resolution, connection or login failures also clear
        /// autoLoginFlag.
        /// </summary>
        private void Login()
        {
            ddns = "";
            // The local userName shadows the field of the same name. Only _userName and the
            // password field are updated here, so the userName field keeps its constructor value.
            var userName = this.txbUserName.Text;
            this._userName = userName;
            var password = this.txbPassword.Text;
            this.password = password;
            // Connect2VMS and AccessServerType are written to the shared Environments state before
            // validation, so they change even when the checks below reject the input.
            var domainType = this.cbbDomainType.SelectedItem.ToString();
            if (domainType == "VMS") Environments.Connect2VMS = true;
            else Environments.Connect2VMS = false;
            if (this.cbbAccessMothed.SelectedIndex == 0)
            {
                Environments.AccessServerType = AccessServerType.Direct;
            }
            else
            {
                Environments.AccessServerType = AccessServerType.Internet;
            }
            // A blank user name or password is rejected first, then a server that is neither
            // selected nor typed. In auto-login these paths re-maximize and re-center the form but
            // leave autoLoginFlag set.
            if (RegularUtil.JudgeNull(userName) || RegularUtil.JudgeNull(password))
            {
                AlarmBox.Show(1003);
                if (autoLoginFlag)
                {
                    this.WindowState = FormWindowState.Maximized;
                    this.Location = new Point(mainForm.Width / 2 - this.Width / 2, mainForm.Height / 2 - this.Height / 2);
                }
                return;
            }
            else if (this.cbbServers.SelectedItem == null && this.cbbServers.Text == string.Empty)
            {
                AlarmBox.Show(1099);
                if (autoLoginFlag)
                {
                    this.WindowState = FormWindowState.Maximized;
                    this.Location = new Point(mainForm.Width / 2 - this.Width / 2, mainForm.Height / 2 - this.Height / 2);
                }
                return;
            }

            //check port
            if (Environments.AccessServerType == AccessServerType.Internet)
            {
                string port = this.txtPort.Text.Trim();
                // Short-circuit order matters: Convert.ToInt32 runs only after JudgeNumber accepts
                // the text. The port must lie in 1..65535; "8080" passes, while "0" or "70000" is
                // rejected. The accepted value becomes Environments.InternetCommunicationPort.
                if (string.IsNullOrEmpty(port) || !RegularUtil.JudgeNumber(port) || Convert.ToInt32(port) < 1 || Convert.ToInt32(port) > 65535)
                {
                    AlarmBox.Show(3084);
                    if (autoLoginFlag)
                    {
                        this.WindowState = FormWindowState.Maximized;
                        this.Location = new Point(mainForm.Width / 2 - this.Width / 2, mainForm.Height / 2 - this.Height / 2);
                    }
                    return;
                }
                Environments.InternetCommunicationPort = Convert.ToInt32(port);
            }

            string ip = "";
            string ddnsName = "";
            if (!autoLoginFlag)
            {
                // A listed server supplies its DomainIp. A value that is not an IP address is
                // treated as a host name: the first resolved address replaces it and the name is
                // kept in ddns. On this branch LoginInputIP receives the resolved address.
                if (this.cbbServers.SelectedItem != null)
                {
                    ip = (this.cbbServers.SelectedItem as DomainInfor).DomainIp;
                    if (!RegularUtil.JudgeIPAddress(ip))
                    {
                        ddnsName = ip;
                        var temp = parseDDNS(ddnsName);
                        if (string.IsNullOrEmpty(temp))
                        {
                            AlarmBox.Show(1000);
                            return;
                        }
                        else
                        {
                            ip = temp;
                            ddns = ddnsName;
                        }
                    }
                    Environments.LoginInputIP = ip;
                }
                else
                {
                    // Typed text is used as the server. Unlike the branch above, LoginInputIP
                    // receives the text as typed, before any host name resolution.
                    ip = this.cbbServers.Text.Trim();
                    Environments.LoginInputIP = ip;
                    if (!RegularUtil.JudgeIPAddress(ip))
                    {
                        ddnsName = ip;
                        var temp = parseDDNS(ddnsName);
                        if (string.IsNullOrEmpty(temp))
                        {
                            AlarmBox.Show(1000);
                            return;
                        }
                        else
                        {
                            ip = temp;
                            ddns = ddnsName;
                        }
                    }
                }
                // The resolved address is kept in domainIP, where the worker thread, LoginSystem
                // and DealAfterLoginDomainSuccess read it.
                this.domainIP = ip;
            }
            else
            {
                // Auto-login uses the domainIP given to the constructor, not the combo box. A host
                // name that cannot be resolved ends auto-login: series other than SMR and NVR size
                // the form to the primary working area, while SMR and NVR maximize it.
                if (!RegularUtil.JudgeIPAddress(this.domainIP))
                {
                    ddnsName = this.domainIP;
                    var temp = parseDDNS(ddnsName);
                    if (string.IsNullOrEmpty(temp))
                    {
                        this.autoLoginFlag = false;
                        if (Environments.SeriesName != "SMR" && Environments.SeriesName != "NVR")
                        {
                            this.MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
                            this.Size = new System.Drawing.Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                        }
                        else
                        {
                            this.WindowState = FormWindowState.Maximized;
                        }
                        this.Location = new Point(mainForm.Width / 2 - this.Width / 2, mainForm.Height / 2 - this.Height / 2);
                        AlarmBox.Show(1000);
                        return;
                    }
                    else
                    {
                        this.domainIP = temp;
                        ddns = ddnsName;
                    }
                }
                Environments.LoginInputIP = this.domainIP;
            }

            if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
            {
                if (domainIP != "127.0.0.1")
                {
                    if (SystemUtil.IpIsLocal(this.domainIP))
                        this.domainIP = "127.0.0.1";
                }
            }

            // The connection checks run on a separate thread while StartLoad runs on this one. The
            // worker ends by calling Environments.StopLoad, and _getP2PInforRet is read right
            // after StartLoad returns, so this check depends on StartLoad waiting for that
            // StopLoad call.
            Thread thr = new Thread(() =>
            {
                GetDomainP2PInforBeforeLogin();
            });
            thr.Start();
            Environments.StartLoad(this, 300000);

            // Only a result of 1 goes on to SystemUtil.LoginSystem. It receives the resolved
            // address, the credentials, the host name in ddns and the auto-login flag.
            if (_getP2PInforRet == 1)
            {
                #region 登錄Domain Server
                int ret = SystemUtil.LoginSystem(domainIP, userName, password, ddns, autoLoginFlag);
                // A non-zero return is a failure. Four codes have their own messages; any other
                // code is logged with its value before a generic message is shown.
                if (ret != 0)
                {
                    if (autoLoginFlag)
                    {
                        this.autoLoginFlag = false;
                        if (Environments.SeriesName != "SMR" && Environments.SeriesName != "NVR")
                        {
                            this.MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
                            this.Size = new System.Drawing.Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                        }
                        else
                        {
                            this.WindowState = FormWindowState.Maximized;
                        }
                        this.Location = new Point(mainForm.Width / 2 - this.Width / 2, mainForm.Height / 2 - this.Height / 2);
                    }
                    if (ret == -1)
                        AlarmBox.Show(2042);
                    else if (ret == -2)
                        AlarmBox.Show(2043);
                    else if (ret == -7)
                        AlarmBox.Show(2044, AlarmType.OK, userName);
                    else if (ret == -5)
                        AlarmBox.Show(2101, AlarmType.OK, userName);
                    else
                    {
                        Outputer.WriteLog("[Dev.Two]", "Login Doamin errorCode = {0}", ret);
                        AlarmBox.Show(2045);
                    }
                }
                else
                {
                    // After a successful Internet login, a non-positive InternetDataPort only
                    // raises a warning. GetDomainP2PInforBeforeLogin sets that port from the
                    // DomainDataMap entry. The success handling still runs.
                    if (Environments.AccessServerType == AccessServerType.Internet)
                    {
                        if (Environments.InternetDataPort <= 0)
                        {
                            AlarmBox.Show(2296);
                        }
                    }

                    DealAfterLoginDomainSuccess(userName, password);
                }
                #endregion
            }
            else
            {
                // Reached when connection setup did not return 1, or when Internet mode received
                // fewer than two port mappings.
                if (autoLoginFlag)
                {
                    this.autoLoginFlag = false;
                    if (Environments.SeriesName != "SMR" && Environments.SeriesName != "NVR")
                    {
                        this.MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
                        this.Size = new System.Drawing.Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                    }
                    else
                    {
                        this.WindowState = FormWindowState.Maximized;
                    }
                    this.Location = new Point(mainForm.Width / 2 - this.Width / 2, mainForm.Height / 2 - this.Height / 2);
                }
                AlarmBox.Show(2045);
            }
        }

        /// <summary>
        /// Runs on the worker thread that Login starts and reads domainIP, autoLoginFlag and
        /// Environments without locking. Each pass resets the result, gathers port mappings in
        /// Internet mode and then calls InitializeConnection. The loop repeats only for auto-login
        /// on SMR or NVR.
        /// </summary>
        private void GetDomainP2PInforBeforeLogin()
        {
            while (true)
            {
                _getP2PInforRet = 0;
                if (Environments.AccessServerType == AccessServerType.Internet)
                {
                    DomainInfor tmpDomain = new DomainInfor();
                    tmpDomain.DomainIp = domainIP;
                    tmpDomain.CommPort = Environments.CommunicationPort;
                    // GetAllP2PMapInfor is called through reflection on the domain utility
                    // assembly. Each mapping whose Type matches one of three names sets the
                    // matching Internet port in Environments; other types are only logged.
                    var ssp2pMapObj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil", "GetAllP2PMapInfor", tmpDomain);
                    List<P2PMapInfor> listP2PMap = (List<P2PMapInfor>)ssp2pMapObj;
                    foreach (P2PMapInfor p2pMap in listP2PMap)
                    {
                        Outputer.WriteLog("[Dev.One@LoginWindowForSMR]", "Get P2P Infor Before Login Domain {0}, {1}, {2}", p2pMap.Type, p2pMap.Key, p2pMap.Value);
                        if (p2pMap.Type == "DomainDataMap")
                        {
                            Environments.InternetDataPort = Convert.ToInt32(p2pMap.Value);
                        }
                        if (p2pMap.Type == "LogDownloadMessageMap")
                        {
                            Environments.InternetDownloadLogMessagePort = Convert.ToInt32(p2pMap.Value);
                        }
                        if (p2pMap.Type == "LogDownloadDataMap")
                        {
                            Environments.InternetDownloadLogDataPort = Convert.ToInt32(p2pMap.Value);
                        }
                    }
                    // Two or more mappings count as success. A list holding DomainDataMap and
                    // LogDownloadDataMap gives 1, while an empty or single-entry list gives 0.
                    if (listP2PMap.Count == 0 || listP2PMap.Count == 1)
                    {
                        _getP2PInforRet = 0;
                    }
                    else
                    {
                        _getP2PInforRet = 1;
                    }
                }
                var objRetInit = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil", "InitializeConnection", Environments.MainHandle, domainIP);
                Outputer.WriteLog("[Dev.Three]@Login", "InitializeConnection-----ret:{0}", objRetInit);
                // Combines both steps. In Internet mode a failed mapping step forces 0 whatever
                // InitializeConnection returned. Otherwise the converted InitializeConnection
                // result becomes the outcome, so in Direct mode it decides alone. Example:
                // Internet with three mappings and a return of 1 yields 1; Direct with a return of
                // 0 yields 0.
                _getP2PInforRet = (Environments.AccessServerType == AccessServerType.Internet && _getP2PInforRet != 1) ? 0 : Convert.ToInt32(objRetInit);
                // Auto-login on SMR and NVR retries every 10 seconds until the result is 1; every
                // other case leaves after one pass.
                if (autoLoginFlag && (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR") && _getP2PInforRet != 1)
                {
                    Thread.Sleep(10000);
                    continue;
                }
                break;
            }
            // Ends the load state that Login opened with StartLoad. ProcessResultType.Failure is
            // passed whatever the outcome, and Login decides success from _getP2PInforRet instead.
            Environments.StopLoad(ProcessResultType.Failure, 0);
        }

        /// <summary>
        /// 解析DDNS，把DDNS全網域名解析為IP
        /// </summary>
        /// <param name="ddns"></param>
        /// <returns></returns>
        private string parseDDNS(string ddns)
        {
            // Returns the first address from the resolution, or an empty string when no address
            // comes back or resolution throws. Callers treat the empty string as a name that
            // cannot be resolved.
            string domain = "";
            try
            {
                System.Net.IPHostEntry ipAdress = System.Net.Dns.Resolve(ddns);
                Outputer.WriteLog("[Dev.One@LoginWindow]", "DDNS {0} IP Count {1}", ddns, ipAdress.AddressList.Length);
                if (ipAdress.AddressList.Length > 0)
                {
                    domain = ipAdress.AddressList[0].ToString();//返回多个IP，只选取第一个
                    Outputer.WriteLog("[Dev.One@LoginWindow]", "DDNS {0} IP {1}", ddns, domain);
                }
            }
            catch (Exception)
            {
            }
            return domain;
        }

        /// <summary>
        /// Called only after LoginSystem returns 0. The try block persists the settings and sets
        /// DialogResult to OK. Any exception there is logged, and the finally block still fetches
        /// the global configuration and opens the wizard, so a failed save does not stop the
        /// session.
        /// </summary>
        private void DealAfterLoginDomainSuccess(string userName, string password)
        {
            try
            {
                #region 登錄domain成功後的設置
                // Marks LoginStatus in SystemConfig.xml as logged in through its isLogin
                // attribute.
                var node = new XmlNodeInfor();
                node.Properties["isLogin"] = "true";
                XmlUtil.UpdateNode(FileManager.GetUserConfigFileName("SystemConfig.xml"), "LoginStatus", node);

                DialogResult = DialogResult.OK;

                //keep password: save username and password to DefaultPasswordConfig.xml
                if (chkboxRmbPass.Checked)
                {
                    // Remember password stores both values through RemeberUserNameAndPassword.
                    // Otherwise the stored file is deleted; File.Delete does not throw when the
                    // file is missing.
                    var tempPath = FileManager.UserConfigPath + "Config\\DefaultPasswordConfig.xml";
                    SystemUtil.RemeberUserNameAndPassword(tempPath, userName, password, false);
                }
                else
                    File.Delete(FileManager.UserConfigPath + "Config\\DefaultPasswordConfig.xml");

                ////keep account
                var serverConfigPath = FileManager.GetUserConfigFileName("ServerConfig.xml");
                // The Account node keeps the user name only when chkSaveAccount is checked and is
                // blanked otherwise.
                var accountNode = XmlUtil.GetNode(serverConfigPath, "Account");
                if (chkSaveAccount.Checked)
                {
                    accountNode.NodeValue = userName;
                }
                else
                {
                    accountNode.NodeValue = "";
                }
                XmlUtil.UpdateNode(serverConfigPath, "Account", accountNode);

                var configpath = FileManager.GetUserConfigFileName("SystemConfig.xml");
                var newNode = new XmlNodeInfor();
                if (chkAutoLogin.Checked)
                {
                    //更新系统配置自动登录设置
                    newNode.NodeName = "clientUserName";
                    // Auto-login saves the user name, the password protected by
                    // CryptographyUtil.ProtectText (initData reverses this with UnprotectText) and
                    // the server. The host name is stored when one was used, so a later auto-login
                    // resolves the name again.
                    newNode.NodeValue = userName;
                    XmlUtil.UpdateNode(configpath, "clientUserName", newNode);
                    newNode.NodeName = "clientUserPwd";
                    newNode.NodeValue = CryptographyUtil.ProtectText(password);
                    XmlUtil.UpdateNode(configpath, "clientUserPwd", newNode);
                    newNode.NodeName = "domain";
                    if (string.IsNullOrEmpty(ddns))
                        newNode.NodeValue = domainIP;
                    else
                        newNode.NodeValue = ddns;
                    XmlUtil.UpdateNode(configpath, "domain", newNode);
                }
                // The autoLogin value is written whether or not auto-login is checked, as "True"
                // or "False" from Convert.ToString. Together with the KillClient attribute below,
                // it is what initData reads to tick chkAutoLogin.
                newNode.NodeName = "autoLogin";
                newNode.NodeValue = Convert.ToString(chkAutoLogin.Checked);
                var outcome1 = XmlUtil.UpdateNode(configpath, "autoLogin", newNode);

                XmlNodeInfor nodeKillClient = XmlUtil.GetNode(configpath, "KillClient");
                if (nodeKillClient != null)
                {
                    // The isAutoLogin attribute is updated only when the KillClient node already
                    // exists, and initData requires that attribute as well.
                    XmlUtil.UpdateNode(configpath, "KillClient", new KeyValuePair<string, string>("isAutoLogin", chkAutoLogin.Checked ? "True" : "False"));
                }
                #endregion
                #region LoginDomainType
                //Domain Type setting
                string loginDomainTypeConfigPath = FileManager.GetUserConfigFileName("LoginDomainType.xml");
                // A missing LoginDomainType.xml is created with a root element holding the domain
                // type text, the access method index and the trimmed port. Otherwise the existing
                // nodes are updated, with Port changed only when that node exists.
                if (!File.Exists(loginDomainTypeConfigPath))
                {
                    XmlDocument doc = new XmlDocument();
                    System.Xml.XmlNode node2 = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    XmlElement rootNode = doc.CreateElement("root", "");
                    doc.AppendChild(rootNode);
                    XmlElement master = doc.CreateElement("LoginDomainType", "");
                    rootNode.AppendChild(master);
                    master.InnerText = this.cbbDomainType.SelectedItem.ToString();

                    XmlElement master2 = doc.CreateElement("AccessMethod", "");
                    rootNode.AppendChild(master2);
                    master2.InnerText = this.cbbAccessMothed.SelectedIndex.ToString();

                    XmlElement master3 = doc.CreateElement("Port", "");
                    rootNode.AppendChild(master3);
                    master3.InnerText = this.txtPort.Text.Trim();

                    XmlUtil.SaveXmlFile(ref doc, loginDomainTypeConfigPath);
                }
                else
                {
                    var newNode_ = XmlUtil.GetNode(loginDomainTypeConfigPath, "LoginDomainType");
                    newNode_.NodeValue = this.cbbDomainType.SelectedItem.ToString();
                    XmlUtil.UpdateNode(loginDomainTypeConfigPath, "LoginDomainType", newNode_);

                    var newNode_2 = XmlUtil.GetNode(loginDomainTypeConfigPath, "AccessMethod");
                    newNode_2.NodeValue = this.cbbAccessMothed.SelectedIndex.ToString();
                    XmlUtil.UpdateNode(loginDomainTypeConfigPath, "AccessMethod", newNode_2);

                    var newNode_3 = XmlUtil.GetNode(loginDomainTypeConfigPath, "Port");
                    if ((object)newNode_3 != null)
                    {
                        newNode_3.NodeValue = this.txtPort.Text.Trim();
                        XmlUtil.UpdateNode(loginDomainTypeConfigPath, "Port", newNode_3);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Dev.One@LoginWindowForSMR]", "Login Domain Success {0}", ex);
            }
            finally
            {
                bool IsLocal = false;
                if (domainIP == "127.0.0.1")
                {
                    IsLocal = true;
                }
                else
                {
                    if (SystemUtil.IpIsLocal(domainIP))
                    {
                        IsLocal = true;
                    }
                }

                // On SMR with a local server, the global configuration files are fetched before
                // OnOpenWizard, and only when Environments.AllServers is empty; they are never
                // fetched after it. Every other case fetches them after OnOpenWizard.
                if (Environments.SeriesName == "SMR")
                {
                    if (IsLocal)
                    {
                        if (Environments.AllServers.Count == 0)
                            SystemUtil.GetGlobalConfigFiles();
                    }
                }
                Environments.OnOpenWizard(false);
                if (Environments.SeriesName != "SMR")
                {
                    SystemUtil.GetGlobalConfigFiles();
                }
                else
                {
                    if (!IsLocal)
                        SystemUtil.GetGlobalConfigFiles();
                }
            }
        }

        /// <summary>
        /// Overrides ModuleBase: when no requests remain queued for the given id, DialogResult
        /// becomes OK.
        /// </summary>
        public override void LoadData(int did, object data)
        {
            if (Environments.GetRequestIdQueueCount(did) == 0)
                this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// initData runs in Load rather than in the constructor, so an auto-login attempt happens
        /// as the form is shown. panel1 is made visible only after the values are restored.
        /// </summary>
        private void LoginWindowForSMR_Load(object sender, EventArgs e)
        {
            initData();
            panel1.Visible = true;
        }

        /// <summary>
        /// Enter also reaches this handler because btnLogin is the AcceptButton. Blank or
        /// whitespace-only server text is rejected before Login, which itself checks only for an
        /// empty selection with empty text.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (this.cbbServers.Text.Trim() == "")
            {
                AlarmBox.Show(1000);
                return;
            }
            else
                Login();
        }

        /// <summary>
        /// Sets Connect2VMS from the domain type before opening ScanWindow. It then merges the
        /// chosen servers into both the combo box and the Domain node of ServerConfig.xml, each
        /// capped at six entries.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            var domainType = this.cbbDomainType.SelectedItem.ToString();
            if (domainType == "VMS") Environments.Connect2VMS = true;
            else Environments.Connect2VMS = false;
            ScanWindow scanWindow = new ScanWindow();
            DialogResult d = scanWindow.ShowDialog(this);
            if (d == DialogResult.OK)
            {
                try
                {
                    if (scanWindow.SelectedServers != null && scanWindow.SelectedServers.Count != 0)
                    {
                        foreach (DomainInfor newServer in scanWindow.SelectedServers)
                        {
                            DomainInfor newServer2 = newServer;
                            bool existed = false;
                            // A server whose DomainIp is already listed is skipped, so no address
                            // is added twice.
                            foreach (var item in this.cbbServers.Items)
                            {
                                DomainInfor oldServer = item as DomainInfor;
                                if (newServer2.DomainIp == oldServer.DomainIp)
                                {
                                    existed = true;
                                    break;
                                }
                            }

                            if (existed) continue;
                            // At six items, one entry is dropped before adding.
                            // ProductModleType.Trinity removes index 1 and keeps the first entry;
                            // other models remove index 0. Six entries plus one new server
                            // therefore still leaves six.
                            if (this.cbbServers.Items.Count == 6)
                            {
                                if (Environments.ProductModle == ProductModleType.Trinity)
                                {
                                    this.cbbServers.Items.RemoveAt(1);
                                }
                                else
                                {
                                    this.cbbServers.Items.RemoveAt(0);
                                }
                            }
                            this.cbbServers.Items.Add(newServer);

                            string configFile = FileManager.GetUserConfigFileName("ServerConfig.xml");
                            var nodes = XmlUtil.GetAllNodes(configFile, "Domain");

                            XmlNodeInfor nodesServer = XmlUtil.GetNode(configFile, "Domain");
                            // Trims the stored nodes to six. Eight nodes lose two, taken from
                            // index 0, or from index 1 on Trinity.
                            if (nodes.Count > 6)
                            {
                                if (Environments.ProductModle == ProductModleType.Trinity)
                                {
                                    nodes.RemoveRange(1, nodes.Count - 6);
                                }
                                else
                                {
                                    nodes.RemoveRange(0, nodes.Count - 6);
                                }
                            }

                            XmlNodeInfor findnode = null;
                            foreach (var item in nodes)
                            {
                                XmlNodeInfor node = item;
                                if (node.Properties["ip"].Equals(newServer.DomainIp))
                                {
                                    findnode = node;
                                    break;
                                }
                            }

                            // An existing node with the same address gets its name refreshed.
                            // Otherwise a new node is appended, after one entry is dropped if six
                            // are already stored, again sparing the first entry on Trinity.
                            if (findnode != null)
                            {
                                findnode.Properties["name"] = newServer.DomainName;
                                findnode.Properties["ip"] = newServer.DomainIp;

                            }
                            else
                            {
                                if (nodes.Count == 6)
                                {
                                    if (Environments.ProductModle == ProductModleType.Trinity)
                                    {
                                        nodes.RemoveAt(1);
                                    }
                                    else
                                    {
                                        nodes.RemoveAt(0);
                                    }
                                }
                                XmlNodeInfor newnode = new XmlNodeInfor("Property");
                                newnode.Properties["name"] = newServer.DomainName;
                                newnode.Properties["ip"] = newServer.DomainIp;
                                nodes.Add(newnode);
                            }
                            XmlUtil.UpdateNodes(configFile, "Domain", nodes);
                            // selected is reset to 0 after each merge, so the next initData picks
                            // the first stored server.
                            XmlUtil.UpdateNode(configFile, "Domain", new KeyValuePair<string, string>("selected", "0"));
                        }

                        // Selects the first scanned server, in ScanWindow's order, that appears in
                        // the list; if none matches, the first item is selected.
                        bool find = false;
                        foreach (DomainInfor server in scanWindow.SelectedServers)
                        {
                            foreach (var item in this.cbbServers.Items)
                            {
                                DomainInfor currServer = item as DomainInfor;
                                if (server.DomainIp == currServer.DomainIp)
                                {
                                    this.cbbServers.SelectedItem = currServer;
                                    find = true;
                                    break;
                                }
                            }

                            if (find)
                            {
                                break;
                            }
                        }

                        if (!find)
                        {
                            if (this.cbbServers.Items.Count != 0)
                            {
                                this.cbbServers.SelectedIndex = 0;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[Dev.One@LoginWindowForSMR]", ex);
                }
            }
            // The scan window is disposed whether or not a server was chosen.
            scanWindow.Dispose();
        }

        private void ptbClose_Click(object sender, EventArgs e)
        {
            CloseLoginWindow();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CloseLoginWindow();
        }

        /// <summary>
        /// When a listed server is selected, a key press clears the text, so typing starts a new
        /// address instead of editing the selected entry's display text.
        /// </summary>
        private void cbbServers_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.cbbServers.SelectedItem != null)
            {
                this.cbbServers.Text = string.Empty;
            }
        }

        /// <summary>
        /// Remembering the password also ticks remember account; unticking it leaves remember
        /// account as it is.
        /// </summary>
        private void chkboxRmbPass_CheckedChanged(object sender, EventArgs e)
        {
            if (chkboxRmbPass.Checked) chkSaveAccount.Checked = true;
        }

        /// <summary>
        /// Ticking auto-login ticks both remember boxes. Unticking clears them and writes
        /// autoLogin=False to SystemConfig.xml at once, without waiting for a successful login.
        /// </summary>
        private void chkAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            if (chkAutoLogin.Checked)
            {
                chkSaveAccount.Checked = true;
                chkboxRmbPass.Checked = true;
            }
            else
            {
                chkSaveAccount.Checked = false;
                chkboxRmbPass.Checked = false;
                var configpath = FileManager.GetUserConfigFileName("SystemConfig.xml");
                var newNode = new XmlNodeInfor();
                newNode.NodeName = "autoLogin";
                newNode.NodeValue = Convert.ToString(chkAutoLogin.Checked);
                var outcome1 = XmlUtil.UpdateNode(configpath, "autoLogin", newNode);
            }
        }

        /// <summary>
        /// Index 0, the direct method, disables the port and shows Search; any other index enables
        /// the port and hides Search. initData applies the same rule when it restores the saved
        /// index.
        /// </summary>
        private void cbbAccessMothed_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbbAccessMothed.SelectedIndex == 0)
            {
                this.txtPort.Enabled = false;
                this.btnSearch.Visible = true;
            }
            else
            {
                this.txtPort.Enabled = true;
                this.btnSearch.Visible = false;
            }
        }
    }
}
