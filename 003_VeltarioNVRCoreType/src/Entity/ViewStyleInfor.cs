/*
 * Describes one view layout: its style text, a generated display label, an image, row and column
 * counts, and several index lists marking spot, high-definition, SendToBig-excluded and spanning
 * cells. Setting Style rebuilds Display by evaluating the style as an arithmetic expression.
 * ViewNameWide must therefore be set before Style if it is to appear in the label.
 */
using System;
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class ViewStyleInfor
    {
        /// <summary>
        /// Each index list starts empty and is exposed directly, so callers add and remove entries
        /// on the shared list, not on a copy.
        /// </summary>
        private List<int> _spotIndexList = new List<int>();
        private List<int> _highDefinitionIndexList = new List<int>();
        private List<int> _unEnableSendToBigIndexList = new List<int>();

        /// <summary>
        /// Maps one int index to another. Nothing here checks that either index lies within
        /// RowCount times ColumnCount.
        /// </summary>
        private Dictionary<int, int> _spanRowColumnIndexList = new Dictionary<int, int>();

        private string _display;
        public string Display
        {
            get { return _display; }
            set { _display = value; }
        }

        private string _style;
        public string Style
        {
            get { return _style; }
            set
            {
                _style = value;
                // A style containing a plus sign is evaluated as it stands. For example, "4+1"
                // gives 5, and with ViewNameWide "wide" Display becomes "4+1 (5 wide)".
                if (_style.IndexOf("+") != -1)
                {
                    _display = _style + string.Format(" ({0} {1})", new System.Data.DataTable().Compute(_style, null), _viewNameWide);
                }
                else
                {
                    // Otherwise each "x" becomes "*" before evaluation, so "3x3" is computed as
                    // 3*3 and Display becomes "3x3 (9)". If DataTable.Compute cannot parse the
                    // style, it throws from this setter; Style already holds the new value and
                    // Display keeps its old one.
                    _display = _style + string.Format(" ({0})", new System.Data.DataTable().Compute(_style.ToString().Replace("x", "*"), null));
                }
                
            }
        }

        private string _image;
        public string Image
        {
            get { return _image; }
            set { _image = value; }
        }

        private int _rowCount;
        public int RowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }

        private int _columnCount;
        public int ColumnCount
        {
            get { return _columnCount; }
            set { _columnCount = value; }
        }

        private int _disisionNum;
        public int DisisionNum
        {
            get { return _disisionNum; }
            set { _disisionNum = value; }
        }

        private int _bigIndexForSendToBig;
        public int BigIndexForSendToBig
        {
            get { return _bigIndexForSendToBig; }
            set { _bigIndexForSendToBig = value; }
        }

        public List<int> SpotIndexList
        {
            get { return _spotIndexList; }
            set { _spotIndexList = value; }
        }

        public List<int> HighDefinitionIndexList
        {
            get { return _highDefinitionIndexList; }
            set { _highDefinitionIndexList = value; }
        }

        public List<int> UnEnableSendToBigIndexList
        {
            get { return _unEnableSendToBigIndexList; }
            set { _unEnableSendToBigIndexList = value; }
        }

        public Dictionary<int, int> SpanRowColumnIndexList
        {
            get { return _spanRowColumnIndexList; }
            set { _spanRowColumnIndexList = value; }
        }

        private bool _checkEnableMega = false;
        public bool CheckEnableMega
        {
            get { return _checkEnableMega; }
            set { _checkEnableMega = value; }
        }

        private List<int> _bigIndexList = new List<int>();
        public List<int> BigIndexList
        {
            get { return _bigIndexList; }
            set { _bigIndexList = value; }
        }

        private int _streamOneCount;
        public int StreamOneCount
        {
            get { return _streamOneCount; }
            set { _streamOneCount = value; }
        }

        private string _bitmapVariableNameForControlStrip;
        public string BitmapVariableNameForControlStrip
        {
            get { return _bitmapVariableNameForControlStrip; }
            set { _bitmapVariableNameForControlStrip = value; }
        }

        /// <summary>
        /// Read only when Style is set, so changing it later does not update Display.
        /// </summary>
        private string _viewNameWide = "";
        public string ViewNameWide
        {
            get { return _viewNameWide; }
            set { _viewNameWide = value; }
        }
    }
}
