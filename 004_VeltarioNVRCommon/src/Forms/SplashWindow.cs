using System;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.VersionManager;

namespace Veltario.NVR.Common.Forms {
    public partial class SplashWindow : ModuleBase, ILoadLanguage {
        #region Private
        /// <summary>
        /// Updates the load message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void UpdateLoadMessage(String message) {
            lblBuffer.Text = message;
        }

        /// <summary>
        /// Handles the Load event of the SplashWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SplashWindow_Load(object sender, EventArgs e) {
            lblSeries.ForeColor = System.Drawing.Color.FromArgb(0, 67, 132);
            lblProduct.ForeColor = System.Drawing.Color.FromArgb(0, 67, 132);
            lblEdition.ForeColor = System.Drawing.Color.FromArgb(0, 67, 132);
            lblVersionNum.ForeColor = System.Drawing.Color.FromArgb(0, 67, 132);
            lblVersion.ForeColor = System.Drawing.Color.FromArgb(0, 67, 132);
            if (Environments.ProductType == ProductType.ClientStation)
                lblSeries.Text = "Client Station";
            else if (Environments.ProductType == ProductType.MatrixSlave)
                lblSeries.Text = "Matrix Slave";
            lblProduct.Text = String.Empty;
            lblEdition.Text = String.Empty;
            lblVersionNum.Text = Environments.VersionNum + Environments.ProductBuildDate;
            LoadLanguage();
        }

        /// <summary>
        /// Handles the SizeChanged event of the lblSeries control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lblSeries_SizeChanged(object sender, EventArgs e) {
            int x = lblSeries.Location.X + lblSeries.Width + 6;
            int y = lblProduct.Location.Y;
            lblProduct.Location = new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// Handles the SizeChanged event of the lblProduct control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lblProduct_SizeChanged(object sender, EventArgs e) {
            int x = lblProduct.Location.X + lblProduct.Width + 6;
            int y = lblEdition.Location.Y;
            lblEdition.Location = new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// Handles the SizeChanged event of the lblVersion control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lblVersion_SizeChanged(object sender, EventArgs e) {
            int x = lblVersion.Location.X + lblVersion.Width + 6;
            int y = lblVersionNum.Location.Y;
            lblVersionNum.Location = new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// Handles the TextChanged event of the lblBuffer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lblBuffer_TextChanged(object sender, EventArgs e) {
            lblBuffer.Refresh();
        }

        /// <summary>
        /// Handles the FormClosing event of the SplashWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void SplashWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            GCUtil.DisposeControl(this);
        }

        #endregion

        #region ILoadLanguage Members

        /// <summary>
        /// Loads the language.
        /// </summary>
        public void LoadLanguage() {
            if (VersionInfor.NoBrand) {
                this.lblCopyRight.Visible = false;
            }
            this.lblVersion.Text = Veltario.NVR.I18N.Adapter.GetComboValue("GF_CONTROL_VERSION", "GF_SYM_COLON");
            this.lblCopyRight.Text = Veltario.NVR.I18N.Adapter.GetFormatValue("SY_LBL_COPYRIGHT", "1999-2013");
            this.lblAbout.Text = Veltario.NVR.I18N.Adapter.GetValue("SY_LBL_ABOUT");
        }
        #endregion
    }
}
