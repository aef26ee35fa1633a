/*
 * Writes tagged debug-trace lines and timestamped log entries for the rest of the library, through
 * static state that the host sets once. InitializeOutputer sets the two on/off flags and the log
 * directory. Every WriteLog call asks InitializeLogFile for a writer, writes one entry, flushes,
 * and closes the writer, so no file handle is held between calls. Opening the file also sets the
 * rules for the log folder: it writes only to a fixed drive with at least 1 MB free, starts over a
 * daily file that has reached 50 MB, and trims the folder when a new file is created. Every file
 * error is swallowed, so logging never throws to the caller.
 */
using System;
using System.IO;
using Veltario.NVR.CommonLibrary;
using System.Diagnostics;
using Microsoft.Win32;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public static class Outputer
    {
        /// <summary>
        /// Both flags start false, so nothing is traced or logged until InitializeOutputer or the
        /// setters turn them on.
        /// </summary>
        static bool _debugEnabled = false;
        static bool _isWriteLog = false;
        /// <summary>
        /// The folder that holds every log file; only InitializeOutputer changes it, because
        /// LogPath has no setter.
        /// </summary>
        static string _logPath = String.Empty;
        /// <summary>
        /// Put in front of every debug message so these lines stand out in the trace output.
        /// </summary>
        static string _prefix = " $$$$$$$$$$$$$$$$$$$$$$$ ";

        public static bool DebugEnabled
        {
            get { return _debugEnabled; }
            set { _debugEnabled = value; }
        }
        public static bool IsWriteLog
        {
            get { return _isWriteLog; }
            set { _isWriteLog = value; }
        }
        public static string LogPath
        {
            get { return _logPath; }
        }

        /// <summary>
        /// Should run before any logging call, since the file methods build their paths from
        /// _logPath.
        /// </summary>
        public static void InitializeOutputer(bool debugEnabled, bool logEnabled, string logPath)
        {
            _debugEnabled = debugEnabled;
            _isWriteLog = logEnabled;
            _logPath = logPath;
        }
        #region "Debug Output"

        public static void WriteLine()
        {
            if (_debugEnabled)
                System.Diagnostics.Debug.WriteLineIf(_debugEnabled, String.Empty);
        }

        /// <summary>
        /// Debug.WriteLineIf uses source as the category, so the trace shows "source:
        /// prefix+value". The whole call is dropped in builds without the DEBUG symbol.
        /// </summary>
        public static void WriteLine(string source, object value)
        {
            if (_debugEnabled)
                System.Diagnostics.Debug.WriteLineIf(_debugEnabled, _prefix + value, source);
        }
        /// <summary>
        /// String.Format is applied to the prefix joined with format, so placeholders in args go
        /// into the caller's format only, after the prefix text.
        /// </summary>
        public static void WriteLine(string source, string format, params object[] args)
        {
            if (_debugEnabled)
                System.Diagnostics.Debug.WriteLineIf(_debugEnabled, String.Format(_prefix + format, args), source);

        }

        #endregion
        #region "Log Output"

        /// <summary>
        /// Gets a new writer for the daily file on each call. A null writer, meaning the drive is
        /// not fixed, is low on space, or failed to open, skips the write without error.
        /// </summary>
        public static void WriteLog(string source, object value)
        {
            #region "Write to Log File"

            if (_isWriteLog)
            {
                DateTime now = DateTime.Now;
                StreamWriter sw = InitializeLogFile(now);

                try
                {
                    //由于throw exception出去暂时没有处理，导致当NAS上可用空间为零的时候，本地log无法写了，而本地log对于追踪问题很重要，
                    //暂时加一个try/catch，将最终写log的操作捕获掉，以保证程序可以在NAS上可用空间为零的时候运行，虽然此时无法接受NAS的回复，
                    //而log也无法记录，但应该不会导致程序当掉。
                    if (sw != null)
                    {
                        // The explicit "\r\n" together with WriteLine's own newline leaves a blank
                        // line after each entry, for example "2-line entry" = "stamp source:
                        // value", then an empty line.
                        sw.WriteLine("{0} {1}: {2}\r\n", now.ToString("yyyy-MM-dd HH:mm:ss"),source, value);
                        sw.Flush();
                    }
                }
                catch (Exception)
                {
                    //Do nothing... 
                }
                finally
                {
                    // Runs on success and on failure alike, so the stream opened by
                    // InitializeLogFile is closed at the end of each call.
                    GCUtil.CloseStream(sw);
                }
            }

            #endregion
        }
        /// <summary>
        /// Same flow as the object overload. The message is formatted inside the try block, so a
        /// bad format string or an argument mismatch is swallowed and no entry is written.
        /// </summary>
        public static void WriteLog(string source, string format, params object[] args)
        {
            #region "Write to Log File"

            if (_isWriteLog)
            {
                DateTime now = DateTime.Now;
                StreamWriter sw = InitializeLogFile(now);

                try
                {
                    //由于throw exception出去暂时没有处理，导致当NAS上可用空间为零的时候，本地log无法写了，而本地log对于追踪问题很重要，
                    //暂时加一个try/catch，将最终写log的操作捕获掉，以保证程序可以在NAS上可用空间为零的时候运行，虽然此时无法接受NAS的回复，
                    //而log也无法记录，但应该不会导致程序当掉。
                    if (_isWriteLog)
                    {
                        string messages = String.Format(format, args);

                        sw.WriteLine("{0} {1}: {2}\r\n", now.ToString("yyyy-MM-dd HH:mm:ss"), source, messages);
                        sw.Flush();
                    }
                }
                catch (Exception)
                {
                    //Do nothing... 
                }
                finally
                {
                    GCUtil.CloseStream(sw);
                }
            }

            #endregion
        }

        /// <summary>
        /// Writes to a file whose name starts with logFileName, kept apart from the plain daily
        /// file but in the same folder and under the same limits.
        /// </summary>
        public static void WriteLogByName(string logFileName, string source, object value)
        {
            #region "Write to Log File"

            if (_isWriteLog)
            {
                DateTime now = DateTime.Now;
                StreamWriter sw = InitializeLogFile(now, logFileName);

                try
                {
                    //由于throw exception出去暂时没有处理，导致当NAS上可用空间为零的时候，本地log无法写了，而本地log对于追踪问题很重要，
                    //暂时加一个try/catch，将最终写log的操作捕获掉，以保证程序可以在NAS上可用空间为零的时候运行，虽然此时无法接受NAS的回复，
                    //而log也无法记录，但应该不会导致程序当掉。
                    if (sw != null)
                    {
                        sw.WriteLine("{0} {1}: {2}\r\n", now.ToString("yyyy-MM-dd HH:mm:ss"), source, value);
                        sw.Flush();
                    }
                }
                catch (Exception)
                {
                    //Do nothing... 
                }
                finally
                {
                    GCUtil.CloseStream(sw);
                }
            }

            #endregion
        }
        public static void WriteLogByName(string logFileName, string source, string format, params object[] args)
        {
            #region "Write to Log File"

            if (_isWriteLog)
            {
                DateTime now = DateTime.Now;
                StreamWriter sw = InitializeLogFile(now, logFileName);

                try
                {
                    // Formatted before the null check, so a format error is caught in the same way
                    // as a write error.
                    string messages = String.Format(format, args);
                    //由于throw exception出去暂时没有处理，导致当NAS上可用空间为零的时候，本地log无法写了，而本地log对于追踪问题很重要，
                    //暂时加一个try/catch，将最终写log的操作捕获掉，以保证程序可以在NAS上可用空间为零的时候运行，虽然此时无法接受NAS的回复，
                    //而log也无法记录，但应该不会导致程序当掉。
                    if (sw != null)
                    {
                        sw.WriteLine("{0} {1}: {2}\r\n", now.ToString("yyyy-MM-dd HH:mm:ss"), source, messages);
                        sw.Flush();
                    }
                }
                catch (Exception)
                {
                    //Do nothing... 
                }
                finally
                {
                    GCUtil.CloseStream(sw);
                }
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Returns an open writer or null, and never throws. The root of _logPath, such as "D:\\"
        /// for "D:\\Logs", picks the drive that is checked.
        /// </summary>
        private static StreamWriter InitializeLogFile(DateTime now)
        {
            StreamWriter sw = null;
            try
            {
                string driveLetter = Path.GetPathRoot(_logPath);

                DriveInfo Drive = new DriveInfo(driveLetter);
                if (Drive.DriveType == DriveType.Fixed)
                {
                    //要保证至少有1MB的空间写log
                    long SpaceSafetyLimitation = 1024 * 1024;
                    // 1024 * 1024 = 1,048,576 bytes. With less free space than that, no log folder
                    // is created and no file is opened.
                    if (Drive.AvailableFreeSpace < SpaceSafetyLimitation)
                    {
                        return null;
                    }
                    else
                    {
                        if (System.IO.Directory.Exists(_logPath) == false)
                            System.IO.Directory.CreateDirectory(_logPath);
                    }
                }
                else
                {
                    // Drives that are not fixed, such as network or removable drives, get no log
                    // at all.
                    return null;
                }
                #region "Open/Create Log"

                // One file per day, named "yyyy-MM-dd.log" inside _logPath, so entries written on
                // the same date go into the same file.
                string logPath = String.Format("{0}\\{1}.log",
                    _logPath, now.ToString("yyyy-MM-dd"));
                // Must run before the Exists check: a file that has reached 50 MB is deleted here,
                // so the check below sees it as missing and starts it over.
                DeleteLargeLogFile(logPath);
                if (File.Exists(logPath) == false)
                {
                    sw = File.CreateText(logPath);   //生成一天的log要删除最久的 

                    #region "Delete earliest log file if file count is over 10"

                    // Trimming runs only when a new file is created, so the folder count is
                    // checked at most once per new daily or named file.
                    deleteTheEearliestLogFile();

                    #endregion
                }
                else
                    sw = File.AppendText(logPath);

                #endregion
            }
            catch (Exception)
            {
                //Do nothing...
            }

            return sw;
        }

        /// <summary>
        /// Same checks and steps as the dated overload, but the file name is "&lt;logFileName&gt;
        /// yyyy-MM-dd.log".
        /// </summary>
        private static StreamWriter InitializeLogFile(DateTime now, string logFileName)
        {
            StreamWriter sw = null;
            try
            {
                string driveLetter = Path.GetPathRoot(_logPath);

                DriveInfo Drive = new DriveInfo(driveLetter);
                if (Drive.DriveType == DriveType.Fixed)
                {
                    //要保证至少有1MB的空间写log
                    long SpaceSafetyLimitation = 1024 * 1024;
                    if (Drive.AvailableFreeSpace < SpaceSafetyLimitation)
                    {
                        return null;
                    }
                    else
                    {
                        if (System.IO.Directory.Exists(_logPath) == false)
                            System.IO.Directory.CreateDirectory(_logPath);
                    }
                }
                else
                {
                    return null;
                }
                #region "Open/Create Log"

                string logPath = String.Format("{0}\\{1}.log",
                    _logPath, logFileName + " " + now.ToString("yyyy-MM-dd"));
                DeleteLargeLogFile(logPath);

                //必须先删除本日的LOG了，才能准确删除编号最早的一个 
                if (File.Exists(logPath) == false)
                {
                    sw = File.CreateText(logPath);   //生成一天的log要删除最久的 

                    #region "Delete earliest log file if file count is over 10"

                    deleteTheEearliestLogFile();

                    #endregion
                }
                else
                    sw = File.AppendText(logPath);

                #endregion
            }
            catch (Exception)
            {
                //Do nothing...
            }

            return sw;
        }
        /// <summary>
        /// Counts every file in _logPath, not just .log files. Above 10 files, it sorts them with
        /// FileComparerByCreationTime and deletes the first one. Only one file is removed per call,
        /// so a folder that holds 13 files goes down to 12.
        /// </summary>
        private static void deleteTheEearliestLogFile()
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(_logPath);
                FileInfo[] aryFI = di.GetFiles();
                #region "Delete earliest log file if file count is over 10"

                if (aryFI.Length > 10)
                {
                    FileComparerByCreationTime comparer = new FileComparerByCreationTime();
                    Array.Sort(aryFI, comparer);

                    File.Delete(aryFI[0].FullName);
                }

                #endregion
            }
            catch (Exception)
            {
                //Do nothing...
            }
        }

        /// <summary>
        /// 50 * 1024 * 1024 = 52,428,800 bytes. A file of exactly that size or larger is deleted,
        /// and any error, such as a locked file, leaves it in place.
        /// </summary>
        private static void DeleteLargeLogFile(string logPath)
        {
            try
            {
                if (File.Exists(logPath))
                {
                    FileInfo logFile = new FileInfo(logPath);
                    if (logFile.Length >= 50 * 1024 * 1024)
                    {
                        File.Delete(logPath);
                    }
                }
            }
            catch (Exception)
            {
                //Do nothing...
            }
        }
    }
}
