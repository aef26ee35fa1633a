/*
 * Holds a mask as an ordered list of System.Drawing points. The list starts empty, so points can
 * be added straight away.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Veltario.NVR.CoreType.Entity
{
    public class MaskInfor
    {
        private List<Point> _points = new List<Point>();
        public List<Point> Points
        {
            get
            {
                return _points;
            }
            set
            {
                _points = value;
            }
        }
    }
}
