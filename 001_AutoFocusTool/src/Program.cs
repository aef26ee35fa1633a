using System;
using System.Windows.Forms;

namespace AutoFocusTool
{
    static class Program
    {
        /// <summary>
        /// Starts the tool. With the arguments ip port httpPort userName password it opens that
        /// camera's view once the window is shown, as its host does; with none it starts empty.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            AutoFocusTool form;
            if (args.Length == 5)
            {
                form = new AutoFocusTool(args[0], args[1], Convert.ToInt32(args[2]), args[3], args[4]);
                form.Shown += delegate { form.openCameraView(); };
            }
            else
                form = new AutoFocusTool();
            Application.Run(form);
        }
    }
}
