/*
 * Holds a named, ordered list of views that are stepped through in turn. GetMaximumDivisionNum
 * finds the largest division count among the views. GetNextView advances through the list and
 * wraps around. Clone makes a deep copy by binary serialization, which is why the class is marked
 * serializable.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Veltario.NVR.CoreType.PO
{
    [Serializable]
    public class ViewSequenceInfor
    {
        private long _sequenceId;
        public long SequenceId
        {
            get { return _sequenceId; }
            set { _sequenceId = value; }
        }

        private string _sequenceName;
        public string SequenceName
        {
            get { return _sequenceName; }
            set { _sequenceName = value; }
        }

        private List<ViewInfor> _views = new List<ViewInfor>();
        public List<ViewInfor> Views
        {
            get { return _views; }
            set { _views = value; }
        }

        /// <summary>
        /// Starts at 0, so an empty sequence returns 0. For views with 4, 9 and 1 divisions, the
        /// result is 9.
        /// </summary>
        public int GetMaximumDivisionNum()
        {
            int divisionNum = 0;
            int viewDivisionNum;
            foreach (ViewInfor viewInfor in _views)
            {
                viewDivisionNum = viewInfor.DivisionNum;
                if (viewDivisionNum > divisionNum)
                    divisionNum = viewDivisionNum;
            }
            return divisionNum;
        }

        /// <summary>
        /// Wraps to the first view after the last one. With three views, index 2 yields view 0 and
        /// index 0 yields view 1. On an empty list, reading element 0 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ViewInfor GetNextView(int viewIndex)
        {
            viewIndex++;
            if (viewIndex < _views.Count)
            {
                return _views[viewIndex];
            }
            else
            {
                return _views[0];
            }
        }

        /// <summary>
        /// Copies the whole object graph, views included, by serializing it into memory and reading
        /// it back, so every object it reaches must be serializable. Any exception is swallowed and
        /// null is returned, so callers must check for null.
        /// </summary>
        public Object Clone()
        {
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter
                  = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(null,
                  new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
                System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                binaryFormatter.Serialize(memoryStream, this);
                // Rewinds the stream so that Deserialize reads from the start of what was just
                // written.
                memoryStream.Position = 0;
                Object returnValue = binaryFormatter.Deserialize(memoryStream);
                memoryStream.Close();
                return returnValue;
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
