using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Xunit;
using Env = Veltario.NVR.Common.Biz.Environments;

namespace Tests.SplitScreen
{
    [Collection("SplitScreen")]
    public class LiveViewTests
    {
        private readonly SplitScreenHost _host;

        public LiveViewTests(SplitScreenHost host)
        {
            _host = host;
        }

        private List<ViewControl> Cells
        {
            get { return _host.Division.DvtMain.GetViewControlList(); }
        }

        private List<string> Names
        {
            get { return Cells.Select(v => v.Tag is CameraInfor ? ((CameraInfor)v.Tag).CameraName : "").ToList(); }
        }

        /// <summary>Drops data on a cell of the grid as a drag from the explorer does.</summary>
        private void Drop(object data, int cell)
        {
            Control grid = Ui.Field<Control>(_host.Division.DvtMain, "tlpMain");
            Rectangle bounds = Cells[cell].Bounds;
            Point at = grid.PointToScreen(new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
            Ui.Raise(grid, "OnDragDrop", new DragEventArgs(new DataObject(data), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
            Ui.Pump(300);
        }

        private const long DEFAULT_VIEW = 12345;

        private void Show(string view)
        {
            Drop(Env.ViewList.Find(v => v.ViewName == view || view == null && v.ViewId == DEFAULT_VIEW), 0);
            Ui.PumpUntil(() => Cells.All(v => v.Tag == null || v.CurrentConnectState == ConnectStateType.CONNECT_SUCCESS));
        }

        private static CameraInfor Camera(string name)
        {
            return Env.LoginServers.SelectMany(s => s.Cameras).First(c => c.CameraName == name);
        }

        private void ClickToolBar(string button)
        {
            Ui.Click(_host.ToolBar.Controls.Find(button, true)[0]);
            Ui.Pump(300);
        }

        [Fact]
        public void ViewIsShownInOneFourNineOrSixteenCellsAndPaged()
        {
            Show(null);
            Assert.Equal(16, Cells.Count);
            Assert.Equal(new[] { "Entrance", "Reception", "Gate", "Parking" }, Names.Take(4));

            ClickToolBar("ptbLive1");
            Assert.Equal(new[] { "Entrance" }, Names);
            Assert.Equal(16, _host.Division.TotalPageNum);
            PaginationControl pages = Ui.Field<PaginationControl>(_host.ToolBar, "pctMain");
            Ui.Click(Ui.Field<Control>(pages, "ptbNext"));
            Ui.Pump(300);
            Assert.Equal(new[] { "Reception" }, Names);
            Assert.Equal(2, _host.Division.PageNo);

            ClickToolBar("ptbLive9");
            Assert.Equal(9, Cells.Count);
            Assert.Equal(2, _host.Division.TotalPageNum);
            int width = Cells[0].Width;
            Assert.All(Cells, v => Assert.InRange(v.Width, width - 3, width + 3));

            ClickToolBar("ptbLive4");
            Assert.Equal(4, Cells.Count);
            Assert.Equal(4, _host.Division.TotalPageNum);
            ClickToolBar("ptbLive16");
            Assert.Equal(16, Cells.Count);
            Assert.Equal(new[] { "Entrance", "Reception", "Gate", "Parking" }, Names.Take(4));
        }

        [Fact]
        public void SequenceTurnsToItsNextViewAfterItsInterval()
        {
            ViewSequenceInfor tour = new ViewSequenceInfor { SequenceId = 1, SequenceName = "Tour" };
            foreach (ViewInfor view in new[] { Env.ViewList.Find(v => v.ViewName == "Lobby"), Env.ViewList.Find(v => v.ViewId == DEFAULT_VIEW) })
            {
                ViewInfor step = (ViewInfor)view.Clone();
                step.Interval = 2;
                step.Index = tour.Views.Count;
                tour.Views.Add(step);
            }
            Env.AddSequence(tour);
            try
            {
                Drop(tour, 0);
                Assert.Equal("Lobby", _host.Division.CurrentView.ViewName);
                Assert.Equal(4, Cells.Count);
                Ui.PumpUntil(() => _host.Division.CurrentView.ViewId == DEFAULT_VIEW, 5000);
                Ui.PumpUntil(() => Cells.Count == 16);
            }
            finally
            {
                Env.DeleteSequence(tour);
            }
        }
    
        [Fact]
        public void CameraDroppedOnACellPlaysThereAndReplacingAsksAgainWhenTold()
        {
            Show(null);
            Drop(Camera("Parking"), 5);
            Assert.Equal("Parking", Names[5]);
            Ui.PumpUntil(() => Cells[5].CurrentConnectState == ConnectStateType.CONNECT_SUCCESS);
            Assert.Equal(2, Env.ViewList.Find(v => v.ViewId == DEFAULT_VIEW).ViewCells.Find(c => c.Index == 5).CameraId);

            Show("Lobby");
            int asked = 0;
            // The first question: ask again for the next cell, then replace; the second: keep it.
            Ui.Answer<Veltario.NVR.Common.Forms.ReplaceCheckWindow>(window =>
            {
                asked++;
                Ui.Field<CheckBox>(window, "ckbAllways").Checked = false;
                Ui.Click(Ui.Field<Control>(window, "btnYes"));
                Ui.Answer<Veltario.NVR.Common.Forms.ReplaceCheckWindow>(again => { asked++; Ui.Click(Ui.Field<Control>(again, "btnNo")); });
            });
            Drop(new List<CameraInfor> { Camera("Gate"), Camera("Parking") }, 0);
            Assert.Equal(2, asked);
            Assert.Equal(new[] { "Gate", "Reception", "Gate", "Parking" }, Names);
        }

        [Fact]
        public void GridGoesFullScreenAndBack()
        {
            Show("Lobby");
            Control grid = Ui.Field<Control>(_host.Division.DvtMain, "tlpMain");
            ClickToolBar("ptbLiveFull");
            FloatWindow window = Assert.IsType<FloatWindow>(grid.Parent);
            Assert.True(window.Visible);
            Assert.Equal(4, Cells.Count);

            Ui.Click(Ui.Field<Control>(window, "fullScreenPtzControl").Controls[1].Controls[1]);
            Ui.Pump(300);
            Assert.Same(_host.Division.DvtMain, grid.Parent);
            Assert.True(window.IsDisposed);
        }

        [Fact]
        public void DoubleClickedCellGoesToAFloatWindowAndBackToItsPlace()
        {
            Show("Lobby");
            ViewControl cell = Cells[3];
            Ui.Raise(cell, "OnClick", System.EventArgs.Empty);
            Ui.Raise(cell, "OnDoubleClick", System.EventArgs.Empty);
            Ui.Pump(300);
            FloatWindow window = Assert.IsType<FloatWindow>(cell.Parent);
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            Assert.Equal(screen, window.RectangleToScreen(window.ClientRectangle));
            // The camera's picture is on the screen (a tile without one is black).
            Ui.PumpUntil(() =>
            {
                using (Bitmap pixel = Ui.Screen(new Rectangle(screen.Width / 4, screen.Height / 4, 1, 1)))
                    return pixel.GetPixel(0, 0).ToArgb() != Color.Black.ToArgb();
            }, 5000);

            Ui.Raise(cell, "OnDoubleClick", System.EventArgs.Empty);
            Ui.Pump(300);
            Assert.Same(Ui.Field<Control>(_host.Division.DvtMain, "tlpMain"), cell.Parent);
            Assert.Equal(3, Cells.IndexOf(cell));
        }
    
        [Fact]
        public void VolumeOfTheFocusedCellIsTurnedAndMutedFromTheToolBar()
        {
            Show("Lobby");
            ViewControl cell = Cells[1];
            Ui.Raise(cell, "OnClick", System.EventArgs.Empty);
            ClickToolBar("ptbVolum");
            VolumeControl volume = Application.OpenForms.OfType<VolumeControl>().Single();
            TrackBar slider = Ui.Field<TrackBar>(volume, "tkbVolume");
            slider.Value = 40;
            Ui.Raise(slider, "OnScroll", System.EventArgs.Empty);
            Assert.Equal(40, cell.Volume);
            Assert.False(cell.IsMute);

            CheckBox mute = Ui.Field<CheckBox>(volume, "ckbMute");
            mute.Checked = true;
            Assert.True(cell.IsMute);
            mute.Checked = false;
            Assert.Equal(40, cell.Volume);
            Assert.False(cell.IsMute);
            Assert.Equal(100, Cells[0].Volume);
            volume.Close();
        }
    
        /// <summary>Opens the cell's menu as a right click does and clicks the item of that name.</summary>
        private static void ClickMenu(ViewControl cell, string text)
        {
            Ui.Raise(cell, "OnClick", System.EventArgs.Empty);
            cell.viewMouseDown(true);
            ToolStripMenuItem item = Items(cell._cms.Items).First(i => i.Text == text);
            cell._cms.Close();
            item.PerformClick();
            Ui.Pump(300);
        }

        private static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                yield return item;
                foreach (ToolStripMenuItem inner in Items(item.DropDownItems)) yield return inner;
            }
        }

        [Fact]
        public void WebPageIsShownInACell()
        {
            Show(null);
            ViewControl cell = Cells[6];
            string page = Path.Combine(_host.Root, "page.html");
            File.WriteAllText(page, "<html><body>Lobby plan</body></html>");
            Ui.Answer<ChooseHTML>(window =>
            {
                Ui.Field<TextBox>(window, "txtURL").Text = page;
                Ui.Click(Ui.Field<Control>(window, "btnOK"));
            });
            ClickMenu(cell, Veltario.NVR.I18N.Adapter.GetValue("GF_CONTROL_PLUG_HTML"));
            Assert.True(cell.isHavePlug());
            WebBrowser browser = cell.Controls.OfType<Panel>().Single().Controls.OfType<WebBrowser>().Single();
            Assert.Equal(page, Env.ViewList.Find(v => v.ViewId == DEFAULT_VIEW).ViewCells.Find(c => c.Index == 6).URL);
        }
    
        [Fact]
        public void PictureIsShownInACellAndGoesToTheDomain()
        {
            Show(null);
            ViewControl cell = Cells[7];
            string picture = Path.Combine(_host.Root, "plan.png");
            using (Bitmap plan = new Bitmap(64, 48)) plan.Save(picture);
            // The file dialog of the system (Mono's own form): the name typed, then Open.
            Ui.Answer<Form>(dialog =>
            {
                Ui.All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = picture;
                Ui.All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
            }, "DialogForm");
            ClickMenu(cell, Veltario.NVR.I18N.Adapter.GetValue("GF_CONTROL_PLUG_IMAGE"));
            PictureBox shown = cell.Controls.OfType<Panel>().Single().Controls.OfType<PictureBox>().Single();
            Assert.Equal(new Size(64, 48), shown.Image.Size);
            string uploaded = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Domain", "PlugImages", "plan.png");
            Assert.True(File.Exists(uploaded));
            File.Delete(uploaded);
        }
    
        /// <summary>
        /// The tile's menu opens the player on the camera's last 20 seconds, which play: the camera's NVR is
        /// this machine, whose recordings the client reads where they lie.
        /// </summary>
        [Fact]
        public void InstantPlaybackOfALiveCellOpensItsLastSeconds()
        {
            Show("Lobby");
            DateTime asked = DateTime.Now;
            DateTime start = DateTime.MinValue, end = DateTime.MinValue;
            TimeSpan first = TimeSpan.Zero, later = TimeSpan.Zero;
            string camera = null;
            Exception failed = null;
            Ui.Answer<MediaPlayer>(player =>
            {
                camera = Ui.Field<string>(player, "_serverId") + "/" + Ui.Field<int>(player, "_cameraId");
                start = Ui.Field<DateTime>(player, "_startTime");
                end = Ui.Field<DateTime>(player, "_endTime");
                ViewControl vct = Ui.Field<ViewControl>(player, "_vct");
                Func<TimeSpan> at = () => TimeSpan.Parse(vct.GetCurrentTimeForMediaPlayer());
                try
                {
                    Ui.PumpUntil(() => vct.CurrentPlayState == PlayStateType.Play && (first = at()) >= start.TimeOfDay.Add(TimeSpan.FromSeconds(-1)), 20000);
                    Ui.PumpUntil(() => (later = at()) > first, 20000);
                }
                catch (Exception e)
                {
                    failed = e;    // the player must close all the same
                }
                player.Close();
            });
            ClickMenu(Cells[0], "20 " + Veltario.NVR.I18N.Adapter.GetValue("GF_UNITS_SECOND"));
            Assert.Null(failed);
            Assert.Equal("NVR0001/1", camera);
            Assert.Equal(TimeSpan.FromSeconds(20), end - start);
            Assert.InRange(end, asked.AddSeconds(-1), DateTime.Now);
            Assert.InRange(first, start.TimeOfDay.Add(TimeSpan.FromSeconds(-1)), end.TimeOfDay);
            Assert.True(later > first);
        }
    
        /// <summary>
        /// A cell in a window of its own has the PTZ pad over it, and its camera's presets (from the NVR)
        /// in its menu; the host's delete window lists them too.
        /// </summary>
        [Fact]
        public void PtzPadAndPresetListOfACellInItsOwnWindow()
        {
            Show("Lobby");
            ViewControl cell = Cells[0];
            Ui.Raise(cell, "OnClick", EventArgs.Empty);
            Ui.Raise(cell, "OnDoubleClick", EventArgs.Empty);
            FloatWindow window = Assert.IsType<FloatWindow>(cell.Parent);
            FullScreenPtzControl pad = Ui.Field<FullScreenPtzControl>(window, "fullScreenPtzControl");
            Assert.True(pad.Visible);
            Assert.Same(cell, pad.FocusedViewControl);
            Ui.PumpUntil(() => Ui.Field<List<PresetInfor>>(cell, "_presetList").Count == 2);

            cell.viewMouseDown(true);
            ToolStripMenuItem presets = Items(cell._cms.Items).First(i => i.Name == "PresetPoint");
            presets.ShowDropDown();
            Assert.Equal(new[] { "Door", "Desk" }, presets.DropDownItems.Cast<ToolStripItem>().Skip(1).Select(i => i.Text));
            cell._cms.Close();

            PresetListInfor list = new PresetListInfor { CameraId = 1 };
            list.PresetList.AddRange(Ui.Field<List<PresetInfor>>(cell, "_presetList"));
            using (DeletePresetWindow delete = new DeletePresetWindow(list))
            {
                Ui.Answer<DeletePresetWindow>(shown =>
                {
                    Ui.Field<ComboBox>(shown, "cbbPresets").SelectedIndex = 1;
                    Ui.Click(Ui.Field<Control>(shown, "btnOk"));
                });
                Assert.Equal(DialogResult.OK, delete.ShowDialog());
                Assert.Equal("Desk", delete.DeletePreset.PresetName);
            }
            Ui.Raise(cell, "OnDoubleClick", EventArgs.Empty);
            Ui.Pump(300);
        }
    }
}
