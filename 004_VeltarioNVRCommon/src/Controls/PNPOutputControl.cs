/*
 * A picture-in-picture cell: the window inside a secondary video tile that the main tile draws
 * the chosen part of its picture into (its OutputHandle goes to SetVideoOutput), with a focus
 * border and a line of OSD text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Controls
{
    public partial class PNPOutputControl : ModuleBase
    {
        private readonly Label _osd = new Label();
        private readonly ViewControl _vct;

        public PNPOutputControl(ViewControl vct)
        {
            _vct = vct;
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.Black;
            _osd.Dock = DockStyle.Bottom;
            _osd.ForeColor = Color.Yellow;
            _osd.Visible = false;
            Controls.Add(_osd);
        }

        /// <summary>
        /// The window that the main tile's picture part is drawn into.
        /// </summary>
        public IntPtr OutputHandle
        {
            get { return Handle; }
        }

        public void ShowBorder()
        {
            Padding = new Padding(1);
            BackColor = Color.Yellow;
        }

        public void HideBorder()
        {
            Padding = new Padding(0);
            BackColor = Color.Black;
        }

        public void ShowOSD(string message)
        {
            _osd.Text = message;
            _osd.Visible = true;
        }

        public void HideOSD()
        {
            _osd.Text = string.Empty;
            _osd.Visible = false;
        }
    }
}
