/*
 * One event of a camera in the alarm list of PopupForm1: a thumbnail of the recording at the event,
 * with its time and the camera's name under it. A click focuses it (OutlineFocused) and reports the
 * event (OutlineClick), a double click asks for it to be played (OutlineDoubleClick); the event's
 * time is both the start and the stop time of the click's arguments. Focused marks it with a
 * coloured frame.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Event;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Controls
{
    public class OutlineControl : ModuleBase
    {
        private static readonly Color FOCUSED_COLOR = Color.FromArgb(37, 120, 194);
        private static readonly Color NORMAL_COLOR = Color.FromArgb(55, 55, 55);

        private readonly string _serverId;
        private readonly int _cameraId;
        private readonly DateTime _occurTime;
        private readonly int _eventType;
        private readonly int _rId;
        private readonly PictureBox ptbOutline = new PictureBox();
        private readonly Label lblInfor = new Label();
        private bool _focused;

        public event EventHandler OutlineFocused;
        public event OutlineClickEventHandler OutlineClick;
        public event OutlineClickEventHandler OutlineDoubleClick;

        /// <param name="occurTime">the event's time, Unix seconds</param>
        /// <param name="timeText">the time as the list shows it</param>
        public OutlineControl(string serverId, int cameraId, Bitmap outline, int occurTime, string timeText, VISearchType eventType, string cameraName, int rId)
        {
            _serverId = serverId;
            _cameraId = cameraId;
            _occurTime = DateTimeUtil.ToUnixDateTime(occurTime);
            _eventType = (int)eventType;
            _rId = rId;

            BackColor = NORMAL_COLOR;
            Padding = new Padding(2);
            ptbOutline.Dock = DockStyle.Fill;
            ptbOutline.SizeMode = PictureBoxSizeMode.Zoom;
            ptbOutline.BackColor = Color.Black;
            ptbOutline.Image = outline;
            lblInfor.Dock = DockStyle.Bottom;
            lblInfor.Height = 32;
            lblInfor.ForeColor = Color.White;
            lblInfor.TextAlign = ContentAlignment.MiddleCenter;
            lblInfor.Text = timeText + Environment.NewLine + cameraName;
            Controls.Add(ptbOutline);
            Controls.Add(lblInfor);
            foreach (Control part in new Control[] { this, ptbOutline, lblInfor })
            {
                part.Click += new EventHandler(Outline_Click);
                part.DoubleClick += new EventHandler(Outline_DoubleClick);
            }
        }

        /// <summary>
        /// Whether this event is the selected one of the list.
        /// </summary>
        public new bool Focused
        {
            get { return _focused; }
            set
            {
                _focused = value;
                BackColor = value ? FOCUSED_COLOR : NORMAL_COLOR;
            }
        }

        private OutlineClickEventArgs CreateArgs()
        {
            return new OutlineClickEventArgs(_serverId, _cameraId, _occurTime, _occurTime, OutlineMenuType.Play, _eventType, null, 0, 1, _rId);
        }

        private void Outline_Click(object sender, EventArgs e)
        {
            if (OutlineFocused != null) OutlineFocused(this, e);
            if (OutlineClick != null) OutlineClick(this, CreateArgs());
        }

        private void Outline_DoubleClick(object sender, EventArgs e)
        {
            if (OutlineDoubleClick != null) OutlineDoubleClick(this, CreateArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ptbOutline.Image != null)
            {
                ptbOutline.Image.Dispose();
                ptbOutline.Image = null;
            }
            base.Dispose(disposing);
        }
    }
}
