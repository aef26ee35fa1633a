using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.CommonLibrary
{
    /// <summary>Drives WinForms controls as a user would: raises their protected On* handlers and paints them.</summary>
    public static class Ui
    {
        public static void Raise(Control control, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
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

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static Bitmap Paint(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }
    }
}
