using System;
using System.ComponentModel;
using System.Windows.Forms;

using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.CommonLibrary.Controls
{
    public class CustomLabel : Label
    {
        #region [ Constructors ]

        public CustomLabel()
        {
            InitializeComponent();

            this.AutoEllipsis = true;
        }

        private void InitializeComponent()
        {

        }

        #endregion

        #region [ Properties ]

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = false; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool AutoEllipsis
        {
            get { return base.AutoEllipsis; }
            set { base.AutoEllipsis = value; }
        }        

        #endregion

        #region [ Public Methods ]

        public void SetAutoSize(bool autoSize)
        {
            base.AutoSize = autoSize;
        }

        #endregion

        #region [ Overrided Methods ]

        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Jane.Roe]", ex);
            }
        }        
        #endregion

    }
}
