using Mono.Data.Sqlite;

namespace Helper.Mobile.Data
{
    /// <summary>
    /// 数据表：首次创建数据库时 OnCreate 建表，版本变化时 OnUpgrade 升级
    /// </summary>
    public interface ITable
    {
        void OnCreate(SqliteCommand cmd);

        void OnUpgrade(SqliteCommand cmd, int oldVersion, int newVersion);
    }
}
