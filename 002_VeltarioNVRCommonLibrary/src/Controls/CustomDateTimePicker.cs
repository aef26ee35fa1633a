using System;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Biz;

namespace Veltario.NVR.CommonLibrary.Controls
{
	public class CustomDateTimePicker : DateTimePicker
    {
        private System.Windows.Forms.PictureBox ptbBoxKeyboard;
        private bool _showKeyPic = true;
        private bool _openKeyboardForReadOnly = false;

        #region public property
        public bool ShowKeyPic
        {
            get { return this._showKeyPic; }
            set
            {
                this._showKeyPic = value;
                this.ChangePicStatus();
            }
        }

        public new bool Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;
                this.ChangePicStatus();
            }
        }

        public bool OpenKeyboardReadOnly
        {
            get { return this._openKeyboardForReadOnly; }
            set
            {
                this._openKeyboardForReadOnly = value;
                this.ChangePicStatus();
            }
        }

        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                this.ChangePicStatus();
            }
        }

        private Control _focusControl = null;

        public Control FocusControl
        {
            get { return _focusControl; }
            set { _focusControl = value; }
        }
        #endregion

        #region constructor
        public CustomDateTimePicker()
        {
            this.InitializeComponent();
            this.LocationPosition();            
            this.SizeChanged += new EventHandler(this.CustomerTextBox_SizeChanged);
            this.LocationChanged += new EventHandler(this.CustomTextBox_LocationChanged);
            this.VisibleChanged += new EventHandler(this.CustomTextBox_VisibleChanged);
            this.ChangePicStatus();
        }
        #endregion

        #region dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.SizeChanged -= new EventHandler(this.CustomerTextBox_SizeChanged);
                this.LocationChanged -= new EventHandler(this.CustomTextBox_LocationChanged);
                if (this.ptbBoxKeyboard != null)
                {
                    this.ptbBoxKeyboard.Click -= new EventHandler(this.ptbBoxKeyboard_Click);
                    this.ptbBoxKeyboard.MouseEnter -= new EventHandler(this.ptbBoxKeyboard_MouseEnter);
                    this.ptbBoxKeyboard.MouseLeave -= new EventHandler(this.ptbBoxKeyboard_MouseLeave);
                    this.VisibleChanged -= new EventHandler(this.CustomTextBox_VisibleChanged);
                    if (this.ptbBoxKeyboard.Image != null)
                    {
                        this.ptbBoxKeyboard.Image.Dispose();
                    }
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region event listener
        #region control event listener
        private void CustomerTextBox_SizeChanged(object sender, EventArgs e)
        {
            this.LocationPosition();
        }

        private void CustomTextBox_LocationChanged(object sender, EventArgs e)
        {
            this.LocationPosition();
        }

        private void CustomTextBox_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.LocationPosition();
                this.ChangePicStatus();
            }
        }
        #endregion

        #region pic event listener
        private void ptbBoxKeyboard_Click(object sender, EventArgs e)
        {
            string filePath = string.Format(@"{0}\{1}", Application.StartupPath, CommonConst.KEYBOARD);
            int iHwnd = OSUtil.OpenKeyboard(filePath);
            OSUtil.LocationKeyboardOnScreen(iHwnd, this);
            if (_focusControl != null) _focusControl.Focus(); else this.Focus();
        }

        private void ptbBoxKeyboard_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ptbBoxKeyboard_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
        }
        #endregion
        #endregion

        #region private method
        private void InitializeComponent()
        {
            this.ptbBoxKeyboard = new System.Windows.Forms.PictureBox();	
			this.SuspendLayout();
			// 
			// ptbBoxKeyboard
			// 
			this.ptbBoxKeyboard.Location = new System.Drawing.Point(this.Width - this.ptbBoxKeyboard.Width, 0);
			this.ptbBoxKeyboard.Size = new System.Drawing.Size(20, this.Height);
			this.ptbBoxKeyboard.TabIndex = 0;
			this.ptbBoxKeyboard.Image = Veltario.NVR.CommonLibrary.Properties.Resources.keyboard;
			this.ptbBoxKeyboard.Click += new EventHandler(this.ptbBoxKeyboard_Click);
            this.ptbBoxKeyboard.MouseEnter += new EventHandler(this.ptbBoxKeyboard_MouseEnter);
            this.ptbBoxKeyboard.MouseLeave += new EventHandler(this.ptbBoxKeyboard_MouseLeave);            
            this.ResumeLayout(false);
        }	

        private void ChangePicStatus()
        {
        }
        #endregion

        #region public method
        public void LocationPosition()
        {
            Control parentControl = this.Parent;
            if (parentControl != null)
            {
                int x= this.Width + this.Left + 5;
                int y = this.Top + (this.Height - this.ptbBoxKeyboard.Height) / 2;
                this.ptbBoxKeyboard.Location = new Point(x,y);
                parentControl.Controls.Add(this.ptbBoxKeyboard);
            }
        }
        #endregion

        #region override
        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLog("[Ken.Ito]", ex);
            }
        }
        #endregion
    }
}
