/*
 * Validates a playback view's cue-in and cue-out selection and hands the recording segments
 * between them to a VideoClipUtil for export to AVI. SaveVideoClip first checks the shared IsSave
 * flag and the cue points. It maps each cue time to a play-list entry through GetFileItem and
 * copies the entries from cue-in to cue-out into the clip utility's FileList. It then asks for
 * confirmation and a file name, starts the export and sets IsSave, so a later call is refused
 * while the flag stays set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Forms;
using I18N = Veltario.NVR.I18N;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Utility
{
    public class FileOperatorUtil
    {
        #region  fields
        /// <summary>
        /// Shared by all callers. Once SaveVideoClip sets it, every later call only shows an alarm;
        /// nothing in this class clears it except the IsSave setter.
        /// </summary>
        private static bool isSave = false;
        /// <summary>
        /// Get video operator status that is currently exporting video or not
        /// <br>isSave = true[true: the system is working for collinng the file and exporting file<br>isSave = false[default value]: the system cease working</br></br></br>
        /// </summary>
        public static bool IsSave
        {
            get { return isSave; }
            set { isSave = value; }
        }
        #endregion

        /// <summary>
        /// Save video clip to AVI file. If isSync is true, the clip is saved into a folder per server and channel
        /// </summary>
        public static void SaveVideoClip(VideoClipUtil videoClipUtil, ViewControl vct, IWin32Window owner, bool isSync)
        {
            // Each failed check below shows an alarm and ends the call without touching
            // videoClipUtil.
            if (isSave)
            {
                AlarmBox.Show(1546);
            }
            else
            {
                if (vct.ServerId == "")
                {
                    AlarmBox.Show(1502);
                }
                else if (vct.CueIn == "")
                {
                    AlarmBox.Show(1503);
                }
                else if (vct.CueOut == "")
                {
                    AlarmBox.Show(1568);
                }
                else
                {
                    // For these two series a serial device must be found before exporting;
                    // otherwise the method returns right after the alarm.
                    if ((Environments.SeriesName == "SMR") || (Environments.SeriesName == "NVR"))
                    {
                        if (!USBUtil.ScanSerialDevice())
                        {
                            AlarmBox.Show(3118);
                            return;
                        }
                    }
                    List<string> fileList = new List<string>();

                    int cueInIndex = vct.GetFileIndex(GetFileItem(vct, vct.CueIn));
                    int cueOutIndex = vct.GetFileIndex(GetFileItem(vct, vct.CueOut));

                    // Copies every play-list entry from the cue-in entry's index through the
                    // cue-out entry's index, both included, in play-list order.
                    for (int i = cueInIndex; i <= cueOutIndex; i++)
                    {
                        fileList.Add(vct.PlayList[i]);
                    }
                    videoClipUtil.FileList = fileList;

                    int startCueTime = DateTimeUtil.ToInt(vct.CueIn);
                    int endCueTime = DateTimeUtil.ToInt(vct.CueOut);
                    // Fields 2 to 4 of a play-list entry are the date parts shown next to the cue
                    // times in the confirmation prompt.
                    string startDateString = DateTimeUtil.FormatDate(vct.PlayList[cueInIndex].Split(SpliterSign.SPLITE_SIGN_COLON)[2], vct.PlayList[cueInIndex].Split(SpliterSign.SPLITE_SIGN_COLON)[3], vct.PlayList[cueInIndex].Split(SpliterSign.SPLITE_SIGN_COLON)[4]);
                    string endDateString = DateTimeUtil.FormatDate(vct.PlayList[cueOutIndex].Split(SpliterSign.SPLITE_SIGN_COLON)[2], vct.PlayList[cueOutIndex].Split(SpliterSign.SPLITE_SIGN_COLON)[3], vct.PlayList[cueOutIndex].Split(SpliterSign.SPLITE_SIGN_COLON)[4]);
                    DialogResult result = AlarmBox.Show(1510, AlarmType.QUESTION, startDateString + ' ' + vct.CueIn, endDateString + ' ' + vct.CueOut);
                    if (result == DialogResult.Yes)
                    {
                        ExportWindow exportForm = new ExportWindow("avi", I18N.Adapter.GetValue("GF_FILE_TYPE_AVI"), vct);
                        exportForm.WindowsCaption = I18N.Adapter.GetValue("GF_CONTROL_SAVE_VIDEO_CLIP");
                        result = exportForm.ShowDialog(owner);
                        if (result == DialogResult.OK)
                        {
                            System.Text.StringBuilder fileName = new System.Text.StringBuilder(exportForm.FileName);
                            // Appends .avi when the name has no dot or does not end in avi, so
                            // clip becomes clip.avi while clip.AVI is kept. VideoClipUtil later
                            // strips the last four characters when it numbers extra parts.
                            if (!exportForm.FileName.Contains(".") || !exportForm.FileName.ToLower().EndsWith("avi"))
                            {
                                fileName.Append(".avi");
                            }
                            // The mask flag is inverted, so choosing remove-mask in the dialog
                            // saves without the privacy mask. The export runs on a background
                            // thread, so this returns at once and IsSave is set just after it
                            // starts.
                            videoClipUtil.StartSaveVideoClip(vct.ServerId, vct.CameraId, Environments.DownloadPath, fileName.ToString(), vct.CueIn, vct.CueOut, !exportForm.IsRemoveMask, new DateTime(vct.Year, vct.Month, vct.Day), isSync, vct.GetStreamNo());
                            isSave = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the entry whose segment holds the cue time: the cue hour must equal field 5, and
        /// the cue minute rounded down to a multiple of ten must equal field 6. Cue 14:37:05
        /// matches hour 14, minute 30. If several entries match, the last one wins; if none match,
        /// the empty string is returned.
        /// </summary>
        private static string GetFileItem(ViewControl vct, string cue)
        {
            string result = "";
            string[] _cueIns = cue.Split(SpliterSign.SPLITE_SIGN_COLON);
            foreach (string item in vct.PlayList)
            {
                string[] _videos = item.Split(SpliterSign.SPLITE_SIGN_COLON);
                if (int.Parse(_cueIns[0]) == int.Parse(_videos[5]) && int.Parse(_cueIns[1]) / 10 * 10 == int.Parse(_videos[6]))
                {
                    result = item;
                }
            }
            return result;
        }
    }
}
