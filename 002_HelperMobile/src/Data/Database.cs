/*
 * Reaches one SQLite file in the app's file directory through static helpers, each of which opens
 * its own connection for that call. It also adds IDataReader extensions that read a column by name
 * and return a fixed default for NULL. CheckAndInitialize works on a background task. When the
 * file is missing it creates it and runs OnCreate for each concrete, non-obsolete ITable class
 * marked with TableAttribute, all in one transaction. Otherwise it compares the stored version
 * with VERSION and runs OnUpgrade for each such class. SqliteExceptions are passed to
 * AppContext.HandleException and then rethrown.
 */
namespace Helper.Mobile.Data
{
    using Helper.Mobile;
    using Mono.Data.Sqlite;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using AppContext = Helper.Mobile.AppContext;

    public static class Database
    {
        private const string __DATABASE_NAME = "yewen.db";
        /// <summary>
        /// Recomputed on each access, so it follows whatever AppContext.AppFileDir returns at that
        /// moment.
        /// </summary>
        private static string __DATABASE_FILE_NAME => Path.Combine(AppContext.AppFileDir, __DATABASE_NAME);
        private static string __CONNECTION_STRING => string.Format("Data Source={0};Version=3;", Database.__DATABASE_FILE_NAME);
        /// <summary>
        /// Any difference between this and the stored version, higher or lower, makes the next
        /// CheckAndInitialize run every table's OnUpgrade with the stored value as oldVersion.
        /// </summary>
        internal const int VERSION = 1;

        public static bool Exists(
          string tableName,
          string where,
          params SqliteParameter[] parameters)
        {
            string sql = string.Format("select count(1) from {0}", tableName);
            if (!DataValidator.IsNullOrBlank(where))
                sql += string.Format(" where {0}", where);
            return DataConverter.ToInt(Database.ExecuteScalar(sql, parameters)) > 0;
        }

        public static IDataReader ExecuteReader(string sql, params SqliteParameter[] parameters)
        {
            SqliteConnection connection = null;
            try
            {
                connection = new SqliteConnection(Database.__CONNECTION_STRING);
                connection.Open();
                using (SqliteCommand sqliteCommand = connection.CreateCommand())
                {
                    sqliteCommand.CommandText = sql;
                    sqliteCommand.CommandType = CommandType.Text;
                    if (parameters != null && parameters.Length != 0)
                        sqliteCommand.Parameters.AddRange(parameters);
                    // The connection stays open after this returns, and
                    // CommandBehavior.CloseConnection closes it when the returned reader is
                    // closed, so the caller must close or dispose that reader.
                    return sqliteCommand.ExecuteReader(CommandBehavior.CloseConnection);
                }
            }
            catch (SqliteException ex)
            {
                // No reader exists after a failure, so the connection is closed here; it may still
                // be null if the constructor threw, which CloseConnection accepts.
                Database.CloseConnection(connection);
                AppContext.HandleException(ex);
                throw;
            }
        }

