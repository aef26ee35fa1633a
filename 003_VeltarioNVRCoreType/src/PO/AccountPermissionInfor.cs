/*
 * Wraps a single permission key string.
 */
namespace Veltario.NVR.CoreType.PO
{
    public class AccountPermissionInfor
    {
        private string _permissionKey;
        public string PermissionKey
        {
            get { return _permissionKey; }
            set { _permissionKey = value; }
        }
    }
}
