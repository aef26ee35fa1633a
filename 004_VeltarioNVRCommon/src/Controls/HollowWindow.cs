/*
 * Implements a topmost, sizable tool window whose client area is see-through, because the designer
 * gives it the same back colour and transparency key, and keeps it inside a host panel of its
 * owner form. It moves by the owner's offset, mirrors the owner's visibility and drops TopMost
 * when the owner deactivates. During a drag the cursor is clipped so the window cannot leave the
 * panel. After a resize, CheckWindowChanged clamps position and size back into the panel.
 * _oldLocation and _oldSize hold the last accepted bounds and serve as the baseline for both.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Veltario.NVR.Common.Utility;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.Common.Controls
{
    public partial class HollowWindow : ModuleBase, ILoadLanguage
    {
        private Form _ownedForm;
        private Point _ownedLocation;
        private Panel _ownedPanel;
        private Point _oldLocation;
        private Size _oldSize;

        public HollowWindow(Form ownedForm, Panel panel)
        {
            InitializeComponent();
            FontUtil.InitFont(this);

            _ownedPanel = panel;
            
            Owner = ownedForm;//设置当前窗体为所属窗体，解决被所属窗体遮挡问题。
            _ownedForm = ownedForm;

            //register component
            _ownedForm.LocationChanged += new EventHandler(OwnedForm_LocationChanged);
            _ownedForm.VisibleChanged += new EventHandler(OwnedForm_VisibleChanged);
            _ownedForm.Deactivate += new EventHandler(_ownedForm_Deactivate);
            this.FormClosing +=new FormClosingEventHandler(HollowWindow_FormClosing);
            
            //Initialize fields
            _ownedLocation = _ownedForm.Location;
            // Caps the window two pixels smaller than the panel in each direction, so no resize
            // can make it larger than the panel that holds it.
            MaximumSize = new Size(_ownedPanel.Width - 2, _ownedPanel.Height - 2);
        }

        #region Properties
        public string WindowsName
        {
            get
            {
                return this.Text;
            }

            set
            {
                if (this.Text != value)
                    this.Text = value;
            }
        }
        #endregion

        #region Methods
        public void SetRectangle(int x, int y, int width, int height)
        {
            Location = new Point(x, y);
            Size = new Size(width, height);
            // Records the baseline that CheckWindowChanged compares against and that Move uses to
            // tell a drag from a resize; _oldSize stays zero until this or a finished resize sets
            // it, so drag clipping does not apply before then.
            _oldLocation = Location;
            _oldSize = Size;
        }
        public void SetBounds(int x, int y, int width, int height)
        {
        }
        #endregion
        #region Events handler
        private void OwnedForm_VisibleChanged(object sender, EventArgs e)
        {
            Visible = _ownedForm.Visible;
        }
        private void OwnedForm_LocationChanged(object sender, EventArgs e)
        {
            Point newLocation = _ownedForm.Location;

            Size offsetSize = GraphicsUtil.PointOffset(_ownedLocation, newLocation);
            // Shifts this window by the offset GraphicsUtil computes between the owner's previous
            // and new location. The baseline is moved as well, so the shift is not later taken for
            // a user move.
            Location = GraphicsUtil.OffsetPoint(Location, offsetSize);
            Cursor.Clip = Rectangle.Empty;

            _oldLocation = Location;
            _ownedLocation = newLocation;
        }
        private void _ownedForm_Deactivate(object sender, EventArgs e)
        {
            TopMost = false;
        }

        private void HollowWindow_ResizeBegin(object sender, EventArgs e)
        {
            // Confines the cursor to the panel's screen rectangle for the whole resize, so a
            // dragged edge stays over the panel; ResizeEnd releases the clip.
            Point testPoint = _ownedPanel.PointToScreen(new Point());

            Point pointCursor = new Point(testPoint.X, testPoint.Y);
            Size sizeCursor = new Size(_ownedPanel.Width, _ownedPanel.Height);
            Rectangle areaCursor = new Rectangle(pointCursor, sizeCursor);
            Cursor.Clip = areaCursor;
        }

        private void HollowWindow_ResizeEnd(object sender, EventArgs e)
        {
            Cursor.Clip = Rectangle.Empty;

            CheckWindowChanged();
        }
        private void HollowWindow_Move(object sender, EventArgs e)
        {
            Point mouse = Control.MousePosition;
            Point location = Location;

            // The clip keeps the window's top-left corner within the panel. Example: the panel is
            // at screen (100,50) and sized 400x300, the window is 150x100, and the mouse is 20,10
            // from the window's corner. The cursor is held in a 250x200 area at (120,60), so the
            // window's left edge stays between 100 and 350.
            int mouseToX = mouse.X - location.X;
            int mouseToY = mouse.Y - location.Y;

            Point direction = new Point(mouseToX, mouseToY);
            Size sizeCursor = new Size(_ownedPanel.Width - Width, _ownedPanel.Height - Height);
            Rectangle areaCursor = new Rectangle(_ownedPanel.PointToScreen(direction), sizeCursor);
            
            //告诉cursor reset 
            if(_oldSize.Width == Width && _oldSize.Height == Height)
            {
                if (!(sizeCursor.Width >2))
                {
                    sizeCursor.Width = 5;
                }
                if (!(sizeCursor.Height > 2))
                {
                    sizeCursor.Height = 5;
                }
                areaCursor.Size = sizeCursor;
                Cursor.Clip = areaCursor;
            }
        }

        private void HollowWindow_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the clip on mouse-up and on Load ends a drag's confinement with the
            // button, so none carries over to a newly shown window.
            Cursor.Clip = Rectangle.Empty;
        }

        private void HollowWindow_Load(object sender, EventArgs e)
        {
            Cursor.Clip = Rectangle.Empty;
        }
        private void HollowWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes the handlers attached in the constructor so the owner form stops calling
            // into this window once it is closing.
            _ownedForm.LocationChanged -= new EventHandler(OwnedForm_LocationChanged);
            _ownedForm.VisibleChanged -= new EventHandler(OwnedForm_VisibleChanged);
            _ownedForm.Deactivate -= new EventHandler(_ownedForm_Deactivate);
        }
        private void HollowWindow_SizeChanged(object sender, EventArgs e)
        {
            //避免由于改变大小造成的闪烁问题
            this.Invalidate();
        }

        private void HollowWindow_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Frame thickness is half the outer width minus the client width: 200 wide with a
                // 184 client gives 8. Height 180 with a 150 client then gives a top band of
                // 30-8+10 = 32.
                int borderWidth = (Width - ClientRectangle.Width) / 2;
                int borderHeight = ((Height - ClientRectangle.Height) - borderWidth) + 10;

                Brush area = new SolidBrush(Color.FromArgb(154, 154, 154));

                // Each grey strip lies outside the client area except for a one-pixel overlap at
                // its inner edge. The top ends at y=1, the bottom starts at ClientHeight-1, the
                // left ends at x=1 and the right starts at the client width minus one. Only a thin
                // outline shows around the transparent client area.
                Rectangle headRectangle = new Rectangle(0, -borderHeight+1, Width, borderHeight);
                Rectangle footRectangle = new Rectangle(0, ClientRectangle.Height - 1, Width, borderWidth + 10);
                Rectangle leftRectangle = new Rectangle(-(borderWidth + 10) + 1, 0, (borderWidth + 10), Height);
                Rectangle rightRectangle = new Rectangle(Width - borderWidth * 2 - 1, 0, (borderWidth + 10), Height);

                e.Graphics.FillRectangle(area, headRectangle);
                e.Graphics.FillRectangle(area, footRectangle);
                e.Graphics.FillRectangle(area, leftRectangle);
                e.Graphics.FillRectangle(area, rightRectangle);

                area.Dispose();
                area = null;
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Dev.Team@HollowWindow]", ex);
            }
        }
        #endregion

        public void LoadLanguage()
       {
       }

        #region Methods
        private void CheckWindowChanged()
        {
            try
            {
                int width = Size.Width;
                int height = Size.Height;

                int x = Location.X;
                int y = Location.Y;

                bool isLocationChanged = false;
                if (_oldLocation.X != x || _oldLocation.Y != y)
                    isLocationChanged = true;

                bool isSizeChanged = false;
                if (_oldSize.Width != width || _oldSize.Height != height)
                    isSizeChanged = true;

                if (!isLocationChanged && !isSizeChanged)
                    return; //Nothing changed

                Panel panel = _ownedPanel;

                Point leftTopCorner = panel.PointToScreen(new Point());
                
                //横向越界检查
                if (isLocationChanged)
                {
                    // A changed location means a drag or a resize from the left or top edge. Left
                    // overflow snaps x to the panel edge, and with a size change the width keeps
                    // the old right edge: panel left 100, old x 150 and width 200, dragged to x
                    // 80, gives x 100 and width 250, so the right edge stays at 350.
                    if (x < leftTopCorner.X)
                    {
                        if (isSizeChanged)
                        {
                            width = _oldSize.Width + (_oldLocation.X - leftTopCorner.X);
                        }

                        x = leftTopCorner.X;
                    }
                    else if (x + width > leftTopCorner.X + _ownedPanel.Width)
                    {
                        // Right overflow: a resize is trimmed to end at the panel edge, and a
                        // moved window is pushed left by the overshoot, e.g. panel right 500 and a
                        // 150-wide window at x 400 goes back to x 350. The vertical checks below
                        // apply the same rules to top and bottom.
                        if (isSizeChanged)
                        {
                            width = leftTopCorner.X + _ownedPanel.Width - x;
                        }
                        if (x != _oldLocation.X)
                        {
                            int taskWidth = x + width;
                            int leftFormWidth = leftTopCorner.X + _ownedPanel.Width;

                            x = x - (taskWidth - leftFormWidth);
                        }
                    }
                    //纵向越界检查
                    if (y < leftTopCorner.Y)
                    {
                        if (isSizeChanged)
                        {
                            height = _oldSize.Height + (_oldLocation.Y - leftTopCorner.Y);
                        }

                        y = leftTopCorner.Y;
                    }
                    else if (y + height > leftTopCorner.Y + _ownedPanel.Height)
                    {
                        if (isSizeChanged)
                        {
                            height = leftTopCorner.Y + _ownedPanel.Height - y;
                        }
                        if (y != _oldLocation.Y)
                        {
                            int taskHeight = y + height;
                            int leftFormHeight = leftTopCorner.Y + _ownedPanel.Height;

                            y = y - (taskHeight - leftFormHeight);
                        }
                    }
                }
                else
                {
                    // Only the size changed, so the left and top edges stayed put and a resize
                    // from the right or bottom edge is trimmed to the panel.
                    if (x + width > leftTopCorner.X + _ownedPanel.Width)
                    {
                        width = leftTopCorner.X + _ownedPanel.Width - x;
                    }
                    if (y + height > leftTopCorner.Y + _ownedPanel.Height)
                    {
                        height = leftTopCorner.Y + _ownedPanel.Height - y;
                    }
                }
                SetLocationSize(x, y, width, height);
                _oldLocation = Location;
                _oldSize = Size;
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Dev.Team@HollowWindow]", ex);
            }
        }

        private void SetLocationSize(int x, int y, int width, int height)
        {
            // Assigns only the parts that differ, so an unchanged position or size raises no
            // further Move or SizeChanged.
            if(Location.X != x || Location.Y !=y)
                Location = new Point(x, y);

            if (Size.Width != width || Size.Height != height)
                Size = new Size(width, height);
        }
        #endregion
    }
}
