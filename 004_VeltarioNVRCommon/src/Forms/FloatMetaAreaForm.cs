/*
 * Keeps MetaAreaInfor records in step with the rectangles of a MetaContainer laid over a
 * ViewControl, pairing each record with its rectangle through the rectangle's GetHashCode value
 * saved in HashCode. View mouse events are forwarded to the container. With custom drawing on, a
 * left drag on empty space creates a rectangle, and right-clicking a rectangle opens a delete
 * menu. Each record holds its geometry at the current size and on a captured base size, and
 * LocationArea recomputes the current geometry from the base when this form moves or resizes. The
 * container and all subscriptions are made on Load, so the public API needs Load first; CloseThis
 * removes the subscriptions.
 */
using AxViewControlLib;
using Veltario.NVR.Common;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.MetaDraw.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Event;
using Veltario.NVR.MetaDraw.Biz;
using Veltario.NVR.MetaDraw.Controls;
using Veltario.NVR.MetaDraw.Event;
using Veltario.NVR.I18N;

namespace Veltario.NVR.Common.Forms
{
    public partial class FloatMetaAreaForm : Form, ILoadLanguage
    {
        #region 常量

        /// <summary>
        /// Smallest width and height, in pixels, of a newly drawn rectangle, and the extent a drag
        /// must pass in at least one direction before anything is created.
        /// </summary>
        public const float MIN_SIZE = 10f;

        #endregion

        #region 事件

        /// <summary>
        /// Raised with the matched MetaAreaInfor as sender, not this form, when a registered
        /// rectangle is pressed.
        /// </summary>
        public event EventHandler AreaMouseDown;

        /// <summary>
        /// Raised with the matched MetaAreaInfor as sender when the container reports a hit on its
        /// rectangle.
        /// </summary>
        public event EventHandler AreaHit;

        /// <summary>
        /// Raised once per drag before a new region is created; a handler may set Cancel to stop
        /// it, or supply the MetaAreaInfor that is then filled in.
        /// </summary>
        public event BeforeFloatMetaAreaDrawEventHandler BeforeAreaDrawEventHandler;

        /// <summary>
        /// Raised during a user edit after the record's geometry and base values are updated; never
        /// raised while this form rescales its own regions.
        /// </summary>
        public event FloatMetaAreaChangingEventHandler AreaChanging;

        /// <summary>
        /// Raised when an edit finishes, and also after a newly drawn rectangle is released.
        /// </summary>
        public event FloatMetaAreaChangedEventHandler AreaChanged;

        /// <summary>
        /// Raised for each region removed through the context menu, once per region for Clear All;
        /// DeleteMetaArea and Clear never raise it themselves.
        /// </summary>
        public event FloatMetaAreaDeletedEventHandler AreaDeleted;

        #endregion

        #region 属性

        /// <summary>
        /// When false, left drags on the view never create rectangles, although existing ones can
        /// still be pressed and edited.
        /// </summary>
        public bool EnableCustomDraw
        {
            get { return _enableCustomDraw; }
            set { _enableCustomDraw = value; }
        }

        /// <summary>
        /// When true, fill changes are skipped in ChangeBackgroundColor and in normal-mode
        /// focusing, so rectangles keep whatever fill they already have.
        /// </summary>
        public bool AlwayTransparent
        {
            get { return _alwayTransparent; }
            set { _alwayTransparent = value; }
        }

        /// <summary>
        /// Assigned only at declaration, so it always reads Color.Transparent; FocusObject uses it
        /// as the fill of unfocused rectangles in normal mode.
        /// </summary>
        public System.Drawing.Color DIOBackGroundColor
        {
            get { return _dioBackGroundColor; }
        }

        #endregion

        #region 变数

        /// <summary>
        /// The video view whose mouse events drive the overlay and whose size is the reference for
        /// all region geometry.
        /// </summary>
        private ViewControl _vct;
        /// <summary>
        /// Created in InitForm on Load and null before then.
        /// </summary>
        private MetaContainer _ccDraw = null;
        /// <summary>
        /// One record per rectangle in _ccDraw, matched by HashCode; AddRectArea and DeleteMetaArea
        /// keep both sides in step.
        /// </summary>
        private List<MetaAreaInfor> _metaAreaInforList = new List<MetaAreaInfor>();

