using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Veltario.NVR.MetaDraw.Biz;
using Veltario.NVR.MetaDraw.Enums;
using Veltario.NVR.MetaDraw.Event;

namespace Veltario.NVR.MetaDraw.Controls
{
    /// <summary>
    /// A surface that draws rectangles (MetaObject) and edits them with the mouse events it is
    /// handed (DoMouseDown/Move/Up): a press on a rectangle makes it current and raises
    /// MetaObjectHit and MetaObjectMouseDown; in Normal mode a drag then moves it, or resizes it
    /// when pressed on its lower-right corner, raising MetaObjectChanging on each move and
    /// MetaObjectChanged on release. A transparent one lets the mouse through to the control beneath it.
    /// </summary>
    public class MetaContainer : Control
    {
        private const int HandleSize = 8;
        private readonly List<MetaObject> _objectList = new List<MetaObject>();
        private MetaObject _dragObject;
        private PointF _dragStart;
        private RectangleF _dragBounds;
        private bool _resizing, _dragChanged;
        private bool _transparent;

        public event MetaObjectMouseDown MetaObjectMouseDown;
        public event MetaObjectMouseUp MetaObjectMouseUp;
        public event MetaObjectHit MetaObjectHit;
        public event MetaObjectChanging MetaObjectChanging;
        public event MetaObjectChanged MetaObjectChanged;

        public MetaContainer()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            EditMode = EditMode.Normal;
        }

        public EditMode EditMode { get; set; }

        /// <summary>The control the container lies over, which gets the mouse through a transparent one.</summary>
        public Control Beneath { get; set; }

        public List<MetaObject> ObjectList
        {
            get { return _objectList; }
        }

        public MetaObject CurrentObject { get; set; }

        /// <summary>
        /// A transparent container paints only its rectangles over what lies behind it.
        /// </summary>
        public bool Transparent
        {
            get { return _transparent; }
            set
            {
                _transparent = value;
                BackColor = value ? Color.Transparent : SystemColors.Control;
            }
        }

        public MetaObject AddRectangle(PointF location, SizeF size, Color backColor, Color borderColor, SizeF minSize)
        {
            var metaObject = new MetaObject
            {
                Location = location,
                Size = new SizeF(System.Math.Max(size.Width, minSize.Width), System.Math.Max(size.Height, minSize.Height)),
                MinSize = minSize,
                BackColor = backColor,
                BorderColor = borderColor,
                Visible = true
            };
            _objectList.Add(metaObject);
            Invalidate();
            return metaObject;
        }

        public void DeleteObject(MetaObject metaObject)
        {
            _objectList.Remove(metaObject);
            if (CurrentObject == metaObject) CurrentObject = null;
            if (_dragObject == metaObject) _dragObject = null;
            Invalidate();
        }

        public void Clear()
        {
            _objectList.Clear();
            CurrentObject = null;
            _dragObject = null;
            Invalidate();
        }

        public void ChangeObjectSizeAndLocation(MetaObject metaObject, SizeF size, PointF location)
        {
            metaObject.Location = location;
            metaObject.Size = new SizeF(System.Math.Max(size.Width, metaObject.MinSize.Width), System.Math.Max(size.Height, metaObject.MinSize.Height));
            Invalidate();
            OnMetaObjectChanging(metaObject);
            OnMetaObjectChanged(metaObject);
        }

        public void ChangeObjectVisible(MetaObject metaObject, bool visible)
        {
            metaObject.Visible = visible;
            Invalidate();
        }

        public void ChangeRectangleBackColor(MetaObject metaObject, Color backColor)
        {
            metaObject.BackColor = backColor;
            Invalidate();
        }

        public void ChangeRectangleBorderColor(MetaObject metaObject, Color borderColor)
        {
            metaObject.BorderColor = borderColor;
            Invalidate();
        }

        public void ChangeRectangleTransparent(MetaObject metaObject, bool transparent)
        {
            metaObject.Transparent = transparent;
            Invalidate();
        }

