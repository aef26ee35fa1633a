/*
 * Shows a narrow black strip holding one picture button that draws a left- or right-pointing arrow
 * and stays centred vertically as the strip resizes. ArrowAspect sets the starting direction, and
 * the Load handler installs the matching image pair. Each click on the button flips the direction,
 * swaps the images and then raises the strip's own Click, so handlers read the new CurrentAspect.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Controls
{
    public partial class SplitStrip : UserControl, ILoadLanguage
    {
        /// <summary>
        /// Direction set through ArrowAspect; it only seeds _currentAspect.
        /// </summary>
        private AspectType _arrowAspect = AspectType.None;

        /// <summary>
        /// Direction shown now; it is replaced whenever ArrowAspect is set and toggled by each
        /// button click.
        /// </summary>
        private AspectType _currentAspect = AspectType.None;

        public SplitStrip()
        {
            InitializeComponent();

            Utility.FontUtil.InitFont(this);
        }

        #region BROWSABLE PROPERTIES

        [Browsable(true)]
        public AspectType ArrowAspect
        {
            get
            {
                return _arrowAspect;
            }
            set
            {
                _arrowAspect = value;
                // Images are not refreshed here; they follow _currentAspect only in the Load
                // handler and on each click.
                _currentAspect = _arrowAspect;
            }
        }
        #endregion

        #region DYNAMIC PROPERTIES

        public AspectType CurrentAspect
        {
            get
            {
                return _currentAspect;
            }
        }
        #endregion

        #region ILoadLanguage Members

        public void LoadLanguage()
        {
        }

        #endregion

        #region ON USER INTERACTIONS

        private void SplitStrip_Load(object sender, EventArgs e)
        {
            // Any aspect other than Left, None included, selects the right-pointing images.
            Bitmap image1 = _currentAspect == AspectType.Left ? Properties.Resources.ss_left1 : Properties.Resources.ss_right1;
            Bitmap image2 = _currentAspect == AspectType.Left ? Properties.Resources.ss_left2 : Properties.Resources.ss_right2;
            ptbSplit.InitializePictureButton(image1, image2);

            UpdateSplitButtonLocation();
        }

        private void SplitStrip_SizeChanged(object sender, EventArgs e)
        {
            UpdateSplitButtonLocation();
        }

        private void ptbSplit_Click(object sender, EventArgs e)
        {
            // Left becomes Right and every other value becomes Left, so a strip starting at None
            // shows the left images after its first click.
            _currentAspect = _currentAspect == AspectType.Left ? AspectType.Right : AspectType.Left;
            Bitmap image1 = _currentAspect == AspectType.Left ? Properties.Resources.ss_left1 : Properties.Resources.ss_right1;
            Bitmap image2 = _currentAspect == AspectType.Left ? Properties.Resources.ss_left2 : Properties.Resources.ss_right2;
            ptbSplit.InitializePictureButton(image1, image2);

            OnClick(e);
        }

        #endregion

        #region PRIVATE FUNCTION

        private void UpdateSplitButtonLocation()
        {
            int x = ptbSplit.Location.X;
            // Keeps the designer's x and centres vertically with integer division: a 200 high
            // strip and a 153 high button give y = 23.
            int y = (this.Height - ptbSplit.Height) / 2;

            ptbSplit.Location = new Point(x, y);
        }

        #endregion
    }
}