        private bool _enableCustomDraw;
        /// <summary>
        /// 0 selects EditMode.Normal and 1 selects ExcludedAreaOnly; any other value leaves the
        /// container's default mode.
        /// </summary>
        private int _type = 0;
        /// <summary>
        /// Set by a left press on empty view space and cleared by ReleaseMouse; while it is set,
        /// mouse moves grow a new rectangle from _drawMouseDownPoint.
        /// </summary>
        private bool _drawMouseDown;
        private PointF _drawMouseDownPoint;
        /// <summary>
        /// True only inside this form's own LocationChanged and SizeChanged handlers, so that
        /// SetMetaAreaSLInfor and the changing handler don't treat the rescale as a user edit.
        /// </summary>
        private bool _thisLSChanged = false;
        private bool _alwayTransparent = false;
        /// <summary>
        /// Top-level form holding the view, found in InitForm; its moves are relayed to the view.
        /// </summary>
        private Form _ownerForm = null;
        private bool _addToViewControl = true;
        /// <summary>
        /// Rectangle created by the current drag; null until the drag passes MIN_SIZE, and null
        /// again after release.
        /// </summary>
        private MetaObject _drawMetaObject;
        private System.Drawing.Color _dioBackGroundColor = Color.Transparent;
        /// <summary>
        /// Opaque fill given to the focused rectangle in ExcludedAreaOnly mode.
        /// </summary>
        private System.Drawing.Color _dioFocusColor = Color.FromArgb(255, 180, 105, 106);

        #endregion

        #region 构造\析构

        /// <summary>
        /// Only stores its arguments. The container and all event hookups wait for Load, so view
        /// input is ignored until the form has been shown.
        /// </summary>
        public FloatMetaAreaForm(ViewControl vct, int type, bool addToViewControl)
        {
            InitializeComponent();
            LoadLanguage();
            _vct = vct;
            _type = type;
            _addToViewControl = addToViewControl;
        }

        /// <summary>
        /// Replaces the designer's menu captions with localized text from Adapter.
        /// </summary>
        public void LoadLanguage()
        {
            tmiCliearRegion.Text = Adapter.GetValue("LBL_CLEAR_REGION");
            tmiClearAll.Text = Adapter.GetValue("LBL_CLEAR_ALL");
        }

