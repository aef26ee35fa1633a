/*
 * Form for a module that a main console starts. OptimusPrimePortal stores the console and
 * arguments and hands the form to the console's EmbedModule. AsControl turns the form into a
 * borderless, fill-docked child instead of a top-level window. Every module instance that loads
 * raises the one static FormOpened event with itself as sender, after the form's own Load handlers
 * have run.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Veltario.NVR.OptimusPrime.Base;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.Common.Biz
{
    public partial class ModuleBase : BizFormBase, IModuleBase
    {
        private MainConsoleBase _main;
        private List<string> _args;

        #region Events
        /// <summary>
        /// Static, so one subscription hears every module of every subclass, and subscribers stay
        /// referenced here until removed. The synchronized accessors lock on the type while adding
        /// or removing.
        /// </summary>
        private static EventHandler _formOpened;
        public static event EventHandler FormOpened
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _formOpened += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _formOpened -= value;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the main console.
        /// </summary>
        public MainConsoleBase MainConsole
        {
            get { return _main; }
        }

        /// <summary>
        /// Gets the input arguments from the main console.
        /// </summary>
        public List<string> Arguments
        {
            get { return _args; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Entry point called by the main console to start and embed the module.
        /// </summary>
        /// <param name="main"></param>
        /// <param name="isEmbed"></param>
        /// <param name="args"></param>
        public virtual void OptimusPrimePortal(MainConsoleBase main, bool isEmbed, List<string> args)
        {
            // Both are stored before EmbedModule runs, so MainConsole and Arguments are already
            // set for anything that call reaches through this module.
            _args = args;
            _main = main;
            _main.EmbedModule(this, isEmbed);
        }



        public void AsControl()
        {
            // A form must stop being top-level before it can be added to another control's
            // Controls collection.
            base.TopLevel = false;
            base.FormBorderStyle = FormBorderStyle.None;
            this.Dock = DockStyle.Fill;
            base.Visible = true;
        }

        public void AsControl(bool isVisible)
        {
            base.TopLevel = false;
            base.FormBorderStyle = FormBorderStyle.None;
            this.Dock = DockStyle.Fill;
            base.Visible = isVisible;
        }

        public void AsForm()
        {
            base.FormBorderStyle = FormBorderStyle.Sizable;
        }
        #endregion

        #region Initialize Component
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ModuleBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(292, 266);
            float emSize = ScreenUtil.CalcDPIFont(9f);
            this.Font = new System.Drawing.Font("Arial", emSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ModuleBase";
            this.ResumeLayout(false);
        }
        #endregion

        #region Inside Methods
        private static void OnFormOpened(object sender)
        {
            try
            {
                if (_formOpened != null)
                {
                    _formOpened(sender, new EventArgs());
                }
            }
            catch (Exception e)
            {
                // A handler that throws stops the handlers after it in the invocation list. The
                // error is logged and the form's load carries on.
                Outputer.WriteLog("[John.Doe@ModuleBase@OnFormOpened]", e);
            }
        }
        #endregion

        #region Override
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OnFormOpened(this);
        }
        #endregion
    }
}
