using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public class ZipUtil
    {
        static string cutStr = "";

        /// <summary>
        /// set target path and zip file name,create zip file
        /// </summary>
        /// <param name="targetPath"></param>
        /// <param name="zipFileName"></param>
        /// <returns></returns>
        public static bool ZipFile(string targetPath, string zipFileName)
        {
            try
            {
                ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
                ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipFile =
                    new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(zipFileName));

                zipFile.SetLevel(9);

                DirectoryInfo directoryInfo = new DirectoryInfo(targetPath);
                FileInfo[] fileInfo = directoryInfo.GetFiles();
                cutStr = targetPath.Trim();
                WriteStream(ref zipFile, fileInfo, crc);

                DirectFile(directoryInfo, ref zipFile, crc);

                zipFile.Finish();
                zipFile.Close();
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Ken.Ito]@ZipUtil", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// set zip file name and target path,unzip file
        /// </summary>
        /// <param name="zipFileName"></param>
        /// <param name="targetPath"></param>
        /// <returns></returns>
        public static bool UnZipFile(string zipFileName, string targetPath)
        {
            if (targetPath == String.Empty)
                targetPath = zipFileName.Replace(Path.GetFileName(zipFileName), Path.GetFileNameWithoutExtension(zipFileName));
            if (!targetPath.EndsWith("\\"))
                targetPath = targetPath + "\\";

            if (!Directory.Exists(targetPath))
                Directory.CreateDirectory(targetPath);

            try
            {
                using (ICSharpCode.SharpZipLib.Zip.ZipInputStream zipFile =
                                new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(zipFileName)))
                {
                    ZipEntry theEntry;

                    while ((theEntry = zipFile.GetNextEntry()) != null)
                    {
                        if (!IsInsideFolder(targetPath, targetPath + theEntry.Name))
                        {
                            Outputer.WriteLog("[Ken.Ito]-Unzip File", "Entry skipped: " + theEntry.Name);
                            continue;
                        }

                        string directoryName = Path.GetDirectoryName(theEntry.Name);
                        string fileName = Path.GetFileName(theEntry.Name);

                        if (directoryName.Length > 0)
                        {
                            Directory.CreateDirectory(targetPath + directoryName);
                        }
                        if (!directoryName.EndsWith("\\"))
                            directoryName = directoryName + "\\";
                        if (fileName != String.Empty)
                        {
                            using (FileStream streamWriter = File.Create(targetPath + theEntry.Name))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];

                                while (true)
                                {
                                    size = zipFile.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Ken.Ito]-Unzip File", ex);
                return false;
            }
            return true;
        }

        private static bool IsInsideFolder(string basePath, string path)
        {
            string baseFull = Path.GetFullPath(basePath);
            string separator = Path.DirectorySeparatorChar.ToString();
            if (!baseFull.EndsWith(separator))
                baseFull = baseFull + separator;
            string full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase)
                || string.Equals(full + separator, baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// find the nested directory
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="s"></param>
        /// <param name="crc"></param>
        private static void DirectFile(DirectoryInfo dir, ref ZipOutputStream s, ICSharpCode.SharpZipLib.Checksum.Crc32 crc)
        {
            DirectoryInfo[] direction = dir.GetDirectories("*");

            foreach (DirectoryInfo item in direction)
            {
                FileInfo[] fileInfo = item.GetFiles();

                WriteStream(ref s, fileInfo, crc);
                DirectFile(item, ref s, crc);

            }
        }

        /// <summary>
        /// write file stream
        /// </summary>
        /// <param name="s"></param>
        /// <param name="fileInfo"></param>
        /// <param name="crc"></param>
        private static void WriteStream(ref ZipOutputStream s, FileInfo[] fileInfo, ICSharpCode.SharpZipLib.Checksum.Crc32 crc)
        {
            foreach (FileInfo file in fileInfo)
            {
                if (OSUtil.CheckFileIsOpen(file.FullName))
                    continue;

                FileStream fileStream = file.OpenRead();
                byte[] data = new byte[fileStream.Length];
                fileStream.Read(data, 0, data.Length);

                DirectoryInfo directoryInfo = new DirectoryInfo(cutStr);
                string fileName = file.FullName;
                fileName = fileName.Replace(directoryInfo.Parent.FullName.ToString() + Path.DirectorySeparatorChar, "");

                ZipEntry zipEntry = new ZipEntry(fileName);
                zipEntry.DateTime = DateTime.Now;
                zipEntry.Size = fileStream.Length;
                fileStream.Close();
                crc.Reset();
                crc.Update(data);
                zipEntry.Crc = crc.Value;
                s.PutNextEntry(zipEntry);
                s.Write(data, 0, data.Length);
            }
        }
    }
}
