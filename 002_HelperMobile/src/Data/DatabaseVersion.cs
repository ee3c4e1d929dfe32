/*
 * Keeps the schema version in a one-column table that Database finds through TableAttribute and
 * ITable. OnCreate creates the table and inserts Database.VERSION inside the creation transaction.
 * GetVersion reads the value back for the upgrade check, and UpdateVersion overwrites it once an
 * upgrade has committed.
 */
using Mono.Data.Sqlite;

namespace Helper.Mobile.Data
{
    /// <summary>
    /// 数据库版本
    /// </summary>
    [TableAttribute]
    internal class DatabaseVersion : ITable
    {
        /// <summary>
        /// 数据库版本表名
        /// </summary>
        public const string TABLE_NAME = "DatabaseVersion";

        #region ITable 接口

        void ITable.OnCreate(SqliteCommand cmd)
        {
            cmd.CommandText = string.Format("CREATE TABLE IF NOT EXISTS [{0}] ([Version] INTEGER); ", TABLE_NAME);
            cmd.ExecuteNonQuery();
            cmd.CommandText = string.Format("INSERT INTO [{0}]([Version]) VALUES({1});", TABLE_NAME, Database.VERSION);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Empty because the version row is rewritten by UpdateVersion after every table's upgrade
        /// commits.
        /// </summary>
        void ITable.OnUpgrade(SqliteCommand cmd, int oldVersion, int newVersion)
        {
        }

        #endregion

        public static int GetVersion()
        {
            return
                DataConverter.ToInt(Database.ExecuteScalar(string.Format("select [Version] from [{0}]", TABLE_NAME)))
                ;
        }

        public static void UpdateVersion(int version)
        {
            Database.ExecuteNonQuery(string.Format("update [{0}] set [Version]={1}", TABLE_NAME, version));
        }
    }
}
