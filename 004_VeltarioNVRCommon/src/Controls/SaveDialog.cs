/*
 * Shows a modal folder browser for choosing a save location and file name, either on USB
 * partitions (when _type is 0) or on fixed local drives. Constructors fill the type combo and list
 * the start folder, then Load fills the partition combo; selecting its first entry lists that
 * partition through CbbPath_SelectedIndexChanged. Folder listings go through PopulateListFromPath,
 * which writes lblPath, and each change of that text enables or disables the Up and Back icons.
 * tempPaths is a history stack shared by Back, Up and folder double-clicks. In USB mode each
 * handler rescans the device first and closes the dialog with an alarm when it is gone, while
 * BtnSave_Click leaves the chosen path in FullFileName with DialogResult OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.I18N;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Controls
{
    public partial class SaveDialog : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// When no USB partition is found, sourcePath keeps its empty initial value for the first
        /// listing.
        /// </summary>
        public SaveDialog(string title, string defaultExt, string filter)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            Text = title;
            _defaultExt = defaultExt;
            _filter = filter;
            List<string> partitions = USBUtil.GetUSBPartitionName();
            if (partitions.Count > 0)
                sourcePath = partitions[0];
            // InitFileType has to run after _defaultExt is assigned, because it reads the field
            // rather than its argument.
            InitFileType(_defaultExt);
            PopulateListFromPath(sourcePath);
            LoadLanguage();
        }

        /// <summary>
        /// Starts the listing at the given path instead of the first USB partition;
        /// PopulateListFromPath rewrites lblPath afterwards with a trailing backslash.
        /// </summary>
        public SaveDialog(string title, string defaultExt, string filter, string path)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            Text = title;
            sourcePath = path;
            _defaultExt = defaultExt;
            _filter = filter;
            lblPath.Text = path;
            InitFileType(_defaultExt);
            PopulateListFromPath(sourcePath);
            LoadLanguage();
        }
        /// <summary>
        /// Same as the path constructor, but _type selects the mode: 0 keeps the USB checks, any
        /// other value browses fixed drives and makes BtnSave_Click return the selected path
        /// itself.
        /// </summary>
        public SaveDialog(string title, string defaultExt, string filter, string path, int type)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            Text = title;
            sourcePath = path;
            _defaultExt = defaultExt;
            _filter = filter;
            _type = type;
            lblPath.Text = path;
            InitFileType(_defaultExt);
            PopulateListFromPath(sourcePath);
            LoadLanguage();
        }
        #region Analyst2.0

        /// <summary>
        /// Uses the localized title; sourcePath is not assigned here, so the first listing runs on
        /// its empty initial value.
        /// </summary>
        public SaveDialog(string defaultExt, string filter)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            Text = Adapter.GetValue("AB_2087");
            _defaultExt = defaultExt;
            _filter = filter;
            InitFileType(defaultExt);
            PopulateListFromPath(sourcePath);
            LoadLanguage();
        }

        /// <summary>
        /// Folder-picking form: no file type is registered, _defaultExt stays empty, and
        /// VisibleControl hides the name and type inputs so only a path can be chosen.
        /// </summary>
        public SaveDialog(string path, int type)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            Text = Adapter.GetValue("AB_2087");
            this._type = type;
            sourcePath = path;
            lblPath.Text = path;
            PopulateListFromPath(sourcePath);
            LoadLanguage();
            VisibleControl();
        }
        #endregion
        #region Public__Member__

        /// <summary>
        /// Prefix for the names probed by GeneralFileName, which runs in Load, so it has to be set
        /// before the dialog is shown.
        /// </summary>
        public string DefaultPrefix { get { return _prefix; } set { _prefix = value; } }
        public string Title { set { Text = value; } }
        /// <summary>
        /// Filled only by BtnSave_Click; null until the user saves.
        /// </summary>
        public string FullFileName { get { return _fullFileName; } }
        /// <summary>
        /// Write-only; getFileName reads the same text box back.
        /// </summary>
        public string FileName { set { txbName.Text = value; } }
        /// <summary>
        /// Read in Load to disable the name box and in BtnSave_Click to skip the name check and the
        /// extension and overwrite handling; set it before showing the dialog for both to take
        /// effect.
        /// </summary>
        public bool BrowseFolder { get { return _browseFolder; } set { _browseFolder = value; } }
        #endregion

        #region Private__Member__
        private ToolStripMenuItem tmiChecked = null;
        private string _defaultExt = string.Empty;
        private string _prefix = "temp";
        private string _fullFileName;
        private string _filter = string.Empty;
        private bool _browseFolder;
        /// <summary>
        /// Starts as LargeIcon to match tmiLarge, which the designer marks as checked.
        /// </summary>
        private View _view = View.LargeIcon;
        #endregion

        /// <summary>
        /// Load replaces any constructor title with the localized save caption. Setting
        /// SelectedIndex to 0 raises CbbPath_SelectedIndexChanged, which lists that partition and
        /// thereby rewrites lblPath.
        /// </summary>
        private void SaveDialog_Load(object sender, EventArgs e)
        {
            this.Text = Adapter.GetValue("GF_CONTROL_SAVE");
            InitializePartition();
            lblPath.Text = cbbPath.SelectedText;
            if (cbbPath.Items.Count != 0)
            {
                cbbPath.SelectedIndex = 0;
            }
            if (cbbType.Items.Count != 0)
            {
                cbbType.SelectedIndex = 0;
            }
            // Up and Back start disabled with their greyed images; they turn on through
            // LblPath_TextChanged once the path leaves a partition root.
            ptbUp.Enabled = false;
            ptbUp.Image = Properties.Resources.up_dis;
            ptbBack.Enabled = false;
            ptbBack.Image = Properties.Resources.back_dis;
            // Probes temp-1, temp-2 and so on under sourcePath; see GeneralFileName.
            GeneralFileName(1);
            if (_browseFolder)
            {
                txbName.Enabled = false;
            }
            // Image order matters: index 0 is the folder icon and index 1 the file icon, matching
            // the imageIndex values PopulateListFromPath assigns, and both lists keep the same
            // order so every view mode shows the right icon.
            iltLarge.Images.Add(global::Veltario.NVR.Common.Properties.Resources.Big_Folder);
            iltLarge.Images.Add(global::Veltario.NVR.Common.Properties.Resources.Big_File);
            iltSmall.Images.Add(global::Veltario.NVR.Common.Properties.Resources.Small_Folder);
            iltSmall.Images.Add(global::Veltario.NVR.Common.Properties.Resources.Small_File);
        }

        /// <summary>
        /// I18N
        /// </summary>
        public void LoadLanguage()
        {
            // Each caption is looked up by key through Adapter.GetValue; lblPath and lblPathLable
            // receive the same path caption.
            lblPartition.Text = Adapter.GetValue("GF_CONTROL_DISKPARTITION");
            lblPath.Text = Adapter.GetValue("GF_CONTROL_PATH");
            lblName.Text = Adapter.GetValue("GF_CONTROL_FILE_NAME");
            lblType.Text = Adapter.GetValue("GF_CONTROL_FILE_TYPE");
            this.btnCancel.Text = Adapter.GetValue("GF_CONTROL_CANCEL");
            this.btnSave.Text = Adapter.GetValue("GF_CONTROL_SAVE");
            lblPathLable.Text = Adapter.GetValue("GF_CONTROL_PATH");

            this.tmiSmall.Text = Adapter.GetValue("LBL_GF_SMALL_ICON");
            this.tmiLarge.Text = Adapter.GetValue("LBL_GF_LARGE_ICON");
            this.tmiList.Text = Adapter.GetValue("LBL_GF_LIST");
            this.tmiTile.Text = Adapter.GetValue("LBL_GF_Tile");
            this.tmiDetails.Text = Adapter.GetValue("GF_CONTROL_DETAIL");
        }
        #region Private__Method__

        /// <summary>
        /// Hides the name and type row so the form acts as a folder picker; the controls still
        /// exist and txbName keeps whatever text it had.
        /// </summary>
        private void VisibleControl()
        {
            this.lblName.Visible = false;
            this.lblType.Visible = false;
            this.cbbType.Visible = false;
            this.txbName.Visible = false;
        }

        /// <summary>
        /// In USB mode the view can only change while the device is present; otherwise the alarm
        /// shows and the dialog closes.
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_type != 0 || USBUtil.ScanSerialDevice())
            {
                ToolStripMenuItem toolItem = (ToolStripMenuItem)sender;
                // Clears every check first so exactly one view item stays checked; the cast holds
                // because the menu contains only the five ToolStripMenuItem entries.
                for (int i = 0; i < cmsView.Items.Count; i++)
                {
                    ((ToolStripMenuItem)cmsView.Items[i]).Checked = false;
                }
                toolItem.Checked = true;
                // The switch keys on the designer Name and has no default, so an item with any
                // other name leaves _view unchanged.
                switch (toolItem.Name)
                {
                    case "tmiLarge": _view = View.LargeIcon; break;
                    case "tmiSmall": _view = View.SmallIcon; break;
                    case "tmiTile": _view = View.Tile; break;
                    case "tmiDetails": _view = View.Details; break;
                    case "tmiList": _view = View.List; break;
                }
                ltvFiles.View = _view;
                ltvFiles.Refresh();
            }
            else
            {
                AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);    //USB has been broken down
                this.Close();
            }

        }
        /// <summary>
        /// Setting DialogResult on a modal form closes it; FullFileName stays unset.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Fires when Load selects index 0 and whenever the user picks another partition; the list
        /// is rebuilt from the partition root.
        /// </summary>
        private void CbbPath_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_type == 0)
            {
               
                if (USBUtil.ScanSerialDevice())
                {
                    PopulateListFromPath(cbbPath.SelectedItem.ToString());
                }
                else
                {
                    AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);    //USB has been broken down
                    this.Close();
                }
            }
            else {
                PopulateListFromPath(cbbPath.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Only folders react to a double click; files are ignored here and handled by
        /// LtvFiles_MouseClick.
        /// </summary>
        private void LtvFiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_type == 0)
            {

                if (USBUtil.ScanSerialDevice())
                {
                    ListViewItem lsvItem = ltvFiles.GetItemAt(e.X, e.Y);
                    if (lsvItem != null)
                    {
                        FileSystemInfo fsi = (FileSystemInfo)lsvItem.Tag;
                        if (fsi is DirectoryInfo)
                        {
                            // Pushes the parent folder before moving in, so Back returns there.
                            // Example: for E:\Video\Cam1 with Name Cam1 the pushed entry is
                            // E:\Video\.
                            tempPaths.Add(fsi.FullName.Substring(0, fsi.FullName.Length - fsi.Name.Length));
                            PopulateListFromPath(fsi.FullName);
                        }
                    }
                }
                else
                {
                    AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);    //USB has been broken down
                    this.Close();
                }
            }
            else
            {
                ListViewItem lsvItem = ltvFiles.GetItemAt(e.X, e.Y);
                if (lsvItem != null)
                {
                    FileSystemInfo fsi = (FileSystemInfo)lsvItem.Tag;
                    if (fsi is DirectoryInfo)
                    {
                        tempPaths.Add(fsi.FullName.Substring(0, fsi.FullName.Length - fsi.Name.Length));
                        PopulateListFromPath(fsi.FullName);
                    }
                }
            }
        }


        private void SaveFile()
        {
            if (lblPath.Text != cbbPath.Text && !Directory.Exists(lblPath.Text))
            {
                if (USBUtil.ScanSerialDevice())
                {
                    string[] s = lblPath.Text.Split('\\');
                    string temp = "";
                    for (int i = 0; i < s.Length - 2; i++)
                        temp += s[i] + "\\";
                    lblPath.Text = temp;
                    PopulateListFromPath(temp);
                }
                else
                {
                    this.DialogResult = DialogResult.No;
                }
            }
            else
            {
                string fileName = lblPath.Text + txbName.Text;
                if (txbName.Text.Contains("/") || txbName.Text.Contains("\\") || txbName.Text.Contains(":") ||
                    txbName.Text.Contains("*") || txbName.Text.Contains("?") || txbName.Text.Contains("\"") ||
                    txbName.Text.Contains("<") || txbName.Text.Contains(">") || txbName.Text.Contains("|"))
                {
                    return;
                }
                if (!fileName.ToLower().Contains(_defaultExt))
                {
                    fileName += _defaultExt;
                }

                try
                {
                    if (fileName == sourcePath)
                    {
                    }
                    else
                    {
                        if (File.Exists(fileName))
                        {
                        }
                        else
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Pops the most recent history entry and lists it; the entry is removed only after
        /// PopulateListFromPath returns.
        /// </summary>
        private void PtbBack_Click(object sender, EventArgs e)
        {
            if (_type == 0)
            {
                if (USBUtil.ScanSerialDevice())
                {
                    string path;
                    try
                    {
                        path = tempPaths[tempPaths.Count - 1];
                        PopulateListFromPath(path);
                        tempPaths.RemoveAt(tempPaths.Count - 1);
                        // Substring(0, 3) keeps a drive root such as E:\ taken from the popped
                        // path.
                        cbbPath.Text = path.Substring(0, 3);

                    }
                    catch
                    {
                        // An empty history makes index -1 throw ArgumentOutOfRangeException, as
                        // does a path shorter than three characters; the catch clears the stack
                        // and relists the current combo text instead.
                        tempPaths.Clear();
                        PopulateListFromPath(cbbPath.Text);
                    }
                    finally
                    {
                        // Runs after PopulateListFromPath may have re-enabled Back through
                        // LblPath_TextChanged, so an empty stack still ends with Back disabled.
                        if (tempPaths.Count == 0)
                        {
                            ChangeBackEnable(false);

                        }
                    }
                }
                else
                {
                    AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);    //USB has been broken down
                    this.Close();
                }
            }
            else
            {
                string path;
                try
                {
                    path = tempPaths[tempPaths.Count - 1];
                    PopulateListFromPath(path);
                    tempPaths.RemoveAt(tempPaths.Count - 1);
                    cbbPath.Text = path.Substring(0, 3);

                }
                catch
                {
                    tempPaths.Clear();
                    PopulateListFromPath(cbbPath.Text);
                }
                finally
                {
                    if (tempPaths.Count == 0)
                    {
                        ChangeBackEnable(false);

                    }
                }
            }
        }

        /// <summary>
        /// Moves one folder up, pushing the current path so Back can return to it.
        /// </summary>
        private void PtbUp_Click(object sender, EventArgs e)
        {
            if (_type == 0)
            {
                if (USBUtil.ScanSerialDevice())
                {
                    // Already at the selected partition root: Up is greyed out, but the steps
                    // below still run.
                    if (lblPath.Text == cbbPath.SelectedItem.ToString())
                    {
                        ptbUp.Enabled = false;
                        ptbUp.Image = Properties.Resources.up_dis;
                    }
                    tempPaths.Add(lblPath.Text);
                    // lblPath ends with a backslash, so the split has an empty last element and
                    // two elements are dropped. Example: E:\Video\Cam1\ splits into E:, Video,
                    // Cam1 and an empty string; keeping the first two gives E:\Video\. At a root
                    // like E:\ only two elements exist and temp stays empty.
                    var s = lblPath.Text.Split(new[] { '\\' });
                    var temp = "";
                    for (var i = 0; i < s.Length - 2; i++)
                        temp += s[i] + "\\";
                    lblPath.Text = temp;
                    PopulateListFromPath(temp);
                }
                else
                {
                    AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);
                    this.Close();
                }
            }
            else
            {
                if (lblPath.Text == cbbPath.SelectedItem.ToString())
                {
                    ptbUp.Enabled = false;
                    ptbUp.Image = Properties.Resources.up_dis;
                }
                tempPaths.Add(lblPath.Text);
                var s = lblPath.Text.Split(new[] { '\\' });
                var temp = "";
                for (var i = 0; i < s.Length - 2; i++)
                    temp += s[i] + "\\";
                lblPath.Text = temp;
                PopulateListFromPath(temp);
            }
        }

        /// <summary>
        /// Every lblPath change, including those from PopulateListFromPath, re-evaluates the
        /// navigation icons: a path equal to a partition entry disables Up and Back, any other path
        /// enables both, regardless of the history stack.
        /// </summary>
        private void LblPath_TextChanged(object sender, EventArgs e)
        {
            if (cbbPath.Items.Contains(lblPath.Text))
            {
                ChangeUpEnable(false);
                ChangeBackEnable(false);
            }
            else
            {
                ChangeUpEnable(true);
                ChangeBackEnable(true);
            }
        }

        /// <summary>
        /// Swaps the image only when the enabled state flips, so a hover image already shown on an
        /// enabled icon is kept; Enabled is set last because the check reads the old state.
        /// </summary>
        private void ChangeUpEnable(bool isEnable)
        {
            if (isEnable)
            {
                if (!ptbUp.Enabled)
                    ptbUp.Image = Properties.Resources.up;
            }
            else
            {
                if (ptbUp.Enabled)
                    ptbUp.Image = Properties.Resources.up_dis;
            }
            ptbUp.Enabled = isEnable;
        }


        /// <summary>
        /// Same rule as ChangeUpEnable for the Back icon, using back1 as the enabled image.
        /// </summary>
        private void ChangeBackEnable(bool isEnable)
        {
            if (isEnable)
            {
                if (!ptbBack.Enabled)
                    ptbBack.Image = Properties.Resources.back1;
            }
            else
            {
                if (ptbBack.Enabled)
                    ptbBack.Image = Properties.Resources.back_dis;
            }
            ptbBack.Enabled = isEnable;
        }
        /// <summary>
        /// In USB mode a single click on a file copies its name into the name box; folders are
        /// ignored.
        /// </summary>
        private void LtvFiles_MouseClick(object sender, MouseEventArgs e)
        {
            if (_type == 0)
            {
                if (USBUtil.ScanSerialDevice())
                {
                    ListViewItem lsvItem = ltvFiles.GetItemAt(e.X, e.Y);
                    if (lsvItem != null)
                    {
                        FileSystemInfo fsi = (FileSystemInfo)lsvItem.Tag;
                        if (fsi is FileInfo)
                        {
                            txbName.Text = fsi.Name;
                        }
                    }
                }
                else
                {
                    AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);    //USB has been broken down
                    this.Close();
                }
            }
            else
            {
                ListViewItem lsvItem = ltvFiles.GetItemAt(e.X, e.Y);
                if (lsvItem != null)
                {
                    FileSystemInfo fsi = (FileSystemInfo)lsvItem.Tag;
                    // In the other mode any clicked item, file or folder, becomes the selection:
                    // its full path goes into lblPath without a trailing backslash, and
                    // BtnSave_Click returns it as is.
                    lblPath.Text = fsi.FullName;
                }
            }
        }
        /// <summary>
        /// USB mode builds FullFileName from the folder in lblPath plus the trimmed name; any other
        /// mode returns the trimmed lblPath text.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            if (_type == 0)
            {
                if (USBUtil.ScanSerialDevice())
                {
                    string fileName = txbName.Text.Trim();
                    if (!_browseFolder)
                    {
                        // A blank or whitespace-only name is rejected unless the dialog browses
                        // for a folder.
                        if (fileName == "")
                        {
                            AlarmBox.Show(AlarmMessage.CO_INPUT_FILENAME);
                            return;
                        }
                    }

                    // With an empty lblPath the combo index is applied to a fresh
                    // GetUSBPartitionName list, which relies on the two keeping the same order.
                    if (lblPath.Text == "")
                    {
                        _fullFileName = USBUtil.GetUSBPartitionName()[cbbPath.SelectedIndex] + fileName;
                    }
                    else
                    {
                        _fullFileName = lblPath.Text + fileName;
                    }
                    if (!_browseFolder)
                    {
                        // The check is case-insensitive and the lowercase extension is appended.
                        // Example: name Clip with _defaultExt AVI gives Clip.avi, while Clip.AVI
                        // is kept as typed.
                        if (!string.IsNullOrEmpty(_fullFileName) && !string.IsNullOrEmpty(_defaultExt))
                        {
                            string defaultExt = _defaultExt.ToLower();
                            if (!_fullFileName.ToLower().EndsWith("." + defaultExt))
                            {
                                _fullFileName = _fullFileName + "." + defaultExt;
                            }
                        }
                        if (File.Exists(_fullFileName))
                        {
                            // Any answer other than Yes returns and keeps the dialog open so the
                            // name can be changed.
                            DialogResult result = AlarmBox.Show(AlarmMessage.IDS_CONFIRM_OVERWRITE_FILE, AlarmType.QUESTION);
                            if (result != DialogResult.Yes)
                            {
                                return;
                            }
                        }
                    }
                    // Setting DialogResult closes the modal dialog; callers read FullFileName
                    // afterwards.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);    //USB has been broken down
                    this.Close();
                }
            }
            else
            {
                _fullFileName = lblPath.Text.Trim();
                this.DialogResult = DialogResult.OK;
            }
        }
        private void setPath(string lastPath)
        {
            string lastPathFileName = FileManager.GetUserConfigFileName("lastPath.xml");
            if (File.Exists(lastPathFileName))
            {

                XmlNodeInfor xmlNode = XmlUtil.GetNode(lastPathFileName, _defaultExt);
                if (xmlNode.ChildNodes.Count != 0)
                {
                    xmlNode.ChildNodes[0].Properties["url"] = lastPath;
                    XmlUtil.UpdateNode(lastPathFileName, _defaultExt, xmlNode);
                }
                else
                {
                    xmlNode.NodeName = "lastPath";
                    xmlNode.Properties.Add("url", lastPath);
                    XmlUtil.AddNode(lastPathFileName, _defaultExt, xmlNode);
                }
            }
        }
        /// <summary>
        /// Builds sourcePath, prefix, a dash, the index, a dot and the extension, and recurses with
        /// the next index while that file exists. Example: with sourcePath E:\, prefix temp and
        /// extension avi it checks E:\temp-1.avi, then E:\temp-2.avi, stopping at the first free
        /// name; recursion depth grows with the number of taken names.
        /// </summary>
        private void GeneralFileName(int index)
        {
            string fileName = string.Format("{0}{1}-{2}.{3}", sourcePath, _prefix,
                index, _defaultExt);
            if (File.Exists(fileName))
            {
                GeneralFileName(++index);
            }
        }
        /// <summary>
        /// Adds one localized entry only when _defaultExt exactly matches one of the lowercase
        /// extensions; the comparison is case-sensitive. Any other extension leaves cbbType empty,
        /// so Load skips selecting an entry.
        /// </summary>
        private void InitFileType(string defaultExt)
        {
            if (_defaultExt == "jpg")
            {
                cbbType.Items.Add(Adapter.GetValue("GF_FILE_TYPE_JPG"));
            }
            if (_defaultExt == "avi")
            {
                cbbType.Items.Add(Adapter.GetValue("GF_FILE_TYPE_AVI"));
            }
            if (_defaultExt == "xml")
            {
                cbbType.Items.Add(Adapter.GetValue("GF_FILE_TYPE_XML"));
            }
            if (_defaultExt == "zip")
            {
                cbbType.Items.Add(Adapter.GetValue("GF_FILE_TYPE_ZIP"));
            }
            if (_defaultExt == "cfg")
            {
                cbbType.Items.Add(Adapter.GetValue("GF_FILE_TYPE_CFG"));
            }
            if (_defaultExt == "log")
            {
                cbbType.Items.Add(Adapter.GetValue("GF_FILE_TYPE_LOG"));
            }
            if (_defaultExt == "bmp")
            {
                cbbType.Items.Add(Adapter.GetValue("GF_FILE_TYPE_BMP"));
            }
        }
        /// <summary>
        /// History stack for Back: double clicks push the parent folder, Up pushes the folder being
        /// left, and PtbBack_Click pops the last entry.
        /// </summary>
        private List<string> tempPaths = new List<string>();
        private string tempPartition = "";
        /// <summary>
        /// Start folder for the first listing and the base for GeneralFileName; stays empty when no
        /// path or partition is supplied.
        /// </summary>
        private string sourcePath = "";
        /// <summary>
        /// 0 selects USB mode with a device check before each action; any other value browses fixed
        /// local drives.
        /// </summary>
        private int _type = 0;
        public bool _isSuccess = false;
        /// <summary>
        /// Adds each partition or drive only if the combo lacks it, so the repeat call from the
        /// PopulateListFromPath error path does not create duplicates.
        /// </summary>
        private void InitializePartition()
        {
            if (_type == 0)
            {
                if (USBUtil.ScanSerialDevice())
                {
                    List<string> arry = USBUtil.GetUSBPartitionName();
                    // Keeps the first partition name in tempPartition.
                    tempPartition = arry[0];
                    foreach (string partition in arry)
                    {
                        if (!cbbPath.Items.Contains(partition))
                            cbbPath.Items.Add(partition);
                    }
                }
                else
                {
                    AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);    //USB has been broken down
                    this.Close();
                }
            }
            else
            {
                DriveInfo[] driveInfo;
                driveInfo = DriveInfo.GetDrives();
                for (int i = 0; i < driveInfo.Length; i++)
                {
                    DriveInfo di = driveInfo[i];
                    // Only fixed drives are offered, and C:\, D:\ and Z:\ are excluded by name.
                    if (di.DriveType == DriveType.Fixed && di.Name != "C:\\" && di.Name != "D:\\" && di.Name != "Z:\\" && !cbbPath.Items.Contains(di.Name))
                    {
                        cbbPath.Items.Add(di.Name);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the raw, untrimmed text of the name box, unlike FullFileName, which is trimmed
        /// and carries the folder and extension.
        /// </summary>
        public string getFileName()
        {
            return txbName.Text;
        }
        /// <summary>
        /// Normalizes the path to end with a backslash, shows it in lblPath (which updates the Up
        /// and Back icons), then rebuilds the list with all subfolders and only the files whose
        /// extension matches _defaultExt.
        /// </summary>
        private void PopulateListFromPath(string path)
        {
            if (_type == 0)
            {
                if (USBUtil.ScanSerialDevice())
                {
                    int imageIndex;
                    if (!path.EndsWith("\\"))
                    {
                        path += "\\";
                    }
                    // lblPath is written before the folder is read, so it shows the requested path
                    // even if listing fails.
                    lblPath.Text = path;
                    ltvFiles.SelectedItems.Clear();
                    ltvFiles.Items.Clear();
                    try
                    {
                        var dir = new DirectoryInfo(path);
                        FileSystemInfo[] infos = dir.GetFileSystemInfos();

                        foreach (FileSystemInfo info in infos)
                        {
                            if (info is FileInfo)
                            {
                                string defaultExt = _defaultExt.ToLower();
                                // Both forms are accepted, so _defaultExt may be given with or
                                // without the dot. Example: with avi, a file a.AVI has Extension
                                // .AVI, lowercased to .avi, which equals the dot plus avi and gets
                                // image 1.
                                if (info.Extension.ToLower() == _defaultExt || info.Extension.ToLower() == "." + _defaultExt)
                                    imageIndex = 1;
                                else
                                    imageIndex = -1;
                            }
                            else
                            {
                                imageIndex = 0;
                            }
                            // -1 marks files of other types, which are left out of the list.
                            if (imageIndex != -1)
                            {
                                // The FileSystemInfo is stored in Tag; the click handlers cast it
                                // back to tell files from folders.
                                var item = new ListViewItem(info.Name, imageIndex) { Tag = info };
                                ltvFiles.Items.Add(item);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // On any failure, such as a removed drive or a folder that cannot be read,
                        // the partition combo is refilled and an alarm shown; the list stays
                        // empty.
                        InitializePartition();
                        AlarmBox.Show(AlarmMessage.SF_OPEN_DIRECTORY_FAIL);
                    }
                }
                else
                {
                    AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);    //USB has been broken down
                    this.Close();
                }
            }
            else {
                // Same listing as the USB branch, without the device check.
                int imageIndex;
                if (!path.EndsWith("\\"))
                {
                    path += "\\";
                }
                lblPath.Text = path;
                ltvFiles.SelectedItems.Clear();
                ltvFiles.Items.Clear();
                try
                {
                    var dir = new DirectoryInfo(path);
                    FileSystemInfo[] infos = dir.GetFileSystemInfos();

                    foreach (FileSystemInfo info in infos)
                    {
                        if (info is FileInfo)
                        {
                            string defaultExt = _defaultExt.ToLower();
                            if (info.Extension.ToLower() == _defaultExt || info.Extension.ToLower() == "." + _defaultExt)
                                imageIndex = 1;
                            else
                                imageIndex = -1;
                        }
                        else
                        {
                            imageIndex = 0;
                        }
                        if (imageIndex != -1)
                        {
                            var item = new ListViewItem(info.Name, imageIndex) { Tag = info };
                            ltvFiles.Items.Add(item);
                        }
                    }
                }
                catch (Exception)
                {
                    InitializePartition();
                    AlarmBox.Show(AlarmMessage.SF_OPEN_DIRECTORY_FAIL);
                }
            }
        }

        private void ptbNew_Click(object sender, EventArgs e)
        {
            if (_type == 0)
            {
                if (USBUtil.ScanSerialDevice())
                {
                    CreatFile(0);
                }
                else
                {
                    AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);    //USB has been broken down
                    this.Close();
                }
            }
            else {
                CreatFile(0);
            }
        }
        /// <summary>
        /// Creates the first free folder named New0, New1 and so on under the current lblPath,
        /// recursing to the next index while the name exists, then relists the folder so the new
        /// entry appears; each recursion level relists on return.
        /// </summary>
        public void CreatFile(int index)
        {
            string path = lblPath.Text;
            if (Directory.Exists(path + "\\New" + index.ToString()))
            {
                CreatFile(++index);
            }
            else
            {
                Directory.CreateDirectory(path + "\\New" + index.ToString());
            }
            PopulateListFromPath(path);
        }

        /// <summary>
        /// Tag identifies the icon: 0 Back, 1 Up, 2 View, 3 New. Back and Up show the hover image
        /// only while enabled, while View and New switch to theirs unconditionally.
        /// </summary>
        private void ptbBack_MouseEnter(object sender, EventArgs e)
        {
            PictureBox send = sender as PictureBox;
            string tag = send.Tag.ToString();
            if (tag == "0")//1.Back
            {
                if (send.Enabled)
                    send.Image = Properties.Resources.back_enter;
                else
                    send.Image = Properties.Resources.back_dis;
            }
            else if (tag == "1")//2.Up
            {
                if (send.Enabled)
                    send.Image = Properties.Resources.up_enter;
                else
                    send.Image = Properties.Resources.up_dis;
            }
            else if (tag == "2")//3.View
            {
                send.Image = Properties.Resources.view_enter;
            }
            else if (tag == "3")//4.New
            {
                send.Image = Properties.Resources.new_enter;
            }
        }

        /// <summary>
        /// Restores the normal or disabled image for the same Tag values, mirroring
        /// ptbBack_MouseEnter.
        /// </summary>
        private void ptbBack_MouseLeave(object sender, EventArgs e)
        {
            PictureBox send = sender as PictureBox;
            string tag = send.Tag.ToString();
            if (tag == "0")//1.Back
            {
                if (send.Enabled)
                    send.Image = Properties.Resources.back1;
                else
                    send.Image = Properties.Resources.back_dis;
            }
            else if (tag == "1")//2.Up
            {
                if (send.Enabled)
                    send.Image = Properties.Resources.up;
                else
                    send.Image = Properties.Resources.up_dis;
            }
            else if (tag == "2")//3.View
            {
                send.Image = Properties.Resources.view;
            }
            else if (tag == "3")//4.New
            {
                send.Image = Properties.Resources.new1;
            }
        }
        #endregion

        /// <summary>
        /// The icon's client position is converted with PointToScreen and shifted left by the menu
        /// width, so the menu's right edge sits at the icon's left edge.
        /// </summary>
        private void ptbView_Click(object sender, EventArgs e)
        {
            if (_type == 0)
            {
                if (USBUtil.ScanSerialDevice())
                {
                    Point p = this.PointToScreen(this.ptbView.Location);
                    this.cmsView.Show(p.X - this.cmsView.Width, p.Y);
                }
                else
                {
                    AlarmBox.Show(AlarmMessage.SF_NO_USBDEVICE);    //USB has been broken down
                    this.Close();
                }
            }
            else
            {
                Point p = this.PointToScreen(this.ptbView.Location);
                this.cmsView.Show(p.X - this.cmsView.Width, p.Y);
            }
        }
    }
}
