/*
 * Coordinates a video view control's floating PNP area form, loads recorded files for playback,
 * and shows status text over the video. The PNP methods share _floatPNPAreaForm and
 * _pnpViewControlList: the show and hide methods toggle each linked view's area on the form, and
 * CloseFloatPNPAreaForm tears down both the form and every link. Playback loads a file either
 * directly by index or on a background thread that waits for the file to appear on disk. The
 * shared state is _currentFileName, _currentLoadFileName, _playIndex and _playState.
 * ShowOSDMessage and HideOSDMessage drive the native OSD and mirror the same text to any
 * multi-monitor float forms in MultiOneDic. Preset, patrol, instant-playback and recording helpers
 * enable or relabel context-menu items from values passed in.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Linq;
using AxViewControlLib;
using System.Runtime.InteropServices;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.I18N;
using Veltario.NVR.CommonLibrary.Controls;
using System.Threading;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Forms;
using System.Collections.Generic;
using System.Drawing.Imaging;
using Veltario.NVR.Common.Event;

namespace Veltario.NVR.Common.Biz
{
    public partial class ViewControl : AxViewControl
    {
        #region PNP AREA FORM
        /// <summary>
        /// Places the floating PNP form over this control, leaving an 18-pixel strip at the top
        /// uncovered. For example, a 640x480 control whose top-left is at screen point (100,200)
        /// gets a form at (100,218) sized 640x462. It then walks up the parent chain to the nearest
        /// Form and makes that the owner, so the float stays with that window. Any exception is
        /// logged and swallowed.
        /// </summary>
        public void LocationFloatPNPAreaForm()
        {
            try
            {
                if (_floatPNPAreaForm != null)
                {
                    _floatPNPAreaForm.Location = this.PointToScreen(new Point(Point.Empty.X, Point.Empty.Y + 18));
                    _floatPNPAreaForm.Size = new Size(this.Size.Width, this.Size.Height - 18);
                    Control parent = this.Parent;
                    // Stops at the first Form ancestor; if none is found the loop ends with parent
                    // null and the owner is left unchanged.
                    while (parent != null)
                    {
                        if (parent is Form)
                        {
                            break;
                        }
                        parent = parent.Parent;
                    }
                    if (parent != null && parent is Form)
                    {
                        _floatPNPAreaForm.Owner = parent as Form;
                    }
                    _floatPNPAreaForm.Activate();
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Reed@ViewControl@LocationFloatPNPAreaForm]", ex);
            }
        }

        /// <summary>
        /// Shows the area that belongs to the given view on the float form and makes it the current
        /// area. It does nothing when the form is closed, or when the view has no area info or its
        /// area handle is 0.
        /// </summary>
        public void ShowFloatPNPArea(ViewControl vct)
        {
            try
            {
                if (_floatPNPAreaForm != null)
                {
                    if (vct.PnpAreaInfor != null && vct.PnpAreaInfor.ViewControlHandle != 0)
                    {
                        _floatPNPAreaForm.ChangeMetaAreaVisible(vct.PnpAreaInfor, true);
                        _floatPNPAreaForm.SetCurrentArea(vct.PnpAreaInfor);
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Reed@ViewControl@ShowFloatPNPArea]", ex);
            }
        }

        /// <summary>
        /// Counterpart to ShowFloatPNPArea that only hides the view's area and leaves the
        /// current-area selection untouched.
        /// </summary>
        public void HideFloatPNPArea(ViewControl vct)
        {
            try
            {
                if (_floatPNPAreaForm != null)
                {
                    if (vct.PnpAreaInfor != null && vct.PnpAreaInfor.ViewControlHandle != 0)
                    {
                        _floatPNPAreaForm.ChangeMetaAreaVisible(vct.PnpAreaInfor, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Reed@ViewControl@HideFloatPNPArea]", ex);
            }
        }

        /// <summary>
        /// Shows the area of every linked view flagged PnpOtherSelected that has a nonzero handle,
        /// then makes the float form visible. Each match calls SetCurrentArea, so when several
        /// views are selected the last one in list order ends up current.
        /// </summary>
        public void ShowFloatPNPCurrentAreaForm()
        {
            try
            {
                if (_floatPNPAreaForm != null)
                {
                    foreach (Control c in _pnpViewControlList)
                    {
                        if (c is ViewControl)
                        {
                            ViewControl vct = c as ViewControl;
                            if (vct.PnpOtherSelected && vct.PnpAreaInfor != null && vct.PnpAreaInfor.ViewControlHandle != 0)
                            {
                                _floatPNPAreaForm.ChangeMetaAreaVisible(vct.PnpAreaInfor, true);
                                _floatPNPAreaForm.SetCurrentArea(vct.PnpAreaInfor);
                            }
                        }
                    }

                    if (!_floatPNPAreaForm.Visible)
                    {
                        _floatPNPAreaForm.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Reed@ShowFloatPNPCurrentAreaForm]", ex);
            }
        }

        /// <summary>
        /// Hides the area of every linked view that has a nonzero handle, whether or not it is
        /// selected, and then hides the form itself. The form is not closed, so
        /// ShowFloatPNPCurrentAreaForm can bring it back.
        /// </summary>
        public void HideFloatPNPAllreaForm()
        {
            try
            {
                if (_floatPNPAreaForm != null)
                {
                    foreach (Control c in _pnpViewControlList)
                    {
                        if (c is ViewControl)
                        {
                            ViewControl vct = c as ViewControl;
                            if (vct.PnpAreaInfor != null && vct.PnpAreaInfor.ViewControlHandle != 0)
                            {
                                _floatPNPAreaForm.ChangeMetaAreaVisible(vct.PnpAreaInfor, false);
                            }
                        }
                    }
                    _floatPNPAreaForm.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Reed@HideFloatDIOAreaForm]", ex);
            }
        }

        /// <summary>
        /// Fully dismantles the PNP setup. The float form is closed and disposed, and every linked
        /// view loses its area, main-view link and output control. The view loop still runs when
        /// the form is already null, so this method can also clean up links left behind without a
        /// form.
        /// </summary>
        public void CloseFloatPNPAreaForm()
        {
            try
            {
                if (_floatPNPAreaForm != null)
                {
                    // The handlers are detached before the form is closed, so no area events reach
                    // this control while the form is torn down.
                    _floatPNPAreaForm.BeforeAreaDrawEventHandler -= new BeforeFloatMetaAreaDrawEventHandler(PNPAreaForm_BeforeAreaDrawEventHandler);
                    _floatPNPAreaForm.AreaChanging -= new FloatMetaAreaChangingEventHandler(PNPAreaForm_AreaChanging);
                    _floatPNPAreaForm.AreaChanged -= new FloatMetaAreaChangedEventHandler(PNPAreaForm_AreaChanged);
                    _floatPNPAreaForm.AreaDeleted -= new FloatMetaAreaDeletedEventHandler(PNPAreaForm_AreaDeleted);

                    _floatPNPAreaForm.CloseThis();
                    _floatPNPAreaForm.Close();
                    _floatPNPAreaForm.Dispose();
                    _floatPNPAreaForm = null;
                }

                // Tracks whether any native output was closed, so the video output refresh runs at
                // most once at the end and only when something changed.
                bool reStopped = false;
                foreach (Control c in _pnpViewControlList)
                {
                    if (c is ViewControl)
                    {
                        ViewControl vct = c as ViewControl;
                        if (vct.PnpAreaInfor != null && vct.PnpAreaInfor.ViewControlHandle != 0)
                        {
                            // Closes the native output bound to the view's area handle before that
                            // area info is cleared. After the next line the handle would no longer
                            // be reachable.
                            CloseVideoOutput(vct.PnpAreaInfor.ViewControlHandle, 0);
                            reStopped = true;
                        }
                        vct.PnpAreaInfor = null;
                        vct.PnpMainVct = null;
                        if (vct.PnpOutputControl != null)
                        {
                            // The output control is removed from the view's children only if it is
                            // still there, which avoids touching a collection it has already left.
                            if (vct.Controls.Contains(vct.PnpOutputControl))
                                vct.Controls.Remove(vct.PnpOutputControl);
                            vct.PnpOutputControl = null;
                        }
                        // SetBorder(0) is applied to every ViewControl in the list, including
                        // views that had no area.
                        vct.SetBorder(0);
                    }
                }
                if (reStopped)
                {
                    UpdateVideoOutput();
                }
                // The list and the main-view fields are cleared last, after every linked view has
                // been processed.
                _pnpViewControlList.Clear();
                _pnpMainVct = null;
                _pnpViewInfor = null;
                _pnpOutputControl = null;
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Reed@ViewControl]", ex);
            }
        }

        /// <summary>
        /// Border helpers for this control's own PNP output control; both are no-ops when no output
        /// control is attached.
        /// </summary>
        public void HidePNPOutputControlBorder()
        {
            if (_pnpOutputControl != null)
            {
                _pnpOutputControl.HideBorder();
            }
        }

        public void ShowPNPOutputControlBorder()
        {
            if (_pnpOutputControl != null)
            {
                _pnpOutputControl.ShowBorder();
            }
        }

        #endregion

        #region Playback
        /// <summary>
        /// Initialize BackPlay with one file.
        /// </summary>
        /// <param name="fileIndex">file index</param>
        public bool InitializePlayBack(int fileIndex)
        {
            // _playIndex is updated before the checks below, so it changes even when the method
            // returns false for a missing file.
            _playIndex = fileIndex;

            // If the index already names the loaded file, the method reports success without
            // reloading, which keeps the current position and speed.
            string fileName = GetFileName(_playIndex);
            if (CurrentFileName.Equals(fileName))
                return true;
            // A missing file returns false without touching the player, and the parameterless
            // InitializePlayBack relies on this to skip to the next index.
            if (!System.IO.File.Exists(fileName))
            {
                return false;
            }

            Outputer.WriteLine("[KAI.WONG]", "vct Load File--->{0}", fileName);

            Outputer.WriteLine("[RiverStone@Eof]", "vct Load File for fileIndex--->{0}", fileName);

            PlayFile(fileName);

            // In back-play mode the player is switched to frame-by-frame mode. When BackJumpFlag
            // is set it first seeks to the end of the file so reverse playback starts from the
            // last frame. The seek result is not checked.
            if (IsBackPlay)
            {
                if (BackJumpFlag)
                {
                    int seekToEndResult = SeekToEnd();
                }
                SetFramePlayMode(true);
                Outputer.WriteLine("[Sam.Reed@ViewControl@SetFramePlayMode]", "SetFramePlayMode BackPlay");
            }

            // The jump flag applies to one load only and is cleared whether or not back play was
            // active.
            BackJumpFlag = false;

            _currentFileName = fileName;
            _currentFileIndex = fileIndex;
            // Clearing CurrentLoadFileName tells later calls that no background load is pending
            // for this view.
            CurrentLoadFileName = "";
            Outputer.WriteLine("[KAI.WONG]", "InitializePlayBack.PlayFile");

            // The speed is reapplied after PlayFile, so the newly opened file plays at the view's
            // current speed.
            SetPlaySpeed((short)_speed);
            Outputer.WriteLine("[KAI.WONG]", "InitializePlayBack.SetPlaySpeed");

            _isShowContextMenuStrip = true;

            return true;
        }

        /// <summary>
        /// Initializes the play back.
        /// </summary>
        /// <param name="fileName">Filename In Database Index</param>
        public bool InitializePlayBack(string fileName)
        {
            Outputer.WriteLine("[KAI.WONG@load file]", "fileName--{0}--current load file--{1}--current loaded file--{2}", fileName, _currentLoadFileName, _currentFileName);
            Outputer.WriteLog("[KAI.WONG@loadfile]", "fileName--{0}--current load file--{1}--current loaded file--{2}", fileName, _currentLoadFileName, _currentFileName);
            // Skips loading when the name is already pending (_currentLoadFileName) or already
            // loaded (stored with the ".video" suffix) and the clip length is not negative. A
            // negative length forces a reload even for the same name. Both branches return false,
            // so the outcome shows only in the state the worker thread sets later.
            if ((fileName.Equals(_currentLoadFileName) || _currentFileName.Equals(fileName + ".video")) && !(GetClipLength() < 0))
            {
                return false; // the same video clip, do not need to initialization.
            }
            else
            {
                // The pending name is recorded before the thread starts, so a repeat call made
                // while the thread is still waiting takes the early exit above.
                _currentLoadFileName = fileName;
                object obj = fileName;
                // The load runs on a background thread, so the UI is not blocked while the thread
                // polls for the file; being a background thread it does not keep the process alive
                // on exit.
                t = new Thread(new ParameterizedThreadStart(InitializePlayBackThread));
                t.IsBackground = true;
                t.Start(obj);
                return false;
            }
        }

        /// <summary>
        /// Worker for InitializePlayBack(string). It waits up to 100 polls of 100 ms, about ten
        /// seconds, for "&lt;name&gt;.video" to exist, then opens it and decides whether to seek,
        /// continue or pause. The whole wait runs under lock(this), so overlapping loads on the
        /// same view run one after another.
        /// </summary>
        private void InitializePlayBackThread(object obj)
        {
            int count = 100;
            string fileName = obj.ToString();

            fileName = fileName + ".video";
            lock (this)
            {
                // Each pass sleeps first and then checks for the file. A missing file uses up one
                // attempt; a found file sets count to 0 at the end, which ends the loop.
                while (count > 0)
                {
                    Thread.Sleep(100);
                    Outputer.WriteLog("[KAI.WONG@DownControl]", "Thread ID -> {0}", Thread.CurrentThread.ManagedThreadId);
                    if (!System.IO.File.Exists(fileName))
                    {
                        Outputer.WriteLog("[KAI.WONG@ViewControl]", "InitializePlayBack Failure FileName -> {0}", fileName);
                        count--;
                    }
                    else
                    {
                        // Without a server id or with camera id -1 the view has no camera, so the
                        // file is not opened. This return exits the method directly, so
                        // BackJumpFlag is not reset at the end.
                        if (string.IsNullOrEmpty(ServerId) || CameraId == -1)
                        {
                            return;
                        }
                        Outputer.WriteLog("[KAI.WONG@ViewControl]", "InitializePlayBack Success FileName -> {0}", fileName);

                        // PlayFile can change _playState, so the state from before the load is
                        // saved here and restored afterwards.
                        PlayStateType tempPlayState = _playState;
                        Outputer.WriteLine("[RiverStone@Eof]", "vct Load File for fileName--->{0}", fileName);
                        PlayFile(fileName);
                        Outputer.WriteLine("[Sam.Reed@ViewControl@PlayFile]", "InitializePlayBackThread");
                        if (IsBackPlay)
                        {
                            if (BackJumpFlag)
                            {
                                int seekToEndResult = SeekToEnd();
                            }
                            SetFramePlayMode(true);
                            Outputer.WriteLine("[Sam.Reed@ViewControl@SetFramePlayMode]", "SetFramePlayMode BackPlay");
                        }

                        _playState = tempPlayState;
                        // The file's index is looked up from the parts of its base name. For
                        // example, "C:\rec\a_b_c_d_e.video" yields ["a","b","c","d","e"]. The name
                        // must contain at least five underscore-separated parts, otherwise the
                        // indexing throws.
                        string[] filename = fileName.Replace(".video", "").Split('\\')[fileName.Split('\\').Length - 1].Split('_');
                        _playIndex = GetFileIndex(ServerId, CameraId, filename[0], filename[1], filename[2], filename[3], filename[4]);
                        SetPlaySpeed((short)_speed);
                        _currentFileName = fileName;
                        _currentFileIndex = _playIndex;

                        // The pending-load marker is cleared only if this thread loaded the file
                        // that is still pending; a newer request made meanwhile keeps its marker.
                        if (_currentFileName.Equals(this.CurrentLoadFileName + ".video"))
                        {
                            CurrentLoadFileName = "";
                        }
                        // For an automatic jump, playback simply continues, the OSD is hidden if
                        // the state is Play, and the auto-jump flag is cleared.
                        if (isAutojump)
                        {
                            PlayContinue();
                            if (_playState == PlayStateType.Play)
                            {
                                HideOSDMessage();
                            }
                            IsAutojump = false;
                        }
                        else
                        {
                            // count is still 100 only when the file was found on the first poll.
                            // In that case the play state is taken from the display state instead
                            // of the value saved before PlayFile.
                            if (count == 100)
                            {
                                _playState = _displayStateType;
                            }

                            // seekResult keeps 9999 when no seek is attempted, and that value
                            // falls through to the final else, which calls PlayContinue.
                            int seekResult = 9999;
                            if (CurrentSeekTime != "")
                            {
                                // The seek to CurrentSeekTime is done only for forward playback
                                // that is not a back jump; a 0 result sets all three play-state
                                // properties to Play.
                                if (!this.IsBackPlay && !this.BackJumpFlag)
                                {
                                    seekResult = SeekTimeExOnly(this.CurrentSeekTime);
                                    if (seekResult == 0)
                                    {
                                        _playState = PlayStateType.Play;
                                        CurrentPlayState = PlayStateType.Play;
                                        DisplayStateType = PlayStateType.Play;
                                    }
                                }
                            }

                            // For results 5 or 1, a first-poll load continues and seeks again only
                            // if the state is Play, and then clears CurrentSeekTime. A load that
                            // needed retries hides the OSD if playing and always continues.
                            if (seekResult == 5 || seekResult == 1)
                            {
                                if (count == 100)
                                {
                                    if (_playState == PlayStateType.Play)
                                    {
                                        PlayContinue();
                                        SeekTimeExOnly(this.CurrentSeekTime);
                                        HideOSDMessage();
                                    }
                                    CurrentSeekTime = "";
                                }
                                else
                                {
                                    if (_playState == PlayStateType.Play)
                                    {
                                        HideOSDMessage();
                                    }
                                    PlayContinue();
                                }
                            }
                            else if (DisplayStateType == PlayStateType.Play && seekResult == 6)
                            {
                                if (IsLocalModel)
                                {
                                    Pause(true);
                                    ShowOSDMessage(ConnectStateType.NoVideo);
                                    JumpPlayIndex(-1);
                                }
                            }
                            else if (DisplayStateType == PlayStateType.Play && seekResult == 7)
                            {
                                if (IsLocalModel)
                                {
                                    Pause(true);
                                    JumpPlayIndex(-1);
                                }
                            }
                            else
                            {
                                PlayContinue();
                            }
                        }
                        Outputer.WriteLog("[KAI.WONG@ViewControl]", "InitializePlayBack playstatetype -> {0}", _playState);
                        count = 0;
                        _isShowContextMenuStrip = true;
                    }
                    Outputer.WriteLog("[KAI.WONG@ViewControl]", "InitializePlayBack Count -> {0}", count);
                }
            }
            // Runs after the wait ends, whether the file was loaded or the attempts ran out, but
            // not after the early return above.
            BackJumpFlag = false;
        }
         
        /// <summary>
        /// Returns the entry that follows index in sorted order. The caller's list is sorted in
        /// place, index is appended for the lookup, and then one copy of it is removed again. For
        /// [3,7,9] and index 5 the temp list is [3,5,7,9], so the result is 7. For index 7, which
        /// is already present, the list is [3,7,7,9] and the method skips two places, giving 9.
        /// When nothing larger exists it returns the last element: index 10 gives 10, and an empty
        /// list returns index itself.
        /// </summary>
        public int GetNearIndex(List<int> fileList, int index)
        {
            bool flag = false;
            if (fileList.Contains(index))
            {
                flag = true;
            }
            fileList.Add(index);
            fileList = SortList(fileList);
            int currentIndex = fileList.IndexOf(index);
            int result = 0;
            if (flag)
            {
                if (currentIndex + 2 >= fileList.Count)
                {
                    result = fileList[fileList.Count - 1];
                }
                else
                {
                    result = fileList[currentIndex + 2];
                }
            }
            else
            {
                if (currentIndex + 1 >= fileList.Count)
                {
                    result = fileList[fileList.Count - 1];
                }
                else
                {
                    result = fileList[currentIndex + 1];
                }
            }
            // List.Remove drops the first matching value. Since all copies are equal, the list
            // keeps its original contents but stays sorted.
            fileList.Remove(index);
            return result;
        }
        /// <summary>
        /// Sorts the list ascending in place by swapping any later smaller element into each
        /// position, which is O(n²). It returns the same list instance it was given.
        /// </summary>
        private List<int> SortList(List<int> list)
        {
            int temp = 0;
            for (int result = 0; result < list.Count; result++)
            {
                for (int j = result + 1; j < list.Count; j++)
                {
                    if (list[j] < list[result])
                    {
                        temp = list[result];
                        list[result] = list[j];
                        list[j] = temp;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Initializes the play back.
        /// JustForRepeat
        /// </summary>
        public void InitializePlayBack()
        {
            // Tries indexes from _playIndex upward until one loads. If it passes the end of
            // _playList it steps back to the last index and gives up with nothing loaded. An index
            // that is already loaded counts as success at once.
            while (!InitializePlayBack(_playIndex))
            {
                _playIndex++;
                if (_playIndex >= _playList.Count)
                {
                    _playIndex--;
                    return;
                }
            }
        }
        #endregion

        #region Preset Point Control Area
        public void ClearMenuItem()
        {
            ReleaseMenu();
        }

        /// <summary>
        /// Loads the preset point list.
        /// </summary>
        /// <param name="presetList">The preset list.</param>
        public void LoadPresetPointList(PresetListInfor presetList)
        {
            // The preset list is kept only when the view's Tag is a camera whose id matches the
            // list's camera. The list reference is taken as is, so later changes to it show up
            // here.
            Object obj = this.Tag;
            if (obj != null)
            {
                CameraInfor vct = obj as CameraInfor;
                if (vct.CameraId == presetList.CameraId)
                {
                    _presetList = presetList.PresetList;
                }
                else
                {
                    // A different camera clears the existing list rather than replacing it.
                    _presetList.Clear();
                }
            }
            else
            {
                // With no camera assigned, any previous presets are cleared; a null list is left
                // null.
                if (_presetList != null)
                {
                    _presetList.Clear();
                }
            }
        }

        /// <summary>
        /// Gets the patrol status.
        /// </summary>
        /// <param name="data">The data.</param>
        public void GetPatrolStatus(object data)
        {
            // Maps the patrol state onto the trigger menu item. Runing offers the stop label and
            // Open offers the run label. Any other patrol state shows the run label but disables
            // the item, and non-patrol data just disables it.
            if (data is PatrolStateType)
            {
                PatrolStateType patrolStatus = (PatrolStateType)data;
                tmiTrigger.Enabled = true;
                if (patrolStatus == PatrolStateType.Runing)
                {
                    tmiTrigger.Text = Adapter.GetValue("LI_PTB_STOP_IRCONTROL");
                }
                else if (patrolStatus == PatrolStateType.Open)
                {
                    tmiTrigger.Text = Adapter.GetValue("LI_PTB_RUNIRCONTROL");
                }
                else
                {
                    tmiTrigger.Text = Adapter.GetValue("LI_PTB_RUNIRCONTROL");
                    tmiTrigger.Enabled = false;
                }
            }
            else
            {
                tmiTrigger.Enabled = false;
            }
        }

        #endregion

        #region get instant play back seconds
        public void getInstancePlayBackSuccess(int second)
        {
            try
            {
                bool flag = false;
                foreach (ToolStripMenuItem ite in tmiInstantPlayBack.DropDownItems)
                {
                    // An item's length is its Tag number times 1 if its name contains the Hour
                    // unit name, and times 60 otherwise. For example, Tag "5" on a non-hour item
                    // gives 300, which is enabled only if second is at least 300.
                    int multiple = ite.Name.Contains(UnitType.Hour.ToString()) ? 1 : 60;
                    int time = multiple * Convert.ToInt32(ite.Tag);
                    if (time <= second)
                    {
                        ite.Enabled = true;
                        flag = true;
                    }
                    else
                    {
                        ite.Enabled = false;
                    }
                }
                // The parent menu is enabled only if at least one sub-item fits the available
                // seconds; an empty drop-down leaves it disabled.
                tmiInstantPlayBack.Enabled = flag;
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Reed@ViewControl]", ex);
            }
        }
        #endregion

        #region get recording seconds
        public void getRecodingSecondSuccess(int second)
        {
            try
            {
                Outputer.WriteLine("[Sam.Reed]", "Get Recording second -> {0}", second);
                bool flag = false;
                // A positive second count disables every recording option, and zero or a negative
                // count enables them all. The parent follows the items, so an empty drop-down
                // disables it.
                foreach (ToolStripMenuItem ite in tmiManulRecording.DropDownItems)
                {
                    if (second > 0)
                    {
                        ite.Enabled = false;
                    }
                    else
                    {
                        ite.Enabled = true;
                        flag = true;
                    }
                }
                tmiManulRecording.Enabled = flag;
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Reed@ViewControl]", ex);
            }
        }
        #endregion

        #region SET RECONNECTING
        public void reConnectViewControl()
        {
            // Rebuilds live view from the camera stored in Tag, resolving the login server IP
            // through the camera owner's server id. The locals deliberately shadow the control's
            // ServerId and CameraId. A missing Tag shows the no-camera OSD instead.
            Object obj = this.Tag;

            if (obj != null)
            {
                string ServerId = string.Empty;
                string LoginIp = string.Empty;
                int CameraId = -1;
                CameraInfor vct = obj as CameraInfor;
                ServerId = vct.Owner.ServerId;
                CameraId = vct.CameraId;
                LoginIp = Environments.GetLoginServerIp(ServerId);

                InitializeLiveView(LoginIp, CameraId, ServerId);
                // The saved aspect-ratio setting is reapplied because the live view was just
                // initialized again.
                KeepAspectRatio(_keeped);
            }
            else
            {
                ShowOSDMessage(ConnectStateType.NoCamera);
            }
        }
        #endregion

        #region not evet auto show online message
        /// <summary>
        /// Shows the OSD message.
        /// </summary>
        /// <param name="connectState">State of the connect.</param>
        public void ShowOSDMessage(ConnectStateType connectState)
        {
            // Connected and Play are treated as healthy states and clear the overlay instead of
            // showing text.
            if (connectState == ConnectStateType.Connected || connectState == ConnectStateType.Play)
            {
                HideOSDMessage();
            }
            else
            {
                string message = string.Empty;

                // Each state maps to a localized resource key. A state not listed here leaves the
                // message empty, yet the OSD is still opened.
                switch (connectState)
                {
                    case ConnectStateType.ConnectFali:
                        message = Adapter.GetValue("GF_OSD_FAIL");
                        break;
                    case ConnectStateType.Connecting:
                        message = Adapter.GetValue("GF_OSD_CONNECTING");
                        break;
                    case ConnectStateType.NoCamera:
                        // On the TV-wall path a missing camera uses the sync wording instead of
                        // the plain no-camera text.
                        if (!_playForTVWall)
                            message = Adapter.GetValue("GF_OSD_NO_CAMERA");
                        else
                            message = Adapter.GetValue("GF_OSD_SYNC_NO_CAMERA");
                        break;
                    case ConnectStateType.NotLogin:
                        message = Adapter.GetValue("GF_OSD_NOT_LOGIN");
                        break;
                    case ConnectStateType.NoVideo:
                        message = Adapter.GetValue("GF_OSD_NO_VIDEO");
                        break;
                    case ConnectStateType.DisConnect:
                        message = Adapter.GetValue("GF_OSD_DISCONNNECT");
                        break;
                    case ConnectStateType.VideoLoss:
                        message = Adapter.GetValue("GF_OSD_VIDEO_LOSS");
                        break;
                    case ConnectStateType.PasswordError:
                        message = Adapter.GetValue("GF_OSD_PASSWORD_ERROR");
                        break;
                    case ConnectStateType.RtspConnectError:
                        message = Adapter.GetValue("GF_OSD_RTSP_ERROR");
                        break;
                    case ConnectStateType.LimitedNvr:
                        message = Adapter.GetValue("GF_OSD_NVR_LIMITED");
                        break;
                    case ConnectStateType.LimitedCamera:
                        message = Adapter.GetValue("GF_OSD_CAMERA_LIMITED");
                        break;
                    case ConnectStateType.CameraIdError:
                        message = Adapter.GetValue("GF_OSD_CAMERA_ID_ERROR");
                        break;
                    case ConnectStateType.CameraOtherError:
                        message = Adapter.GetValue("GF_OSD_CAMERA_OTHER_ERROR");
                        break;
                    case ConnectStateType.VideoLostNotPlayback:
                        message = Adapter.GetValue("GF_OSD_VIDEO_LOSS");
                        break;
                    case ConnectStateType.Buffering:
                        message = Adapter.GetValue("GF_CONTROL_BUFFERING");
                        break;
                    case ConnectStateType.PlayOrSelectTime:
                        message = Adapter.GetValue("GF_OSD_PLAY_OR_SELECTTIME");
                        break;
                    case ConnectStateType.SyncNoCamera:
                        message = Adapter.GetValue("GF_OSD_SYNC_NO_CAMERA");
                        break;
                    case ConnectStateType.Decoding:
                        message = Adapter.GetValue("GF_OSD_DECODING");
                        break;
                }
                // The text is set before the OSD is opened, and the same text is then mirrored to
                // the multi-monitor float forms.
                OSDSetMsg(message);
                OSDOpen();
                SHowMultiMonitorOSDMessage(message, connectState);
            }
        }

        /// <summary>
        /// Hides the OSD message.
        /// </summary>
        public void HideOSDMessage()
        {
            // Clears the text before closing the native OSD, then hides the copies on the
            // multi-monitor forms.
            OSDClear();
            OSDClose();
            HideMultiMonitorOSDMessage();
        }

        /// <summary>
        /// SHows the PNP OSD message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="connectState">State of the connect.</param>
        private void SHowPNPOSDMessage(string message, ConnectStateType connectState)
        {
            // As a secondary PNP view, only the NoCamera state is acted on. It hides this view's
            // OSD and the OSD of its output control, and other states are ignored here.
            if (_pnpOther)
            {
                try
                {
                    if (connectState == ConnectStateType.NoCamera)
                    {
                        HideOSDMessage();
                        if (_pnpOutputControl != null)
                        {
                            _pnpOutputControl.HideOSD();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[Sam.Reed@ShowOSDMessage@HideOSDMessage]", ex.ToString());
                }
            }

            // As the main PNP view, the state is forwarded to every secondary view in the list.
            // NoCamera hides their overlays, and any other state shows them with the given text,
            // both on the view and on its output control.
            if (_pnpMain)
            {
                try
                {
                    if (_pnpViewControlList.Count != 0)
                    {
                        foreach (Control c in _pnpViewControlList)
                        {
                            if (c is ViewControl)
                            {
                                ViewControl vct = c as ViewControl;
                                if (vct.PnpOther)
                                {
                                    if (connectState == ConnectStateType.NoCamera)
                                    {
                                        vct.HideOSDMessage();
                                        if (vct.PnpOutputControl != null)
                                        {
                                            vct.PnpOutputControl.HideOSD();
                                        }
                                    }
                                    else
                                    {
                                        vct.ShowOSDMessage(connectState);
                                        if (vct.PnpOutputControl != null)
                                        {
                                            vct.PnpOutputControl.ShowOSD(message);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[Sam.Reed@ShowOSDMessage@HideOSDMessage]", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Hides the PNP OSD message.
        /// </summary>
        private void HidePNPOSDMessage()
        {
            // Hides the overlays of all secondary views when this is the main PNP view. Each view
            // has its own try, so one failure does not stop the rest.
            if (_pnpMain)
            {
                if (_pnpViewControlList.Count != 0)
                {
                    foreach (Control c in _pnpViewControlList)
                    {
                        try
                        {
                            if (c is ViewControl)
                            {
                                ViewControl vct = c as ViewControl;
                                if (vct.PnpOther)
                                {
                                    vct.HideOSDMessage();
                                    if (vct.PnpOutputControl != null)
                                    {
                                        vct.PnpOutputControl.HideOSD();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Outputer.WriteLog("[Sam.Reed@ViewControl@HideOSDMessage]", ex.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the multi monitor OSD message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="connectState">State of the connect.</param>
        private void SHowMultiMonitorOSDMessage(string message, ConnectStateType connectState)
        {
            if (MultiOneDic != null)
            {
                if (MultiOneDic.Count > 0)
                {
                    // The dictionary values are copied into a list before iterating, so changes to
                    // MultiOneDic during the loop cannot invalidate the enumeration. NoCamera
                    // hides each form's OSD and any other state shows the message.
                    Dictionary<string, Control> tempDic = MultiOneDic;
                    List<Control> multiOneControlList = new List<Control>();
                    multiOneControlList.AddRange(tempDic.Values.ToArray());
                    foreach (Control c in multiOneControlList)
                    {
                        try
                        {
                            if (c is MultiMonitorInOneFloatForm)
                            {
                                MultiMonitorInOneFloatForm multiForm = c as MultiMonitorInOneFloatForm;
                                if (connectState == ConnectStateType.NoCamera)
                                {
                                    multiForm.HideOSD();
                                }
                                else
                                {
                                    multiForm.ShowOSD(message);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Outputer.WriteLog("[Sam.Reed@ViewControl@SHowMultiMonitorOSDMessage]", ex.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the multi monitor OSD message.
        /// </summary>
        private void HideMultiMonitorOSDMessage()
        {
            if (MultiOneDic != null)
            {
                if (MultiOneDic.Count > 0)
                {
                    Dictionary<string, Control> tempDic = MultiOneDic;
                    List<Control> multiOneControlList = new List<Control>();
                    multiOneControlList.AddRange(tempDic.Values.ToArray());
                    // Hides the OSD on every multi-monitor float form, iterating over a copied
                    // list and logging each form's failure separately.
                    foreach (Control c in multiOneControlList)
                    {
                        try
                        {
                            if (c is MultiMonitorInOneFloatForm)
                            {
                                MultiMonitorInOneFloatForm multiForm = c as MultiMonitorInOneFloatForm;
                                multiForm.HideOSD();
                            }
                        }
                        catch (Exception ex)
                        {
                            Outputer.WriteLog("[Sam.Reed@ViewControl@HideMultiMonitorOSDMessage]", ex.ToString());
                        }
                    }
                }
            }
        }

        #endregion

        #region digital Zoom
        /// <summary>
        /// Zooming is delegated to the native control only when GetDigitalZoomStatus returns 1;
        /// otherwise the call does nothing.
        /// </summary>
        public void DigitalZoomIn()
        {
            if (GetDigitalZoomStatus() == 1)
            {
                ZoomIn();
            }
        }

        public void DigitalZoomOut()
        {
            if (GetDigitalZoomStatus() == 1)
            {
                ZoomOut();
            }
        }
        #endregion

        #region fill the viewcontrol 1
        public bool isHavePlug()
        {
            bool sure = false;
            foreach (Control c in this.Controls)
            {
                // This compares the Tag by reference against the literal "plug", so it matches
                // only when the Tag holds that same interned string instance. removePlug compares
                // the text instead.
                if (c is Panel && c.Tag == (object)"plug")
                {
                    sure = true;
                    break;
                }
            }
            return sure;
        }

        public void removePlug()
        {
            // The child list is copied with ToList, so panels can be removed and disposed while
            // iterating. Every panel whose Tag text is "plug" is removed, not just the first.
            foreach (Control i in this.Controls.Cast<Control>().ToList())
            {
                if (i is Panel && i.Tag != null && i.Tag.ToString() == "plug")
                {
                    this.Controls.Remove(i);
                    i.Dispose();
                }
            }
        }
        #endregion

        #region move ptz to pop panel ptz
        /// <summary>
        /// Determines whether [has float pic].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [has float pic]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsHaveFloatPic()
        {
            bool sure = false;
            foreach (Control c in this.Controls)
            {
                // Looks for a child PictureButton whose Tag text is "FloatPTZ" and stops at the
                // first match.
                if (c is PictureButton && c.Tag != null && c.Tag.ToString() == "FloatPTZ")
                {
                    sure = true;
                    break;
                }
            }
            return sure;
        }
        #endregion

        public void HideMenu()
        {
            _cms.Hide();
        }


        /// <summary>
        /// Reconnect for liveview,different window
        /// </summary>
        public void ReconnectLiveview()
        {
            // The current live view is torn down first. A view hosted in a FloatWindow is then
            // rebuilt through the full-screen initializer, and any other view through the normal
            // one.
            UninitializeLiveView(false);
            if (Parent is FloatWindow)
            {
                InitializeLiveViewForFullScreen();
            }
            else
            {
                InitializeLiveView();
            }
        }

        private void ViewControl_OnViewMouseDown(object sender, AxViewControlLib._DViewControlEvents_OnViewMouseDownEvent e)
        {
            try
            {
                // Secondary PNP views ignore mouse-down on the video, so only the main view
                // handles the selection logic.
                if (_pnpOther)
                {
                    return;
                }
                viewMouseDown(false);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Reed@DivisionTableLayoutControl]", ex);
            }
        }
    }
}
