/*
 * A dialog that reads brightness, saturation, contrast and hue from a ViewControl, applies each
 * slider move to it at once, and puts back the values read at load when the dialog closes without
 * OK. GetEffectData fills sliders and labels from the view control and, on the first read, stores
 * a snapshot in _enhanceVideoInfor. SetEffectData sends one value and, if the control refuses it,
 * moves the slider back to the last accepted number. A value of -9999 marks a setting that could
 * not be read; its slider is disabled and restoring it does nothing.
 */
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.I18N;
using System.Windows.Forms;



namespace Veltario.NVR.Common.Forms
{
    public partial class VideoWindow : ModuleBase, ILoadLanguage
    {
        #region Constant
        /// <summary>
        /// Effect codes passed to Get/SetEnhanceVideoSetting; only 4 to 7 are used here, and they
        /// match the Tag strings of the four trackbars.
        /// </summary>
        private const ushort GRAY_SCALE = 1;
        private const ushort VISIBILITY = 2;
        private const ushort SHARPEN = 3;
        private const ushort CONTRAST = 4;
        private const ushort BRIGHTNESS = 5;
        private const ushort HUE = 6;
        private const ushort SATURATION = 7;
        #endregion Constant
        #region Field
        private ViewControl _vct;
        /// <summary>
        /// Snapshot of the values read at load, used as the restore source on Cancel or close;
        /// -9999 in a field means that setting was unreadable.
        /// </summary>
        private EnhanceVideoInfor _enhanceVideoInfor = new EnhanceVideoInfor();
        #endregion Field

        #region Constructor
        /// <summary>
        /// The view control is only used from Load onward, so it must not be null by then.
        /// </summary>
        public VideoWindow(ViewControl vct)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            _vct = vct;
        }
        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// With isDefault true, the sliders are refreshed but the snapshot is left alone, so a
        /// later Cancel still returns to the load-time values.
        /// </summary>
        private void GetEffectData(bool isDefault)
        {
            int ret;
            float brightness = 0;
            float saturation = 0;
            float contrast = 0;
            float hue = 0;

            // A return of 0 means success; the value is truncated to int and must fall in the
            // slider's 0 to 100 range, or setting Value throws.
            ret = _vct.GetEnhanceVideoSetting(ref brightness, BRIGHTNESS);
            Outputer.WriteLog("[TOM.REED]", "GetEnhanceVideoSetting({0}, {1}) ret -> {2}", brightness, "BRIGHTNESS", ret);
            if (ret == 0)
            {
                tkbBright.Value = (int)brightness;
                lblBrightness.Text = ((int)brightness).ToString();
            }
            else
            {
                // Sentinel for "unreadable"; disabling the slider keeps the user from sending
                // values for it.
                brightness = -9999;
                tkbBright.Enabled = false;
            }

            ret = _vct.GetEnhanceVideoSetting(ref saturation, SATURATION);
            Outputer.WriteLog("[TOM.REED]", "GetEnhanceVideoSetting({0}, {1}) ret -> {2}", saturation, "SATURATION", ret);
            if (ret == 0)
            {
                tkbSaturation.Value = (int)saturation;
                lblSaturation.Text = ((int)saturation).ToString();
            }
            else
            {
                saturation = -9999;
                tkbSaturation.Enabled = false;
            }

            ret = _vct.GetEnhanceVideoSetting(ref contrast, CONTRAST);
            Outputer.WriteLog("[TOM.REED]", "GetEnhanceVideoSetting({0}, {1}) ret -> {2}", contrast, "CONTRAST", ret);
            if (ret == 0)
            {
                tkbContrast.Value = (int)contrast;
                lblContrast.Text = ((int)contrast).ToString();
            }
            else
            {
                contrast = -9999;
                tkbContrast.Enabled = false;
            }

            ret = _vct.GetEnhanceVideoSetting(ref hue, HUE);
            Outputer.WriteLog("[TOM.REED]", "GetEnhanceVideoSetting({0}, {1}) ret -> {2}", hue, "HUE", ret);
            if (ret == 0)
            {
                tkbHue.Value = (int)hue;
                lblHue.Text = ((int)hue).ToString();
            }
            else
            {
                hue = -9999;
                tkbHue.Enabled = false;
            }

            // Only the first read fills the snapshot.
            if (!isDefault)
            {
                _enhanceVideoInfor.Brightness = brightness;
                _enhanceVideoInfor.Saturation = saturation;
                _enhanceVideoInfor.Contrast = contrast;
                _enhanceVideoInfor.Hue = hue;
            }


            // If all four reads failed, show message 1512 and cancel; FormClosing then calls
            // SetEffectData with four -9999 values, each of which is skipped.
            if (brightness == -9999 &&
                saturation == -9999 &&
                contrast == -9999 &&
                hue == -9999)
            {
                AlarmBox.Show(1512);
                this.DialogResult = DialogResult.Cancel;
            }

        }

