/*
 * Describes a saved screen layout: name, style, division count, the cells that place cameras in
 * slots, a rotation index and interval, the play type, and video wall settings such as monitors
 * and a row and column grid. UpdateView edits one cell by its slot index. Clone makes a deep copy
 * through a serialization round trip. EqualsEx compares two layouts on name, style, division
 * count, interval and the cells.
 */
using System;
using System.Collections.Generic;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.PO
{
    [Serializable]
    public class ViewInfor
    {
        private long _viewId;

        private string _viewName;

        private string _style;

        private int _divisionNum;

        private List<ViewCellInfor> _viewCells = new List<ViewCellInfor>();

        private int _index;

        private int _interval;

        /// <summary>
        /// A new layout defaults to live view, the normal view type, an empty monitor list and a
        /// zero-by-zero grid.
        /// </summary>
        private PlayType _playType = PlayType.LiveView;

        //for video wall
        private ViewType _viewType = ViewType.NORMAL;
        private List<string> _monitorList = new List<string>();
        private int _rowCount = 0;
        private int _columnCount = 0;
        private string _videoStationID = "";
        public long ViewId
        {
            get { return _viewId; }
            set { _viewId = value; }
        }

        public string ViewName
        {
            get { return _viewName; }
            set { _viewName = value; }
        }

        public string Style
        {
            get { return _style; }
            set { _style = value; }
        }

        public int DivisionNum
        {
            get { return _divisionNum; }
            set { _divisionNum = value; }
        }

        public List<ViewCellInfor> ViewCells
        {
            get { return _viewCells; }
            set { _viewCells = value; }
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public PlayType PlayType
        {
            get { return _playType; }
            set { _playType = value; }
        }

        public ViewType ViewType
        {
            get { return _viewType; }
            set { _viewType = value; }
        }

        public List<string> MonitorList
        {
            get { return _monitorList; }
            set { _monitorList = value; }
        }

        public int RowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }

        public int ColumnCount
        {
            get { return _columnCount; }
            set { _columnCount = value; }
        }

        public string VideoStationID
        {
            get { return _videoStationID; }
            set { _videoStationID = value; }
        }

        /// <summary>
        /// Any control that displays items through ToString shows the layout by name; the result is
        /// null until a name is set.
        /// </summary>
        public override string ToString()
        {
            return _viewName;
        }

        /// <summary>
        /// Matches on the cell's Index property, not its position in the list. A cell with the same
        /// Index replaces the first such entry and keeps that entry's position. A new Index is
        /// appended at the end, so the list is not kept sorted by Index.
        /// </summary>
        public void UpdateView(ViewCellInfor cellInfor)
        {
            ViewCellInfor searchCell = _viewCells.Find(delegate(ViewCellInfor cell)
                                                     {
                                                         return cell.Index == cellInfor.Index;
                                                     });
            if (searchCell != null)
            {
                int index = _viewCells.IndexOf(searchCell);
                _viewCells[index] = cellInfor;
            }
            else
            {
                _viewCells.Add(cellInfor);
            }
        }

        /// <summary>
        /// Writes the object with DataContractSerializer into memory and reads it back, so the copy
        /// gets its own lists and cells. The stream is rewound to zero between the write and the
        /// read, and callers must cast the result back to ViewInfor.
        /// </summary>
        public object Clone()
        {
            System.Runtime.Serialization.DataContractSerializer DCS = new System.Runtime.Serialization.DataContractSerializer(typeof(ViewInfor));
            System.IO.MemoryStream MS = new System.IO.MemoryStream();
            DCS.WriteObject(MS, this);
            MS.Position = 0L;
            object clone = DCS.ReadObject(MS);
            MS.Close();
            return clone;
        }
       
        /// <summary>
        /// Cells are compared pairwise by list position, looking only at each cell's camera and
        /// server id; ViewId, Index, play type and video wall settings are ignored. Two null cell
        /// lists, or two null cells at the same position, count as equal. A null argument throws at
        /// the first comparison.
        /// </summary>
        public bool EqualsEx(ViewInfor viewInfor)
        {
            if (this.ViewName != viewInfor.ViewName ||
                this.Style != viewInfor.Style ||
                this.DivisionNum != viewInfor.DivisionNum ||
                this.Interval != viewInfor.Interval)
                return false;

            List<ViewCellInfor> cells = this.ViewCells;
            List<ViewCellInfor> cells1 = viewInfor.ViewCells;

            if (cells == null && cells1 != null)
                return false;

            if (cells != null && cells1 == null)
                return false;

            if (cells != null && cells1 != null)
            {
                if (cells.Count != cells1.Count)
                    return false;

                for (int i = 0; i < cells.Count; i++)
                {
                    ViewCellInfor cell = cells[i];
                    ViewCellInfor cell1 = cells1[i];

                    if (cell == null && cell1 != null)
                        return false;

                    if (cell != null && cell1 == null)
                        return false;

                    if (cell != null && cell1 != null)
                    {
                        if (cell.CameraId != cell1.CameraId ||
                            cell.ServerId != cell1.ServerId)
                            return false;
                    }
                }
            }

            return true;
        }
    }
}
