using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests.AutoFocusTool
{
    /// <summary>
    /// Drives an AutoFocusTool window opened on one camera as its host opens it: finds controls by
    /// name, clicks and types into them, pumps the message loop while the library's callbacks
    /// arrive, and answers every message box from a timer, keeping its text.
    /// </summary>
    sealed class FocusToolDriver : IDisposable
    {
        public readonly global::AutoFocusTool.AutoFocusTool Form;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public FocusToolDriver(string ip = "127.0.0.1")
        {
            closer.Tick += delegate { AnswerMessageBoxes(); };
            closer.Start();
            Form = new global::AutoFocusTool.AutoFocusTool(ip, "6002", 80, "admin", "admin");
            Form.Show();
            Pump(100);
        }

        private void AnswerMessageBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
            {
                if (box.GetType().Name != "MessageBoxForm" || !box.Visible || !answered.Add(box))
                    continue;
                Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.DialogResult = Answer;
            }
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        public string Text(string name)
        {
            return Get<Control>(name).Text;
        }

        public void Type(string name, string text)
        {
            Get<Control>(name).Text = text;
        }

        public void Click(string name)
        {
            Get<Button>(name).PerformClick();
            Pump(50);
        }

        public void PressEnter(string name)
        {
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Get<Control>(name), new object[] { new KeyPressEventArgs('\r') });
            Pump(50);
        }

        public void SelectTab(string name)
        {
            Get<TabControl>("ManueFouces").SelectedTab = Get<TabPage>(name);
            Pump(50);
        }

        /// <summary>The picture of the last frame, null before the first one.</summary>
        public PictureBox Picture
        {
            get { return Get<Panel>("panView").Controls.OfType<PictureBox>().FirstOrDefault(); }
        }

        public int Current { get { return Number("labCurSharpnessValue3"); } }
        public int Best { get { return Number("labMaxSharpnessValue3"); } }

        private int Number(string label)
        {
            int n;
            return int.TryParse(Text(label), out n) ? n : -1;
        }

        public int X(string name)
        {
            return Get<Control>(name).Location.X;
        }

        public int Field(string name)
        {
            return (int)Form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>Starts the view and waits for its first frame and sharpness reading.</summary>
        public void Open()
        {
            Click("btnShow");
            Assert.True(WaitFor(() => Picture != null && Current > 0), "no frame arrived");
        }

        /// <summary>Opens the view, enters the Manual tab and sets the zoom and offset range.</summary>
        public void SetManual(string zoom, int range)
        {
            Open();
            SelectTab("tbpManualFouces");
            Get<ComboBox>("cbzoom2").SelectedItem = zoom;
            Type("txbRange", range.ToString());
            Click("button1");
            Assert.Contains("Success!", Messages);
        }

        public bool WaitFor(Func<bool> done, int ms = 10000)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < ms)
                Pump(20);
            return done();
        }

        public void Pump(int ms)
        {
            Stopwatch clock = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (clock.ElapsedMilliseconds < ms);
        }

        /// <summary>Stops the view, so no callback reaches a closed window, then closes it.</summary>
        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                if (Text("btnShow") == "Stop Show")
                    Click("btnShow");
                Pump(300);
                Form.Close();
            }
            Pump(400);
            closer.Dispose();
        }
    }
}
