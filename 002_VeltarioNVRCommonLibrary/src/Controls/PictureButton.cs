using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.CommonLibrary.Controls
{
    /// <summary>
    /// Custom PictureButton for SS2
    /// </summary>
    [ToolboxBitmap(typeof(PictureBox))]
    public class PictureButton : PictureBox
    {
        /// <summary>
        /// Store normal,hover,down pictures
        /// </summary>
        private Dictionary<ButtonStateType, Bitmap> _images =
            new Dictionary<ButtonStateType, Bitmap>();
        
        /// <summary>
        /// Store normal,hover,down backgroundimages
        /// </summary>
        private Dictionary<ButtonStateType, Bitmap> _bgImages =
            new Dictionary<ButtonStateType, Bitmap>();

        /// <summary>
        /// The tooltip for the control
        /// </summary>
        private ToolTip _ttp = new ToolTip();

        /// <summary>
        /// The tooltip text
        /// </summary>
        private string _tip = string.Empty;

        /// <summary>
        /// Check button is checked or not
        /// </summary>
        private bool _clicked = false;        

        #region [ Constructors ]

        /// <summary>
        /// Constructor
        /// </summary>
        public PictureButton()
        {
           
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Get、Set the picturebutton 
        /// </summary>
        public bool Clicked
        {
            get { return _clicked; }
            set 
            {
                if (_clicked != value)
                {
                    _clicked = value;
                    
                    Bitmap image;
                    if (_clicked)
                    {
                        if(_images.TryGetValue(ButtonStateType.Down, out image))
                            this.Image = image;
                        if (_bgImages.TryGetValue(ButtonStateType.Down, out image))
                            this.BackgroundImage = image;
                    }
                    else
                    {
                        if (_images.TryGetValue(ButtonStateType.Normal, out image))
                            this.Image = image;
                        if (_bgImages.TryGetValue(ButtonStateType.Normal, out image))
                            this.BackgroundImage = image;
                    }
                }
            }
        }

        #endregion

        #region [ Public Methods ]

        public void InitializePictureButton(Bitmap normalPicture)
        {
            InitializeControl();
            _images.Add(ButtonStateType.Normal, normalPicture);
            this.Image = normalPicture;
        }

        public void InitializePictureButton(Bitmap normalPicture, Bitmap hoverPicture)
        {
            InitializeControl();
            _images.Add(ButtonStateType.Normal, normalPicture);
            _images.Add(ButtonStateType.Hover, hoverPicture);
            this.Image = normalPicture;
        }

        public void InitializePictureButton(Bitmap normalPicture, Bitmap hoverPicture, Bitmap downPicture)
        {
            InitializeControl();
            _images.Add(ButtonStateType.Normal, normalPicture);
            _images.Add(ButtonStateType.Hover, hoverPicture);
            _images.Add(ButtonStateType.Down, downPicture);
            this.Image = normalPicture;
        }

        public void InitializePictureButton(Bitmap normalPicture, string tip)
        {
            InitializeControl();
            _images.Add(ButtonStateType.Normal, normalPicture);
            this.Image = normalPicture;
            _ttp.SetToolTip(this, tip);
        }

        public void InitializePictureButton(Bitmap normalPicture, Bitmap hoverPicture, string tip)
        {
            InitializeControl();
            _images.Clear();
            _images.Add(ButtonStateType.Normal, normalPicture);
            _images.Add(ButtonStateType.Hover, hoverPicture);
            this.Image = normalPicture;
            _ttp.SetToolTip(this, tip);
        }

        public void InitializePictureButton(Bitmap normalPicture, Bitmap hoverPicture, Bitmap downPicture, string tip)
        {
            InitializeControl();
            _images.Add(ButtonStateType.Normal, normalPicture);
            _images.Add(ButtonStateType.Hover, hoverPicture);
            _images.Add(ButtonStateType.Down, downPicture);
            this.Image = normalPicture;
            _ttp.SetToolTip(this, tip);
        }

        /// <summary>
        /// Define up to three background pictures for normal, down, hover
        /// </summary>
        /// <param name="pictures"></param>
        public void LoadBackGroundImage(params Bitmap[] pictures)
        {
            int count = pictures.Length;
            //one to three param
            if (count > 0 && count < 4)
            {
                for (int i = 0; i < count; i++)
                {
                    switch (i)
                    {
                        case 0://normal
                            _bgImages.Add(ButtonStateType.Normal, pictures[i]);
                            break;
                        case 1://down
                            _bgImages.Add(ButtonStateType.Down, pictures[i]);
                            break;
                        case 2://hover
                            _bgImages.Add(ButtonStateType.Hover, pictures[i]);
                            break;                      
                    }
                }
            }
        }

        public void LoadDiabledImage(Bitmap disablePicture)
        {
            _images.Add(ButtonStateType.Disabled, disablePicture);
        }

        public void LoadDialbedBackGroundImage(Bitmap disablePicture)
        {
            _bgImages.Add(ButtonStateType.Disabled, disablePicture);
        }

        public void ReloadToolTip()
        {
            _ttp.SetToolTip(this, _ttp.GetToolTip(this));
        }

        /// <summary>
        /// Release all memory
        /// </summary>
        public void DisposeThis()
        {
            try
            {
                //release images
                foreach (KeyValuePair<ButtonStateType, Bitmap> keyvalue in _images)
                {
                    if (keyvalue.Value != null)
                    {
                        keyvalue.Value.Dispose();
                    }
                }
                _images.Clear();

                //release background images
                foreach (KeyValuePair<ButtonStateType, Bitmap> keyvalue in _bgImages)
                {
                    if (keyvalue.Value != null)
                    {
                        keyvalue.Value.Dispose();
                    }
                }
                _bgImages.Clear();

                //release tooltip
                if (_ttp != null)
                {
                    _ttp.Dispose();
                    _ttp = null;
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Jane.Roe@PictureButton]", ex);
            }

        }
        #endregion

        #region [ Private Methods ]

        private void InitializeControl()
        {
            _ttp.ReshowDelay = 1;
            _images.Clear();
        }

        #region [ Overrided Events ]

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            //change the hover picture if the mouse enter
            Bitmap image;
            if (_images.TryGetValue(ButtonStateType.Hover, out image))
            {
                this.Image = image;
                this.Cursor = Cursors.Hand;
            }
            if (!_clicked)
                if (_bgImages.TryGetValue(ButtonStateType.Hover, out image))
                    this.BackgroundImage = image;
            
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.Enabled)
            {
                //change the normal picture if the mouse leave
                Bitmap image;
                if (_images.TryGetValue(ButtonStateType.Normal, out image))
                {
                    this.Image = image;
                    this.Cursor = Cursors.Default;
                }
                if (!_clicked)
                    if (_bgImages.TryGetValue(ButtonStateType.Normal, out image))
                        this.BackgroundImage = image;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            //change the down picture if the mouse down
            Bitmap image;
            if (_images.TryGetValue(ButtonStateType.Down, out image))
            {
                this.Image = image;
            }
            if (_bgImages.TryGetValue(ButtonStateType.Down, out image))
                this.BackgroundImage = image;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (this.Parent != null)
            {
                foreach (Control c in this.Parent.Controls)
                {
                    if (c is PictureButton)
                    {
                        PictureButton button = c as PictureButton;
                        button.Clicked = false;
                    }
                }
            }

            if(!_clicked)
                _clicked = !_clicked;


        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            //change the disabled picture if the disabled is changed
            if (!this.Enabled)
            {
                Bitmap image;
                if (_images.TryGetValue(ButtonStateType.Disabled, out image))
                    this.Image = image;
                if (_bgImages.TryGetValue(ButtonStateType.Disabled, out image))
                    this.BackgroundImage = image;
            }
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Jane.Roe]", ex);
            }
        }

        #endregion

        #endregion

    }
}
