/*
 * Lets the user set a fisheye camera's mount and view mode, and sends each choice to an embedded
 * ViewControl. The layout combo box and the five picture buttons all go through
 * SetFisheyeStyleToViewControl. ChangeToEnable and ChangeToDisable redraw the buttons to match the
 * current mode. The field _type remembers the last view mode sent, so PlayFisyeye can restore it
 * after DisableFisyeye has forced the original view. The file also holds two small event-argument
 * classes for week-number clicks and property changes.
 */
using System;
using System.Dynamic;
using System.Windows.Forms;

using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.I18N;
using Veltario.NVR.Common.Types;
using Veltario.NVR.Common.Properties;
using System.Drawing;
namespace Veltario.NVR.Common.Controls
{
    public partial class FishEyeControl : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// Last view style sent to the view control. Mount values never overwrite it, so a layout
        /// change keeps the current view mode. It starts at 0 until a style is sent.
        /// </summary>
        private int _type = 0;
        /// <summary>
        /// Receives every mode change. The Load handler also adds it as a child control, so it must
        /// be set before the control loads.
        /// </summary>
        private ViewControl _vct;

        public ViewControl Vct
        {
            get { return _vct; }
            set { _vct = value; }
        }

        /// <summary>
        /// The ViewControl is stored only after the component and font setup. InitForm then fills
        /// the layout list and starts with every button disabled.
        /// </summary>
        public FishEyeControl(ViewControl vct)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            LoadLanguage();

            _vct = vct;

