using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives WinForms code as a user would: runs the message loop while a test waits, raises the controls'
    /// protected On* handlers, and answers the windows that a step opens.
    /// </summary>
    public static class Ui
    {
        public static void Pump(int ms)
        {
            Stopwatch clock = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (clock.ElapsedMilliseconds < ms);
        }

        /// <summary>Runs the message loop until the condition holds; fails when it still doesn't after the time.</summary>
        public static void PumpUntil(Func<bool> done, int ms = 10000)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < ms)
                Pump(10);
            Assert.True(done());
        }

        /// <summary>Once a form of type T (and of that type name, when given) is shown, hands it to answer (which closes it).</summary>
        public static void Answer<T>(Action<T> answer, string typeName = null) where T : Form
        {
            DialogDriver driver = null;
            driver = new DialogDriver().On<T>(form =>
            {
                driver.Dispose();
                answer(form);
            }, typeName);
        }

        /// <summary>The control's children and theirs.</summary>
        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in All(child)) yield return inner;
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Raises a protected On* handler of the control, as the user's action would.</summary>
        public static void Raise(Control control, string handler, EventArgs e)
        {
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        public static void Click(Control control)
        {
            Raise(control, "OnClick", EventArgs.Empty);
        }

        /// <summary>Types the characters at the end of the box; a key the box handles is not inserted.</summary>
        public static void Type(TextBox box, string text)
        {
            foreach (char c in text)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                Raise(box, "OnKeyPress", e);
                if (!e.Handled && c != '\b')
                    box.Text += c;
            }
        }

        public static Bitmap Paint(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        /// <summary>What the screen shows in the area.</summary>
        public static Bitmap Screen(Rectangle area)
        {
            Bitmap bitmap = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(bitmap)) g.CopyFromScreen(area.Location, Point.Empty, area.Size);
            return bitmap;
        }
    }

    /// <summary>
    /// Answers the windows that the code under test opens, as a user would: while it lives, a timer notes the forms
    /// it sees open (Opened) and gives each shown form to the first handler of its type (and type name, when given),
    /// posted so that a dialog's own loop runs it. A form still open 5 s after its answer is cancelled and counted
    /// in Stuck, so that a test fails instead of hanging.
    /// </summary>
    public sealed class DialogDriver : IDisposable
    {
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly List<Func<Form, Action>> _handlers = new List<Func<Form, Action>>();
        private readonly Dictionary<Form, DateTime> _answered = new Dictionary<Form, DateTime>();
        public readonly List<string> Seen = new List<string>();
        public readonly HashSet<string> Opened = new HashSet<string>();
        public int Stuck;

        public DialogDriver()
        {
            _timer.Tick += Tick;
            _timer.Start();
        }

        public DialogDriver On<T>(Action<T> answer, string typeName = null) where T : Form
        {
            _handlers.Add(form => form is T && (typeName == null || form.GetType().Name == typeName) ? () => answer((T)form) : (Action)null);
            return this;
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                Opened.Add(form.GetType().Name);
                if (!form.Visible) continue;
                DateTime answeredAt;
                if (_answered.TryGetValue(form, out answeredAt))
                {
                    if ((DateTime.Now - answeredAt).TotalSeconds > 5)
                    {
                        Stuck++;
                        _answered[form] = DateTime.MaxValue;
                        form.DialogResult = DialogResult.Cancel;
                    }
                    continue;
                }
                Action answer = _handlers.Select(handler => handler(form)).FirstOrDefault(a => a != null);
                if (answer == null) continue;
                _answered[form] = DateTime.Now;
                Seen.Add(form.GetType().Name);
                form.BeginInvoke(answer);
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
