/*
 * Installs and packs plugin images and electronic-map (emap) packages on disk, and starts the
 * FloatingWindow.exe live-view process for a camera. Unpacking extracts a zip in the download temp
 * area and filters the files by extension. It then empties the installed folder under ConfigPath
 * and copies the new files in. Packing runs the other way, gathering XmlEmap.xml and the map
 * pictures into a temp folder and zipping it. CameraLiveUtil turns the logged-in servers and
 * cameras into one delimited string and writes popup, account and alarm data to files through
 * SerializeFactory. It passes those file paths, escaped by QuoteArgument, as KEY="value" pairs on
 * the child's command line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Utility
{
    /// <summary>
    /// Plugin images arrive as PlugImages.zip inside the imagetemp download folder, and that folder
    /// is also where the zip is extracted; unzipFile replaces the whole content of
    /// Config\ImagePlug\ with the extracted files.
    /// </summary>
    class PlugImageUtil
    {
        /// <summary>
        /// 解压缩下载的图片并且删除旧的图片，拷贝新的图片到固定目录
        /// </summary>
        public static unsafe void unzipFile()
        {
            try
            {
                // Both the zip and its extracted files share one folder, which is why the copy
                // loop must skip .zip (and .db) entries and why deleting that folder afterwards
                // removes everything at once.
                String downloadFilePath = GetPlugImageTempDir();
                String zipFolder = GetPlugImageTempDir();
                String zipFileName = downloadFilePath + "PlugImages.zip";
                String fileFolder = zipFolder;

                byte* fileNamePtr = ConvertDataTypeUtil.StringToPoint(zipFileName);
                byte* folderPtr = ConvertDataTypeUtil.StringToPoint(fileFolder);

                bool isEmapDownloaded = ZipUtil.UnZipFile(zipFileName, fileFolder);
                // The installed images are only deleted after this check, so a failed extraction
                // leaves the previous set in place.
                if (!isEmapDownloaded)
                {
                    Outputer.WriteLog("[Alex.Kim@PlugImageUtil]", "Download Plugin image failed");
                    return;
                }

                //先将原本config里面的图片全部删除
                deleteExistsPlugImage();

                {
                    DirectoryInfo dir = new DirectoryInfo(zipFolder);
                    FileInfo[] infos = dir.GetFiles();

                    foreach (FileInfo info in infos)
                    {
                        // EndsWith here is case-sensitive, so a file named IMAGES.ZIP would not be
                        // skipped and would be copied as an image.
                        if (info.FullName.EndsWith(".db") || info.FullName.EndsWith(".zip"))
                            continue;

                        //将下载的图片拷入app目录的Config目录下
                        string fileCopyPath = GetPlugImageDir();
                        // GetPlugImageDir recreates the folder if it is missing and ends with a
                        // backslash, so the file name can be appended directly.
                        fileCopyPath += info.Name;
                        // Overwrite is on, so a file left behind by a failed delete in
                        // deleteExistsPlugImage does not stop the loop.
                        File.Copy(info.FullName, fileCopyPath, true);
                    }
                }

                //delete the temp files
                if (Directory.Exists(zipFolder))
                {
                    // The recursive delete also removes the extracted files and the zip; the next
                    // call to GetPlugImageTempDir creates the folder again.
                    Directory.Delete(zipFolder, true);
                }
                if (File.Exists(zipFileName))
                {
                    File.Delete(zipFileName);
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim-PlugImage] ", e);
            }
        }

        /// <summary>
        /// Empties Config\ImagePlug\ of files and subfolders but keeps the folder; an exception
        /// partway is logged, the rest stays, and unzipFile still goes on to copy.
        /// </summary>
        private static void deleteExistsPlugImage()
        {
            try
            {
                string directory = GetPlugImageDir();
                DirectoryInfo dir = new DirectoryInfo(directory);
                FileInfo[] infos = dir.GetFiles();
                foreach (FileInfo info in infos)
                {
                    File.Delete(info.FullName);
                }
                DirectoryInfo[] infoDir = dir.GetDirectories();
                foreach (DirectoryInfo info in infoDir)
                {
                    Directory.Delete(info.FullName, true);
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim-PlugImage] ", e);

            }

        }

        /// <summary>
        /// Builds ConfigPath + "Config\ImagePlug\" and creates it on demand; with a ConfigPath of
        /// C:\App\ the result is C:\App\Config\ImagePlug\.
        /// </summary>
        public static string GetPlugImageDir()
        {
            string mapDir = string.Format("{0}{1}{2}", Environments.ConfigPath, "Config\\", "ImagePlug\\");
            if (!System.IO.Directory.Exists(mapDir))
                System.IO.Directory.CreateDirectory(mapDir);
            return mapDir;
        }

        //使用临时目录进行拷贝
        public static string GetPlugImageTempDir()
        {
            string mapDir = FileManager.GetDownloadTemporaryDir();
            mapDir += "imagetemp";
            // The trailing backslash is added only after the existence check, so the folder is
            // tested and created by its bare path and callers get it with a separator to append
            // names to.
            if (!Directory.Exists(mapDir))
                Directory.CreateDirectory(mapDir);
            mapDir += "\\";

            return mapDir;
        }

    }

    /// <summary>
    /// Works with two places: the installed map under Config\Emap\ below ConfigPath, and transfer
    /// files under DownloadEmap\ in the download temp folder, which holds emap.zip and the
    /// extraction subfolder temp\.
    /// </summary>
    public class EmapUtil
    {
        /// <summary>
        /// Packs the current map for upload: the user's XmlEmap.xml and every file in Config\Emap\
        /// are copied flat into DownloadEmap\temp\, which is then zipped to DownloadEmap\emap.zip;
        /// the outcome is only logged.
        /// </summary>
        public static void zipFile()
        {
            try
            {
                String zipFileName = GetEmapZipFilePath();

                // This is the same folder GetEmapUnZipDir returns, and files already in it are not
                // cleared first, so anything left there is zipped along.
                string emapTempDir = GetEmapDownloadDir() + "temp\\";
                //遍历指定目录文件
                if (!Directory.Exists(emapTempDir))
                {
                    Directory.CreateDirectory(emapTempDir);
                }
                string configFilePath = FileManager.GetUserConfigFileName("XmlEmap.xml");
                string destConfigFilePath = emapTempDir + "XmlEmap.xml";
                // A missing user XmlEmap.xml makes this copy throw, which is caught below before
                // any zip is made.
                File.Copy(configFilePath, destConfigFilePath, true);
                string picPath = GetEmapPictureDir();
                // GetFiles throws if Config\Emap\ does not exist; CreateEmapPicDir is what creates
                // it.
                DirectoryInfo dir = new DirectoryInfo(picPath);
                FileInfo[] infos = dir.GetFiles();
                foreach (FileInfo info in infos)
                {
                    File.Copy(info.FullName, emapTempDir + info.Name, true);
                }

                bool isEmapZip = ZipUtil.ZipFile(emapTempDir, zipFileName);
                Outputer.WriteLog("[Alex.Kim-Emap]", "Zip emap : {0}", isEmapZip);
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim-Emap] ", e);
            }
        }

        /// <summary>
        /// Installs a downloaded map: check emap.zip, extract it, require XmlEmap.xml in
        /// DownloadEmap\temp\, copy it to the user config and ConfigBake\, replace the pictures in
        /// Config\Emap\ with the package's .mdp files, then clear the temp files. Nothing is thrown
        /// to the caller.
        /// </summary>
        public static unsafe void unzipFile()
        {
            string zipfile = GetEmapZipPath();
            bool isSuccess = true;

            try
            {
                // This return skips the final delete, which is harmless only because the zip is
                // absent here; the later early returns delete the zip themselves for that reason.
                if(!File.Exists(zipfile))
                {
                    isSuccess = false;
                    Outputer.WriteLog("[Alex.Kim@EmapUtil]", "Emap download fail 1");
                    return;
                }

                // The package is extracted into DownloadEmap\, but its config is looked for in
                // DownloadEmap\temp\, so a package must hold its files under a temp folder.
                String zipFolder = GetEmapDownloadDir();
                String zipFileName = zipfile;
                String fileFolder = zipFolder;

                byte* fileNamePtr = ConvertDataTypeUtil.StringToPoint(zipFileName);
                byte* folderPtr = ConvertDataTypeUtil.StringToPoint(fileFolder);

                bool isEmapDownloaded = ZipUtil.UnZipFile(zipFileName, fileFolder);
                if (!isEmapDownloaded)
                {
                    if (File.Exists(zipfile))
                    {
                        File.Delete(zipfile);
                    }

                    Outputer.WriteLog("[Alex.Kim@EmapUtil]", "Emap download fail 2");
                    return;
                }

                //copy the emap files
                string configPath = string.Format("{0}{1}", GetEmapUnZipDir(), "XmlEmap.xml");
                // A package without XmlEmap.xml at that spot is rejected before any installed file
                // is changed.
                if (!File.Exists(configPath))
                {
                    isSuccess = false;
                    if (File.Exists(zipfile))
                    {
                        File.Delete(zipfile);
                    }
                    Outputer.WriteLog("[Alex.Kim@EmapUtil]", "Emap download fail 3");
                    return;
                }
                File.Copy(configPath, FileManager.GetUserConfigFileName("XmlEmap.xml"), true);
                // If ConfigBake\ is missing this copy throws, and by then the user config has
                // already been overwritten while the old pictures remain.
                File.Copy(configPath, Environments.ConfigPath + @"ConfigBake\XmlEmap.xml", true);

                // Old pictures are removed only after both config copies succeed; files in the
                // package that do not end in .mdp are never installed.
                DeleteAllEmapPicInFolder();
                DirectoryInfo dir = new DirectoryInfo(GetEmapUnZipDir());
                FileInfo[] infos = dir.GetFiles();
                foreach (FileInfo info in infos)
                {
                    if (!info.FullName.EndsWith(".mdp"))
                        continue;
                    
                    //将下载的地图拷入emap目录下
                    string emapNewPath = GetEmapPicPath(info.Name);
                    File.Copy(info.FullName, emapNewPath, true);
                }

                // Removes emap.zip and the DownloadEmap\temp\ folder, leaving DownloadEmap\
                // itself.
                DeleteAllDownloadTempEmap();
            }
            catch (Exception e)
            {
                isSuccess = false;
                Outputer.WriteLog("[Alex.Kim-Emap] ", e);
            }

            // Reached after success and after a caught exception, so the downloaded zip is removed
            // in both cases.
            if (File.Exists(zipfile))
            {
                File.Delete(zipfile);
            }
        }

        /// <summary>
        /// Only top-level files are removed and subfolders stay; a missing folder throws, which
        /// unzipFile's catch handles.
        /// </summary>
        private static void DeleteAllEmapPicInFolder()
        {
            string emapPath = GetEmapPictureDir();
            DirectoryInfo dir = new DirectoryInfo(emapPath);
            FileInfo[] infos = dir.GetFiles();
            foreach (FileInfo info in infos)
            {
                File.Delete(info.FullName);
            }
        }

        public static void DeleteAllDownloadTempEmap()
        {
            string emapZipDeletePath = GetEmapZipFilePath();
            if (File.Exists(emapZipDeletePath))
            {
                File.Delete(emapZipDeletePath);
            }
            String zipFolder = GetEmapUnZipDir();
            if (Directory.Exists(zipFolder))
                Directory.Delete(zipFolder, true);
        }

        public static string GetEmapPictureDir()
        {
            return string.Format("{0}{1}{2}", Environments.ConfigPath, "Config\\", "Emap\\");
        }

        /// <summary>
        /// Creates both Config\Emap\ and EmapTemp\; EmapTemp\ is separate from the DownloadEmap\
        /// folder used for transfers.
        /// </summary>
        public static void CreateEmapPicDir()
        {
            string emapPath = GetEmapPictureDir();
            if (!System.IO.Directory.Exists(emapPath))
                System.IO.Directory.CreateDirectory(emapPath);

            //create emap temp dir
            string emapTempDir = GetEmapTempDir();
            if (!System.IO.Directory.Exists(emapTempDir))
                System.IO.Directory.CreateDirectory(emapTempDir);
        }

        public static string GetEmapPicPath(string picName)
        {
            return string.Format("{0}{1}{2}{3}", Environments.ConfigPath, "Config\\", "Emap\\", picName);
        }

        public static String GetEmapUnZipDir()
        {
            // Gives DownloadEmap\temp\ below the download temp folder, the same folder zipFile
            // fills before zipping.
            return string.Format("{0}{1}{2}", FileManager.GetDownloadTemporaryDir(), "DownloadEmap\\", "temp\\");
        }

        public static String GetEmapZipFilePath()
        {
            return string.Format("{0}{1}{2}", FileManager.GetDownloadTemporaryDir(), "DownloadEmap\\", "emap.zip");
        }
       

        /// <summary>
        /// 获取连接后下载的地图目录路径
        /// </summary>
        /// <returns></returns>
        public static string GetEmapDownloadDir()
        {
            return string.Format("{0}{1}", FileManager.GetDownloadTemporaryDir(), "DownloadEmap\\");
        }


        /// <summary>
        /// Get temp emap dir after login success
        /// </summary>
        /// <returns></returns>
        public static string GetEmapTempDir()
        {
            return string.Format("{0}{1}", FileManager.GetDownloadTemporaryDir(), "EmapTemp\\");
        }

        public static string GetEmapTempConfigFile()
        {
            return string.Format("{0}{1}",GetEmapTempDir(), "XmlEmap.xml");
        }

        public static string GetEmapTempPicDir()
        {
            // Gives EmapTemp\mdp\ with a trailing backslash.
            return string.Format("{0}{1}\\", GetEmapTempDir(), "mdp");
        }

        /// <summary>
        /// Same path as GetEmapZipFilePath, except that this one creates DownloadEmap\ first.
        /// </summary>
        public static String GetEmapZipPath()
        {
            String mapDir = FileManager.GetDownloadTemporaryDir();
            mapDir += "DownloadEmap\\";
            if (!Directory.Exists(mapDir))
                Directory.CreateDirectory(mapDir);
            mapDir += "emap.zip";

            return mapDir;
        }
    }

    public static class CameraLiveUtil
    {
        public static Int32 PlayCameraLive(PopupInfor popInfor, IWin32Window owner,
            String serverId, Int32 cameraId, string playSource, string emapCameraList)
        {
            // Defaults: duration 0, not full screen, screen index "0".
            return CameraLiveUtil.PlayCameraLive(popInfor, owner, serverId, cameraId, 0, false, "0", playSource, emapCameraList);
        }

        public static Int32 PlayCameraLive(PopupInfor popInfor, IWin32Window owner, 
            String serverId, Int32 cameraId, int durationSecond, 
            bool fullScreen, string screenIndex, string playSource, string emapCameraList)
        {
            List<PopupInfor> popInforList = new List<PopupInfor>();
            // A null popInfor gives an empty list, which is still serialized so the child always
            // gets a file path.
            if(popInfor !=null)
                popInforList.Add(popInfor);

            string serverInfo = "";
            foreach (ServerInfor infor in Environments.LoginServers)
            {
                serverInfo = serverInfo + infor.ServerId + "*" + infor.ServerIp + "*" + infor.OmnicomPort + "*" + infor.StreamPort + "*" + infor.ServerName;
                string caminfo = "";
                foreach (CameraInfor camer in infor.Cameras)
                {
                    caminfo = caminfo + camer.CameraId + "#" + camer.CameraName + "@";
                }
                if (caminfo.EndsWith("@"))
                {
                    caminfo = caminfo.Substring(0, caminfo.LastIndexOf("@"));
                }
                serverInfo = serverInfo + "*" + caminfo;
                serverInfo += "|";
            }



            if (serverInfo.EndsWith("|"))
            {
                serverInfo = serverInfo.Substring(0, serverInfo.LastIndexOf("|"));
            }

            // SerializeFactory returns a file path, not the data; spaces in that path are replaced
            // with '|' before it goes on the command line.
            string popList = CameraLiveUtil.SerializeFactory(popInforList, typeof(List<PopupInfor>), 0);
            popList = popList.Replace(" ", "|");

            string account = CameraLiveUtil.SerializeFactory(Environments.LoginAccount, typeof(AccountInfor), 0);
            account = account.Replace(" ", "|");

            // Style 1 writes XML for the alarm dictionary; the popup list and account above use
            // the binary formatter.
            string alarmList = CameraLiveUtil.SerializeFactory(Environments.CameraAlarmList, typeof(XmlSerializerDictionary<string, List<PopupInfor>>), 1);
            alarmList = alarmList.Replace(" ", "|");

            ProcessStartInfo startInfo = new ProcessStartInfo();
            // Started as a program, not through the shell (which can't run a .NET program under Mono),
            // so by its path: the client's folder without the trailing backslash, as Mono takes a path.
            startInfo.WorkingDirectory = Environments.AppPath.TrimEnd('\\');
            startInfo.FileName = Path.Combine(startInfo.WorkingDirectory, "FloatingWindow.exe");
            startInfo.UseShellExecute = false;

            // The password goes in the child's environment, which only this user can read, not on its
            // command line, which every local process can.
            startInfo.EnvironmentVariables["PASSWORD"] = Environments.LoginAccount.Password;
            // Each value goes through QuoteArgument and sits inside double quotes, so spaces,
            // quotes and trailing backslashes reach the child as one intact value.
            startInfo.Arguments = string.Format(
                "Type=CameraLive USERNAME=\"{0}\" SERVER=\"{1}\" " +
                "ACCESS=\"{2}\" PORT=\"{3}\" DOMAINIP=\"{4}\" SERVERID=\"{5}\" CAMERAID=\"{6}\" " +
                "CAMERANAME=\"{7}\" POPLISTINFORPATH=\"{8}\" ACCOUNTPATH=\"{9}\" ALARMLISTPATH=\"{10}\" " +
                "SeriesName=\"{11}\" IsLocked=\"{12}\" CommPort=\"{13}\" DurationSecond=\"{14}\" FullScreen=\"{15}\" ScreenIndex=\"{16}\" " +
                "PlaySource=\"{17}\" EmapCameraList=\"{18}\"",
                QuoteArgument(Environments.LoginAccount.UserName), QuoteArgument(serverInfo),
                QuoteArgument(Environments.AccessServerType.ToString()),
                QuoteArgument(Environments.OmnicomPort.ToString()), QuoteArgument(Environments.LoginDomain.DomainIp),
                QuoteArgument(serverId), QuoteArgument(cameraId), QuoteArgument(Environments.GetCameraName(serverId, cameraId)),
                QuoteArgument(popList), QuoteArgument(account), QuoteArgument(alarmList),
                QuoteArgument(Environments.SeriesName), QuoteArgument(Environments.IsLocked), QuoteArgument(Environments.CommunicationPort), QuoteArgument(durationSecond),
                QuoteArgument(fullScreen), QuoteArgument(screenIndex), QuoteArgument(playSource), QuoteArgument(emapCameraList));

            // Disposing the Process object only releases its handle and does not end the child, so
            // the caller gets the Id of a process that is still running.
            using (Process runExe = Process.Start(startInfo))
            {
                return runExe.Id;
            }
        }

        /// <summary>
        /// Escapes a value for the usual Windows argument parsing: backslashes before a quote are
        /// doubled plus one more to escape the quote, other backslashes stay as they are, and
        /// trailing ones are doubled because the caller adds a closing quote. Example: a\"b gives
        /// a\\\"b, and C:\dir\ gives C:\dir\\. A null value becomes an empty string.
        /// </summary>
        private static string QuoteArgument(object value)
        {
            string text = Convert.ToString(value);
            StringBuilder sb = new StringBuilder(text.Length);
            int backslashes = 0;
            foreach (char c in text)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            sb.Append('\\', backslashes * 2);
            return sb.ToString();
        }


        /// <summary>
        /// Writes obj to a new GUID-named .data file in the user config folder and returns its path
        /// even when serialization failed, in which case the file may be empty or partial; nothing
        /// here deletes it.
        /// </summary>
        public static String SerializeFactory(object obj, Type type, int style)
        {
            //obj is the object to serialize,
            //type is the type of obj,
            //style 1 is xml, otherwise is binary
            String fileName = FileManager.GetUserConfigFileName(Guid.NewGuid().ToString() + ".data");
            // The stream is opened before the try, so a failure to create the file reaches the
            // caller instead of being logged.
            FileStream stream = new FileStream(fileName, FileMode.Create);
            try
            {
                switch (style)
                {
                    case 1:
                        XmlSerializer xmlSerializer = new XmlSerializer(type);
                        xmlSerializer.Serialize(stream, obj);
                        break;
                    default:
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Serialize(stream, obj);
                        break;
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLine("[Alex.Kim@CameraLive]", ex);
            }
            finally
            {
                stream.Close();
            }
            return fileName;
        } 
    }
}
