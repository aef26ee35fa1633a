using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Enums;



namespace Veltario.NVR.CommonLibrary.Controls
{
    /// <summary>
    /// Description: validate ip or subnet mask controls
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public partial class IPBox : UserControl
    {
        #region [ Variables ]

        /// <summary>
        /// Define ipbox or subnetbox, default is ip
        /// </summary>                 
        private IPBoxType _boxType = IPBoxType.IP;

        /// <summary>
        /// for language        
        /// </summary>
        private Dictionary<string, string> _language = null;

        private bool _isSelAll = true;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Constructor
        /// </summary>
        public IPBox()
        {
            InitializeComponent();

            txbValue0.Focus();
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Get、Set the box type
        /// </summary>
        [Browsable(true)]
        public IPBoxType BoxType
        {
            get { return _boxType; }
            set
            {
                _boxType = value;               
            }
        }

        /// <summary>
        /// Get、Set the controls enabled
        /// </summary>
        public bool Enable
        {
            get { return Enabled; }
            set 
            {
                //false, disable controls, true, enable controls
                this.Enabled = value;
                if (value)
                {
                    Color color1 = Color.White;
                    Color color2 = Color.White;
                    Color color3 = Color.White;
                    Color color4 = Color.White;
                    Color color = Color.White;

                    this.BackColor = color;
                    txbValue0.BackColor = color1;
                    txbValue1.BackColor = color2;
                    txbValue2.BackColor = color3;
                    txbValue3.BackColor = color4;
                }
                else
                {
                    Color color = Color.FromArgb(230, 230, 230);
                    this.BackColor = color;
                    txbValue0.BackColor = color;
                    txbValue1.BackColor = color;
                    txbValue2.BackColor = color;
                    txbValue3.BackColor = color;
                }
                txbValue0.Enabled = value;
                txbValue1.Enabled = value;
                txbValue2.Enabled = value;
                txbValue3.Enabled = value;
            }
        }

        /// <summary>
        /// Get、Set the ip address
        /// </summary>
        public string Address
        {            
            get 
            {
                string[] address = GetAddress();
                if (CheckValidate())
                    return string.Format("{0}.{1}.{2}.{3}", address[0], address[1], address[2], address[3]);
                else
                    return String.Empty;
            }
            
            set 
            {
                if (value != "") 
                {
                    string[] address = value.Split('.');
                    SetAddress(address);
                }
            }
        }        

        #endregion

        #region [ Public Methods ]

        public void ImportLanguage(Dictionary<string, string> language)
        {
            _language = language;
        }

        /// <summary>
        /// Get the ip address from the textboxes
        /// </summary>
        /// <returns>array of ip address</returns>
        public string[] GetAddress()
        {
            string[] address = new string[4];          
            if (CheckValidate())
            {
               address[0] = txbValue0.Text;
               address[1] = txbValue1.Text;
               address[2] = txbValue2.Text;
               address[3] = txbValue3.Text;
            }

            return address;
        }

        /// <summary>
        /// Set the specific ip address to the textboxes
        /// </summary>
        /// <param name="address"></param>
        public void SetAddress(string[] address)
        {
            txbValue0.Text = address[0];
            txbValue1.Text = address[1];
            txbValue2.Text = address[2];
            txbValue3.Text = address[3];
        }

        /// <summary>
        /// Release the address controls
        /// </summary>
        public void ResetAddress()
        {
            txbValue0.Text = String.Empty;
            txbValue1.Text = String.Empty;
            txbValue2.Text = String.Empty;
            txbValue3.Text = String.Empty;
        } 
       
        #endregion

        #region [ Private Methods ]

        /// <summary>
        /// Load language
        /// </summary>
        public void LoadLanguage()
        {            

        }
        #region [ Events ]

        /// <summary>
        /// Textbox change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TextBox textbox = (TextBox)sender;
                string textsrc = textbox.Text;

                // if first value is zero, change value to 1(ip) or 0(musk)
                if (textbox.Text == "0")
                {
                    if (((string)textbox.Tag == "0")
                         && (_boxType != IPBoxType.MASK))
                    {
                        textbox.Text = "1";
                        textbox.Focus();
                    }
                }
                // if three digit, goto next edit box
                if (textsrc.Length == 3)
                {
                    if (Convert.ToInt32(textsrc) > 255)
                    {
                        string value = (_boxType != IPBoxType.MASK) ? "1" : "0";
                        textbox.Text = value;
                        textbox.Focus();
                    }
                    else
                    {                        
                        SelectNextControl(textbox, true, true, false, false);
                    }
                }

                // delete "00"  "000"
                if ((textsrc == "00") || (textsrc == "000"))
                {
                    textbox.Text = "0";
                }                
            }
            catch 
            {
                #region Nothing to do!
            	#endregion
            }
        }

