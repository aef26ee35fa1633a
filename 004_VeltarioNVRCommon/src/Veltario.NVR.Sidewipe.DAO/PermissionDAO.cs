/*
 * The permission keys of each account group (SystemUtil.UpdateLoginAccount), one row per key.
 */
using Mono.Data.Sqlite;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;

namespace Veltario.NVR.Sidewipe.DAO
{
    public class PermissionDAO : SqliteDAO
    {
        public PermissionDAO(string dbPath, DBType dbType) : base(dbPath, dbType) { }

        public LinkGroupPermissionInfor Get(string groupKey)
        {
            LinkGroupPermissionInfor link = new LinkGroupPermissionInfor();
            link.Group.GroupKey = groupKey;
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = CreateCommand(connection, "SELECT PermissionKey FROM GroupPermission WHERE GroupKey = @p0", groupKey))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    AccountPermissionInfor permission = new AccountPermissionInfor();
                    permission.PermissionKey = reader.GetString(0);
                    link.Permissions.Add(permission);
                }
            }
            return link;
        }
    }
}
