/*
 * The types of the second module line (ModuleBase.DirectOpen.cs and the HD part of MediaPlayer.LayoutAndHD.cs) beside
 * NvrSystem: the module keys (the values of ModuleBase's Module* constants), the callback of
 * DirectOpen, the window a module can extend itself with, the login module, the HD player's search
 * modes and media sources, and the time formats of its timeline.
 */
using System.Windows.Forms;
using Veltario.NVR.Common.Forms;

namespace Veltario.NVR.Common
{
    /// <summary>Module keys, as ModuleBase's Module* constants number them.</summary>
    public enum Modules
    {
        LoginControl = 1,
        MediaPlayer = 101,
        Splash = 104
    }
}

namespace Veltario.NVR.Common.Biz
{
    /// <summary>Called by DirectOpen with each module it opens, before the module shows.</summary>
    public delegate void DirectOpenModule(ModuleBase module);

    /// <summary>
    /// A window that extends a module: ExtendWindow shows and hides it with the module and calls
    /// FitToSelf when the module's size changes. It lies over the module; a window placed otherwise
    /// overrides FitToSelf.
    /// </summary>
    public class ExtendWindowBase : Form
    {
        private readonly Control _module;

        public ExtendWindowBase(Control module)
        {
            _module = module;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }

        public virtual void FitToSelf()
        {
            Bounds = _module.RectangleToScreen(_module.ClientRectangle);
        }
    }

    /// <summary>The login window as a module that DirectOpen shows, modal or not.</summary>
    public class NUILoginControl : LoginWindowForSMR
    {
        public NUILoginControl()
            : base(false)
        {
        }

        public void ShowLoginDailog()
        {
            if (IsModal)
                ShowDialog();
            else
                Show();
        }
    }

    /// <summary>How the HD player's last search was made.</summary>
    public enum SearchFilterMode
    {
        ByGuid,
        ByServerTime
    }

    /// <summary>Sources of the HD player's video (MediaPlayer.SourceName) besides the rewind and fast-forward keys.</summary>
    public static class MediaSourceName
    {
        public const string Log = "LOG";
        public const string Backup = "BACKUP";
    }

    /// <summary>The time formats of the HD player.</summary>
    public static class NvrClientContext
    {
        private static readonly NvrTimeFormatter _timeFormatter = new NvrTimeFormatter();

        public static NvrTimeFormatter TimeFormatter
        {
            get { return _timeFormatter; }
        }
    }

    public class NvrTimeFormatter
    {
        /// <summary>The time of day the timeline labels show; GetToolTime reads it back as HH:mm:ss.</summary>
        public string DateTimeToDateTimeForTimeline(System.DateTime time)
        {
            return time.ToString("HH:mm:ss");
        }

        /// <summary>Date and time as commands to the NVR carry them.</summary>
        public string DateTimeToDateTimeForExport(System.DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