        /// <summary>
        /// Key press event, only digits and "." are accepted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                //Set Address
                TextBox thisText = (TextBox)sender;
                string textSrc = thisText.Text;

                int keyValue = Convert.ToInt32(e.KeyChar);
                // bachspace
                if (keyValue == 8)
                {
                    if (textSrc.Length == 0)
                    {
                        //not select text, cursor move to end of text
                        _isSelAll = false;
                        SelectNextControl(thisText, false, true, false, false);                      
                    }
                    return;
                }
                e.Handled = true;
                // prohibit, will be the third in the input number character
                if (textSrc.Length == 3 && thisText.SelectionLength == 0 && keyValue != 46)
                {
                    MessageBeep(0x0050);
                    return;
                }
                
                // input "." goto next text ctrl
                if (Convert.ToInt32(thisText.Tag) != 3 
                    && keyValue == 46 
                    && textSrc != "" 
                    && thisText.SelectionLength == 0)
                {
                    SelectNextControl(thisText, true, true, false, false);                    
                    return;
                }                
                
                // input charactor "0" ~ "9"
                if (keyValue < 48 || keyValue > 57)
                {
                    MessageBeep(0x0050);
                    return;
                }
                //ok
                e.Handled = false;

            }
            catch 
            {
                #region Nothing to do!
            	#endregion
            }
        }

        /// <summary>
        /// enter event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            //select all textbox number
            if (_isSelAll)
            {
                TextBox textbox = (TextBox)sender;
                textbox.Focus();
                textbox.SelectAll();
            }
            else //false , not select all text, after tab to next textbox, set _isSelAll is true
            {
                _isSelAll = true;
            }
        }

        private void TextBox_EnabledChanged(object sender, EventArgs e)
        {                     
        }

        private void ptbBoxKeyboard_MouseLeave(object sender, EventArgs e)
        {
            if (!Enable)
                return;
            Cursor = Cursors.IBeam;
        }

        private void ptbBoxKeyboard_MouseEnter(object sender, EventArgs e)
        {
            if (!Enable)
                return;
            Cursor = Cursors.Hand;
        }

        private void ptbBoxKeyboard_Click(object sender, EventArgs e)
        {
            if (!Enable)
                return;
            string vskbPath = String.Format(@"{0}\{1}", Application.StartupPath, @"osk.exe");

            int hwnd = OSUtil.OpenKeyboard(vskbPath);
            OSUtil.LocationKeyboardOnScreen(hwnd, this);
            txbValue0.Focus();
        }

        private void IPBox_VisibleChanged(object sender, EventArgs e)
        {
            LocationPosition();
        }        
        #endregion

        #region [ Validate ]

        /// <summary>
        /// check textbox empty value
        /// </summary>
        /// <returns></returns>
        private bool CheckValidate()
        { 
            // check validate
            foreach (Control ctrl in Controls)
            {
                if (ctrl is TextBox)
                {
                    if (ctrl.Text == "")
                    {
                        return false;
                    }
                }
            }            
            return true;
        }

        #endregion
        #endregion

        #region [ Public Methods ]

        /// <summary>
        /// Location keyboard position
        /// </summary>
        public void LocationPosition()
        {
            Control parent = Parent;
            if (parent != null)
            {

                int x = Width + Left + 5;
                int y = Top + (Height - ptbBoxKeyboard.Height) / 2;

                ptbBoxKeyboard.Location = new Point(x, y);

                parent.Controls.Add(ptbBoxKeyboard);
            }
        }
        #endregion

        #region Using Windows API MsgBeep

        [DllImport("user32.dll")]
        public static extern bool MessageBeep(uint uType);

        #endregion
    }
}
