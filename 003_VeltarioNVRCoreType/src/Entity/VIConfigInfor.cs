/*
 * Pairs a command with the condition it applies to. A new instance defaults to GetCondition with a
 * fresh condition object, so neither property is null until a caller assigns null.
 */
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class VIConfigInfor
    {
        private VICommandType _command = VICommandType.GetCondition;
        public VICommandType Command
        {
            get { return _command; }
            set { _command = value; }
        }

        private VIConditionInfor _condition = new VIConditionInfor();
        public VIConditionInfor Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }
    }
}
