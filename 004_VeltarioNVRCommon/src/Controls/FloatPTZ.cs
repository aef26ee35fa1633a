/*
 * The floating PTZ arrow over the focused video tile of a DivisionViewTableLayoutControl (its Parent).
 * The tile is cut in a 3 x 3 grid (GetXYIn9Grids); as the pointer moves over a border cell, the grid
 * places the panel in that cell (Relocation) with the arrow of its direction. Area is that
 * direction as a PTZActionType (TurnLeft, TurnRight, TurnUp, TurnDown and the four diagonals 11-14);
 * the centre cell (-100) shows none. A press on the arrow turns the tile's camera that way (request
 * 9, as the tile's patrol does). Type 0 draws the arrows of a grid cell, 1 the large ones of a full
 * screen or float window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.OptimusPrime.Base;

namespace Veltario.NVR.Common.Controls
{
    public partial class FloatPTZ : ModuleBase
    {
        private const int PTZ_ACTION_REQUEST = 9;
        // Direction -> (column, row) of the grid cell and the name of its arrow images.
        private static readonly Dictionary<int, KeyValuePair<Point, string>> Arrows = new Dictionary<int, KeyValuePair<Point, string>>
        {
            { (int)PTZActionType.TurnLeft, new KeyValuePair<Point, string>(new Point(0, 1), "left") },
            { (int)PTZActionType.TurnRight, new KeyValuePair<Point, string>(new Point(2, 1), "right") },
            { (int)PTZActionType.TurnUp, new KeyValuePair<Point, string>(new Point(1, 0), "top") },
            { (int)PTZActionType.TurnDown, new KeyValuePair<Point, string>(new Point(1, 2), "down") },
            { (int)PTZActionType.TurnUpLeft, new KeyValuePair<Point, string>(new Point(0, 0), "top_left") },
            { (int)PTZActionType.TurnUpRight, new KeyValuePair<Point, string>(new Point(2, 0), "top_right") },
            { (int)PTZActionType.TurnDownLeft, new KeyValuePair<Point, string>(new Point(0, 2), "bottom_left") },
            { (int)PTZActionType.TurnDownRight, new KeyValuePair<Point, string>(new Point(2, 2), "bottom_right") },
        };

        private readonly PictureBox ptbArrow = new PictureBox();
        private int _area = -1;

        public FloatPTZ(PlayType playType)
        {
            PlayType = playType;
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            Visible = false;
            Size = new Size(48, 48);
            ptbArrow.Dock = DockStyle.Fill;
            ptbArrow.SizeMode = PictureBoxSizeMode.Zoom;
            ptbArrow.Cursor = Cursors.Hand;
            ptbArrow.MouseDown += (sender, e) => { ShowArrow(true); Turn(); };
            ptbArrow.MouseUp += (sender, e) => ShowArrow(false);
            ptbArrow.MouseLeave += (sender, e) =>
            {
                if (Vct == null || !Vct.RectangleToScreen(Vct.ClientRectangle).Contains(MousePosition)) Visible = false;
            };
            Controls.Add(ptbArrow);
        }

        public PlayType PlayType { get; private set; }

        public ViewControl Vct { get; set; }

        /// <summary>
        /// 0 in a grid cell, 1 in a full screen or float window.
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// The direction the panel shows, -1 before it is placed.
        /// </summary>
        public int Area
        {
            get { return _area; }
        }

        /// <summary>
        /// Hides or shows the panel; a hide while the pointer is on the panel itself (the tile
        /// reports the pointer leaving it for the panel) keeps it.
        /// </summary>
        public void SetVisible(bool visible)
        {
            if (!visible && Visible && RectangleToScreen(ClientRectangle).Contains(MousePosition)) return;
            Visible = visible;
        }

        /// <summary>
        /// The x of the grid's two inner columns and the y of its two inner rows, in the focused
        /// tile's coordinates.
        /// </summary>
        public void GetXYIn9Grids(out int left, out int right, out int top, out int bottom)
        {
            DivisionViewTableLayoutControl dvt = Parent as DivisionViewTableLayoutControl;
            Control tile = (dvt != null ? dvt.GetFocusedViewControl() : null) ?? Vct;
            Size size = tile != null ? tile.Size : Size.Empty;
            left = size.Width / 3;
            right = size.Width * 2 / 3;
            top = size.Height / 3;
            bottom = size.Height * 2 / 3;
        }

        /// <summary>
        /// Shows the panel in the cell of the direction (a PTZActionType); -1 keeps the direction and
        /// follows the tile, any other value hides it.
        /// </summary>
        public void Relocation(int area)
        {
            if (area != -1) _area = area;
            if (Vct == null || !Arrows.ContainsKey(_area))
            {
                Visible = false;
                return;
            }
            Point cell = Arrows[_area].Key;
            Point center = Vct.PointToScreen(new Point(Vct.Width * (2 * cell.X + 1) / 6, Vct.Height * (2 * cell.Y + 1) / 6));
            if (Parent != null) center = Parent.PointToClient(center);
            Location = new Point(center.X - Width / 2, center.Y - Height / 2);
            ShowArrow(false);
            Visible = true;
            BringToFront();
        }

        /// <summary>
        /// Places the panel again after the tiles moved (layout or full-screen change).
        /// </summary>
        public void LocationFLoatPTZWindow()
        {
            if (Visible) Relocation(-1);
        }

        private void ShowArrow(bool pressed)
        {
            if (!Arrows.ContainsKey(_area)) return;
            string name = "fl_ptz_" + Arrows[_area].Value + (pressed ? "_click" : "") + (Type == 1 ? "1" : "");
            ptbArrow.Image = (Bitmap)Resources.ResourceManager.GetObject(name, Resources.Culture);
        }

        private void Turn()
        {
            CameraInfor camera = Vct == null ? null : Vct.Tag as CameraInfor;
            if (camera == null || camera.Owner == null) return;
            ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
                new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) },
                new object[] { this, PTZ_ACTION_REQUEST, camera.Owner.ServerId, false, new object[] { camera.CameraId, _area } });
        }
    }
}
