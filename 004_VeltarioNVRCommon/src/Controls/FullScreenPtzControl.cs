/*
 * The panel at the foot of a full-screen FloatWindow: a PTZ pad (eight turns, zoom in and out) for
 * the camera of the focused tile, the page turner of the grid, and buttons to hide the panel and to
 * leave full screen. A press on the pad sends the move (request 9, as the tile's patrol does).
 * Focusing a live tile asks its camera's preset list (request 10), answered through LoadData with the
 * PresetListInfor (LoadPresetListSuccess) or an error code (LoadPresetListFailure); FloatWindow hands
 * the list to the tile's menu. Pages turn within 1..total and come round at the ends, as the grid's
 * automatic turning does, whose pages (Environments.SetFullPtzPage) are shown too.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.I18N;
using Veltario.NVR.OptimusPrime.Base;

namespace Veltario.NVR.Common.Controls
{
    public class FullScreenPtzControl : ModuleBase
    {
        private const int PTZ_ACTION_REQUEST = 9;
        private const int PRESET_LIST_REQUEST = 10;

        private readonly Panel pnlPtz = new Panel();
        private readonly Panel pnlButtons = new Panel();
        private readonly PictureButton ptbPrePage = new PictureButton();
        private readonly PictureButton ptbNextPage = new PictureButton();
        private readonly Label lblPage = new Label();
        private ViewControl _focusedViewControl;
        private int _pageNo;
        private int _totalPage;

        public event EventHandler ExitFullScreen;
        public event EventHandler HidePanel;
        public event EventHandlerOfInt TurnPage;
        public event EventHandlerOfInt LoadPresetListFailure;
        public event EventHandlerOfPresetListInfor LoadPresetListSuccess;

        public FullScreenPtzControl()
        {
            pnlButtons.Dock = DockStyle.Right;
            pnlButtons.Width = 100;
            pnlPtz.Dock = DockStyle.Fill;
            Controls.Add(pnlPtz);
            Controls.Add(pnlButtons);

            AddButton(pnlButtons, new Rectangle(5, 5, 44, 41), Resources.fullScreen_hide, Resources.fullScreen_hide_hover, Resources.fullScreen_hide_click, "GF_TTP_HIDE",
                (sender, e) => { if (HidePanel != null) HidePanel(this, e); });
            AddButton(pnlButtons, new Rectangle(51, 5, 44, 41), Resources.fullScreen_exit, Resources.fullScreen_exit, Resources.fullScreen_exit_click, "GF_TTP_EXIT_FULLSCREEN",
                (sender, e) => { if (ExitFullScreen != null) ExitFullScreen(this, e); });
            ptbPrePage.Bounds = new Rectangle(5, 60, 30, 30);
            ptbPrePage.InitializePictureButton(Resources.fullScreen_prePage, Resources.fullScreen_prePage_hover, Resources.fullScreen_prePage_click, Adapter.GetValue("GF_TTP_PREVIOUS"));
            ptbPrePage.Click += (sender, e) => Turn(_pageNo <= 1 ? _totalPage : _pageNo - 1);
            ptbNextPage.Bounds = new Rectangle(65, 60, 30, 30);
            ptbNextPage.InitializePictureButton(Resources.fullScreen_nextPage, Resources.fullScreen_nextPage_hover, Resources.fullScreen_nextPage_click, Adapter.GetValue("GF_TTP_NEXT"));
            ptbNextPage.Click += (sender, e) => Turn(_pageNo >= _totalPage ? 1 : _pageNo + 1);
            lblPage.Bounds = new Rectangle(35, 60, 30, 30);
            lblPage.ForeColor = Color.White;
            lblPage.BackColor = Color.Transparent;
            lblPage.TextAlign = ContentAlignment.MiddleCenter;
            pnlButtons.Controls.AddRange(new Control[] { ptbPrePage, lblPage, ptbNextPage });

            AddMove(0, 0, Resources.lc_left_up, Resources.lc_left_up1, Resources.lc_left_up2, PTZActionType.TurnUpLeft);
            AddMove(1, 0, Resources.lc_up, Resources.lc_up1, Resources.lc_up2, PTZActionType.TurnUp);
            AddMove(2, 0, Resources.lc_right_up, Resources.lc_right_up1, Resources.lc_right_up2, PTZActionType.TurnUpRight);
            AddMove(0, 1, Resources.lc_left, Resources.lc_left1, Resources.lc_left2, PTZActionType.TurnLeft);
            AddMove(2, 1, Resources.lc_right, Resources.lc_right1, Resources.lc_right2, PTZActionType.TurnRight);
            AddMove(0, 2, Resources.lc_left_down, Resources.lc_left_down1, Resources.lc_left_down2, PTZActionType.TurnDownLeft);
            AddMove(1, 2, Resources.lc_down, Resources.lc_down1, Resources.lc_down2, PTZActionType.TurnDown);
            AddMove(2, 2, Resources.lc_right_down, Resources.lc_right_down1, Resources.lc_right_down2, PTZActionType.TurnDownRight);
            AddMove(4, 0, Resources.lc_add, Resources.lc_add1, Resources.lc_add2, PTZActionType.ZoomIn);
            AddMove(4, 2, Resources.lc_minus, Resources.lc_minus1, Resources.lc_minus2, PTZActionType.ZoomOut);

            SetPageInfor(0, 0, false);
            Environments.SetFullPtzPage += new EventHandlerOfInt(Environments_SetFullPtzPage);
        }

        /// <summary>
        /// The tile the pad moves; a live tile with a camera has its preset list asked.
        /// </summary>
        public ViewControl FocusedViewControl
        {
            get { return _focusedViewControl; }
            set
            {
                _focusedViewControl = value;
                CameraInfor camera = value == null ? null : value.Tag as CameraInfor;
                if (camera != null && camera.Owner != null && value.PlayType != PlayType.Playback)
                    SendRequest(PRESET_LIST_REQUEST, camera, new object[] { camera.CameraId });
            }
        }

        /// <summary>
        /// Shows the page turner for the pages of a child view, when it has more than one.
        /// </summary>
        public void SetPageInfor(int pageNo, int totalPage, bool isChildView)
        {
            _pageNo = pageNo;
            _totalPage = totalPage;
            lblPage.Text = string.Format("{0}/{1}", pageNo, totalPage);
            ptbPrePage.Visible = ptbNextPage.Visible = lblPage.Visible = isChildView && totalPage > 1;
        }

        /// <summary>
        /// Fits the panel to the focused tile: a tile that plays a recording has no PTZ pad.
        /// </summary>
        public void SetPlayBack()
        {
            pnlPtz.Visible = _focusedViewControl == null || _focusedViewControl.PlayType != PlayType.Playback;
        }

        /// <summary>
        /// The narrow panel of a playback full screen: the hide and exit buttons and the page turner.
        /// </summary>
        public void FullWindowForPlayBack()
        {
            pnlPtz.Visible = false;
        }

        public override void LoadData(int did, object data)
        {
            if (did != PRESET_LIST_REQUEST) return;
            PresetListInfor presetList = data as PresetListInfor;
            if (presetList != null)
            {
                if (LoadPresetListSuccess != null) LoadPresetListSuccess(this, presetList);
            }
            else if (LoadPresetListFailure != null)
            {
                LoadPresetListFailure(this, Convert.ToInt32(data));
            }
        }

        private void AddButton(Control parent, Rectangle bounds, Bitmap normal, Bitmap hover, Bitmap down, string tip, EventHandler click)
        {
            PictureButton button = new PictureButton();
            button.Bounds = bounds;
            button.SizeMode = PictureBoxSizeMode.StretchImage;
            button.Cursor = Cursors.Hand;
            button.InitializePictureButton(normal, hover, down, Adapter.GetValue(tip));
            if (click != null) button.Click += click;
            parent.Controls.Add(button);
        }

        private void AddMove(int column, int row, Bitmap normal, Bitmap hover, Bitmap down, PTZActionType action)
        {
            AddButton(pnlPtz, new Rectangle(20 + column * 42, 7 + row * 42, 40, 40), normal, hover, down, "GF_TTP_PTZ", null);
            pnlPtz.Controls[pnlPtz.Controls.Count - 1].MouseDown += (sender, e) =>
            {
                CameraInfor camera = _focusedViewControl == null ? null : _focusedViewControl.Tag as CameraInfor;
                if (camera != null && camera.Owner != null)
                    SendRequest(PTZ_ACTION_REQUEST, camera, new object[] { camera.CameraId, (int)action });
            };
        }

        private void SendRequest(int did, CameraInfor camera, object[] args)
        {
            ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
                new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) },
                new object[] { this, did, camera.Owner.ServerId, false, args });
        }

        private void Turn(int pageNo)
        {
            SetPageInfor(pageNo, _totalPage, true);
            if (TurnPage != null) TurnPage(this, pageNo);
        }

        private void Environments_SetFullPtzPage(object sender, int e)
        {
            if (InvokeRequired)
                BeginInvoke(new EventHandlerOfInt(Environments_SetFullPtzPage), sender, e);
            else
                SetPageInfor(e, _totalPage, ptbNextPage.Visible);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Environments.SetFullPtzPage -= new EventHandlerOfInt(Environments_SetFullPtzPage);
            base.Dispose(disposing);
        }
    }
}
