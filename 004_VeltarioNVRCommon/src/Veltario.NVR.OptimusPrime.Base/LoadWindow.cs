using System;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.OptimusPrime.Base
{
    /// <summary>
    /// The busy dialog of Environments.StartLoad/StopLoad: Start shows it modally over its owner while a
    /// worker thread runs, Stop (from that work, through Invoke) closes it, and it closes itself with
    /// TimeOut when Interval milliseconds pass first.
    /// </summary>
    public class LoadWindow : Form
    {
        private readonly Timer _timer = new Timer();

        public LoadWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(200, 60);
            Controls.Add(new Label { Text = "Loading...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            _timer.Tick += delegate { Stop(ProcessResultType.TimeOut); };
        }

        /// <summary>
        /// The error code that the work reported with its result.
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// How long the dialog waits for Stop before it closes itself, in milliseconds.
        /// </summary>
        public int Interval
        {
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }

        /// <summary>
        /// Shows the dialog over the owner and returns when Stop is called or the interval runs out.
        /// </summary>
        public void Start(int interval, BizFormBase owner)
        {
            if (Visible)
                return;
            Interval = interval;
            _timer.Start();
            ShowDialog(owner);
        }

        public void Stop(ProcessResultType result)
        {
            _timer.Stop();
            if (Visible)
                Close();
        }
    }
}
