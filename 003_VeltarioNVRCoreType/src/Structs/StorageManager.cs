/*
 * An empty class, with no fields, properties or methods beyond those of object.
 */
using Veltario.NVR.CoreType.Entity;

namespace Veltario.NVR.CoreType.Structs
{
    public class StorageManager
    {
    }
}
