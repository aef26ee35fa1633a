/*
 * Draws an editable two-line or single-line detection region in a window that follows a Windows
 * Forms owner form's position, visibility and activation. All coordinates live in one TDoubleLine
 * struct that is passed by pointer to native geometry functions. CreateGeometry initializes the
 * struct from the window size, setPoints loads four outside points into it, and each drag step in
 * moveGeometry writes one operation (rotate a corner, translate the region, broaden through a side
 * line) and asks the native code to recompute. After every native call, initPoint copies the
 * results into _geometryPoints and changeLinePosition pushes them into the existing lines,
 * polygons and handles. SetRectangle must run before setPoints, GetPoints or any mouse input,
 * because only CreateGeometry creates the dictionary entries those read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.CoreType.Structs;
using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Controls
{
    /// <summary>
    /// HollowLine.xaml 的交互逻辑
    /// </summary>
    public partial class HollowLine : Window
    {
        /// <summary>
        /// Diameter in pixels of each corner handle; drawPoint and movePoint halve it with integer
        /// division, giving 5, when placing the handle panels.
        /// </summary>
        private const int KEY_POINT_THICKNESS = 10; //定义关键点圆形规格
        /// <summary>
        /// Used together with half the diameter in the handle margins, so a handle at x gets a left
        /// margin of x - 5 + 1.
        /// </summary>
        private const int KEY_POINT_STROKE_THICKNESS = 1; //关键点框框规格
        /// <summary>
        /// Operation codes 1, 2, 4 and 8 are written into tDoubleLine.operation.operationId.
        /// TRANSFER is also the direction value for which the bottom arrow is shown.
        /// </summary>
        private const int ROTAION = 1; //旋转变化
        private const int TRANSFER = 2; //平移变化
        private const int SPACING = 4; //线距调整
        /// <summary>
        /// BORADEN is selected in poline_MouseEnter when the pointer is over the left or right
        /// outline line.
        /// </summary>
        private const int BORADEN = 8; //线宽拉伸
        /// <summary>
        /// _OPERATION picks which branch of moveGeometry fills the native operation; _pointIndex is
        /// the 1-based corner index sent with a rotation.
        /// </summary>
        private int _OPERATION = ROTAION,
            _pointIndex = 0;
        /// <summary>
        /// Arrow direction for the native code; it starts at TRANSFER (2), the value for which
        /// changeBottonArrowVisbility shows the bottom arrow.
        /// </summary>
        private int _direction = TRANSFER;
        /// <summary>
        /// _isMouseDown gates moveGeometry, so pointer movement edits the shape only during a drag;
        /// _focused selects the line colors in Invalidate.
        /// </summary>
        private bool _isMouseDown = false, _focused = false;
        /// <summary>
        /// Window content that holds every shape; children added later are drawn above earlier ones
        /// and are hit-tested before them.
        /// </summary>
        private System.Windows.Controls.Canvas _viewCanvas = new System.Windows.Controls.Canvas();
        /// <summary>
        /// Holds the four corner handles so changePoligonVisibility can show or hide them at once;
        /// drawPoint replaces this instance with the one it fills.
        /// </summary>
        private System.Windows.Controls.Canvas _capsheafCanvas = new System.Windows.Controls.Canvas();
        /// <summary>
        /// _mouseDownPoint is the last processed pointer position and not only the press point,
        /// because moveGeometry overwrites it after each step. _ownedFormLocation is the owner's
        /// last known position, used to compute move deltas.
        /// </summary>
        private System.Windows.Point _mouseDownPoint = new Point(), 
            _mouseMovePoint = new Point(),
            _midPoint = new Point(),
            _ownedFormLocation = new Point();
        /// <summary>
        /// Owner form whose move, show/hide and activation events this window mirrors; the handlers
        /// are removed again in HollowLine_Closing.
        /// </summary>
        private System.Windows.Forms.Form _ownedForm;
        /// <summary>
        /// Shapes last entered by the pointer; the line and polygon handlers compare them with
        /// dictionary entries to decide whether to act.
        /// </summary>
        private System.Windows.Shapes.Polyline _curLine = new Polyline();
        private System.Windows.Shapes.Polygon _curPolygon = new Polygon();
        /// <summary>
        /// Corner handle being dragged; it is set on mouse down, and its name is read during the
        /// move.
        /// </summary>
        private System.Windows.Shapes.Ellipse _curCaptheaf = new Ellipse();

        //线段颜色设定
        private Color _topLineNormalStrokeColor = Colors.LightSeaGreen,
            _topLineFocusedStrokeColor = Colors.Cyan,
            _botLineNormalStrokeColor = Colors.Green,
            _botLineFocusedStrokeColor = Colors.Lime,
            _fillLineColor = Colors.Gold,
            _fillFocusedColor = Colors.White;
        /// <summary>
        /// In/out record for every native call. Its fields carry image size, direction and the
        /// pending operation in, and drawcoor carries the computed coordinates out. Because it is a
        /// field of this object, each call pins it with fixed so the garbage collector cannot move
        /// it while the native code holds the pointer.
        /// </summary>
        private TDoubleLine tDoubleLine = new TDoubleLine(); //DoubleLine结构体变量

        //绘图相关点
        private Dictionary<String, Point> _geometryPoints = new Dictionary<String, Point>();
        //绘图相关直线
        private Dictionary<String, Polyline> _geometryLines = new Dictionary<string, Polyline>();
        //绘图相关多边形
        private Dictionary<String, Polygon> _geometryPolygons = new Dictionary<string, Polygon>();

        #region DLL升级导入函数

        //初始化坐标 
        [DllImport("geometry.dll")]
        public unsafe static extern int CalDoubleLine(TDoubleLine* DoubleLine,  VI_CONDITION* viCondition);

        //旋转，调整，移动，线距，宽度操作
        [DllImport("geometry.dll")]
        public unsafe static extern int CalSingleLine(TDoubleLine* DoubleLine, VI_CONDITION* viCondition);

        //坐标点类型转换
        [DllImport("geometry.dll")]
        public unsafe static extern int TransRegionPointToDoubleLine(int* RegionPoint, int ImgWidth, int ImgHeight, TDoubleLine* DoubleLine);

        /// <summary>
        /// Single-line counterpart of TransRegionPointToDoubleLine; setPoints chooses it when
        /// _lineType is 1.
        /// </summary>
        [DllImport("geometry.dll")]
        public unsafe static extern int TransRegionPointToSingleLine(int* RegionPoint, int ImgWidth, int ImgHeight, TDoubleLine* DoubleLine);

        //初始化
        [DllImport("geometry.dll")]
        public extern static unsafe int InitializeDoubleLine(TDoubleLine* pDoubleLine);

        /// <summary>
        /// Single-line counterpart of InitializeDoubleLine; CreateGeometry chooses it when
        /// _lineType is 1.
        /// </summary>
        [DllImport("geometry.dll")]
        public extern static unsafe int InitializeSingleLine(TDoubleLine* pDoubleLine);
        #endregion

        /// <summary>
        /// No shapes exist after construction; SetRectangle must be called to size the window and
        /// build them.
        /// </summary>
        public HollowLine(System.Windows.Forms.Form ownedForm,int directionOrType)
        {
            InitializeComponent();
            _ownedForm = ownedForm;
            // The second argument packs two meanings. Any value from -9 to 9 gives 0 under integer
            // division by 10, so it is taken as the arrow direction and the double-line mode
            // stays. Any other value switches to single-line mode and leaves the direction at
            // TRANSFER. For example, 2 gives direction 2, while 12 gives single-line mode.
            if (directionOrType / 10 == 0)
                _direction = directionOrType;
            else
                _lineType = 1;
            // Every shape is added to _viewCanvas, so making it the window content is what puts
            // the shapes on screen.
            Content = _viewCanvas;
            // These four subscriptions keep the overlay aligned with the owner form, shown with it
            // and stacked with it.
            _ownedForm.LocationChanged += new EventHandler(_ownedForm_LocationChanged);
            _ownedForm.VisibleChanged += new EventHandler(_ownedForm_VisibleChanged);
            _ownedForm.Activated += new EventHandler(_ownedForm_Activated);
            _ownedForm.Deactivate += new EventHandler(_ownedForm_Deactivate);
            // Baseline for the first LocationChanged delta.
            _ownedFormLocation = new Point(_ownedForm.Location.X, _ownedForm.Location.Y);

            // Closing removes the subscriptions made here; without that step, the owner form and
            // the static Environments event would keep references to the closed window and keep
            // calling into it.
            this.Closing += new CancelEventHandler(HollowLine_Closing);
            // Application-wide switch for whether the overlay stays on top.
            Environments.ChangeHollowTopmost += new CommonLibrary.Event.EventHandlerOfBoolean(Environments_ChangeHollowTopmost);
        }

        /// <summary>
        /// Dropping Topmost when the owner loses activation lets other windows cover the overlay
        /// together with its owner.
        /// </summary>
        void _ownedForm_Deactivate(object sender, EventArgs e)
        {
            this.Topmost = false;
        }

        /// <summary>
        /// Restores on-top stacking when the owner is activated again, so the overlay does not end
        /// up behind it.
        /// </summary>
        void _ownedForm_Activated(object sender, EventArgs e)
        {
            this.Topmost = true;
        }

        /// <summary>
        /// Mirrors the owner's visibility, so hiding the owner also hides the overlay.
        /// </summary>
        void _ownedForm_VisibleChanged(object sender, EventArgs e)
        {
            if (_ownedForm.Visible)
                this.Visibility = System.Windows.Visibility.Visible;
            else
                this.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Moves the overlay by the same delta the owner moved, which keeps their relative offset
        /// instead of snapping to an absolute position. Example: the owner goes from (100, 50) to
        /// (130, 40), so Left grows by 30 and Top shrinks by 10, and (130, 40) becomes the new
        /// baseline.
        /// </summary>
        void _ownedForm_LocationChanged(object sender, EventArgs e)
        {
            Point p = new Point(_ownedForm.Location.X, _ownedForm.Location.Y);
            double X = p.X - _ownedFormLocation.X,
                Y = p.Y - _ownedFormLocation.Y;
            this.Left += X;
            this.Top += Y;
            _ownedFormLocation = p;
        }

        #region 关键点操作
        /// <summary>
        /// Starts a rotation drag. Capturing the mouse keeps MouseMove and MouseUp arriving at this
        /// handle even after the pointer leaves its 10-pixel circle.
        /// </summary>
        private void Capsheaf_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _isMouseDown = true;
            // The handlers are attached only to the ellipses made in drawPoint, so the cast yields
            // the handle that was pressed.
            _curCaptheaf = sender as Ellipse;
            _curCaptheaf.CaptureMouse();
            _mouseDownPoint = e.GetPosition(this);
        }

        private void Capsheaf_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDown)
            {
                _mouseMovePoint = e.GetPosition(this);
                // Handle names run from "_0" to "_3" in the order top-left, top-right,
                // bottom-left, bottom-right. Stripping the underscore and adding one gives 1 to 4;
                // for example, "_2" (bottom-left) becomes corner 3 in the native struct.
                _pointIndex = Convert.ToInt32(_curCaptheaf.Name.Replace("_", "").Trim()) + 1;//矩形图对应TDoubleLine结构体后顺序变化，需＋1，保证旋转对应的索引是鼠标点击的关键点的索引
                // moveGeometry uses the current _OPERATION, which Capsheaf_MouseEnter set to
                // rotation.
                moveGeometry(_mouseMovePoint);
            }
        }

        /// <summary>
        /// Ends the drag and releases capture so other shapes receive mouse input again.
        /// </summary>
        private void Capsheaf_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _isMouseDown = false;
            _curCaptheaf.ReleaseMouseCapture();
        }

        /// <summary>
        /// Entering a handle selects rotation (1 equals ROTAION) and shows the outline and handles
        /// again, which leaving the fill region or a line hides.
        /// </summary>
        private void Capsheaf_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_Rotate);
            _OPERATION = 1;
            changePoligonVisibility(Visibility.Visible);
        }

        /// <summary>
        /// Restores the arrow cursor and hides the outline and handles.
        /// </summary>
        private void Capsheaf_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
            changePoligonVisibility(Visibility.Hidden);
        }
        #endregion
        #region 区域操作
        /// <summary>
        /// All polygons, including both arrow heads, share these handlers. Each handler first
        /// checks that the shape last entered is the fill region, so the arrows ignore the mouse.
        /// Leaving the region also ends any drag and hides the outline.
        /// </summary>
        private void fillPolygon_MouseLeave(object sender, MouseEventArgs e)
        {
            if (_curPolygon == _geometryPolygons["fillPolygon"])
            {
                _isMouseDown = false;
                _geometryPolygons["fillPolygon"].ReleaseMouseCapture();
                changePoligonVisibility(Visibility.Hidden);
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Records which polygon the pointer is over. For the fill region it selects translation (2
        /// equals TRANSFER) and shows the outline and handles.
        /// </summary>
        private void fillPolygon_MouseEnter(object sender, MouseEventArgs e)
        {
            _curPolygon = sender as Polygon;
            if (_curPolygon == _geometryPolygons["fillPolygon"])
            {
                Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_hand);
                changePoligonVisibility(Visibility.Visible);
                _OPERATION = 2;
            }
        }

        /// <summary>
        /// Ends a translation drag and switches from the drag cursor back to the hand cursor shown
        /// while hovering.
        /// </summary>
        private void fillPolygon_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_curPolygon == _geometryPolygons["fillPolygon"])
            {
                _isMouseDown = false;
                _geometryPolygons["fillPolygon"].ReleaseMouseCapture();
                Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_hand);
            }
        }

        /// <summary>
        /// moveGeometry checks _isMouseDown itself, so plain hovering over the region changes
        /// nothing.
        /// </summary>
        private void fillPolygon_MouseMove(object sender, MouseEventArgs e)
        {
            if (_curPolygon == _geometryPolygons["fillPolygon"])
            {
                _mouseMovePoint = e.GetPosition(this);
                moveGeometry(_mouseMovePoint);
            }
        }

        /// <summary>
        /// Starts a translation drag. The captured polygon keeps receiving moves even if the
        /// pointer outruns it, and the press point is the base for the first offset.
        /// </summary>
        private void fillPolygon_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_curPolygon == _geometryPolygons["fillPolygon"])
            {
                _geometryPolygons["fillPolygon"].CaptureMouse();
                Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_drag);
                _isMouseDown = true;
                _mouseDownPoint = e.GetPosition(_viewCanvas);

            }
        }
        #endregion

        #region 直线操作
        /// <summary>
        /// Shared enter handler for every line made by drawLines. Only the left and right outline
        /// lines switch to broadening and get a resize cursor chosen from the line's angle, but any
        /// line shows the outline. Clearing _isMouseDown means no drag is active until a press on
        /// this line.
        /// </summary>
        private void poline_MouseEnter(object sender, MouseEventArgs e)
        {
            _curLine = sender as Polyline;

            if (_curLine == _geometryLines["leftLine"] || _curLine == _geometryLines["rightLine"])
            {
                _OPERATION = BORADEN;
                judgeMouseStyle(calculateThelta());
            }
            changePoligonVisibility(Visibility.Visible);
            _isMouseDown = false;
        }

        /// <summary>
        /// 判断当前鼠标样式
        /// </summary>
        /// <param name="thelta"></param>
        private void judgeMouseStyle(int thelta)
        {
            // Picks a resize cursor that crosses the line, for broadening. The bands cover the
            // integers 0 to 180: a horizontal line (0) gets the north-south cursor, and a vertical
            // line (90) gets the west-east cursor. For any other value the cursor is left as it
            // was.
            if (thelta >= 0 && thelta <= 30 || thelta >= 151 && thelta <= 180)
            {
                this.Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_NS);
            }
            else if (thelta >= 31 && thelta <= 70)
            {
                this.Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_NWSE);
            }
            else if (thelta >= 71 && thelta <= 110)
            {
                this.Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_WE);
            }
            else if (thelta >= 111 && thelta <= 150)
            {
                this.Cursor = CursorFactory.CreateCursor(Properties.Resources.cur_NESW);
            }
        }

        /// <summary>
        /// 计算鼠标样式角度
        /// </summary>
        /// <returns></returns>
        private int calculateThelta()
        {
            // Returns the angle in whole degrees, 0 to 180, between the current line and the
            // horizontal. The endpoints are first ordered so startPoint has the smaller Y, which
            // makes the result independent of which end the line was drawn from.
            Point startPoint = new Point();
            Point endPoint = new Point();
            Point tempPoint = new Point();
            if (_curLine.Points[0].Y < _curLine.Points[1].Y)
            {
                startPoint = _curLine.Points[0];
                endPoint = _curLine.Points[1];
            }
            else
            {
                startPoint = _curLine.Points[1];
                endPoint = _curLine.Points[0];
            }

            // Exactly vertical and exactly horizontal lines are answered directly; a line whose
            // two points are equal also falls into the vertical case.
            if (startPoint.X == endPoint.X)
            {
                return 90;
            }
            else if (startPoint.Y == endPoint.Y)
            {
                return 0;
            }
            else
            {
                // The angle is taken between the vector from end to start and a helper vector of
                // length 100 along +X from the end point, using the arc cosine of the normalized
                // dot product. Example: start (0, 0) and end (100, 100) give vectors (-100, -100)
                // and (100, 0), dot product -10000, lengths 141.42 and 100, cosine -0.7071, so 135
                // degrees and the north-east/south-west cursor.
                tempPoint = new Point(endPoint.X + 100, endPoint.Y);
                double cita = 0.0;
                double p0p1x = startPoint.X - endPoint.X;
                double p0p1y = startPoint.Y - endPoint.Y;
                double p0p2x = tempPoint.X - endPoint.X;
                double p0p2y = tempPoint.Y - endPoint.Y;
                double costita = p0p1x * p0p2x + p0p1y * p0p2y;
                double module = Math.Sqrt(p0p1x * p0p1x + p0p1y * p0p1y) * Math.Sqrt(p0p2x * p0p2x + p0p2y * p0p2y);
                cita = costita / module;
                // Converts radians to degrees and truncates toward zero, so 44.9 becomes 44.
                int degree = (int)(Math.Acos(cita) * 180 / 3.14159265);
                return degree;
            }
        }

        /// <summary>
        /// Only the side outline lines start a drag; _curLine comes from poline_MouseEnter, not
        /// from sender. Presses on other lines leave _isMouseDown false, so moveGeometry ignores
        /// their moves.
        /// </summary>
        private void poline_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_curLine == _geometryLines["leftLine"] || _curLine == _geometryLines["rightLine"])
            {
                _curLine.CaptureMouse();
                _isMouseDown = true;
                _mouseDownPoint = e.GetPosition(_viewCanvas);
            }
        }

        /// <summary>
        /// Runs for every line on every move; moveGeometry acts only while a drag is active.
        /// </summary>
        private void poline_MouseMove(object sender, MouseEventArgs e)
        {
            _mouseMovePoint = e.GetPosition(this);
            moveGeometry(_mouseMovePoint);
        }

        /// <summary>
        /// Raises this class's Activated event on every release over any line, then releases
        /// capture and ends the drag.
        /// </summary>
        private void poline_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OnActivated(e);
            _curLine.ReleaseMouseCapture();
            _isMouseDown = false;
        }

        private void poline_MouseLeave(object sender, MouseEventArgs e)
        {
            _isMouseDown = false;
            this.Cursor = Cursors.Arrow;
            changePoligonVisibility(Visibility.Hidden);
        }
        #endregion

        /// <summary>
        /// Raises only the Activated event declared below, which hides Window.Activated under the
        /// same name; base.OnActivated is not called. It runs both when WPF activates this window
        /// and when poline_MouseUp calls it.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            if (Activated != null)
                Activated(this, e);
        }

        public event EventHandler Activated;


        /// <summary>
        /// Unsubscribes everything the constructor subscribed. Removing with a new delegate
        /// instance works because delegates compare equal when they point at the same method on the
        /// same object.
        /// </summary>
        private void HollowLine_Closing(object sender, CancelEventArgs e)
        {
            _ownedForm.LocationChanged -= new EventHandler(_ownedForm_LocationChanged);
            _ownedForm.VisibleChanged -= new EventHandler(_ownedForm_VisibleChanged);
            _ownedForm.Activated -= new EventHandler(_ownedForm_Activated);
            _ownedForm.Deactivate -= new EventHandler(_ownedForm_Deactivate);
            this.Closing -= new CancelEventHandler(HollowLine_Closing);
            Environments.ChangeHollowTopmost -= new CommonLibrary.Event.EventHandlerOfBoolean(Environments_ChangeHollowTopmost);
        }

        /// <summary>
        /// Passes the application-wide topmost flag on to this window.
        /// </summary>
        void Environments_ChangeHollowTopmost(object sender, bool e)
        {
            ChangeTopmost(e);
        }

        /// <summary>
        /// 指定窗口的矩形位置大小
        /// </summary>
        /// <param name="x">矩形左上角顶点的X坐标值</param>
        /// <param name="y">矩形左上角顶点的Y坐标值</param>
        /// <param name="width">矩形的宽</param>
        /// <param name="height">矩形的高</param>
        public void SetRectangle(int x, int y, int width, int height)
        {
            // Sizes and places the window, then builds every shape for that size, since
            // CreateGeometry reads Width and Height as the native image size. This step creates
            // the dictionary entries the rest of the class reads, so it must come before
            // setPoints, GetPoints or any mouse input.
            this.Left = x;
            this.Top = y;
            this.Width = width;
            this.Height = height;
            // Uses the direction decoded in the constructor or set through Direction.
            CreateGeometry(_direction);
        }

        /// <summary>
        /// 0 selects the double-line native functions and 1 the single-line ones; it is set by the
        /// constructor or LineType and read at every native call.
        /// </summary>
        private int _lineType = 0;
        
        /// <summary>
        /// 改变底部箭头可见
        /// </summary>
        /// <param name="direction"></param>
        public unsafe int changeBottonArrowVisbility(int direction)
        {
            // The direction is written into the struct before the native recompute. If the call
            // returns a non-zero code, the method returns that code and leaves _direction and the
            // arrow visibility as they were.
            tDoubleLine.direction = direction;
            int result = -1;
            fixed (TDoubleLine* p = &tDoubleLine)
            {
                result = CalDoubleLine(p, null);
            }
            if (result != 0)
                return result;
            _direction = direction;
            // Only TRANSFER (2) shows the bottom arrow and its shaft; any other direction hides
            // them. CreateGeometry calls this only in double-line mode.
            Visibility visibility = (direction == TRANSFER ? Visibility.Visible : Visibility.Hidden);
            _geometryLines["botArrowMidLine"].Visibility = visibility;
            _geometryPolygons["botArrowPolygon"].Visibility = visibility;
            return result;
        }

        #region SETTER and GETTER
        /// <summary>
        /// 初始化直线四个边界点
        /// </summary>
        public unsafe void setPoints(List<System.Drawing.Point> points)
        {
            // Converts each incoming point with the Transform extension. At least four points are
            // needed because indexes 0 to 3 are read below; any after the fourth are ignored.
            List<Point> pointList = new List<Point>();
            foreach (System.Drawing.Point p in points)
            {
                pointList.Add(p.Transform());
            }
            // The native call takes ten ints: the x and y of the four points in input order, then
            // the fixed pair 1 and -1. Example: points (10,20), (200,20), (10,150), (200,150) give
            // 10, 20, 200, 20, 10, 150, 200, 150, 1, -1.
            int[] point = new int[10];
            for (int i = 0; i < point.Length; i += 2)
            {
                if (i < 8)
                {
                    // The int cast truncates coordinates to whole pixels.
                    point[i] = (int)pointList[i/2].X;
                    point[i + 1] = (int)pointList[i/2].Y;
                }
                else
                {
                    point[i] = 1;
                    point[i + 1] = -1;
                }
            }
            // Both the array and the struct stay pinned for the native call, which converts the
            // points into the struct relative to the current window size.
            fixed (int* p1 = point)
            {
                fixed (TDoubleLine* p2 = &tDoubleLine)
                {
                    if (_lineType == 1)
                    {
                        TransRegionPointToSingleLine(p1, (int)this.Width, (int)this.Height, p2);
                    }
                    else
                    {
                        TransRegionPointToDoubleLine(p1, (int)this.Width, (int)this.Height, p2);
                    }
                }
            }
            // The struct does not move anything on screen by itself. initPoint copies the new
            // coordinates into the dictionary and changeLinePosition moves the existing shapes, so
            // SetRectangle must already have created them.
            initPoint(tDoubleLine);
            changeLinePosition();
        }

        /// <summary>
        /// 获取直线四个坐标点
        /// </summary>
        /// <returns></returns>
        public List<System.Drawing.Point> GetPoints()
        {
            // Returns the four line endpoints in the order top-line start, top-line end,
            // bottom-line start, bottom-line end, converted back with Transform; arrow and region
            // corners are not included.
            return new List<System.Drawing.Point>()
            {
                _geometryPoints["topLinePoint1"].Transform(),
                _geometryPoints["topLinePoint2"].Transform(),
                _geometryPoints["botLinePoint1"].Transform(),
                _geometryPoints["botLinePoint2"].Transform()
            };
        }

        /// <summary>
        /// 改变窗口置顶
        /// </summary>
        /// <param name="topmost"></param>
        private void ChangeTopmost(bool topmost)
        {
            // Called from the Environments handler; the owner's Activated and Deactivate handlers
            // set the same property directly.
            this.Topmost = topmost;
        }
       
        /// <summary>
        /// 设置GeometryPoints每个点信息
        /// </summary>
        /// <param name="tdl"></param>
        private unsafe void initPoint(TDoubleLine tdl)
        {
            // tdl is a copy of the struct, so reading it cannot change tDoubleLine. Every key is
            // rewritten on each call, which is how the first call from CreateGeometry creates the
            // entries and later calls refresh them. Any exception is logged and swallowed, which
            // can leave some entries updated and others not.
            try
            {
                _geometryPoints["topLinePoint1"] = new Point(tdl.drawcoor.topLineX1, tdl.drawcoor.topLineY1);
                _geometryPoints["topLinePoint2"] = new Point(tdl.drawcoor.topLineX2, tdl.drawcoor.topLineY2);
                _geometryPoints["topArrowTopPoint"] = new Point(tdl.drawcoor.topArrow.centerpoleX2, tdl.drawcoor.topArrow.centerpoleY2);
                _geometryPoints["topArrowLeftPoint"] = new Point(tdl.drawcoor.topArrow.leftedgeX1, tdl.drawcoor.topArrow.leftedgeY1);
                _geometryPoints["topArrowRightPoint"] = new Point(tdl.drawcoor.topArrow.rightedgeX1, tdl.drawcoor.topArrow.rightedgeY1);
                //三角形重心计算
                double topArrowCenterPointX = (_geometryPoints["topArrowLeftPoint"].X + _geometryPoints["topArrowRightPoint"].X + _geometryPoints["topArrowTopPoint"].X) / 3,
                    topArrowCenterPointY = (_geometryPoints["topArrowLeftPoint"].Y + _geometryPoints["topArrowRightPoint"].Y + _geometryPoints["topArrowTopPoint"].Y) / 3;

                // Each arrow shaft runs from the native shaft start to the centroid of the arrow's
                // triangle, the average of its three corners. Example: left (0,0), right (6,0) and
                // tip (3,9) give (3,3), which is also the notch vertex used by CreatePolygon and
                // moveArrow.
                _geometryPoints["topArrowMidLinePoint1"] = new Point(tdl.drawcoor.topArrow.centerpoleX1, tdl.drawcoor.topArrow.centerpoleY1);
                _geometryPoints["topArrowMidLinePoint2"] = new Point(topArrowCenterPointX, topArrowCenterPointY);

                _geometryPoints["botLinePoint1"] = new Point(tdl.drawcoor.botLineX1, tdl.drawcoor.botLineY1);
                _geometryPoints["botLinePoint2"] = new Point(tdl.drawcoor.botLineX2, tdl.drawcoor.botLineY2);

                _geometryPoints["botArrowTopPoint"] = new Point(tdl.drawcoor.botArrow.centerpoleX2, tdl.drawcoor.botArrow.centerpoleY2);
                _geometryPoints["botArrowLeftPoint"] = new Point(tdl.drawcoor.botArrow.leftedgeX1, tdl.drawcoor.botArrow.leftedgeY1);
                _geometryPoints["botArrowRightPoint"] = new Point(tdl.drawcoor.botArrow.rightedgeX1, tdl.drawcoor.botArrow.rightedgeY1);
                double botArrowCenterPointX = (_geometryPoints["botArrowLeftPoint"].X + _geometryPoints["botArrowRightPoint"].X + _geometryPoints["botArrowTopPoint"].X) / 3,
                    botArrowCenterPointY = (_geometryPoints["botArrowLeftPoint"].Y + _geometryPoints["botArrowRightPoint"].Y + _geometryPoints["botArrowTopPoint"].Y) / 3;

                _geometryPoints["botArrowMidLinePoint1"] = new Point(tdl.drawcoor.botArrow.centerpoleX1, tdl.drawcoor.botArrow.centerpoleY1);
                _geometryPoints["botArrowMidLinePoint2"] = new Point(botArrowCenterPointX, botArrowCenterPointY);
                //求出两端线垂直平分线交点
                double cenX = (_geometryPoints["topLinePoint1"].X + _geometryPoints["topLinePoint2"].X + _geometryPoints["botLinePoint1"].X + _geometryPoints["botLinePoint2"].X) / 4,
                 cenY = (_geometryPoints["topLinePoint1"].Y + _geometryPoints["topLinePoint2"].Y + _geometryPoints["botLinePoint1"].Y + _geometryPoints["botLinePoint2"].Y) / 4;
                // The stored midpoint is the plain average of the four line endpoints. Example:
                // top line (0,0)-(100,0) and bottom line (0,60)-(100,60) give (50,30).
                _geometryPoints["geometryMidPoint"] = new Point(cenX, cenY);

                // The four region corners feed the fill polygon, its outline lines and the corner
                // handles.
                _geometryPoints["topLeftPoint"] = new Point(tdl.drawcoor.topLeftX, tdl.drawcoor.topLeftY);
                _geometryPoints["topRightPoint"] = new Point(tdl.drawcoor.topRightX, tdl.drawcoor.topRightY);
                _geometryPoints["botLeftPoint"] = new Point(tdl.drawcoor.botLeftX, tdl.drawcoor.botLeftY);
                _geometryPoints["botRightPoint"] = new Point(tdl.drawcoor.botRightX, tdl.drawcoor.botRightY);
            }
            catch (Exception ex)
            {
                Outputer.WriteLine("[HOLLOW.LINE]",ex);
            }
        }
        #endregion
        /// <summary>
        /// 创建几何图元
        /// </summary>
        /// <param name="direction"></param>
        private unsafe void CreateGeometry(int direction)//初始化图形
        {
            // The native initialization fits the shape to the window, so Width and Height must
            // already be set; the casts drop fractional pixels.
            tDoubleLine.ImgWidth = (int)this.Width; //矩形检测长度
            tDoubleLine.ImgHeight = (int)this.Height;//矩形检测高度
            fixed (TDoubleLine* p = &tDoubleLine)
            {
                if (_lineType == 1)
                {
                    InitializeSingleLine(p);
                }
                else
                {
                    InitializeDoubleLine(p);
                }
            }
            // The dictionary points must exist before any shape below reads them.
            initPoint(tDoubleLine);

            //创建polygon
            _geometryPolygons["topArrowPolygon"] = CreatePolygon(_geometryPoints, _topLineFocusedStrokeColor, 1.0, 2);
            // Creation order is drawing order: arrow heads first, then the four main lines, then
            // the fill region and its outline. drawPoint adds the handles last, so they sit on top
            // and are hit-tested first.
            _geometryPolygons["botArrowPolygon"] = CreatePolygon(_geometryPoints, _botLineFocusedStrokeColor, 1.0, 3);
            //生成六条线段
            _geometryLines["topLine"] = drawLines(_geometryPoints["topLinePoint1"], _geometryPoints["topLinePoint2"], _topLineNormalStrokeColor, 5);
            _geometryLines["topArrowMidLine"] = drawLines(_geometryPoints["topArrowMidLinePoint1"], _geometryPoints["topArrowMidLinePoint2"], _topLineNormalStrokeColor, 5);
            _geometryLines["botLine"] = drawLines(_geometryPoints["botLinePoint1"], _geometryPoints["botLinePoint2"], _botLineNormalStrokeColor, 5);
            _geometryLines["botArrowMidLine"] = drawLines(_geometryPoints["botArrowMidLinePoint1"], _geometryPoints["botArrowMidLinePoint2"], _botLineNormalStrokeColor, 5);
            //创建多边形
            _geometryPolygons["fillPolygon"] = CreatePolygon(_geometryPoints, _fillFocusedColor, 0.01, 1);
            // The fill region above gets opacity 0.01, nearly invisible but still hit-testable
            // because its brush is not null, so it can catch presses for translation. The outline
            // lines added after it lie above it and catch the pointer first when they are shown.
            _geometryLines["leftLine"] = drawLines(_geometryPoints["topLeftPoint"], _geometryPoints["botLeftPoint"], _fillLineColor, 2);
            _geometryLines["rightLine"] = drawLines(_geometryPoints["topRightPoint"], _geometryPoints["botRightPoint"], _fillLineColor, 2);
            _geometryLines["polygonTopLine"] = drawLines(_geometryPoints["topLeftPoint"], _geometryPoints["topRightPoint"], _fillLineColor, 2);
            _geometryLines["polygonBotLine"] = drawLines(_geometryPoints["botLeftPoint"], _geometryPoints["botRightPoint"], _fillLineColor, 2);
            // The outline and handles start hidden. Hidden elements are not hit-tested, so the
            // side lines cannot be grabbed until entering the region or a line shows them.
            changePoligonVisibility(Visibility.Hidden);
            drawPoint(_geometryPoints);
            // In single-line mode the bottom-arrow visibility is not adjusted from the direction.
            if (_lineType != 1)
            {
                changeBottonArrowVisbility(direction);
            }
        }

        /// <summary>
        /// 改变几何图元可见性
        /// </summary>
        /// <param name="visiable"></param>
        private void changePoligonVisibility(Visibility visiable)
        {
            // The fill region and the main lines stay visible; only the four outline lines and the
            // handle canvas toggle.
            _geometryLines["leftLine"].Visibility = visiable;
            _geometryLines["rightLine"].Visibility = visiable;
            _geometryLines["polygonTopLine"].Visibility = visiable;
            _geometryLines["polygonBotLine"].Visibility = visiable;
            _capsheafCanvas.Visibility = visiable;
        }

        /// <summary>
        /// 创建几何图元Polygon
        /// </summary>
        /// <param name="geometryPoints"></param>
        /// <param name="fillColor"></param>
        /// <param name="opacity"></param>
        /// <param name="polygonFlag"></param>
        /// <returns>Polygon对象</returns>
        private System.Windows.Shapes.Polygon CreatePolygon(Dictionary<string, Point> geometryPoints, Color fillColor, double opacity, int polygonFlag) //polygonFlag  1区域，2上箭头，3下箭头
        {
            // Flag 1 gives the region corners in the order top-left, top-right, bottom-right,
            // bottom-left. Flag 2 or 3 gives the top or bottom arrow as tip, right corner,
            // centroid, left corner, so the centroid forms a notch. Any other flag gives an empty
            // polygon.
            List<Point> points = new List<Point>();
            switch (polygonFlag)
            {
                case 1:
                    points.Add(geometryPoints["topLeftPoint"]);
                    points.Add(geometryPoints["topRightPoint"]);
                    points.Add(geometryPoints["botRightPoint"]);
                    points.Add(geometryPoints["botLeftPoint"]);
                    break;
                case 2:
                case 3:
                    string str = polygonFlag == 2 ? "top" : "bot";
                    points.Add(geometryPoints[str + "ArrowTopPoint"]);
                    points.Add(geometryPoints[str + "ArrowRightPoint"]);
                    points.Add(geometryPoints[str + "ArrowMidLinePoint2"]);
                    points.Add(geometryPoints[str + "ArrowLeftPoint"]);
                    break;
            }
            Polygon resultPolygon = drawPolygon(points, fillColor, opacity);
            return resultPolygon;
        }
        /// <summary>
        /// 绘线
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="color"></param>
        /// <param name="thickness"></param>
        /// <returns>Polyline对象</returns>
        private System.Windows.Shapes.Polyline drawLines(Point startPoint, Point endPoint, Color color, int thickness)
        {
            // Each line gets all five line handlers, so every line shows the outline on hover,
            // though only the side lines can start a drag. The line is added to the canvas here,
            // so its place in the creation order sets its stacking.
            InvalidateVisual();
            System.Windows.Shapes.Polyline pl = new System.Windows.Shapes.Polyline();
            pl.Stroke = new SolidColorBrush(color);
            pl.StrokeThickness = thickness;
            pl.Points.Add(startPoint);
            pl.Points.Add(endPoint);
            pl.MouseDown += new MouseButtonEventHandler(poline_MouseDown);
            pl.MouseMove += new MouseEventHandler(poline_MouseMove);
            pl.MouseUp += new MouseButtonEventHandler(poline_MouseUp);
            pl.MouseEnter += new MouseEventHandler(poline_MouseEnter);
            pl.MouseLeave += new MouseEventHandler(poline_MouseLeave);
            _viewCanvas.Children.Add(pl);
            return pl;
        }

        /// <summary>
        /// 画Polygon
        /// </summary>
        /// <param name="points"></param>
        /// <param name="fillColor"></param>
        /// <param name="opacity"></param>
        /// <returns></returns>
        private System.Windows.Shapes.Polygon drawPolygon(List<Point> points, Color fillColor, double opacity)
        {
            // Every polygon, the arrows included, gets the fill-region handlers; those handlers
            // filter by comparing the shape with the fillPolygon entry.
            System.Windows.Shapes.Polygon polygon = new System.Windows.Shapes.Polygon();
            polygon.Points = new PointCollection(points);
            polygon.Fill = new SolidColorBrush(fillColor);
            polygon.Opacity = opacity;
            polygon.MouseDown += new MouseButtonEventHandler(fillPolygon_MouseDown);
            polygon.MouseMove += new MouseEventHandler(fillPolygon_MouseMove);
            polygon.MouseUp += new MouseButtonEventHandler(fillPolygon_MouseUp);
            polygon.MouseEnter += new MouseEventHandler(fillPolygon_MouseEnter);
            polygon.MouseLeave += new MouseEventHandler(fillPolygon_MouseLeave);
            _viewCanvas.Children.Add(polygon);
            return polygon;
        }
        /// <summary>
        /// 绘制关键点
        /// </summary>
        /// <param name="geometryPoints"></param>
        private void drawPoint(Dictionary<string, Point> geometryPoints)
        {
            // The handle order top-left, top-right, bottom-left, bottom-right defines both the
            // names "_0" to "_3" and the child order that movePoint relies on.
            List<Point> points = new List<Point>();
            points.Add(geometryPoints["topLeftPoint"]);
            points.Add(geometryPoints["topRightPoint"]);
            points.Add(geometryPoints["botLeftPoint"]);
            points.Add(geometryPoints["botRightPoint"]);
            // A fresh canvas replaces the field's earlier instance, so changePoligonVisibility
            // controls the one actually added below.
            _capsheafCanvas = new System.Windows.Controls.Canvas();
            foreach (Point point in points)
            {
                System.Windows.Shapes.Ellipse capsheaf = GeometryUtil.CreateCircle(_fillFocusedColor,_botLineNormalStrokeColor,1,KEY_POINT_THICKNESS);

                capsheaf.Tag = point;
                // The name is the corner's position in the list; Capsheaf_MouseMove turns it back
                // into a native corner index.
                capsheaf.Name = string.Format("_{0}", points.IndexOf(point));
                capsheaf.MouseEnter += new MouseEventHandler(Capsheaf_MouseEnter);
                capsheaf.MouseLeave += new MouseEventHandler(Capsheaf_MouseLeave);
                capsheaf.MouseDown += new MouseButtonEventHandler(Capsheaf_MouseDown);
                capsheaf.MouseMove += new MouseEventHandler(Capsheaf_MouseMove);
                capsheaf.MouseUp += new MouseButtonEventHandler(Capsheaf_MouseUp);
                // The margins place the 10×10 panel around the point inside the canvas. With the
                // integer half-size 5 and stroke 1, a point (100, 80) in a 400×300 window gives
                // left 96, top 76, right 294 and bottom 214.
                double left = point.X - KEY_POINT_THICKNESS / 2 + KEY_POINT_STROKE_THICKNESS,
                top = point.Y - KEY_POINT_THICKNESS / 2 + KEY_POINT_STROKE_THICKNESS,
                right = this.Width - point.X - KEY_POINT_THICKNESS / 2 - KEY_POINT_STROKE_THICKNESS,
                bottom = this.Height - point.Y - KEY_POINT_THICKNESS / 2 - KEY_POINT_STROKE_THICKNESS;
                System.Windows.Controls.Panel p = new StackPanel();
                p.Width = 10;
                p.Height = 10;
                p.Margin = new Thickness(left, top, right, bottom);
                p.Children.Add(capsheaf);
                _capsheafCanvas.Children.Add(p);
            }
            // The handles start hidden and appear together with the outline.
            _capsheafCanvas.Visibility = Visibility.Hidden;
            _viewCanvas.Children.Add(_capsheafCanvas);
        }

        /// <summary>
        /// 移动几何图元
        /// </summary>
        /// <param name="mouseMovePoint"></param>
        private unsafe void moveGeometry(Point mouseMovePoint)
        {
            // The handlers call this on every move, but nothing is sent to the native code unless
            // a drag is active.
            if (_isMouseDown)
            {
                switch (_OPERATION)
                {
                    // Rotation sends the absolute pointer position together with the 1-based
                    // corner index from Capsheaf_MouseMove.
                    case ROTAION:
                        tDoubleLine.operation.operationId = ROTAION;
                        tDoubleLine.operation.rotation.pointId = _pointIndex;
                        tDoubleLine.operation.rotation.x = (int)mouseMovePoint.X;
                        tDoubleLine.operation.rotation.y = (int)mouseMovePoint.Y;
                        break;
                    // Translation sends the offset since the last processed position, not since
                    // the press. Example: a press at (50, 50) and a move to (53, 48) send (3, -2);
                    // a next move to (55, 48) sends (2, 0).
                    case TRANSFER:
                        tDoubleLine.operation.operationId = TRANSFER;
                        double OffsetX = mouseMovePoint.X - _mouseDownPoint.X,
                            OffsetY = mouseMovePoint.Y - _mouseDownPoint.Y;
                        _midPoint = new Point(_midPoint.X + OffsetX, _midPoint.Y + OffsetY);
                        tDoubleLine.operation.transfer.x = (int)(OffsetX);
                        tDoubleLine.operation.transfer.y = (int)(OffsetY);
                        break;
                    // Spacing sends the absolute pointer position, with line id 1 when the current
                    // line is the outline's top line and 2 otherwise.
                    case SPACING:
                        tDoubleLine.operation.operationId = SPACING;
                        tDoubleLine.operation.spaceing.lineId = (_curLine == _geometryLines["polygonTopLine"] ? 1 : 2);
                        tDoubleLine.operation.spaceing.x = (int)mouseMovePoint.X;
                        tDoubleLine.operation.spaceing.y = (int)mouseMovePoint.Y;
                        break;
                    // Broadening sends the segment from the last processed position to the current
                    // one.
                    case BORADEN:
                        tDoubleLine.operation.operationId = BORADEN;
                        tDoubleLine.operation.broaden.startX = (int)_mouseDownPoint.X;
                        tDoubleLine.operation.broaden.startY = (int)_mouseDownPoint.Y;
                        tDoubleLine.operation.broaden.endX = (int)mouseMovePoint.X;
                        tDoubleLine.operation.broaden.endY = (int)mouseMovePoint.Y;
                        break;
                }
                // The native recompute, chosen by line type, updates the pinned struct in place.
                fixed (TDoubleLine* p = &tDoubleLine)
                {
                    if (_lineType == 1)
                    {
                        CalSingleLine(p, null);
                    }
                    else
                    {
                        CalDoubleLine(p, null);
                    }
                }
                // Results are copied and the shapes moved before the base point is updated.
                initPoint(tDoubleLine);
                changeLinePosition();
                // Making the current position the new base turns each translate and broaden step
                // into an increment. Without it, offsets would be measured from the press point
                // every time, so each move would re-apply the whole distance already travelled.
                _mouseDownPoint = mouseMovePoint;
            }
        }

        /// <summary>
        /// 改变几何图元位置
        /// </summary>
        private void changeLinePosition()
        {
            // Writes new endpoints into the existing Polyline objects instead of creating new
            // ones, so the shapes, their handlers and their stacking stay as CreateGeometry made
            // them. Every line key must already exist.
            _geometryLines["topLine"].Points[0] = _geometryPoints["topLinePoint1"];
            _geometryLines["topLine"].Points[1] = _geometryPoints["topLinePoint2"];

            _geometryLines["botLine"].Points[0] = _geometryPoints["botLinePoint1"];
            _geometryLines["botLine"].Points[1] = _geometryPoints["botLinePoint2"];

            _geometryLines["topArrowMidLine"].Points[0] = _geometryPoints["topArrowMidLinePoint1"];
            _geometryLines["topArrowMidLine"].Points[1] = _geometryPoints["topArrowMidLinePoint2"];

            _geometryLines["botArrowMidLine"].Points[0] = _geometryPoints["botArrowMidLinePoint1"];
            _geometryLines["botArrowMidLine"].Points[1] = _geometryPoints["botArrowMidLinePoint2"];

            _geometryLines["leftLine"].Points[0] = _geometryPoints["topLeftPoint"];
            _geometryLines["leftLine"].Points[1] = _geometryPoints["botLeftPoint"];

            _geometryLines["rightLine"].Points[0] = _geometryPoints["topRightPoint"];
            _geometryLines["rightLine"].Points[1] = _geometryPoints["botRightPoint"];

            _geometryLines["polygonTopLine"].Points[0] = _geometryPoints["topLeftPoint"];
            _geometryLines["polygonTopLine"].Points[1] = _geometryPoints["topRightPoint"];

            _geometryLines["polygonBotLine"].Points[0] = _geometryPoints["botLeftPoint"];
            _geometryLines["polygonBotLine"].Points[1] = _geometryPoints["botRightPoint"];

            // The fill region, handles and arrow heads are updated from the same dictionary as the
            // lines, so every shape reflects one native result.
            movePolygon(_geometryPoints);
            movePoint(_geometryPoints);
            moveArrow(_geometryPoints, true);
            moveArrow(_geometryPoints, false);
        }

        /// <summary>
        /// 移动箭头
        /// </summary>
        /// <param name="geometryPoints"></param>
        /// <param name="arrowFlag"></param>
        private void moveArrow(Dictionary<string, Point> geometryPoints, bool arrowFlag)//arrowFlag真为上箭头
        {
            // Uses the same vertex order as CreatePolygon, so the arrow keeps its notched shape.
            List<Point> points = new List<Point>();
            string str = arrowFlag ? "top" : "bot";
            points.Add(geometryPoints[str + "ArrowTopPoint"]);
            points.Add(geometryPoints[str + "ArrowRightPoint"]);
            points.Add(geometryPoints[str + "ArrowMidLinePoint2"]);
            points.Add(geometryPoints[str + "ArrowLeftPoint"]);
            _geometryPolygons[str + "ArrowPolygon"].Points = new PointCollection(points);
        }

        /// <summary>
        /// 移动Polygon
        /// </summary>
        /// <param name="geometryPoints"></param>
        private void movePolygon(Dictionary<string, Point> geometryPoints)
        {
            // Same corner order as the region built by CreatePolygon with flag 1.
            List<Point> points = new List<Point>();
            points.Add(geometryPoints["topLeftPoint"]);
            points.Add(geometryPoints["topRightPoint"]);
            points.Add(geometryPoints["botRightPoint"]);
            points.Add(geometryPoints["botLeftPoint"]);
            _geometryPolygons["fillPolygon"].Points = new PointCollection(points);
        }

        /// <summary>
        /// 移动关键点位置
        /// </summary>
        /// <param name="geometryPoints"></param>
        private void movePoint(Dictionary<string, Point> geometryPoints)
        {
            // The corner order matches drawPoint, so an index in this list picks the matching
            // panel in _capsheafCanvas.
            List<Point> points = new List<Point>();
            points.Add(geometryPoints["topLeftPoint"]);
            points.Add(geometryPoints["topRightPoint"]);
            points.Add(geometryPoints["botLeftPoint"]);
            points.Add(geometryPoints["botRightPoint"]);
            foreach (Point point in points)
            {
                // Same margin formula as drawPoint.
                double left = point.X - KEY_POINT_THICKNESS / 2 + KEY_POINT_STROKE_THICKNESS,
                top = point.Y - KEY_POINT_THICKNESS / 2 + KEY_POINT_STROKE_THICKNESS,
                right = this.Width - point.X - KEY_POINT_THICKNESS / 2 - KEY_POINT_STROKE_THICKNESS,
                bottom = this.Height - point.Y - KEY_POINT_THICKNESS / 2 - KEY_POINT_STROKE_THICKNESS;
                int index = points.IndexOf(point);
                System.Windows.Controls.Panel p = (System.Windows.Controls.Panel)_capsheafCanvas.Children[index];
                Thickness t = new Thickness(left, top, right, bottom);
                p.Margin = t;
            }
        }

        /// <summary>
        /// 重绘图元
        /// </summary>
        protected void Invalidate()
        {
            // The key check lets Focused be set before SetRectangle has built the shapes. In that
            // case only the flag changes, and the colors are applied the next time Focused changes
            // after creation.
            if (_geometryPolygons.ContainsKey("fillPolygon") && _geometryPolygons["fillPolygon"] != null)
            {
                // One brush per line pair, so each line's stroke, its shaft and its arrow-head
                // fill change together.
                Brush b = new SolidColorBrush(_focused ?
                    _topLineFocusedStrokeColor :
                    _topLineNormalStrokeColor);
                _geometryLines["topLine"].Stroke = b;
                _geometryLines["topArrowMidLine"].Stroke = b;
                _geometryPolygons["topArrowPolygon"].Fill = b;

                Brush b2 = new SolidColorBrush(_focused ?
                    _botLineFocusedStrokeColor :
                    _botLineNormalStrokeColor);
                _geometryLines["botLine"].Stroke = b2;
                _geometryLines["botArrowMidLine"].Stroke = b2;
                _geometryPolygons["botArrowPolygon"].Fill = b2;
            }
        }
        /// <summary>
        /// 设置Focused属性
        /// </summary>
        public bool Focused
        {
            get { return _focused; }
            set
            {
                // Redraws only when the value actually changes.
                if (_focused != value)
                {
                    _focused = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 设置箭头方向以及取得箭头方向
        /// </summary>
        public int Direction
        {
            // The setter only stores the value, which takes effect the next time SetRectangle
            // builds the shapes. changeBottonArrowVisbility instead updates the native struct and
            // the arrow, and it stores the value only when the native call succeeds.
            get { return _direction; }
            set { _direction = value; }
        }
        /// <summary>
        /// 设置类型 单线与双线
        /// </summary>
        public int LineType
        {
            // Must be set before SetRectangle and setPoints to choose the single-line (1) or
            // double-line (0) native functions, because every native call site reads it.
            get { return _lineType; }
            set { _lineType = value; }
        }

    }
}
