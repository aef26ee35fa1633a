/*
 * Shows a fixed-width modal message box whose icon and button row depend on an AlarmType, and
 * whose height grows with the message text. The constructor stores the text and chooses the icon
 * and buttons through LoadLanguage(AlarmType). The Load handler then measures the text, places the
 * icon and label, and resizes the form. When an interval was given, it also starts a timer whose
 * tick closes the dialog with Yes. Each button only sets DialogResult, which the caller reads
 * after showing the form modally.
 */
using Veltario.NVR.Common.Biz;
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.I18N;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Properties;
namespace Veltario.NVR.Common.Forms
{
    public class MessageFrom : ModuleBase, ILoadLanguage
    {
        #region Private Fields
        /// <summary>
        /// The text is kept until Load, because it is measured and laid out only once the form has
        /// a window to draw on.
        /// </summary>
        private string _message;
        private CustomLabel lblMessage;
        private CustomButton btnOK;
        private Panel pnlConfirm;
        private Panel pnlQuestion;
        private CustomButton btnNo;
        private CustomButton btnYes;
        private PictureBox ptbIcon;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Auto-close interval in milliseconds. The three-argument constructor leaves it at -1, and
        /// any value of 0 or less means the form never closes by itself.
        /// </summary>
        private int _timer = -1;
        private System.ComponentModel.IContainer components = null;
        #endregion

        public MessageFrom(string message,string messageTitle, AlarmType alarmType)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            this._message = message;
            // Must run before Load, because it sets ptbIcon.Visible, and that decides which layout
            // branch countWrodsSize takes.
            LoadLanguage(alarmType);
            this.Text = messageTitle;
        }
        //自动关闭获取关闭方式。控制关闭时的窗口状态。
        public MessageFrom(string message, string messageTitle, AlarmType alarmType,int time)
        {
            InitializeComponent();
            FontUtil.InitFont(this);
            this._message = message;
            LoadLanguage(alarmType);
            this.Text = messageTitle;
            this._timer = time;
            // Keeps the timer idle here; MessageFrom_Load starts it later with _timer as its
            // Interval.
            timer1.Stop();
        }
        /// <summary>
        /// Estimates the line count as the whole number of label widths the measured text spans,
        /// plus one. For example, 700 px of text in a 304 px label gives 700/304 = 2, so the label
        /// gets 3 line heights. The form height is then fitted to whichever of icon or label
        /// reaches lower.
        /// </summary>
        private void countWrodsSize(string message)
        {
            //计算lblMessage高度。
            Graphics gg = this.CreateGraphics();
            //获取lblMessage中文本的大小
            SizeF size = gg.MeasureString(message, this.Font);
            //获取lblMessage文本大小的宽度。
            int wordWidth = Convert.ToInt32(size.Width);
            int width = this.lblMessage.Width;
            int height = this.lblMessage.Height;
            int newHeight = 0;
            if (ptbIcon.Visible)
            {
                // Narrowing the label by the icon width (for example 336 - 32 = 304) keeps icon
                // plus label inside the form, whose minimum and maximum widths are both 357.
                this.lblMessage.Width = this.lblMessage.Width - ptbIcon.Width;
                width = this.lblMessage.Width;
                newHeight = Convert.ToInt32((wordWidth / width + 1) * size.Height);
                Point p = new Point(lblMessage.Location.X, lblMessage.Location.Y);
                ptbIcon.Location = p;
                // When the icon is taller than the estimated text, the label is shifted down by
                // half the icon width minus half a line height. Taller text starts level with the
                // icon top, 10 px to its right.
                if (ptbIcon.Height > newHeight)
                {
                    lblMessage.Location = new Point(ptbIcon.Location.X + ptbIcon.Width + 10, ptbIcon.Location.Y + ptbIcon.Width / 2 - Convert.ToInt32(size.Height) / 2);
                }
                else
                {
                    lblMessage.Location = new Point(ptbIcon.Location.X + ptbIcon.Width + 10, ptbIcon.Location.Y);
                }
            }
            else
            {
                newHeight = Convert.ToInt32((wordWidth / width + 1) * size.Height);
            }
            //根据传入的文本大小的到lblMessage的新高度。
            this.lblMessage.Height = newHeight;

            lblMessage.Text = message;
            Size textSize = lblMessage.Size;
            // The label asks for its preferred size within a width 10 px narrower. The size it
            // returns replaces the estimate, so the label's final size comes from its own text
            // measurement.
            textSize.Width -= 10;
            Size size1 = lblMessage.GetPreferredSize(textSize);
            lblMessage.Size = size1;
            if (ptbIcon.Visible)
            {
                if (lblMessage.Location.Y + lblMessage.Height < ptbIcon.Location.Y + ptbIcon.Height)
                {
                    // (Height - ClientRectangle.Height) is the title bar and border. It is added
                    // because Height includes them, while control positions are client
                    // coordinates. pnlConfirm.Height is used for the button row even when
                    // pnlQuestion is the panel shown.
                    this.Height = ptbIcon.Location.Y + ptbIcon.Height + (this.Height - this.ClientRectangle.Height) + 10 + pnlConfirm.Height;
                }
                else
                {
                    this.Height = lblMessage.Height + lblMessage.Location.Y + pnlConfirm.Height + (this.Height - this.ClientRectangle.Height) + 10;
                }
            }
            else
            {
                this.Height = this.Height = lblMessage.Height + lblMessage.Location.Y + pnlConfirm.Height + (this.Height - this.ClientRectangle.Height) + 10;
            }

            gg.Dispose();
        }
        
