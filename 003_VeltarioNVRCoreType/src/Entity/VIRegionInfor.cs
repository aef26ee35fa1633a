/*
 * Describes a region as an ordered list of points, a list of line indexes, an enabled flag and a
 * direction code that starts at 1, and gives it value equality.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Veltario.NVR.CoreType.Entity
{
    public class VIRegionInfor
    {
        private bool _enabled = true;
        private List<Point> _points = new List<Point>();
        private List<int> _lineIndexs = new List<int>();
        private int _direction = 1;

        public bool Enabled
        {
            get{ return _enabled;}
            set { _enabled = value; }
        }
        public List<Point> Points
        {
            get { return _points; }
            set { _points = value; }
        }
        public List<int> LineIndexs
        {
            get { return _lineIndexs; }
            set { _lineIndexs = value; }
        }
        public int Direction
        {
            get {return _direction;} 
            set { _direction = value; }
        }

        /// <summary>
        /// Two regions are equal when the enabled flag, the direction and every point match in the
        /// same order. A different point count or order makes them unequal. LineIndexs is not
        /// compared, so regions that differ only in line indexes count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            VIRegionInfor viri = obj as VIRegionInfor;
            if (viri == null)
                return false;
            
            if (viri.Enabled != this.Enabled)
                return false;

            if (viri.Direction != this.Direction)
                return false;

            if (viri.Points.Count != this.Points.Count)
               return false;

            for (int i = 0; i < viri.Points.Count; i++)
            {
                Point p1 = viri.Points[i];
                Point p2 = this.Points[i];
                if (!p1.Equals(p2))
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + Enabled.GetHashCode();
                hash = hash * 31 + Direction;
                foreach (Point p in Points)
                    hash = hash * 31 + p.GetHashCode();
                return hash;
            }
        }

    }   
}
