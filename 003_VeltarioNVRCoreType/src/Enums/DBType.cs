/*
 * Database kinds; Sqlite is 0 and therefore the default.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum DBType
    {
        Sqlite,
        Access,
        Oracle,
        MySql,
        SqlServer,
        DB2,
        NA = 6
    }
}
