using System;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.CommonLibrary.Controls
{
    /// <summary>
    /// A text box with a keyboard picture beside it (in its parent, to its right, as CustomDateTimePicker
    /// places its own): a click on the picture opens the on-screen keyboard under the box and gives the
    /// focus to FocusControl, or to the box. The picture shows while ShowKeyPic is set and the box is
    /// visible and enabled, and for a read-only box only with OpenKeyboardReadOnly.
    /// </summary>
    public class CustomTextBox : TextBox
    {
        private readonly PictureBox ptbBoxKeyboard = new PictureBox();
        private bool _showKeyPic = true;
        private bool _openKeyboardForReadOnly = false;

        public CustomTextBox()
        {
            ptbBoxKeyboard.Size = new Size(20, Height);
            ptbBoxKeyboard.SizeMode = PictureBoxSizeMode.CenterImage;
            ptbBoxKeyboard.Image = Properties.Resources.keyboard;
            ptbBoxKeyboard.Cursor = Cursors.Hand;
            ptbBoxKeyboard.Click += new EventHandler(ptbBoxKeyboard_Click);
            EventHandler relocate = (sender, e) => LocationPosition();
            SizeChanged += relocate;
            LocationChanged += relocate;
            ParentChanged += relocate;
            VisibleChanged += (sender, e) => ChangePicStatus();
            EnabledChanged += (sender, e) => ChangePicStatus();
            ReadOnlyChanged += (sender, e) => ChangePicStatus();
        }

        public bool ShowKeyPic
        {
            get { return _showKeyPic; }
            set { _showKeyPic = value; ChangePicStatus(); }
        }

        public bool OpenKeyboardReadOnly
        {
            get { return _openKeyboardForReadOnly; }
            set { _openKeyboardForReadOnly = value; ChangePicStatus(); }
        }

        public Control FocusControl { get; set; }

        public void LocationPosition()
        {
            if (Parent == null) return;
            ptbBoxKeyboard.Location = new Point(Right + 5, Top + (Height - ptbBoxKeyboard.Height) / 2);
            if (ptbBoxKeyboard.Parent != Parent) Parent.Controls.Add(ptbBoxKeyboard);
            ChangePicStatus();
        }

        private void ChangePicStatus()
        {
            ptbBoxKeyboard.Visible = _showKeyPic && Visible && Enabled && (!ReadOnly || _openKeyboardForReadOnly);
        }

        private void ptbBoxKeyboard_Click(object sender, EventArgs e)
        {
            int hwnd = OSUtil.OpenKeyboard(string.Format(@"{0}\{1}", Application.StartupPath, CommonConst.KEYBOARD));
            OSUtil.LocationKeyboardOnScreen(hwnd, this);
            (FocusControl ?? this).Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) ptbBoxKeyboard.Dispose();
            base.Dispose(disposing);
        }
    }
}