            InitForm();

        }

        private void InitForm()
        {
            pnlTop.BackColor = System.Drawing.Color.FromArgb(102, 102, 102);
            // The second argument is stored as the item's Value and later passed unchanged to
            // SetFisheyeMode when this layout is selected.
            cbbLayout.Items.Add(CreateLayoutBox(Adapter.GetValue("LBL_CEILING_MOUNT"), 7));
            cbbLayout.Items.Add(CreateLayoutBox(Adapter.GetValue("LBL_TABLE_FLOOR_MOUNT"), 6));
            cbbLayout.Items.Add(CreateLayoutBox(Adapter.GetValue("LBL_WALL_MOUNT"), 8));
            if (cbbLayout.Items.Count > 0) { cbbLayout.SelectedIndex = 0; }
            // The handler is attached only after index 0 is selected, so filling the list sends
            // nothing to the view control.
            cbbLayout.SelectedIndexChanged += new EventHandler(cbbLayout_SelectedIndexChanged);

            ChangeToDisable();
        }

        private ComboBoxItem CreateLayoutBox(string layoutStr, int layoutType)
        {
            return new ComboBoxItem()
            {
                Text = layoutStr,
                Value = layoutType
            };
        }

        /// <summary>
        /// Sets every control to its disabled image. Hover images are not used while the controls
        /// are disabled.
        /// </summary>
        private void ChangeToDisable()
        {
            cbbLayout.Enabled = false;
            ptb1Spot.Enabled = false;
            ptb2Spot.Enabled = false;
            ptb3Spot.Enabled = false;
            ptbSelected.Enabled = false;
            ptbOri.Enabled = false;

            ptb1Spot.InitializePictureButton(Resources.fiseye_360_disable);
            ptb2Spot.InitializePictureButton(Resources.fiseye_180_disable);
            ptb3Spot.InitializePictureButton(Resources.fiseye_90_disable);
            ptbSelected.InitializePictureButton(Resources.fiseye_select_disable);
            ptbOri.InitializePictureButton(Resources.fisheye_disable);
        }

        /// <summary>
        /// Resets every button to its normal image, then highlights only the one that matches
        /// fisheyeType. For example, WhiteBox180 highlights ptb2Spot. An unmatched value leaves
        /// every button normal.
        /// </summary>
        private void ChangeToEnable(int fisheyeType)
        {
            cbbLayout.Enabled = true;
            ptb1Spot.Enabled = true;
            ptb2Spot.Enabled = true;
            ptb3Spot.Enabled = true;
            ptbSelected.Enabled = true;
            ptbOri.Enabled = true;

            ptb1Spot.InitializePictureButton(Resources.fiseye_360_normal, Resources.fiseye_360_hover);
            ptb2Spot.InitializePictureButton(Resources.fiseye_180_normal, Resources.fiseye_180_hover);
            ptb3Spot.InitializePictureButton(Resources.fiseye_90_normal, Resources.fiseye_90_hover);
            ptbSelected.InitializePictureButton(Resources.fiseye_select_normal, Resources.fiseye_select_hover);
            ptbOri.InitializePictureButton(Resources.fisheye_normal, Resources.fisheye_hover);

            if (fisheyeType == (int)Constants.FisheyeType.WhiteBox360)
            {
                ptb1Spot.InitializePictureButton(Resources.fiseye_360_click, Resources.fiseye_360_hover);
            }
            else if (fisheyeType == (int)Constants.FisheyeType.WhiteBox180)
            {
                ptb2Spot.InitializePictureButton(Resources.fiseye_180_click, Resources.fiseye_180_hover);
            }
            else if (fisheyeType == (int)Constants.FisheyeType.WhiteBox90)
            {
                ptb3Spot.InitializePictureButton(Resources.fiseye_90_click, Resources.fiseye_90_hover);
            }
            else if (fisheyeType == (int)Constants.FisheyeType.AngleSelection)
            {
                ptbSelected.InitializePictureButton(Resources.fiseye_select_click, Resources.fiseye_select_hover);
            }
            else if (fisheyeType == (int)Constants.FisheyeType.AngleSelectionDefault)
            {
                ptbSelected.InitializePictureButton(Resources.fiseye_select_b_2, Resources.fiseye_select_hover);
            }
            else if (fisheyeType == (int)Constants.FisheyeType.Ori)
            {
                ptbOri.InitializePictureButton(Resources.fisheye_click, Resources.fisheye_hover);
            }

            // Any mode other than angle selection resets the select button's Tag to
            // AngleSelectionDefault, so its next click flips to AngleSelection.
            if (fisheyeType != (int)Constants.FisheyeType.AngleSelectionDefault && fisheyeType != (int)Constants.FisheyeType.AngleSelection)
            {
                ptbSelected.Tag = ((int)Constants.FisheyeType.AngleSelectionDefault).ToString();
            }
        }

        private void SetFisheyeStyleToViewControl(int style)
        {
            try
            {
                if (_vct != null)
                {
                    int style2 = style;
                    // The view control never receives AngleSelection, because it is turned into
                    // AngleSelectionDefault here. _type still records the untranslated style.
                    if (style2 == (int)Constants.FisheyeType.AngleSelection)
                        style2 = (int)Constants.FisheyeType.AngleSelectionDefault;
                    Outputer.WriteLine("[Alex.Lin@FishEyeControl@SetFisheyeStyleToViewControl]", "Mode {0}", style2);
                    _vct.SetFisheyeMode((ushort)style2);
                    // Only non-mount styles are remembered. Sending Wall, for example, leaves
                    // _type at the last view mode.
                    if (!(style == (int)Constants.FisheyeType.Ceilling
                        || style == (int)Constants.FisheyeType.Desktop
                        || style == (int)Constants.FisheyeType.Wall))
                    {
                        _type = style;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the view control are logged and swallowed. In that case _type keeps
                // its old value.
                Outputer.WriteLine("[Alex.Lin@FishEyeControl@SetFisheyeStyleToViewControl]", ex);
            }
        }

        public void LoadLanguage()
        {
        }

        /// <summary>
        /// Detaching first means later changes to the combo box send nothing. The view is then
        /// returned to the original mode.
        /// </summary>
        public void CloseThis()
        {
            cbbLayout.SelectedIndexChanged -= new EventHandler(cbbLayout_SelectedIndexChanged);
            SetFisheyeStyleToViewControl((int)Constants.FisheyeType.Ori);
        }

        public void DisableFisyeye()
        {
            // Selects the first layout without firing the handler, so no mount value is sent.
            cbbLayout.SelectedIndexChanged -= new EventHandler(cbbLayout_SelectedIndexChanged);
            if (cbbLayout.Items.Count > 0) { cbbLayout.SelectedIndex = 0; }
            cbbLayout.SelectedIndexChanged += new EventHandler(cbbLayout_SelectedIndexChanged);

            // ChangeToEnable runs first to reset the select button's Tag. ChangeToDisable then
            // replaces all images with disabled ones.
            ChangeToEnable((int)Constants.FisheyeType.Ori);
            ChangeToDisable();

            int lastType = _type;
            SetFisheyeStyleToViewControl((int)Constants.FisheyeType.Ori);
            _type = lastType;
        }

        /// <summary>
        /// Re-enables the buttons and resends whichever view mode _type last recorded.
        /// </summary>
        public void PlayFisyeye()
        {
            ChangeToEnable(_type);
            SetFisheyeStyleToViewControl(_type);
        }

        private void FishEyeControl_Load(object sender, EventArgs e)
        {
            base.Controls.Add(_vct);
            // Index 0 puts the view control at the front of the z-order, above pnlTop.
            base.Controls.SetChildIndex(_vct, 0);
        }

        private void cbbLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxItem item = cbbLayout.SelectedItem as ComboBoxItem;
            if (item != null)
            {
                // Value comes from CreateLayoutBox, so it is one of the ints added in InitForm.
                int value = Convert.ToInt32(item.Value);
                SetFisheyeStyleToViewControl(value);
            }
        }

        private void FisheyeStyle_Click(object sender, EventArgs e)
        {
            Veltario.NVR.CommonLibrary.Controls.PictureButton btn = sender as Veltario.NVR.CommonLibrary.Controls.PictureButton;
            // The sender must be a PictureButton whose Tag holds an integer string, otherwise this
            // line throws.
            int type = Convert.ToInt32(btn.Tag.ToString());
        
            int style = type;
            // Each click on the select button flips its Tag between the two angle-selection
            // values. From AngleSelectionDefault, a click gives AngleSelection and the click
            // image. The next click gives AngleSelectionDefault and the alternate image. Both send
            // AngleSelectionDefault.
            if (type == (int)Constants.FisheyeType.AngleSelection)
            {
                style = (int)Constants.FisheyeType.AngleSelectionDefault;
                btn.Tag = style.ToString();
            }
            else if (type == (int)Constants.FisheyeType.AngleSelectionDefault)
            {
                style = (int)Constants.FisheyeType.AngleSelection;
                btn.Tag = style.ToString();
            }

            ChangeToEnable(style);
            SetFisheyeStyleToViewControl(style);

            // The current mount is sent again after the view mode. This also runs when the view
            // mode change failed.
            ComboBoxItem item = cbbLayout.SelectedItem as ComboBoxItem;
            if (item != null)
            {
                int value = Convert.ToInt32(item.Value);
                SetFisheyeStyleToViewControl(value);
            }
        }
    }
    /// <summary>
    /// The parameterless form gives week 0 with the left mouse button.
    /// </summary>
    public class WeeknumberClickEventArgs : EventArgs
    {
        private int m_week;
        private MouseButtons m_button;

        public WeeknumberClickEventArgs() { m_button = MouseButtons.Left; }
        public WeeknumberClickEventArgs(int week, MouseButtons button)
        {
            m_week = week;
            m_button = button;
        }
        public int Week { get { return (m_week); } }
        public MouseButtons Button { get { return (m_button); } }
    }	// WeeknumberClickEventArgs

    public class WeeknumberPropertyEventArgs : EventArgs
    {
        private mcWeeknumberProperty m_property;

        /// <summary>
        /// The parameterless form defaults to BorderColor.
        /// </summary>
        public WeeknumberPropertyEventArgs() { m_property = mcWeeknumberProperty.BorderColor; }
        public WeeknumberPropertyEventArgs(mcWeeknumberProperty property) { m_property = property; }
        public mcWeeknumberProperty Property { get { return (m_property); } }
    }	// WeeknumberPropertyEventArgs
}
