/*
 * Wraps one MetaAreaInfor that is set once in the constructor and exposed through a read-only
 * property; the class does not derive from EventArgs.
 */
using Veltario.NVR.CoreType.Entity;

namespace Veltario.NVR.Common.Event
{
    public class FloatMetaAreaChangingArgs
    {
        private MetaAreaInfor _metaAreaInfor;

        public FloatMetaAreaChangingArgs(MetaAreaInfor metaAreaInfor) 
        {
            this._metaAreaInfor = metaAreaInfor;                
        }

        public MetaAreaInfor MetaAreaInfor
        {
            get
            {
                return this._metaAreaInfor;
            }
        }
    }
}
