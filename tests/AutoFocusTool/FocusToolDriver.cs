using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests.AutoFocusTool
{
    /// <summary>
    /// Drives an AutoFocusTool window opened on one camera as its host opens it: finds controls by
    /// name, clicks and types into them, and answers every message box, keeping its text.
    /// </summary>
    sealed class FocusToolDriver : IDisposable
    {
        public readonly global::AutoFocusTool.AutoFocusTool Form;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        private readonly DialogDriver closer;

        public FocusToolDriver(string ip = "127.0.0.1")
        {
            closer = new DialogDriver().On<Form>(box =>
            {
                Messages.Add(Ui.Field<string>(box, "msgbox_text"));
                box.DialogResult = Answer;
            }, "MessageBoxForm");
            Form = new global::AutoFocusTool.AutoFocusTool(ip, "6002", 80, "admin", "admin");
            Form.Show();
            Ui.Pump(100);
        }

        public T Get<T>(string name) where T : Control
        {
            return Ui.Find<T>(Form, name);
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
            Ui.Pump(50);
        }

        public void PressEnter(string name)
        {
            Ui.Raise(Get<Control>(name), "OnKeyPress", new KeyPressEventArgs('\r'));
            Ui.Pump(50);
        }

        public void SelectTab(string name)
        {
            Get<TabControl>("ManueFouces").SelectedTab = Get<TabPage>(name);
            Ui.Pump(50);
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
            return Ui.Field<int>(Form, name);
        }

        /// <summary>
        /// The readout of a frame taken after this call. A frame's picture is drawn, then its readout shown, before
        /// the next frame's picture: once the third picture from now is drawn, the readout is of the second at least.
        /// </summary>
        public int Reading()
        {
            Image last = Picture.Image;
            int frames = 0;
            Ui.PumpUntil(() =>
            {
                if (Picture.Image != last) { last = Picture.Image; frames++; }
                return frames == 3;
            });
            return Current;
        }

        /// <summary>Starts the view and waits for its first frame and sharpness reading.</summary>
        public void Open()
        {
            Click("btnShow");
            Ui.PumpUntil(() => Picture != null && Current > 0);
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

        /// <summary>Stops the view, so no callback reaches a closed window, then closes it.</summary>
        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                if (Text("btnShow") == "Stop Show")
                    Click("btnShow");
                Ui.Pump(300);
                Form.Close();
            }
            Ui.Pump(400);
            closer.Dispose();
        }
    }
}
