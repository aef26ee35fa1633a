/*
 * Resolves the client's folders once at startup and then turns server, camera and time values into
 * paths for configuration files, temporary downloads and replay video and index files.
 * InitializeFileManager must run before the user configuration getters, because it fills the
 * static path fields they read. Replay names come in two forms that must agree: a colon-separated
 * item of seven fields (server, camera, year, month, day, hour, minute) and a file path under
 * Environments.DownloadPath. UpdateDownloadRecord writes a download's state through
 * DownloadedFileDAO and raises StopDownload with the file name once that write succeeds or the
 * download is cancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.Sidewipe.DAO;
using Veltario.NVR.Common.Utility;

namespace Veltario.NVR.Common.Biz
{
    /// <summary>
    /// All state is static, so every caller in the process shares the same resolved paths and the
    /// same last replay lookup.
    /// </summary>
    public static class FileManager
    {
        #region Properties & Member

        /// <summary>
        /// Set by InitializeFileManager with a trailing backslash; while it is still null,
        /// GetSystemConfigFileName falls back to Application.StartupPath.
        /// </summary>
        private static string _applicationPath = null;
        /// <summary>
        /// Either the requested user folder or, when its drive is not ready, the application path
        /// itself.
        /// </summary>
        private static string _userConfigPath = null;
        /// <summary>
        /// Unlike the other two paths, this one is stored without a trailing backslash once
        /// initialization finishes.
        /// </summary>
        private static string _bufferPath = null;

        #endregion

        /// <summary>
        /// Compared against the incoming item in GenerateReplayFileName(string, int) to decide
        /// whether _fileName can be returned again.
        /// </summary>
        private static string _fileItem;
        /// <summary>
        /// The last name built for a local server, already ending in ".video".
        /// </summary>
        private static string _fileName;

        /// <summary>
        /// Raised with a null sender, because the class is static, and the affected file name as
        /// the string argument.
        /// </summary>
        public static event EventHandlerOfString StopDownload;

        public static string UserConfigPath
        {
            get { return _userConfigPath; }
        }

        /// <summary>
        /// The setter replaces the value as given, without the trailing-backslash handling that
        /// InitializeFileManager applies.
        /// </summary>
        public static string BufferPath
        {
            get { return _bufferPath; }
            set { _bufferPath = value;}
        }

        /// <summary>
        /// Passes the AppDomain base directory through StringUtil.PadEnd with a backslash, so
        /// callers can append a folder name directly.
        /// </summary>
        public static string GetBaseDirectory()
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

            return StringUtil.PadEnd(baseDirectory, "\\");
        }

        /// <summary>
        /// Order matters: the user config folder is checked, and possibly created or replaced,
        /// before the buffer folder is created, and the trailing backslash is removed from the
        /// buffer path only at the very end.
        /// </summary>
        public static void InitializeFileManager(string applicationPath, string userConfigPath, string bufferPath)
        {
            // The later concatenations such as _applicationPath + "Config" rely on these padded
            // values ending in a backslash.
            _applicationPath = StringUtil.PadEnd(applicationPath, "\\");
            _userConfigPath = StringUtil.PadEnd(userConfigPath, "\\");
            _bufferPath = StringUtil.PadEnd(bufferPath, "\\");
            
            //If user config path doesn't  exist, then decide what to do
            if (!Directory.Exists(_userConfigPath))
            {
                // The drive is looked up from the root of the missing folder, for example the root
                // of "E:\Data\User\", so that an unplugged or unmounted drive sends the code to
                // the fallback branch instead of failing in CreateDirectory.
                DriveInfo di = new DriveInfo(new DirectoryInfo(_userConfigPath).Root.Name);

                //If the drive exist, create the path and copy the "Config" folder from application path
                if (di.IsReady)
                {
                    Directory.CreateDirectory(_userConfigPath);
                    // A newly created user folder starts with a copy of the application's own
                    // Config folder, so GetUserConfigFileName finds the same files there.
                    FileUtil.CopyDirectory(_applicationPath + "Config", _userConfigPath + "Config");
                }
                else
                {
                    //Use application path instead
                    _userConfigPath = _applicationPath;
                }
            }

            //If automatically generated download folder path doesn't exist, then create it.
            if (!Directory.Exists(_bufferPath))
            {
                // Any failure to create the buffer folder is discarded, so the folder may still be
                // missing when this method returns.
                try
                {
                    Directory.CreateDirectory(_bufferPath);
                }
                catch (Exception)
                {
                    
                }

            }

            // For example "C:\Buffer\" becomes "C:\Buffer", so BufferPath has no trailing
            // separator.
            if (_bufferPath != null && _bufferPath.EndsWith("\\")) _bufferPath = _bufferPath.Substring(0, _bufferPath.Length - 1);
        }

        public static string GetSystemConfigFileName(string fileName)
        {
            // Application.StartupPath has no trailing backslash, which is why this branch adds one
            // before "Config", while the padded _applicationPath branch adds none.
            if (string.IsNullOrEmpty(_applicationPath))
                return string.Format("{0}\\Config\\{1}", Application.StartupPath, fileName);
            else return string.Format("{0}Config\\{1}", _applicationPath, fileName);
        }

        public static string GetUserConfigFileName(string fileName)
        {
            return string.Format("{0}Config\\{1}", _userConfigPath, fileName);
        }

        /// <summary>
        /// TV wall files live in a "Matrix" subfolder of the user Config folder.
        /// </summary>
        public static string GetUserConfigFileNameForTVWall(string fileName)
        {
            return string.Format("{0}Config\\{1}\\{2}", _userConfigPath, "Matrix", fileName);
        }

        /// <summary>
        /// Built from Environments.ConfigPath rather than _userConfigPath, so it does not depend on
        /// InitializeFileManager.
        /// </summary>
        public static string GetPlugImageName(string fileName)
        {
            return string.Format("{0}{1}{2}{3}", Environments.ConfigPath, "Config\\", "ImagePlug\\", fileName);
        }

        /// <summary>
        /// Returns a folder path ending in a backslash, creating the folder first if it is missing,
        /// so callers can append a file name and write to it at once.
        /// </summary>
        public static string GetDownloadTemporaryDir()
        {
            string result = Environments.AppPath + "DownloadTemporary\\";

            // For the "SMR" and "NVR" series, the application path is replaced with a fixed folder
            // on drive D.
            if(Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR") {
                result = "D:\\DownloadTemporary\\";
            }
            
            if (!Directory.Exists(result))
                Directory.CreateDirectory(result);
            return result;
        }

        /// <summary>
        /// Calling this also creates the temporary folder when it is absent.
        /// </summary>
        public static string GetCameraIconZipPath()
        {
            string path = GetDownloadTemporaryDir();
            path += "CameraIcons.zip";
            return path;
        }

        /// <summary>
        /// Each stream gets its own channel folder: the camera number is offset by 64 per stream
        /// number. Camera 3 on stream 1 becomes channel 67, while on stream 0 it stays 3.
        /// </summary>
        public static string GenerateReplayFileName(object serverId,
                                                    object cameraId,
                                                    object year,
                                                    object month,
                                                    object day,
                                                    object hour,
                                                    object minute,
                                                    int streamNo)
        {            
            int tempCameraId = Convert.ToInt32(cameraId) + streamNo * 64;
            // The minute is truncated down to a ten-minute slot, so 37 gives 30 and the file
            // covers minutes 30 to 39. The resulting layout is
            // DownloadPath\server\CH_channel\year_month_day_hour_slot.video, with the year padded
            // to four digits using '0'.
            string fileName = string.Format("{0}\\{1}\\CH_{2}\\{3}_{4}_{5}_{6}_{7}.video",
                                            Environments.DownloadPath,
                                            serverId,
                                            StringUtil.PadLeft(tempCameraId),
                                            StringUtil.PadLeft(year, 4, '0'),
                                            StringUtil.PadLeft(month),
                                            StringUtil.PadLeft(day),
                                            StringUtil.PadLeft(hour),
                                            StringUtil.PadLeft(Convert.ToInt32(minute) / 10 * 10));

            return fileName;
        }

        /// <summary>
        /// replayTime is expected as "hour:minute" or "hour:minute:second"; only its first two
        /// parts are used.
        /// </summary>
        public static string GenerateReplayFileName(object serverId,
                                                    object cameraId,
                                                    DateTime replayDate,
                                                    string replayTime,
                                                    int streamNo)
        {
            // A time without a colon leaves only one element, and the timeSplit[1] access below
            // then throws.
            string[] timeSplit = replayTime.Split(new char[] { ':' });

            string fileName = GenerateReplayFileName(serverId,
                                                     cameraId,
                                                     replayDate.Year,
                                                     replayDate.Month,
                                                     replayDate.Day,
                                                     timeSplit[0],
                                                     timeSplit[1],
                                                     streamNo);
            return fileName;
        }

        /// <summary>
        /// Remote servers derive the name from the seven-field item, while local servers ask
        /// ReplayFileManager for it. A remote item with any other field count returns an empty
        /// string.
        /// </summary>
        public static string GenerateReplayFileName(string fileItem, int streamNo)
        {
            string[] temp = fileItem.Split(new char[] { ':' });
            string fileName = string.Empty;

            // The item's first field is the server id, as written by GenerateReplayFileItem.
            if (!IsLocalModel(temp[0]))
            {
                if (temp.Length == 7)
                {
                    fileName = GenerateReplayFileName(temp[0],
                                                      temp[1],
                                                      temp[2],
                                                      temp[3],
                                                      temp[4],
                                                      temp[5],
                                                      temp[6],
                                                      streamNo);
                }
            }
            else
            {
                // The last local lookup is reused only when the incoming item equals _fileItem.
                // Otherwise ReplayFileManager.GetReplayFileStatus supplies the base name, and
                // ".video" is appended to it.
                if (_fileItem == "" || !fileItem.Equals(_fileItem))
                {
                    ReplayFileManager.GetReplayFileStatus(fileItem, out fileName, true, streamNo);
                    fileName += ".video";
                    _fileName = fileName;
                }
                else
                {
                    fileName = _fileName;
                }

            }
            return fileName;
        }

        /// <summary>
        /// Always builds the download-path form from the item and never checks for a local server;
        /// isRecord is not read. Items that do not have seven fields give an empty string.
        /// </summary>
        public static string GenerateReplayFileName(string fileItem, bool isRecord, int streamNo)
        {
            string[] temp = fileItem.Split(new char[] { ':' });
            string fileName = string.Empty;

            if (temp.Length == 7)
            {
                // Uses the same 64-per-stream channel offset as the object-based overload, so both
                // overloads give the same path for the same item.
                int tempCameraId = Convert.ToInt32(temp[1]) + streamNo * 64;
                fileName = string.Format("{0}\\{1}\\CH_{2}\\{3}_{4}_{5}_{6}_{7}.video",
                                         Environments.DownloadPath,
                                         temp[0],
                                         StringUtil.PadLeft(tempCameraId),
                                         StringUtil.PadLeft(temp[2], 4, '0'),
                                         StringUtil.PadLeft(temp[3]),
                                         StringUtil.PadLeft(temp[4]),
                                         StringUtil.PadLeft(temp[5]),
                                         StringUtil.PadLeft(Convert.ToInt32(temp[6]) / 10 * 10));
            }
            return fileName;
        }

        public static string GenerateReplayFileName(string filePath,
                                                    object year,
                                                    object month,
                                                    object day,
                                                    object hour,
                                                    object minute)
        {
            // Unlike the other name builders, this one adds no extension and no server or channel
            // folders. It joins the given folder with year_month_day_hour_slot, where the slot is
            // the minute truncated to a multiple of ten.
            string fileName = string.Format("{0}\\{1}_{2}_{3}_{4}_{5}",
                                            filePath,
                                            StringUtil.PadLeft(year, 4, '0'),
                                            StringUtil.PadLeft(month),
                                            StringUtil.PadLeft(day),
                                            StringUtil.PadLeft(hour),
                                            StringUtil.PadLeft(Convert.ToInt32(minute) / 10 * 10));
            return fileName;
        }


        /// <summary>
        /// Builds the ".index" counterpart of the replay video name, using the same folder layout
        /// and the same 64-per-stream channel offset.
        /// </summary>
        public static string GenerateReplayIndexName(object serverId, 
                                                     object cameraId,
                                                     object year, 
                                                     object month, 
                                                     object day, 
                                                     object hour, 
                                                     object minute, 
                                                     int streamNo)
        {
            int tempCameraId = Convert.ToInt32(cameraId) + streamNo * 64;
            string fileName = string.Format("{0}\\{1}\\CH_{2}\\{3}_{4}_{5}_{6}_{7}.index",
                                            Environments.DownloadPath,
                                            serverId,
                                            StringUtil.PadLeft(tempCameraId),
                                            StringUtil.PadLeft(year, 4, '0'),
                                            StringUtil.PadLeft(month),
                                            StringUtil.PadLeft(day),
                                            StringUtil.PadLeft(hour),
                                            StringUtil.PadLeft(Convert.ToInt32(minute) / 10 * 10));
            
            return fileName;
        }

        /// <summary>
        /// Splits replayTime on ':' in the same way as the matching video-name overload and needs
        /// at least "hour:minute".
        /// </summary>
        public static string GenerateReplayIndexName(object serverId,
                                                     object cameraId,
                                                     DateTime replayDate,
                                                     string replayTime,
                                                     int streamNo)
        {
            string[] timeSplit = replayTime.Split(new char[] { ':' });

            string fileName = GenerateReplayIndexName(serverId,
                                                      cameraId,
                                                      replayDate.Year,
                                                      replayDate.Month,
                                                      replayDate.Day,
                                                      timeSplit[0],
                                                      timeSplit[1],
                                                      streamNo);
            return fileName;
        }

        /// <summary>
        /// Returns the channel folder without a trailing backslash, for example
        /// DownloadPath\server\CH_67 for camera 3 on stream 1. The folder is created if missing.
        /// </summary>
        public static string GenerateReplayFilePath(object serverId, object cameraId, int streamNo)
        {
            int tempCameraId = Convert.ToInt32(cameraId) + streamNo * 64;
            string fileName = string.Format("{0}\\{1}\\CH_{2}",
                                            Environments.DownloadPath,
                                            serverId,
                                            StringUtil.PadLeft(tempCameraId));
            if (!Directory.Exists(fileName))
                Directory.CreateDirectory(fileName);

            return fileName;
        }

        /// <summary>
        /// Produces the seven-field item that GenerateReplayFileName(string, int) and (string,
        /// bool, int) split back apart. No stream offset is applied here; that is added when the
        /// item becomes a path.
        /// </summary>
        public static string GenerateReplayFileItem(object serverId, 
                                                    object cameraId,
                                                    object year,
                                                    object month,
                                                    object day,
                                                    object hour,
                                                    object minute)
        {
            string fileName = string.Empty;

            // Stays 0 when the minute cannot be converted, so a bad minute yields slot 0 instead
            // of an exception.
            int minuteQuotient = 0;
            try
            {
                // Minute 59 gives 50, and minute 5 gives 0.
                minuteQuotient = Convert.ToInt32(minute) / 10 * 10;
            }
            catch (Exception)
            {
                Outputer.WriteLog("[John.Doe@FileManager@GenerateReplayFileItem]", "minute {0}", minute == null ? "" : minute.ToString());
            }

            // The fields are joined with ':', so a server id that contains ':' would shift the
            // fields seen by the parsers.
            fileName = string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}",
                                    serverId,
                                    StringUtil.PadLeft(cameraId),
                                    StringUtil.PadLeft(year, 4, '0'),
                                    StringUtil.PadLeft(month),
                                    StringUtil.PadLeft(day),
                                    StringUtil.PadLeft(hour),
                                    StringUtil.PadLeft(minuteQuotient));
            return fileName;
        }

        /// <summary>
        /// Joins the three padded parts with ':', the same separator the replayTime overloads split
        /// on.
        /// </summary>
        public static string GenerateReplayTime(object hour, object minute, object second)
        {
            string replayTime = string.Format("{0}:{1}:{2}", StringUtil.PadLeft(hour), StringUtil.PadLeft(minute), StringUtil.PadLeft(second));
            return replayTime;
        }

        /// <summary>
        /// Inserts a backslash only when Environments.AppPath lacks one, so both "C:\App" and
        /// "C:\App\" give "C:\App\" followed by the relative path.
        /// </summary>
        public static string GenerateAbsolutePath(object relativePath)
        {
            string absolutePath = "";
            if (Environments.AppPath.EndsWith("\\"))
                absolutePath = string.Format("{0}{1}", Environments.AppPath, relativePath);
            else
                absolutePath = string.Format("{0}\\{1}", Environments.AppPath, relativePath);
            return absolutePath;
        }

        /// <summary>
        /// An empty file name does nothing beyond the first log line. Cancel raises StopDownload
        /// without touching the database. Any other state either updates the matching row or adds a
        /// new one.
        /// </summary>
        public static void UpdateDownloadRecord(string fileName, DownloadStateType downloadState)
        {
            Outputer.WriteLine("[JANE.ROE]", "Update Download status to----->{0} at time----->{1}", fileName, DateTime.Now);
            if (fileName != string.Empty)
            {
                Outputer.WriteLine("[JANE.ROE]", "Update Download status {0}", 1);

                DownloadedFileDAO downloadDAO = new DownloadedFileDAO(Environments.DBPath, Environments.DBType);
                DownloadedFileInfor downloadFile = new DownloadedFileInfor();
                downloadFile.Path = fileName;
                downloadFile.DownloadedState = downloadState;

                // A cancelled download is reported to subscribers but never written to the
                // database.
                if (downloadState == DownloadStateType.Cancel)
                    OnStopDownload(fileName);
                else
                {
                    Outputer.WriteLine("[JANE.ROE]", "Update Download status {0}", 2);

                    //Before add new row, check whether the path did exist. If exist, then update it instead.
                    List<DownloadedFileInfor> downloadedFileList = downloadDAO.GetAll(DownloadStateType.Downloading.ToString());
                    bool isExist = false;
                    if (downloadedFileList != null)
                    {
                        foreach (DownloadedFileInfor file in downloadedFileList)
                        {
                            // Paths are matched with an exact, case-sensitive string comparison.
                            if (file.Path.Equals(downloadFile.Path))
                            {
                                isExist = true;
                                break;
                            }
                        }
                    }

                    Outputer.WriteLine("[JANE.ROE]", "Update Download status {0}", 3);

                    if (isExist)
                    {
                        Outputer.WriteLine("[JANE.ROE]", "Update Download status {0}", 4);
                        // StopDownload fires only when the DAO reports success, so a failed write
                        // is not reported to subscribers.
                        if (downloadDAO.Update(downloadFile))
                        {
                            Outputer.WriteLine("[JANE.ROE]", "Update Download status to----->{0} at time----->{1}", fileName, DateTime.Now);
                            OnStopDownload(fileName);
                        }

                    }
                    else
                    {
                        Outputer.WriteLine("[JANE.ROE]", "Update Download status {0}", 5);
                        // Follows the same rule as the update branch: the event is raised only
                        // after a successful add.
                        if (downloadDAO.Add(downloadFile))
                        {
                            Outputer.WriteLine("[JANE.ROE]", "Update Download status to----->{0} at time----->{1}", fileName, DateTime.Now);
                            OnStopDownload(fileName);
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Decides whether replay names come from ReplayFileManager or from the download folder
        /// layout.
        /// </summary>
        public static bool IsLocalModel(string serverId)
        {
            bool isLocalModel = false;
            string serverIp = Environments.GetServerIp(serverId);

            // When connected through a center server, every server is treated as remote, whatever
            // its address.
            if (Environments.AccessServerType == AccessServerType.Center)
            {
                isLocalModel = false;
            }
            else
            {
                // In all other modes the server id is resolved to an IP, and the result depends
                // only on whether SystemUtil reports that IP as local.
                if (SystemUtil.IpIsLocal(serverIp))
                {
                    isLocalModel = true;
                }
                else
                {
                    isLocalModel = false;
                }
            }
            
            return isLocalModel;
        }

        //Event
        private static void OnStopDownload(string e)
        {
            // The null check avoids an exception when nobody has subscribed.
            if (StopDownload != null)
                StopDownload(null, e);
        }
    }
}