        /// <summary>
        /// Returns whether the press fell on a rectangle.
        /// </summary>
        public bool DoMouseDown(MouseEventArgs e)
        {
            MetaObject hit = null;
            for (int i = _objectList.Count - 1; i >= 0 && hit == null; i--)
            {
                if (_objectList[i].Visible && _objectList[i].Bounds.Contains(e.X, e.Y)) hit = _objectList[i];
            }
            if (hit == null) return false;

            CurrentObject = hit;
            if (EditMode == EditMode.Normal && e.Button == MouseButtons.Left)
            {
                _dragObject = hit;
                _dragStart = new PointF(e.X, e.Y);
                _dragBounds = hit.Bounds;
                _resizing = e.X >= _dragBounds.Right - HandleSize && e.Y >= _dragBounds.Bottom - HandleSize;
                _dragChanged = false;
            }
            Invalidate();
            if (MetaObjectHit != null) MetaObjectHit(hit, System.EventArgs.Empty);
            if (MetaObjectMouseDown != null) MetaObjectMouseDown(hit, e);
            return true;
        }

        public void DoMouseMove(MouseEventArgs e)
        {
            if (_dragObject == null) return;
            float dx = e.X - _dragStart.X, dy = e.Y - _dragStart.Y;
            if (_resizing)
            {
                _dragObject.Size = new SizeF(System.Math.Max(_dragBounds.Width + dx, _dragObject.MinSize.Width),
                                             System.Math.Max(_dragBounds.Height + dy, _dragObject.MinSize.Height));
            }
            else
            {
                _dragObject.Location = new PointF(_dragBounds.X + dx, _dragBounds.Y + dy);
            }
            _dragChanged = true;
            Invalidate();
            OnMetaObjectChanging(_dragObject);
        }

        public void DoMouseUp(MouseEventArgs e)
        {
            MetaObject released = _dragObject ?? CurrentObject;
            bool changed = _dragObject != null && _dragChanged;
            _dragObject = null;
            if (changed) OnMetaObjectChanged(released);
            if (released != null && MetaObjectMouseUp != null) MetaObjectMouseUp(released, e);
        }

        private void OnMetaObjectChanging(MetaObject metaObject)
        {
            if (MetaObjectChanging != null) MetaObjectChanging(metaObject, new MetaObjectChangingArgs());
        }

        private void OnMetaObjectChanged(MetaObject metaObject)
        {
            if (MetaObjectChanged != null) MetaObjectChanged(metaObject, new MetaObjectChangedArgs());
        }

        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); PassThrough("OnMouseDown", e); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); PassThrough("OnMouseUp", e); }
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); PassThrough("OnMouseMove", e); }
        protected override void OnClick(EventArgs e) { base.OnClick(e); PassThrough("OnClick", e); }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); PassThrough("OnDoubleClick", e); }

        /// <summary>
        /// Hands a mouse event of a transparent container on to the control it lies over: under Mono the
        /// window it lies in is not see-through (X has no such windows without a compositor), so it takes
        /// the presses that a see-through one lets pass.
        /// </summary>
        private void PassThrough(string handler, EventArgs e)
        {
            if (!_transparent || Beneath == null) return;
            MouseEventArgs mouse = e as MouseEventArgs;
            if (mouse != null)
            {
                Point at = Beneath.PointToClient(PointToScreen(mouse.Location));
                e = new MouseEventArgs(mouse.Button, mouse.Clicks, at.X, at.Y, mouse.Delta);
            }
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { mouse == null ? typeof(EventArgs) : typeof(MouseEventArgs) }, null)
                .Invoke(Beneath, new object[] { e });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (MetaObject metaObject in _objectList)
            {
                if (!metaObject.Visible) continue;
                RectangleF bounds = metaObject.Bounds;
                if (!metaObject.Transparent && metaObject.BackColor.A > 0)
                    using (var fill = new SolidBrush(metaObject.BackColor)) e.Graphics.FillRectangle(fill, bounds);
                using (var pen = new Pen(metaObject.BorderColor, metaObject == CurrentObject ? 2 : 1))
                    e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                if (metaObject == CurrentObject && EditMode == EditMode.Normal)
                    using (var handle = new SolidBrush(metaObject.BorderColor))
                        e.Graphics.FillRectangle(handle, bounds.Right - HandleSize, bounds.Bottom - HandleSize, HandleSize, HandleSize);
            }
        }
    }
}