        private void SetEffectData(ushort effectType, float value)
        {
            // Skips unreadable settings, so restoring a setting that never loaded makes no call.
            if (value != -9999)
            {
                Label lblValue;
                TrackBar tkbValue;
                float oldValue;

                switch (effectType)
                {
                    case BRIGHTNESS:
                        lblValue = this.lblBrightness;
                        tkbValue = this.tkbBright;
                        oldValue = _enhanceVideoInfor.Brightness;
                        break;
                    case SATURATION:
                        lblValue = this.lblSaturation;
                        tkbValue = this.tkbSaturation;
                        oldValue = _enhanceVideoInfor.Saturation;
                        break;
                    case CONTRAST:
                        lblValue = this.lblContrast;
                        tkbValue = this.tkbContrast;
                        oldValue = _enhanceVideoInfor.Contrast;
                        break;
                    case HUE:
                        lblValue = this.lblHue;
                        tkbValue = this.tkbHue;
                        oldValue = _enhanceVideoInfor.Hue;
                        break;
                    // Codes 1 to 3 and any unknown code return without calling the view control.
                    default:
                        return;
                }

                // On success the label copies the slider position, not value; on failure a setting
                // that was readable at load gets its slider set back to the label's number, e.g.
                // label 60, drag to 70, refused, slider returns to 60.
                int ret = _vct.SetEnhanceVideoSetting(value, effectType);
                int lastValue;
                if (ret == 0)
                    lblValue.Text = tkbValue.Value.ToString();
                else if (oldValue != -9999 && int.TryParse(lblValue.Text, out lastValue))
                    tkbValue.Value = lastValue;
            }
        }
        #endregion Private Methods

        #region event
        /// <summary>
        /// Settings are read before captions are localized.
        /// </summary>
        private void VideoWindow_Load(object sender, System.EventArgs e)
        {
            GetEffectData(false);
            LoadLanguage();
        }

        /// <summary>
        /// Restores the snapshot for any close other than OK, including the title-bar close box.
        /// </summary>
        private void VideoWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                SetEffectData(BRIGHTNESS, _enhanceVideoInfor.Brightness);
                SetEffectData(CONTRAST, _enhanceVideoInfor.Contrast);
                SetEffectData(HUE, _enhanceVideoInfor.Hue);
                SetEffectData(SATURATION, _enhanceVideoInfor.Saturation);
            }
        }
        /// <summary>
        /// OK leaves the live values in place; FormClosing sees OK and skips the restore.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Restores the snapshot, then closes through DialogResult; FormClosing runs the same
        /// restore again.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            SetEffectData(BRIGHTNESS, _enhanceVideoInfor.Brightness);
            SetEffectData(CONTRAST, _enhanceVideoInfor.Contrast);
            SetEffectData(HUE, _enhanceVideoInfor.Hue);
            SetEffectData(SATURATION, _enhanceVideoInfor.Saturation);
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Each scroll step is sent to the view control at once, giving a live preview.
        /// </summary>
        private void tkbBright_Scroll(object sender, System.EventArgs e)
        {
            SetEffectData(BRIGHTNESS, tkbBright.Value);
        }

        private void tkbSaturation_Scroll(object sender, System.EventArgs e)
        {
            SetEffectData(SATURATION, tkbSaturation.Value);
        }

        private void tkbContrast_Scroll(object sender, System.EventArgs e)
        {
            SetEffectData(CONTRAST, tkbContrast.Value);
        }

        private void tkbHue_Scroll(object sender, System.EventArgs e)
        {
            SetEffectData(HUE, tkbHue.Value);
        }

        /// <summary>
        /// -1000 asks for the default of each setting; the actual values are then read back so
        /// sliders and labels show them.
        /// </summary>
        private void btnDefault_Click(object sender, System.EventArgs e)
        {
            SetEffectData(BRIGHTNESS, -1000 /*default value*/);
            SetEffectData(SATURATION, -1000 /*default value*/);
            SetEffectData(CONTRAST, -1000 /*default value*/);
            SetEffectData(HUE, -1000 /*default value*/);
            GetEffectData(true);
        }
        #endregion event

        #region ILoadLanguage
        /// <summary>
        /// Replaces the designer's English captions with strings looked up by key; the sliders'
        /// number labels keep their own values.
        /// </summary>
        public void LoadLanguage()
        {
            this.Text = Adapter.GetValue("LI_TMI_CAMERAIAMGE_SETTING");
            this.gpbEnhance.Text = Adapter.GetValue("SY_GPB_ENHANCE");
            this.capBrightness.Text = Adapter.GetValue("GF_CONTROL_BRIGHTNESS");
            this.capSaturation.Text = Adapter.GetValue("GF_CONTROL_SATURATION");
            this.capContrast.Text = Adapter.GetValue("GF_CONTROL_CONTRAST");
            this.capHue.Text = Adapter.GetValue("GF_CONTROL_HUE");
            this.btnDefault.Text = Adapter.GetValue("GF_CONTROL_DEFAULT");
            this.btnOk.Text = Adapter.GetValue("GF_CONTROL_OK");
            this.btnCancel.Text = Adapter.GetValue("GF_CONTROL_CANCEL");
        }
        #endregion ILoadLanguage

    }
}
