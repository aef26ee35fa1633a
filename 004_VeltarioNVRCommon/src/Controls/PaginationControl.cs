/*
 * The page turner of DivisionControl's tool bar: previous and next buttons around "page / pages".
 * A button turns one page within 1..TotalPage and raises PageChange (with IsPlayback); a new
 * TotalPage raises TotalPageNumberChanged and brings the current page back into range. Pages that
 * the live view turns itself (Environments.pageChanged: automatic turning, child views) are shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.I18N;

namespace Veltario.NVR.Common.Controls
{
    public class PaginationControl : UserControl
    {
        private readonly PictureButton ptbPrevious = new PictureButton();
        private readonly PictureButton ptbNext = new PictureButton();
        private readonly Label lblPage = new Label();
        private int _currentPage = 1;
        private int _totalPage = 1;

        public event PageChangeEventHandler PageChange;
        public event EventHandlerOfInt TotalPageNumberChanged;

        public PaginationControl()
        {
            ptbPrevious.InitializePictureButton(Resources.dc_pre, Resources.dc_pre2, Adapter.GetValue("GF_TTP_PREVIOUS"));
            ptbNext.InitializePictureButton(Resources.dc_next, Resources.dc_next2, Adapter.GetValue("GF_TTP_NEXT"));
            foreach (PictureButton button in new[] { ptbPrevious, ptbNext })
            {
                button.Dock = button == ptbPrevious ? DockStyle.Left : DockStyle.Right;
                button.Width = 30;
                button.SizeMode = PictureBoxSizeMode.CenterImage;
                button.Cursor = Cursors.Hand;
            }
            lblPage.Dock = DockStyle.Fill;
            lblPage.ForeColor = Color.White;
            lblPage.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lblPage);
            Controls.Add(ptbPrevious);
            Controls.Add(ptbNext);
            ptbPrevious.Click += (sender, e) => Turn(_currentPage - 1);
            ptbNext.Click += (sender, e) => Turn(_currentPage + 1);
            Environments.pageChanged += new EventHandlerOfInt(Environments_pageChanged);
            ShowPage();
        }

        public int CurrentPage
        {
            get { return _currentPage; }
            set { _currentPage = value; ShowPage(); }
        }

        public int TotalPage
        {
            get { return _totalPage; }
            set
            {
                _totalPage = value;
                if (_currentPage > _totalPage) _currentPage = Math.Max(_totalPage, 1);
                ShowPage();
                if (TotalPageNumberChanged != null) TotalPageNumberChanged(this, value);
            }
        }

        /// <summary>
        /// Whether the pages are those of the playback views; handed on with each turn.
        /// </summary>
        public bool IsPlayback { get; set; }

        private void Turn(int pageNo)
        {
            if (pageNo < 1 || pageNo > _totalPage) return;
            CurrentPage = pageNo;
            if (PageChange != null) PageChange(this, new PageChangeEventArgs(pageNo, IsPlayback));
        }

        private void ShowPage()
        {
            lblPage.Text = string.Format("{0} / {1}", _currentPage, _totalPage);
            ptbPrevious.Enabled = _currentPage > 1;
            ptbNext.Enabled = _currentPage < _totalPage;
            ptbPrevious.Image = ptbPrevious.Enabled ? Resources.dc_pre : Resources.dc_pre_disable;
            ptbNext.Image = ptbNext.Enabled ? Resources.dc_next : Resources.dc_next_disable;
        }

        private void Environments_pageChanged(object sender, int e)
        {
            if (InvokeRequired)
                BeginInvoke(new EventHandlerOfInt(Environments_pageChanged), sender, e);
            else
                CurrentPage = e;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Environments.pageChanged -= new EventHandlerOfInt(Environments_pageChanged);
            base.Dispose(disposing);
        }
    }
}