        /// <summary>
        /// Builds the transparent container that fills the form, routes its mouse events and the
        /// view's mouse events here, and subscribes to moves of the top-level form.
        /// </summary>
        private void InitForm()
        {
            _ccDraw = new MetaContainer();
            _ccDraw.Dock = DockStyle.Fill;
            _ccDraw.Transparent = true;
            _ccDraw.Beneath = _vct;

            if (_type == 0)  // normal
            {
                _ccDraw.EditMode = EditMode.Normal;
            }
            else if (_type == 1)  // dio
            {
                _ccDraw.EditMode = EditMode.ExcludedAreaOnly;
            }

            this.Controls.Add(_ccDraw);
           
            _ccDraw.MetaObjectMouseDown += new MetaObjectMouseDown(ccDraw_MetaObjectMouseDown);
            _ccDraw.MetaObjectMouseUp += new MetaObjectMouseUp(ccDraw_MetaObjectMouseUp);
            _ccDraw.MetaObjectHit += new MetaObjectHit(ccDraw_MetaObjectHit);
            _ccDraw.MetaObjectChanged += new MetaObjectChanged(ccDraw_MetaObjectChanged);
            _ccDraw.MetaObjectChanging += new MetaObjectChanging(ccDraw_MetaObjectChanging);
            _ccDraw.MouseUp += new MouseEventHandler(ccDraw_MouseUp);

            _vct.OnViewMouseDown += new _DViewControlEvents_OnViewMouseDownEventHandler(vct_OnViewMouseDown);
            _vct.OnViewMouseUp += new _DViewControlEvents_OnViewMouseUpEventHandler(vct_OnViewMouseUp);
            _vct.OnViewMouseMove += new _DViewControlEvents_OnViewMouseMoveEventHandler(vct_OnViewMouseMove);

            // Climbs from the view's parent to the first Form that has no parent; if the chain
            // ends without one, parent is null and no owner subscription is made.
            Control parent = _vct.Parent;
            while (parent != null)
            {
                if (parent is Form && ((Form)parent).Parent == null)
                {
                    break;
                }

                parent = parent.Parent;
            }

            if (parent != null && parent is Form)
            {
                _ownerForm = parent as Form;
                _ownerForm.LocationChanged += new EventHandler(OwnerForm_LocationChanged);
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Each raiser checks for subscribers first, because invoking an event that has none would
        /// throw a NullReferenceException.
        /// </summary>
        private void OnAreaMouseDown(object sender)
        {
            if (AreaMouseDown != null)
                AreaMouseDown(sender, new EventArgs());
        }

        private void OnAreaHit(object sender)
        {
            if (AreaHit != null)
                AreaHit(sender, new EventArgs());
        }

        private void OnBeforeAreaDrawEventHandler(BeforeFloatMetaAreaDrawArgs args)
        {
            if (BeforeAreaDrawEventHandler != null)
            {
                BeforeAreaDrawEventHandler(this, args);
            }
        }

        private void OnAreaChanging(FloatMetaAreaChangingArgs args)
        {
            if (AreaChanging != null)
            {
                AreaChanging(this, args);
            }
        }

        private void OnAreaChanged(FloatMetaAreaChangingArgs args)
        {
            if (AreaChanged != null)
            {
                AreaChanged(this, args);
            }
        }

        private void OnAreaDeleted(FloatMetaAreaChangingArgs args)
        {
            if (AreaDeleted != null)
            {
                AreaDeleted(this, args);
            }
        }

        #endregion

        #region Help Function

        /// <summary>
        /// Recomputes each record's current X, Y, Width and Height from its base values using the
        /// view's present width and its height less 18, the same reduction used when bases are
        /// captured. It then moves the matching rectangle; a record with no matching rectangle is
        /// updated but nothing is drawn.
        /// </summary>
        private void LocationArea()
        {
            if (_vct != null)
            {
                foreach (MetaAreaInfor area in _metaAreaInforList)
                {
                    area.X = MathUtil.GetNewValueByProportion(area.BaseWidth, _vct.Width, area.XOnBase);
                    area.Y = MathUtil.GetNewValueByProportion(area.BaseHeight, _vct.Height - 18, area.YOnBase);
                    area.Width = MathUtil.GetNewValueByProportion(area.BaseWidth, _vct.Width, area.WidthOnBase);
                    area.Height = MathUtil.GetNewValueByProportion(area.BaseHeight, _vct.Height - 18, area.HeightOnBase);

                    foreach (MetaObject obj in _ccDraw.ObjectList)
                    {
                        if (obj.GetHashCode() == area.HashCode)
                        {
                            _ccDraw.ChangeObjectSizeAndLocation(obj, new SizeF(area.Width, area.Height), new PointF(area.X, area.Y));

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the rectangle's current location and size into the record. Only outside a
        /// self-rescale does it also take the view size as the new base and the current geometry as
        /// base values, so later rescales start from this edit.
        /// </summary>
        private void SetMetaAreaSLInfor(MetaAreaInfor area, MetaObject metaObject)
        {
            area.X = metaObject.Location.X;
            area.Y = metaObject.Location.Y;
            area.Width = metaObject.Size.Width;
            area.Height = metaObject.Size.Height;

            if (!_thisLSChanged)
            {
                area.BaseWidth = _vct.Width;
                area.BaseHeight = _vct.Height - 18;
                area.XOnBase = metaObject.Location.X;
                area.YOnBase = metaObject.Location.Y;
                area.WidthOnBase = metaObject.Size.Width;
                area.HeightOnBase = metaObject.Size.Height;
            }
        }

        /// <summary>
        /// Ends any drag in progress; it runs on every mouse-up path and before a new draw starts.
        /// </summary>
        private void ReleaseMouse()
        {
            _drawMetaObject = null;
            _drawMouseDown = false;
        }

        #endregion

        #region Form Event

        /// <summary>
        /// InitForm runs here, so _ccDraw and all subscriptions exist only after Load.
        /// </summary>
        private void FloatDIOAreaForm_Load(object sender, EventArgs e)
        {
            InitForm();
        }

        private void FloatMetaAreaForm_MouseUp(object sender, MouseEventArgs e)
        {
            ReleaseMouse();
        }

        #endregion

        #region ccDraw Event

        /// <summary>
        /// Focuses the pressed rectangle's region and raises AreaMouseDown; a press on a rectangle
        /// without a record does nothing.
        /// </summary>
        private void ccDraw_MetaObjectMouseDown(object sender, MouseEventArgs e)
        {
            MetaObject metaObject = sender as MetaObject;

            foreach (MetaAreaInfor area in _metaAreaInforList)
            {
                if (area.HashCode == metaObject.GetHashCode())
                {
                    FocusObject(area);
                    OnAreaMouseDown(area);

                    break;
                }
            }
        }

        private void ccDraw_MetaObjectMouseUp(object sender, MouseEventArgs e)
        {
            ReleaseMouse();
        }

        /// <summary>
        /// Syncs the finished edit into its record and raises AreaChanged. During a self-rescale,
        /// SetMetaAreaSLInfor keeps the base values, yet AreaChanged still fires.
        /// </summary>
        private void ccDraw_MetaObjectChanged(object sender, MetaObjectChangedArgs e)
        {
            MetaObject metaObject = sender as MetaObject;

            foreach (MetaAreaInfor area in _metaAreaInforList)
            {
                if (area.HashCode == metaObject.GetHashCode())
                {
                    SetMetaAreaSLInfor(area, metaObject);

                    OnAreaChanged(new FloatMetaAreaChangingArgs(area));

                    break;
                }
            }
        }

        /// <summary>
        /// Mirrors live edits into the record and raises AreaChanging. During this form's own
        /// rescale it does neither, so repositioning never rebases regions or notifies listeners.
        /// </summary>
        private void ccDraw_MetaObjectChanging(object sender, MetaObjectChangingArgs e)
        {
            MetaObject metaObject = sender as MetaObject;

            foreach (MetaAreaInfor area in _metaAreaInforList)
            {
                if (area.HashCode == metaObject.GetHashCode())
                {
                    if (!_thisLSChanged)
                    {
                        SetMetaAreaSLInfor(area, metaObject);

                        OnAreaChanging(new FloatMetaAreaChangingArgs(area));
                    }

                    break;
                }
            }
        }

        private void ccDraw_MetaObjectHit(object sender, EventArgs e)
        {
            MetaObject metaObject = sender as MetaObject;

            foreach (MetaAreaInfor area in _metaAreaInforList)
            {
                if (area.HashCode == metaObject.GetHashCode())
                {
                    OnAreaHit(area);

                    break;
                }
            }
        }

        private void ccDraw_MouseUp(object sender, MouseEventArgs e)
        {
            ReleaseMouse();
        }

        private void FloatAreaForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }        

        #endregion

        #region vct Event

        private void vct_OnViewMouseDown(object sender, _DViewControlEvents_OnViewMouseDownEvent e)
        {
            Point loc = new Point(e.x, e.y);

            // The container sees the press first, and its result, handled, decides every branch
            // below.
            bool handled = _ccDraw.DoMouseDown(new MouseEventArgs(Control.MouseButtons, 0, loc.X, loc.Y, 0));

            // In ExcludedAreaOnly mode, a press the container didn't handle clears the focus
            // highlight by making every rectangle transparent again.
            if (!handled && _ccDraw.EditMode == EditMode.ExcludedAreaOnly)
            {
                foreach (MetaObject mo in _ccDraw.ObjectList)
                {
                    _ccDraw.ChangeRectangleTransparent(mo, true);
                }
            }

            // Drawing and the context menu work only while the view's PnpMain is true.
            if (_vct.PnpMain)
            {
                // An unhandled left press arms a new draw at the press point, first dropping any
                // earlier unfinished draw.
                if (!handled)
                {
                    if (Control.MouseButtons == MouseButtons.Left)
                    {
                        ReleaseMouse();
                        _drawMouseDown = true;
                        _drawMouseDownPoint = new PointF(loc.X, loc.Y);
                    }
                }
                else
                {
                    // A handled right press hides the view's own menu and shows the clear menu at
                    // the cursor.
                    if (Control.MouseButtons == MouseButtons.Right)
                    {
                        _vct.HideMenu();
                        cmsArea.Show(Control.MousePosition);
                    }
                }
            }
        }

        private void vct_OnViewMouseUp(object sender, _DViewControlEvents_OnViewMouseUpEvent e)
        {
            Point loc = new Point(e.x, e.y);

            MetaObject tmpDrawMetaObject = null;

            // The drawn rectangle is captured before DoMouseUp and ReleaseMouse clear the drag
            // state, so AreaChanged can still be raised for the new region afterwards.
            if (_drawMetaObject != null && _drawMouseDown)
            {
                tmpDrawMetaObject = _drawMetaObject;
            }

            // Sent as a left-button release whatever button was actually released.
            _ccDraw.DoMouseUp(new MouseEventArgs(MouseButtons.Left, 0, loc.X, loc.Y, 0));

            ReleaseMouse();

            if (tmpDrawMetaObject != null)
            {
                foreach (MetaAreaInfor area in _metaAreaInforList)
                {
                    if (area.HashCode == tmpDrawMetaObject.GetHashCode())
                    {
                        OnAreaChanged(new FloatMetaAreaChangingArgs(area));

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Every move goes to the container; only with custom drawing on and a draw armed does it
        /// also create or grow a rectangle.
        /// </summary>
        private void vct_OnViewMouseMove(object sender, _DViewControlEvents_OnViewMouseMoveEvent e)
        {
            _ccDraw.DoMouseMove(new MouseEventArgs(Control.MouseButtons, 0, e.x, e.y, 0));

            if (_enableCustomDraw)
            {
                if (_drawMouseDown)
                {
                    int x = e.x;
                    int y = e.y;

                    // Clamps the pointer to 0..Width and 0..Height of this form so a drawn
                    // rectangle can't extend past the overlay.
                    if (x < 0)
                    {
                        x = 0;
                    }

                    if (x > this.Width)
                    {
                        x = this.Width;
                    }

                    if (y < 0)
                    {
                        y = 0;
                    }

                    if (y > this.Height)
                    {
                        y = this.Height;
                    }

                    SizeF sizeDrag = new SizeF(x - _drawMouseDownPoint.X, y - _drawMouseDownPoint.Y);

                    // Example: pressing at (100,100) and moving to (108,115) gives 8 by 15, which
                    // goes on; moving to (108,109) gives 8 by 9, which returns.
                    if (sizeDrag.Width <= FloatMetaAreaForm.MIN_SIZE && sizeDrag.Height <= FloatMetaAreaForm.MIN_SIZE)
                    {
                        return;
                    }

                    // On the first qualifying move, listeners may cancel or supply the record,
                    // which then gets base values from the press point and drag size, a red border
                    // and a transparent fill.
                    if (_drawMetaObject == null)
                    {
                        BeforeFloatMetaAreaDrawArgs args = new BeforeFloatMetaAreaDrawArgs(false, null);
                        OnBeforeAreaDrawEventHandler(args);
                        if (!args.Cancel)
                        {
                            MetaAreaInfor metaAreaInfor = args.MetaAreaInfor;
                            if (metaAreaInfor == null)
                            {
                                metaAreaInfor = new MetaAreaInfor();
                            }
                            metaAreaInfor.BaseWidth = _vct.Width;
                            metaAreaInfor.BaseHeight = _vct.Height - 18;
                            metaAreaInfor.X = _drawMouseDownPoint.X;
                            metaAreaInfor.Y = _drawMouseDownPoint.Y;
                            metaAreaInfor.XOnBase = _drawMouseDownPoint.X;
                            metaAreaInfor.YOnBase = _drawMouseDownPoint.Y;
                            // The rectangle starts at MIN_SIZE with MIN_SIZE as its minimum, while
                            // the base size already holds the drag size; later moves grow the
                            // rectangle.
                            metaAreaInfor.Width = MIN_SIZE;
                            metaAreaInfor.Height = MIN_SIZE;
                            metaAreaInfor.WidthOnBase = sizeDrag.Width;
                            metaAreaInfor.HeightOnBase = sizeDrag.Height;
                            metaAreaInfor.BorderColor = Color.FromArgb(255, 0, 0).ToArgb();
                            metaAreaInfor.BackgroundColor = Color.Transparent.ToArgb();

                            // If AddRectArea returns null, _drawMetaObject stays null, so the next
                            // move tries again and raises BeforeAreaDraw again.
                            _drawMetaObject = AddRectArea(metaAreaInfor, new SizeF(MIN_SIZE, MIN_SIZE));
                        }
                        else
                        {
                            ReleaseMouse();
                        }
                    }
                    else
                    {
                        // Later moves resize the rectangle to the drag extent and keep its
                        // top-left corner at its current location.
                        _ccDraw.ChangeObjectSizeAndLocation(_drawMetaObject, sizeDrag, _drawMetaObject.Location);
                    }
                }
            }
        }

        #endregion

        #region FloatMetaAreaForm Event

        /// <summary>
        /// Relays moves of the top-level window to the view through its two Location calls.
        /// </summary>
        private void OwnerForm_LocationChanged(object sender, EventArgs e)
        {
            if(_vct != null)
            {
                _vct.LocationFloatDIOAreaForm();
                _vct.LocationFloatPNPAreaForm();
            }            
        }

        /// <summary>
        /// Sets _thisLSChanged around the rescale so change events raised while rectangles move
        /// don't overwrite base values; the null check covers moves made before Load created the
        /// container.
        /// </summary>
        private void FloatAreaForm_LocationChanged(object sender, EventArgs e)
        {
            _thisLSChanged = true;

            if (_ccDraw != null)
            {
                LocationArea();
                _ccDraw.Refresh();
            }

            _thisLSChanged = false;
        }  

        /// <summary>
        /// Works the same way for size changes; LocationArea reads the view's size, not this form's
        /// size.
        /// </summary>
        private void FloatAreaForm_SizeChanged(object sender, EventArgs e)
        {
            _thisLSChanged = true;

            if (_ccDraw != null)
            {
                LocationArea();
                _ccDraw.Refresh();
            }

            _thisLSChanged = false;
        }

        /// <summary>
        /// Deletes the region of the container's current rectangle, raises AreaDeleted for it, and
        /// refreshes video output only if a record matched. The break is needed because
        /// DeleteMetaArea removes from the list being enumerated, and the next MoveNext would
        /// throw.
        /// </summary>
        private void tmiCliearRegion_Click(object sender, EventArgs e)
        {
            if (_ccDraw.CurrentObject != null)
            {
                bool deleted = false;

                foreach (MetaAreaInfor area in _metaAreaInforList)
                {
                    if (area.HashCode == _ccDraw.CurrentObject.GetHashCode())
                    {
                        DeleteMetaArea(area);

                        OnAreaDeleted(new FloatMetaAreaChangingArgs(area));

                        deleted = true;

                        break;
                    }
                }

                if (deleted)
                {
                    _vct.UpdateVideoOutput();
                }
            }
        }

        /// <summary>
        /// Each DeleteMetaArea removes the entry at index 0, so i-- keeps the index at 0 until the
        /// list is empty. Example: with 3 regions, index 0 is deleted three times and AreaDeleted
        /// fires three times; then Count is 0 and the loop ends.
        /// </summary>
        private void tmiClearAll_Click(object sender, EventArgs e)
        {
            bool deleted = false;

            for (int i = 0; i < _metaAreaInforList.Count; i++)
            {
                MetaAreaInfor area = _metaAreaInforList[i];

                DeleteMetaArea(area);

                OnAreaDeleted(new FloatMetaAreaChangingArgs(area));

                deleted = true;

                i--;
            }

            if (deleted)
            {
                _vct.UpdateVideoOutput();
            }
        }

        #endregion

        #region API

        /// <summary>
        /// Returns null without drawing when a record with the same HashCode is already listed. On
        /// success, the new rectangle's hash code is written into the record, and every later
        /// lookup finds the rectangle through it.
        /// </summary>
        public MetaObject AddRectArea(MetaAreaInfor dioAreaInfor, SizeF minSize)
        { 
            foreach ( MetaAreaInfor area in _metaAreaInforList)
            {
                if (area.HashCode == dioAreaInfor.HashCode)
                    return null;
            }

            MetaObject metaObject = _ccDraw.AddRectangle(new PointF(dioAreaInfor.X, dioAreaInfor.Y),
                new SizeF(dioAreaInfor.Width, dioAreaInfor.Height),
                Color.FromArgb(dioAreaInfor.BackgroundColor),
                Color.FromArgb(dioAreaInfor.BorderColor),
                minSize);

            if (metaObject != null) //只有成功画一个框时才添加到metaAreaInforList
            {
                dioAreaInfor.HashCode = metaObject.GetHashCode();

                _metaAreaInforList.Add(dioAreaInfor);
            }

            return metaObject;
        }

        /// <summary>
        /// Works with either side missing: it removes the rectangle if one matches, then the record
        /// if it is listed. It raises no event and doesn't update video output.
        /// </summary>
        public void DeleteMetaArea(MetaAreaInfor dioAreaInfor)
        {
            MetaObject metaObject = null;
            foreach (MetaObject mo in _ccDraw.ObjectList)
            {
                if (mo.GetHashCode() == dioAreaInfor.HashCode)
                {
                    metaObject = mo;

                    break;
                }
            }

            if (metaObject!=null)
            {
                _ccDraw.DeleteObject(metaObject);
            }

            if (_metaAreaInforList.Contains(dioAreaInfor))
            {
                _metaAreaInforList.Remove(dioAreaInfor);
            }
        }

        /// <summary>
        /// Applies any colour given, but does nothing when _alwayTransparent is set or no rectangle
        /// matches.
        /// </summary>
        public void ChangeBackgroundColor(MetaAreaInfor dioAreaInfor, Color backgroundColor)
        {
            foreach (MetaObject mo in _ccDraw.ObjectList)
            {
                if (mo.GetHashCode() == dioAreaInfor.HashCode)
                {
                    if (!_alwayTransparent)
                    {
                        _ccDraw.ChangeRectangleBackColor(mo, backgroundColor);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// The border colour is applied even when _alwayTransparent is set.
        /// </summary>
        public void ChangeBorderColor(MetaAreaInfor dioAreaInfor, Color borderColor)
        {
            foreach (MetaObject mo in _ccDraw.ObjectList)
            {
                if (mo.GetHashCode() == dioAreaInfor.HashCode)
                {
                    _ccDraw.ChangeRectangleBorderColor(mo, borderColor);

                    break;
                }
            }
        }

        /// <summary>
        /// Only ever makes the rectangle transparent; FocusObject is what makes it opaque again in
        /// ExcludedAreaOnly mode.
        /// </summary>
        public void ChangeRectangleTransparent(MetaAreaInfor dioAreaInfor)
        {
            foreach (MetaObject mo in _ccDraw.ObjectList)
            {
                if (mo.GetHashCode() == dioAreaInfor.HashCode)
                {
                    _ccDraw.ChangeRectangleTransparent(mo, true);

                    break;
                }
            }
        }

        /// <summary>
        /// Highlights one region and resets all the others. In ExcludedAreaOnly mode the target
        /// becomes opaque with _dioFocusColor and the rest become transparent. In normal mode the
        /// target gets its record's background colour and the rest get _dioBackGroundColor, unless
        /// _alwayTransparent is set. Nothing changes if no rectangle matches.
        /// </summary>
        public void FocusObject(MetaAreaInfor dioAreaInfor)
        {
            MetaObject metaObject = null;
            foreach (MetaObject mo in _ccDraw.ObjectList)
            {
                if (mo.GetHashCode() == dioAreaInfor.HashCode)
                {
                    metaObject = mo;
                    break;
                }
            }

            if (metaObject != null)
            {
                if (_ccDraw.EditMode == EditMode.ExcludedAreaOnly)
                {
                    _ccDraw.ChangeRectangleTransparent(metaObject, false);
                    _ccDraw.ChangeRectangleBackColor(metaObject, _dioFocusColor);
                }
                else
                {
                    if (!_alwayTransparent)
                    {
                        _ccDraw.ChangeRectangleBackColor(metaObject, Color.FromArgb(dioAreaInfor.BackgroundColor));
                    }
                }

                foreach (MetaObject mo in _ccDraw.ObjectList)
                {
                    if (mo != metaObject)
                    {
                        if (_ccDraw.EditMode == EditMode.ExcludedAreaOnly)
                        {
                            _ccDraw.ChangeRectangleTransparent(mo, true);
                        }
                        else
                        {
                            if (!_alwayTransparent)
                            {
                                _ccDraw.ChangeRectangleBackColor(mo, _dioBackGroundColor);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties both sides without raising AreaDeleted or updating video output.
        /// </summary>
        public void Clear()
        {
            _metaAreaInforList.Clear();
            _ccDraw.Clear();
        }

        /// <summary>
        /// Removing a handler with a newly built delegate works because delegates compare equal by
        /// target and method. Call this before discarding the form, since the view and owner form
        /// otherwise keep references to it through their events; the container is disposed, so no
        /// API method may be used afterwards.
        /// </summary>
        public void CloseThis()
        {
            _ccDraw.MetaObjectMouseDown -= new MetaObjectMouseDown(ccDraw_MetaObjectMouseDown);
            _ccDraw.MetaObjectMouseUp -= new MetaObjectMouseUp(ccDraw_MetaObjectMouseUp);
            _ccDraw.MetaObjectChanged -= new MetaObjectChanged(ccDraw_MetaObjectChanged);
            _ccDraw.MetaObjectHit -= new MetaObjectHit(ccDraw_MetaObjectHit);
            _ccDraw.MetaObjectChanging -= new MetaObjectChanging(ccDraw_MetaObjectChanging);

            _vct.OnViewMouseDown -= new _DViewControlEvents_OnViewMouseDownEventHandler(vct_OnViewMouseDown);
            _vct.OnViewMouseUp -= new _DViewControlEvents_OnViewMouseUpEventHandler(vct_OnViewMouseUp);
            _vct.OnViewMouseMove -= new _DViewControlEvents_OnViewMouseMoveEventHandler(vct_OnViewMouseMove);

            if (_ownerForm != null)
            {
                _ownerForm.LocationChanged -= new EventHandler(OwnerForm_LocationChanged);
            }

            _ccDraw.Clear();
            _ccDraw.Dispose();
        }

        /// <summary>
        /// Shows or hides the matching rectangle; the record stays listed either way.
        /// </summary>
        public void ChangeMetaAreaVisible(MetaAreaInfor metaAreaInfor, bool visible)
        {
            foreach (MetaObject mo in _ccDraw.ObjectList)
            {
                if (mo.GetHashCode() == metaAreaInfor.HashCode)
                {
                    _ccDraw.ChangeObjectVisible(mo, visible);

                    break;
                }
            }
        }

        /// <summary>
        /// Makes the matching rectangle the container's current object, which is what the Clear
        /// Region menu item acts on.
        /// </summary>
        public void SetCurrentArea(MetaAreaInfor metaAreaInfor)
        {
            foreach (MetaObject mo in _ccDraw.ObjectList)
            {
                if (mo.GetHashCode() == metaAreaInfor.HashCode)
                {
                    _ccDraw.CurrentObject = mo;

                    break;
                }
            }
        }
       
        #endregion
    }
}
