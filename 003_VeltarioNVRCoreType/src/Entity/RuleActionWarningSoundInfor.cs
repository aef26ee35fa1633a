/*
 * A warning sound rule action that adds an Index to RuleActionInfor. All always reads 1 and Num
 * always reads 0, since nothing writes their private fields.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    public class RuleActionWarningSoundInfor : RuleActionInfor
    {
        private int _all=1;
        public int All
        {

            get { return _all;  }
        }

        private int _num=0;
        public int Num
        {
            get { return _num; }
        }
        private int _index;
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
    }
}
