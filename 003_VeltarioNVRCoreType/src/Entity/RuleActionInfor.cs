/*
 * Base for a rule action: the owning rule's id and an action type code, extended by subclasses
 * such as the recording and pan-tilt-zoom actions.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    //This class is using for Get / Set Action Rules Information.
    public class RuleActionInfor
    {
        private int _ruleId;
        public int RuleId
        {
            get { return _ruleId; }
            set { _ruleId = value; }
        }

        private int _actionType;
        public int ActionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }
    }
}
