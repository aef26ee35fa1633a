/*
 * Overlays a WinForms form with a WPF window holding an editable polygon or rectangle, and follows
 * the form's moves, visibility and activation. SetDefaultGeometry or SetPoints builds a vertex
 * list, and CreateGeometry stacks a translucent fill, a stroke polygon and a layer of round
 * handles on the window's canvas. Vertex positions are kept in the stroke points, in the fill
 * polygon when there is one, in each handle's Tag and in _windowsPoints, and the handle drag
 * updates these together. Dragging the fill shifts the whole canvas, while dragging a handle moves
 * its vertex, subject to bounds and minimum-size checks. GetPoints and MaxRectangle read the shape
 * back in window coordinates.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.CommonLibrary.Utility;
using TCPColor = System.Drawing.Color;
using WPFColor = System.Windows.Media.Color;
using WPFContrks = System.Windows.Media.Colors;

#endregion

namespace Veltario.NVR.Common.Controls
{
    //The hollow area to display specify range in the view area.
    //The hollow area can be resized and moved.
    public partial class HollowArea : Window
    {
        /// <summary>
        /// Fill shape used in rectangle mode, sized and placed from the opposite corners at points
        /// 0 and 2. It is null whenever the geometry is a free polygon, which uses _polygonFill
        /// instead.
        /// </summary>
        private Rectangle _rectFill = null;
        #region 字段

        /// <summary>
        /// Side length of each square handle container. DrawCapsheaf subtracts half of it with
        /// integer division (10 / 2 = 5) when placing the container around a vertex.
        /// </summary>
        private const int KEY_POINT_THICKNESS = 10; //记数点的宽度
        /// <summary>
        /// Also enters the handle placement, so a container's left and top margins end up at the
        /// point minus 4, and its right and bottom margins at the window size minus the point minus
        /// 6.
        /// </summary>
        private const int KEY_POINT_STROKE_THICKNESS = 1; //记数点边线的宽度
        /// <summary>
        /// Shared by the fill shape, the stroke polygon and every edge line drawn by DrawLine and
        /// ReDrawLine.
        /// </summary>
        private const int STROKE_THICKNESS = 3; //Stroke边线的宽度

        /// <summary>
        /// Flags passed to MoveCapsheaf. CURRENT moves a handle on both axes. PREVIOUS and NEXT
        /// move a rectangle's neighbouring corner on one axis only, and the axis is chosen together
        /// with the parity of the dragged index.
        /// </summary>
        private const int CAPSHEAF_PREVIOUS = -1; //上一个
        private const int CAPSHEAF_CURRENT = 0; //当前
        private const int CAPSHEAF_NEXT = 1; //下一个

        /// <summary>
        /// A handle drag is refused once the shape's bounding box would be this wide or tall, or
        /// less, as checked by JudgeIsMinimumBounds. For example, a height of 20 shrunk by 5 gives
        /// 15, which is refused.
        /// </summary>
        private const int MINIMUM_BOUNDS = 16; //形状最小的尺寸

        /// <summary>
        /// Root content of the window, holding the fill, the stroke, the handle layer and the
        /// edge-line grid as children. A fill drag moves this canvas by changing its margin rather
        /// than by moving the points.
        /// </summary>
        private readonly Canvas _canvas = new Canvas();
        private Polygon _polygonFill;
        private Polygon _polygonStroke;
        /// <summary>
        /// Set by a left press on the fill and cleared on release or leave. Fill_MouseMove only
        /// moves the shape while this is true.
        /// </summary>
        private bool _fillIsDown = false;
        /// <summary>
        /// Set by a left press on a handle, with _focusedCaptheafName recording which one. Until
        /// release, only that handle's MouseMove events reshape the geometry.
        /// </summary>
        private bool _captheafIsDown = false;
        private bool _focused = false;
        private WPFColor _fillColor = WPFContrks.White;
        private WPFColor _normalStrokeColor = WPFColor.FromRgb(94, 94, 94);
        private WPFColor _focusedStrokeColor = WPFContrks.Red;
        private Point _fillMousePosition;
        private Point _captheafMousePosition;
        private string _focusedCaptheafName;
        /// <summary>
        /// When true, DrawFill uses the rectangle fill, and handle drags also move the adjacent
        /// corners so the edges stay axis-aligned.
        /// </summary>
        private bool _isRectangle = false;
        /// <summary>
        /// Number of vertices that the wrap-around neighbour lookup in Capsheaf_MouseMove assumes.
        /// Each geometry setter sets it to the count of points it builds (4, 6 or 8, or the
        /// caller's count), so index 0's previous neighbour is count - 1.
        /// </summary>
        private int _maximumCapsheafCount = 8; //根据是否是矩形设置默认值
        private System.Windows.Forms.Form _ownedForm;
        /// <summary>
        /// Last known location of the owned form. OwnedForm_LocationChanged moves this window by
        /// the difference from it and then replaces it.
        /// </summary>
        private Point _ownedLocation;
        private int _InOutWay = 0;
        /// <summary>
        /// When true, a handle drag also rebuilds the two edge lines that touch the moved vertex,
        /// so the line ring drawn by DrawLine follows the shape.
        /// </summary>
        private bool _helloAreaClickEnble = false;
        /// <summary>
        /// In rectangle mode, a non-null bitmap replaces the solid fill with a stretched image
        /// brush, both in DrawFill and in Invalidate.
        /// </summary>
        private System.Drawing.Bitmap _backgroundImage;
        private string _backgroundImageToolTip;
        /// <summary>
        /// Holds the clickable edge lines, where child i is the edge from vertex i to vertex i + 1,
        /// wrapping to vertex 0. The grid itself stays on the canvas through DeleteLines and
        /// RemoveGeometry.
        /// </summary>
        private Grid _lineContainer = new Grid();
        /// <summary>
        /// Colour for unselected edge lines. DrawLine overwrites it with its argument, and
        /// ReDrawLine and LightLine use it for lines whose Tag is 0.
        /// </summary>
        private WPFColor _lineColor = Const.VI_DETECT_ZONE_ACTIVE_BORDER_COLOR;
        /// <summary>
        /// Colour that ReDrawLine and LightLine give to lines whose Tag is not 0. Line_MouseDown
        /// paints a newly selected line red instead.
        /// </summary>
        private WPFColor _lightedColor = Const.VI_OBJECT_ACTIVE_BOUNDARY_ACTIVE_BORDER_COLOR;

        private int _sensitivity;
        private int _trigerThrd;
        public int Sensitivity
        {
            get
            {
                return this._sensitivity;
            }
            set
            {
                this._sensitivity = value;
            }
        }
        public int TrigerThrd
        {
            get
            {
                return this._trigerThrd;
            }
            set
            {
                this._trigerThrd = value;
            }
        }

        /// <summary>
        /// Raised by OnActivated, which also runs when a fill is released or a handle is pressed.
        /// This declaration hides the Window event of the same name, so subscribers holding a
        /// HollowArea reference attach to this one.
        /// </summary>
        public event EventHandler Activated;

        /// <summary>
        /// Canvas of handle containers, where child i holds the ellipse for vertex i. The Focused
        /// setter adds it to or removes it from _canvas to show or hide the handles.
        /// </summary>
        private Canvas _pointerCanvas;
        #endregion

        /// <summary>
        /// Vertices in canvas coordinates. CreateGeometry stores the very list it was given, and
        /// handle drags replace entries in place. A fill drag leaves the list unchanged because
        /// only the canvas margin moves.
        /// </summary>
        private List<Point> _windowsPoints;
        /// <summary>
        /// Indexes of the edge lines selected by clicking. Line_MouseDown keeps this list in step,
        /// and it is passed to GeometryUtil.CreateLine on redraw.
        /// </summary>
        private List<int> _lineIndexs = new List<int>();

        public int InOutWay
        {
            get { return _InOutWay; }
            set { _InOutWay = value; }
        }

        /// <summary>
        /// Unlike SetFocusedStrokeColor, setting this does not repaint; the colour shows at the
        /// next Invalidate.
        /// </summary>
        public WPFColor FocusedStrokeColor
        {
            get { return _focusedStrokeColor; }
            set { _focusedStrokeColor = value; }
        }

        public List<int> LineIndexs
        {
            get { return _lineIndexs; }
            set { _lineIndexs = value; }
        }

        public bool HollowAreaClickEnble
        {
            get { return _helloAreaClickEnble; }
            set { _helloAreaClickEnble = value; }
        }

        /// <summary>
        /// Read when the rectangle fill is built and on each Invalidate, so assigning it alone does
        /// not repaint.
        /// </summary>
        public System.Drawing.Bitmap BackgroundImage
        {
            get { return _backgroundImage; }
            set { _backgroundImage = value; }
        }

        public String BackgroundImageToolTip
        {
            get { return _backgroundImageToolTip; }
            set { _backgroundImageToolTip = value; }
        }
        #region 属性

        /// <summary>
        /// Setting a new value shows or hides the handle layer and recolours the stroke via
        /// Invalidate. Assigning the current value does nothing, so no recolouring happens then.
        /// </summary>
        public bool Focused
        {
            get { return _focused; }
            set
            {
                if (_focused != value)
                {
                    _focused = value;

                    if (value)
                        ShowCapsheaf();
                    else
                        HideCapsheaf();

                    Invalidate();
                }
            }
        }

        /// <summary>
        ///     Gets the maximum rectangle.
        /// </summary>
        /// <value>The maximum rectangle.</value>
        public System.Drawing.Rectangle MaxRectangle
        {
            // Bounding rectangle of the vertices in window coordinates. It throws when any vertex
            // lies outside the window; see GetGeometryBounds.
            get { return GetGeometryBounds(); }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [capsheaf is down].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [capsheaf is down]; otherwise, <c>false</c>.
        /// </value>
        public bool CaptheafIsDown
        {
            get { return _captheafIsDown; }
            set { _captheafIsDown = value; }
        }

        #endregion

        #region 构造函数

        /// <summary>
        ///     Initializes a new instance of the <see cref="HollowArea" /> class.
        /// </summary>
        /// <param name="ownedForm">The owned form.</param>
        public HollowArea(System.Windows.Forms.Form ownedForm)
        {
            // InitializeComponent runs first, so the assignment below replaces whatever content
            // the markup set with the drawing canvas.
            InitializeComponent();

            Content = _canvas;

            _ownedForm = ownedForm;
            // Makes the window move with the form, hide and show with it, and be topmost only
            // while the form is active. HollowArea_Closing removes these handlers again.
            _ownedForm.LocationChanged += new EventHandler(OwnedForm_LocationChanged);
            _ownedForm.VisibleChanged += new EventHandler(OwnedForm_VisibleChanged);
            _ownedForm.Activated += new EventHandler(OwnedForm_Activated);
            _ownedForm.Deactivate += new EventHandler(OwnedForm_Deactivate);

            // Starting point for the location deltas applied in OwnedForm_LocationChanged.
            _ownedLocation = new Point(_ownedForm.Location.X, _ownedForm.Location.Y);

            this.Closing += new CancelEventHandler(this.HollowArea_Closing);

            // Shared signal that lets other code force the topmost state. It is unsubscribed on
            // closing so the event holds no reference to a closed window.
            Environments.ChangeHollowTopmost += Environments_ChangeHollowTopmost;
        }
        #endregion

        #region Methods(Public)

        /// <summary>
        ///     Sets the focused stroke color.
        /// </summary>
        /// <param name="focusedStrokeColor">Color of the focused stroke.</param>
        public void SetFocusedStrokeColor(TCPColor focusedStrokeColor)
        {
            // Converts the drawing colour to a WPF colour and repaints right away. The stroke uses
            // this colour while Focused is true.
            _focusedStrokeColor = WPFUtil.Transform(focusedStrokeColor);

            Invalidate();
        }

        /// <summary>
        ///     Sets the normal stroke color.
        /// </summary>
        /// <param name="normalStrokeColor">Color of the normal stroke.</param>
        public void SetNormalStrokeColor(TCPColor normalStrokeColor)
        {
            // Used for the stroke while not focused. DrawFill, DrawStroke and DrawCapsheaf also
            // read it, so it affects shapes built later too.
            _normalStrokeColor = WPFUtil.Transform(normalStrokeColor);

            Invalidate();
        }

        /// <summary>
        ///     Sets the color of the fill.
        /// </summary>
        /// <param name="fillColor">Color of the fill.</param>
        public void SetFillColor(TCPColor fillColor)
        {
            // Solid fill for the polygon, or for the rectangle when no background image is set. It
            // is also the fill of handles built later.
            _fillColor = WPFUtil.Transform(fillColor);

            Invalidate();
        }

        /// <summary>
        ///     Sets the rectangle.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public void SetRectangle(int x, int y, int width, int height)
        {
            // Positions and sizes the window itself, not the shape. SetDefaultGeometry reads Width
            // and Height, so calling this first gives it the frame in which to place the default
            // points.
            Left = x;
            Top = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        ///     Sets the default geometry.
        /// </summary>
        /// <param name="isRectangle">if set to <c>true</c> [is rectangle].</param>
        public void SetDefaultGeometry(bool isRectangle)
        {
            // Rectangle mode gets 4 handles and a small box just off-centre; polygon mode gets 8
            // handles on a square from 30% to 70% of the window. With a 400 by 300 window, the box
            // runs from (180,135) to (210,165).
            _isRectangle = isRectangle;
            _maximumCapsheafCount = _isRectangle ? 4 : 8;

            List<Point> points = new List<Point>();

            Point point1 = new Point(Width * 0.45, Height * 0.45);
            Point point2 = new Point(Width * 0.525, Height * 0.45);
            Point point3 = new Point(Width * 0.525, Height * 0.55);
            Point point4 = new Point(Width * 0.45, Height * 0.55);
            if (!_isRectangle)
            {
                point1 = new Point(Width * 0.3, Height * 0.3);
                point2 = new Point(Width * 0.7, Height * 0.3);
                point3 = new Point(Width * 0.7, Height * 0.7);
                point4 = new Point(Width * 0.3, Height * 0.7);
            }

            points.Add(point1);
            points.Add(point2);
            points.Add(point3);
            points.Add(point4);

            //Set up center point
            if (!_isRectangle)
            {
                Point point5 = new Point(Width * 0.5, Height * 0.3);
                Point point6 = new Point(Width * 0.7, Height * 0.5);
                Point point7 = new Point(Width * 0.5, Height * 0.7);
                Point point8 = new Point(Width * 0.3, Height * 0.5);
                // Each insert shifts the later corners right. The result is ordered corner, top
                // middle, corner, right middle, corner, bottom middle, corner, left middle, so
                // neighbouring indexes stay adjacent around the outline.
                points.Insert(1, point5);
                points.Insert(3, point6);
                points.Insert(5, point7);
                points.Insert(7, point8);
            }
            // CreateGeometry ignores lists with fewer than three points; here there are four or
            // eight.
            CreateGeometry(points);
        }

        /// <summary>
        ///     Sets the default geometry.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public void SetDefaultGeometry(int width, int height)
        {
            // Builds a width by height rectangle centred in the window, ordered clockwise from the
            // top left, which is the corner order MoveCapsheaf relies on. With a 400 by 300 window
            // and a 100 by 50 box, the corners run from (150,125) to (250,175).
            _isRectangle = true;
            _maximumCapsheafCount = 4;

            double left = (Width - width) / 2;
            double top = (Height - height) / 2;

            List<Point> points = new List<Point>();

            Point point1 = new Point(left, top);
            Point point2 = new Point(left + width, top);
            Point point3 = new Point(left + width, top + height);
            Point point4 = new Point(left, top + height);

            points.Add(point1);
            points.Add(point2);
            points.Add(point3);
            points.Add(point4);

            CreateGeometry(points);
        }

        /// <summary>
        ///     Sets the default geometry.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="left">The left.</param>
        public void SetDefaultGeometry(int width, int height, double left)
        {
            // Same clockwise rectangle as the overload above, but with the caller's left edge;
            // only the vertical position is centred.
            _isRectangle = true;
            _maximumCapsheafCount = 4;

            double top = (Height - height) / 2;

            List<Point> points = new List<Point>();

            Point point1 = new Point(left, top);
            Point point2 = new Point(left + width, top);
            Point point3 = new Point(left + width, top + height);
            Point point4 = new Point(left, top + height);

            points.Add(point1);
            points.Add(point2);
            points.Add(point3);
            points.Add(point4);

            CreateGeometry(points);
        }

        /// <summary>
        ///     Sets the default geometry.
        /// </summary>
        /// <param name="captheafCount">The captheaf count.</param>
        public void SetDefaultGeometry(int captheafCount)
        {
            // Builds a six-point outline with sides at 30% and 70% of the width and points at the
            // middle of the top and bottom. For a 200 by 100 window the points are (60,40),
            // (100,30), (140,40), (140,60), (100,70) and (60,60).
            _isRectangle = false;
            _maximumCapsheafCount = captheafCount;

            List<Point> points = new List<Point>();

            double offsetX = Width * 0.3;
            double offsetX2 = Width * 0.5;
            double offsetY = Height * 0.3;
            double offsetY2 = Height * 0.4;

            Point point1 = new Point(offsetX, offsetY2);
            Point point2 = new Point(offsetX2, offsetY);
            Point point3 = new Point(Width - offsetX, offsetY2);
            Point point4 = new Point(Width - offsetX, Height - offsetY2);
            Point point5 = new Point(offsetX2, Height - offsetY);
            Point point6 = new Point(offsetX, Height - offsetY2);

            points.Add(point1);
            points.Add(point2);
            points.Add(point3);
            points.Add(point4);
            points.Add(point5);
            points.Add(point6);

            // The count ends up as the number of points built here, six, so the neighbour
            // wrap-around in Capsheaf_MouseMove matches the handles.
            _maximumCapsheafCount = points.Count;
            CreateGeometry(points);
        }

        /// <summary>
        ///     Sets the points.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="isRectangle">if set to <c>true</c> [is rectangle].</param>
        public void SetPoints(List<System.Drawing.Point> points, bool isRectangle)
        {
            // Takes the caller's points as canvas coordinates, and the handle count follows the
            // list length. Lists of fewer than three points leave the current shape untouched. In
            // rectangle mode, handle drags assume four corners ordered as SetDefaultGeometry
            // builds them, with the edge from 0 to 1 horizontal.
            _isRectangle = isRectangle;
            _maximumCapsheafCount = points.Count;

            List<Point> headPoints = new List<Point>();

            foreach (System.Drawing.Point point in points)
            {
                headPoints.Add(WPFUtil.Transform(point));
            }

            CreateGeometry(headPoints);
        }

        /// <summary>
        ///     Gets the points.
        /// </summary>
        /// <returns></returns>
        public List<System.Drawing.Point> GetPoints()
        {
            // Maps each stroke point from the stroke's container to the screen and back into this
            // window, so the result includes any offset from a fill drag that moved the canvas.
            // The conversion needs the window to be displayed.
            List<System.Drawing.Point> points = new List<System.Drawing.Point>();
            foreach (Point point in _polygonStroke.Points)
            {
                Panel p = _polygonStroke.Parent as Panel;
                Point parentPoint = this.PointFromScreen(p.PointToScreen(point));
                points.Add(WPFUtil.Transform(parentPoint));
            }
            return points;
        }

        public List<Point> GetWindowPoints()
        {
            // Returns the stored list itself, not a copy, in canvas coordinates and without the
            // fill-drag offset that GetPoints includes.
            return _windowsPoints;
        }

        /// <summary>
        ///     Gets the points.
        /// </summary>
        /// <param name="isOverFlow">if set to <c>true</c> [is over flow].</param>
        /// <returns></returns>
        public List<System.Drawing.Point> GetPoints(out bool isOverFlow)
        {
            // Bounds are inclusive, so a point at exactly Width or Height is not an overflow. The
            // loop stops at the first point outside.
            var points = GetPoints();
            isOverFlow = false;
            foreach (System.Drawing.Point point in points)
            {
                if (point.X < 0 ||
                    point.X > Width ||
                    point.Y < 0 || point.Y > Height)
                {
                    isOverFlow = true;
                    break;
                }
            }
            return points;
        }

        #endregion

        #region 事件监听

        #region Stroke

        /// <summary>
        ///     Handles the MouseEnter event of the Stroke control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void Stroke_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        ///     Handles the MouseLeave event of the Stroke control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void Stroke_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        #endregion

        #region Fill

        /// <summary>
        ///     Handles the MouseDown event of the Fill control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void Fill_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Either fill shape can send this. Capturing the mouse keeps MouseMove and MouseUp
            // coming to the shape even when the pointer outruns it during a fast drag.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Shape polygon = null;

                if (sender is Polygon)
                {
                    polygon = sender as Polygon;
                }
                else if (sender is Rectangle)
                {
                    polygon = sender as Rectangle;
                }

                Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_drag);
                // Drag start in window coordinates; Fill_MouseMove measures each step from here.
                _fillMousePosition = e.GetPosition(this);
                _fillIsDown = true;
                if (polygon != null) polygon.CaptureMouse();
            }
        }

        /// <summary>
        ///     Handles the MouseMove event of the Fill control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void Fill_MouseMove(object sender, MouseEventArgs e)
        {
            if (_fillIsDown)
            {
                Point mousePosition = e.GetPosition(this);

                // Offset since the last accepted position. For example, a press at (100,100) and a
                // move to (104,97) gives (4,-3).
                double offsetX = mousePosition.X - _fillMousePosition.X;
                double offsetY = mousePosition.Y - _fillMousePosition.Y;

                // Every vertex is checked with the offset applied, so a single vertex leaving the
                // window blocks the whole step.
                bool isOverFlow = JudgeIsOverFlow(offsetX, offsetY);
                if (!isOverFlow)
                {
                    // Adding to left and top while subtracting from right and bottom slides the
                    // canvas without changing its size, so the points themselves do not change
                    // during a fill drag.
                    Thickness margin = new Thickness(_canvas.Margin.Left + offsetX,
                        _canvas.Margin.Top + offsetY,
                        _canvas.Margin.Right - offsetX,
                        _canvas.Margin.Bottom - offsetY);

                    _canvas.Margin = margin;
                    // Only updated on accepted moves. While a step is blocked, the offset keeps
                    // being measured from the last good position, and the shape moves again once
                    // that whole offset fits inside the window.
                    _fillMousePosition = mousePosition;
                }
            }
        }

        /// <summary>
        ///     Handles the MouseUp event of the Fill control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void Fill_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Raised on every mouse release over the fill, before the button check.
            OnActivated(new EventArgs());

            if (e.LeftButton == MouseButtonState.Released)
            {
                if (_fillIsDown)
                {
                    Shape polygon = null;

                    if (sender is Polygon)
                    {
                        polygon = sender as Polygon;
                    }
                    else if (sender is Rectangle)
                    {
                        polygon = sender as Rectangle;
                    }

                    // Back to the hover cursor, since the pointer is still over the fill.
                    Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_hand);

                    _fillIsDown = false;
                    if (polygon != null) polygon.ReleaseMouseCapture();
                }
            }
        }

        /// <summary>
        ///     Handles the MouseEnter event of the Fill control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void Fill_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_hand);
        }

        /// <summary>
        ///     Handles the MouseLeave event of the Fill control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void Fill_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the fill also ends a drag, so later moves without a fresh press do nothing.
            Cursor = Cursors.Arrow;
            _fillIsDown = false;
        }

        #endregion

        #region Capsheaf

        /// <summary>
        ///     Handles the MouseDown event of the Capsheaf control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void Capsheaf_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing any button on a handle raises Activated before the left-button check.
            OnActivated(new EventArgs());

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Ellipse capsheaf = sender as Ellipse;

                // Start point for the first step's offset, in window coordinates.
                _captheafMousePosition = e.GetPosition(this);
                _captheafIsDown = true;
                // Remembers the handle by name, whose number after the underscore is the vertex
                // index.
                _focusedCaptheafName = capsheaf.Name;
                capsheaf.CaptureMouse();
            }
        }

        /// <summary>
        ///     Handles the MouseMove event of the Capsheaf control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void Capsheaf_MouseMove(object sender, MouseEventArgs e)
        {
            if (_captheafIsDown)
            {
                Ellipse capsheaf = sender as Ellipse;
                // Ignores moves reported by other handles while this drag is in progress.
                if (capsheaf.Name == _focusedCaptheafName)
                {
                    Panel capsheafContainer = capsheaf.Parent as Panel;
                    // Handle names are an underscore plus the vertex index, so "_3" gives 3.
                    int currentIndex = Convert.ToInt32(capsheaf.Name.Substring(1));
                    Point mousePosition = e.GetPosition(this);

                    double offsetX = mousePosition.X - _captheafMousePosition.X;
                    double offsetY = mousePosition.Y - _captheafMousePosition.Y;

                    // Current window position of this vertex, taken from the canvas point in its
                    // Tag and mapped through the stroke's container so the canvas margin is
                    // included.
                    Point position = this.PointFromScreen((_polygonStroke.Parent as FrameworkElement).PointToScreen((Point)capsheaf.Tag));

                    // Bounding-box size does not depend on the canvas offset, so it is checked on
                    // the raw stroke points. The overflow check needs the mapped window position.
                    bool isMinimumBounds = JudgeIsMinimumBounds(currentIndex, offsetX, offsetY, MINIMUM_BOUNDS);
                    bool isOverFlow = JudgeIsOverFlow(position, offsetX, offsetY);

                    // When either check fails, the step is dropped and _captheafMousePosition is
                    // kept, so the next move is measured from the last accepted position.
                    if (!isMinimumBounds && !isOverFlow)
                    {
                        // Moves this handle on both axes and returns its new canvas point, which
                        // then replaces the entry at the same index in _windowsPoints.
                        Point point = MoveCapsheaf(capsheaf, capsheafContainer, offsetX, offsetY, CAPSHEAF_CURRENT, currentIndex);
                        _windowsPoints.RemoveAt(currentIndex);
                        _windowsPoints.Insert(currentIndex, point);

                        // Rebuilds the edge lines touching the vertex. Line preCaptheafIndex runs
                        // from the previous vertex to this one, and line currentIndex from this
                        // one to the next, matching the numbering DrawLine uses.
                        if (this._helloAreaClickEnble)
                        {
                            Canvas canvas = capsheafContainer.Parent as Canvas;
                            // Wrap-around neighbours: with 4 vertices, index 0 has previous 3 and
                            // next 1, and index 3 has previous 2 and next 0.
                            int preCaptheafIndex = currentIndex == 0 ? _maximumCapsheafCount - 1 : currentIndex - 1;
                            int nextCaptheafIndex = currentIndex == _maximumCapsheafCount - 1 ? 0 : currentIndex + 1;
                            // Children of the handle canvas are in vertex order, so child i is the
                            // container of handle i, and its first child is the ellipse whose Tag
                            // holds the point.
                            StackPanel preCaptheafContainer = canvas.Children[preCaptheafIndex] as StackPanel;
                            StackPanel nextCaptheafContainer = canvas.Children[nextCaptheafIndex] as StackPanel;
                            Ellipse preCaptheaf = preCaptheafContainer.Children[0] as Ellipse;
                            Ellipse nextCaptheaf = nextCaptheafContainer.Children[0] as Ellipse;
                            Point prePoint = (Point)preCaptheaf.Tag;
                            Point nextPoint = (Point)nextCaptheaf.Tag;
                            List<Point> prePoints = new List<Point>();
                            List<Point> nextPoints = new List<Point>();
                            prePoints.Add(prePoint);
                            prePoints.Add(point);
                            nextPoints.Add(point);
                            nextPoints.Add(nextPoint);
                            ReDrawLine(prePoints, preCaptheafIndex);
                            ReDrawLine(nextPoints, currentIndex);
                        }

                        // In rectangle mode, the two neighbouring corners follow the dragged one
                        // along one axis each, so the shape stays an axis-aligned rectangle.
                        // Dragging corner 0 by (5,3) moves corner 3 right by 5 and corner 1 down
                        // by 3.
                        if (_isRectangle)
                        {
                            Canvas canvas = capsheafContainer.Parent as Canvas;
                            int preCaptheafIndex = currentIndex == 0 ? _maximumCapsheafCount - 1 : currentIndex - 1;
                            int nextCaptheafIndex = currentIndex == _maximumCapsheafCount - 1 ? 0 : currentIndex + 1;
                            StackPanel preCaptheafContainer = canvas.Children[preCaptheafIndex] as StackPanel;
                            StackPanel nextCaptheafContainer = canvas.Children[nextCaptheafIndex] as StackPanel;
                            Ellipse preCaptheaf = preCaptheafContainer.Children[0] as Ellipse;
                            Ellipse nextCaptheaf = nextCaptheafContainer.Children[0] as Ellipse;
                            // Neighbour handles get PREVIOUS and NEXT along with the dragged
                            // index, so MoveCapsheaf can pick each one's axis from that index's
                            // parity.
                            Point ipre = MoveCapsheaf(preCaptheaf, preCaptheafContainer, offsetX, offsetY, CAPSHEAF_PREVIOUS, currentIndex);
                            Point ipost = MoveCapsheaf(nextCaptheaf, nextCaptheafContainer, offsetX, offsetY, CAPSHEAF_NEXT, currentIndex);

                            if (_polygonFill != null)
                            {
                                _polygonFill.Points[preCaptheafIndex] = ipre;
                                _polygonFill.Points[nextCaptheafIndex] = ipost;
                            }
                            // The neighbours' new points go into each copy of the vertex list, so
                            // the copies stay in step with the handles' Tags.
                            _polygonStroke.Points[preCaptheafIndex] = ipre;
                            _polygonStroke.Points[nextCaptheafIndex] = ipost;
                            _windowsPoints[preCaptheafIndex] = ipre;
                            _windowsPoints[nextCaptheafIndex] = ipost;

                            // Corners 0 and 2 are opposite, so they are enough to size and place
                            // the rectangle fill.
                            if (_rectFill != null)
                            {
                                SetFillRectObjectBounds(_rectFill, _polygonStroke.Points[0], _polygonStroke.Points[2]);
                            }
                        }

                        // The dragged vertex itself is written last, after any neighbour updates.
                        if (_polygonFill != null)
                        {
                            _polygonFill.Points[currentIndex] = point;
                        }
                        _polygonStroke.Points[currentIndex] = point;
                        if (_rectFill != null)
                        {
                            SetFillRectObjectBounds(_rectFill, _polygonStroke.Points[0], _polygonStroke.Points[2]);
                        }
                        // Accepted step, so the next offset is measured from here.
                        _captheafMousePosition = mousePosition;
                    }
                }
            }
        }
        /// <summary>
        /// set the right and bottom point of the rect which be used to show background image.
        /// </summary>
        private void SetFillRectObjectBounds(Rectangle rectObject, Point point1, Point point2)
        {
            // Size comes from GeometryUtil. The top-left corner is the smaller coordinate on each
            // axis, truncated to int, so (50.7,80) and (10,20.4) place the rectangle at (10,20).
            if (rectObject != null)
            {
                int width = 0;
                int height = 0;
                GeometryUtil.GetPointWidthHeight(point1, point2, out width, out height);
                rectObject.Width = width;
                rectObject.Height = height;
                int x = 0;
                int y = 0;
                if (point1.X <= point2.X)
                {
                    x = (int)point1.X;
                }
                else
                {
                    x = (int)point2.X;
                }

                if (point1.Y <= point2.Y)
                {
                    y = (int)point1.Y;
                }
                else
                {
                    y = (int)point2.Y;
                }
                // Placement uses the left and top margin inside the fill's StackPanel, which works
                // because DrawFill sets left and top alignment.
                rectObject.Margin = new Thickness(x, y, 0, 0);
            }
        }
        /// <summary>
        ///     Handles the MouseUp event of the Capsheaf control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void Capsheaf_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Ends a handle drag by clearing the pressed flag and the remembered name, so no
            // handle reacts to moves until the next press.
            if (e.LeftButton == MouseButtonState.Released)
            {
                if (_captheafIsDown)
                {
                    Ellipse capsheaf = sender as Ellipse;
                    _captheafIsDown = false;
                    _focusedCaptheafName = string.Empty;
                    capsheaf.ReleaseMouseCapture();
                }
            }
        }

        /// <summary>
        ///     Handles the MouseEnter event of the Capsheaf control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void Capsheaf_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_resize);
        }

        /// <summary>
        ///     Handles the MouseLeave event of the Capsheaf control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void Capsheaf_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        #endregion

        #region Form

        /// <summary>
        ///     Handles the VisibleChanged event of the OwnedForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OwnedForm_VisibleChanged(object sender, EventArgs e)
        {
            // Uses Hidden rather than Collapsed, and mirrors the form's visibility each time it
            // changes.
            if (_ownedForm.Visible)
                Visibility = Visibility.Visible;
            else
                Visibility = Visibility.Hidden;
        }

        /// <summary>
        ///     Handles the LocationChanged event of the OwnedForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OwnedForm_LocationChanged(object sender, EventArgs e)
        {
            // Moves this window by the form's movement. A form moved from (100,100) to (130,90)
            // shifts the window 30 right and 10 up.
            Point location = new Point(_ownedForm.Location.X, _ownedForm.Location.Y);

            double x = location.X - _ownedLocation.X;
            double y = location.Y - _ownedLocation.Y;

            Left = Left + x;
            Top = Top + y;

            // Stored so the next move is again a difference from the latest position.
            _ownedLocation = location;
        }

        /// <summary>
        /// Dropping Topmost when the form loses activation lets other windows cover the overlay;
        /// OwnedForm_Activated puts it back on top.
        /// </summary>
        void OwnedForm_Deactivate(object sender, EventArgs e)
        {
            Topmost = false;
        }

        void OwnedForm_Activated(object sender, EventArgs e)
        {
            Topmost = true;
        }

        #endregion

        /// <summary>
        /// Keeps the canvas the size of the window and clears its margin. This also discards any
        /// offset a fill drag had applied, so the shape returns to its stored points.
        /// </summary>
        void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //Resize Canvas bounds.
            _canvas.Width = Width;
            _canvas.Height = Height;
            _canvas.Margin = new Thickness(0);
        }

        /// <summary>
        /// Undoes each subscription made in the constructor, including the one on the shared
        /// Environments event. After closing, neither the form nor that event keeps a reference to
        /// this window.
        /// </summary>
        public void HollowArea_Closing(object sender, CancelEventArgs e)
        {
            _ownedForm.LocationChanged -= new EventHandler(OwnedForm_LocationChanged);
            _ownedForm.VisibleChanged -= new EventHandler(OwnedForm_VisibleChanged);
            _ownedForm.Activated -= new EventHandler(OwnedForm_Activated);
            _ownedForm.Deactivate -= new EventHandler(OwnedForm_Deactivate);

            this.Closing -= new CancelEventHandler(this.HollowArea_Closing);

            Biz.Environments.ChangeHollowTopmost -= Environments_ChangeHollowTopmost;
        }

        /// <summary>
        /// Lets other code switch the overlay's topmost state through the shared event.
        /// </summary>
        void Environments_ChangeHollowTopmost(object sender, bool e)
        {
            this.ChangeTopmost(e);
        }

        void ChangeTopmost(bool topmost)
        {
            this.Topmost = topmost;
        }

        #endregion

        #region Methods(Private)

        /// <summary>
        /// Builds the bounding box of the stroke points as they would be with the dragged vertex
        /// moved by the offset, and returns true when its width or height would be at most
        /// minBounds. A triangle at (0,0), (100,0), (50,20) with vertex 2 moved up by 5 spans 100
        /// by 15, which returns true.
        /// </summary>
        private bool JudgeIsMinimumBounds(int captheafIndex, double offsetX, double offsetY, int minBounds)
        {
            PointCollection points = _polygonStroke.Points;

            //Setup defaut value for avoiding the distortion of the points. 
            double minPointX = 0.0, maxPointX = 0.0, minPointY = 0.0, maxPointY = 0.0;

            foreach (Point point1 in points)
            {
                Point point = point1;
                int currentIndex = points.IndexOf(point);

                if (currentIndex == captheafIndex)
                {
                    point = new Point(point1.X + offsetX, point1.Y + offsetY);
                }
                double x = point.X;
                double y = point.Y;

                //Initialize value.
                if (currentIndex == 0)
                {
                    // Point 0 seeds all four extremes, so neither comparison below changes
                    // anything for it.
                    minPointX = x;
                    minPointY = y;
                    maxPointX = minPointX;
                    maxPointY = minPointY;
                }

                // Since min never exceeds max, a value cannot be both above max and below min, so
                // else-if is enough.
                if (x > maxPointX)
                    maxPointX = x;
                else if (x < minPointX)
                    minPointX = x;

                if (y > maxPointY)
                    maxPointY = y;
                else if (y < minPointY)
                    minPointY = y;
            }

            double offsetWidth = maxPointX - minPointX;
            double offsetHeight = maxPointY - minPointY;

            // The limit is inclusive, so a width of exactly minBounds is already too small.
            if (offsetWidth <= minBounds || offsetHeight <= minBounds)
                return true;

            return false;
        }

        /// <summary>
        /// Checks the whole shape for a fill drag. Each vertex is mapped into window coordinates,
        /// so any earlier canvas offset is included, and the first vertex that would leave the
        /// window ends the check with true.
        /// </summary>
        private bool JudgeIsOverFlow(double offsetX, double offsetY)
        {
            var parent = _polygonStroke.Parent as Panel;
            foreach (Point point in _polygonStroke.Points)
            {
                Point parentPoint = this.PointFromScreen(parent.PointToScreen(point));

                bool isOverFlow = JudgeIsOverFlow(parentPoint, offsetX, offsetY);
                if (isOverFlow)
                    return true;
            }

            return false;
        }

        private bool JudgeIsOverFlow(Point point, double offsetX, double offsetY)
        {
            // Window bounds are inclusive on both ends, as in GetPoints(out bool): an x of 0 or
            // Width is allowed, but -0.5 is not.
            double x = point.X + offsetX;
            double y = point.Y + offsetY;
            if (x < 0 || x > Width || y < 0 || y > Height)
                return true;

            return false;
        }

        private void CreateGeometry(List<Point> points)
        {
            // Fewer than three points are ignored and the old shape is kept. Otherwise the old
            // shapes are removed first so repeated calls do not stack layers.
            if (points != null && points.Count > 2)
            {
                RemoveGeometry();

                // The call order sets the stacking on the canvas: fill at the bottom, then the
                // stroke, then the handles on top so they stay clickable.
                DrawFill(points);

                DrawStroke(points);

                DrawCapsheaf(points);

                // Keeps a reference to the caller's list, not a copy, so later handle drags update
                // it in place.
                _windowsPoints = points;

                // Shows the handles; the setter only recolours when Focused actually changes.
                Focused = true;
            }
        }

        private void RemoveGeometry()
        {
            // Each shape sits in its own StackPanel, so the parent container is what gets removed
            // from the canvas. The edge-line grid is left in place.
            if (_polygonFill != null) _canvas.Children.Remove(_polygonFill.Parent as UIElement);
            if (_rectFill != null) _canvas.Children.Remove(_rectFill.Parent as UIElement);
            if (_polygonStroke != null) _canvas.Children.Remove(_polygonStroke.Parent as UIElement);
            if (_pointerCanvas != null) _canvas.Children.Remove(_pointerCanvas);
            // Clearing both fill references matters because Invalidate and the handle drag test
            // them for null to tell polygon mode from rectangle mode.
            _polygonFill = null;
            _rectFill = null;
        }

        /// <summary>
        /// Draws one clickable line per edge, with edge i running from points[i] to points[i + 1]
        /// and the last one back to points[0]. Each line is named "Line" plus its index, which
        /// Line_MouseDown parses back. Lines are inserted at index i, so for child i to be edge i
        /// the grid should be empty first, for example after DeleteLines.
        /// </summary>
        public void DrawLine(List<Point> points, List<int> lineIndexList, WPFColor lineColor)
        {
            List<Point> linePoints = new List<Point>();
            // Also becomes the unselected colour used later by ReDrawLine and LightLine.
            _lineColor = lineColor;
            for (int index = 0; index < points.Count; index++)
            {
                linePoints.Clear();
                Point curPoint = new Point();
                Point nextPoint = new Point();
                if (index == points.Count - 1)
                {
                    curPoint = points.ElementAt(index);
                    nextPoint = points.ElementAt(0);
                }
                else
                {
                    curPoint = points.ElementAt(index);
                    nextPoint = points.ElementAt(index + 1);
                }
                linePoints.Add(curPoint);
                linePoints.Add(nextPoint);

                string lineName = "Line" + index.ToString();
                Line line = GeometryUtil.CreateLine(linePoints, lineColor, STROKE_THICKNESS, lineName, lineIndexList);
                _lineContainer.Children.Insert(index, line);
                line.MouseDown += new MouseButtonEventHandler(this.Line_MouseDown);
            }
            if (!_canvas.Children.Contains(_lineContainer))
            {
                _canvas.Children.Add(_lineContainer);
            }
        }

        /// <summary>
        /// Replaces line lineIndex with a new one between the two given points, choosing its colour
        /// from the old line's Tag. A Tag of 0 gives the normal colour and any other value the
        /// lighted colour. The new line is inserted at the same index, so child order still matches
        /// edge order.
        /// </summary>
        private void ReDrawLine(List<Point> points, int lineIndex)
        {
            Line oldLine = (Line)_lineContainer.Children[lineIndex];
            int i = System.Convert.ToInt32(oldLine.Tag);

            _lineContainer.Children.RemoveAt(lineIndex);
            string lineName = "Line" + lineIndex.ToString();

            Line line;
            if (i == 0)
            {
                line = GeometryUtil.CreateLine(points, _lineColor, STROKE_THICKNESS, lineName, _lineIndexs);
            }
            else
            {
                line = GeometryUtil.CreateLine(points, _lightedColor, STROKE_THICKNESS, lineName, _lineIndexs);
            }

            _lineContainer.Children.Insert(lineIndex, line);
            // The new line needs its own click handler, because the removed line's handler does
            // not carry over.
            line.MouseDown += new MouseButtonEventHandler(this.Line_MouseDown);
        }

        /// <summary>
        /// Recolours an existing line from its Tag without changing the Tag or the selection list.
        /// </summary>
        public void LightLine(int lineIndex)
        {
            Line line = (Line)_lineContainer.Children[lineIndex];
            int i = System.Convert.ToInt32(line.Tag);
            if (i == 0)
            {
                line.Stroke = new SolidColorBrush(_lineColor);
            }
            else
            {
                line.Stroke = new SolidColorBrush(_lightedColor);
            }
        }
        /// <summary>
        /// Removes every edge line but leaves the empty grid on the canvas, so DrawLine can refill
        /// it.
        /// </summary>
        public void DeleteLines()
        {
            _lineContainer.Children.Clear();
        }

        /// <summary>
        /// Does the same as DeleteLines.
        /// </summary>
        public void DeleLines()
        {
            this._lineContainer.Children.Clear();
        }

        /// <summary>
        /// Polygon mode gets a polygon fill, and rectangle mode a Rectangle placed from corners 0
        /// and 2. Both are 40% opaque and wired to the same drag handlers. Each goes in its own
        /// StackPanel so RemoveGeometry can drop it by its parent.
        /// </summary>
        private void DrawFill(List<Point> points)
        {
            StackPanel fillContainer = new StackPanel();

            if (_isRectangle == false)
            {
                _polygonFill = GeometryUtil.CreatePolygon(points, _fillColor, _normalStrokeColor, STROKE_THICKNESS);
                _polygonFill.Opacity = 0.4;
                _polygonFill.MouseDown += new MouseButtonEventHandler(this.Fill_MouseDown);
                _polygonFill.MouseMove += new MouseEventHandler(this.Fill_MouseMove);
                _polygonFill.MouseUp += new MouseButtonEventHandler(this.Fill_MouseUp);
                _polygonFill.MouseEnter += new MouseEventHandler(this.Fill_MouseEnter);
                _polygonFill.MouseLeave += new MouseEventHandler(this.Fill_MouseLeave);

                fillContainer.Children.Add(_polygonFill);
            }
            else
            {
                // Created with zero size; SetFillRectObjectBounds then sizes and places it from
                // the opposite corners.
                _rectFill = GeometryUtil.CreateRectangle(0, 0, _fillColor, _normalStrokeColor, STROKE_THICKNESS);
                SetFillRectObjectBounds(_rectFill, points[0], points[2]);
                _rectFill.Opacity = 0.4;
                // Left and top alignment let the margin set by SetFillRectObjectBounds act as the
                // position within the StackPanel.
                _rectFill.HorizontalAlignment = HorizontalAlignment.Left;
                _rectFill.VerticalAlignment = VerticalAlignment.Top;
                _rectFill.MouseDown += new MouseButtonEventHandler(this.Fill_MouseDown);
                _rectFill.MouseMove += new MouseEventHandler(this.Fill_MouseMove);
                _rectFill.MouseUp += new MouseButtonEventHandler(this.Fill_MouseUp);
                _rectFill.MouseEnter += new MouseEventHandler(this.Fill_MouseEnter);
                _rectFill.MouseLeave += new MouseEventHandler(this.Fill_MouseLeave);

                //Create background image
                if (_backgroundImage != null)
                {
                    // The bitmap stretches to fill the rectangle, and its tooltip appears on
                    // hover. Invalidate rebuilds the same kind of brush on each repaint.
                    ImageBrush gbImageBrush = new ImageBrush();
                    ImageSourceConverter cc = new ImageSourceConverter();
                    gbImageBrush.ImageSource = WPFUtil.ChangeBitmapToImageSource(_backgroundImage);
                    gbImageBrush.Stretch = Stretch.Fill;
                    gbImageBrush.ViewportUnits = BrushMappingMode.RelativeToBoundingBox;
                    _rectFill.Fill = gbImageBrush;
                    _rectFill.ToolTip = _backgroundImageToolTip;
                }
                fillContainer.Children.Add(_rectFill);
            }
            _canvas.Children.Add(fillContainer);
        }

        private void DrawStroke(List<Point> points)
        {
            // Has a transparent fill, so only the outline of this polygon shows. The handle drags
            // and point queries all read its Points collection.
            _polygonStroke = GeometryUtil.CreatePolygon(points, WPFContrks.Transparent, _normalStrokeColor, STROKE_THICKNESS);
            _polygonStroke.MouseEnter += new MouseEventHandler(this.Stroke_MouseEnter);
            _polygonStroke.MouseLeave += new MouseEventHandler(this.Stroke_MouseLeave);

            StackPanel strokeContainer = new StackPanel();
            strokeContainer.Children.Add(_polygonStroke);

            _canvas.Children.Add(strokeContainer);
        }

        private void DrawCapsheaf(List<Point> points)
        {
            
            // A new handle canvas is made every time, so the previous one must already be off
            // _canvas, which RemoveGeometry takes care of.
            _pointerCanvas = new Canvas();

            foreach (Point point in points)
            {
                //Set up node element
                Ellipse node = GeometryUtil.CreateCircle(_fillColor, _normalStrokeColor, KEY_POINT_STROKE_THICKNESS, KEY_POINT_THICKNESS);
                // Tag keeps the handle's canvas point and is updated by MoveCapsheaf. The name,
                // such as "_2", gives the vertex index back to the mouse handlers.
                node.Tag = point;
                node.Name = string.Format("_{0}", points.IndexOf(point));
                node.MouseEnter += new MouseEventHandler(this.Capsheaf_MouseEnter);
                node.MouseLeave += new MouseEventHandler(this.Capsheaf_MouseLeave);
                node.MouseDown += new MouseButtonEventHandler(this.Capsheaf_MouseDown);
                node.MouseMove += new MouseEventHandler(this.Capsheaf_MouseMove);
                node.MouseUp += new MouseButtonEventHandler(this.Capsheaf_MouseUp);

                // Margins place the 10-unit container around the vertex. A point at (100,50) in a
                // 400 by 300 window gives left 96, top 46, right 294 and bottom 244.
                double left = point.X - KEY_POINT_THICKNESS / 2 + KEY_POINT_STROKE_THICKNESS;
                double top = point.Y - KEY_POINT_THICKNESS / 2 + KEY_POINT_STROKE_THICKNESS;
                double right = Width - point.X - KEY_POINT_THICKNESS / 2 - KEY_POINT_STROKE_THICKNESS;
                double bottom = Height - point.Y - KEY_POINT_THICKNESS / 2 - KEY_POINT_STROKE_THICKNESS;

                //Setup pointer
                StackPanel nodeContainer = new StackPanel();
                nodeContainer.Width = KEY_POINT_THICKNESS;
                nodeContainer.Height = KEY_POINT_THICKNESS;
                nodeContainer.Margin = new Thickness(left, top, right, bottom);
                nodeContainer.Children.Add(node);
                _pointerCanvas.Children.Add(nodeContainer);
            }

            //Add Pointer Canvas
            _canvas.Children.Add(_pointerCanvas);
        }

        /// <summary>
        /// Removes the handle layer from the canvas without discarding it, so ShowCapsheaf can add
        /// the same one back.
        /// </summary>
        private void HideCapsheaf()
        {
            if (_pointerCanvas != null && _canvas != null)
            {
                if (_canvas.Children.Contains(_pointerCanvas))
                {
                    _canvas.Children.Remove(_pointerCanvas);
                }
            }
        }

        /// <summary>
        /// The Contains check keeps the layer from being added twice, which WPF would reject
        /// because an element can have only one parent.
        /// </summary>
        private void ShowCapsheaf()
        {
            if (_pointerCanvas != null && _canvas != null)
            {
                if (!_canvas.Children.Contains(_pointerCanvas))
                {
                    _canvas.Children.Add(_pointerCanvas);
                }
            }
        }

        /// <summary>
        /// Shifts one handle and returns its new canvas point, updating both its Tag and its
        /// container margin. The dragged handle moves on both axes. In a clockwise rectangle, the
        /// neighbour sharing the dragged corner's x moves horizontally and the one sharing its y
        /// moves vertically.
        /// </summary>
        private Point MoveCapsheaf(Ellipse capsheaf, Panel capsheafContainer, double offsetX, double offsetY, int flag, int currentIndex)
        {
            //Get original coordinates
            var point = (Point)capsheaf.Tag;

            double left = 0.0, top = 0.0, right = 0.0, bottom = 0.0;
            double offsetWidth = 0.0, offsetHeight = 0.0;

            // With corners ordered top-left, top-right, bottom-right, bottom-left, even corners
            // share x with their previous corner and y with their next one, and odd corners the
            // other way round.
            var isEvenCaptheaf = currentIndex % 2 == 0;

            if ((isEvenCaptheaf && flag == CAPSHEAF_PREVIOUS) ||
                (!isEvenCaptheaf && flag == CAPSHEAF_NEXT))
            {
                offsetWidth = point.X + offsetX;
                offsetHeight = point.Y;

                // Left grows and right shrinks by the same amount, so the container keeps its
                // 10-unit width while sliding.
                left = capsheafContainer.Margin.Left + offsetX;
                top = capsheafContainer.Margin.Top;
                right = capsheafContainer.Margin.Right - offsetX;
                bottom = capsheafContainer.Margin.Bottom;
            }
            else if ((isEvenCaptheaf && flag == CAPSHEAF_NEXT) ||
                     (!isEvenCaptheaf && flag == CAPSHEAF_PREVIOUS))
            {
                offsetWidth = point.X;
                offsetHeight = point.Y + offsetY;

                left = capsheafContainer.Margin.Left;
                top = capsheafContainer.Margin.Top + offsetY;
                right = capsheafContainer.Margin.Right;
                bottom = capsheafContainer.Margin.Bottom - offsetY;
            }
            else
            {
                //Calculate coordinates
                offsetWidth = point.X + offsetX;
                offsetHeight = point.Y + offsetY;

                //Calculate margin of pointer
                left = capsheafContainer.Margin.Left + offsetX;
                top = capsheafContainer.Margin.Top + offsetY;
                right = capsheafContainer.Margin.Right - offsetX;
                bottom = capsheafContainer.Margin.Bottom - offsetY;
            }

            var margin = new Thickness(left, top, right, bottom);
            var newPoint = new Point(offsetWidth, offsetHeight);

            //Save origin coordinates
            capsheaf.Tag = newPoint;

            //Set margin
            capsheafContainer.Margin = margin;

            return newPoint;
        }

        /// <summary>
        /// Repaints colours for whichever fill exists. The stroke uses the focused or normal
        /// colour, the polygon fill its solid colour, and the rectangle fill the background image
        /// when one is set, or the solid colour otherwise. Before any geometry exists, nothing
        /// happens.
        /// </summary>
        protected void Invalidate()
        {
            if (_polygonFill != null && _polygonStroke != null)
            {
                var stroke = new SolidColorBrush(_focused ? _focusedStrokeColor : _normalStrokeColor);

                _polygonFill.Stroke = stroke;
                _polygonFill.Fill = new SolidColorBrush(_fillColor);
                _polygonStroke.Stroke = stroke;
            }
            if (_rectFill != null && _polygonStroke != null)
            {
                var stroke = new SolidColorBrush(_focused ? _focusedStrokeColor : _normalStrokeColor);

                _rectFill.Stroke = stroke;

                ImageBrush gbImageBrush = new ImageBrush();
                ImageSourceConverter cc = new ImageSourceConverter();
                if (_backgroundImage != null)
                {
                    gbImageBrush.ImageSource = WPFUtil.ChangeBitmapToImageSource(_backgroundImage);
                    gbImageBrush.Stretch = Stretch.Fill;
                    gbImageBrush.ViewportUnits = BrushMappingMode.RelativeToBoundingBox;
                    _rectFill.Fill = gbImageBrush;
                }
                else
                {
                    _rectFill.Fill = new SolidColorBrush(_fillColor);
                }

                _polygonStroke.Stroke = stroke;
            }
        }

        /// <summary>
        /// Bounding box of GetPoints in window coordinates. For points (10,20), (60,20) and (60,50)
        /// it is x 10, y 20, width 50 and height 30. It throws instead when any point lies outside
        /// the window.
        /// </summary>
        private System.Drawing.Rectangle GetGeometryBounds()
        {
            bool isOverFlow;
            var points = GetPoints(out isOverFlow);
            if (isOverFlow)
            {
                throw new Exception("The geometry's points is overflow.");
            }

            //Setup defaut value for avoiding the distortion of the points. 
            int minPointX = 0, maxPointX = 0, minPointY = 0, maxPointY = 0;
            
            foreach (var point in points)
            {
                var currentIndex = points.IndexOf(point);               
                var x = point.X;
                var y = point.Y;

                //Initialize value.
                if (currentIndex == 0)
                {
                    minPointX = x;
                    minPointY = y;
                    maxPointX = minPointX;
                    maxPointY = minPointY;
                }
                else
                {
                    if (x < minPointX)
                        minPointX = x;
                    else if (x > maxPointX)
                        maxPointX = x;

                    if (y < minPointY)
                        minPointY = y;
                    else if (y > maxPointY)
                        maxPointY = y;
                }
            }

            int offsetWidth = maxPointX - minPointX;
            int offsetHeight = maxPointY - minPointY;

            return new System.Drawing.Rectangle(minPointX, minPointY, offsetWidth, offsetHeight);
        }

        /// <summary>
        /// Raises the <see cref="E:Activated" /> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected override void OnActivated(EventArgs e)
        {
            // Overrides the window's own activation hook without calling the base. Window
            // activation, fill releases and handle presses therefore all surface through the
            // Activated event declared in this class.
            if (Activated != null)
                Activated(this, e);
        }
        /// <summary>
        /// Toggles an edge's selection on left click. When selected, the line turns red and its
        /// index is added to LineIndexs. When cleared, it goes back to the normal colour and its
        /// index leaves the list.
        /// </summary>
        private void Line_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Line line = sender as Line;
                // Tag 0 becomes 1, which is odd, so an unselected line becomes selected; Tag 1
                // becomes 2, which is even, so a selected line is cleared.
                int i = Convert.ToInt32(line.Tag);
                i++;
                // Names are "Line" plus the edge index, so skipping four characters turns "Line5"
                // into 5.
                int lineIndex = Convert.ToInt32(line.Name.Substring(4));
                if (i % 2 == 0)
                {
                    line.Stroke = new SolidColorBrush(_lineColor);
                    line.Tag = i % 2;
                    // The Contains checks keep the list free of duplicates across repeated clicks.
                    if (this._lineIndexs.Contains(lineIndex))
                    {
                        this._lineIndexs.Remove(lineIndex);
                    }
                }
                else
                {
                    line.Stroke = new SolidColorBrush(System.Windows.Media.Colors.Red);
                    line.Tag = i % 2;
                    if (!this._lineIndexs.Contains(lineIndex))
                    {
                        this._lineIndexs.Add(lineIndex);
                    }
                }
            }
        }
        #endregion
    }
}
