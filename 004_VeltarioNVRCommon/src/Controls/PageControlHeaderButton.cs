/*
 * Header tab for a paged view. A label fills the whole control and shows the page name. While the
 * pointer is over it, the text turns orange and a tooltip shows that name, and clicks on the label
 * are passed on as the control's own Click. The background switches between the clicked and normal
 * bitmaps whenever Clicked or either picture is set. Clicking never changes Clicked, so the owner
 * has to set it.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Controls
{
	public class PageControlHeaderButton : UserControl, ILoadLanguage
	{
		#region Variable
		private global::Veltario.NVR.CommonLibrary.Controls.CustomLabel lblPageName;
		private ToolTip ttpText;
		private System.ComponentModel.IContainer components = null;
		private string _text;
		private bool _clicked = false;
		/// <summary>
		/// Until Clicked or one of the picture properties is set, the background stays the image
		/// assigned in InitializeComponent, not this bitmap.
		/// </summary>
		private Bitmap _clickedPicture = Properties.Resources.pc_btn2;
		private Bitmap _normalPicture = Properties.Resources.pc_btn;
		#endregion


		#region constructor
		public PageControlHeaderButton()
		{
			InitializeComponent();
			Common.Utility.FontUtil.InitFont(this);
		}

		public PageControlHeaderButton(string pageName)
		{
			InitializeComponent();
			Common.Utility.FontUtil.InitFont(this);
			SetText(pageName);
		}
		#endregion

		#region Property
		public string PageName
		{
			get { return _text; }
			set { SetText(value); }
		}

		[System.ComponentModel.Browsable(true)]
		public bool Clicked
		{
			get { return _clicked; }
			set
			{
				_clicked = value;
				ChangeClickState();
			}
		}

		public Bitmap ClickedPicture
		{
			get { return _clickedPicture; }
			set
			{
				_clickedPicture = value;
				ChangeClickState();
			}
		}

		public Bitmap NormalPicture
		{
			get { return _normalPicture; }
			set
			{
				_normalPicture = value;
				ChangeClickState();
			}
		}
		#endregion
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.lblPageName = new global::Veltario.NVR.CommonLibrary.Controls.CustomLabel();
			this.ttpText = new System.Windows.Forms.ToolTip(components);
			this.SuspendLayout();
			// 
			// lblPageName
			// 
			this.lblPageName.BackColor = System.Drawing.Color.Transparent;
			this.lblPageName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblPageName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblPageName.Location = new System.Drawing.Point(0, 0);
			this.lblPageName.Name = "lblPageName";
			this.lblPageName.Size = new System.Drawing.Size(150, 24);
			this.lblPageName.TabIndex = 0;
			this.lblPageName.Text = "PageName";
			this.lblPageName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblPageName.MouseLeave += new System.EventHandler(this.lblPageName_MouseLeave);
			this.lblPageName.Click += new System.EventHandler(this.lblPageName_Click);
			this.lblPageName.MouseEnter += new System.EventHandler(this.lblPageName_MouseEnter);
			// 
			// PageControlHeaderButton
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = global::Veltario.NVR.Common.Properties.Resources.PageControlHeaderBackgroundImage;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Controls.Add(this.lblPageName);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "PageControlHeaderButton";
			this.Size = new System.Drawing.Size(150, 24);
			this.ResumeLayout(false);

		}

		#region ILoadLanguage 成员
		public void LoadLanguage()
		{
		}

		#endregion

		/// <summary>
		/// The tooltip reads _text each time the mouse enters, so a new name shows on the next
		/// hover without resetting the tooltip.
		/// </summary>
		public void SetText(string text)
		{
			_text = text;
			lblPageName.Text = text;
		}

		#region MouseActionEvent
		private void lblPageName_MouseEnter(object sender, System.EventArgs e)
		{
			lblPageName.ForeColor = Color.FromArgb(255, 119, 0);
			ttpText.SetToolTip(this.lblPageName, _text);
		}

		private void lblPageName_MouseLeave(object sender, System.EventArgs e)
		{
			lblPageName.ForeColor = Color.Black;
			ttpText.Hide(this.lblPageName);
		}

		private void lblPageName_Click(object sender, System.EventArgs e)
		{
			// The label is docked to fill, so clicks land on it rather than on the control; this
			// raises the control's Click for outside subscribers.
			base.OnClick(e);
		}

		private void ChangeClickState()
		{
			if (_clicked)
				this.BackgroundImage = _clickedPicture;
			else
				this.BackgroundImage = _normalPicture;
		}
		#endregion
	}
}
