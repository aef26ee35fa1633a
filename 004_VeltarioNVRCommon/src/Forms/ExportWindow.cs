/*
 * Lets the user choose where to save a still image or a video clip taken from a ViewControl, and
 * can strip the privacy mask from the image once an account check passes. On Load it makes a temp
 * snapshot folder (under the startup path, or D:\Temp\snapshot on the SMR/NVR series). For non-avi
 * exports it writes two snapshots, one with the mask and one without, and then proposes a default
 * target path from the first USB partition or from the last path stored per extension in
 * lastPath.xml. Browse fills the path box with a file, or with a folder when IsSync is set for avi
 * exports. OK validates the path, builds the final file name, records the directory through
 * setPath, checks credentials if the mask is being removed, copies the matching temp snapshot to
 * the target for image exports, and sets DialogResult; callers then read FileName, IsRemoveMask
 * and IsSuccess. Closing the form deletes any leftover snapshot files in both temp locations.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.Common.Event;
using Veltario.NVR.I18N;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CommonLibrary.Controls;

namespace Veltario.NVR.Common.Forms
{
    public partial class ExportWindow : ModuleBase, ILoadLanguage
    {
        #region Properties

        /// <summary>
        /// server id info
        /// </summary>
        private string _serverId;

        /// <summary>
        /// export file extension
        /// </summary>
        public string _defaultExt;

        /// <summary>
        /// file filter
        /// </summary>
        private string _filter;

        /// <summary>
        /// contain mask export result
        /// </summary>
       private int _containMaskRet = 0;

        /// <summary>
        /// without mask export result
        /// </summary>
        private int _withoutMaskRet = 0;

        /// <summary>
        /// view control
        /// </summary>
        private ViewControl _ViewControl;

        /// <summary>
        /// Export file name
        /// </summary>
        public string FileName 
        {
            // Returns the path box text as typed. The extension and per-channel names that
            // btnOk_Click adds go only into a local variable, so they are not part of this value.
            get 
            {
                return txbFileName.Text;
            }
        }

        /// <summary>
        /// is remove mask
        /// </summary>
        public bool IsRemoveMask
        { 
            // Reads the checkbox live, so after the dialog closes it reflects the state the user
            // left it in.
            get
            {
                return ckbRemove.Checked;
            }
        }

        /// <summary>
        /// Becomes true only in btnOk_Click's image branches, after a temp snapshot file was found
        /// (and copied unless IsSync). Video exports that close with OK leave it false.
        /// </summary>
        private bool _isSuccess=false;
        /// <summary>
        /// is success
        /// </summary>
        public bool IsSuccess
        {
            get
            {
                return _isSuccess;
            }
        }

        /// <summary>
        /// Windows Caption
        /// </summary>
        public string WindowsCaption
        {
            // Write-only caption. LoadLanguage never sets Text, so a caption set here is kept.
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// Used together with _defaultExt "avi": Browse then selects a folder, Load trims the
        /// default path down to its folder, and OK builds a per-channel file name inside that
        /// folder. It also skips the image copy in the unmasked branch. Set it before the form
        /// loads so that the default path honours it.
        /// </summary>
        private bool _isSync = false;
        public bool IsSync
        {
            get
            {
                return _isSync;
            }
            set
            {
                _isSync = value;
            }
        }

        //default export file names
        private string _aviName = "temp.avi";
        /// <summary>
        /// Default names used for proposals. Load replaces _aviName with
        /// temp_&lt;CameraName&gt;.avi when the playback camera is found.
        /// </summary>
        private string _bmpName = "temp.jpg";
        #endregion

        #region Constructor

        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="defaultExt">default extention</param>
        /// <param name="filter">filter</param>
        /// <param name="viewControl">view control</param>
        public ExportWindow(string defaultExt, string filter, ViewControl viewControl)
        {
            // Must run first, because FontUtil.InitFont and the lines below touch controls that
            // InitializeComponent creates.
            InitializeComponent();

            FontUtil.InitFont(this);

            _defaultExt = defaultExt;
            _filter = filter;
            // Load dereferences this view control for snapshots and for the camera lookup without
            // a null check, so it must be non-null by the time the form is shown.
            _ViewControl = viewControl;

            ckbRemove.AutoSize = true;
            ckbRemove.SetAutoSize(true);
        }

        #endregion

        #region Events

        /// <summary>
        /// Chooses the target in one of two ways. SMR/NVR series devices must export to a USB drive
        /// through the product's own SaveDialog; other series use ProductManager file or folder
        /// dialogs seeded from the last stored path.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                #region NVR 方案
                if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
                {
                    // Without a detected USB device only an alarm is shown, and the path box is
                    // left as it was.
                    if (!USBUtil.ScanSerialDevice())
                    {
                        AlarmBox.Show(3118); //"No U-Disk device be searched"
                    }
                    else
                    {
                        Veltario.NVR.Common.Controls.SaveDialog saveDialog = null;
                        //add for export directory
                        bool isSync = false;
                        // Folder mode applies only to avi exports with IsSync set; jpg exports
                        // always pick a single file.
                        if (_defaultExt.Equals("avi") && _isSync)
                        {
                            isSync = true; ;
                        }
                        // If the device reports no partition, nothing is shown and the path stays
                        // unchanged.
                        if (USBUtil.GetUSBPartitionName().Count >= 1)//保证USB至少存在一个分区
                        {
                            // Only the first partition is offered as the dialog's root.
                            string usbPath = USBUtil.GetUSBPartitionName()[0];
                            if (_defaultExt == "jpg")
                            {
                                saveDialog = new Veltario.NVR.Common.Controls.SaveDialog("exprot", "jpg", "JPG file | *.jpg", usbPath);
                                saveDialog.FileName = _bmpName;
                            }
                            if (_defaultExt == "avi")
                            {
                                if (!isSync)
                                {
                                    saveDialog = new Veltario.NVR.Common.Controls.SaveDialog("exprot", "avi", "Video file | *.avi", usbPath);
                                    saveDialog.FileName = _aviName;
                                }
                                else
                                {
                                    // Folder-browse mode gets an empty extension and filter,
                                    // because the file name is generated later from the camera in
                                    // btnOk_Click.
                                    saveDialog = new Veltario.NVR.Common.Controls.SaveDialog("exprot", "", "", usbPath);
                                    saveDialog.BrowseFolder = true;
                                }
                            }
                            DialogResult ret = saveDialog.ShowDialog(this);
                            if (ret == DialogResult.OK)
                            {
                                // Only an OK result replaces the path; cancelling keeps the
                                // current text.
                                txbFileName.Text = saveDialog.FullFileName;
                            }
                        }
                    }
                }
                #endregion
                #region SBox NBox
                else
                {
                    // Builds the proposal from the stored last path when getPath returns one, for
                    // example "E:\exports" with jpg gives "E:\exports\temp.jpg". Otherwise it uses
                    // AppPath plus the default name. getPath is called twice, and each call reads
                    // or creates lastPath.xml.
                    string defaultFileName = null == getPath() ? Environments.AppPath + ((_defaultExt.Equals("jpg")) ? _bmpName : _aviName) : getPath() + ((_defaultExt.Equals("jpg")) ? string.Format("\\{0}", _bmpName) : string.Format("\\{0}", _aviName));
                    string saveFile = "";
                    //add for export directory
                    if (_defaultExt.Equals("avi") && _isSync)
                    {
                        // For a synced avi export the user picks a folder; btnOk_Click later
                        // appends a generated file name to it.
                        saveFile = ProductManager.ShowOpenFolderDialog(this);
                    }
                    else
                    {
                        saveFile = ProductManager.ShowSaveFileDialog(_defaultExt, _filter, defaultFileName, this);
                    }
                    // An empty return (dialog cancelled) leaves the path box untouched.
                    if (!string.IsNullOrEmpty(saveFile))
                        txbFileName.Text = saveFile;
                }
                #endregion
            }
            catch (Exception)
            {
                // Exceptions are passed on unchanged to the caller of the click handler.
                throw;
            }
        }

         /// <summary>
         /// The group starts disabled in the designer. Toggling the checkbox enables or disables it
         /// together with the two text boxes, so credentials can be typed only while mask removal
         /// is selected.
         /// </summary>
         private void ckbRemove_CheckedChanged(object sender, EventArgs e)
        {
            bool isCheck = ckbRemove.Checked;

            gpbRemove.Enabled = isCheck;
            txbUserName.Enabled = isCheck;
            txbPassword.Enabled = isCheck;
        }

        /// <summary>
        /// Steps in order: admin check, path validation, final name, directory creation, saving the
        /// last path, credential check, then snapshot copy or video confirmation. A plain return
        /// leaves DialogResult unset so the dialog stays open for correction. The snapshot-failure
        /// branches set Cancel, which closes it with IsSuccess false.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                //use admin to login while remove privacy mask XUN
                if (ckbRemove.Checked)
                {
                    string userName1 = txbUserName.Text;
                    // Mask removal needs both the logged-in account and the typed user name to
                    // equal "admin". This runs before any path check, so a wrong account is
                    // reported first.
                    if (Environments.LoginAccount.UserName != "admin")
                    {
                        AlarmBox.Show(2336);
                        return;
                    }
                    if (userName1 != "admin")
                    {
                        AlarmBox.Show(2333);
                        return;
                    }
                }

                string fileName = txbFileName.Text;

                #region Regular Validations
                string filepath3;
                // Only drive-letter paths pass this check; something like "\\host\share\a.jpg"
                // contains no ":\" and is rejected.
                if (fileName.IndexOf(":\\")==-1)
                {
                    AlarmBox.Show(2120, AlarmType.Error);
                    return;
                }
                else
                {
                    if (RegularUtil.JudgeNull(fileName))
                    {
                        AlarmBox.Show(1096);//choose the full path of file
                        return;
                    }

                    // The existence check uses the text as typed, before any extension is appended
                    // below. Answering anything but Yes keeps the dialog open.
                    if (File.Exists(fileName))
                    {
                        DialogResult ret = AlarmBox.Show(1060, AlarmType.Question); //this image exist,if cover it? XB898 ACK===1061
                        if (ret != DialogResult.Yes)//answer no
                        {
                            return;
                        }
                    }

                    // For a synced export the text is an existing folder and is used directly.
                    // Otherwise everything after the last backslash is dropped, so
                    // "E:\exports\temp.jpg" gives "E:\exports", and that parent folder must exist.
                    if (!Directory.Exists(fileName))
                        filepath3 = fileName.Substring(0, fileName.LastIndexOf("\\"));
                    else
                        filepath3 = fileName;

                    if (Directory.Exists(filepath3) == false)
                    {
                        AlarmBox.Show(2120, AlarmType.Error);//invalid destination
                        return;
                    }
                }
                FileInfo file;
                try
                {
                    ///add to support export multi-channels while export video clip, the filename format:
                    //Device name_Channel name_CH_Channel ID.format. XZ752
                    if (_defaultExt.Equals("avi") && _isSync)
                    {

                        // Asks the playback-camera handler for the current camera. The answer
                        // comes back in the same event args object, so e1 is read after the call.
                        GetPlaybackCameraEventArgs e1 = new GetPlaybackCameraEventArgs(_ViewControl.ServerId, (int)_ViewControl.CameraId);
                        Environments.OnGetPlaybackCameraEventHandler(e1);
                        CameraInfor camera = e1.CameraInfor;
                        if (camera != null)
                        {
                            // Builds the name inside the chosen folder, for example "E:\exports"
                            // with server "Dev1" and camera "Lobby" gives
                            // "E:\exports\Dev1_Lobby_CH_<id>.avi", with the id left-padded to
                            // width 2 with '0' by StringUtil.PadLeft.
                            fileName = string.Format("{0}\\{1}_{2}_CH_{3}.{4}", fileName, camera.Owner.ServerName, camera.CameraName, StringUtil.PadLeft(_ViewControl.CameraId, 2, '0'), _defaultExt);
                        }
                        else
                        {
                            // Without camera info the camera name is dropped and the server name
                            // comes from the server list instead.
                            fileName = string.Format("{0}\\{1}_CH_{2}.{3}", fileName, Environments.GetServerInfor(_ViewControl.ServerId).ServerName, StringUtil.PadLeft(_ViewControl.CameraId, 2, '0'), _defaultExt);
                        }
                    }
                    else
                    {
                        string fileTemp = string.Format(".{0}", _defaultExt);
                        // The extension check ignores case, so "E:\a.JPG" is kept as is while
                        // "E:\a" becomes "E:\a.jpg".
                        if (!fileName.EndsWith(fileTemp, true, null))
                            fileName = string.Format("{0}.{1}", fileName, _defaultExt);//XZ828 file name dosen't follow the extention
                    }
                    file = new FileInfo(fileName);
                }
                catch (Exception )
                {
                    // Any failure while building the name or the FileInfo is reported as an alarm,
                    // and the dialog stays open.
                    AlarmBox.Show(1094);//invalid location
                    return;
                }
                if (!file.Directory.Exists)
                {
                    file.Directory.Create();
                }
                #endregion

                #region copy snapshot file to the image file to export XZ728
                // The directory is remembered only on series other than SMR/NVR, since those
                // always browse the USB drive. This happens before the credential check, so it is
                // stored even if the export later stops.
                if (Environments.SeriesName != "SMR" && Environments.SeriesName != "NVR")
                {
                    setPath(filepath3);
                }

                #endregion

                #region Mask Validation
                if (ckbRemove.Checked)
                {
                    string userName = txbUserName.Text;
                    string password = txbPassword.Text;
                    #region Check Account password,when select remove mask while export
                    if (RegularUtil.JudgeNull(userName))
                    {
                        AlarmBox.Show(1083);
                        return;
                    }
                    if (RegularUtil.JudgeNull(password))
                    {
                        AlarmBox.Show(4010);
                        return;
                    }
                    bool loginResult = false;
                    // When the product type is known, the credentials are checked locally;
                    // otherwise they are verified by logging in to the view's server.
                    if (Environments.ProductType != ProductType.NotApplicable)                            
                    {
                        loginResult=SystemUtil.CheckAccountIdentity(userName, password);
                    }
                    else
                    {
                        if(_ViewControl!=null)
                        {
                            // A null view control, an unknown server or an empty IP leave
                            // loginResult false, and the check below then reports the failure.
                            ServerInfor server = Environments.GetServerInfor(_ViewControl.ServerId);
                            if (server != null)
                            {
                                    //1. 获取主机IP
                                    string serverIP = server.ServerIp;
                                    if(!string.IsNullOrEmpty(serverIP))
                                    {
                                        //2. 获取nvr连接操作
                                        omnicomLib.nvrServer nvrservertemp = ConnectFactory.CreateConnect(serverIP, this.Handle, server.OmnicomPort);
                                        if (nvrservertemp != null)
                                        {
                                            //3. 登录
                                            int loginnvrret = SystemUtil.LoginNVRServer(nvrservertemp, userName, password);
                                            // The connection is destroyed right after the attempt,
                                            // whatever the result; only the return code is kept,
                                            // and 0 means success.
                                            ConnectFactory.DestroyConnect(nvrservertemp);
                                            if (loginnvrret == 0)
                                            {
                                                loginResult = true;
                                            }
                                            else 
                                            {
                                                AlarmBox.Show(1509);
                                                return;
                                            }
                                        }
                                        else 
                                        {
                                            AlarmBox.Show(5401);
                                            loginResult = false;
                                            return;
                                        }

                                    }

                                 
                            }
                        
                        }
                    
                    
                    
                    }
                    
                    // Also covers the local CheckAccountIdentity path and every case where the
                    // server login was not attempted.
                    if (!loginResult)
                    {
                        AlarmBox.Show(1509);
                        return;
                    }

                    //if image is failed to save without masking
                    if (_withoutMaskRet != 0 && _filter != Adapter.GetValue("GF_FILE_TYPE_AVI"))
                    {
                        _isSuccess = false;
                        this.DialogResult = DialogResult.Cancel;
                        AlarmBox.Show(1053, AlarmType.Error);//image exportation is failed
                        Outputer.WriteLog("[j.doe]@ExportWindow::method::OK", "saved filed!");
                        return;
                    }
                    if (_filter != Adapter.GetValue("GF_FILE_TYPE_AVI"))
                    {
                        if (Environments.SeriesName != "SMR" && Environments.SeriesName != "NVR")
                        {
                            // The temp location must match the one Load wrote to: the startup
                            // path's Temp\snapshot folder, or D:\Temp\snapshot on the SMR/NVR
                            // series.
                            if (File.Exists(Application.StartupPath + "\\Temp\\snapshot\\withoutMask.jpg"))
                            {
                                // Overwrites the target, then deletes both temp snapshots. A
                                // second OK in the same session therefore finds no file and takes
                                // the failure branch.
                                File.Copy(Application.StartupPath + "\\Temp\\snapshot\\withoutMask.jpg", fileName, true);
                                File.Delete(Application.StartupPath + "\\Temp\\snapshot\\withoutMask.jpg");
                                File.Delete(Application.StartupPath + "\\Temp\\snapshot\\containMask.jpg");
                                _isSuccess = true;
                            }
                            else
                            {
                                _isSuccess = false;
                                this.DialogResult = DialogResult.Cancel;
                                AlarmBox.Show(1053, AlarmType.Error);//image exportation is failed
                                Outputer.WriteLog("[j.doe]@ExportWindow::method::OK", "saved filed!");
                                return;
                            }
                        }
                        else
                        {
                            if (File.Exists("D:\\Temp\\snapshot\\withoutMask.jpg"))
                            {
                                File.Copy("D:\\Temp\\snapshot\\withoutMask.jpg", fileName, true);
                                File.Delete("D:\\Temp\\snapshot\\withoutMask.jpg");
                                File.Delete("D:\\Temp\\snapshot\\containMask.jpg");
                                _isSuccess = true;
                            }
                            else
                            {
                                _isSuccess = false;
                                this.DialogResult = DialogResult.Cancel;
                                AlarmBox.Show(1053, AlarmType.Error);//image exportation is failed
                                Outputer.WriteLog("[j.doe]@ExportWindow::method::OK", "saved filed!");
                                return;
                            }
                        }
                    }
                    // Reached for video filters as well, which close with OK without setting
                    // IsSuccess.
                    this.DialogResult = DialogResult.OK;
                    #endregion
                }
                else
                {
                    //if image is failed to save with mask
                    if (_containMaskRet != 0 && _filter != Adapter.GetValue("GF_FILE_TYPE_AVI"))
                    {
                        _isSuccess = false;
                        this.DialogResult = DialogResult.Cancel;
                        AlarmBox.Show(1053, AlarmType.Error);//image exportation is failed
                        Outputer.WriteLog("[j.doe]@ExportWindow::method::OK", "saved filed!");
                        return;
                    }
                    if (_filter != Adapter.GetValue("GF_FILE_TYPE_AVI"))
                    {
                        if (Environments.SeriesName != "SMR" && Environments.SeriesName != "NVR")
                        {
                            if (File.Exists(Application.StartupPath + "\\Temp\\snapshot\\containMask.jpg"))
                            {
                                // With IsSync the copy is skipped, yet the temp files are still
                                // removed and success is reported.
                                if (!this.IsSync)
                                {
                                    File.Copy(Application.StartupPath + "\\Temp\\snapshot\\containMask.jpg", fileName, true);
                                }
                                File.Delete(Application.StartupPath + "\\Temp\\snapshot\\withoutMask.jpg");
                                File.Delete(Application.StartupPath + "\\Temp\\snapshot\\containMask.jpg");
                                _isSuccess = true;
                            }
                            else
                            {
                                _isSuccess = false;
                                this.DialogResult = DialogResult.Cancel;
                                AlarmBox.Show(1053, AlarmType.Error);//image exportation is failed
                                Outputer.WriteLog("[j.doe]@ExportWindow::method::OK", "saved filed!");
                                return;
                            }
                        }
                        else
                        {
                            if (File.Exists("D:\\Temp\\snapshot\\containMask.jpg"))
                            {
                                if (!this.IsSync)
                                {
                                    File.Copy("D:\\Temp\\snapshot\\containMask.jpg", fileName, true);
                                }
                                File.Delete("D:\\Temp\\snapshot\\containMask.jpg");
                                File.Delete("D:\\Temp\\snapshot\\withoutMask.jpg");
                                _isSuccess = true;
                            }
                            else
                            {
                                _isSuccess = false;
                                this.DialogResult = DialogResult.Cancel;
                                AlarmBox.Show(1053, AlarmType.Error);//image exportation is failed
                                Outputer.WriteLog("[j.doe]@ExportWindow::method::OK", "saved filed!");
                                return;
                            }
                        }
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        ///add for video export request, XU5228
                        DialogResult ret = AlarmBox.Show(1567, AlarmType.Question);
                        if (ret == DialogResult.Yes)
                        {
                            this.DialogResult = DialogResult.OK;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any other exception, including ones from setPath or the file copies, is logged
                // and shown, and the dialog stays open.
                Outputer.WriteLog("DevTeam@ExportWindow", ex.ToString());
                AlarmBox.Show(2260);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer already gives this button DialogResult.Cancel; setting it here as well
            // closes the modal dialog.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs once when the form is shown, before Browse or OK can use the snapshots. It must
        /// create the temp folder before the snapshot calls write into it.
        /// </summary>
        private void ExportWindow_Load(object sender, EventArgs e)
        {
            string filepath2=null;
            //create save file directory
            if (Environments.SeriesName != "SMR" && Environments.SeriesName != "NVR")
            {
                if (!Directory.Exists(Application.StartupPath + "\\Temp\\snapshot"))
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\Temp\\snapshot");
                }
                filepath2 = Application.StartupPath + "\\Temp\\snapshot";
            }
            else
            {
                if (!Directory.Exists("D:\\Temp\\snapshot"))
                {
                    Directory.CreateDirectory("D:\\Temp\\snapshot");
                }
                filepath2 ="D:\\Temp\\snapshot";
            }

            //save two images with and without maks 
            int ret10 , ret20;
            // Video exports take no snapshot, so both return codes stay 0 and the failure checks
            // in OK never fire for them.
            if (!_defaultExt.Equals("avi")) // Not export video clip
            {
                // The unmasked snapshot is written first, then the masked one. The names
                // withoutMask.jpg and containMask.jpg must match those that btnOk_Click and
                // FormClosing look for.
                ret20 = _ViewControl.SnapshotBitmapWithoutMask(filepath2 + "\\withoutMask.jpg");
                ret10 = _ViewControl.SnapshotBitmap(filepath2 + "\\containMask.jpg");

                _containMaskRet = ret10;
                _withoutMaskRet = ret20;
            }

            ////add for export video file name format like: Device Name_CH_Channel ID. XZ752
            if (_defaultExt.Equals("avi"))
            {
                GetPlaybackCameraEventArgs e1 = new GetPlaybackCameraEventArgs(_ViewControl.ServerId, (int)_ViewControl.CameraId);
                Environments.OnGetPlaybackCameraEventHandler(e1);
                CameraInfor camera = e1.CameraInfor;
                if (camera != null)
                {
                    // If no camera is found, the default stays temp.avi.
                    _aviName = string.Format("temp_{0}.avi", camera.CameraName);
                }
            }
            // Starts from AppPath plus the default name. The branches below replace this when a
            // USB path or a stored last path is available.
            string path = Environments.AppPath + ((_defaultExt.Equals("jpg")) ? _bmpName : _aviName);
            //修改默认路径为USB路径
            if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
            {
                try
                {
                    //获取U盘路径
                    if (!USBUtil.ScanSerialDevice())
                    {
                        // With no USB device the method returns early, but it still localizes the
                        // texts; the path box stays empty.
                        AlarmBox.Show(3118); //"No U-Disk has be searched"
                        LoadLanguage();
                        return;
                    }
                    // If reading the partition throws, the error is logged and path keeps the
                    // AppPath-based value.
                    path = USBUtil.GetUSBPartitionName()[0];
                    path += ((_defaultExt.Equals("jpg")) ? _bmpName : _aviName);
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[r.roe]",ex);
                }
            }
            else
            {
                // A stored but empty url is treated like no stored path.
                if (null != getPath() && !getPath().Equals(""))
                {
                    path = getPath() + ((_defaultExt.Equals("jpg")) ? string.Format("\\{0}", _bmpName) : string.Format("\\{0}", _aviName));
                }
            }
            //export directory
            if (path.Contains(".avi") && _isSync)
                path = path.Substring(0, path.LastIndexOf("\\"));
            if (path.EndsWith(":"))
                path = path + "\\";
            txbFileName.Text = path;
            LoadLanguage();
        }

        #endregion

        #region ILoadLanguage 成员

        /// <summary>
        /// Localizes every visible control text except the window caption, which is left to
        /// WindowsCaption.
        /// </summary>
        public void LoadLanguage()
        {
            this.gpbGeneral.Text = Adapter.GetValue("SY_GPB_GENERAL");
            // Joins the localized "path" text with a localized colon.
            this.lblPath.Text = Adapter.GetComboValue(new string[] { "GF_CONTROL_PATH", "GF_SYM_COLON" });
            this.btnBrowse.Text = Adapter.GetValue("GF_CONTROL_BROWSE");
            this.ckbRemove.Text = Adapter.GetValue("SY_CKB_REMOVE");
            this.lblUserName.Text = Adapter.GetValue("GF_CONTROL_USER_NAME");
            this.lblPassword.Text = Adapter.GetValue("GF_CONTROL_PASSWORD");
            this.btnOk.Text = Adapter.GetValue("GF_CONTROL_OK");
            this.btnCancel.Text = Adapter.GetValue("GF_CONTROL_CANCEL");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// get lastPath from xml
        /// </summary>
        /// <returns></returns>
        /// 
        private string getPath()
        {
            // Reads the last export directory for the current extension from lastPath.xml in the
            // user config folder. Each extension is its own element under the root "Path", holding
            // a child whose "url" attribute is the directory. Any exception is logged and yields
            // null.
            try
            {
                //STEP 1. Load XML from file
                string storeConfig = Veltario.NVR.Common.Biz.FileManager.GetUserConfigFileName("lastPath.xml");
                if (File.Exists(storeConfig))//lastPath.xml is exist,put out the value of lastpath
                {
                    XmlNodeInfor node = Veltario.NVR.Common.Utility.XmlUtil.GetNode(storeConfig, _defaultExt);
                    if (node != null)
                    {
                        // If the extension element exists but has no child yet, this index throws,
                        // and the catch returns null.
                        string lastPath = node.ChildNodes[0].Properties["url"];
                        return lastPath;
                    }
                    else
                    {
                        XmlNodeInfor info1 = new XmlNodeInfor();
                        info1.NodeName = _defaultExt;
                        // Adds an empty element for this extension under "Path", so that setPath
                        // can later find it and fill it in.
                        Veltario.NVR.Common.Utility.XmlUtil.AddNode(storeConfig, "Path", info1);
                        return null;
                    }
                  
                }
                else//ceate a xml file and put a root node Path
                {
                    // First use: writes a new file with a declaration, a root "Path" and an empty
                    // element for this extension, and returns null.
                    XmlDocument doc = new XmlDocument();
                    XmlNode docNode = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    doc.AppendChild(docNode);
                    XmlElement rootTag = doc.CreateElement("", "Path", "");
                    doc.AppendChild(rootTag);
                    XmlElement rootTag1 = doc.CreateElement("", _defaultExt, "");
                    // Item(1) is the root "Path", because the declaration was appended first as
                    // item 0.
                    doc.ChildNodes.Item(1).AppendChild(rootTag1);
                    Veltario.NVR.Common.Utility.XmlUtil.SaveXmlFile(ref doc, storeConfig);
                    return null;
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[j.doe]@ExportWindow::getPath::Exception", ex);
                return null;
            }
        
        }

       
        /// <summary>
        /// Stores the directory only if lastPath.xml already exists, which getPath ensures once it
        /// has run. The first save adds a "lastPath" child with the url, and later saves overwrite
        /// that url. Exceptions are not caught here and reach btnOk_Click's catch.
        /// </summary>
        private void setPath(string lastPath)
        {
            //STEP 1. Load XML from file
            string storeConfig = Veltario.NVR.Common.Biz.FileManager.GetUserConfigFileName("lastPath.xml");
            if (File.Exists(storeConfig))
            {
                XmlNodeInfor nodeTemp = Veltario.NVR.Common.Utility.XmlUtil.GetNode(storeConfig, _defaultExt);
                if (nodeTemp.ChildNodes.Count != 0)
                {
                    nodeTemp.ChildNodes[0].Properties["url"] = lastPath;
                    Veltario.NVR.Common.Utility.XmlUtil.UpdateNode(storeConfig, _defaultExt, nodeTemp);
                }
                else
                {
                    nodeTemp.NodeName = ("lastPath");
                    nodeTemp.Properties.Add("url", lastPath);
                    Veltario.NVR.Common.Utility.XmlUtil.AddNode(storeConfig, _defaultExt, nodeTemp);
                }
            }
        }


        private void ExportWindow_Activated(object sender, EventArgs e)
        {
            
        }

        private void ExportWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            

        }
        /// <summary>
        /// Runs on every close, including after OK, and deletes both snapshot files in both temp
        /// locations whatever the series. Deletion errors are ignored so that closing is never
        /// blocked.
        /// </summary>
        private void ExportWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (File.Exists(Application.StartupPath + "\\Temp\\snapshot\\containMask.jpg"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\snapshot\\containMask.jpg");
                }
                if (File.Exists(Application.StartupPath + "\\Temp\\snapshot\\withoutMask.jpg"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\snapshot\\withoutMask.jpg");
                }
                if (File.Exists("D:\\Temp\\snapshot\\containMask.jpg"))
                {
                    File.Delete("D:\\Temp\\snapshot\\containMask.jpg");
                }
                if (File.Exists("D:\\Temp\\snapshot\\withoutMask.jpg"))
                {
                    File.Delete("D:\\Temp\\snapshot\\withoutMask.jpg");
                }
            }
            catch (Exception)
            {
                //do nothing;
            }

        }
       
        #endregion
    }
}
