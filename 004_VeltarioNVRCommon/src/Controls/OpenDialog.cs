/*
 * Lets the user pick a file on a USB partition: it fills a combo with the partitions, lists
 * folders and the files whose extension matches the default extension, and returns the chosen path
 * in FileFullName with DialogResult.OK. Almost every handler first calls
 * USBUtil.ScanSerialDevice() and, when it returns false, shows AlarmBox 3118 and closes the
 * dialog. PopulateListFromPath is the one place that sets lblPath.Text, and LblPath_TextChanged
 * uses that text to enable or disable the Up and Back buttons. Back navigation pops tempPaths,
 * which double-clicking a folder and clicking Up push onto.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.Common.Controls
{
    public partial class OpenDialog : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        private ToolStripMenuItem tmiChecked;
        /// <summary>
        /// Starts as LargeIcon to match tmiLarge, which the designer marks as checked.
        /// </summary>
        private View _view = View.LargeIcon;
        private string fileFullName;
        private string _defaultExt = string.Empty;
        private string _prefix = "temp";
        private string _filter = string.Empty;
        private string _tag = string.Empty;
        /// <summary>
        /// Stack of folders to return to. The last entry is the most recent, and PtbBack_Click pops
        /// it.
        /// </summary>
        private List<string> tempPaths = new List<string>();
        private string tempPartition = "";
        public bool _isSuccess = false;
        public int FileIndex = 0;
        /// <summary>
        /// Folder prefix for GeneralFileName. It is empty unless set, so the candidate name is a
        /// bare file name.
        /// </summary>
        private string sourcePath = "";

        /// <summary>
        /// Fills the list from the first partition before Load runs. Load then selects cbbPath
        /// index 0, and that selection fills the list again.
        /// </summary>
        public OpenDialog(string title, string defaultExt, string filter)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            Text = title;
            _defaultExt = defaultExt;
            _filter = filter;

            List<string> partitionNames = USBUtil.GetUSBPartitionName();
            if (partitionNames.Count > 0)
            {
                PopulateListFromPath(partitionNames[0]);
            }
            // Runs after the first fill, so the texts are in place before the form is shown.
            LoadLanguage();
        }

        public string DefaultPrefix
        {
            get 
            {
                return _prefix;
            }
            set
            {
                _prefix = value;
            }
        }

        /// <summary>
        /// The dialog's result. It is set by OpenFile or BtnSave_Click just before DialogResult
        /// becomes OK.
        /// </summary>
        public string FileFullName
        {
            get { return fileFullName; }
            set { fileFullName = value; }
        }

        public string Title 
        {
            set { Text = value; }
        }

        #region event handling

        /// <summary>
        /// Order matters here. Partitions must be in cbbPath before SelectedIndex = 0, because that
        /// selection fires CbbPath_SelectedIndexChanged, which fills the list.
        /// </summary>
        private void OpenDialog_Load(object sender, EventArgs e)
        {
            Text = I18N.Adapter.GetValue("GF_CONTROL_OPEN");
            InitializePartition();
            InitFileType(_defaultExt);
            lblPath.Text = cbbPath.SelectedText;
            if (cbbPath.Items.Count != 0)
            {
                cbbPath.SelectedIndex = 0;
            }
            if (cbbType.Items.Count != 0)
            {
                cbbType.SelectedIndex = 0;
            }
            ptbUp.Enabled = false;
            ptbUp.Image = Resources.up_dis;
            ptbBack.Enabled = false;
            ptbBack.Image = Resources.back_dis;
            // Folders are added first and files second, because PopulateListFromPath uses icon
            // index 0 for folders and 1 for files.
            iltLarge.Images.Add(Resources.Big_Folder);
            iltLarge.Images.Add(Resources.Big_File);
            iltSmall.Images.Add(Resources.Small_Folder);
            iltSmall.Images.Add(Resources.Small_File);
        }
        /// <summary>
        /// Reads every caption from I18N.Adapter by key, replacing the designer's English defaults.
        /// </summary>
        public void LoadLanguage ()
        {
            lblPartition.Text = I18N.Adapter.GetValue("GF_CONTROL_DISKPARTITION");
            lblPath.Text = I18N.Adapter.GetValue("GF_CONTROL_PATH");
            lblName.Text = I18N.Adapter.GetValue("GF_CONTROL_FILE_NAME");
            lblType.Text = I18N.Adapter.GetValue("GF_CONTROL_FILE_TYPE");
            btnCancel.Text = I18N.Adapter.GetValue("GF_CONTROL_CANCEL");
            btnOpen.Text = I18N.Adapter.GetValue("GF_CONTROL_OPEN");
            lblPathLable.Text = I18N.Adapter.GetValue("GF_CONTROL_PATH");
            tmiSmall.Text = I18N.Adapter.GetValue("LBL_GF_SMALL_ICON");
            tmiLarge.Text = I18N.Adapter.GetValue("LBL_GF_LARGE_ICON");
            tmiList.Text = I18N.Adapter.GetValue("LBL_GF_LIST");
            tmiTile.Text = I18N.Adapter.GetValue("LBL_GF_Tile");
            tmiDetails.Text = I18N.Adapter.GetValue("GF_CONTROL_DETAIL");
        }

        /// <summary>
        /// Switches the list view mode from the context menu and keeps only the clicked item
        /// checked.
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(USBUtil.ScanSerialDevice())
            {
                ToolStripMenuItem tmi = (ToolStripMenuItem)sender;
                // Unchecks every menu item before checking the sender. The cast works because the
                // designer puts only ToolStripMenuItems in cmsView.
                for (int i = 0; i < cmsView.Items.Count; i++)
                {
                    ((ToolStripMenuItem)cmsView.Items[i]).Checked = false;
                }
                tmi.Checked = true;
                // Maps the item by its Name, so renaming a menu item in the designer would leave
                // _view unchanged.
                switch (tmi.Name)
                {
                    case "tmiLarge":
                        _view = View.LargeIcon;
                        break;
                    case "tmiSmall":
                        _view = View.SmallIcon;
                        break;
                    case "tmiTile":
                        _view = View.Tile;
                        break;
                    case "tmiDetails":
                        _view = View.Details;
                        break;
                    case "tmiList":
                        _view = View.List;
                        break;
                }
                ltvFiles.View = _view;
                ltvFiles.Refresh();
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Each partition change reloads the list from the root of the chosen partition.
        /// </summary>
        private void CbbPath_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (USBUtil.ScanSerialDevice())
            {
                PopulateListFromPath(cbbPath.SelectedItem.ToString());
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }
        }

        /// <summary>
        /// Double-clicking a folder opens it. Double-clicking a file accepts it through OpenFile,
        /// which reads the item selected by the click.
        /// </summary>
        private void LtvFiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (USBUtil.ScanSerialDevice())
            {
                ListViewItem lvi = ltvFiles.GetItemAt(e.X, e.Y);
                if (lvi != null)
                {
                    FileSystemInfo fsInfo = (FileSystemInfo)lvi.Tag;
                    if (fsInfo is DirectoryInfo)
                    {
                        // Pushes the parent folder for Back. For example, FullName "E:\video\cam1"
                        // minus Name "cam1" gives "E:\video\".
                        tempPaths.Add(fsInfo.FullName.Substring(0, fsInfo.FullName.Length - fsInfo.Name.Length));
                        PopulateListFromPath(fsInfo.FullName);
                    }
                    else if (fsInfo is FileInfo)
                    {
                        OpenFile();
                    }
                }
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }
        }

        /// <summary>
        /// Builds fileFullName from the one selected item. With no selection it uses lblPath plus
        /// the typed name, adding _defaultExt only when the lower-cased name does not already
        /// contain it.
        /// </summary>
        private void OpenFile()
        {
            if (USBUtil.ScanSerialDevice())
            {
                if (ltvFiles.SelectedItems.Count == 1)
                {
                    FileInfo info = (FileInfo)ltvFiles.SelectedItems[0].Tag;
                    fileFullName = info.FullName;
                }
                else
                {
                    string fileName = txbName.Text;
                    fileFullName = lblPath.Text + (fileName.ToLower().Contains(_defaultExt) ? fileName : fileName + _defaultExt);
                }
                try
                {
                    // Setting DialogResult closes the modal dialog. If that throws, the list is
                    // refreshed when the device is still present, and otherwise the result becomes
                    // No.
                    DialogResult = DialogResult.OK;
                }
                catch (Exception)
                {
                    if (USBUtil.ScanSerialDevice())
                    {
                        PopulateListFromPath(lblPath.Text);
                    }
                    else
                    {
                        DialogResult = DialogResult.No;
                    }
                }
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }
        }

        /// <summary>
        /// Pops the last folder from tempPaths, shows it, and sets the partition text to the first
        /// three characters, such as "E:\".
        /// </summary>
        private void PtbBack_Click(object sender, EventArgs e)
        {
            if (USBUtil.ScanSerialDevice())
            {

                try
                {
                    // On an empty stack, index -1 throws, and the catch branch reloads the current
                    // partition root instead.
                    string path = tempPaths[tempPaths.Count - 1];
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
                    // Greys out Back once no history remains.
                    if (tempPaths.Count == 0)
                    {
                        ChangeBackEnable(false);
                    }
                }
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }

        }

        /// <summary>
        /// Goes up one level and remembers the current folder for Back.
        /// </summary>
        private void PtbUp_Click(object sender, EventArgs e)
        {
            if (USBUtil.ScanSerialDevice())
            {
                // At a partition root there is nowhere to go up to, so Up is disabled first.
                if (lblPath.Text == cbbPath.SelectedItem.ToString())
                {
                    ptbUp.Enabled = false;
                    ptbUp.Image = Resources.up_dis;
                }
                tempPaths.Add(lblPath.Text);
                // The path always ends in "\", so the split has an empty last element, and
                // dropping two elements removes one folder. For example, "E:\a\b\" splits into
                // ["E:","a","b",""], and the loop keeps "E:\a\".
                string[] paths = lblPath.Text.Split('\\');
                string toPath = "";
                for (int i = 0; i < paths.Length - 2; i++)
                {
                    toPath += paths[i] + "\\";
                }
                lblPath.Text = toPath;
                PopulateListFromPath(toPath);
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }
        }

        /// <summary>
        /// Runs on every change made by PopulateListFromPath. Up and Back are disabled only when
        /// the path equals a partition root held in cbbPath.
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
        /// Swaps the image only when the enabled state actually changes, so a hover image set by
        /// MouseEnter is not reset.
        /// </summary>
        private void ChangeUpEnable(bool isEnable)
        {
            if (isEnable)
            {
                if (!ptbUp.Enabled)
                    ptbUp.Image = Resources.up;
            }
            else
            {
                if (ptbUp.Enabled)
                    ptbUp.Image = Resources.up_dis;
            }
            ptbUp.Enabled = isEnable;
        }

        private void ChangeBackEnable(bool isEnable)
        {
            if (isEnable)
            {
                if (!ptbBack.Enabled)
                    ptbBack.Image = Resources.back1;
            }
            else
            {
                if (ptbBack.Enabled)
                    ptbBack.Image = Resources.back_dis;
            }
            ptbBack.Enabled = isEnable;
        }

        /// <summary>
        /// A single click on a file copies its name into the read-only name box. Clicks on folders
        /// leave it unchanged.
        /// </summary>
        private void LtvFiles_MouseClick(object sender, MouseEventArgs e)
        {
            if (USBUtil.ScanSerialDevice())
            {
                ListViewItem lvi = ltvFiles.GetItemAt(e.X, e.Y);
                if (lvi != null)
                {
                    FileSystemInfo fsInfo = (FileSystemInfo)lvi.Tag;
                    if (fsInfo is FileInfo)
                    {
                        txbName.Text = fsInfo.Name;
                    }
                }
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }

        }

        /// <summary>
        /// Wired to the Open button. It rejects a blank name with AlarmBox 2248, and otherwise
        /// joins the name to the current folder.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            if (USBUtil.ScanSerialDevice())
            {
                if (txbName.Text.Trim() == null || txbName.Text.Trim() == "")
                {
                    AlarmBox.Show(2248);
                }
                else
                {
                    string fileName = txbName.Text.Trim();
                    if (lblPath.Text == "")
                    {
                        // With no folder shown, it falls back to the partition at the combo's
                        // index and reads a fresh partition list for it.
                        fileFullName = USBUtil.GetUSBPartitionName()[cbbPath.SelectedIndex] + fileName;
                    }
                    else
                    {
                        fileFullName = lblPath.Text + fileName;
                    }
                    DialogResult = DialogResult.OK;
                }
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }
        }
        /// <summary>
        /// Stores lastPath in the user config file lastPath.xml, under a node keyed by _defaultExt.
        /// It updates the first child's url if one exists and adds a "lastPath" node otherwise. It
        /// does nothing when the file does not exist.
        /// </summary>
        private void setPath(string lastPath)
        {
            string path = FileManager.GetUserConfigFileName("lastPath.xml");
            if (File.Exists(path))
            {
                XmlNodeInfor info = XmlUtil.GetNode(path, _defaultExt);
                if (info.ChildNodes.Count != 0)
                {
                    info.ChildNodes[0].Properties["url"] = lastPath;
                    XmlUtil.UpdateNode(path, _defaultExt, info);
                }
                else
                {
                    info.NodeName = "lastPath";
                    info.Properties.Add("url", lastPath);
                    XmlUtil.AddNode(path, _defaultExt, info);
                }
            }
        }
        /// <summary>
        /// Finds the first free name of the form sourcePath + prefix-index.ext by recursing on
        /// index. For example, if "temp-0.&lt;ext&gt;" exists, it tries "temp-1.&lt;ext&gt;". Only
        /// the part after the last backslash goes into txbName.
        /// </summary>
        private void GeneralFileName(int index)
        {
            string path = string.Format("{0}{1}-{2}.{3}", sourcePath, _prefix, index, _defaultExt);

            if (File.Exists(path))
            {
                GeneralFileName(index = index + 1);
            }
            else
            {
                txbName.Text = path.Substring(path.LastIndexOf("\\") + 1);
            }
        }

        /// <summary>
        /// cbbType gets the filter string as its only entry.
        /// </summary>
        private void InitFileType(string defaultExt)
        {
            cbbType.Items.Add(_filter);
        }

        /// <summary>
        /// Remembers the first partition. It adds only partitions not already in cbbPath, so repeat
        /// calls from PopulateListFromPath's error path do not create duplicates.
        /// </summary>
        private void InitializePartition()
        {
            if (USBUtil.ScanSerialDevice())
            {
                List<string> partitions = USBUtil.GetUSBPartitionName();
                tempPartition = partitions[0];
                foreach (string partition in partitions)
                {
                    if (!cbbPath.Items.Contains(partition))
                    {
                        cbbPath.Items.Add(partition);
                    }
                }
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }
        }

        /// <summary>
        /// Shows one folder: it normalizes the path, sets lblPath, and lists subfolders plus the
        /// files that match the extension.
        /// </summary>
        private void PopulateListFromPath(string path)
        {
            if(USBUtil.ScanSerialDevice())
            {
                // Adds a trailing backslash so that PtbUp_Click's split and the comparisons with
                // partition names see one form.
                if (!path.EndsWith("\\"))
                {
                    path += "\\";
                }
                // Setting this text fires LblPath_TextChanged, which updates the Up and Back
                // buttons.
                lblPath.Text = path;
                ltvFiles.SelectedItems.Clear();
                ltvFiles.Items.Clear();
                try
                {
                    DirectoryInfo directory = new DirectoryInfo(path);
                    FileSystemInfo[] fsInfos = directory.GetFileSystemInfos();
                    foreach (FileSystemInfo fsInfo in fsInfos)
                    {
                        int iconIndex;
                        if (fsInfo is FileInfo)
                        {
                            string ext = "";
                            if (!string.IsNullOrEmpty(_defaultExt))
                                ext = _defaultExt.ToLower();

                            // A file is listed when its extension is non-empty and either
                            // extension contains the other, ignoring case. For example, ".AVI"
                            // matches ".avi". With an empty default extension every extension
                            // contains "", so all files that have an extension are listed.
                            if (fsInfo.Extension != "" && (fsInfo.Extension.ToLower().Contains(ext.ToLower()) || ext.ToLower().Contains(fsInfo.Extension.ToLower())))
                            {
                                iconIndex = 1;
                            }
                            else
                            {
                                iconIndex = -1;
                                // Skips the item entirely, so non-matching files are never added.
                                continue;
                            }
                        }
                        else
                        {
                            iconIndex = 0;
                        }

                        ListViewItem lvi = new ListViewItem(fsInfo.Name, iconIndex);
                        lvi.Tag = fsInfo;
                        ltvFiles.Items.Add(lvi);
                    }
                }
                catch (Exception)
                {
                    // If the folder cannot be read, the partition list is rescanned and AlarmBox
                    // 3119 is shown. The list stays cleared.
                    InitializePartition();
                    AlarmBox.Show(3119);
                }	
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }
 
        }


        /// <summary>
        /// Opens the view menu so that its right edge lines up with the left edge of the View
        /// button.
        /// </summary>
        private void ptbView_Click(object sender, EventArgs e)
        {
            if (USBUtil.ScanSerialDevice())
            {
                Point p = PointToScreen(ptbView.Location);
                cmsView.Show(p.X - cmsView.Width, p.Y);
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }

        }

        private void ptbNew_Click(object sender, EventArgs e)
        {
            if (USBUtil.ScanSerialDevice())
            {
                CreatFile(0);
            }
            else
            {
                AlarmBox.Show(3118);
                Close();
            }
        }

        /// <summary>
        /// Creates the first free folder named New0, New1 and so on under the current path. Each
        /// recursive call checks the next index, and the list is refilled when the calls return.
        /// </summary>
        public void CreatFile(int index)
        {
            string path = lblPath.Text;
            if (Directory.Exists(path + "\\New" + index.ToString()))
            {
                CreatFile(index = index + 1);
            }
            else
            {
                Directory.CreateDirectory(path + "\\New" + index.ToString());
            }
            PopulateListFromPath(path);
        }
        /// <summary>
        /// The designer sets each Tag: "0" Back, "1" Up, "2" View, "3" New. Back and Up show their
        /// hover image only when enabled, while View and New always do.
        /// </summary>
        private void ptbBack_MouseEnter(object sender, EventArgs e)
        {
            PictureBox ptb = sender as PictureBox;
            string tag = ptb.Tag.ToString();
            if (tag == "0")
            {
                if (ptb.Enabled)
                    ptb.Image = Resources.back_enter;
                else
                    ptb.Image = Resources.back_dis;
            }
            else if (tag == "1")
            {
                if (ptb.Enabled)
                    ptb.Image = Resources.up_enter;
                else
                    ptb.Image = Resources.up_dis;
            }
            else if (tag == "2")
            {
                ptb.Image = Resources.view_enter;
            }
            else if (tag == "3")
            {
                ptb.Image = Resources.new_enter;
            }
        }

        /// <summary>
        /// Restores the normal image for each Tag. Disabled Back and Up keep their greyed image.
        /// </summary>
        private void ptbBack_MouseLeave(object sender, EventArgs e)
        {
            PictureBox ptb = sender as PictureBox;
            string tag = ptb.Tag.ToString();
            if (tag == "0")
            {
                if (ptb.Enabled)
                    ptb.Image = Resources.back1;
                else
                    ptb.Image = Resources.back_dis;
            }
            else if (tag == "1")
            {
                if (ptb.Enabled)
                    ptb.Image = Resources.up;
                else
                    ptb.Image = Resources.up_dis;
            }
            else if (tag == "2")
            {
                ptb.Image = Resources.view;
            }
            else if (tag == "3")
            {
                ptb.Image = Resources.new1;
            }
        }
        #endregion
    }
}
