/*
 * The base of the business entities ServerInfor and StorageInfor. It adds no members, so the
 * reflection copies of StorageInfor.Clone see only the entities' own properties.
 */
using System;

namespace Veltario.NVR.OptimusPrime.Entity
{
    [Serializable]
    public class BizBase
    {
    }
}