        public static void ExecuteNonQuery(string sql, params SqliteParameter[] parameters)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(Database.__CONNECTION_STRING))
                {
                    connection.Open();
                    using (SqliteCommand sqliteCommand = connection.CreateCommand())
                    {
                        sqliteCommand.CommandText = sql;
                        sqliteCommand.CommandType = CommandType.Text;
                        if (parameters != null && parameters.Length != 0)
                            sqliteCommand.Parameters.AddRange(parameters);
                        sqliteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (SqliteException ex)
            {
                AppContext.HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the first column of the first row; Exists and DatabaseVersion.GetVersion turn
        /// this into an int through DataConverter.ToInt.
        /// </summary>
        public static object ExecuteScalar(string sql, params SqliteParameter[] parameters)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(Database.__CONNECTION_STRING))
                {
                    connection.Open();
                    using (SqliteCommand sqliteCommand = connection.CreateCommand())
                    {
                        sqliteCommand.CommandText = sql;
                        sqliteCommand.CommandType = CommandType.Text;
                        if (parameters != null && parameters.Length != 0)
                            sqliteCommand.Parameters.AddRange(parameters);
                        return sqliteCommand.ExecuteScalar();
                    }
                }
            }
            catch (SqliteException ex)
            {
                AppContext.HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// The whole text runs as one command under a transaction that commits only when it
        /// completes. A SqliteException rolls back, is reported and rethrown. The finally block
        /// disposes the transaction and closes the connection on every path.
        /// </summary>
        public static void ExecuteTransaction(string commands, params SqliteParameter[] parameters)
        {
            SqliteConnection sqliteConnection = null;
            SqliteTransaction sqliteTransaction = null;
            try
            {
                sqliteConnection = new SqliteConnection(Database.__CONNECTION_STRING);
                sqliteConnection.Open();
                sqliteTransaction = sqliteConnection.BeginTransaction();
                using (SqliteCommand sqliteCommand = sqliteConnection.CreateCommand())
                {
                    sqliteCommand.Transaction = sqliteTransaction;
                    sqliteCommand.CommandText = commands;
                    sqliteCommand.CommandType = CommandType.Text;
                    if (parameters != null && parameters.Length != 0)
                        sqliteCommand.Parameters.AddRange(parameters);
                    sqliteCommand.ExecuteNonQuery();
                }
                sqliteTransaction.Commit();
            }
            catch (SqliteException ex)
            {
                // Still null when the failure came before BeginTransaction, such as while opening
                // the connection.
                if (sqliteTransaction != null)
                    sqliteTransaction.Rollback();
                AppContext.HandleException(ex);
                throw;
            }
            finally
            {
                // The transaction is disposed before its connection is closed.
                sqliteTransaction?.Dispose();
                Database.CloseConnection(sqliteConnection);
            }
        }

        /// <summary>
        /// Gives the action a command already bound to the transaction; the action sets CommandText
        /// and executes as many statements as it needs, and all commit together. A null action
        /// returns before any connection is opened.
        /// </summary>
        public static void ExecuteTransaction(Action<SqliteCommand> commandAction)
        {
            if (commandAction == null)
                return;
            SqliteConnection sqliteConnection = null;
            SqliteTransaction sqliteTransaction = null;
            try
            {
                sqliteConnection = new SqliteConnection(Database.__CONNECTION_STRING);
                sqliteConnection.Open();
                sqliteTransaction = sqliteConnection.BeginTransaction();
                using (SqliteCommand cmd = sqliteConnection.CreateCommand())
                {
                    cmd.Transaction = sqliteTransaction;
                    cmd.CommandType = CommandType.Text;
                    commandAction(cmd);
                }
                sqliteTransaction.Commit();
            }
            catch (SqliteException ex)
            {
                if (sqliteTransaction != null)
                    sqliteTransaction.Rollback();
                AppContext.HandleException(ex);
                throw;
            }
            finally
            {
                sqliteTransaction?.Dispose();
                Database.CloseConnection(sqliteConnection);
            }
        }

        /// <summary>
        /// Returns at once, and the callback runs later on a thread-pool task, not on the caller's
        /// thread. It receives an empty string or null on success and an error message on failure.
        /// A null callback just skips the report.
        /// </summary>
        public static void CheckAndInitialize(Action<string> callback)
        {
            Task.Factory.StartNew(() =>
            {
                // An existing file is treated as an initialized database and only checked for an
                // upgrade.
                if (File.Exists(Database.__DATABASE_FILE_NAME))
                {
                    string errMsg = Database.UpgradeDatabase();
                    Action<string> action = callback;
                    if (action == null)
                        return;
                    action(errMsg);
                }
                else
                {
                    try
                    {
                        SqliteConnection.CreateFile(Database.__DATABASE_FILE_NAME);
                    }
                    catch (Exception ex)
                    {
                        AppContext.HandleException(ex);
                        // Removing the half-made file makes the next call try creation again
                        // instead of trying to upgrade an empty database.
                        File.Delete(Database.__DATABASE_FILE_NAME);
                        Action<string> action = callback;
                        if (action == null)
                            return;
                        action("初始化失败：无法创建数据库");
                        return;
                    }
                    try
                    {
                        // Only SqliteException is caught here; after one, the file is deleted so
                        // no tables are left partly created.
                        Database.CreateDatabase();
                    }
                    catch (SqliteException ex)
                    {
                        AppContext.HandleException(ex);
                        File.Delete(Database.__DATABASE_FILE_NAME);
                        Action<string> action = callback;
                        if (action == null)
                            return;
                        action("初始化失败：无法创建数据库");
                        return;
                    }
                    Action<string> action1 = callback;
                    if (action1 == null)
                        return;
                    // Success is judged by the file still existing after creation.
                    action1(File.Exists(Database.__DATABASE_FILE_NAME) ? string.Empty : "初始化失败：无法创建数据库");
                }
            });
        }

        /// <summary>
        /// Each table type is built through its parameterless constructor, and its OnCreate runs on
        /// one shared command inside a single transaction, so a SqliteException from any table
        /// leaves none of them committed. Tables run in the order Assembly.GetTypes returns, which
        /// is not sorted here.
        /// </summary>
        private static void CreateDatabase()
        {
            var tables = Database.GetAllTableTypes();
            Database.ExecuteTransaction(cmd =>
            {
                foreach (Type type in tables)
                {
                    if (Activator.CreateInstance(type) is ITable table)
                        table.OnCreate(cmd);
                }
            });
        }

        private static string UpgradeDatabase()
        {
            var tables = Database.GetAllTableTypes();
            // Returns string.Empty when nothing changes and null after a successful upgrade, so
            // callers should test for null or empty rather than compare with one value.
            int oldVersion = DatabaseVersion.GetVersion();
            if (oldVersion == VERSION)
                return string.Empty;
            try
            {
                Database.ExecuteTransaction(cmd =>
                {
                    foreach (Type type in tables)
                    {
                        (Activator.CreateInstance(type) as ITable)?.OnUpgrade(cmd, oldVersion, VERSION);
                    }
                });
                // The version row is written only after the upgrade transaction commits. A failed
                // upgrade therefore keeps the old version and runs again on the next start.
                DatabaseVersion.UpdateVersion(VERSION);
                return null;
            }
            catch (SqliteException ex)
            {
                AppContext.HandleException(ex);
                return "数据升级失败";
            }
        }

        private static System.Collections.Generic.List<Type> GetAllTableTypes()
        {
            // Only the assembly holding Database is scanned. DatabaseVersion meets every
            // condition, so it is created along with the other tables and writes the initial
            // version row.
            Type[] types = typeof(Database).Assembly.GetTypes();
            Type attrType = typeof(TableAttribute);
            Type tableType = typeof(ITable);
            Type obsolateType = typeof(ObsoleteAttribute);
            return types.Where<Type>(x =>
                x.IsClass && !x.IsAbstract && x.IsDefined(attrType) && !x.IsDefined(obsolateType) && tableType.IsAssignableFrom(x)
            ).ToList<Type>();
        }

        #region IDataReader 扩展

        public static string GetString(this IDataReader reader, string name)
        {
            // Each getter here binds to the IsDBNull(string) extension below, since the instance
            // method takes an int, and returns a fixed default for NULL instead of throwing.
            if (reader.IsDBNull(name))
                return string.Empty;
            return reader.GetString(reader.GetOrdinal(name));
        }

        public static int GetInt(this IDataReader reader, string name)
        {
            if (reader.IsDBNull(name))
                return 0;
            return reader.GetInt32(reader.GetOrdinal(name));
        }

        public static bool GetBoolean(this IDataReader reader, string name)
        {
            if (reader.IsDBNull(name))
                return false;
            return reader.GetBoolean(reader.GetOrdinal(name));
        }

        public static DateTime GetDateTime(this IDataReader reader, string name)
        {
            // A NULL date reads as the current time, which a caller cannot tell apart from a
            // stored value.
            if (reader.IsDBNull(name))
                return DateTime.Now;
            return reader.GetDateTime(reader.GetOrdinal(name));
        }

        public static object GetValue(this IDataReader reader, string name)
        {
            if (reader.IsDBNull(name))
                return null;
            return reader.GetValue(reader.GetOrdinal(name));
        }

        public static decimal GetDecimal(this IDataReader reader, string name)
        {
            if (reader.IsDBNull(name))
                return decimal.Zero;
            return reader.GetDecimal(reader.GetOrdinal(name));
        }

        public static Guid GetGuid(this IDataReader reader, string name)
        {
            if (reader.IsDBNull(name))
                return Guid.Empty;
            return reader.GetGuid(reader.GetOrdinal(name));
        }

        public static double GetDouble(this IDataReader reader, string name)
        {
            if (reader.IsDBNull(name))
                return 0;
            return reader.GetDouble(reader.GetOrdinal(name));
        }

        public static float GetFloat(this IDataReader reader, string name)
        {
            if (reader.IsDBNull(name))
                return 0;
            return reader.GetFloat(reader.GetOrdinal(name));
        }

        public static char GetChar(this IDataReader reader, string name)
        {
            if (reader.IsDBNull(name))
                return '\0';
            return reader.GetChar(reader.GetOrdinal(name));
        }

        public static byte GetByte(this IDataReader reader, string name)
        {
            if (reader.IsDBNull(name))
                return 0;
            return reader.GetByte(reader.GetOrdinal(name));
        }

        public static bool IsDBNull(this IDataReader reader, string name)
        {
            // A null reader counts as NULL, so every getter above returns its default for it
            // instead of calling into the reader.
            if (reader == null)
                return true;
            return reader.IsDBNull(reader.GetOrdinal(name));
        }

        #endregion

        #region SqliteConnection 扩展

        /// <summary>
        /// Accepts null, so catch and finally blocks can call it when connection creation failed.
        /// </summary>
        public static void CloseConnection(this SqliteConnection conn)
        {
            if (conn == null)
                return;
            conn.Close();
            conn.Dispose();
        }

        #endregion
    }
}
