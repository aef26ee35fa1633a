/*
 * Shows storage use as a bar and two labels: in panel1 the used strip is docked left at a computed
 * width and the available strip fills the rest, while panel2 holds the used and available labels.
 * SetProperties picks a layout by which amounts are zero and sets the widths and localized text;
 * the resize handler keeps both panels at full width and gives each label half of it.
 */
using System;
using System.Windows.Forms;

using Veltario.NVR.Common.Biz;
using Veltario.NVR.I18N;

namespace Veltario.NVR.Common.Controls
{
    public partial class UsageControl : UserControl, ILoadLanguage
    {
        private double _totel = 0d;
        private double _used = 0d;
        private double _unused = 0d;

        public UsageControl()
        {
            InitializeComponent();
            Utility.FontUtil.InitFont(this);
        }    
        public void LoadLanguage()
        {
        }

        /// <summary>
        /// 根據用量百分比顯示進度條表示用量比率
        /// </summary>
        public void SetProperties(double totel, double used, double unused)
        {
            _totel = totel;
            _used = used;
            _unused = unused;
            // With all three amounts nonzero, the bar share is used / totel. For example, totel
            // 200 and used 80 on a 538-pixel panel give a width of 215 and the label "(40%) 80GB".
            // Percentages are rounded to two places.
            if (totel != 0 && used != 0 && unused != 0)
            {
                // The parameters have the same names as the panel fields, so the panels must be
                // reached through this.
                this.unused.Visible = true;
                lblUnused.Visible = true;
                lblUsed.Visible = true;
                this.used.Width = Convert.ToInt32(panel1.Width * (used / totel));
                lblUsed.Text = string.Format("{0} ({1}%) {2}GB",Adapter.GetValue("GF_CONTROL_USED"), Math.Round(((used / totel) * 100), 2), used);
                lblUnused.Text = string.Format("{0} ({1}%) {2}GB", Adapter.GetValue("GF_CONTROL_AVAILABLE"), Math.Round(((unused / totel) * 100), 2), unused);
            }
            else
            {
                if (unused == 0 && used == 0)
                {
                    //表示容量未使用
                    this.unused.Visible = true;
                    lblUnused.Visible = true;
                    lblUsed.Visible = true;
                    this.used.Width = 0;
                    lblUsed.Text = string.Format("{0} ({1}%) {2}GB", Adapter.GetValue("GF_CONTROL_USED"), 0, used);
                    lblUnused.Text = string.Format("{0} ({1}%) {2}GB", Adapter.GetValue("GF_CONTROL_AVAILABLE"), 0, unused);
                }
                else
                {
                    // If totel is 0 while used and unused are both nonzero, neither branch below
                    // runs and the previous display stays as it was.
                    if (unused == 0 && used != 0)
                    {
                        //可用容量已使用
                        this.used.Width = panel1.Width;
                        this.unused.Visible = false;
                        lblUnused.Visible = false;
                        lblUsed.Visible = true;
                        lblUsed.Text = string.Format("{0} ({1}%) {2}GB", Adapter.GetValue("GF_CONTROL_USED"), 100, used);
                    }
                    if (used == 0 && unused != 0)
                    {
                        //表示容量未使用 (此時totel= unused)
                        this.used.Width = 0;
                        this.unused.Visible = true;
                        lblUnused.Visible = true;
                        lblUsed.Visible = false;
                        lblUnused.Text = string.Format("{0} ({1}%) {2}GB", Adapter.GetValue("GF_CONTROL_AVAILABLE"), 100, unused);
                    }
                }
            }
        }

        /// <summary>
        /// 用面板的寬度來代表整體size的寬度
        /// </summary>
        private void StorageManager_SizeChanged(object sender, EventArgs e)
        {
            // Each label gets half of panel2, so 538 pixels gives 269 each. The used bar's width
            // is recomputed from the amounts last given to SetProperties.
            panel1.Width = this.Width;
            panel2.Width = this.Width;
            lblUnused.Width = panel2.Width / 2;
            lblUsed.Width = panel2.Width / 2;
            if (_totel != 0 && _used != 0 && _unused != 0)
                used.Width = Convert.ToInt32(panel1.Width * (_used / _totel));
            else if (_unused == 0 && _used != 0)
                used.Width = panel1.Width;
        }
    }
}
