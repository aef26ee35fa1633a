/*
 * Implements a playback toolbar user control. It turns button clicks, speed selection and trackbar
 * drags into public events, and it tracks the play, back-play, cue, loop and frame-mode states
 * that decide which buttons are enabled and which images they show. The host drives it by setting
 * ControlStatus, StartTime, EndTime and TkbValue. Most visual changes go through the private
 * Change…Status methods, which set Enabled, load the button images and, for the play and back-play
 * buttons, write a "play" or "pause" Tag. The click handlers read that Tag back to choose the next
 * action. The trackbar value counts seconds after StartTime, and its maximum is recomputed from
 * the start and end times.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.CommonLibrary.Controls
{
    public partial class PlayControl : UserControl 
    {
        #region intruduction
        #region Events
        /// <summary>
        /// Raised with empty EventArgs when the previous or next button is clicked; the control
        /// changes none of its own state for them.
        /// </summary>
        public event EventHandler Previous;
        public event EventHandler Next;

        /// <summary>
        /// Play and BackPlay are raised when the matching button shows its play image. Pause is
        /// raised by either button when it shows its pause image, so the event alone does not say
        /// which direction was paused.
        /// </summary>
        public event EventHandler Play;
        public event EventHandler BackPlay;
        public event EventHandler Stop;
        public event EventHandler Pause;

        /// <summary>
        /// CueIn and CueOut carry the accepted trackbar position. CueClear is raised after both
        /// marks are cleared. LoopChange carries true when the loop button has just switched into
        /// Loop.
        /// </summary>
        public event EventHandler CueClear;
        public event EventHandlerOfInt CueIn;
        public event EventHandlerOfInt CueOut;
        public event EventHandlerOfBoolean LoopChange;

        /// <summary>
        /// SpeedChange carries the speed code of the chosen combo item, where 0 is normal speed.
        /// </summary>
        public event EventHandler Snapshot;
        public event EventHandler Save;
        public event EventHandlerOfInt SpeedChange;

        /// <summary>
        /// Scroll carries the trackbar value after a user drag. FrameChange carries the new
        /// FrameStatus cast to int.
        /// </summary>
        public event EventHandlerOfInt Scroll;
        public event EventHandlerOfInt FrameChange;
        #endregion
        #region Fields
        /// <summary>
        /// Only ChangeControlStatus writes this field, and it does so as its last step, so code
        /// that runs during a change still sees the previous status.
        /// </summary>
        private ControlStatus _controlStatus = ControlStatus.Disable;
        private PreNextStatus _preStatus = PreNextStatus.Disable;
        private PreNextStatus _nextStatus = PreNextStatus.Disable;
        /// <summary>
        /// Enable means a cue range exists but looping has not been chosen; Loop and NoLoop follow
        /// the loop button's toggle.
        /// </summary>
        private LoopStatus _loopStatus = LoopStatus.Disable;
        /// <summary>
        /// Holds only the modes RealTime, FrameByFrame or JustKeyFrame; FrameStatus.Enable and
        /// Disable toggle the button without being stored.
        /// </summary>
        private FrameStatus _frameStatus = FrameStatus.FrameByFrame;

        /// <summary>
        /// Trackbar positions of the cue marks, -1 when unset. The click handlers accept a cue-out
        /// only when it is greater than the cue-in.
        /// </summary>
        private int _cueIn = -1;
        private int _cueOut = -1;
        /// <summary>
        /// Speed code of the selected combo item; for example "1/2" gives -1.
        /// </summary>
        private int _speed = 0;

        /// <summary>
        /// Raw times passed to ToUnixDateTime; -1 means unset and makes the labels show "00:00:00".
        /// </summary>
        private int _startTime = -1;
        private int _endTime = -1;
        #endregion
        #region Properties
        /// <summary>
        /// Every assignment runs ChangeControlStatus, even when the value equals the current
        /// status.
        /// </summary>
        public ControlStatus ControlStatus
        {
            get { return _controlStatus; }
            set { ChangeControlStatus(value); }
        }

        /// <summary>
        /// Ignored while the control is in Disable, so the host must set ControlStatus first and
        /// enable previous/next afterwards; a later Disable switches both off again.
        /// </summary>
        public PreNextStatus PreStatus
        {
            get { return _preStatus; }
            set
            {
                if (_controlStatus != ControlStatus.Disable)
                    ChangePreStatus(value);
            }
        }

        public PreNextStatus NextStatus
        {
            get { return _nextStatus; }
            set
            {
                if (_controlStatus != ControlStatus.Disable)
                    ChangeNextStatus(value);
            }
        }

        /// <summary>
        /// Read back from the capture button's Enabled flag rather than from a field.
        /// ChangeControlStatus re-enables the button on every status except Disable.
        /// </summary>
        public SnapShotStatus SnapShotStatus
        {
            get { return (ptbCapture.Enabled) ? SnapShotStatus.Enable : SnapShotStatus.Disable; }
            set
            {
                if (_controlStatus != ControlStatus.Disable)
                    ChangeSnapshotStatus(value);
            }
        }

        /// <summary>
        /// FrameStatus and Speed are read-only; they change through the frame button, the speed
        /// combo or ResetData.
        /// </summary>
        public FrameStatus FrameStatus
        {
            get { return _frameStatus; }
        }

        public int Speed
        {
            get { return _speed; }
        }

        /// <summary>
        /// Passes straight through to the trackbar; CalcTkbMaxValue overwrites both bounds when
        /// valid start and end times are set.
        /// </summary>
        public int TkbMinimum
        {
            get { return tkbBar.Minimum; }
            set { tkbBar.Minimum = value; }
        }

        public int TkbMaximum
        {
            get { return tkbBar.Maximum; }
            set { tkbBar.Maximum = value; }
        }

        /// <summary>
        /// Setting this moves the bar, refreshes the time label and keeps the back-play and play
        /// buttons consistent with the new position.
        /// </summary>
        public int TkbValue
        {
            get
            {
                return tkbBar.Value;
            }
            set
            {
                // An out-of-range value leaves the bar and the time label untouched, but the
                // button logic below still runs with that raw value.
                if (value >= tkbBar.Minimum && value <= tkbBar.Maximum)
                {
                    tkbBar.Value = value;
                    // Change time
                    if (_startTime != -1)
                    {
                        // Example: if the start converts to 10:00:00 and the value is 90, the
                        // label shows that date at 10:01:30.
                        DateTime start = _startTime.ToUnixDateTime();
                        start = start.AddSeconds(value);
                        lblTime.Text = start.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        lblTime.Text = "00:00:00";
                    }
                }

                // At 0 there is nothing to play in reverse, so back-play is disabled unless it is
                // already paused in reverse. Moving off 0 while idle re-enables it.
                // ChangeBackPlayStatus tests tkbBar.Value, not the value passed in.
                if (ControlStatus != ControlStatus.Disable)
                {
                    if (value == 0)
                    {
                        if (ControlStatus != ControlStatus.BackPlayPause)
                        {
                            // Can't BackPlay
                            ChangeBackPlayStatus(ControlStatus.Reset);
                            // During reverse play the play button was disabled; reaching 0 gives
                            // the user an enabled play button again.
                            if (ControlStatus == ControlStatus.BackPlay)
                            {
                                // Reset Play Button
                                ChangePlayStatus(ControlStatus.Reset);
                            }
                        }
                    }
                    else if (value > 0)
                    {
                        // Only idle states are handled here; during Play the back-play button
                        // stays disabled, as ChangeControlStatus left it.
                        if (ControlStatus == ControlStatus.Reset ||
                            ControlStatus == ControlStatus.Stop ||
                            ControlStatus == ControlStatus.Pause)
                        {
                            ChangeBackPlayStatus(ControlStatus);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates both labels and then the trackbar range. Setting -1 resets the labels, but the
        /// range stays as it was because CalcTkbMaxValue needs both times.
        /// </summary>
        public int StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                if (_startTime != -1)
                {
                    DateTime start = _startTime.ToUnixDateTime();
                    lblStartTime.Text = start.ToString("HH:mm:ss");
                    lblTime.Text = start.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    lblStartTime.Text = "00:00:00";
                    lblTime.Text = "00:00:00";
                }

                CalcTkbMaxValue();
            }
        }

        /// <summary>
        /// Only the end label changes here; the range is recalculated the same way as for
        /// StartTime.
        /// </summary>
        public int EndTime
        {
            get { return _endTime; }
            set
            {
                _endTime = value;
                if (_endTime != -1)
                {
                    DateTime end = _endTime.ToUnixDateTime();
                    lblEndTime.Text = end.ToString("HH:mm:ss");
                }
                else
                    lblEndTime.Text = "00:00:00";

                CalcTkbMaxValue();
            }
        }

        /// <summary>
        /// SegmentCount, EventValue and Flags are forwarded to the trackbar for its drawing; no
        /// other code in this class reads them.
        /// </summary>
        public int SegmentCount
        {
            get { return tkbBar.SegmentCount; }
            set { tkbBar.SegmentCount = value; }
        }

        public int EventValue
        {
            get { return tkbBar.EventValue; }
            set { tkbBar.EventValue = value; }
        }

        /// <summary>
        /// Forwards the trackbar's Capture property; the snapshot button is governed by
        /// SnapShotStatus instead.
        /// </summary>
        public bool Capture
        {
            get { return tkbBar.Capture; }
            set { tkbBar.Capture = value; }
        }

        /// <summary>
        /// These properties change visibility only; whether the buttons are enabled comes from
        /// PreStatus, NextStatus and the back-play state.
        /// </summary>
        public bool PreVisible
        {
            get { return ptbPre.Visible; }
            set { ptbPre.Visible = value; }
        }

        public bool NextVisible
        {
            get { return ptbNext.Visible; }
            set { ptbNext.Visible = value; }
        }

        public bool BackPlayVisible
        {
            get { return ptbBackPlay.Visible; }
            set { ptbBackPlay.Visible = value; }
        }

        public List<int> Flags
        {
            get { return tkbBar.Flags; }
            set { tkbBar.Flags = value; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// The designer controls must exist before the speed list fills the combo. ResetControl
        /// then leaves everything disabled with cleared data.
        /// </summary>
        public PlayControl()
        {
            InitializeComponent();
            InitSpeedList();
            ResetControl();
        }

        /// <summary>
        /// Each item's value is the base-2 logarithm of its factor, so "8" gives 3 and "1/4" gives
        /// -2. The handler is attached only after index 3 ("1", value 0) is selected, so building
        /// the list raises no SpeedChange.
        /// </summary>
        private void InitSpeedList()
        {
            cbbSpeed.Items.Add(CreateComboBoxItem("1/4", -2));
            cbbSpeed.Items.Add(CreateComboBoxItem("1/8", -3));
            cbbSpeed.Items.Add(CreateComboBoxItem("1/2", -1));

            cbbSpeed.Items.Add(CreateComboBoxItem("1", 0));
            cbbSpeed.Items.Add(CreateComboBoxItem("2", 1));
            cbbSpeed.Items.Add(CreateComboBoxItem("4", 2));
            cbbSpeed.Items.Add(CreateComboBoxItem("8", 3));

            cbbSpeed.SelectedItem = cbbSpeed.Items[3];

            cbbSpeed.SelectedIndexChanged += cbbSpeed_SelectedIndexChanged;
        }

        /// <summary>
        /// Value is stored as object; cbbSpeed_SelectedIndexChanged converts it back with
        /// Convert.ToInt32, so it must be convertible to an integer.
        /// </summary>
        private ComboBoxItem CreateComboBoxItem(string text, object value)
        {
            ComboBoxItem item = new ComboBoxItem();
            item.Text = text;
            item.Value = value;

            return item;
        }

        #region ChangeStatus
        /// <summary>
        /// The disabled state swaps in the disabled image while the hover image stays the same. A
        /// status other than Enable or Disable is only stored, without touching the button.
        /// </summary>
        private void ChangePreStatus(PreNextStatus status)
        {
            if (status == PreNextStatus.Enable)
            {
                ptbPre.Enabled = true;
                ptbPre.InitializePictureButton(Properties.Resources.previous_1,
                                               Properties.Resources.previous_2,
                                               "");
            }
            else if (status == PreNextStatus.Disable)
            {
                ptbPre.Enabled = false;
                ptbPre.InitializePictureButton(Properties.Resources.previous_disable,
                                               Properties.Resources.previous_2,
                                               "");
            }

            _preStatus = status;
        }

        /// <summary>
        /// Same pattern as ChangePreStatus, applied to the next button.
        /// </summary>
        private void ChangeNextStatus(PreNextStatus status)
        {
            if (status == PreNextStatus.Enable)
            {
                ptbNext.Enabled = true;
                ptbNext.InitializePictureButton(Properties.Resources.next_1,
                                               Properties.Resources.next_2,
                                               "");
            }
            else if (status == PreNextStatus.Disable)
            {
                ptbNext.Enabled = false;
                ptbNext.InitializePictureButton(Properties.Resources.next_disable,
                                               Properties.Resources.next_2,
                                               "");
            }

            _nextStatus = status;
        }

        /// <summary>
        /// The cue-in, cue-out and cue buttons keep the same images either way; only Enabled
        /// changes, and any status except Disable enables them.
        /// </summary>
        private void ChangeCueInStatus(ControlStatus status)
        {
            if (status == ControlStatus.Disable)
            {
                ptbCueIn.Enabled = false;
                ptbCueIn.InitializePictureButton(
                    Properties.Resources.cue_in_1, Properties.Resources.cue_in_2, "");
            }
            else
            {
                ptbCueIn.Enabled = true;
                ptbCueIn.InitializePictureButton(
                    Properties.Resources.cue_in_1, Properties.Resources.cue_in_2, "");
            }
        }

        private void ChangeCueOutStatus(ControlStatus status)
        {
            if (status == ControlStatus.Disable)
            {
                ptbCueOut.Enabled = false;
                ptbCueOut.InitializePictureButton(
                    Properties.Resources.cue_out_1, Properties.Resources.cue_out_2, "");
            }
            else
            {
                ptbCueOut.Enabled = true;
                ptbCueOut.InitializePictureButton(
                    Properties.Resources.cue_out_1, Properties.Resources.cue_out_2, "");
            }
        }

        private void ChangeCueStatus(ControlStatus status)
        {
            if (status == ControlStatus.Disable)
            {
                ptbCue.Enabled = false;
                ptbCue.InitializePictureButton(Properties.Resources.cue_1, Properties.Resources.cue_2, "");
            }
            else
            {
                ptbCue.Enabled = true;
                ptbCue.InitializePictureButton(Properties.Resources.cue_1, Properties.Resources.cue_2, "");
            }
        }

        /// <summary>
        /// Enable turns the button on only when coming from Disable and keeps whatever image it
        /// had. Loop shows the cancel image so the next click stops looping. NoLoop shows the
        /// normal image. The new status is stored in every case.
        /// </summary>
        private void ChangeLoopStatus(LoopStatus status)
        {
            if (status == LoopStatus.Enable)
            {
                if (_loopStatus == LoopStatus.Disable)
                {
                    ptbLoop.Enabled = true;
                }
            }
            else if (status == LoopStatus.Disable)
            {
                ptbLoop.Enabled = false;
            }
            else if (status == LoopStatus.Loop)
            {
                ptbLoop.Enabled = true;
                ptbLoop.InitializePictureButton(Properties.Resources.loop_cancel_1, Properties.Resources.loop_cancel_2, "");
            }
            else if (status == LoopStatus.NoLoop)
            {
                ptbLoop.Enabled = true;
                ptbLoop.InitializePictureButton(Properties.Resources.loop_1, Properties.Resources.loop_2, "");
            }

            _loopStatus = status;
        }

        /// <summary>
        /// Save and snapshot keep identical images when enabled or disabled; only Enabled changes.
        /// </summary>
        private void ChangeSaveStatus(SaveStatus status)
        {
            if (status == SaveStatus.Enable)
            {
                ptbSave.Enabled = true;
                ptbSave.InitializePictureButton(Properties.Resources.save_1, Properties.Resources.save_2, "");
            }
            else if (status == SaveStatus.Disable)
            {
                ptbSave.Enabled = false;
                ptbSave.InitializePictureButton(Properties.Resources.save_1, Properties.Resources.save_2, "");
            }
        }

        private void ChangeSnapshotStatus(SnapShotStatus status)
        {
            if (status == SnapShotStatus.Enable)
            {
                ptbCapture.Enabled = true;
                ptbCapture.InitializePictureButton(Properties.Resources.capture_1, Properties.Resources.capture_2, "");
            }
            else if (status == SnapShotStatus.Disable)
            {
                ptbCapture.Enabled = false;
                ptbCapture.InitializePictureButton(Properties.Resources.capture_1, Properties.Resources.capture_2, "");
            }
        }

        /// <summary>
        /// The Tag records what the next click will do. In idle states, and in Play, the button
        /// shows a play image and is enabled only when the bar is not at 0. BackPlay shows a pause
        /// image with Tag "pause". Example: in Pause at position 0, the button is disabled with
        /// backplay_disable and Tag "play". Statuses not listed leave the button unchanged.
        /// </summary>
        private void ChangeBackPlayStatus(ControlStatus status)
        {
            if (status == ControlStatus.Reset ||
                status == ControlStatus.Play ||
                status == ControlStatus.Pause ||
                status == ControlStatus.Stop ||
                status == ControlStatus.BackPlayPause)
            {
                if (TkbValue != 0)
                {
                    ptbBackPlay.Enabled = true;
                    ptbBackPlay.InitializePictureButton(Properties.Resources.backplay_1, Properties.Resources.backplay_2, "");
                    ptbBackPlay.Tag = "play";
                }
                else
                {
                    ptbBackPlay.Enabled = false;
                    ptbBackPlay.InitializePictureButton(Properties.Resources.backplay_disable, Properties.Resources.backplay_2, "");
                    ptbBackPlay.Tag = "play";
                }
            }
            else if (status == ControlStatus.Disable)
            {
                ptbBackPlay.Enabled = false;
                ptbBackPlay.InitializePictureButton(Properties.Resources.backplay_disable, Properties.Resources.backplay_2, "");
                ptbBackPlay.Tag = "play";
            }
            else if (status == ControlStatus.BackPlay)
            {
                if (TkbValue != 0)
                {
                    ptbBackPlay.Enabled = true;
                    ptbBackPlay.InitializePictureButton(Properties.Resources.pause_1, Properties.Resources.pause_2, "");
                    ptbBackPlay.Tag = "pause";
                }
                else
                {
                    ptbBackPlay.Enabled = false;
                    ptbBackPlay.InitializePictureButton(Properties.Resources.backplay_disable, Properties.Resources.backplay_2, "");
                    ptbBackPlay.Tag = "play";
                }
            }

        }

        /// <summary>
        /// Only Play shows the pause image with Tag "pause". Every other listed status, including
        /// BackPlay and BackPlayPause, gives an enabled play button. Disable is the only status
        /// that turns it off.
        /// </summary>
        private void ChangePlayStatus(ControlStatus status)
        {
            if (status == ControlStatus.Reset ||
                status == ControlStatus.BackPlay ||
                status == ControlStatus.BackPlayPause ||
                status == ControlStatus.Stop ||
                status == ControlStatus.Pause)
            {
                ptbPlay.Enabled = true;
                ptbPlay.InitializePictureButton(Properties.Resources.play_1, Properties.Resources.play_2, "");
                ptbPlay.Tag = "play";
            }
            else if (status == ControlStatus.Disable)
            {
                ptbPlay.Enabled = false;
                ptbPlay.InitializePictureButton(Properties.Resources.play_disable, Properties.Resources.play_2, "");
                ptbPlay.Tag = "play";
            }
            else if (status == ControlStatus.Play)
            {
                ptbPlay.Enabled = true;
                ptbPlay.InitializePictureButton(Properties.Resources.pause_1, Properties.Resources.pause_2, "");
                ptbPlay.Tag = "pause";
            }
        }

        private void ChangeStopStatus(ControlStatus status)
        {
            if (status == ControlStatus.Disable)
            {
                ptbStop.Enabled = false;
                ptbStop.InitializePictureButton(Properties.Resources.stop_disable, Properties.Resources.stop_2, "");
            }
            else
            {
                ptbStop.Enabled = true;
                ptbStop.InitializePictureButton(Properties.Resources.stop_1, Properties.Resources.stop_2, "");
            }
        }

        /// <summary>
        /// Each direction of playback disables the other direction's button: BackPlay disables
        /// play, and Play disables back-play. Pause re-enables back-play through Reset. Reset and
        /// Stop also rewind the bar to 0.
        /// </summary>
        private void ChangeControlStatus(ControlStatus status)
        {
            if (status == ControlStatus.Reset)
            {
                ChangePlayStatus(status);
                ChangeBackPlayStatus(ControlStatus.Disable);
                // The TkbValue setter runs its own button logic with the old _controlStatus,
                // because the field is written only at the end of this method.
                TkbValue = 0;
            }
            else if (status == ControlStatus.Disable)
            {
                TkbValue = 0;
                ChangePlayStatus(status);
                ChangeBackPlayStatus(status);
            }
            else if (status == ControlStatus.BackPlay)
            {
                ChangePlayStatus(ControlStatus.Disable);
                ChangeBackPlayStatus(status);
            }
            else if (status == ControlStatus.BackPlayPause)
            {
                ChangePlayStatus(ControlStatus.Reset);
                ChangeBackPlayStatus(status);
            }
            else if (status == ControlStatus.Play)
            {
                ChangePlayStatus(status);
                ChangeBackPlayStatus(ControlStatus.Disable);
            }
            else if (status == ControlStatus.Pause)
            {
                ChangePlayStatus(status);
                ChangeBackPlayStatus(ControlStatus.Reset);
            }
            else if (status == ControlStatus.Stop)
            {
                ChangePlayStatus(status);
                ChangeBackPlayStatus(ControlStatus.Disable);
                TkbValue = 0;
            }
            // The stop button is enabled for every status except Disable.
            ChangeStopStatus(status);

            // Disable switches off every button, the trackbar and the speed combo. The frame
            // button keeps its current mode so it shows the right images when it is enabled again.
            if (status == ControlStatus.Disable)
            {
                ChangePreStatus(PreNextStatus.Disable);
                ChangeNextStatus(PreNextStatus.Disable);
                ChangeCueInStatus(ControlStatus.Disable);
                ChangeCueOutStatus(ControlStatus.Disable);
                ChangeCueStatus(ControlStatus.Disable);
                ChangeLoopStatus(LoopStatus.Disable);
                ChangeSaveStatus(SaveStatus.Disable);
                ChangeSnapshotStatus(SnapShotStatus.Disable);
                ChangePlayFrameStatus(FrameStatus.Disable);

                tkbBar.Enabled = false;
                cbbSpeed.Enabled = false;
            }
            else
            {
                // The cue buttons are enabled only by Reset; other statuses leave them as they
                // were. The host therefore has to pass through Reset before cue editing works.
                if (status == ControlStatus.Reset)
                {
                    ChangeCueInStatus(ControlStatus.Reset);
                    ChangeCueOutStatus(ControlStatus.Reset);
                    ChangeCueStatus(ControlStatus.Reset);
                }

                // Restores the loop button after a Disable when a valid cue range survived it, for
                // example cue-in 30 and cue-out 90. The save button is not restored here.
                if (_loopStatus == LoopStatus.Disable && _cueIn != -1 && _cueOut > _cueIn)
                    ChangeLoopStatus(LoopStatus.Enable);
                // Snapshot and the frame button are re-enabled on every status except Disable,
                // overriding an earlier SnapShotStatus of Disable.
                ChangeSnapshotStatus(SnapShotStatus.Enable);
                ChangePlayFrameStatus(FrameStatus.Enable);

                tkbBar.Enabled = true;
                cbbSpeed.Enabled = true;

            }

            _controlStatus = status;
        }

        /// <summary>
        /// Enable and Disable only toggle the button. The three modes load their normal, hover and
        /// disabled images and store the mode. The two frame modes also put the play and back-play
        /// buttons into their paused look, while _controlStatus keeps its previous value.
        /// </summary>
        private void ChangePlayFrameStatus(FrameStatus frameStatus)
        {
            if (frameStatus == FrameStatus.Disable)
            {
                ptbFrame.Enabled = false;
            }
            else if (frameStatus == FrameStatus.Enable)
            {
                ptbFrame.Enabled = true;
            }
            else if (frameStatus == FrameStatus.RealTime)
            {
                ptbFrame.Enabled = true;
                ptbFrame.InitializePictureButton(Properties.Resources.real_time_normal,
                                                 Properties.Resources.real_time_hover,
                                                 "");
                // Loading the disabled image now makes a later Disable show the picture that
                // matches this mode.
                ptbFrame.LoadDiabledImage(Properties.Resources.real_time_disable);
                _frameStatus = frameStatus;
            }
            else if (frameStatus == FrameStatus.FrameByFrame)
            {
                ptbFrame.Enabled = true;
                ptbFrame.InitializePictureButton(Properties.Resources.frame_by_frame_normal,
                                                 Properties.Resources.frame_by_frame_hover,
                                                 "");
                ptbFrame.LoadDiabledImage(Properties.Resources.frame_by_frame_disable);
                _frameStatus = frameStatus;

                ChangePlayStatus(ControlStatus.Pause);
                ChangeBackPlayStatus(ControlStatus.BackPlayPause);

            }
            else if (frameStatus == FrameStatus.JustKeyFrame)
            {
                ptbFrame.Enabled = true;
                ptbFrame.InitializePictureButton(Properties.Resources.key_frame_normal,
                                                 Properties.Resources.key_frame_hover,
                                                 "");
                ptbFrame.LoadDiabledImage(Properties.Resources.key_frame_disable);
                _frameStatus = frameStatus;

                ChangePlayStatus(ControlStatus.Pause);
                ChangeBackPlayStatus(ControlStatus.BackPlayPause);
            }
        }

        /// <summary>
        /// Needs both times, with the end after the start; otherwise the range is left untouched.
        /// Example: 10:00:00 to 10:10:00 gives a range of 0 to 600. Fractional seconds are cut off
        /// by the int cast.
        /// </summary>
        private void CalcTkbMaxValue()
        {
            if (_startTime != -1 && _endTime != -1)
            {
                if (_endTime > _startTime)
                {
                    DateTime start = _startTime.ToUnixDateTime();
                    DateTime end = _endTime.ToUnixDateTime();

                    TimeSpan total = end - start;

                    TkbMinimum = 0;
                    TkbMaximum = (int)total.TotalSeconds;
                }
            }
        }
        #endregion
        /// <summary>
        /// Setting RealTime before Disable loads the real-time images, including the disabled one,
        /// before the frame button is switched off. ChangeControlStatus(Disable) then rewinds the
        /// bar, and ResetData clears the cues, times and speed.
        /// </summary>
        private void ResetControl()
        {
            //change PreNext button status
            ChangePreStatus(PreNextStatus.Disable);
            ChangeNextStatus(PreNextStatus.Disable);

            ChangeCueInStatus(ControlStatus.Disable);
            ChangeCueOutStatus(ControlStatus.Disable);
            ChangeCueStatus(ControlStatus.Disable);

            ChangeLoopStatus(LoopStatus.Disable);
            ChangeSaveStatus(SaveStatus.Disable);
            ChangeSnapshotStatus(SnapShotStatus.Disable);
            ChangePlayFrameStatus(FrameStatus.RealTime);
            ChangePlayFrameStatus(FrameStatus.Disable);

            ChangeControlStatus(ControlStatus.Disable);

            ResetData();
        }

        #region Event Methods
        /// <summary>
        /// Each On… helper raises its event only when it has at least one subscriber.
        /// </summary>
        private void OnPrevious()
        {
            if (Previous != null)
                Previous(this, new EventArgs());
        }

        private void OnNext()
        {
            if (Next != null)
                Next(this, new EventArgs());
        }

        private void OnPlay()
        {
            if (Play != null)
                Play(this, new EventArgs());
        }

        private void OnBackPlay()
        {
            if (BackPlay != null)
                BackPlay(this, new EventArgs());
        }

        private void OnStop()
        {
            if (Stop != null)
                Stop(this, new EventArgs());
        }

        private void OnPause()
        {
            if (Pause != null)
                Pause(this, new EventArgs());
        }

        private void OnCueClear()
        {
            if (CueClear != null)
                CueClear(this, new EventArgs());
        }

        private void OnCueIn(int e)
        {
            if (CueIn != null)
                CueIn(this, e);
        }

        private void OnCueOut(int e)
        {
            if (CueOut != null)
                CueOut(this, e);
        }

        private void OnLoopChange(bool e)
        {
            if (LoopChange != null)
                LoopChange(this, e);
        }

        private void OnSnapshot()
        {
            if (Snapshot != null)
                Snapshot(this, new EventArgs());
        }

        private void OnSave()
        {
            if (Save != null)
                Save(this, new EventArgs());
        }

        private void OnSpeedChange(int e)
        {
            if (SpeedChange != null)
                SpeedChange(this, e);
        }

        private void OnScroll(int e)
        {
            if (Scroll != null)
                Scroll(this, e);
        }

        /// <summary>
        /// Public, so the host can raise FrameChange itself; calling it does not change
        /// _frameStatus.
        /// </summary>
        public void OnFrameChange(int e)
        {
            if (FrameChange != null)
                FrameChange(this, e);
        }
        #endregion
        #region UI Event Methods
        //Click
        private void ptbPre_Click(object sender, EventArgs e)
        {
            OnPrevious();
        }
        private void ptbNext_Click(object sender, EventArgs e)
        {
            OnNext();
        }

        /// <summary>
        /// A cue-in is accepted when no cue-out exists or when it lies before the cue-out. Example:
        /// with cue-out 120, position 150 is rejected and position 30 becomes the cue-in.
        /// </summary>
        private void ptbCueIn_Click(object sender, EventArgs e)
        {
            int startValue = TkbValue;
            if (_cueOut == -1 || _cueOut > startValue)
            {
                //Set CueIn
                tkbBar.SetCueINAndCueOut(startValue, true);
                tkbBar.Invalidate();
                _cueIn = startValue;
                OnCueIn(_cueIn);
            }

            // Once both marks form a valid range, loop and save are enabled.
            // ChangeLoopStatus(Enable) turns an active Loop state back into Enable without raising
            // LoopChange. The image is reset because Enable keeps the old one.
            if (_cueOut != -1 && _cueOut != -1)
            {
                if (_cueOut > _cueIn)
                {
                    ChangeLoopStatus(LoopStatus.Enable);
                    ChangeSaveStatus(SaveStatus.Enable);
                    ptbLoop.InitializePictureButton(Properties.Resources.loop_1, Properties.Resources.loop_2, "");
                }
            }
        }

        /// <summary>
        /// A cue-out needs an existing cue-in and must lie strictly after it. Example: with cue-in
        /// 30, position 30 is rejected and position 90 is accepted.
        /// </summary>
        private void ptbCueOut_Click(object sender, EventArgs e)
        {
            int endValue = TkbValue;
            if (_cueIn != -1 && endValue > _cueIn)
            {
                //Set CueOut
                tkbBar.SetCueINAndCueOut(endValue, false);
                tkbBar.Invalidate();
                _cueOut = endValue;
                OnCueOut(_cueOut);
            }

            if (_cueIn != -1 && _cueOut != -1)
            {
                if (_cueOut > _cueIn)
                {
                    ChangeLoopStatus(LoopStatus.Enable);
                    ChangeSaveStatus(SaveStatus.Enable);
                    ptbLoop.InitializePictureButton(Properties.Resources.loop_1, Properties.Resources.loop_2, "");
                }
            }
        }

        /// <summary>
        /// The cues are cleared before CueClear is raised, so subscribers see the cleared state.
        /// </summary>
        private void ptbCue_Click(object sender, EventArgs e)
        {
            ClearCue();
            OnCueClear();
        }

        /// <summary>
        /// Any state other than Loop, including Enable and NoLoop, switches to Loop.
        /// </summary>
        private void ptbLoop_Click(object sender, EventArgs e)
        {
            if (_loopStatus == LoopStatus.Loop)
            {
                ChangeLoopStatus(LoopStatus.NoLoop);
            }
            else
            {
                ChangeLoopStatus(LoopStatus.Loop);
            }

            OnLoopChange(_loopStatus == LoopStatus.Loop);
        }

        /// <summary>
        /// Cycles RealTime, then FrameByFrame, then JustKeyFrame, then back to RealTime, and raises
        /// FrameChange with the new mode.
        /// </summary>
        private void ptbFrame_Click(object sender, EventArgs e)
        {
            if (_frameStatus == FrameStatus.RealTime)
            {
                ChangePlayFrameStatus(FrameStatus.FrameByFrame);
            }
            else if (_frameStatus == FrameStatus.FrameByFrame)
            {
                ChangePlayFrameStatus(FrameStatus.JustKeyFrame);
            }
            else if (_frameStatus == FrameStatus.JustKeyFrame)
            {
                ChangePlayFrameStatus(FrameStatus.RealTime);
            }

            OnFrameChange((int)_frameStatus);
        }

        private void ptbSave_Click(object sender, EventArgs e)
        {
            OnSave();
        }

        private void ptbCapture_Click(object sender, EventArgs e)
        {
            OnSnapshot();
        }

        /// <summary>
        /// The Tag is read once before any change. This matters because the "play" branch sets the
        /// Tag to "pause" through ChangePlayStatus, and the same click must not fall into the pause
        /// branch. In the two frame modes the status is not changed, so the button keeps its play
        /// image and each click raises Play again.
        /// </summary>
        private void ptbPlay_Click(object sender, EventArgs e)
        {
            //When play:
            string status = ptbPlay.Tag.ToString();
            if (status == "play")
            {
                if (_frameStatus == FrameStatus.RealTime)
                {
                    ControlStatus = ControlStatus.Play;
                    OnPlay();
                }
                else
                {
                    OnPlay();
                }
            }

            if (status == "pause")
            {
                ControlStatus = ControlStatus.Pause;
                OnPause();
            }
        }

        /// <summary>
        /// Works like the play click, but a pause here raises the shared Pause event rather than
        /// one of its own.
        /// </summary>
        private void ptbBackPlay_Click(object sender, EventArgs e)
        {
            //When back play:
            string status = ptbBackPlay.Tag.ToString();
            if (status == "play")
            {
                ControlStatus = ControlStatus.BackPlay;
                OnBackPlay();

            }
            if (status == "pause")
            {
                ControlStatus = ControlStatus.BackPlayPause;
                OnPause();
            }
        }

        /// <summary>
        /// ChangeControlStatus(Stop) rewinds the bar to 0 and resets the buttons before Stop is
        /// raised.
        /// </summary>
        private void ptbStop_Click(object sender, EventArgs e)
        {
            ControlStatus = ControlStatus.Stop;

            OnStop();
        }

        /// <summary>
        /// Example: choosing "1/2" sets _speed to -1 and the label to "x1/2".
        /// </summary>
        private void cbbSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxItem item = cbbSpeed.SelectedItem as ComboBoxItem;
            _speed = Convert.ToInt32(item.Value);
            lblSpeed.Text = "x" + item.Text;

            OnSpeedChange(_speed);
        }

        private void tkbBar_ValueChanged(object sender, decimal value)
        {

        }

        /// <summary>
        /// Going through the TkbValue setter makes the time label and the back-play button follow
        /// the drag; Scroll is raised afterwards.
        /// </summary>
        private void tkbBar_Scroll(object sender, EventArgs e)
        {
            TkbValue = tkbBar.Value;
            OnScroll(TkbValue);
        }
        #endregion

        /// <summary>
        /// After this, changing the selection no longer updates _speed or raises SpeedChange.
        /// ResetData re-attaches the handler if it is called later.
        /// </summary>
        public void Close()
        {
            cbbSpeed.SelectedIndexChanged -= cbbSpeed_SelectedIndexChanged;
        }

        /// <summary>
        /// Clears the cues, returns to real-time mode, clears the times and rewinds the bar. It
        /// does not change ControlStatus.
        /// </summary>
        public void ResetData()
        {
            ClearCue();


            ChangePlayFrameStatus(FrameStatus.RealTime);
            // While the control is disabled, the frame button stays off but keeps the real-time
            // images for when it is enabled again.
            if (_controlStatus == ControlStatus.Disable)
                ChangePlayFrameStatus(FrameStatus.Disable);
            _speed = 0;
            // Setting -1 resets the labels, but the trackbar range keeps its last bounds because
            // CalcTkbMaxValue needs both times.
            StartTime = -1;
            EndTime = -1;
            lblSpeed.Text = "x1";
            TkbValue = 0;


            // The handler is detached so restoring "1" raises no SpeedChange; _speed and the label
            // were already reset above.
            cbbSpeed.SelectedIndexChanged -= cbbSpeed_SelectedIndexChanged;
            cbbSpeed.SelectedItem = cbbSpeed.Items[3];
            cbbSpeed.SelectedIndexChanged += cbbSpeed_SelectedIndexChanged;
        }

        /// <summary>
        /// Sends -1 to the trackbar for both marks, then disables loop and save. The normal loop
        /// image is restored because Disable keeps whatever image was shown, such as the loop
        /// cancel image.
        /// </summary>
        public void ClearCue()
        {
            _cueIn = -1;
            _cueOut = -1;
            tkbBar.SetCueINAndCueOut(_cueIn, true);
            tkbBar.SetCueINAndCueOut(_cueOut, false);
            tkbBar.Invalidate();

            ChangeLoopStatus(LoopStatus.Disable);
            ChangeSaveStatus(SaveStatus.Disable);
            ptbLoop.InitializePictureButton(Properties.Resources.loop_1, Properties.Resources.loop_2, "");
        }
        #endregion
        #endregion
    }
}
