using System;
using System.Drawing;
using System.Windows.Forms;

using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Utility;


namespace Veltario.NVR.Common.Forms
{
    public partial class MultiMonitorInOneFloatForm : ModuleBase
    {
        /// <summary>
        /// The view control may be null; when it is, resizing the window does nothing beyond the
        /// form's own layout.
        /// </summary>
        private ViewControl _vct;
        public MultiMonitorInOneFloatForm(ViewControl vct)
        {
            InitializeComponent();
            _vct = vct;
            InitForm();
        }

        /// <summary>
        /// The text stays on screen until HideOSD clears it.
        /// </summary>
        public void ShowOSD(string osd)
        {
            this.lblOSD.Text = osd;
            lblOSD.Visible = true;
        }

        public void HideOSD()
        {
            this.lblOSD.Text = "";
            lblOSD.Visible = false;
        }
        private void MultiMonitorInOneFloatForm_SizeChanged(object sender, EventArgs e)
        {
            if (_vct != null)
            {
                _vct.UpdateVideoOutput();
            }
        }

        private void lblOSD_SizeChanged(object sender, EventArgs e)
        {
            LocationOSD();
        }

        /// <summary>
        /// This runs after InitializeComponent, so the white colour and bold Tahoma 9 font set here
        /// replace the designer's label settings.
        /// </summary>
        private void InitForm()
        {
            lblOSD.ForeColor =Color.FromArgb(255,255 , 255);
            lblOSD.Font = new Font("Tahoma", 9,FontStyle.Bold);
        }

        /// <summary>
        /// Only the vertical position is set here; the label's left and right anchors handle the
        /// width. With the designer sizes, (316 - 14) / 2 gives a top of 151.
        /// </summary>
        private void LocationOSD()
        {
            lblOSD.Top = (this.Height - lblOSD.Height) / 2;
        }


    }
}
