using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.MetaDraw.Controls;
using Xunit;

namespace Tests.VideoTile
{
    /// <summary>
    /// The areas over a tile (FloatMetaAreaForm): a focused camera's DIO areas are shown and pressed, and
    /// picture-in-picture areas are drawn, moved and deleted with the mouse on the tile.
    /// </summary>
    public class MetaAreaTests : IClassFixture<VideoTileHost>
    {
        private readonly VideoTileHost _host;

        public MetaAreaTests(VideoTileHost host)
        {
            _host = host;
        }

        /// <summary>
        /// A mouse event of the tile, with the button the client reads from the mouse's state.
        /// </summary>
        private static void Mouse(ViewControl vct, string what, MouseButtons button, int x, int y)
        {
            typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11")
                .GetField("MouseState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, what == "OnMouseUp" ? MouseButtons.None : button);
            typeof(Control).GetMethod(what, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(MouseEventArgs) }, null)
                .Invoke(vct, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
            Application.DoEvents();
        }

        private static MetaContainer Areas(out FloatMetaAreaForm form)
        {
            form = Application.OpenForms.OfType<FloatMetaAreaForm>().Single();
            return form.Controls.OfType<MetaContainer>().Single();
        }

        private ViewControl Tile(Control host)
        {
            ViewControl vct = Veltario.NVR.Common.Biz.Environments.VctPool.GetViewControlListForLiveview(1, PlayType.Live)[0];
            vct.Tag = _host.Camera;
            host.Controls.Add(vct);
            return vct;
        }

        [Fact]
        public void TheFocusedCamerasDioAreasAreShownAndPressed()
        {
            TableLayoutPanel grid = new TableLayoutPanel();
            Form form = VideoTileHost.Show(grid);
            ViewControl vct = Tile(grid);
            vct.Dock = DockStyle.None;
            vct.Size = new Size(400, 318);
            _host.Camera.DioAreaList.Add(new DIOAreaInfor
            {
                ServerId = VideoTileHost.SERVER_ID, CameraId = 1, DoPort = 2, ShowOnScreen = true, BaseWidth = 400, BaseHeight = 300,
                XOnBase = 40, YOnBase = 30, WidthOnBase = 100, HeightOnBase = 60, BorderColor = Color.Red.ToArgb()
            });
            try
            {
                vct.Focused = true;
                FloatMetaAreaForm areaForm;
                MetaContainer areas = Areas(out areaForm);
                Assert.Equal(new RectangleF(40, 30, 100, 60), areas.ObjectList.Single().Bounds);
                var pressed = new List<object>();
                areaForm.AreaMouseDown += (sender, e) => pressed.Add(sender);

                Mouse(vct, "OnMouseDown", MouseButtons.Left, 60, 50);
                Mouse(vct, "OnMouseMove", MouseButtons.Left, 160, 150);
                Mouse(vct, "OnMouseUp", MouseButtons.Left, 160, 150);
                Assert.Same(_host.Camera.DioAreaList[0], pressed.Single());
                Assert.False(areas.ObjectList.Single().Transparent);                       // shown as pressed
                Assert.Equal(new RectangleF(40, 30, 100, 60), areas.ObjectList.Single().Bounds);   // not moved

                vct.Focused = false;
                Assert.Empty(areas.ObjectList);
            }
            finally
            {
                _host.Camera.DioAreaList.Clear();
                vct.CloseFloatDIOAreaForm();
                grid.Controls.Remove(vct);
                vct.IsUsed = false;
                form.Dispose();
            }
        }

        [Fact]
        public void PnpAreasAreDrawnMovedAndDeleted()
        {
            Panel panel = new Panel();
            Form form = VideoTileHost.Show(panel);
            ViewControl vct = Tile(panel);
            try
            {
                vct.PnpMain = true;
                vct.OpenFloatPNPAreaForm();
                FloatMetaAreaForm areaForm;
                MetaContainer areas = Areas(out areaForm);
                var changed = new List<MetaAreaInfor>();
                var deleted = new List<MetaAreaInfor>();
                areaForm.AreaChanged += (sender, e) => changed.Add(e.MetaAreaInfor);
                areaForm.AreaDeleted += (sender, e) => deleted.Add(e.MetaAreaInfor);

                Mouse(vct, "OnMouseDown", MouseButtons.Left, 50, 60);
                Mouse(vct, "OnMouseMove", MouseButtons.Left, 120, 110);
                Mouse(vct, "OnMouseMove", MouseButtons.Left, 200, 180);
                Mouse(vct, "OnMouseUp", MouseButtons.Left, 200, 180);
                Assert.Equal(new RectangleF(50, 60, 150, 120), areas.ObjectList.Single().Bounds);
                MetaAreaInfor area = changed.Last();
                Assert.Equal(150f, area.Width);

                Mouse(vct, "OnMouseDown", MouseButtons.Left, 100, 100);
                Mouse(vct, "OnMouseMove", MouseButtons.Left, 130, 90);
                Mouse(vct, "OnMouseUp", MouseButtons.Left, 130, 90);
                Assert.Equal(new RectangleF(80, 50, 150, 120), areas.ObjectList.Single().Bounds);
                Assert.Equal(80f, area.X);
                Assert.Equal(50f, area.Y);

                Mouse(vct, "OnMouseDown", MouseButtons.Right, 100, 100);
                ContextMenuStrip menu = (ContextMenuStrip)typeof(FloatMetaAreaForm).GetField("cmsArea", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(areaForm);
                Assert.True(menu.Visible);
                menu.Items["tmiCliearRegion"].PerformClick();
                Assert.Empty(areas.ObjectList);
                Assert.Same(area, deleted.Single());
            }
            finally
            {
                vct.CloseFloatPNPAreaForm();
                vct.PnpMain = false;
                panel.Controls.Remove(vct);
                vct.IsUsed = false;
                form.Dispose();
            }
        }
    }
}
