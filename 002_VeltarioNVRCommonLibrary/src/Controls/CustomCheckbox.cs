using System;
using System.ComponentModel;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.CommonLibrary.Controls
{
    public partial class CustomCheckbox : CheckBox
    {
        #region constructor
        public CustomCheckbox()
        {
            this.InitializeComponent();
            this.AutoEllipsis = true;
        }
        #endregion

        #region initialize
        private void InitializeComponent()
        {
        }
        #endregion

        #region public method
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool AutoSize 
        {
            get { return base.AutoSize; }
            set { base.AutoSize = false; }        
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool AutoEllipsis
        {
            get { return base.AutoEllipsis; }
            set { base.AutoEllipsis = value; }
        }

        public void SetAutoSize(bool autoSize)
        {
            base.AutoSize = autoSize;
        }
        #endregion
        
        #region override
        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Ken.Ito]", ex);
            }
        }
        #endregion
    }
}
