/*
 * Loads the static Environments settings from XML config files and the registry, repairs or
 * restores config and log files on disk, and uploads view layouts to the domain. The loaders fill
 * private static fields that other members read later. LoadUserConfig sets _smrSeries, which the
 * SMR and NVR series checks compare against. The registry loader hands the startup, config and
 * buffer paths to FileManager and then takes back its buffer path. Many methods log and skip a bad
 * node or file so the rest still loads, and view uploads use busy flags that the timer handlers
 * poll.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.I18N;
using Veltario.NVR.VersionManager;
using System.Timers;
using System.Threading;
using System.Xml;

namespace Veltario.NVR.Common.Biz
{
    public static partial class Environments
    {
        /// <summary>
        /// load interface style list
        /// </summary>
        private static void LoadViewStyleList(string filePath, ref List<ViewStyleInfor> viewStyleList)
        {
            // The ref parameter is replaced with a fresh list, so whatever list the caller passed
            // in is dropped rather than appended to.
            viewStyleList = new List<ViewStyleInfor>();
            List<XmlNodeInfor> nodes = XmlUtil.GetAllNodes(filePath, "Division-Styles");
            foreach (XmlNodeInfor parentNode in nodes)
            {
                // The try wraps one Division-Style node, so a parse error is logged and only that
                // style is skipped. viewStyleList.Add is the last step, so a style that fails
                // partway is never added half-filled.
                try
                {
                    // Other child names under Division-Styles are ignored.
                    if (parentNode.NodeName == "Division-Style")
                    {
                        ViewStyleInfor viewStyle = new ViewStyleInfor();
                        // Every style gets the same localized wide-view label; it does not depend
                        // on the node.
                        viewStyle.ViewNameWide = I18N.Adapter.GetValue("LBL_LI_WIDE");
                        viewStyle.Style = parentNode.NodeValue;
                        viewStyle.Image = parentNode.Properties["Image"];
                        // Convert.ToInt32 and Convert.ToBoolean throw on text that is not a number
                        // or a boolean, which sends this node to the catch below.
                        viewStyle.RowCount = Convert.ToInt32(parentNode.Properties["RowCount"]);
                        viewStyle.ColumnCount = Convert.ToInt32(parentNode.Properties["ColumnCount"]);
                        viewStyle.DisisionNum = Convert.ToInt32(parentNode.Properties["DivisionNum"]);
                        viewStyle.BigIndexForSendToBig = Convert.ToInt32(parentNode.Properties["BigIndexForSendToBig"]);
                        viewStyle.CheckEnableMega = Convert.ToBoolean(parentNode.Properties["CheckEnableMega"]);
                        viewStyle.StreamOneCount = Convert.ToInt32(parentNode.Properties["StreamOneCount"]);
                        viewStyle.BitmapVariableNameForControlStrip = parentNode.Properties["BitmapVariableNameForControlStrip"];


                        // spotIndex is a comma-separated list of integers, for example "1,4,7",
                        // which adds 1, 4 and 7 to SpotIndexList. A null or empty attribute leaves
                        // the list untouched.
                        String spotIndex = parentNode.Properties["spotIndex"];

                        if (!string.IsNullOrEmpty(spotIndex))
                        {
                            // An empty item, as in "1,,3", makes Convert.ToInt32 throw, and the
                            // whole style is skipped.
                            string[] strIndexs = spotIndex.Split(new char[] { ',' });
                            foreach (string s in strIndexs)
                            {
                                string ss = s;

                                viewStyle.SpotIndexList.Add(Convert.ToInt32(ss));
                            }
                        }

                        // HightDefinitionIndex uses the same comma-separated integer format as
                        // spotIndex.
                        String HightDefinitionIndexList = parentNode.Properties["HightDefinitionIndex"];

                        if (!string.IsNullOrEmpty(HightDefinitionIndexList))
                        {
                            string[] strIndexs = HightDefinitionIndexList.Split(new char[] { ',' });
                            foreach (string s in strIndexs)
                            {
                                string ss = s;

                                viewStyle.HighDefinitionIndexList.Add(Convert.ToInt32(ss));
                            }
                        }

                        // BigIndex is another comma-separated integer list, parsed the same way.
                        String bigIndex = parentNode.Properties["BigIndex"];

                        if (!string.IsNullOrEmpty(bigIndex))
                        {
                            string[] strIndexs = bigIndex.Split(new char[] { ',' });
                            foreach (string s in strIndexs)
                            {
                                string ss = s;

                                viewStyle.BigIndexList.Add(Convert.ToInt32(ss));
                            }
                        }

                        // UnEnableSendToBigIndex is parsed the same way into
                        // UnEnableSendToBigIndexList.
                        String unEnableSendToBigIndex = parentNode.Properties["UnEnableSendToBigIndex"];

                        if (!string.IsNullOrEmpty(unEnableSendToBigIndex))
                        {
                            string[] strIndexs = unEnableSendToBigIndex.Split(new char[] { ',' });
                            foreach (string s in strIndexs)
                            {
                                string ss = s;

                                viewStyle.UnEnableSendToBigIndexList.Add(Convert.ToInt32(ss));
                            }
                        }

                        // Each comma item has the form "key-row|column". The pair is packed into
                        // one number as row * 10 + column, so "3-2|1" adds key 3 with value 21.
                        // The packing only round-trips while the column part stays between 0 and
                        // 9.
                        String spanRowColumnIndex = parentNode.Properties["SpanRowColumnIndex"];

                        if (!string.IsNullOrEmpty(spanRowColumnIndex))
                        {
                            string[] strIndexs = spanRowColumnIndex.Split(new char[] { ',' });
                            foreach (string s in strIndexs)
                            {
                                string ss = s;
                                // An item without '-' or '|' makes str1[1] or str3[1] out of
                                // range; the catch then drops this style.
                                string[] str1 = ss.Split(new char[] { '-' });
                                int index1 = Convert.ToInt32(str1[0]);

                                string str2 = str1[1];
                                string[] str3 = str2.Split(new char[] { '|' });
                                int index2 = Convert.ToInt32(str3[0]);
                                int index3 = Convert.ToInt32(str3[1]);

                                viewStyle.SpanRowColumnIndexList.Add(index1, (index2 * 10) + index3);
                            }
                        }

                        viewStyleList.Add(viewStyle);
                    }
                }
                catch (Exception e) { Outputer.WriteLog("[Tom.Hale@Environments]", e); }
            }
        }

        public static void LoadBuildConfig()
        {
            // The field is reset first, so a missing file, node or Show attribute leaves the build
            // date empty.
            _productBuildDate = "";

            string configFilePath = FileManager.GetUserConfigFileName("Build.xml");
            if (File.Exists(configFilePath))
            {
                XmlNodeInfor node = XmlUtil.GetNode(configFilePath, "BuildDate");
                if (node != null)
                {
                    // The date is used only when Show is exactly "0". A non-empty value gets a
                    // leading dot, so "1234" becomes ".1234", ready to be appended after another
                    // string.
                    if (node.Properties.ContainsKey("Show"))
                    {
                        if (node.Properties["Show"] == "0")
                        {
                            _productBuildDate = node.NodeValue;
                            if (!string.IsNullOrEmpty(_productBuildDate))
                            {
                                _productBuildDate = "." + _productBuildDate;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flips the Show attribute of BuildDate in the user Build.xml and writes the node back. A
        /// Show of 1 becomes "0", and any other number becomes "1". A missing node or non-numeric
        /// Show throws inside the try and is only logged.
        /// </summary>
        public static void UpdateBuildXml()
        {
            try
            {
                string configFilePath = FileManager.GetUserConfigFileName("Build.xml");
                if (File.Exists(configFilePath))
                {
                    XmlNodeInfor node = XmlUtil.GetNode(configFilePath, "BuildDate");

                    if (Convert.ToInt32(node.Properties["Show"].ToString()) == 1)
                        node.Properties["Show"] = "0";
                    else
                        node.Properties["Show"] = "1";

                    XmlUtil.UpdateNode(configFilePath, "BuildDate", node);
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Tom.Hale@SystemUtil]", e);
            }
        }

        /// <summary>
        /// Reads the product type and module from the system SystemConfig.xml, sets
        /// product-specific names, then initializes ProductManager with both values.
        /// </summary>
        private static void LoadSystemConfig()
        {
            string configFilePath = FileManager.GetSystemConfigFileName("SystemConfig.xml");

            Outputer.WriteLine("[Ray.Dunn@Environments]", "LoadSystemConfig -> {0}", configFilePath);

            // Only the Product and Module nodes are used. Enum.Parse throws on a value that is not
            // a member name, and nothing here catches that.
            List<XmlNodeInfor> kvList = XmlUtil.GetAllNodes(configFilePath);
            foreach (XmlNodeInfor kv in kvList)
            {
                string value = kv.NodeValue;

                switch (kv.NodeName)
                {
                    case "Product":
                        _productType = (ProductType)Enum.Parse(typeof(ProductType), value);
                        break;
                    case "Module":
                        _productModle = (ProductModleType)Enum.Parse(typeof(ProductModleType), value);
                        break;
                }
            }

            // Only these two product types change the root name and the sound-wave executable
            // names. Any other type keeps whatever values these statics already hold.
            if (_productType == ProductType.MOCHA)
            {
                VersionInfor.ROOT_NAME = "VideoStation";
                Const.SOUND_WAVE = "VSSoundWave.exe";
                Const.SOUND_WAVE_1 = "VSSoundWave";
            }
            else if (_productType == ProductType.FDMOCHA)
            {
                VersionInfor.ROOT_NAME = "VideoPlayer";
                Const.SOUND_WAVE = "VIPSoundWave.exe";
                Const.SOUND_WAVE_1 = "VIPSoundWave";
            }

            // This runs even when Product or Module is absent from the file; the fields then keep
            // their earlier values.
            ProductManager.InitializeProductManager(_productType, _productModle);
        }

        /// <summary>
        /// Reads the settings of the user's SystemConfig.xml that the start needs: series, station, database
        /// kind, default audio channel and the feature switches.
        /// </summary>
        private static void LoadUserConfig()
        {
            string configFilePath = FileManager.GetUserConfigFileName("SystemConfig.xml");
            if (!File.Exists(configFilePath))
                return;

            // Each known node name sets one field, and unknown names are ignored. Convert and
            // Enum.Parse errors are not caught here.
            foreach (XmlNodeInfor node in XmlUtil.GetAllNodes(configFilePath))
            {
                string value = node.NodeValue;
                switch (node.NodeName)
                {
                    case "Series": _productSeries = value; break;
                    case "SMRSeries": _smrSeries = value; break;
                    case "StationID": _stationID = value; break;
                    case "NvrGroupIp": _nvrGroupIp = value; break;
                    case "DBType": _dbType = (DBType)Enum.Parse(typeof(DBType), value); break;
                    case "Default-Channel":
                        // Default-Channel keeps its data in attributes, not in its value. When
                        // they are absent, the server id falls back to an empty string and the
                        // camera id to -1.
                        _defaultAudioServerId = node.GetProperty("serverId", string.Empty);
                        _defaultAudioCameraId = Convert.ToInt32(node.GetProperty("cameraId", "-1"));
                        break;
                    case "PlayBackTime": _playBackTime = Convert.ToInt32(value); break;
                    case "PlayBackFileMaximumSize": _playBackFileMaximumSize = Convert.ToInt32(value); break;
                    case "MaximumFloatWindowNum": _maximumFloatWindowNum = Convert.ToInt32(value); break;
                    case "EnableMega": _enableMega = Convert.ToBoolean(value); break;
                    case "EnablePlayInBackground": _enablePlayInBackground = Convert.ToBoolean(value); break;
                    case "EnableSendTo": _enableSendTo = Convert.ToBoolean(value); break;
                    case "EnableFour": _enableFour = Convert.ToBoolean(value); break;
                    case "EnableStorageEdit": _enableStorageEdit = Convert.ToBoolean(value); break;
                    case "EnableShutdown": _enableShutdown = Convert.ToBoolean(value); break;
                    case "EnableSoftupdate": _enableSoftupdate = Convert.ToBoolean(value); break;
                    case "EnableEditNVR": _enableEditNVR = Convert.ToBoolean(value); break;
                }
            }
        }

        /// <summary>
        /// Reads PortConfig.xml: each port node gives the port used on this machine (local), through the
        /// domain (remote) and over the internet.
        /// </summary>
        private static void LoadUserPortConfig()
        {
            string configFilePath = FileManager.GetUserConfigFileName("PortConfig.xml");
            if (!File.Exists(configFilePath))
                return;

            // All three port attributes are read for every node, defaulting to "0". For the last
            // four cases they go unused, because those ports come from the node value instead.
            foreach (XmlNodeInfor node in XmlUtil.GetAllNodes(configFilePath))
            {
                int local = Convert.ToInt32(node.GetProperty("local", "0"));
                int remote = Convert.ToInt32(node.GetProperty("remote", "0"));
                int internet = Convert.ToInt32(node.GetProperty("internet", "0"));
                switch (node.NodeName)
                {
                    case "Communication": _localCommunicationPort = local; _remoteCommunicationPort = remote; _internetCommunicationPort = internet; break;
                    case "Data": _localDataPort = local; _remoteDataPort = remote; _internetDataPort = internet; break;
                    case "DownloadLogMessage": _localDownloadLogMessagePort = local; _remoteDownloadLogMessagePort = remote; _internetDownloadLogMessagePort = internet; break;
                    case "DownloadLogData": _localDownloadLogDataPort = local; _remoteDownloadLogDataPort = remote; _internetDownloadLogDataPort = internet; break;
                    // Convert.ToInt16 throws OverflowException for a LiveStream value above 32767,
                    // while the other single-value ports accept the full Int32 range.
                    case "LiveStream": _liveStreamPort = Convert.ToInt16(node.NodeValue); break;
                    case "DualAudio": _dualAudioPort = Convert.ToInt32(node.NodeValue); break;
                    case "VideoStation": _videoStationPort = Convert.ToInt32(node.NodeValue); break;
                    case "Omnicom": _omnicomPort = Convert.ToInt32(node.NodeValue); break;
                }
            }
        }

        /// <summary>
        /// This and the series checks that follow must run after LoadUserConfig, because they
        /// compare _smrSeries with an enum member name. The comparison is ordinal and
        /// case-sensitive, so "smr5000" does not match.
        /// </summary>
        private static void LoadSMR5000Config()
        {
            _isSMR5000 = _smrSeries == SMRSeriesType.SMR5000.ToString();
        }

        private static void LoadSMR6000Config()
        {
            _isSMR6000 = _smrSeries == SMRSeriesType.SMR6000.ToString();
        }

        /// <summary>
        /// Both flags come from the same string, so at most one of them is true.
        /// </summary>
        private static void LoadSMR8000Config()
        {
            _isSMR8000 = _smrSeries == SMRSeriesType.SMR8000.ToString();
            _isSMR8000U = _smrSeries == SMRSeriesType.SMR8000U.ToString();
        }

        private static void LoadNVR2000Config()
        {
            _isNVR2000 = _smrSeries == SMRSeriesType.NVR2000.ToString();
            _isNVR2100 = _smrSeries == SMRSeriesType.NVR2100.ToString();
        }

        /// <summary>
        /// Reads the product's LocalMachine registry values. Key names are upper-cased, so they
        /// match whatever their case in the registry. Keys not listed below are ignored.
        /// </summary>
        private static void LoadRegistryConfig()
        {
            string mainKey = ProductManager.GetRegistryKey();

            Dictionary<string, string> kvList = RegistryUtil.GetProperties(RegistryMainKeyType.LocalMachine, mainKey);

            foreach (KeyValuePair<string, string> kv in kvList)
            {
                string key = kv.Key.ToUpper();
                string value = kv.Value;

                switch (key)
                {
                    case "LOCATION":
                        // The install location is normalized with StringUtil.PadEnd, so the db
                        // file names can be appended straight after it.
                        _startupPath = StringUtil.PadEnd(value, @"\");
                        break;
                    case "BUFFERPATH":
                        _bufferPath = value;
                        break;
                    case "CONFIGPATH":
                        _configPath = StringUtil.PadEnd(value, @"\");

                        // The three database paths are built only from CONFIGPATH. For a config
                        // path of "C:\Data\", the main database becomes "C:\Data\db\NVR.db".
                        // Without a CONFIGPATH value they are not set here.
                        _dbPath = string.Format(@"{0}{1}", _configPath, @"db\NVR.db");
                        _cameraDBPath = string.Format(@"{0}{1}", _configPath, @"db\Camera.db");
                        _permissionDBPath = string.Format(@"{0}{1}", _configPath, @"db\Permission.db");

                        break;
                    case "VERSION":
                        _productVersion = value;
                        break;
                    case "TYPE":
                        _clientType = value;
                        break;
                    case "NOBRAND":
                        VersionInfor.NoBrand = Convert.ToBoolean(value);
                        break;
                }
            }

            // For VIP products FileManager is not initialized here, yet its BufferPath is still
            // read just below.
            if (ProductType != ProductType.VIP)
            {
                FileManager.InitializeFileManager(_startupPath, _configPath, _bufferPath);
            }

            // The registry buffer path is replaced by FileManager's value. When that value is
            // null, playback is turned off.
            _bufferPath = FileManager.BufferPath;

            if (_bufferPath == null)
            {
                _enablePlayBack = false;
            }
        }

        /// <summary>
        /// Builds the list of enabled module functions from ModuleFunction.xml. Each node value is
        /// trimmed and parsed as a ModuleFunctionType, and values that do not parse are silently
        /// skipped.
        /// </summary>
        private static void InitModuleFunctionList()
        {
            string configFilePath = FileManager.GetUserConfigFileName("ModuleFunction.xml");
            if (File.Exists(configFilePath))
            {
                List<XmlNodeInfor> nodes = XmlUtil.GetAllNodes(configFilePath, "root");
                foreach (XmlNodeInfor node in nodes)
                {
                    try
                    {
                        ModuleFunctionType mft = (ModuleFunctionType)Enum.Parse(typeof(ModuleFunctionType), node.NodeValue.Trim());
                        _moduleFunctionList.Add(mft);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// An empty function list means every function is allowed, so a missing ModuleFunction.xml
        /// enables everything. Otherwise only the listed functions are allowed.
        /// </summary>
        public static bool IsHaveFunction(ModuleFunctionType functionType)
        {
            try
            {
                if (_moduleFunctionList.Count == 0)
                    return true;

                if (_moduleFunctionList.Contains(functionType))
                    return true;
                return false;
            }
            catch (Exception)
            {
            }

            // Reached only if the list access throws; the method then answers true.
            return true;
        }

        /// <summary>
        /// Moves files left in a Special folder on drive D into the application folder, then
        /// deletes the Special folder. Any error stops the remaining steps and is only logged.
        /// </summary>
        private static void RecoverSpecialFile()
        {
            try
            {
                //special file 
                string specialDir = "D:\\VMS Client\\Config\\Special";
                if (!Directory.Exists(specialDir))
                    return;

                string fileName = "D:\\VMS Client\\Config\\Special\\RuleTemplate.xml";
                string destFile;
                if (File.Exists(fileName))
                {
                    // RuleTemplate.xml is copied into both Config and ConfigBake before the source
                    // is deleted, so the backup matches the live file.
                    destFile = Application.StartupPath + "\\Config" + "\\RuleTemplate.xml";
                    File.Copy(fileName, destFile, true);
                    destFile = Application.StartupPath + "\\ConfigBake" + "\\RuleTemplate.xml";
                    File.Copy(fileName, destFile, true);
                    File.Delete(fileName);
                }

                fileName = "D:\\VMS Client\\Config\\Special\\XmlEmap.xml";
                if (File.Exists(fileName))
                {
                    destFile = Application.StartupPath + "\\Resource" + "\\XmlEmap.xml";
                    File.Copy(fileName, destFile, true);
                    File.Delete(fileName);
                }

                // Every file directly in emap_userSetting is copied, overwriting same-named files.
                // Subfolders are not copied, but the whole source tree is deleted afterwards.
                string dirName = "D:\\VMS Client\\Config\\Special\\emap_userSetting";
                string destDir;
                if (Directory.Exists(dirName))
                {
                    destDir = Application.StartupPath + "\\Icons\\emap_userSetting" + "\\";
                    if (!Directory.Exists(destDir))
                    {
                        Directory.CreateDirectory(destDir);
                    }
                    DirectoryInfo dirtory = new DirectoryInfo(dirName);
                    FileInfo[] files = dirtory.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        File.Copy(file.FullName, destDir + file.Name, true);
                    }
                    Directory.Delete(dirName, true);
                }

                // ImagePlug is handled the same way as emap_userSetting, with its own target
                // folder under Icons.
                dirName = "D:\\VMS Client\\Config\\Special\\ImagePlug";
                if (Directory.Exists(dirName))
                {
                    destDir = Application.StartupPath + "\\Icons\\ImagePlug" + "\\";
                    if (!Directory.Exists(destDir))
                    {
                        Directory.CreateDirectory(destDir);
                    }
                    DirectoryInfo dirtory = new DirectoryInfo(dirName);
                    FileInfo[] files = dirtory.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        File.Copy(file.FullName, destDir + file.Name, true);
                    }
                    Directory.Delete(dirName, true);
                }

                // Deleted last, so anything left in Special that the steps above do not handle is
                // removed too.
                Directory.Delete("D:\\VMS Client\\Config\\Special", true);
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Tom.Hale@Environments@RecoverSpecialFile]", e);
            }
        }

        /// <summary>
        /// Collects log folders from drives E to Y into one folder on drive Z. A top-level folder
        /// on a drive counts as a log folder when any file directly in it ends with one of the
        /// LogDB names.
        /// </summary>
        public static void CopyLogToDriver_Z()
        {
            string destDir = "Z:\\Veltario_log";
            try
            {
                // A failure to create the target is logged, and the copy loop still runs.
                if (!Directory.Exists(destDir))
                    Directory.CreateDirectory(destDir);
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Tom.Hale@Environments@CopyLogToDriver_Z]", e);
            }

            // Walks the drive letters from 'e' to 'y' inclusive. Each drive has its own try, so an
            // unreadable drive is logged and the next one is tried.
            for (char i = 'e'; i <= 'y'; i++)
            {
                try
                {
                    string dirName = string.Format("{0}:\\", i);
                    if (Directory.Exists(dirName))
                    {
                        DirectoryInfo driver = new DirectoryInfo(dirName);
                        DirectoryInfo[] dirs = driver.GetDirectories();
                        foreach (DirectoryInfo dir in dirs)
                        {
                            FileInfo[] dirfiles = dir.GetFiles();
                            foreach (FileInfo file in dirfiles)
                            {
                                if (file.Name.EndsWith("LogDB") || file.Name.EndsWith("LogDBCopy") || file.Name.EndsWith("LogDB.db") || file.Name.EndsWith("LogDB.zip"))
                                {
                                    DirectoryInfo source = dir;
                                    DirectoryInfo target = new DirectoryInfo(destDir);
                                    // The folder's contents go straight into the shared target,
                                    // not into a subfolder named after it. Matching folders on
                                    // several drives therefore overwrite each other's same-named
                                    // files. The break ends the file scan once the folder has been
                                    // copied.
                                    CopyLogDirectory(source, target);
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Outputer.WriteLog("[Tom.Hale@Environments@CopyLogToDriver_Z]", e);
                }
            }
        }

        /// <summary>
        /// Copies a backed-up configuration tree onto drive D. It returns 0 after copying, -2 when
        /// drive D does not exist and -1 when bakeDir does not exist. Storages.ini is never
        /// restored.
        /// </summary>
        public static int RecoverBakeConfigFileToDriver_D(string bakeDir)
        {
            if (Directory.Exists(bakeDir))
            {
                if (Directory.Exists("D:\\"))
                {
                    DirectoryInfo bakeConfigDir = new DirectoryInfo(bakeDir);
                    DirectoryInfo[] dirs = bakeConfigDir.GetDirectories();
                    // Each top-level subfolder is copied recursively in its own try, so one
                    // failing folder does not stop the others.
                    foreach (DirectoryInfo dir in dirs)
                    {
                        try
                        {
                            CopyDirectoryToDirectory(dir, @"D:\");
                        }
                        catch (Exception e)
                        {
                            Outputer.WriteLog("[Tom.Hale@Environments@RecoverBakeConfigFileToDriver_D]", e);
                        }
                    }

                    FileInfo[] files = bakeConfigDir.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        // The name check ignores case, so "Storages.INI" is skipped too.
                        if (file.Name.ToLower() == "storages.ini")
                        {
                            continue;
                        }

                        // The target comes from replacing "<root>BakeConfig\" with "D:\". For
                        // example, "E:\BakeConfig\App\x.xml" becomes "D:\App\x.xml". This expects
                        // bakeDir to be the BakeConfig folder directly under its drive's root.
                        string dest = file.FullName.Replace(bakeConfigDir.Root.Name + @"BakeConfig\", @"D:\");
                        // The folder part is cut at the last backslash and created if missing,
                        // because File.Copy does not create folders.
                        string targetDir = dest.Substring(0, dest.LastIndexOf(@"\"));
                        if (!Directory.Exists(targetDir))
                        {
                            Directory.CreateDirectory(targetDir);
                        }
                        File.Copy(file.FullName, dest, true);
                    }
                    return 0;
                }
                else
                {
                    return -2;
                }
            }
            return -1;
        }

        /// <summary>
        /// Recursive helper for RecoverBakeConfigFileToDriver_D. It uses the same
        /// BakeConfig-to-target path replacement and the same storages.ini skip. Each subfolder and
        /// each file has its own try, so one failure is logged and the walk goes on.
        /// </summary>
        private static void CopyDirectoryToDirectory(DirectoryInfo sourceDir, string targetPrefix)
        {
            FileSystemInfo[] fileList = sourceDir.GetFileSystemInfos();
            foreach (FileSystemInfo f in fileList)
            {
                if (f is DirectoryInfo)
                {
                    try
                    {
                        CopyDirectoryToDirectory(f as DirectoryInfo, targetPrefix);
                    }
                    catch (Exception e)
                    {
                        Outputer.WriteLog("[Tom.Hale@Environments@RecoverBakeConfigFileToDriver_D]", e);
                    }
                }
                else if (f is FileInfo)
                {
                    try
                    {
                        if (f.Name.ToLower() == "storages.ini")
                        {
                            continue;
                        }

                        // sourceDir.Root is the same drive root at every depth, so nested files
                        // map the same way as top-level ones.
                        string target = f.FullName.Replace(sourceDir.Root.Name + @"BakeConfig\", targetPrefix);
                        string targetDir = target.Substring(0, target.LastIndexOf(@"\"));
                        if (!Directory.Exists(targetDir))
                        {
                            Directory.CreateDirectory(targetDir);
                        }
                        File.Copy(f.FullName, target, true);
                    }
                    catch (Exception e)
                    {
                        Outputer.WriteLog("[Tom.Hale@Environments@RecoverBakeConfigFileToDriver_D]", e);
                    }
                }
            }
        }

        /// <summary>
        /// Copies a log folder tree into targetDir. Subfolders are mirrored under the target, and
        /// files whose name contains "stream" in any case are left out.
        /// </summary>
        private static void CopyLogDirectory(DirectoryInfo logDir, DirectoryInfo targetDir)
        {
            try
            {
                if (!targetDir.Exists)
                    targetDir.Create();

                FileInfo[] files = logDir.GetFiles();
                foreach (FileInfo file in files)
                {
                    try
                    {
                        // Existing files in the target are overwritten. A failing file is logged
                        // and the loop moves on.
                        if (!file.Name.ToLower().Contains("stream"))
                            File.Copy(file.FullName, targetDir.FullName + @"\" + file.Name, true);
                    }
                    catch (Exception e)
                    {
                        Outputer.WriteLog("[Tom.Hale@Environments@CopyLogDirectory]", e);
                    }
                }

                DirectoryInfo[] subDirs = logDir.GetDirectories();
                foreach (DirectoryInfo subdir in subDirs)
                {
                    // A subfolder of the same name is built under the target. The recursive call
                    // creates it on demand through targetDir.Create.
                    string tempPath = targetDir.FullName + @"\" + subdir.Name;
                    DirectoryInfo subDir = new DirectoryInfo(tempPath);
                    CopyLogDirectory(subdir, subDir);
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Tom.Hale@Environments@CopyLogDirectory]", e);
            }
        }

        /// <summary>
        /// Checks that every .xml file in the user Config folder still parses. A broken file is
        /// replaced from ConfigBake, then from the install's source config, and is deleted when
        /// neither is available.
        /// </summary>
        private static void CheckFile()
        {
            string path = string.Format(@"{0}Config", FileManager.UserConfigPath);

            // Only the top level of the folder is checked, and the extension match is
            // case-sensitive.
            if (Directory.Exists(path))
            {
                DirectoryInfo dirs = new DirectoryInfo(path);
                FileInfo[] file = dirs.GetFiles();
                foreach (FileInfo item in file)
                {
                    if (item.Name.EndsWith(".xml"))
                    {
                        string fileName = item.FullName;
                        // Only XmlException counts as a broken file. Other errors, such as an
                        // unreadable file, are not caught and end the method.
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(fileName);
                        }
                        catch (XmlException)
                        {
                            Outputer.WriteLog("[Tom.Hale@Environments@CheckFile]", "File {0} is error", fileName);
                            // Takes the bare file name after the last slash or backslash, so the
                            // same name can be looked up in ConfigBake.
                            string slashFileName = fileName.Substring(fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                            string bakeFileName = ConfigPath + @"ConfigBake\" + slashFileName;
                            if (File.Exists(bakeFileName))
                            {
                                try
                                {
                                    XmlDocument bakeDoc = new XmlDocument();
                                    // The backup is parsed before it is copied over the live file,
                                    // so a broken backup never replaces it.
                                    bakeDoc.Load(bakeFileName);

                                    File.Copy(bakeFileName, fileName, true);
                                    Outputer.WriteLog("[Tom.Hale@Environments@CheckFile]", "Copy BakeFile {0} to File {1}", bakeFileName, fileName);
                                }
                                catch (XmlException)
                                {
                                    Outputer.WriteLog("[Tom.Hale@Environments@CheckFile]", "BakeFile {0} is error", bakeFileName);
                                    // Goes one folder above the application folder. For example,
                                    // "C:\A\B\bin" gets a trailing backslash, the first cut
                                    // removes that backslash, and the second cut gives "C:\A\B".
                                    // The source folder is then "C:\A\B\Config\<ProductModle>
                                    // Client\Config\".
                                    string path_app = AppPath;
                                    if (!path_app.EndsWith(@"\")) path_app += @"\";
                                    string sourcesPath = path_app;
                                    sourcesPath = sourcesPath.Substring(0, sourcesPath.LastIndexOfAny(new[] { '\\', '/' }));
                                    sourcesPath = sourcesPath.Substring(0, sourcesPath.LastIndexOfAny(new[] { '\\', '/' }));
                                    sourcesPath = string.Format(@"{0}\Config\{1} Client\Config\", sourcesPath, ProductModle);
                                    if (Directory.Exists(sourcesPath))
                                    {
                                        string sourcesFileName = sourcesPath + item.Name;
                                        if (File.Exists(sourcesFileName))
                                        {
                                            // The source file is copied over both the live file
                                            // and its backup without being parsed first.
                                            File.Copy(sourcesFileName, item.FullName, true);
                                            File.Copy(sourcesFileName, bakeFileName, true);
                                            Outputer.WriteLog("[Tom.Hale@Environments@CheckFile]", "Copy SourcesFile {0} to File {1}", sourcesFileName, item.FullName);
                                        }
                                        else
                                        {
                                            // With no backup and no source file left, the broken
                                            // file is deleted so later loads do not fail on it.
                                            File.Delete(item.FullName);
                                            Outputer.WriteLog("[Tom.Hale@Environments@CheckFile]", "SourcesFile {0} is not exist, Delete File {1}", sourcesFileName, item.FullName);
                                        }
                                    }
                                    else
                                    {
                                        File.Delete(item.FullName);
                                        Outputer.WriteLog("[Tom.Hale@Environments@CheckFile]", "SourcesDirectory {0} is not exist, Delete File {1}", sourcesPath, item.FullName);
                                    }
                                }
                            }
                            else
                            {
                                File.Delete(item.FullName);
                                Outputer.WriteLog("[Tom.Hale@Environments@CheckFile]", "BakeFile {0} is not exist, Delete File {1}", bakeFileName, item.FullName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread. It stops the timer so the handler fires once per start, then
        /// waits in 500 ms steps until no view upload is running.
        /// </summary>
        static void _tmrUpdateView_Elapsed(object sender, ElapsedEventArgs e)
        {
            TimerUtil.Stop(_tmrUpdateView);

            while (_isUpdatingViewConfig)
            {
                Thread.Sleep(500);
            }

            // The waiting flag is cleared before the upload starts.
            _isWaitingForUpdateViewConfig = false;

            UpdateViewCongFile(PlayType.PlayBack);
        }

        /// <summary>
        /// Same sequence as the playback handler, but for the TV-wall view config and its own timer
        /// and flags.
        /// </summary>
        static void _tmrUpdateTVWallView_Elapsed(object sender, ElapsedEventArgs e)
        {
            TimerUtil.Stop(_tmrUpdateTVWallView);

            while (_isUpdatingTVWallViewConfig)
            {
                Thread.Sleep(500);
            }

            _isWaitingForUpdateTVWallViewConfig = false;

            UpdateViewCongFile(PlayType.TVWall);
        }

        public static void UploadView()
        {
            StartUpdateViewConfig();            
        }

        /// <summary>
        /// Uploads either the playback or the TV-wall view config. It copies the file to the
        /// download temp folder and passes that copy, with LoginDomain, to a static domain-utility
        /// method called by reflection. The result is returned as an int, and it is 0 when the copy
        /// or the call fails.
        /// </summary>
        public static int UpdateViewCongFile(PlayType playType)
        {
            string configFileName = "";
            string tempFileName = "";

            // Only PlayBack and TVWall are handled. Any other value leaves both names empty;
            // File.Copy then throws inside the try, and the method returns 0.
            if (playType == PlayType.PlayBack)
            {
                // The busy flag is set before the copy, so the timer handlers wait while this
                // runs. It is cleared at the end whether or not the upload succeeded.
                _isUpdatingViewConfig = true;
                configFileName = FileManager.GetUserConfigFileName("ViewConfig.xml");
                tempFileName = FileManager.GetDownloadTemporaryDir();
                tempFileName += "ViewConfig.xml";
            }
            else if (playType == PlayType.TVWall)
            {
                _isUpdatingTVWallViewConfig = true;
                configFileName = FileManager.GetUserConfigFileName("TVWallViewConfig.xml");
                tempFileName = FileManager.GetDownloadTemporaryDir();
                tempFileName += "TVWallViewConfig.xml";
            }

            object objResult = 0;
            try
            {
                // The upload works on a copy, so the live config file is not held open during the
                // reflected call.
                File.Copy(configFileName, tempFileName, true);

                if (File.Exists(tempFileName))
                {
                    if (playType == PlayType.PlayBack)
                    {
                        // The upload is registered as current work only while the reflected call
                        // runs.
                        AddCurrentWorkThread(WorkThreadType.UpdateViewConfigFile);

                        objResult = ReflectionUtil.InvokeStaticMethod(DLL_DOMAIN_UTILITY, CLASS_DOMAIN_UTIL, "UpdateViewConfigFile", new Type[] { typeof(DomainInfor), typeof(string) }, new object[] { LoginDomain, tempFileName });

                        RemoveCurrentWorkThread(WorkThreadType.UpdateViewConfigFile);
                    }
                    else
                    {
                        AddCurrentWorkThread(WorkThreadType.UpdateTVWallViewConfigFile);

                        objResult = ReflectionUtil.InvokeStaticMethod(DLL_DOMAIN_UTILITY, CLASS_DOMAIN_UTIL, "UpdateTVWallViewConfigFile", new Type[] { typeof(DomainInfor), typeof(string) }, new object[] { LoginDomain, tempFileName });

                        RemoveCurrentWorkThread(WorkThreadType.UpdateTVWallViewConfigFile);
                    }
                }
            }
            catch (Exception e) { Outputer.WriteLog("Tom.Hale@Environmonts", e); }

            // The temporary copy is removed on both success and failure.
            if (File.Exists(tempFileName))
                File.Delete(tempFileName);

            if (playType == PlayType.PlayBack)
                _isUpdatingViewConfig = false;
            else if (playType == PlayType.TVWall)
                _isUpdatingTVWallViewConfig = false;

            // Convert.ToInt32 gives 0 for a null result.
            return Convert.ToInt32(objResult);
        }
        /// <summary>
        /// Returns the fixed, ready drive that comes last in DriveInfo.GetDrives order, or null
        /// when there is none.
        /// </summary>
        private static DriveInfo GetLastDrive()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            
            for (int i = drives.Length - 1; i >= 0; i--)
            {
                if (drives[i].DriveType == DriveType.Fixed && drives[i].IsReady)
                {
                    return drives[i];
                }
            }
            
            return null;
        }
        /// <summary>
        /// Returns the largest fixed, ready drive by TotalSize, or null when there is none. Because
        /// of the &gt;= test, a tie goes to the drive listed later.
        /// </summary>
        private static DriveInfo GetMaxDrive()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            DriveInfo maxDrive=null;
            
            foreach (DriveInfo drive in drives)
            {
                if (drive.DriveType == DriveType.Fixed && drive.IsReady)
                {
                    if (maxDrive == null)
                    {
                        maxDrive = drive;
                    }
                    else if (drive.TotalSize >= maxDrive.TotalSize)
                        maxDrive = drive;
                }                
            }
            
            return maxDrive;
        }
       
        /// <summary>
        /// Builds a DriveInfo from the first character of _startupPath, so the path must start with
        /// a drive letter. A null or empty path makes Substring throw.
        /// </summary>
        private static DriveInfo GetCurrentDrive()
        {
            string driveName = _startupPath.Substring(0, 1);
           
            DriveInfo drive = new DriveInfo(driveName);
            
            return drive;
        }

        /// <summary>
        /// Returns StreamOneCount for the first division style whose Style matches. For a style
        /// that has CheckEnableMega set, the count is used only while EnableMega is on and is 0
        /// otherwise. An unknown style also gives 0.
        /// </summary>
        public static int GetStreamOneNum(string style)
        {
            int _streamOneNum = 0;
            foreach (ViewStyleInfor viewStyle in Environments.DivisionStyleList)
            {
                if (viewStyle.Style == style)
                {
                    if (viewStyle.CheckEnableMega)
                    {
                        if (Environments.EnableMega)
                        {
                            _streamOneNum = viewStyle.StreamOneCount;
                        }
                    }
                    else
                    {
                        _streamOneNum = viewStyle.StreamOneCount;
                    }
                    // Stops at the first match, so a duplicate style name later in the list is
                    // never read.
                    break;
                }
            }
            return _streamOneNum;
        }
    }
}
