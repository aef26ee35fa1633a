/*
 * File helpers for replacing a file with an optional backup, copying a directory tree, loading a
 * Bitmap from disk, and asking native DLLs for a log drive letter and debug switches. Replace,
 * GetImageByLocalPic and the drive lookups log errors through Outputer and return false, null or a
 * default drive instead of throwing. CopyDirectory and the two debug-flag queries let exceptions
 * propagate to the caller.
 */
using System.Drawing;
using Veltario.NVR.CommonLibrary;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public class FileUtil
    {
        [DllImport("DebugLogPath.dll")]
        private static extern int DebugLogPathGet();

        public static bool Replace(string sourceFileName, string destinationFileName, string destinationBackupFileName)
        {
            bool isSuccess = false;
            try
            {
                // File.Replace requires the destination to exist already; a null backup name keeps
                // no backup. Any exception is logged and reported as false.
                System.IO.File.Replace(sourceFileName, destinationFileName, destinationBackupFileName);
                isSuccess = true;
            }
            catch (System.Exception err)
            {
                Outputer.WriteLog("[Alex.Chen@FileUtil]", "Replace catch {0}", err);
            }
            return isSuccess;
        }

        public static bool Replace(string sourceFileName, string destinationFileName)
        {
            return Replace(sourceFileName, destinationFileName, null);
        }

        public static void CopyDirectory(string sourceDirName, string destinationDirName)
        {
            // Child names are appended directly to this path below, so it has to end in a
            // backslash.
            destinationDirName = StringUtil.PadEnd(destinationDirName, @"\");
            if (!System.IO.Directory.Exists(destinationDirName))
                System.IO.Directory.CreateDirectory(destinationDirName);
            System.IO.FileSystemInfo[] fileSystemInfos = new System.IO.DirectoryInfo(sourceDirName).GetFileSystemInfos();
            foreach (System.IO.FileSystemInfo fileSystemInfo in fileSystemInfos)
            {
                if (fileSystemInfo is System.IO.FileInfo)
                {
                    // File.Copy is called without overwrite, so an existing target file throws. A
                    // missing source directory throws DirectoryNotFoundException.
                    System.IO.File.Copy(fileSystemInfo.FullName, destinationDirName + fileSystemInfo.Name);
                }
                else if (fileSystemInfo is System.IO.DirectoryInfo)
                {
                    // Subdirectories are copied by recursion, and each level creates its own
                    // target directory first.
                    CopyDirectory(fileSystemInfo.FullName, destinationDirName + fileSystemInfo.Name);
                }
            }
        }

        public static Bitmap GetImageByLocalPic(string picPath)
        {
            try
            {
                if (!File.Exists(picPath))
                {
                    // A missing file returns null without logging.
                    return null;
                }
            }
            catch (System.Exception err)
            {
                Outputer.WriteLog("[Sam.Lee@FileUtil]",err);
                return null;
            }
           
            FileStream oFileStream = null;
            Bitmap oBitmap = null ;
            Image oImage = null;
            try
            {
                oFileStream = new FileStream(picPath, FileMode.Open);
                oImage = System.Drawing.Image.FromStream(oFileStream);
                // The pixels are copied into a new Bitmap so the source Image and the stream can
                // be disposed in finally and the file closed; the returned bitmap does not depend
                // on the stream.
                oBitmap = new Bitmap(oImage);                            

            }
            catch (System.Exception err)
            {
                Outputer.WriteLog("[Alex.Chen@ControlStrip]", "InitializePictureButton {0}", err);
            }
            finally
            {
                if (oImage != null)
                {
                    oImage.Dispose();
                    oImage = null;
                }
                if (oFileStream != null)
                {
                    oFileStream.Close();
                    oFileStream.Dispose();
                    oFileStream = null;
                }
            }

            return oBitmap;
        }

        public static string FindOneDriverForSMR()
        {
            string driver = "E://";
            try
            {

                int driverIntAscll = DebugLogPathGet();

                Outputer.WriteLine("[Sam.Lee@FileUtil]", "DebugLogPathGet {0}", driverIntAscll);

                if (driverIntAscll != 0)
                {
                    char driverCharAscll = System.Convert.ToChar(driverIntAscll);

                    string driverString = System.Convert.ToString(driverCharAscll);

                    driverString = driverString + "://";

                    driver = driverString;
                }

            }
            catch (System.Exception err)
            {
                Outputer.WriteLog("[Sam.Lee@FileUtil]", err);
            }

            return driver;

        }

        public static string FindOneDriverForSMRWebClientMessage()
        {
            string driver = "D://";
            try
            {

                int driverIntAscll = DebugLogPathGet();

                Outputer.WriteLine("[Sam.Lee@FileUtil]", "DebugLogPathGet {0}", driverIntAscll);

                if (driverIntAscll != 0)
                {
                    char driverCharAscll = System.Convert.ToChar(driverIntAscll);

                    string driverString = System.Convert.ToString(driverCharAscll);

                    driverString = driverString + "://";

                    driver = driverString;
                }

            }
            catch (System.Exception err)
            {
                Outputer.WriteLog("[Sam.Lee@FileUtil]", err);
            }

            return driver;

        }

        [DllImport("CommonFun.dll")]
        private static extern int DEBUG_LOG_ENABLE();

        public static bool GetEnableDebugLog()
        {
            int bResult = DEBUG_LOG_ENABLE();
            // Any nonzero value counts as enabled. There is no try here, so a missing DLL throws
            // DllNotFoundException to the caller; GetEnableDebugView behaves the same way.
            if (bResult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        [DllImport("CommonFun.dll")]
        private static extern int DEBUG_VIEW_ENABLE();

        public static bool GetEnableDebugView()
        {
            int bResult = DEBUG_VIEW_ENABLE();
            if (bResult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