        #region Private Methods
        #region Load Language
        #region ILoadLanguage Members
        public void LoadLanguage()
        {

        }
        private void LoadLanguage(AlarmType at)
        {
            switch (at)
            {
                case AlarmType.Confirm:
                    // Information sets neither panel nor the icon visible, so such a message has
                    // no button and closes only through the timer or the window's close box.
                    pnlConfirm.Visible = true;
                    ptbIcon.Visible = true;
                    ptbIcon.Image = (Resources.alert_lrg as Image);
                    break;
                case AlarmType.Question:
                    pnlQuestion.Visible = true;
                    ptbIcon.Visible = true;
                    ptbIcon.Image = (Resources.qmark as Image);
                    break;
                case AlarmType.Information:
                    break;
                case AlarmType.Error:
                    pnlConfirm.Visible = true;
                    ptbIcon.Visible = true;
                    ptbIcon.Image = (Resources.error as Image);
                    break;
                case AlarmType.Warning:
                    pnlConfirm.Visible = true;
                    ptbIcon.Visible = true;
                    ptbIcon.Image = (Resources.notification as Image);
                    break;
            }

            // Button captions come from the localisation adapter by key, replacing the designer's
            // placeholder text.
            btnOK.Text = Adapter.GetValue("AB_BTN_OK");
            btnYes.Text = Adapter.GetValue("AB_BTN_YES");
            btnNo.Text = Adapter.GetValue("AB_BTN_NO");

        }



        #endregion
        #endregion

        #region Event handler
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
        }
        #endregion

        private void MessageFrom_Load(object sender, EventArgs e)
        {
            try
            {
                countWrodsSize(_message);
                if (_timer > 0)
                {
                    timer1.Interval = this._timer;
                    // Only a positive interval starts the timer. Any layout or timer error is
                    // logged, and the form still shows.
                    TimerUtil.Start(timer1);
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[MAX.BERG@MessageFrom]", ex);
            }

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (timer1 != null)
                {
                    // On the first tick the timer is stopped, disposed and set to null, so the
                    // close runs once. Any error in that cleanup is ignored, so the dialog still
                    // returns Yes.
                    TimerUtil.Stop(timer1);
                    timer1.Dispose();
                    timer1 = null;
                }
            }
            catch (Exception)
            {
            }
            this.DialogResult = DialogResult.Yes;
        }
        #endregion

        #region Windows Form Designer generated code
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
            this.components = new System.ComponentModel.Container();
            this.lblMessage = new CustomLabel();
            this.btnOK = new CustomButton();
            this.pnlConfirm = new Panel();
            this.pnlQuestion = new Panel();
            this.btnNo = new CustomButton();
            this.btnYes = new CustomButton();
            this.ptbIcon = new PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlConfirm.SuspendLayout();
            this.pnlQuestion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoEllipsis = true;
            this.lblMessage.Location = new Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(336, 46);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Second screen or float window contain 2x2 screen";
            this.lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom;
            this.btnOK.Location = new Point(24, 7);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // pnlConfirm
            // 
            this.pnlConfirm.Anchor = AnchorStyles.Bottom;
            this.pnlConfirm.Controls.Add(this.btnOK);
            this.pnlConfirm.Location = new Point(112, 48);
            this.pnlConfirm.Name = "pnlConfirm";
            this.pnlConfirm.Size = new Size(125, 37);
            this.pnlConfirm.TabIndex = 2;
            this.pnlConfirm.Visible = false;
            // 
            // pnlQuestion
            // 
            this.pnlQuestion.Anchor = AnchorStyles.Bottom;
            this.pnlQuestion.Controls.Add(this.btnNo);
            this.pnlQuestion.Controls.Add(this.btnYes);
            this.pnlQuestion.Location = new Point(59, 52);
            this.pnlQuestion.Name = "pnlQuestion";
            this.pnlQuestion.Size = new Size(236, 33);
            this.pnlQuestion.TabIndex = 3;
            this.pnlQuestion.Visible = false;
            // 
            // btnNo
            // 
            this.btnNo.Anchor = AnchorStyles.Bottom;
            this.btnNo.Location = new Point(133, 3);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(75, 23);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "OK";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // 
            // btnYes
            // 
            this.btnYes.Anchor = AnchorStyles.Bottom;
            this.btnYes.Location = new Point(28, 3);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(75, 23);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "OK";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // 
            // ptbIcon
            // 
            this.ptbIcon.Location = new Point(14, 51);
            this.ptbIcon.Name = "ptbIcon";
            this.ptbIcon.Size = new Size(32, 32);
            this.ptbIcon.SizeMode = PictureBoxSizeMode.AutoSize;
            this.ptbIcon.TabIndex = 4;
            this.ptbIcon.TabStop = false;
            this.ptbIcon.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // MessageFrom
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(351, 88);
            this.Controls.Add(this.ptbIcon);
            this.Controls.Add(this.pnlConfirm);
            this.Controls.Add(this.pnlQuestion);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(357, 400);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(357, 32);
            this.Name = "MessageFrom";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MessageFrom";
            this.Load += new EventHandler(this.MessageFrom_Load);
            this.pnlConfirm.ResumeLayout(false);
            this.pnlQuestion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
