/*
 * Mutable event argument: the constructor seeds both values, and handlers may overwrite either one
 * afterward.
 */
using Veltario.NVR.CoreType.Entity;

namespace Veltario.NVR.Common.Event
{
    public class BeforeFloatMetaAreaDrawArgs
    {
        MetaAreaInfor _metaAreaInfor;
        /// <summary>
        /// The false initializer is always overwritten by the constructor argument.
        /// </summary>
        bool _cancel = false;

        public BeforeFloatMetaAreaDrawArgs(bool cancel, MetaAreaInfor metaAreaInfor)
        {
            _cancel = cancel;
            _metaAreaInfor = metaAreaInfor;
        }
        public bool Cancel { get { return _cancel;} set { _cancel = value; } }

        public MetaAreaInfor MetaAreaInfor { get { return _metaAreaInfor; } set { _metaAreaInfor = value; } }
    }
}
