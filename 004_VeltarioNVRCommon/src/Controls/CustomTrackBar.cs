/*
 * Wraps a standard TrackBar in a user control whose labels show its minimum, maximum and current
 * value. The public properties forward to the inner TrackBar or to the label panels and keep the
 * label texts in step with it. Any value change on the TrackBar, from the user or from the Value
 * setter, updates the value label and is re-raised as ValueChanged with the new integer. Disabling
 * the control blanks the value label, and the range setters allow for that.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Event;

namespace Veltario.NVR.Common.Controls
{
    public partial class CustomTrackBar : UserControl, ILoadLanguage
    {
        #region Member Attribute
        private Color _extremumForeColor = Color.Black;
        private bool _extremumVisible = true;
        #endregion

        #region Event
        /// <summary>
        /// Raised with the new TrackBar value on every change, via tkb_ValueChanged and
        /// OnValueChanged.
        /// </summary>
        public event EventHandlerOfInt ValueChanged;
        #endregion

        #region Constructor
        public CustomTrackBar()
        {
            this.InitializeComponent();
            FontUtil.InitFont(this);
        }

        #endregion

        #region Properties
        #region Public
        [Description("获取或设置极值文本颜色")]
        [Browsable(true)]
        public Color ExtremumForeColor
        {
            set
            {
                // Applies the same colour to both limit labels; the designer starts them at black,
                // matching the field default.
                if (_extremumForeColor != value)
                {
                    _extremumForeColor = value;
                    lblMinimum.ForeColor = _extremumForeColor;
                    lblMaximum.ForeColor = _extremumForeColor;
                }
            }
            get
            {
                return _extremumForeColor;
            }
        }

        [Browsable(true)]
        [Description("获取或设置极值标签可见性")]
        public bool ExtremumVisible
        {
            set
            {
                if (_extremumVisible != value)
                {
                    _extremumVisible = value;
                    // Hides or shows both limit labels together, while the panel holding them
                    // stays.
                    this.lblMinimum.Visible = _extremumVisible;
                    this.lblMaximum.Visible = _extremumVisible;
                }
            }
            get
            {
                return _extremumVisible;
            }
        }

        [Description("获取或设置TrackBar刻度线位置")]
        [Browsable(true)]
        public TickStyle TickStyle
        {
            set
            {
                if (this.tkb.TickStyle != value)
                {
                    this.tkb.TickStyle = value;
                }
            }
            get
            {
                return this.tkb.TickStyle;
            }
        }

        [Browsable(true)]
        [Description("获取或设置TrackBar刻度线间增量")]
        public int TickFrequency
        {
            set
            {
                if (this.tkb.TickFrequency != value)
                {
                    this.tkb.TickFrequency = value;
                }
            }
            get
            {
                return this.tkb.TickFrequency;
            }
        }

        [Browsable(true)]
        [Description("获取或设置TrackBar最小增减量")]
        public int SmallChange
        {
            set
            {
                if (this.tkb.SmallChange != value)
                {
                    this.tkb.SmallChange = value;
                }
            }
            get
            {
                return this.tkb.SmallChange;
            }

        }

        [Description("获取或设置TrackBar最大值")]
        [Browsable(true)]
        public int Maximum
        {
            set
            {
                if (this.tkb.Maximum != value)
                {
                    this.tkb.Maximum = value;
                    this.lblMaximum.Text = value.ToString();
                    this.lblMinimum.Text = this.tkb.Minimum.ToString();
                    // Keeps the value label within the new limit: if it shows 80 and Maximum
                    // becomes 50, it reads "50". An empty label, shown while disabled, is skipped
                    // so Convert.ToInt32 never receives an empty string.
                    if (this.lblValue.Text != "" && Convert.ToInt32(this.lblValue.Text) > value)
                        this.lblValue.Text = value.ToString();
                }
            }
            get
            {
                return this.tkb.Maximum;
            }
        }

        [Description("获取或设置TrackBar最小值")]
        [Browsable(true)]
        public int Minimum
        {
            set
            {
                if (this.tkb.Minimum != value)
                {
                    this.tkb.Minimum = value;
                    this.lblMinimum.Text = value.ToString();
                    this.lblMaximum.Text = this.tkb.Maximum.ToString();
                    // The same adjustment against the lower limit: a shown 2 becomes "5" when
                    // Minimum is set to 5.
                    if (this.lblValue.Text != "" && Convert.ToInt32(this.lblValue.Text) < value)
                        this.lblValue.Text = value.ToString();
                }
            }
            get
            {
                return this.tkb.Minimum;
            }
        }

        [Description("获取或设置TrackBar当前值")]
        [Browsable(true)]
        public int Value
        {
            set
            {
                if (this.tkb.Value != value)
                {
                    // Clamps into the current range before assigning, because TrackBar.Value
                    // throws outside Minimum..Maximum; with a range of 0 to 10, setting 15 stores
                    // 10.
                    if (value > this.Maximum)
                        value = this.Maximum;
                    else if (value < this.Minimum)
                        value = this.Minimum;

                    // A real change here raises tkb's ValueChanged, which updates the label and
                    // raises ValueChanged; the next line also covers a clamped value that equals
                    // the current one.
                    this.tkb.Value = value;
                    this.lblValue.Text = value.ToString();
                }
            }
            get
            {
                return this.tkb.Value;
            }
        }

        [Browsable(true)]
        [Description("获取或设置TrackBar最大增减量")]
        public int LargeChange
        {
            set
            {
                if (this.tkb.LargeChange != value)
                {
                    this.tkb.LargeChange = value;
                }
            }
            get
            {
                return this.tkb.LargeChange;
            }
        }

        [Browsable(true)]
        [Description("获取或设置TrackBar当前值标签可见性")]
        public bool ValueVisible
        {
            set
            {
                if (this.pnlValue.Visible != value)
                {
                    this.pnlValue.Visible = value;
                }
            }
            get
            {
                return this.pnlValue.Visible;
            }
        }

        [Description("获取或设置TrackBar当前值标签宽度")]
        [Browsable(true)]
        public int ValueWidth
        {
            set
            {
                if (this.pnlValue.Width != value)
                {
                    // The label is 10 pixels narrower than its panel and centred in it: a 40-wide,
                    // 50-high panel with a 24-high label gives a 30-wide label at (5,13), the
                    // designer's layout.
                    this.pnlValue.Width = value;
                    this.lblValue.Width = this.pnlValue.Width - 10;
                    this.lblValue.Location = new Point((this.pnlValue.Width - this.lblValue.Width) / 2, (this.pnlValue.Height - this.lblValue.Height) / 2);
                }
            }
            get
            {
                return this.pnlValue.Width;
            }
        }
        [Browsable(true)]
        [Description("获取或设置极值标签显示位置")]
        public DockStyle ExtremumDock
        {
            set
            {
                // Only Top and Bottom are accepted; any other DockStyle is ignored and the
                // previous dock stays.
                if (value == DockStyle.Bottom || value == DockStyle.Top)
                {
                    this.pnlExtremum.Dock = value;
                }
            }
            get
            {
                return this.pnlExtremum.Dock;
            }
        }

        [Description("获取或设置TrackBar当前值标签边框类型")]
        [Browsable(true)]
        public BorderStyle ValueBorderStyle
        {
            set
            {
                if (this.lblValue.BorderStyle != value)
                    this.lblValue.BorderStyle = value;
            }
            get
            {
                return this.lblValue.BorderStyle;
            }
        }
        #endregion
        #endregion

        #region Event handler
        private void tkb_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the TrackBar's value into the label before notifying subscribers, so
            // handlers find the label already updated.
            this.lblValue.Text = this.tkb.Value.ToString();
            this.OnValueChanged(this.tkb.Value);
        }

        private void CustomTrackBar_EnabledChanged(object sender, EventArgs e)
        {
            // Blanks the value label while disabled and restores it from the TrackBar on enable;
            // the Minimum and Maximum setters treat the empty text as nothing to adjust.
            if (this.Enabled)
            {
                this.lblValue.Text = this.tkb.Value.ToString();
            }
            else
            {
                this.lblValue.Text = string.Empty;
            }
        }
        #endregion

        #region Method
        public void LoadLanguage()
        {
           
        }
        #endregion

        #region Event
        protected void OnValueChanged(int e)
        {
            // Raises nothing when there are no subscribers.
            if (ValueChanged != null) ValueChanged(this, e);
        }
        #endregion
    }
}
