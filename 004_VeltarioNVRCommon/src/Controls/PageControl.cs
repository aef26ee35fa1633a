/*
 * Shows one of several stacked pages under a row of header buttons. Button i in the header panel
 * is paired with page i in the content panel purely by their positions in each panel's Controls
 * list. An InitializePageControl overload clears both panels and builds text, sized-picture or
 * icon buttons, each with one empty scrollable page, which callers then fill through AddNewPage,
 * GetPageContent or GetPageContainer. Every page switch, whether from a header click or the
 * ActiveIndex setter, goes through ActiveAssignPage. It raises a cancellable before-change event,
 * swaps page visibility and button marks, and then raises a change event carrying the old and new
 * index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Controls;

namespace Veltario.NVR.Common.Controls
{
    public class PageControl : UserControl, ILoadLanguage
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlContent;

        /// <summary>
        /// The page count that the index checks rely on. Each InitializePageControl overload sets
        /// it to the number of names or pictures, but AddNewPage and ClearPage leave it unchanged.
        /// </summary>
        private int _pageCount = 1;
        /// <summary>
        /// Index of the page shown and the header button marked. It is kept across rebuilds, so a
        /// new set of pages starts on the same index.
        /// </summary>
        private int _activeIndex = 0;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(280, 24);
            this.pnlHeader.TabIndex = 0;
            // 
            // pnlContent
            // 
            this.pnlContent.BackColor = System.Drawing.Color.Transparent;
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 24);
            this.pnlContent.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(280, 180);
            this.pnlContent.TabIndex = 1;
            // 
            // PageControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlHeader);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PageControl";
            this.Size = new System.Drawing.Size(280, 204);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PageControl_Paint);
            this.ResumeLayout(false);
        }

        public PageControl()
        {
            InitializeComponent();
            FontUtil.InitFont(this);
        }

        public PageControl(params string[] pageNames)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            // An empty list would make InitializePageControl divide the width by zero, so the call
            // is skipped for it.
            if(pageNames.Length > 0)
                InitializePageControl(pageNames);
        }

        /// <summary>
        /// When the header is hidden, page switches still work, but ActiveAssignPage leaves the
        /// button marks unchanged.
        /// </summary>
        [Browsable(true)]
        public bool HeaderVisible
        {
            get { return this.pnlHeader.Visible; }
            set { this.pnlHeader.Visible = value; }
        }

        [Browsable(true)]
        public bool HeaderEnabled
        {
            get { return this.pnlHeader.Enabled; }
            set { this.pnlHeader.Enabled = value; }
        }

        public int HeaderHeight
        {
            get { return this.pnlHeader.Height; }
            set { this.pnlHeader.Height = value; }
        }

        [Browsable(true)]
        public int PageCount
        {
            get { return _pageCount; }
            set { _pageCount = value; }
        }

        /// <summary>
        /// Values outside 0 to PageCount - 1, or equal to the current index, are ignored. Other
        /// values go through ActiveAssignPage, so a before-change handler can still refuse them.
        /// </summary>
        public int ActiveIndex
        {
            get { return _activeIndex; }
            set
            {
                if (value >= 0 && value < _pageCount && value != _activeIndex)
                    ActiveAssignPage(value);
                
            }
        }

        /// <summary>
        /// Splits the control's width evenly. At a Width of 280 with three names, each button is 93
        /// wide at x 0, 93 and 186, leaving one pixel unused. An empty array throws
        /// DivideByZeroException.
        /// </summary>
        public void InitializePageControl(params string[] pageNames)
        {
            this.pnlHeader.Controls.Clear();
            this.pnlContent.Controls.Clear();
            
            _pageCount = pageNames.Length;

            int width = this.Width / _pageCount;

            int x = 0;
            for (int i = 0; i < pageNames.Length; i++)
            {
                string pageName = pageNames[i];

                PageControlHeaderButton phb = new PageControlHeaderButton(pageName);
                phb.Width = width;
                phb.Location = new Point(x, 0);
                phb.Click += new EventHandler(phb_Click);

                this.pnlHeader.Controls.Add(phb);

                ScrollableControl content = AddNewPage(false);
                content.Visible = false;

                // Only the page matching the current _activeIndex is shown and its button marked
                // here. If that index is at or past the new page count, no button is marked.
                if (i == _activeIndex)
                {
                    phb.Clicked = true;
                    content.Visible = true;
                }

                x += width;
            }            
        }

        public void LoadLanguage()
        {
        }

        /// <summary>
        /// Buttons keep buttonSize.Width and are spaced by twice the margin, with one margin before
        /// the first. A margin of 4 and a width of 60 place them at x 4, 68 and 132.
        /// </summary>
        public void InitializePageControl(Size buttonSize, int margin, Bitmap normal, Bitmap clicked, params string[] pageNames)
        {
            this.pnlHeader.Controls.Clear();
            this.pnlContent.Controls.Clear();

            _pageCount = pageNames.Length;

            int x = margin;
            for (int i = 0; i < pageNames.Length; i++)
            {
                string pageName = pageNames[i];

                PageControlHeaderButton phb = new PageControlHeaderButton(pageName);
                phb.NormalPicture = normal;
                phb.ClickedPicture = clicked;
                phb.Width = buttonSize.Width;
                phb.Location = new Point(x, 0);
                phb.Click += new EventHandler(phb_Click);

                this.pnlHeader.Controls.Add(phb);

                ScrollableControl content = AddNewPage(false);
                content.Visible = false;

                if (i == _activeIndex)
                {
                    phb.Clicked = true;
                    content.Visible = true;
                }

                x += buttonSize.Width + margin * 2;
            }
        }

        /// <summary>
        /// Builds 20 by 20 icon buttons at y 2, stepping 30 pixels from x 11 (11, 41, 71...), which
        /// leaves a 10-pixel gap between neighbours.
        /// </summary>
        public void InitializePageControl(params Bitmap[] pictures)
        {
            this.pnlHeader.Controls.Clear();
            this.pnlContent.Controls.Clear();

            _pageCount = pictures.Length;

            int x = 11;
            int y = 2;
            Size size = new Size(20, 20);
            for (int i = 0; i < pictures.Length; i++)
            {
                PictureButton picButton = new PictureButton();
                picButton.Size = size;
                picButton.SizeMode = PictureBoxSizeMode.CenterImage;
                picButton.Location = new Point(x, y);
                picButton.Click += new EventHandler(ptb_Click);
                // When a bitmap's Tag is set, it is handed to the button as text through ToString.
                if (pictures[i].Tag == null)
                {
                    picButton.InitializePictureButton(pictures[i]);
                }
                else
                {
                    picButton.InitializePictureButton(pictures[i], pictures[i].Tag.ToString());
                }
                picButton.LoadBackGroundImage(Resources.pixel, Resources.pg_bg2, Resources.pg_bg3);

                this.pnlHeader.Controls.Add(picButton);

                ScrollableControl content = AddNewPage(false);
                content.Visible = false;

                if (i == _activeIndex)
                {
                    picButton.Clicked = true;
                    content.Visible = true;
                }

                x += 30;
            }
        }

        /// <summary>
        /// Pages sit in pnlContent in creation order, so the index is a position in its Controls
        /// list. Indices at or above PageCount return null. The cast holds because only AddNewPage
        /// adds to pnlContent.
        /// </summary>
        public ScrollableControl GetPageContent(int pageIndex)
        {
            if (pageIndex < _pageCount)
            {
                return (ScrollableControl)pnlContent.Controls[pageIndex];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Appends a page docked to fill the content panel. The page is not hidden and PageCount
        /// does not change.
        /// </summary>
        public ScrollableControl AddNewPage(bool autoScroll)
        {
            ScrollableControl sc = new ScrollableControl();
            sc.Dock = DockStyle.Fill;
            sc.AutoScroll = autoScroll;            
            this.pnlContent.Controls.Add(sc);

            return sc;
        }

        /// <summary>
        /// Wraps the given control in a new page and copies its back colour to the page, so the
        /// wrapper shows the same colour around it.
        /// </summary>
        public void AddNewPage(Control container, bool autoScroll)
        {
            ScrollableControl sc = AddNewPage(autoScroll);
            sc.Controls.Add(container);
            sc.BackColor = container.BackColor;
        }

        /// <summary>
        /// Returns the first control inside a page, which is the one AddNewPage(Control, bool) put
        /// there, or null for an empty page.
        /// </summary>
        public Control GetPageContainer(int pageIndex)
        {
            ScrollableControl sc = GetPageContent(pageIndex);

            if (sc.Controls.Count > 0)
                return sc.Controls[0];
            else
                return null;
        }

        /// <summary>
        /// Shows only the page at _activeIndex and hides every other page, using each page's
        /// position in pnlContent as its index.
        /// </summary>
        public void ResetPageVisible()
        {
            foreach (ScrollableControl scrollableControl in pnlContent.Controls)
            {
                int index = pnlContent.Controls.IndexOf(scrollableControl);

                if (index == this._activeIndex)
                    scrollableControl.Visible = true;
                else
                    scrollableControl.Visible = false;
            }
        }

        /// <summary>
        /// _pageCount and _activeIndex keep their values, so an InitializePageControl call should
        /// follow before any page switch.
        /// </summary>
        public void ClearPage()
        {
            this.pnlHeader.Controls.Clear();
            this.pnlContent.Controls.Clear();
        }

        /// <summary>
        /// Every header child is cast to PageControlHeaderButton, so this works with text headers
        /// only. All buttons whose PageName equals the given name change, not just the first.
        /// </summary>
        public void EnableButtonByName(string buttonName, bool isEnable)
        {
            foreach (PageControlHeaderButton pageControlHeaderButton in pnlHeader.Controls)
            {
                if (pageControlHeaderButton.PageName.Equals(buttonName))
                {
                    pageControlHeaderButton.Enabled = isEnable;
                }
            }
        }

        /// <summary>
        /// index is a header position and matches the page index. The header must hold text
        /// buttons.
        /// </summary>
        public void ChangePageText(int index, String text)
        {
            ((PageControlHeaderButton)pnlHeader.Controls[index]).SetText(text);
        }

        private void phb_Click(object sender, System.EventArgs e)
        {
            PageControlHeaderButton phb = (PageControlHeaderButton) sender;

            // A click on the already active button does nothing. Otherwise the button's header
            // position becomes the page to switch to.
            int index = this.pnlHeader.Controls.IndexOf(phb);
            if (!(_activeIndex == index))
            {
                ActiveAssignPage(index);
            }
        }

        /// <summary>
        /// Does the same as phb_Click for the icon headers built from bitmaps.
        /// </summary>
        private void ptb_Click(object sender, System.EventArgs e)
        {
            PictureButton ptb = (PictureButton)sender;

            int index = this.pnlHeader.Controls.IndexOf(ptb);
            if (!(_activeIndex == index))
            {
                ActiveAssignPage(index);
            }
        }

        private void PageControl_Paint(object sender, PaintEventArgs e)
        {
            // Update paints any invalidated areas immediately rather than waiting for later paint
            // messages. It runs only once Environments.LoginDomain is set.
            if (Environments.LoginDomain != null)
                Update();
        }

        /// <summary>
        /// Example: switching from page 0 to page 2 of three. Handlers see PageIndex 2 and may set
        /// Cancel. If none does, page 0 is hidden, button 0 unmarked, page 2 shown and button 2
        /// marked, and the loop hides pages 0 and 1. The change event then reports 0 and 2 once
        /// _activeIndex becomes 2.
        /// </summary>
        private void ActiveAssignPage(int index)
        {
            BeforeChangeEventArgs beforeChange = new BeforeChangeEventArgs(false);
            beforeChange.PageIndex = index;
            OnActiveIndexBeforeChange(beforeChange);

            // Both buttons are looked up by position even when the header is hidden, so the header
            // must hold one control per page.
            Control originButton = this.pnlHeader.Controls[this._activeIndex];
            Control changeButton = this.pnlHeader.Controls[index];

            if (!beforeChange.Cancel)
            {


                this.pnlContent.Controls[this._activeIndex].Visible = false;

                if (this.pnlHeader.Visible)
                {
                    if (originButton is PageControlHeaderButton)
                        (originButton as PageControlHeaderButton).Clicked = false;
                    else if (originButton is PictureButton)
                        (originButton as PictureButton).Clicked = false;
                }

                this.pnlContent.Controls[index].Visible = true;

                if (this.pnlHeader.Visible)
                {
                    if (changeButton is PageControlHeaderButton)
                        (changeButton as PageControlHeaderButton).Clicked = true;
                    else if (changeButton is PictureButton)
                        (changeButton as PictureButton).Clicked = true;
                }

                // Hides every page except the new one, which also covers pages left visible by
                // other means.
                for (int i = 0; i < this.pnlContent.Controls.Count; i++)
                {
                    if (!(i == index))
                    {
                        this.pnlContent.Controls[i].Visible = false;
                    }
                }

                // The args take the old index before the field is overwritten.
                ActiveIndexChangeEventArgs activeChange = new ActiveIndexChangeEventArgs(_activeIndex, index);
                this._activeIndex = index;

                OnActiveIndexChange(activeChange);
            }
            else
            {
                // Cancelled: the old button is marked again and the clicked one unmarked, so the
                // header matches the page still shown.
                if (this.pnlHeader.Visible)
                {
                    if (originButton is PageControlHeaderButton)
                        (originButton as PageControlHeaderButton).Clicked = true;
                    else if (originButton is PictureButton)
                        (originButton as PictureButton).Clicked = true;

                    if (changeButton is PageControlHeaderButton)
                        (changeButton as PageControlHeaderButton).Clicked = false;
                    else if (changeButton is PictureButton)
                        (changeButton as PictureButton).Clicked = false;
                }
            }
        }

        #region ActiveIndexBeforeChange

        /// <summary>
        /// Handler list behind ActiveIndexBeforeChange. Add and remove lock on the instance through
        /// MethodImplOptions.Synchronized.
        /// </summary>
        private BeforeChangeEventHandler _activeIndexBeforeChange;

        public event BeforeChangeEventHandler ActiveIndexBeforeChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _activeIndexBeforeChange += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _activeIndexBeforeChange -= value; }
        }

        /// <summary>
        /// Handlers run in order on the same args object, so a later handler sees any Cancel set by
        /// an earlier one.
        /// </summary>
        protected void OnActiveIndexBeforeChange(BeforeChangeEventArgs e)
        {
            if (_activeIndexBeforeChange != null)
                _activeIndexBeforeChange(this, e);
        }

        #endregion ActiveIndexBeforeChange

        #region ActiveIndexChange

        private ActiveIndexChangeEventHandler _activeIndexChange;

        public event ActiveIndexChangeEventHandler ActiveIndexChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _activeIndexChange += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _activeIndexChange -= value; }
        }

        /// <summary>
        /// Virtual, so subclasses can react to a switch before raising the event or instead of
        /// raising it.
        /// </summary>
        protected virtual void OnActiveIndexChange(ActiveIndexChangeEventArgs e)
        {
            if (_activeIndexChange != null)
            {
                _activeIndexChange(this, e);
            }
        }

        #endregion ActiveIndexChange
    }
}
