/*
 * A time picker with an hour box and a minute box in which minutes move in ten-minute steps:
 * _currMinute holds only the tens digit (0 to 5) and the box shows it times ten. Arrow buttons and
 * Up/Down keys go through ChangeTimeValueByUpDown, and typed digits go through CheckTime; both end
 * in ChangeTextValue, which wraps the value inside the hour and minute limits and rewrites the
 * boxes. Arrow steps first raise BeforeUpDownClick, whose handlers can set Cancel to block the
 * change. A control named "tudBegin" acts as a range start, clamped against the temp maximum; any
 * other name acts as a range end. Hours above 24 stand for next-day times.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using System.ComponentModel;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.Common.Event;


namespace Veltario.NVR.Common.Controls
{
	public partial class TimeUpDown : UserControl , ILoadLanguage
    {
        /// <summary>
        /// Width applied on Load, Enter and Leave, overriding the designer width of 91.
        /// </summary>
        private const int BIG_WIDTH = 86;

        /// <summary>
        /// Raised only from OnUpDownClick, and only when no BeforeUpDownClick handler cancels; the
        /// control's own arrow steps do not raise it.
        /// </summary>
        public event EventHandler UpDownClick;

        /// <summary>
        /// Raised before each arrow or key step and on mouse-up in either box; a handler that sets
        /// Cancel stops the step, or moves focus away on mouse-up.
        /// </summary>
        public event BeforeChangeEventHandler BeforeUpDownClick;

        #region 成员变量

        /// <summary>
        /// Colour of the lowered border drawn in UpDown_Paint.
        /// </summary>
        private System.Drawing.Color _borderColor = System.Drawing.Color.FromArgb(165, 172, 178);

        /// <summary>
        /// Fixed hour upper limit; a value above 24 makes ChangeTextValue shift hours by 24 for
        /// ranges that run into the next day.
        /// </summary>
        private int _maximumHour = 24;

        /// <summary>
        /// Tens digit of the largest minute, used only when the hour equals _maximumHour; an end of
        /// "17:30" stores 3.
        /// </summary>
        private int _maximumMinute = 0;

        /// <summary>
        /// Fixed hour lower limit, set together with _minimutMinute by InitializeTimeRange(string,
        /// string).
        /// </summary>
        private int _minimumHour = 0;

        /// <summary>
        /// Tens digit of the smallest minute, used only when the hour equals _minimumHour.
        /// </summary>
        private int _minimutMinute = 0;

        /// <summary>
        /// The temp bounds narrow the fixed limits to the current selection. An hour step
        /// overwrites the minimum pair in a begin picker and the maximum pair in an end picker with
        /// _currHour/_currMinute.
        /// </summary>
        private int _tempMaxmunHour = 24;

        private int _tempMaxnumMinute = 0;

        private int _tempMinimumHour = 0;

        private int _tempMinimumMinute = 0;

        /// <summary>
        /// Current hour, which can go past 23 once 24 is added for next-day ranges; the hour box
        /// shows it modulo 24 or 25.
        /// </summary>
        private int _currHour;

        /// <summary>
        /// Current minute tens digit, 0 to 5; 3 means 30 minutes.
        /// </summary>
        private int _currMinute;

        #endregion

        #region 构造函数

        /// <summary>
        /// Builds the child controls, applies fonts, and hooks the hour box's LostFocus, which the
        /// designer does not wire.
        /// </summary>
        public TimeUpDown()
        {
            InitializeComponent();

            Veltario.NVR.Common.Utility.FontUtil.InitFont(this);

            lblSplit.SetAutoSize(true);

            // When focus leaves, txbHour_LostFocus pads a single typed hour digit.
            txbHour.LostFocus += new System.EventHandler(txbHour_LostFocus);
        }

        #endregion

        
        #region 公共属性

        #region 时分范围属性


        /// <summary>
        /// Public access to the temp bounds so code outside the control can set them;
        /// ChangeTextValue overwrites them on each hour or minute step.
        /// </summary>
        public int TempMaxmunHour
        {
            get { return _tempMaxmunHour; }
            set { _tempMaxmunHour = value; }
        }

        public int TempMaxnumMinute
        {
            get { return _tempMaxnumMinute; }
            set { _tempMaxnumMinute = value; }
        }

        public int TempMinimumHour
        {
            get { return _tempMinimumHour; }
            set { _tempMinimumHour = value; }
        }
        public int TempMinimumMinute
        {
            get { return _tempMinimumMinute; }
            set { _tempMinimumMinute = value; }
        }
        /// <summary>
        /// Forwards to the hour box's ReadOnly flag.
        /// </summary>
        public bool TebHourReadOnly
        {
            get
            {
                return txbHour.ReadOnly;
            }
            set
            {
                txbHour.ReadOnly = value;
            }
        }
        /// <summary>
        /// Forwards to the minute box's ReadOnly flag.
        /// </summary>
        public bool TebMiniteReadOnly
        {
            get
            {
                return txbMinute.ReadOnly;
            }
            set
            {
                txbMinute.ReadOnly = value;
            }
        }
        #endregion

        /// <summary>
        /// 小时
        /// </summary>
        [Browsable(true), Description("显示小时")]
        public string Hour
        {
            // Returns the displayed text, which can differ from _currHour after next-day hours are
            // shown modulo 24 or 25.
            get { return txbHour.Text; }
            set
            {
                // Convert.ToInt32 throws on non-numeric text and gives 0 for null; the value is
                // not checked against the limits.
                _currHour = Convert.ToInt32(value);
                txbHour.Text = StringUtil.PadLeft(_currHour);
            }
        }

        /// <summary>
        /// 分钟
        /// </summary>
        [Browsable(true), Description("显示分钟")]
        public string Minute
        {
            get { return txbMinute.Text; }
            set
            {
                // Integer division keeps only the tens digit, so "37" stores 3 and the box shows
                // 30.
                _currMinute = Convert.ToInt32(value) / 10;
                txbMinute.Text = StringUtil.PadLeft(_currMinute * 10); 
            }
        }

        /// <summary>
        /// 控件边框颜色
        /// </summary>
        [Browsable(true), Description("控件边框颜色")]
        public System.Drawing.Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                // Repaints only on a real change, so the border is redrawn in the new colour.
                if (this._borderColor != value)
                {
                    this._borderColor = value;

                    this.Invalidate();
                }
            }
        }

        #region 时间范围属性

        /// <summary>
        /// 控件小时最大值
        /// </summary>
        [Browsable(true), Description("控件小时最大值")]
        public int MaximumHour
        {
            // Plain storage read by ChangeTextValue; setting it does not move the current value
            // into range.
            get { return _maximumHour; }
            set
            {
                if (_maximumHour != value)
                    _maximumHour = value;
            }
        }

        /// <summary>
        /// 控件分钟最大值十位值（小时达到最大值时生效）
        /// </summary>
        [Browsable(true), Description("控件分钟最大值十位值（小时达到最大值时生效）")]
        public int MaximumMinute
        {
            // Tens digit, like _maximumMinute; 5 allows up to 50 at the maximum hour.
            get { return _maximumMinute; }
            set
            {
                if (_maximumMinute != value)
                    _maximumMinute = value;
            }
        }

        /// <summary>
        /// 控件小时最小值
        /// </summary>
        [Browsable(true), Description("控件小时最小值")]
        public int MinimumHour
        {
            get { return _minimumHour; }
            set
            {
                if (_minimumHour != value)
                    _minimumHour = value;
            }
        }

        /// <summary>
        /// 控件分钟最小值十位值（小时达到最小值时生效）
        /// </summary>
        [Browsable(true), Description("控件分钟最小值十位值（小时达到最小值时生效）")]
        public int MinimumMinute
        {
            get { return _minimutMinute; }
            set
            {
                if (_minimutMinute != value)
                    _minimutMinute = value;
            }
        }

        #endregion

        #endregion

        #region 公共方法

        public void LoadLanguage()
        {

        }

        /// <summary>
        /// 获取时刻
        /// </summary>
        /// <returns>时刻</returns>
        public string GetTimeItem()
        {
            // Joins the two box texts with a colon, for example "08:30"; it reports what is
            // displayed, not _currHour.
            string timeItem = string.Format("{0}:{1}", txbHour.Text, txbMinute.Text);
            return timeItem;
        }

        /// <summary>
        /// 设置时刻
        /// </summary>
        /// <param name="timeItem">时刻</param>
        public void SetTimeItem(string timeItem)
        {
            // DateTimeUtil.SplitTime returns hour at index 0 and minute at index 1; "14:47"
            // becomes hour 14 and tens 4, shown as "40".
            int[] editTimeItem = DateTimeUtil.SplitTime(timeItem);

            // The temp bounds and limits are left as they are, and the value is not clamped.
            _currHour = editTimeItem[0];
            _currMinute = editTimeItem[1] / 10;
            txbHour.Text = StringUtil.PadLeft(_currHour);
            txbMinute.Text = StringUtil.PadLeft(_currMinute * 10);
        }

        /// <summary>
        /// 初始化时分范围
        /// </summary>
        /// <param name="beginTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        public void InitializeTimeRange(string beginTime, string endTime)
        {
            // Sets both the fixed limits and the temp bounds from two time strings. "08:20" to
            // "17:50" gives hours 8..17 and minute tens 2..5.
            int[] beginTimeItem = DateTimeUtil.SplitTime(beginTime);
            int[] endTimeItem = DateTimeUtil.SplitTime(endTime);

            _maximumHour = endTimeItem[0];
            _maximumMinute = endTimeItem[1] / 10;
            _minimumHour = beginTimeItem[0];
            _minimutMinute = beginTimeItem[1] / 10;
            // The temp bounds start equal to the fixed limits and are narrowed later by hour
            // steps.
            _tempMaxmunHour = _maximumHour;
            _tempMaxnumMinute = _maximumMinute;
            _tempMinimumHour = _minimumHour;
            _tempMinimumMinute = _minimutMinute;
        }

        /// <summary>
        /// Arguments count ten-minute slots, six per hour: end 100 gives hour 16 and tens 4
        /// (16:40). Only the temp bounds are set; the fixed limits stay unchanged.
        /// </summary>
        public void InitializeTimeRange(int begin, int end)
        {
            _tempMaxmunHour = end / 6;
            _tempMaxnumMinute = end % 6;
            _tempMinimumHour = begin / 6;
            _tempMinimumMinute = begin % 6;
        }
        #endregion


        #region 公共事件处理

        private void txbHour_TextChanged(object sender, EventArgs e)
        {
            // Clearing a box puts back "00" and selects it, so the next digit replaces it; setting
            // the text raises this handler again, but the text is then non-empty, so it stops.
            TextBox tbx = sender as TextBox;

            if (tbx.Text.Trim() == "")
            {
                tbx.Text = "00";
                tbx.SelectAll();
            }
        }

        private void txbMinute_TextChanged(object sender, EventArgs e)
        {
            TextBox tbx = sender as TextBox;

            if (tbx.Text.Trim() == "")
            {
                tbx.Text = "00";
                tbx.SelectAll();
            }
        }

        #endregion
        

        #region 内部事件处理

        #region 画区域

        private void UpDown_Paint(object sender, PaintEventArgs e)
        {
            // Draws a lowered border around the whole client area in _borderColor.
            GraphicsUtil.DrawBorder(e.Graphics, EnhancedBorderStyle.Lowered, this.ClientRectangle, _borderColor);
        }

        #endregion

        #region 上下按钮

        private void ptbUp_Click(object sender, EventArgs e)
        {
            ChangeTimeValueByUpDown(true);
        }

        private void ptbDown_Click(object sender, EventArgs e)
        {
            ChangeTimeValueByUpDown(false);
        }

        #endregion

		/// <summary>
		/// Box that last got a mouse press, given focus again after the on-screen keyboard opens;
		/// it is null until then, and the hour box is used in that case.
		/// </summary>
		private Control _focusControl;

        private void txbHour_MouseDown(object sender, MouseEventArgs e)
        {
            _focusControl = txbHour;
        }

        private void txbMinute_MouseDown(object sender, MouseEventArgs e)
        {
            _focusControl = txbMinute;
        }

        private void txbHour_MouseUp(object sender, MouseEventArgs e)
        {
            // The hour box is padded before handlers run, so they read two digits.
            bool isHour = txbHour.Focused;

            if (isHour)
                txbHour.Text = StringUtil.PadLeft(txbHour.Text, 2, '0');

            // The mouse-up works as a check: handlers get IsIncrease false and can refuse editing
            // by setting Cancel.
            BeforeChangeEventArgs eBef = new BeforeChangeEventArgs(false);
            eBef.IsHour = isHour;
            eBef.IsIncrease = false;
            this.OnBeforeUpDownClick(eBef);
            
            if (!eBef.Cancel)
            {
                txbHour.SelectAll();
            }
            else
            {
                // When cancelled, focus moves to the up button so the box is not left in edit.
                ptbUp.Focus();
            }
        }

        private void txbMinute_MouseUp(object sender, MouseEventArgs e)
        {
            // IsHour comes from the hour box's focus even in the minute box's handler.
            bool isHour = txbHour.Focused;

            if (isHour)
                txbHour.Text = StringUtil.PadLeft(txbHour.Text, 2, '0');

            BeforeChangeEventArgs eBef = new BeforeChangeEventArgs(false);
            eBef.IsHour = isHour;
            eBef.IsIncrease = false;
            this.OnBeforeUpDownClick(eBef);

            if (!eBef.Cancel)
            {
                txbMinute.SelectAll();
            }
            else
            {
                ptbUp.Focus();
            }
        }

        #region 显示控件

        private void TimeUpDown_Enter(object sender, EventArgs e)
        {
            // The arrow panel shows only while the control has focus; Leave and Load hide it
            // again.
            pnlButtons.Visible = true;
            this.Width = BIG_WIDTH;
        }

        private void TimeUpDown_Leave(object sender, EventArgs e)
        {
            pnlButtons.Visible = false;
            this.Width = BIG_WIDTH;
        }

        private void TimeUpDown_Load(object sender, EventArgs e)
        {
            pnlButtons.Visible = false;
            this.Width = BIG_WIDTH;
        }

        #endregion
        

        #region 键盘事件

        private void txbHour_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Hour digits are checked against 24; minute digits are checked against 50, the
            // largest tens value times ten.
            CheckTime(sender, e, 24, false);
        }

        private void txbMinute_KeyPress(object sender, KeyPressEventArgs e)
        {
            CheckTime(sender, e, 50, true);
        }

        private void txbHour_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down arrow keys step the focused box the same way the buttons do.
            UpDownByKey(e);
        }

        private void txbMinute_KeyDown(object sender, KeyEventArgs e)
        {
            UpDownByKey(e);
        }

        private void txbHour_LostFocus(object sender, EventArgs e)
        {
            TextBox tbx = sender as TextBox;

            // Pads a typed single digit when focus leaves, for example "7" becomes "07".
            tbx.Text = StringUtil.PadLeft(tbx.Text, 2, '0');
        }

        #endregion

		private void ptbBoxKeyboard_Click(object sender, EventArgs e)
        {
            // Starts osk.exe from the application's startup folder and places its window beside
            // this control.
            string keyboardPath = string.Format(@"{0}\{1}", Application.StartupPath, "osk.exe");
            int keyboardHandle = OSUtil.OpenKeyboard(keyboardPath);
            OSUtil.LocationKeyboardOnScreen(keyboardHandle, this);

            // Focus goes back to the last clicked box so the keyboard types into it.
            if (_focusControl != null)
                _focusControl.Focus();
            else
                txbHour.Focus();
        }

        #endregion


        #region 内部方法

        /// <summary>
        /// 时分增减操作的具体实现
        /// </summary>
        /// <param name="unit">控件类型</param>
        /// <param name="isUp">是否上调</param>
        /// <param name="isManualInput">是否手动输入</param>
        private void ChangeTextValue(UnitType unit, bool isUp, bool isManualInput)
        {
            switch (unit)
            {
                case UnitType.Hour:
                    #region change value

                    // Arrow steps move one hour; typed input has already set _currHour in
                    // CheckTime.
                    if (!isManualInput)
                        if (isUp)
                            _currHour++;
                        else
                            _currHour--;

                    // A control named "tudBegin" is treated as the range start; all other names
                    // are treated as the range end.
                    if (this.Name == "tudBegin")
                    {
                        // In a begin picker, when the range crosses midnight (_maximumHour above
                        // 24) but the temp bounds are still same-day, the current hour and both
                        // temp hours move up by 24.
                        if (_tempMinimumHour < 24 && _tempMaxmunHour < 24
                            && _tempMinimumHour <= _tempMaxmunHour && _maximumHour > 24)
                        {
                            _currHour += 24;
                            _tempMinimumHour += 24;
                            _tempMaxmunHour += 24;
                        }


                        // The begin picker's own value becomes the temp minimum, raised to the
                        // fixed minimum if it falls below it.
                        _tempMinimumHour = _currHour;
                        _tempMinimumMinute = _currMinute;
                        if (_tempMinimumHour < _minimumHour)
                        {
                            _tempMinimumHour = _minimumHour;
                        }
                        if (_tempMinimumMinute < _minimutMinute)
                        {
                            _tempMinimumMinute = _minimutMinute;
                        }
                        
                    }
                    else
                    {
                        // In an end picker, a next-day range moves the current hour up 24, and
                        // moves a temp minimum below 12 up with it.
                        if (_tempMinimumHour <= _tempMaxmunHour && _maximumHour > 24)
                        {
                            if (_tempMinimumHour < 12)
                            {
                                _tempMinimumHour += 24;
                            }
                            _currHour += 24;
                        }

                        // The end picker's own value becomes the temp maximum, capped at the fixed
                        // maximum.
                        _tempMaxmunHour = _currHour;
                        _tempMaxnumMinute = _currMinute;
                        if (_tempMaxmunHour > _maximumHour)
                        {
                            _tempMaxmunHour = _maximumHour;
                        }
                        if (_tempMaxnumMinute > _maximumMinute)
                        {
                            _tempMaxnumMinute = _maximumMinute;
                        }
                    }

                    // Wrap-around when both temp hours are on the same side of 24. An end picker
                    // with bounds 8..17 wraps 18 to 8 and 7 to 17; a begin picker wraps between
                    // _minimumHour and _tempMaxmunHour.
                    if (_tempMaxmunHour > 24 && _tempMinimumHour > 24
                        || _tempMaxmunHour < 24 && _tempMinimumHour < 24)
                    {
                        if (this.Name == "tudBegin")
                        {
                            if (_currHour > _tempMaxmunHour)
                                _currHour = _minimumHour;
                            else if (_currHour < _minimumHour)
                                _currHour = _tempMaxmunHour;
                        }
                        else
                        {
                            if (_currHour > _maximumHour)
                                _currHour = _tempMinimumHour;
                            else if (_currHour < _tempMinimumHour)
                                _currHour = _maximumHour;
                        }
                    }
                    else
                    {
                        // The temp bounds straddle or equal 24; the end picker wraps as above, and
                        // the begin picker wraps at or above the temp maximum.
                        if (this.Name != "tudBegin")
                        {
                            if (_currHour > _maximumHour)
                                _currHour = _tempMinimumHour;
                            else if (_currHour < _tempMinimumHour)
                                _currHour = _maximumHour;
                        }
                        else
                        {
                            if (_currHour >= _tempMaxmunHour)
                                _currHour = _minimumHour;
                            else if (_currHour < _minimumHour)
                            {
                                // A begin picker below its minimum jumps to the temp maximum under
                                // a parent named "replayDiagram", and to the fixed maximum
                                // otherwise.
                                if (this.Parent.Name == "replayDiagram")
                                {
                                    _currHour = _tempMaxmunHour;
                                }
                                else
                                {
                                    _currHour = _maximumHour;
                                }
                            }
                        }
                    }

                    // The minute follows the hour limits. At the maximum hour an end picker takes
                    // _maximumMinute; at the temp minimum hour it is raised to the temp minimum
                    // minute.
                    if (this.Name != "tudBegin")
                    {
                        if (_currHour == _maximumHour)
                        {
                            _currMinute = _maximumMinute;
                        }
                        if (_currHour == _tempMinimumHour && _currMinute < _tempMinimumMinute)
                        {
                            _currMinute = _tempMinimumMinute;
                        }
                    }
                    else
                    {
                        // A begin picker at the maximum hour takes the minimum minute. Past the
                        // temp maximum minute at the temp maximum hour, it moves to the minimum
                        // hour.
                        if (_currHour == _maximumHour)
                        {
                            _currMinute = _minimutMinute;
                        }
                        if (_currHour == _minimumHour && _currMinute < _minimutMinute)
                        {
                            _currMinute = _minimutMinute;
                        }
                        if (_currHour == _tempMaxmunHour && _currMinute > _tempMaxnumMinute)
                        {
                            _currHour = _minimumHour;
                            _currMinute = _tempMaxnumMinute;
                        }
                    }
                    // Only arrow steps rewrite the minute text; typed input leaves the boxes as
                    // typed.
                    if (_currMinute < 10)
                    {
                        if (!isManualInput)
                            txbMinute.Text = StringUtil.PadLeft(_currMinute * 10);
                    }
                    else
                    {
                        if (!isManualInput)
                            txbMinute.Text = StringUtil.PadLeft(_currMinute * 10);
                    }
                    
                    
                    // The begin picker shows the hour modulo 24 (26 as "02", 24 as "00"); the end
                    // picker shows it modulo 25, so 24 stays "24".
                    if (this.Name == "tudBegin")
                    {
                        if (!isManualInput)
                            txbHour.Text = StringUtil.PadLeft(_currHour % 24);
                    }
                    else
                    {
                        if (!isManualInput)
                            txbHour.Text = StringUtil.PadLeft(_currHour % 25);
                    }
                    txbHour.SelectAll();

                    break;
                    #endregion

                case UnitType.Minute:
                    #region change value1
                    // One step is ten minutes, because _currMinute holds the tens digit.
                    if (!isManualInput)
                    {
                        if (isUp)
                            _currMinute++;
                        else
                            _currMinute--;
                    }

                    // The new minute also becomes this picker's own temp bound before range checks
                    // use it.
                    if (this.Name == "tudBegin")
                    {
                        _tempMinimumMinute = _currMinute;
                    }
                    else
                    {
                        _tempMaxnumMinute = _currMinute;
                    }

                    // Outside the limit hours, any tens digit 0 to 5 is allowed; at hour 24 only
                    // 24:00 is possible.
                    int currMaxMinute = 5;
                    int currMinMinute = 0;
                    if (_currHour == 24)
                    {
                        currMaxMinute = 0;
                        currMinMinute = 0;
                        _currMinute = 0;
                    }
                    else
                    {
                        if (_currHour == _maximumHour)
                            currMaxMinute = _maximumMinute;
                        if (_currHour == _minimumHour)
                            currMinMinute = _minimutMinute;
                        // When both temp bounds share one hour, a minute below the temp minimum
                        // jumps to the allowed maximum, and one above the temp maximum jumps to
                        // the allowed minimum.
                        if (_tempMaxmunHour == _tempMinimumHour)
                        {

                            if (_currMinute < _tempMinimumMinute)
                            {
                                _currMinute = currMaxMinute;
                            }
                            else if (_currMinute > _tempMaxnumMinute)
                            {
                                _currMinute = currMinMinute;
                            }
                        }

                        

                        // Past the top, an end picker goes back to the temp minimum minute and a
                        // begin picker to the lowest allowed. Example: begin picker at tens 5
                        // steps up to 6, becomes 0 and shows "00".
                        if (_currMinute > currMaxMinute)
                        {
                            if (this.Name != "tudBegin")
                                _currMinute = _tempMinimumMinute;
                            else
                                _currMinute = currMinMinute;
                        }
                        else if (_currMinute < currMinMinute)
                        {
                            if (this.Name != "tudBegin")
                                _currMinute = currMaxMinute;
                            else
                                _currMinute = _tempMaxnumMinute;
                        }
                    }
                    


                    // The minute text is rewritten even for typed input, so the box always shows
                    // the stored tens digit times ten.
                    txbMinute.Text = StringUtil.PadLeft(_currMinute * 10);
                    txbMinute.SelectAll();

                    break;
                    #endregion
                // Any other UnitType changes nothing.
                default:
                    return;
            }

            

        }

        /// <summary>
        /// 修改键盘输入值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="num"></param>
        private void CheckTime(object sender, KeyPressEventArgs e, int num, bool isMinute)
        {
            // Marking the key handled stops the box's own insertion; this method sets the text
            // itself, and Backspace and other non-digits do nothing.
            e.Handled = true;

            if (e.KeyChar < '0' || e.KeyChar > '9')
                return;

            string keyValue = e.KeyChar.ToString();
            TextBox inputControl = sender as TextBox;

            if (isMinute)
            {
                // A minute digit becomes its tens value: "3" gives "30", "0" gives "00", and 6 to
                // 9 (60 to 90, above 50) leave the text unchanged.
                int tempInt = Convert.ToInt32(keyValue);
                tempInt *= 10;
                if (tempInt == 0)
                {
                    inputControl.Text = "00";
                }
                else if (tempInt <= num)
                {
                    inputControl.Text = tempInt.ToString();
                }

                // With hour 24, only 24:00 is allowed, so the minute is forced to "00".
                if( txbHour.Text.Trim() == "24" )
                {
                    inputControl.Text = "00";
                }

                _currMinute = Convert.ToInt32(inputControl.Text.Trim()) / 10;

				ChangeTextValue(UnitType.Minute, true, true);
			}
            else
            {
                // Hour digits build up in pairs. An empty or full box starts again with the key,
                // and a single digit is extended when the result is 24 or less: "1" then "8" gives
                // "18", "3" then "5" gives "5", "0" then "7" gives "7".
                if (inputControl.Text.Trim().Length == 0)
                {
                    inputControl.Text = keyValue;
                }
                else if (inputControl.Text.Trim().Length == 2)
                {
                    inputControl.Text = keyValue;
                }
                else if (inputControl.Text.Trim().Length == 1)
                {
                    int tempValue = Convert.ToInt32(inputControl.Text.Trim());
                    int useValue = Convert.ToInt32(keyValue);
                    string checkStr = tempValue.ToString() + useValue.ToString();
                    if (tempValue == 0)
                        inputControl.Text = useValue.ToString();
                    else if (Convert.ToInt32(checkStr) <= num)
                        inputControl.Text = checkStr;
                    else
                        inputControl.Text = useValue.ToString();
                }
                // 24 is allowed only with 00 minutes, so a typed 24 with other minutes becomes 23.
                if (txbMinute.Text.Trim() != "00" && inputControl.Text.Trim() == "24")
                {
                    inputControl.Text = "23";
                }
				// Passing isManualInput true makes ChangeTextValue apply the range rules without
				// stepping or rewriting the hour text.
				_currHour = Convert.ToInt32(inputControl.Text.Trim());
				ChangeTextValue(UnitType.Hour, true, true);
            }
            if (inputControl.Text.Trim() != null)
            {
                inputControl.SelectAll();
            }
        }

        /// <summary>
        /// 箭头按钮变化时间
        /// </summary>
        /// <param name="isUp">是否增加</param>
        private void ChangeTimeValueByUpDown(bool isUp)
        {
            // The step goes to whichever box has focus; if neither has, the event is still raised
            // but nothing changes.
            bool isHour = txbHour.Focused;
            bool isMinute = txbMinute.Focused;

            // The hour box is padded first, so BeforeUpDownClick handlers read a two-digit hour.
            if (isHour)
                txbHour.Text = StringUtil.PadLeft(txbHour.Text, 2, '0');

            BeforeChangeEventArgs e = new BeforeChangeEventArgs(false);
            e.IsHour = isHour;
            e.IsIncrease = isUp;
            this.OnBeforeUpDownClick(e);

            if (!e.Cancel)
            {
                if (isHour)
                    ChangeTextValue(UnitType.Hour, isUp, false);
                if (isMinute)
                    ChangeTextValue(UnitType.Minute, isUp, false);
            }
        }

        /// <summary>
        /// 用键盘上下键改变时分
        /// </summary>
        /// <param name="e"></param>
        private void UpDownByKey(KeyEventArgs e)
        {
            // Compares key codes, so only the arrow keys act; other keys go on to KeyPress.
            if (e.KeyValue == (int)Keys.Up)
            {
                ChangeTimeValueByUpDown(true);
            }
            else if (e.KeyValue == (int)Keys.Down)
            {
                ChangeTimeValueByUpDown(false);
            }
        }

        /// <summary>
        /// 触发时分变化事件
        /// </summary>
        /// <param name="e"></param>
        public void OnUpDownClick(EventArgs e)
        {
            // Runs the same BeforeUpDownClick check as a mouse-up (IsIncrease false) and raises
            // UpDownClick only when no handler cancels.
            bool isHour = txbHour.Focused;

            if (isHour)
                txbHour.Text = StringUtil.PadLeft(txbHour.Text, 2, '0');

            BeforeChangeEventArgs eBef = new BeforeChangeEventArgs(false);
            eBef.IsHour = isHour;
            eBef.IsIncrease = false;
            this.OnBeforeUpDownClick(eBef);

            if (!eBef.Cancel)
            {
                if (this.UpDownClick != null)
                    this.UpDownClick(this, e);
            }
        }

        /// <summary>
        /// 触发控件变化前的事件
        /// </summary>
        /// <param name="e"></param>
        protected void OnBeforeUpDownClick(BeforeChangeEventArgs e)
        {
            // Handlers run on the calling thread before this returns, so callers can read e.Cancel
            // right after the call.
            if (this.BeforeUpDownClick != null)
                this.BeforeUpDownClick(this, e);
        }

        #endregion
    }
}
