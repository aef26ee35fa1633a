/*
 * A popup rule action that adds a prompt to RuleActionInfor. All always reads 1, while Num reads
 * the public _num field, which starts at 0.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class RuleActionPopupInfor : RuleActionInfor
    {
        private int _all = 1;
        public int All
        {
            get { return _all; }
        }

        public int _num = 0;
        public int Num
        {
            get { return _num; }
        }

        private string _prompt;
        public string Prompt
        {
            get { return _prompt; }
            set { _prompt = value; }
        }

    }
}
