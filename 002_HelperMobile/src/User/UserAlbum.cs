/*
 * Describes one album image of a user and keeps a per-user SQLite table of album rows. Clear
 * removes only the signed-in user's rows, and the table schema comes from the ITable OnCreate
 * hook.
 */
using System;
using Helper.Mobile.Data;
using Mono.Data.Sqlite;

namespace Helper.Mobile.User
{
    [Table]
    public class UserAlbum : ITable
    {
        public const string TABLE_NAME = "UserAlbum";

        /// <summary>
        /// Needs UserToken.CurrentToken to be set, and rows belonging to other users are left in
        /// place.
        /// </summary>
        public static void Clear()
        {
            Database.ExecuteNonQuery(string.Format("delete from {0} where UserId=@UserId", TABLE_NAME), new[] { new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()) });
        }

        void ITable.OnCreate(SqliteCommand cmd)
        {
            // DateCreated is stored as TEXT and IsDefault as an INTEGER flag.
            cmd.CommandText = string.Format("CREATE TABLE IF NOT EXISTS {0}(", TABLE_NAME)
                + "Id TEXT PRIMARY KEY,UserId TEXT,ImageUrl TEXT,DateCreated TEXT,IsDefault INTEGER);";
            cmd.ExecuteNonQuery();
        }

        void ITable.OnUpgrade(SqliteCommand cmd, int oldVersion, int newVersion)
        {
        }

        public Guid Id { get; set; }

        public string ImageUrl { get; set; }

        public DateTime DateCreated { get; set; }

        public bool IsDefault { get; set; }

        public bool IsLocal { get; set; }

        public int UploadStatus { get; set; }
    }
}
