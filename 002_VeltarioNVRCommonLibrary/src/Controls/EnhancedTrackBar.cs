/*
 * Implements a slider for a playback timeline, drawn entirely by this class, that turns mouse
 * presses and drags into positions between _minimum and _maximum. Property setters store state and
 * call Invalidate. OnPaint lays out label, tick and tracker bands in a fixed order and records
 * _trackerRect, which OnMouseDownSlider then uses to tell a press on the tracker from a press
 * elsewhere. Presses and drags map pixels to values and raise Scroll and then ValueChanged. A
 * press that arrives after EnableCueIn or EnableCueOut stores a cue point instead, and _isLooped
 * limits movement to the cue range. Per-segment fill percentages in _datas and colour indexes in
 * _flags are drawn as pills along the track.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.CommonLibrary.Controls
{
    /// <summary>
    /// EnhancedTrackBar
    /// </summary>
    [Designer(typeof(EnhancedTrackBarDesigner))]
    [DefaultEvent("ValueChanged")]
    [DefaultProperty("Maximum")]
    [ToolboxBitmap(typeof(TrackBar))]
    public class EnhancedTrackBar : Control
    {
        #region ValueChanged事件

        /// <summary>
        /// Backing delegate for ValueChanged; the accessors below only combine and remove handlers
        /// on it.
        /// </summary>
        private ValueChangedHandler valueChangedHandler;
        /// <summary>
        /// Raised through OnValueChanged by the Value setter, Increment, Decrement and both mouse
        /// handlers. Minimum, Maximum, SetRange and ResetEffectData change _value without raising
        /// it.
        /// </summary>
        public event ValueChangedHandler ValueChanged
        {
            add
            {
                valueChangedHandler += value;
            }
            remove
            {
                valueChangedHandler -= value;
            }
        }

        #endregion

        #region Scroll事件

        /// <summary>
        /// Backing delegate for Scroll, which is raised only from the mouse handlers and only when
        /// the position actually changed, always just before ValueChanged.
        /// </summary>
        private EventHandler scrollHandler;
        public event EventHandler Scroll
        {
            add
            {
                scrollHandler += value;
            }
            remove
            {
                scrollHandler -= value;
            }
        }
        #endregion


        /// <summary>
        /// Triggered when CuePoint set successfully.
        /// </summary>
        #region AfterSetCuePoint

        private AfterSetCuePointEventHandler afterSetCuePointHandler;
        /// <summary>
        /// Raised by OnAfterSetCuePoint once an armed press has stored a cue point; the argument is
        /// the new cue position, widened to decimal.
        /// </summary>
        public event AfterSetCuePointEventHandler AfterSetCuePoint
        {
            add
            {
                afterSetCuePointHandler += value;
            }
            remove
            {
                afterSetCuePointHandler -= value;
            }
        }
        #endregion


        /// <summary>
        /// Triggered when CuePoint failed.
        /// </summary>
        #region CuePointFailure

        private Veltario.NVR.CommonLibrary.Event.EventHandlerOfInt cuePointFailureHandler;
        /// <summary>
        /// Raised by OnCuePointFailure with a SliderCueState value cast to int, when an armed press
        /// would put IN at or after OUT, or OUT at or before IN.
        /// </summary>
        public event Veltario.NVR.CommonLibrary.Event.EventHandlerOfInt CuePointFailure
        {
            add
            {
                cuePointFailureHandler += value;
            }
            remove
            {
                cuePointFailureHandler -= value;
            }
        }
        #endregion

        #region Variables


        //Flags
        private bool _isHideTkb = false;

        /// <summary>
        /// Current position. The Value setter, Minimum, Maximum and SetRange keep it inside the
        /// range; the mouse handlers assign it directly.
        /// </summary>
        private int _value = 0;
        private int _minimum = 0;
        private int _maximum = 10;
        private int _largeChange = 2;
        private int _smallChange = 1;

        /// <summary>
        /// Decides which axis is the track; every layout and mouse formula below branches on it.
        /// </summary>
        private Orientation _orientation = Orientation.Horizontal;

        private EnhancedBorderStyle _borderStyle = EnhancedBorderStyle.None;
        private Color _borderColor = SystemColors.ActiveBorder;

        /// <summary>
        /// Width runs along the track and height across it; the TrackerSize setter keeps height at
        /// least equal to width.
        /// </summary>
        private Size _trackerSize = new Size(10, 20);
        private int _indentWidth = 6;
        private int _indentHeight = 6;

        /// <summary>
        /// Length of tick lines across the track; FitSize and OnPaint reserve this plus one pixel
        /// for each tick row.
        /// </summary>
        private int _tickHeight = 2;
        private int _tickFrequency = 1;
        private Color _tickColor = Color.Black;

        /// <summary>
        /// Tick rows and label rows are placed independently: TopLeft, BottomRight, Both or None
        /// for each.
        /// </summary>
        private TickStyle _tickStyle = TickStyle.BottomRight;
        private TickStyle _textTickStyle = TickStyle.BottomRight;

        private int _trackLineHeight = 3;
        private Color _trackLineColor = SystemColors.Control;

        private Color _trackerColor = SystemColors.Control;

        /// <summary>
        /// Tracker bounds recorded during OnPaint. OnMouseDownSlider hit-tests against it, so until
        /// the first paint it is Empty and every press counts as a press off the tracker.
        /// </summary>
        private RectangleF _trackerRect = RectangleF.Empty;

        private bool _autoSize = true;

        /// <summary>
        /// True while a drag is in progress; only then does OnMouseMoveSlider move the value. Set
        /// by a press on the tracker or an unlooped press within a cue range, cleared on mouse up.
        /// </summary>
        private bool leftButtonDown = false;
        /// <summary>
        /// Subtracted from the pointer in the horizontal drag formula: where the press grabbed the
        /// tracker, measured from its left edge, so a drag keeps that point under the pointer.
        /// </summary>
        private float mouseStartPos = -1;

        private Color _guageColor = Color.FromArgb(43, 122, 183);

        /// <summary>
        /// Segment index mapped to a fill percentage: OnPaint draws item.Value * segmentWidth / 100
        /// pixels, so 100 fills the whole segment.
        /// </summary>
        private Dictionary<int, int> _datas = new Dictionary<int, int>();
        /// <summary>
        /// Pixel start for each segment key, filled lazily by OnPaint only when
        /// _firstFileSegmentCount is set. It is kept across paints and is not cleared by
        /// ResetDataGuage.
        /// </summary>
        private Dictionary<int, int> _offset = new Dictionary<int, int>();

        /// <summary>
        /// Static, so every instance shares it. InitializeFlagsColors fills it, and each value in
        /// _flags is used as an index into it while painting.
        /// </summary>
        private static List<Color> _flagColors = new List<Color>();
        /// <summary>
        /// One entry per flag segment; OnPaint divides the full Width evenly among the entries and
        /// colours each one from _flagColors.
        /// </summary>
        private List<int> _flags = new List<int>();
        /// <summary>
        /// Number of equal data segments the width is split into; the SegmentCount setter turns 0
        /// into 1 because OnPaint divides Width by it.
        /// </summary>
        private int _segmentCount = 144;

        private bool _showFocus = true;
        private bool _isArcForFlags = true;
        /// <summary>
        /// Armed cue flags. The next press that misses the tracker stores a cue point instead of
        /// moving the value. Both flags are cleared after a stored cue or a failure.
        /// </summary>
        private bool _isCueIn = false;
        private bool _isCueOut = false;
        /// <summary>
        /// When true and both cue points are set and differ, presses and drags only move the value
        /// while the target lies between the cue points.
        /// </summary>
        public bool _isLooped = false;
        /// <summary>
        /// Cue positions in slider units; -1 means unset, and the mouse handlers and OnPaint test
        /// for that value.
        /// </summary>
        public int _cueInValue = -1;
        public int _cueOutValue = -1;
        private int _cuePointSize = 4;
        private Color _cuePointColor = Color.FromArgb(250, 210, 1);
        /// <summary>
        /// Position of the event marker; with the default -1 and a non-negative _minimum the
        /// computed x is negative, so no marker is drawn.
        /// </summary>
        private int _eventValue = -1;
        private int _eventPointSize = 4;
        private Color _eventPointColor = Color.FromArgb(255, 0, 0);
        private bool _isFirstTenMimutes = false;
        /// <summary>
        /// -1 lays data bars at key times the uniform segment width. Any other value makes key 0
        /// span Width / this value and places later keys through the _offset chain.
        /// </summary>
        private int _firstFileSegmentCount = -1;
        /// <summary>Text of the cue range (its start and end), drawn beside the IN cue.</summary>
        private string _curvePointTimeText = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Hooks the control's own mouse events to the slider handlers, enables double-buffered
        /// painting and sets the same appearance as ResetAppearance except for a 9-point font. The
        /// final line sizes the height to the computed layout.
        /// </summary>
        public EnhancedTrackBar()
        {
            this.MouseDown += new MouseEventHandler(OnMouseDownSlider);
            this.MouseUp += new MouseEventHandler(OnMouseUpSlider);
            this.MouseMove += new MouseEventHandler(OnMouseMoveSlider);
            // SupportsTransparentBackColor must be on before BackColor is set to Color.Transparent
            // below; WinForms rejects a transparent back colour otherwise.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(123, 125, 123);
            this.BackColor = Color.Transparent;
            _tickColor = System.Drawing.Color.FromArgb(148, 146, 148);
            _tickHeight = 4;

            _trackerColor = System.Drawing.Color.FromArgb(24, 130, 198);
            _trackerSize = new Size(16, 16);
            _indentWidth = 6;
            _indentHeight = 6;

            _trackLineColor = System.Drawing.Color.FromArgb(90, 93, 90);
            _trackLineHeight = 3;
            _guageColor = System.Drawing.Color.FromArgb(43, 122, 183);

            _borderStyle = EnhancedBorderStyle.None;
            _borderColor = SystemColors.ActiveBorder;
            _autoSize = true;
            // FitSize measures the text of _maximum in the current Font, so it has to come after
            // the font is assigned above.
            Height = FitSize.Height;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A value of 0 is turned into 1 because OnPaint divides Width by it; assigning -1 switches
        /// back to uniform segment layout. Changes show on the next paint.
        /// </summary>
        public int FirstFileSegmentCount
        {
            get
            {
                return _firstFileSegmentCount;
            }
            set
            {
                _firstFileSegmentCount = value;
                if (_firstFileSegmentCount == 0) _firstFileSegmentCount = 1;

            }
        }

        public bool IsFirstTenMimutes
        {
            get
            {
                return _isFirstTenMimutes;
            }
            set
            {
                _isFirstTenMimutes = value;
            }
        }

        /// <summary>
        /// Width and height of the cue triangle built by CreateCuePoints, also used to centre cue
        /// markers; the setter doesn't repaint.
        /// </summary>
        public int CuePointSize
        {
            get
            {
                return _cuePointSize;
            }
            set
            {
                _cuePointSize = value;
            }
        }

        /// <summary>
        /// When true, OnPaint skips drawing the tracker but still records _trackerRect, so pressing
        /// where it would be still starts a drag.
        /// </summary>
        public bool IsHideTkb
        {
            get
            {
                return _isHideTkb;
            }
            set
            {
                _isHideTkb = value;
            }
        }

        /// <summary>
        /// Get the current cue IN position.
        /// </summary>
        public int CueInValue
        {
            get
            {
                return _cueInValue;
            }
            set
            {
                _cueInValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Get the current cue OUT position.
        /// </summary>
        public int CueOutValue
        {
            get
            {
                return _cueOutValue;
            }
            set
            {
                _cueOutValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets the event marker position without repainting; the marker moves on the next paint.
        /// </summary>
        public int EventValue
        {
            get
            {
                return _eventValue;
            }
            set
            {
                _eventValue = value;
            }
        }

        /// <summary>
        /// Datas to fill process bar.
        /// </summary>
        public Dictionary<int, int> Datas
        {
            // Returns the live dictionary; edits made through it don't repaint, whereas
            // UpdateDataGuage and ResetDataGuage do.
            get
            {
                return _datas;
            }
        }

        /// <summary>
        /// 获取或设置控件大小。
        /// </summary>
        [Category("Layout")]
        [Description("获取或设置控件大小。")]
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            // Only one axis is taken from the value: the track length. The cross axis always comes
            // from FitSize, whatever AutoSize says.
            set
            {
                if (_orientation == Orientation.Horizontal)
                {
                    Width = value.Width;
                    Height = FitSize.Height;
                }
                else
                {
                    Width = FitSize.Width;
                    Height = value.Height;
                }
            }
        }
        /// <summary>
        /// 指示控件是否根据默认滚动条大小的计算结果自动调整自身的大小。
        /// </summary>
        [Category("Behavior")]
        [Description("指示控件是否根据默认滚动条大小的计算结果自动调整自身的大小。")]
        public override bool AutoSize
        {
            get
            {
                return _autoSize;
            }
            // Turning AutoSize on resizes at once; turning it off keeps the current size.
            set
            {
                if (_autoSize == value)
                    return;
                _autoSize = value;
                if (_autoSize)
                    Size = FitSize;
            }
        }
        /// <summary>
        /// 滑块为响应鼠标单击或Page Up和Page Down键而移动的位置数。
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(2)]
        [Description("滑块为响应鼠标单击或Page Up和Page Down键而移动的位置数。")]
        public int LargeChange
        {
            get
            {
                return _largeChange;
            }
            // Values below 1 are raised to 1.
            set
            {
                _largeChange = value;
                if (_largeChange < 1)
                    _largeChange = 1;
            }
        }

        /// <summary>
        /// 滑块为响应键盘输入（箭头键）而移动的位置数。
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(1)]
        [Description("滑块为响应键盘输入（箭头键）而移动的位置数。")]
        public int SmallChange
        {
            get
            {
                return _smallChange;
            }
            set
            {
                _smallChange = value;
                if (_smallChange < 1)
                    _smallChange = 1;
            }
        }

        /// <summary>
        /// 获取或设置滑块轨道高度。
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(3)]
        [Description("获取或设置滑块轨道高度。")]
        public int TrackLineHeight
        {
            get
            {
                return _trackLineHeight;
            }
            // Kept between 1 and the tracker height; for example, 30 with a 16-pixel tracker
            // becomes 16.
            set
            {
                if (_trackLineHeight == value)
                    return;

                _trackLineHeight = value;
                if (_trackLineHeight < 1)
                    _trackLineHeight = 1;

                if (_trackLineHeight > _trackerSize.Height)
                    _trackLineHeight = _trackerSize.Height;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置刻度线颜色。
        /// </summary>
        [Category("Appearance")]
        [Description("获取或设置刻度线颜色。")]
        public Color TickColor
        {
            get
            {
                return _tickColor;
            }
            set
            {
                if (_tickColor != value)
                {
                    _tickColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置刻度线间的位置数。
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(1)]
        [Description("获取或设置刻度线间的位置数。")]
        public int TickFrequency
        {
            get
            {
                return _tickFrequency;
            }
            // Used as a divisor in DrawTickLine and DrawTickTextLine, so 0 or a negative value
            // becomes 1.
            set
            {
                if (_tickFrequency == value)
                    return;
                _tickFrequency = value;
                if (_tickFrequency < 1)
                    _tickFrequency = 1;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置刻度线高度。
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(4)]
        [Description("获取或设置刻度线高度。")]
        public int TickHeight
        {
            get
            {
                return _tickHeight;
            }
            // Values below 1 become 1; resizes first when AutoSize is on, since the tick rows
            // change the cross-axis size.
            set
            {
                if (_tickHeight == value)
                    return;
                _tickHeight = value;
                if (_tickHeight < 1)
                    _tickHeight = 1;
                if (_autoSize)
                    Size = FitSize;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置缩进高度。
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(6)]
        [Description("获取或设置缩进高度。")]
        public int IndentHeight
        {
            get
            {
                return _indentHeight;
            }
            // Margin above and below the bands in horizontal mode; negative values become 0.
            // FitSize counts it twice.
            set
            {
                if (_indentHeight == value)
                    return;

                _indentHeight = value;
                if (_indentHeight < 0)
                    _indentHeight = 0;
                if (_autoSize)
                    Size = FitSize;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置缩进宽度。
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(6)]
        [Description("获取或设置缩进宽度。")]
        public int IndentWidth
        {
            get
            {
                return _indentWidth;
            }
            // Margin at both ends of the track; the mouse formulas subtract it twice from the
            // length.
            set
            {
                if (_indentWidth == value)
                    return;
                _indentWidth = value;
                if (_indentWidth < 0)
                    _indentWidth = 0;
                if (_autoSize)
                    Size = FitSize;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置滑块的大小。
        /// </summary>
        [Category("Appearance")]
        [Description("获取或设置滑块的大小。")]
        public Size TrackerSize
        {
            get
            {
                return _trackerSize;
            }
            // A tracker wider than it is tall gets its height raised to its width; for example,
            // 20x10 becomes 20x20.
            set
            {
                if (_trackerSize == value)
                    return;
                _trackerSize = value;
                if (_trackerSize.Width > _trackerSize.Height)
                    _trackerSize.Height = _trackerSize.Width;
                if (_autoSize)
                    Size = FitSize;
                Invalidate();
            }
        }


        /// <summary>
        /// 指示在TrackBar上的哪些位置显示刻度文本。
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(TickStyle.BottomRight)]
        [Description("指示在TrackBar上的哪些位置显示刻度文本。")]
        public TickStyle TextTickStyle
        {
            get
            {
                return _textTickStyle;
            }
            // Label rows add the measured text height to FitSize, so the control resizes when
            // AutoSize is on.
            set
            {
                if (_textTickStyle == value)
                    return;
                _textTickStyle = value;
                if (_autoSize)
                    Size = FitSize;
                Invalidate();
            }
        }

        /// <summary>
        /// 指示在TrackBar上的哪些位置显示刻度。
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(TickStyle.BottomRight)]
        [Description("指示在TrackBar上的哪些位置显示刻度。")]
        public TickStyle TickStyle
        {
            get
            {
                return _tickStyle;
            }
            set
            {
                if (_tickStyle == value)
                    return;
                _tickStyle = value;
                if (_autoSize)
                    Size = FitSize;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置滑块颜色。
        /// </summary>
        [Category("Appearance")]
        [Description("获取或设置滑块颜色。")]
        public Color TrackerColor
        {
            get
            {
                return _trackerColor;
            }
            set
            {
                if (_trackerColor != value)
                {
                    _trackerColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置滑块当前位置。
        /// </summary>
        [Category("Behavior")]
        [Description("获取或设置滑块当前位置。")]
        public int Value
        {
            get
            {
                return _value;
            }
            // The equality test compares the unclamped input. With _maximum 10 and _value 10,
            // setting 15 clamps back to 10 and still raises ValueChanged(10).
            set
            {
                if (_value == value)
                    return;

                if (value < _minimum)
                    _value = _minimum;
                else if (value > _maximum)
                    _value = _maximum;
                else
                    _value = value;

                OnValueChanged(_value);
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置滑块位置的最小值。
        /// </summary>
        [Category("Behavior")]
        [Description("获取或设置滑块位置的最小值。")]
        public int Minimum
        {
            get
            {
                return _minimum;
            }
            // Pushes _maximum and _value up to the new minimum when needed; raises no event.
            set
            {
                _minimum = value;
                if (_minimum > _maximum)
                    _maximum = _minimum;
                if (_minimum > _value)
                    _value = _minimum;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置滑块位置的最大值。
        /// </summary>
        [Category("Behavior")]
        [Description("获取或设置滑块位置的最大值。")]
        public int Maximum
        {
            get
            {
                return _maximum;
            }
            // Pulls _value and _minimum down to the new maximum when needed; raises no event.
            set
            {
                
                _maximum = value;
               
                if (_maximum < _value)
                    _value = _maximum;
                if (_maximum < _minimum)
                    _minimum = _maximum;
                Invalidate();
                
            }
        }

        /// <summary>
        /// 获取或设置控件方向。
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(Orientation.Horizontal)]
        [Description("获取或设置控件方向。")]
        public Orientation Orientation
        {
            get
            {
                return _orientation;
            }
            // Swaps width and height when the current shape runs against the new axis; for
            // example, 200x40 switched to Vertical becomes 40x200.
            set
            {
                if (value == _orientation)
                    return;
                _orientation = value;
                int tempWidth;
                if (_orientation == Orientation.Horizontal)
                {
                    if (Width < Height)
                    {
                        tempWidth = Width;
                        Width = Height;
                        Height = tempWidth;
                    }
                }
                else
                {
                    if (Width > Height)
                    {
                        tempWidth = Width;
                        Width = Height;
                        Height = tempWidth;
                    }
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置控件边框风格。
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(EnhancedBorderStyle), "None")]
        [Description("获取或设置控件边框风格。")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public EnhancedBorderStyle BorderStyle
        {
            get
            {
                return _borderStyle;
            }
            // Drawn last by GraphicsUtil.DrawBorder in OnPaint, over the track.
            set
            {
                if (_borderStyle == value)
                    return;
                _borderStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置边框颜色。
        /// </summary>
        [Category("Appearance")]
        [Description("获取或设置边框颜色。")]
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                if (value == _borderColor)
                    return;
                _borderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置滑块轨道颜色。
        /// </summary>
        [Category("Appearance")]
        [Description("获取或设置滑块轨道颜色。")]
        public Color TrackLineColor
        {
            get
            {
                return _trackLineColor;
            }
            set
            {
                if (value == _trackLineColor)
                    return;
                _trackLineColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置显示进度颜色。
        /// </summary>
        [Category("Appearance")]
        [Description("获取或设置显示进度颜色。")]
        public Color GuageColor
        {
            get
            {
                return _guageColor;
            }
            set
            {
                if (value == _guageColor)
                    return;
                _guageColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 指示控件是否显示焦点选中框。
        /// </summary>
        [Category("Appearance")]
        [Description("指示控件是否显示焦点选中框。")]
        public bool ShowFocus
        {
            get
            {
                return _showFocus;
            }
            // The focus rectangle needs this flag, focus and a non-transparent BackColor together;
            // the setter doesn't repaint.
            set
            {
                _showFocus = value;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// 获取需要绘制区域的大小。
        /// </summary>
        [Description("获取需要绘制区域的大小。")]
        [Browsable(false)]
        private Size FitSize
        {
            // Sums the same bands OnPaint lays out across the track: indent, labels, ticks plus
            // one, tracker, one plus ticks, labels, indent. With the defaults (indent 6, ticks 4,
            // tracker 16, both styles BottomRight) that is 6+16+1+4+h+6, or 33 plus the label
            // height h. The length axis keeps the current client size.
            get
            {
                Size returnValue;
                float height;

                Graphics g = CreateGraphics();
                Rectangle drawRect = Rectangle.Inflate(ClientRectangle, -_indentWidth, -_indentHeight);
                float where = 0;

                if (_orientation == Orientation.Horizontal)
                {
                    where = _indentHeight;
                    height = g.MeasureString(_maximum.ToString(), Font).Height;
                    if (_textTickStyle == TickStyle.TopLeft || _textTickStyle == TickStyle.Both)
                        where += height;
                    if (_tickStyle == TickStyle.TopLeft || _tickStyle == TickStyle.Both)
                        where += (_tickHeight + 1);
                    where += _trackerSize.Height;

                    if (_tickStyle == TickStyle.BottomRight || _tickStyle == TickStyle.Both)
                    {
                        where++;
                        where += _tickHeight;
                    }
                    if (_textTickStyle == TickStyle.BottomRight || _textTickStyle == TickStyle.Both)
                        where += height;
                    where += _indentHeight;

                    returnValue = new Size(ClientRectangle.Width, (int)where);
                }
                else
                {
                    where = _indentWidth;
                    // In vertical mode labels sit beside the track, so the measured text width is
                    // what takes cross-axis room.
                    height = g.MeasureString(_maximum.ToString(), Font).Width;
                    if (_textTickStyle == TickStyle.TopLeft || _textTickStyle == TickStyle.Both)
                        where += height;
                    if (_tickStyle == TickStyle.TopLeft || _tickStyle == TickStyle.Both)
                        where += (_tickHeight + 1);
                    where += _trackerSize.Height;

                    if (_tickStyle == TickStyle.BottomRight || _tickStyle == TickStyle.Both)
                    {
                        where++;
                        where += _tickHeight;
                    }
                    if (_textTickStyle == TickStyle.BottomRight || _textTickStyle == TickStyle.Both)
                        where += height;
                    where += _indentWidth;

                    returnValue = new Size((int)where, ClientRectangle.Height);
                }
                g.Dispose();
                return returnValue;
            }
        }

        /// <summary>
        /// 获取包含滑块的Rectangle。
        /// </summary>
        [Description("获取包含滑块的Rectangle。")]
        private RectangleF TrackerRect
        {
            // Repeats the tracker placement OnPaint performs. Width 200 gives a drawing area of
            // 188 starting at 6; with a 16-pixel tracker and range 0..100 at value 50, pos = 172 *
            // 0.5 + 6 = 92. The rectangle is then trimmed by one pixel on each side across the
            // track.
            get
            {
                RectangleF returnValue;
                float height;
                Graphics g = CreateGraphics();
                Rectangle drawRect = Rectangle.Inflate(ClientRectangle, -_indentWidth, -_indentHeight);
                float where = 0;
                double pos;

                if (_orientation == Orientation.Horizontal)
                {
                    where = _indentHeight;
                    height = g.MeasureString(_maximum.ToString(), Font).Height;
                    if (_textTickStyle == TickStyle.TopLeft || _textTickStyle == TickStyle.Both)
                        where += height;
                    if (_tickStyle == TickStyle.TopLeft || _tickStyle == TickStyle.Both)
                        where += (_tickHeight + 1);

                    if (_maximum == _minimum)
                        pos = drawRect.Left;
                    else
                        pos = ((double)drawRect.Width - (double)_trackerSize.Width) * ((double)_value - (double)_minimum) / ((double)_maximum - (double)_minimum) + drawRect.Left;

                    returnValue = new RectangleF((float)pos, where, _trackerSize.Width, _trackerSize.Height);
                    returnValue.Inflate(0, -1);
                }
                else
                {
                    where = _indentWidth;
                    height = g.MeasureString(_maximum.ToString(), Font).Width;
                    if (_textTickStyle == TickStyle.TopLeft || _textTickStyle == TickStyle.Both)
                        where += height;
                    if (_tickStyle == TickStyle.TopLeft || _tickStyle == TickStyle.Both)
                        where += (_tickHeight + 1);

                    // Measured from the bottom, so _minimum sits at the bottom edge and _maximum
                    // at the top.
                    if (_maximum == _minimum)
                        pos = drawRect.Top;
                    else
                        pos = ((double)drawRect.Height - (double)_trackerSize.Width) * ((double)_value - (double)_minimum) / ((double)_maximum - (double)_minimum);

                    returnValue = new RectangleF(where, (float)(drawRect.Bottom - pos - _trackerSize.Width), _trackerSize.Height, _trackerSize.Width);
                    returnValue.Inflate(-1, 0);
                }
                g.Dispose();
                return returnValue;
            }
        }

        #endregion


        /// <summary>
        /// A value of 0 becomes 1 because OnPaint divides Width by it. Changing it doesn't repaint.
        /// </summary>
        public int SegmentCount
        {
            get
            {
                return _segmentCount;
            }
            set
            {
                if (_segmentCount != value)
                    _segmentCount = value;
                if (_segmentCount == 0) _segmentCount = 1;

            }
        }

        /// <summary>
        /// Each entry must be a valid index into _flagColors. The setter replaces the list and
        /// repaints.
        /// </summary>
        public List<int> Flags
        {
            get
            {
                return _flags;
            }
            set
            {
                _flags = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Flags as lists of flag values, one list a segment, laid one after the other as Flags;
        /// null clears them.
        /// </summary>
        public List<List<byte>> FlagList
        {
            get
            {
                return _flags.ConvertAll(flag => new List<byte> { (byte)flag });
            }
            set
            {
                List<int> flags = new List<int>();
                if (value != null)
                    foreach (List<byte> segment in value)
                        flags.AddRange(segment.ConvertAll(flag => (int)flag));
                Flags = flags;
            }
        }

        /// <summary>Sets the kind of timeline shown; the control draws each kind alike.</summary>
        public void PlayDegreeSwitch(TkbModeSwitch mode)
        {
            Invalidate();
        }

        public void SetCurvePointTimeText(string text)
        {
            _curvePointTimeText = text ?? string.Empty;
            Invalidate();
        }

        /// <summary>Shows a cue range as its first and last position.</summary>
        public void SetCurvePointTimeText(int start, int end)
        {
            SetCurvePointTimeText(start + "-" + end);
        }

        /// <summary>
        /// Passed to DrawAquaPillSingleLayer for flag segments only; data bars and the track always
        /// pass true.
        /// </summary>
        public bool IsArcForFlags
        {
            get
            {
                return _isArcForFlags;
            }
            set
            {
                _isArcForFlags = value;
            }
        }

        /// <summary>
        /// Stores a cue position directly, with none of the ordering checks the mouse path applies;
        /// it doesn't repaint or raise AfterSetCuePoint.
        /// </summary>
        public void SetCueINAndCueOut(int value, bool isCueIN)
        {
            if (isCueIN)
            {
                _cueInValue = value;
            }
            else
            {
                _cueOutValue = value;
            }
        }


        /// <summary>
        /// 引发控件的ValueChanged 事件。
        /// </summary>
        /// <param name="value"></param>
        public virtual void OnValueChanged(int value)
        {
            // Calls subscribers synchronously; exceptions from them reach the caller, unlike
            // OnScroll.
            if (valueChangedHandler != null)
            {
                valueChangedHandler(this, value);
            }
        }

        /// <summary>
        /// 引发控件的Scroll事件。
        /// </summary>
        public virtual void OnScroll()
        {
            // Logs and swallows exceptions from Scroll subscribers, so the ValueChanged raise that
            // follows in the mouse handlers still runs.
            try
            {
                if (scrollHandler != null)
                {
                    scrollHandler(this, new EventArgs());
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Doe@EnhancedTrackBar]", e);
            }
        }
        #region Public methods

        /// <summary>
        /// 设置滑块的当前位置增加指定的值。
        /// </summary>
        /// <param name="value">增加的量。</param>
        public void Increment(int value)
        {
            // Clamps at _maximum; for example, 8 plus 5 with _maximum 10 gives 10. ValueChanged is
            // raised even when the value was already at the maximum.
            if (_value < _maximum)
            {
                _value += value;
                if (_value > _maximum)
                    _value = _maximum;
            }
            else
                _value = _maximum;
            OnValueChanged(_value);
            Invalidate();
        }

        /// <summary>
        /// 设置滑块的当前位置减小指定的值。
        /// </summary>
        /// <param name="value">减小的量。</param>
        public void Decrement(int value)
        {
            // Clamps at _minimum and, like Increment, always raises ValueChanged.
            if (_value > _minimum)
            {
                _value -= value;
                if (_value < _minimum)
                    _value = _minimum;
            }
            else
                _value = _minimum;
            OnValueChanged(_value);
            Invalidate();
        }

        /// <summary>
        /// 设置滑块的最小和最大位置值。
        /// </summary>
        /// <param name="minValue">滑块位置的最小值。</param>
        /// <param name="maxValue">滑块位置的最大值。</param>
        public void SetRange(int minValue, int maxValue)
        {
            // Applies the minimum and clamps the value before applying the maximum. SetRange(20,
            // 10) with value 5 gives minimum 20 and value 20, then maximum 10 and value 10, and
            // finally minimum 10, so the range collapses to 10..10. No event is raised.
            _minimum = minValue;
            if (_minimum > _value)
                _value = _minimum;
            _maximum = maxValue;
            if (_maximum < _value)
                _value = _maximum;
            if (_maximum < _minimum)
                _minimum = _maximum;
            Invalidate();
        }

        /// <summary>
        /// Restores the constructor's colours and sizes with an 8.25-point font, then refits and
        /// repaints.
        /// </summary>
        public void ResetAppearance()
        {
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(123, 125, 123);
            this.BackColor = Color.Transparent;
            _tickColor = System.Drawing.Color.FromArgb(148, 146, 148);
            _tickHeight = 4;

            _trackerColor = System.Drawing.Color.FromArgb(24, 130, 198);
            _trackerSize = new Size(16, 16);
            _indentWidth = 6;
            _indentHeight = 6;

            _trackLineColor = System.Drawing.Color.FromArgb(90, 93, 90);
            _trackLineHeight = 3;
            _guageColor = System.Drawing.Color.FromArgb(43, 122, 183);

            _borderStyle = EnhancedBorderStyle.None;
            _borderColor = SystemColors.ActiveBorder;
            if (_autoSize)
                Size = FitSize;
            Invalidate();
        }

        /// <summary>
        /// Adds or replaces one segment's fill percentage and repaints only when something changed.
        /// </summary>
        public void UpdateDataGuage(int index, int guage)
        {
            int _guage;
            if (_datas.TryGetValue(index, out _guage))
            {
                if (_guage != guage)
                {
                    _datas[index] = guage;
                    Invalidate();
                }
            }
            else
            {
                _datas.Add(index, guage);
                Invalidate();
            }
        }

        /// <summary>
        /// Replaces the colour table shared by all instances; flags painted afterwards index into
        /// the new list.
        /// </summary>
        public static void InitializeFlagsColors(params Color[] colors)
        {
            _flagColors.Clear();
            foreach (Color color in colors)
            {
                _flagColors.Add(color);
            }
        }

        /// <summary>
        /// Clears the fill data and repaints; cue points and _offset stay as they are.
        /// </summary>
        public void ResetDataGuage()
        {
            _datas.Clear();
            Invalidate();
        }

        /// <summary>
        /// Arms IN mode; it lasts until a press off the tracker stores a cue or fails.
        /// </summary>
        public void EnableCueIn()
        {
            _isCueIn = true;
        }

        public void EnableCueOut()
        {
            _isCueOut = true;
        }

        /// <summary>
        /// Clears both cue points; armed flags and _isLooped are left as they were.
        /// </summary>
        public void ResetCuePoints()
        {
            _cueInValue = -1;
            _cueOutValue = -1;
            Invalidate();
        }

        /// <summary>
        /// Returns the value to _minimum without raising ValueChanged, then clears data and cue
        /// points, each of which repaints.
        /// </summary>
        public void ResetEffectData()
        {
            _value = _minimum;
            ResetDataGuage();
            ResetCuePoints();
        }

        #endregion

        #region Mouse Events

        /// <summary>
        /// Works in three modes. A press on the tracker starts a drag; a press elsewhere either
        /// stores an armed cue point or jumps the value to the pressed position.
        /// </summary>
        public void OnMouseDownSlider(object sender, MouseEventArgs e)
        {
            int pos = 0, oldValue;
            PointF pt = new PointF(
                e.X,
                e.Y);
            if (_orientation == Orientation.Horizontal)
                mouseStartPos = this._trackerRect.Contains(pt) ? pt.X - _trackerRect.X : _trackerSize.Width / 2f;

            // Any mouse button counts. A press on the tracker doesn't change the value; it only
            // lets later mouse moves drag.
            if (e.Button != MouseButtons.None && this._trackerRect.Contains(pt))
            {
                if (!leftButtonDown)
                {
                    leftButtonDown = true;
                }
            }
            else
            {
                // Turns the pointer into an offset from _minimum, snapping to either end when the
                // tracker centred on the pointer would cross the indent.
                switch (_orientation)
                {
                    case Orientation.Horizontal:
                        if (pt.X + _trackerSize.Width / 2 >= Width - _indentWidth)
                            pos = _maximum - _minimum;
                        else if (pt.X - _trackerSize.Width / 2 <= _indentWidth)
                            pos = 0;
                        else
                        {
                            // Width 200, indent 6, tracker 16, range 0..100, press at X = 100:
                            // (100 - 6 - 8) * 100 / (200 - 12 - 16) + 0.5 = 50.5, which truncates
                            // to 50.
                            pos = (int)(((double)pt.X - (double)_indentWidth - (double)_trackerSize.Width / 2.0) *
                                ((double)_maximum - (double)_minimum) / (Width - 2.0 * (double)_indentWidth - (double)_trackerSize.Width) + 0.5);
                        }
                        break;
                    case Orientation.Vertical:
                        // Vertical mapping is inverted: a press near the bottom gives 0 and one
                        // near the top gives the full range.
                        if (pt.Y + _trackerSize.Width / 2 >= Height - _indentHeight)
                            pos = 0;
                        else if (pt.Y - _trackerSize.Width / 2 <= _indentHeight)
                            pos = _maximum - _minimum;
                        else
                        {
                            pos = (int)(((double)Height - (double)pt.Y - (double)_indentHeight - (double)_trackerSize.Width / 2.0) *
                                ((double)_maximum - (double)_minimum) / (Height - 2.0 * (double)_indentHeight - (double)_trackerSize.Width) + 0.5);
                        }
                        break;
                }
                // Converts the offset back to an absolute slider value.
                int tempPos = _minimum + pos;
                if (_isCueIn || _isCueOut)
                {
                    if (_isCueIn)
                    {
                        if (_cueOutValue != -1)
                        {
                            // For example, with OUT at 40, an IN press at 40 or beyond fails and
                            // leaves IN unchanged.
                            if (tempPos >= _cueOutValue)
                            {
                                OnCuePointFailure((int)SliderCueState.CuePointIsIN);
                                return;
                            }
                        }
                        _cueInValue = tempPos;
                    }
                    if (_isCueOut)
                    {
                        if (_cueInValue != -1)
                        {
                            if (tempPos <= _cueInValue)
                            {
                                OnCuePointFailure((int)SliderCueState.CueIOutIsIN);
                                return;
                            }
                        }
                        _cueOutValue = tempPos;
                    }
                    // A stored cue repaints, disarms both flags and reports the position; the
                    // slider value doesn't move.
                    Invalidate();

                    _isCueIn = false;
                    _isCueOut = false;

                    OnAfterSetCuePoint(tempPos);
                }
                else
                {
                    // The cue range rules apply only when both cue points are set and differ.
                    if (_cueInValue != -1 && _cueOutValue != -1 && _cueInValue!= _cueOutValue)
                    {
                        if (_isLooped)
                        {
                            // In looped mode a press outside IN..OUT is ignored and starts no
                            // drag.
                            if (tempPos >= _cueInValue && tempPos <= _cueOutValue)
                            {
                                oldValue = _value;
                                _value = tempPos;
                                Invalidate();
                                if (oldValue != _value)
                                {
                                    OnScroll();
                                    OnValueChanged(_value);
                                }
                            }
                        }
                        else
                        {
                            // Outside looped mode a press off the tracker also starts a drag, so
                            // moving with the button held keeps tracking.
                            leftButtonDown = true;
                            oldValue = _value;
                            _value = tempPos;
                            Invalidate();
                            if (oldValue != _value)
                            {
                                OnScroll();
                                OnValueChanged(_value);
                            }
                        }
                    }
                    else
                    {
                        // Without a cue range the value jumps to the press position, but no drag
                        // starts.
                        oldValue = _value;
                        _value = tempPos;
                        Invalidate();
                        if (oldValue != _value)
                        {
                            OnScroll();
                            OnValueChanged(_value);
                        }
                    }
                }
            }
        }

        public void OnMouseUpSlider(object sender, MouseEventArgs e)
        {
            // Ends any drag; mouse moves are ignored until the next press sets leftButtonDown
            // again.
            leftButtonDown = false;
            Capture = false;
        }

        /// <summary>
        /// Handle mouse move event of slider,calculate new position.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnMouseMoveSlider(object sender, MouseEventArgs e)
        {
            // Maps the pointer to a new value only while leftButtonDown is set, using the same cue
            // and loop rules as a press.
            int pos = 0, oldValue;
            PointF pt = new PointF(e.X, e.Y);
            if (leftButtonDown)
            {
                try
                {
                    switch (_orientation)
                    {
                        case Orientation.Horizontal:
                            // Width 200, indent 6, tracker 16, range 0..100, tracker grabbed at its
                            // centre (mouseStartPos 8): X = 100 gives (100 - 8 - 6) * 100 / 172 +
                            // 0.5 = 50.5, which truncates to 50, as a press there does.
                            if (pt.X + _trackerSize.Width - mouseStartPos >= Width - _indentWidth)
                                pos = _maximum - _minimum;
                            else if (pt.X - mouseStartPos <= _indentWidth)
                                pos = 0;
                            else
                            {
                                pos = (int)(((double)pt.X - (double)mouseStartPos - (double)_indentWidth) *
                                        ((double)_maximum - (double)_minimum) / (Width - 2.0 * (double)_indentWidth - (double)_trackerSize.Width) + 0.5);
                            }
                            break;
                        case Orientation.Vertical:
                            if (pt.Y + _trackerSize.Width / 2 >= Height - _indentHeight)
                                pos = 0;
                            else if (pt.Y + _trackerSize.Width / 2 <= _indentHeight)
                                pos = _maximum - _minimum;
                            else
                                pos = (int)(((double)Height
                                    - (double)pt.Y + _trackerSize.Width/2.0 - mouseStartPos - (double)_indentHeight) *
                                    ((double)_maximum - (double)_minimum) / (Height - 2.0 * (double)_indentHeight) + 0.5);
                            break;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Adds _minimum to turn the offset into an absolute value.
                    pos += _minimum;
                    if (_cueInValue != -1 && _cueOutValue != -1 && _cueInValue != _cueOutValue)
                    {
                        if (_isLooped)
                        {
                            // While looped, dragging outside IN..OUT leaves the value where it
                            // was.
                            if (pos >= _cueInValue && pos <= _cueOutValue)
                            {
                                oldValue = _value;
                                _value = pos;
                                Invalidate();
                                if (oldValue != _value)
                                {
                                    OnScroll();
                                    OnValueChanged(_value);
                                }
                            }
                        }
                        else
                        {

                            oldValue = _value;
                            _value = pos;
                            Invalidate();
                            if (oldValue != _value)
                            {
                                OnScroll();
                                OnValueChanged(_value);
                            }
                        }
                    }
                    else
                    {
                        oldValue = _value;
                        _value = pos;
                        Invalidate();
                        if (oldValue != _value)
                        {
                            OnScroll();
                            OnValueChanged(_value);
                        }
                    }
                }
            }
        }
        #endregion

        #region Overrides

        protected override void OnCreateControl()
        {

        }

        /// <summary>
        /// Repaints on focus changes so the focus rectangle appears or disappears.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Takes focus on click so the focus rectangle can be drawn.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Focus();
            Invalidate();
            base.OnClick(e);
        }

        /// <summary>
        /// Paints in layers, each drawn over the last. Background and bands go first, following
        /// FitSize's order while recording _trackerRect and drawing the track line. Flag segments,
        /// data bars, tracker, cue markers, border, focus rectangle and event marker follow.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Brush b;
            RectangleF drawRect;
            float height;

            Rectangle drawRectangle = Rectangle.Inflate(ClientRectangle, -_indentWidth, -_indentHeight);
            float where = 0;

            // Fills with BackColor explicitly, which clears the previous frame in the double
            // buffer.
            b = new SolidBrush(BackColor);
            drawRect = ClientRectangle;
            g.FillRectangle(b, drawRect);
            b.Dispose();

            double pos;

            if (_orientation == Orientation.Horizontal)
            {
                where = _indentHeight;
                height = g.MeasureString(_maximum.ToString(), Font).Height;
                if (_textTickStyle == TickStyle.TopLeft || _textTickStyle == TickStyle.Both)
                {
                    // Label and tick rows are inset by half the tracker width, so the first and
                    // last marks line up with the tracker's centre at _minimum and _maximum.
                    drawRect = new RectangleF(drawRectangle.Left, where, drawRectangle.Width, height);
                    drawRect.Inflate(-_trackerSize.Width / 2, 0);
                    where += height;
                    DrawTickTextLine(g, drawRect, _tickFrequency, _minimum, _maximum, ForeColor, Font, _orientation);
                }

                if (_tickStyle == TickStyle.TopLeft || _tickStyle == TickStyle.Both)
                {
                    drawRect = new RectangleF(drawRectangle.Left, where, drawRectangle.Width, _tickHeight);
                    drawRect.Inflate(-_trackerSize.Width / 2, 0);
                    where += _tickHeight + 1;
                    DrawTickLine(g, drawRect, _tickFrequency, _minimum, _maximum, _tickColor, _orientation);
                }

                // Same placement as TrackerRect; the last possible position is the drawing width
                // minus the tracker width.
                if (_maximum == _minimum)
                    pos = drawRectangle.Left;
                else
                    pos = ((double)drawRectangle.Width - (double)_trackerSize.Width) * ((double)_value - (double)_minimum) / ((double)_maximum - (double)_minimum) + drawRectangle.Left;

                // Stored for OnMouseDownSlider's hit test, so the hit area always matches the last
                // paint.
                _trackerRect = new RectangleF((float)pos, where, _trackerSize.Width, _trackerSize.Height);
                _trackerRect.Inflate(0, -1);

                // Centres the track line in the tracker band using integer halves; with defaults
                // that is where + 8 - 1.
                drawRect = new RectangleF(
                    drawRectangle.Left,
                    where + _trackerSize.Height / 2 - _trackLineHeight / 2,
                    drawRectangle.Width,
                    _trackLineHeight);
                DrawTrackLine(g, drawRect);


                where += _trackerSize.Height;

                if (_tickStyle == TickStyle.BottomRight || _tickStyle == TickStyle.Both)
                {
                    where++;
                    drawRect = new RectangleF(drawRectangle.Left, where, drawRectangle.Width, _tickHeight);
                    drawRect.Inflate(-_trackerSize.Width / 2, 0);
                    where += _tickHeight;
                    DrawTickLine(g, drawRect, _tickFrequency, _minimum, _maximum, _tickColor, _orientation);
                }

                if (_textTickStyle == TickStyle.BottomRight || _textTickStyle == TickStyle.Both)
                {
                    drawRect = new RectangleF(drawRectangle.Left, where, drawRectangle.Width, height);
                    drawRect.Inflate(-_trackerSize.Width / 2, 0);
                    where += height;
                    DrawTickTextLine(g, drawRect, _tickFrequency, _minimum, _maximum, ForeColor, Font, _orientation);
                }
            }
            else
            {
                where = _indentWidth;
                height = g.MeasureString(_maximum.ToString(), Font).Width;
                if (_textTickStyle == TickStyle.TopLeft || _textTickStyle == TickStyle.Both)
                {
                    drawRect = new RectangleF(where, drawRectangle.Top, height, drawRectangle.Height);
                    drawRect.Inflate(0, -_trackerSize.Width / 2);
                    where += height;
                    DrawTickTextLine(g, drawRect, _tickFrequency, _minimum, _maximum, ForeColor, Font, _orientation);
                }
                if (_tickStyle == TickStyle.TopLeft || _tickStyle == TickStyle.Both)
                {
                    drawRect = new RectangleF(where, drawRectangle.Top, _tickHeight, drawRectangle.Height);
                    drawRect.Inflate(0, -_trackerSize.Width / 2);
                    where += _tickHeight + 1;
                    DrawTickLine(g, drawRect, _tickFrequency, _minimum, _maximum, _tickColor, _orientation);
                }

                if (_maximum == _minimum)
                    pos = drawRectangle.Top;
                else
                    pos = ((double)drawRectangle.Height - (double)_trackerSize.Width) * ((double)_value - (double)_minimum) / ((double)_maximum - (double)_minimum);

                // In vertical mode the tracker's y is counted up from the bottom and its width and
                // height are swapped.
                _trackerRect = new RectangleF(where, (float)(drawRectangle.Bottom - pos - _trackerSize.Width), _trackerSize.Height, _trackerSize.Width);

                drawRect = _trackerRect;


                drawRect = new RectangleF(
                    where + _trackerSize.Height / 2 - _trackLineHeight / 2,
                    drawRectangle.Top,
                    _trackLineHeight,
                    drawRectangle.Height);
                DrawTrackLine(g, drawRect);

                where += _trackerSize.Height;

                if (_tickStyle == TickStyle.BottomRight || _tickStyle == TickStyle.Both)
                {
                    where++;
                    drawRect = new RectangleF(where, drawRectangle.Top, _tickHeight, drawRectangle.Height);
                    drawRect.Inflate(0, -_trackerSize.Width / 2);
                    where += _tickHeight;
                    DrawTickLine(g, drawRect, _tickFrequency, _minimum, _maximum, _tickColor, _orientation);
                }
                if (_textTickStyle == TickStyle.BottomRight || _textTickStyle == TickStyle.Both)
                {
                    drawRect = new RectangleF(where, drawRectangle.Top, height, drawRectangle.Height);
                    drawRect.Inflate(0, -_trackerSize.Width / 2);
                    where += height;
                    DrawTickTextLine(g, drawRect, _tickFrequency, _minimum, _maximum, ForeColor, Font, _orientation);
                }
            }

            // Flag segments share the full control Width evenly, not the indented area; for
            // example, Width 300 with 3 flags gives 100-pixel segments.
            if (_flags.Count > 0)
            {
                float segmentWidth = (float)(Width * 1.0 / _flags.Count);
                for (int i = 0; i < _flags.Count; i++)
                {
                    float currWidth = i * segmentWidth;
                    float tempWidth = segmentWidth / 1.0f;
                    Color currColor = _flagColors[_flags[i]];
                    // The y offset is the tracker half-height minus half the line height (8 - 1 =
                    // 7 with defaults) and doesn't include where.
                    drawRect = new RectangleF(drawRectangle.Left + currWidth, _trackerSize.Height / 2 - _trackLineHeight / 2, tempWidth, _trackLineHeight);
                    EnhancedStyle.DrawAquaPillSingleLayer(g, drawRect, currColor, _orientation, _isArcForFlags);
                }
            }


            // Pixel shift for data bars and markers, taken from _minimum / 600 times the
            // whole-pixel segment width.
            int offSetPreTime;
            if (_firstFileSegmentCount != -1)
            {
                // Width / _segmentCount is integer division; for example, 500 / 144 gives 3, so
                // segments are whole pixels.
                float segmentWidth = Width / _segmentCount;
                // With _minimum 1800 and segment width 3: offSetPreTime = 3 * 3 = 9 and
                // offSetPre10 = 3, so newKeyValue = (key + 3) * 3 - 9 = key * 3.
                offSetPreTime = _minimum / 600 * (int)segmentWidth;
                int offSetPre10 = _minimum / 600;
                foreach (KeyValuePair<int, int> item in _datas)
                {
                    // Only key 0 gets the first-file width; every other key uses the uniform
                    // segment width.
                    if (item.Key == 0 && _firstFileSegmentCount != -1) 
                        segmentWidth = Width / _firstFileSegmentCount;
                    else
                        segmentWidth = Width / _segmentCount;

                    int newKeyValue = (item.Key + offSetPre10) * (int)segmentWidth - offSetPreTime;

                    // Bars whose computed start is negative are skipped.
                    if (newKeyValue >= 0)
                    {
                        int offsetValue;
                        // Builds a chain of starts: key 0 at 0, and each key's entry sets the next
                        // key's start to this start plus its own width. With a first-file width of
                        // 10 and a segment width of 3, key 1 starts at 10 and key 2 at 13.
                        if (_offset.TryGetValue(item.Key, out offsetValue))
                        {
                            if (offsetValue != newKeyValue)
                            {
                                _offset[0] = 0;
                                _offset[item.Key + 1] = _offset[item.Key] + (int)segmentWidth;
                            }
                        }
                        else
                        {
                            _offset[0] = 0;
                            if (!_offset.ContainsKey(item.Key))
                                _offset[item.Key] = Width / _firstFileSegmentCount + (item.Key - 1) * (int)segmentWidth;
                            _offset[item.Key + 1] = _offset[item.Key] + (int)segmentWidth;
                        }

                        // The product is computed in integers, then divided as a float; for
                        // example, 50 percent of a 3-pixel segment is 150 / 100f = 1.5 pixels.
                        float tempWidth = item.Value * (int)segmentWidth / 100f;
                        drawRect = new RectangleF(
                                            drawRectangle.Left + (float)_offset[item.Key],
                                            _trackerSize.Height / 2 - _trackLineHeight / 2,
                                            tempWidth,
                                            _trackLineHeight);
                        EnhancedStyle.DrawAquaPillSingleLayer(g, drawRect, _guageColor, _orientation, true);
                    }
                }
            }
            else
            {
                // Uniform layout: each bar starts at newKeyValue pixels from the left of the
                // drawing area.
                float segmentWidth = Width / _segmentCount;
                offSetPreTime = _minimum / 600 * (int)segmentWidth;
                int offSetPre10 = _minimum / 600;

                foreach (KeyValuePair<int, int> item in _datas)
                {
                    int newKeyValue = (item.Key + offSetPre10) * (int)segmentWidth - offSetPreTime;
                    if (newKeyValue >= 0)
                    {                       

                        float tempWidth = item.Value * (int)segmentWidth / 100f;
                        drawRect = new RectangleF(
                                            drawRectangle.Left + (float)newKeyValue,
                                            _trackerSize.Height / 2 - _trackLineHeight / 2,
                                            tempWidth,
                                            _trackLineHeight);
                        EnhancedStyle.DrawAquaPillSingleLayer(g, drawRect, _guageColor, _orientation, true);
                    }
                }
            }


            // An empty range draws only the border; the tracker and all markers are skipped.
            if (_maximum == _minimum)
            {
                GraphicsUtil.DrawBorder(g, _borderStyle, ClientRectangle, _borderColor);
            }
            else
            {
                if (!_isHideTkb)
                {
                    DrawTracker(g, _trackerRect); 
                }

                // Scales a cue across the full Width and centres the marker; for example, cue 50,
                // Width 200, range 100 and size 4 give 100 - 2 - 0 = 98.
                int cueInPoint = (int)((double)_cueInValue * (double)Width / ((double)_maximum - (double)_minimum) - (double)_cuePointSize / 2.0 - offSetPreTime);
                int cueOutPoint = (int)((double)_cueOutValue * (double)Width / ((double)_maximum - (double)_minimum) - (double)_cuePointSize / 2.0 - offSetPreTime);

                int eventPoint = (int)((double)_eventValue * (double)Width / ((double)_maximum - (double)_minimum) - (double)_cuePointSize / 2.0 - offSetPreTime);
                Pen pen = new Pen(_cuePointColor);
                Brush brush = new SolidBrush(_cuePointColor);

                Pen eventPen = new Pen(_eventPointColor);
                Brush eventBrush = new SolidBrush(_eventPointColor);

                // An unset IN cue of -1 gives a negative x and is skipped. The OUT marker is
                // tested on its value instead.
                if (cueInPoint >= 0)
                {
                    Point[] mPts = CreateCuePoints(cueInPoint);
                    g.DrawPolygon(pen, mPts);
                    g.FillPolygon(brush, mPts);
                }

                if (_cueOutValue >= 0)
                {
                    Point[] mPts = CreateCuePoints(cueOutPoint);
                    g.DrawPolygon(pen, mPts);
                    g.FillPolygon(brush, mPts);
                }
                if (_curvePointTimeText.Length > 0)
                    g.DrawString(_curvePointTimeText, Font, brush, Math.Max(0, cueInPoint), _cuePointSize);

                GraphicsUtil.DrawBorder(g, _borderStyle, ClientRectangle, _borderColor);
                if (Focused && BackColor != Color.Transparent && _showFocus)
                    ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(ClientRectangle, -2, -2));
                // Drawn after the border so the event marker stays on top.
                if (eventPoint >= 0)
                {
                    Point[] mPtsEvents = CreateEventPoints(eventPoint);
                    g.DrawPolygon(eventPen, mPtsEvents);
                    g.FillPolygon(eventBrush, mPtsEvents);
                }
                eventPen.Dispose();
                eventBrush.Dispose();
                pen.Dispose();
                brush.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Triggered when CuePoint set successfully.
        /// </summary>
        public void OnAfterSetCuePoint(decimal value)
        {
            // Called only after a successful armed press.
            if (afterSetCuePointHandler != null)
                afterSetCuePointHandler(this, value);
        }

        /// <summary>
        /// Builds a downward triangle in the top _cuePointSize pixels, shifted by half the tracker
        /// width. Start 98, tracker 16 and size 4 give (104,0), (108,0) and (106,4).
        /// </summary>
        public Point[] CreateCuePoints(int startPosition)
        {
            Point pt1 = new Point(startPosition + TrackerSize.Width / 2 - _cuePointSize / 2, 0);

            Point pt2 = new Point(startPosition + TrackerSize.Width / 2 + _cuePointSize / 2, 0);

            Point pt3 = new Point(startPosition + TrackerSize.Width / 2, _cuePointSize);
            Point[] mPts = new Point[] { pt1, pt2, pt3 };
            return mPts;
        }

        /// <summary>
        /// Like CreateCuePoints but centred on startPosition itself, with no tracker offset and its
        /// own size.
        /// </summary>
        public Point[] CreateEventPoints(int startPosition)
        {
            Point pt1 = new Point(startPosition - _eventPointSize / 2, 0);

            Point pt2 = new Point(startPosition + _eventPointSize / 2, 0);

            Point pt3 = new Point(startPosition, _eventPointSize);
            Point[] mPts = new Point[] { pt1, pt2, pt3 };
            return mPts;
        }



        #region Dispose

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

        #region Drawing Methods

        #region DrawTrackLine

        /// <summary>
        /// The track uses the rounded pill style unconditionally.
        /// </summary>
        void DrawTrackLine(Graphics g, RectangleF drawRect)
        {
            EnhancedStyle.DrawAquaPillSingleLayer(g, drawRect, _trackLineColor, _orientation, true);
        }

        #endregion

        #region DrawTracker

        /// <summary>
        /// Drawn with DrawAquaPill, unlike the single-layer pills used for the track, flags and
        /// data.
        /// </summary>
        void DrawTracker(Graphics g, RectangleF trackerRect)
        {
            EnhancedStyle.DrawAquaPill(g, trackerRect, _trackerColor, _orientation);
        }

        #endregion

        #region DrawTickTextLine

        /// <summary>
        /// Draws a label every tickFrequency units, plus a separate label for _maximum at the far
        /// end. When the range divides evenly, num drops by one so the last stepped label doesn't
        /// repeat the end label. Range 0..10 with step 3 draws 0, 3, 6, 9 and then 10; with step 5
        /// it draws 0, 5 and then 10.
        /// </summary>
        void DrawTickTextLine(
            Graphics g,
            RectangleF drawRect,
            int tickFrequency,
            int minimum,
            int maximum,
            Color foreColor,
            Font font,
            Orientation orientation
            )
        {

            if (maximum == minimum)
                return;
            int num = (maximum - minimum) / tickFrequency;
            if ((maximum - minimum) % tickFrequency == 0)
                num--;
            StringFormat strFormat = new StringFormat();
            strFormat.FormatFlags = StringFormatFlags.NoWrap;
            strFormat.LineAlignment = StringAlignment.Center;
            strFormat.Alignment = StringAlignment.Center;
            strFormat.Trimming = StringTrimming.EllipsisCharacter;
            strFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            Brush brush = new SolidBrush(foreColor);
            string text;
            double gap;
            int i;

            if (_orientation == Orientation.Horizontal)
            {
                // Pixel spacing per step: width 172, step 5 and range 10 give 86 pixels.
                gap = (double)drawRect.Width * (double)tickFrequency / ((double)maximum - (double)minimum);
                for (i = 0; i <= num; ++i)
                {
                    text = Convert.ToString(_minimum + tickFrequency * i, 10);
                    g.DrawString(
                        text,
                        font,
                        brush,
                        (float)(drawRect.Left + gap * i),
                        drawRect.Top + drawRect.Height / 2,
                        strFormat);
                }

                text = Convert.ToString(_maximum, 10);
                g.DrawString(
                    text,
                    font,
                    brush,
                    drawRect.Right,
                    drawRect.Top + drawRect.Height / 2,
                    strFormat);
            }
            else
            {
                // Vertical labels step upward from the bottom edge, and the maximum label goes at
                // the top.
                gap = (double)drawRect.Height * (double)tickFrequency / ((double)maximum - (double)minimum);
                for (i = 0; i <= num; ++i)
                {
                    text = Convert.ToString(_minimum + tickFrequency * i, 10);
                    g.DrawString(
                        text,
                        font,
                        brush,
                        drawRect.Left + drawRect.Width / 2,
                        (float)(drawRect.Bottom - gap * i),
                        strFormat);
                }
                text = Convert.ToString(_maximum, 10);
                g.DrawString(
                    text,
                    font,
                    brush,
                    drawRect.Left + drawRect.Width / 2,
                    drawRect.Top,
                    strFormat);
            }

            brush.Dispose();
        }

        #endregion

        #region DrawTickLine

        /// <summary>
        /// Uses the same counting as DrawTickTextLine, so every label has a tick at the same
        /// position, and the end tick is drawn separately.
        /// </summary>
        void DrawTickLine(
            Graphics g,
            RectangleF drawRect,
            int tickFrequency,
            int minimum,
            int maximum,
            Color tickColor,
            Orientation orientation
            )
        {
            if (maximum == minimum)
                return;
            Pen pen = new Pen(tickColor, 1.0f);
            double gap;

            int num = (maximum - minimum) / tickFrequency;
            if ((maximum - minimum) % tickFrequency == 0)
                num--;

            int i;

            if (_orientation == Orientation.Horizontal)
            {
                gap = (double)drawRect.Width * (double)tickFrequency / ((double)maximum - (double)minimum);
                for (i = 0; i <= num; ++i)
                {
                    g.DrawLine(
                        pen,
                        (float)(drawRect.Left + gap * i),
                        drawRect.Top,
                        (float)(drawRect.Left + gap * i),
                        drawRect.Bottom);
                }
                // End tick at the right edge, matching the separate maximum label.
                g.DrawLine(pen, drawRect.Right, drawRect.Top, drawRect.Right, drawRect.Bottom);
            }
            else
            {
                gap = (double)drawRect.Height * (double)tickFrequency / ((double)maximum - (double)minimum);
                for (i = 0; i <= num; ++i)
                {
                    g.DrawLine(
                        pen,
                        drawRect.Left,
                        (float)(drawRect.Bottom - gap * i),
                        drawRect.Right,
                        (float)(drawRect.Bottom - gap * i));
                }
                g.DrawLine(pen, drawRect.Left, drawRect.Top, drawRect.Right, drawRect.Top);
            }

            pen.Dispose();
        }

        #endregion

        #endregion

        #region Slider CuePoint event

        /// <summary>
        /// Disarms both cue modes before raising the event, so a handler can re-arm one without the
        /// flags being cleared afterwards.
        /// </summary>
        protected void OnCuePointFailure(int cueType)
        {
            _isCueIn = false;
            _isCueOut = false;
            if (cuePointFailureHandler != null)
                cuePointFailureHandler(this,
                    cueType);
        }
        #endregion
    }
}
