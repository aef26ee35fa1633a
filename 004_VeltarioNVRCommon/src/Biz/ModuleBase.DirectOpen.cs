/*
 * Opens child modules described by an XML element, turns text commands into lists of string arrays
 * for the owner's handlers, and attaches an ExtendWindow to each module. The public DirectOpen
 * reads ModuleID and IsModal, gets a module from the first NVR's command handler and stamps its
 * key. It then passes the module to the private DirectOpen, which runs the callback, records the
 * opener, notifies the parent for modeless opens and shows the module by key. CommandProcess
 * decodes a string with CommandDecode, then sends the list to ModuleActionHandler or
 * ModuleCommandsHandler. ExtendWindow keeps an attached window's visibility and size in step with
 * its module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.Common;
using System.Xml;
using System.Diagnostics;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.OptimusPrime.Base;

namespace Veltario.NVR.Common.Biz
{
    public partial class ModuleBase : IModuleBase
    {
        # region Private Members

        // Any chanages to mod key need to sync to NUILoginControl/NUIMainForm/ModuleBase/NvrClient

        private const int ModuleLoginControl = 1;
        /// <summary>
        /// The private DirectOpen does not show keys that have no case in its switch, such as this
        /// one. It still runs the callback and the parent notification for them.
        /// </summary>
        private const int ModuleMainForm = 2;
        private const int ModuleTopWindow = 3;
        private const int ModuleLiveView = 4;
        private const int ModuleLiveViewFurniture = 5;
        private const int ModuleMultiViewLiveView = 6;
        private const int ModuleIconBarLiveView = 7;
        private const int ModuleIconBarMemo = 8;
        private const int ModuleBrowse = 9;
        private const int ModuleBrowseFurniture = 10;
        private const int ModuleMultiViewBrowse = 11;
        private const int ModuleIconBarSearch = 12;
        private const int ModuleSetup = 13;
        private const int ModuleIconBarSetup = 14;        
        private const int ModuleInitWizard = 15;
        private const int ModuleRightMouseMenu = 16;
        private const int ModuleStatus = 17;
        private const int ModuleMemo = 18;

        private const int ModuleVolumeDragging = 100;
        private const int ModuleMediaPlayer = 101;
        private const int ModuleNetworkSpeedTest = 102;
        private const int ModuleDateTime = 103;
        private const int ModuleSplash = 104;
        private const int ModuleNetworkTestUnit = 105;
        private const int ModuleUpgradeFile = 106;

        private const int ModuleCommonLivePlayback = 107;
        private const int ModuleCameraLayout = 108;
        private const int ModuleCameraInfo = 109;              
        private const int ModuleRemoteLogin = 110;
        private const int ModuleDirectConnect = 111;
        private const int ModuleSoftKeyboard = 112;        
        private const int ModuleAssignCameraConnect = 113;
        private const int ModuleBmazondkaFunction = 114;        
        private const int ModuleManual = 115;
        private const int ModuleServerInfoViewer = 119;
        private const int ModuleCameraScreenShot = 121;
        private const int ModuleCameraSchedule = 122;
        private const int ModuleUserEdit = 123;
        private const int ModuleAbout = 124;
        private const int ModuleFailover = 125;

        /// <summary>
        /// These values are case labels in DirectOpen's switch, so they must stay distinct, because
        /// two equal labels would not compile.
        /// </summary>
        private const int ModuleUpgrade = 201;
        private const int ModuleExportClipToUsb = 200;
        
        private const int ModuleSplashCloud = 1005;
        private const int ModuleConfigFile = 6001;

        /// <summary>The NVR this module works with (the first logged-in one unless a constructor is given another).</summary>
        protected NvrSystem _NvrSystem;
        /// <summary>
        /// This is 0 until SetModuleKey is called. No constant here is 0, so DirectOpen shows
        /// nothing for a module whose key was never set.
        /// </summary>
        private int _moduleKey;
        /// <summary>The module that opened this one through DirectOpen.</summary>
        private ModuleBase _openFrom;
        /// <summary>
        /// DirectOpen invokes this first with the module being opened, before that module's
        /// _openFrom is assigned.
        /// </summary>
        private DirectOpenModule DirectOpenModuleCallback;

        public ExtendWindow ExtendWindow { get; private set; }

        public bool CanClose { get; set; }

        /// <summary>True while DirectOpen shows a module.</summary>
        public bool ModuleProgress { get; private set; }

        /// <summary>
        /// This is read-only. The public DirectOpen changes the key through SetModuleKey.
        /// </summary>
        public int ModuleKey
        {
            get { return _moduleKey; }
        }

        /// <summary>
        /// The public DirectOpen only ever sets this to true. A modeless open leaves any earlier
        /// value in place.
        /// </summary>
        public bool IsModal { get; set; }

        /// <summary>
        /// Rebuilds the font with the same family and style. The size comes from
        /// ScreenUtil.CalcDPIFont applied to the current point size, and the unit is forced to
        /// points.
        /// </summary>
        private void dpiResizeFont()
        {
            this.Font = new System.Drawing.Font(this.Font.FontFamily, ScreenUtil.CalcDPIFont(this.Font.SizeInPoints), this.Font.Style, System.Drawing.GraphicsUnit.Point);
        }

        // Support 1st NVR
        public ModuleBase()
            : this(NvrSystem.Instance(0))
        {

        }

        /// <summary>
        /// The parameterless constructor passes NvrSystem.Instance(0) here.
        /// </summary>
        public ModuleBase(NvrSystem nvrSystem)
        {
            _NvrSystem = nvrSystem;

            // ExtendWindow subscribes to this module's VisibleChanged and SizeChanged, so it is
            // created once per module, right here.
            ExtendWindow = new ExtendWindow(this);
            CanClose = true;
            // The font change sits inside Suspend/ResumeLayout, so the layout is recomputed once
            // instead of once per property change.
            this.SuspendLayout();
            dpiResizeFont();
            this.ResumeLayout();
        }
                

        // Open from MainForm
        private void DirectOpen(ModuleBase module, bool isModal)
        {
            // First call back
            DirectOpenModuleCallback?.Invoke(module);
            // This is assigned after the callback, so the callback sees the module's previous
            // opener.
            module._openFrom = this;

            // The active form is sent back before ChildModuleHandler runs and brought forward
            // afterwards. ActiveForm is read again at that point, so it may be a different form.
            if (!isModal) // Modeless send event to parents
            {
                Form.ActiveForm?.SendToBack();
                module.Tag = isModal;
                ChildModuleHandler?.Invoke(this, module);
                Form.ActiveForm?.BringToFront();
            }

            // For a modal open, ShowDialog blocks, so this stays true until the dialog closes.
            // Show returns at once.
            ModuleProgress = true;

            // Show module
            switch (module.ModuleKey)
            {
                // Key 1 is shown through ShowLoginDailog after the modal flag is copied, instead
                // of through Show or ShowDialog.
                case ModuleLoginControl:                
                    NUILoginControl login = module as NUILoginControl;
                    login.IsModal = isModal;
                    login.ShowLoginDailog();
                    break;
                case ModuleDateTime:
                case ModuleSetup:
                case ModuleSoftKeyboard:
                case ModuleRemoteLogin:
                case ModuleNetworkSpeedTest:
                case ModuleInitWizard:
                case ModuleNetworkTestUnit:
                case ModuleUpgradeFile:
                case ModuleCommonLivePlayback:
                case ModuleCameraLayout:
                case ModuleCameraInfo:
                case ModuleManual:
                case ModuleExportClipToUsb:                
                case ModuleUpgrade:                
                case ModuleServerInfoViewer:
                case ModuleCameraScreenShot:
                case ModuleCameraSchedule:
                case ModuleUserEdit:
                case ModuleAbout:
                case ModuleFailover:
                case ModuleMemo:
                case ModuleBmazondkaFunction:
                    if (isModal)
                        module.ShowDialog();
                    else
                        module.Show();
                    break;
            }

            ModuleProgress = false;
        }

        /// <summary>
        /// Set specific name to this instance
        /// </summary>
        /// <param name="key">Module key of this instance</param>
        public void SetModuleKey(int key)
        {
            _moduleKey = key;
        }


        /// <summary>
        /// Delegate for open and modules from command and update UI
        /// </summary>
        public void CommandProcess(string command)
        {
            // A null or empty command returns here without decoding, and no handler is called.
            if (String.IsNullOrEmpty(command))
                return;

            CommandProcess(CommandDecode(command));
        }

        /// <summary>
        /// Delegate for open and modules from command and update UI based on a list command
        /// </summary>
        public void CommandProcess(List<string[]> commandList)
        {
            if (commandList == null || commandList.Count == 0)
                return;

            // Module Action Home/Solo/DualViewLayout
            if (commandList.Count > 0 && commandList[0][0] == "Action")
            {
                ModuleActionHandler?.Invoke(this, commandList);
            }
            else // Received a TopWindow Command
            {
                ModuleCommandsHandler?.Invoke(this, commandList);
            }
        }

        # endregion

        #region Public Members

        /// <summary>
        /// These handler fields are null until the owner assigns them. Callers invoke them with ?.,
        /// so an unset handler is skipped.
        /// </summary>
        public delegate void ChildModuleManager(object current, ModuleBase child);
        public ChildModuleManager ChildModuleHandler;

        public delegate void ModuleActionManager(object current, List<string[]> command);
        public ModuleActionManager ModuleActionHandler;
        
        public delegate void ModuleCommandsManager(object current, List<string[]> command);
        public ModuleCommandsManager ModuleCommandsHandler;

        public delegate void EventRouterProcessor(string command);

        // Router used for bypass NVIHost mesh arch which is hierachial arch comapire to network router forwarding.
        // Current use cases for NUI only
        public EventRouterProcessor EventRouterHandler { get; set; }

        /// <summary>
        /// A second call replaces the earlier callback; it does not add to it.
        /// </summary>
        public void SetDirectOpenModuleCallback(DirectOpenModule callback)
        {
            DirectOpenModuleCallback = callback;
        }

        public void SetEventRouterHandler(EventRouterProcessor router)
        {
            EventRouterHandler = router;
        }

        public ModuleBase DirectOpen(XmlElement moduleTree)
        {
            if (moduleTree == null)
            {
                return null;
            }

            // GetAttribute returns an empty string for a missing attribute. A missing ModuleID
            // therefore fails TryParse and returns null, and a missing IsModal means a modeless
            // open.
            string strModuleID = moduleTree.GetAttribute("ModuleID");
            string strModal = moduleTree.GetAttribute("IsModal");
            
            int moduleID = 0;

            if (int.TryParse(strModuleID, out moduleID))
            {                
                // The instance always comes from NVR 0's command handler, whatever _NvrSystem this
                // module holds. The parsed number is cast to Modules without a range check.
                ModuleBase module = NvrSystem.Instance(0).CmdHandler.GetInstanceForRemote((Veltario.NVR.Common.Modules)moduleID);

                if (module != null)
                {
                    // DirectOpen's switch compares the constants above against this raw ModuleID
                    // value.
                    module.SetModuleKey(moduleID);
                    bool modal = false;

                    // ToLower makes "True" and "TRUE" count as modal. Any other text opens the
                    // module modeless.
                    if (strModal.ToLower() == "true")
                    {
                        module.IsModal = modal = true;
                    }
                    DirectOpen(module, modal);

                    // For a modal open, this returns only after the dialog has closed.
                    return module;
                }
            }
            
            return null;
        }

        #endregion



        #region Protected Members

        //
        // Format for CommandDecode
        // {"Server", "Camera", "Action Bar", "MultiViewLayoutButton","0"},-> have one element as one button
        // {"MultiView", "Playback", "Page", "PageUp"},
        // For multilevel structure, we have three level here.
        // {"Preview", "MultiView", "Playback", "Layout", "Page", "PageUp"},
        //
        protected List<string[]> CommandDecode(string commands)
        {
            string[] cmds = { "^", "@" };		// 0 and 1
            string[] cmds1 = { "&", "%" };
            List<String[]> strAry = new List<String[]>();

            // An empty string gives an empty list. CommandProcess(string) filters out null before
            // calling this.
            if (commands.Length == 0) return strAry;
            // args serves only the "action" prefix check and the log line. The levels are split
            // again below, on '@' only.
            string[] args = commands.Split(cmds, StringSplitOptions.None);

            Outputer.WriteLine("[ModuleBase@CommandDecode]", "Received A Command: commands:{0}, args {1}",commands, args.Length);

            if (String.Compare(args[0], "action", true) == 0)
            {
                // This drops the first token and its separator, so "action^Home" becomes "Home".
                commands = commands.Substring(args[0].Length + 1);	// if action and having multilevel, like, action^Pane^MultiView, then we need substring
            }

            // A bare "action^" leaves nothing, so the method returns an empty list.
            if (String.IsNullOrEmpty(commands))
                return strAry;

            string[] cmd = commands.Split(cmds[1].ToCharArray());	// @
            int L1, L2;

            if (cmd.Length == 1)
            {
                // A single level repeats itself, so "Home" gives {"Home","0","Home"}.
                string[] str = { cmd[0], "0", cmd[0] };
                strAry.Add(str);
            }
            else if (cmd.Length == 2)
            {
                // The second level is split on '%'. "Layout@Page%2%3" gives
                // {"Page","Layout","2","3"}. Number fields go through Int32.Parse, so "02" becomes
                // "2" and non-numeric text throws FormatException. Four or more '%' parts match no
                // case and add nothing.
                string[] str = cmd[1].Split(cmds1[1].ToCharArray());
                switch (str.Length)
                {
                    case 1:
                        {
                            string[] str1 = { str[0], cmd[0], cmd[1] };
                            strAry.Add(str1);
                        }
                        break;
                    case 2:
                        {
                            L1 = Int32.Parse(str[1]);
                            string[] str1 = { str[0], cmd[0], L1.ToString() };
                            strAry.Add(str1);
                        }
                        break;
                    case 3:
                        {
                            L1 = Int32.Parse(str[1]);
                            L2 = Int32.Parse(str[2]);
                            string[] str1 = { str[0], cmd[0], L1.ToString(), L2.ToString() };
                            strAry.Add(str1);
                        }
                        break;
                }
            }
            else if (cmd.Length == 3)
            {
                // With three levels, the first two are swapped behind the leaf. "A@B@C%5" gives
                // {"C","B","A","5"}. Four or more '@' levels fall through and the list stays
                // empty.
                string[] str = cmd[2].Split(cmds1[1].ToCharArray());
                switch (str.Length)
                {
                    case 1:
                        {
                            string[] str1 = { str[0], cmd[1], cmd[0], cmd[2] };
                            strAry.Add(str1);
                        }
                        break;
                    case 2:
                        {
                            L1 = Int32.Parse(str[1]);
                            string[] str1 = { str[0], cmd[1], cmd[0], L1.ToString() };
                            strAry.Add(str1);
                        }
                        break;
                    case 3:
                        {
                            L1 = Int32.Parse(str[1]);
                            L2 = Int32.Parse(str[2]);
                            string[] str1 = { str[0], cmd[1], cmd[0], L1.ToString(), L2.ToString() };
                            strAry.Add(str1);
                        }
                        break;
                }
            }

            return strAry;
        }

        #endregion
    }


    
    #region Extend Window Implementation

    /// <summary>
    /// Binds one optional ExtendWindowBase to a module. It shows, hides and refits that window when
    /// the module's visibility or size changes.
    /// </summary>
    public class ExtendWindow
    {
        public ExtendWindow(ModuleBase mod)
        {
            selfModule = mod;
            selfModule.VisibleChanged += selfModule_VisibleChanged;
            selfModule.SizeChanged += selfModule_SizeChanged;
        }

        private ModuleBase selfModule;
        /// <summary>
        /// This is null until CreateExtendWindow runs. Until then both event handlers do nothing,
        /// and GetExtendedWindow returns null.
        /// </summary>
        private ExtendWindowBase extendWindow;

        private void selfModule_VisibleChanged(object sender, EventArgs e)
        {
            if (extendWindow != null)
            {
                if (selfModule.Visible)
                {
                    extendWindow.Visible = true;

                    // Invoke runs BringToFront synchronously on the module's UI thread, after the
                    // extended window has been made visible.
                    selfModule.Invoke((MethodInvoker)delegate()
                    {
                        selfModule.BringToFront();
                    });
                }
                else
                {
                    extendWindow.Visible = false;
                }
            }
        }

        /// <summary>
        /// Any resize of the module refits the attached window.
        /// </summary>
        private void selfModule_SizeChanged(object sender, EventArgs e)
        {
            if (extendWindow != null)
                extendWindow.FitToSelf();
        }

        public ExtendWindowBase GetExtendedWindow()
        {
            return extendWindow;
        }

        /// <summary>
        /// The window is fitted at once, so it matches the module's current size before any
        /// SizeChanged event arrives.
        /// </summary>
        public void CreateExtendWindow(ExtendWindowBase extendWindow)
        {
            this.extendWindow = extendWindow;
            extendWindow.FitToSelf();
        }
    }

    #endregion
}
