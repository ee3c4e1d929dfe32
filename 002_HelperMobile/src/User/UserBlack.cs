/*
 * Keeps the signed-in user's blocked-user ids in a local SQLite table keyed on the pair of user
 * and blocked user. Insert, Exists, Delete and Clear act on the current UserToken id, and
 * SyncLocalStorage rewrites the whole local list from the server inside a transaction. Only the
 * blocked user's id is stored; the name, image and date properties are filled from the server
 * reply and are not persisted.
 */
using System;
using System.Collections.Generic;
using Helper.Mobile.Data;
using Mono.Data.Sqlite;

namespace Helper.Mobile.User
{
    [Table]
    public sealed class UserBlack : ITable
    {
        const string TABLE_NAME = "UserBlack";

        /// <summary>
        /// The ids are joined as 'id1','id2' in the in-list, so an empty call gives in('') and
        /// deletes nothing.
        /// </summary>
        public static void Delete(params Guid[] blackIds)
        {
            Database.ExecuteNonQuery(string.Format("delete from {0} where UserId=@UserId and BlackUserId in('{1}')", TABLE_NAME, string.Join("','", blackIds)),
                new[] { new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()) });
        }

        /// <summary>
        /// Because of the composite primary key, inserting the same blocked user twice leaves one
        /// row.
        /// </summary>
        public static void Insert(Guid blackUserId)
        {
            Database.ExecuteNonQuery(string.Format("replace into {0}(UserId, BlackUserId) VALUES(@UserId, @BlackUserId);", TABLE_NAME),
                new[]
                {
                    new SqliteParameter("@UserId",UserToken.CurrentToken.Id.ToString()),
                    new SqliteParameter("BlackUserId",blackUserId.ToString())
                });
        }

        public static bool Exists(Guid blackId)
        {
            return Database.Exists(TABLE_NAME, "UserId=@UserId AND BlackUserId=@BlackId", new[]
            {
                new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()),
                new SqliteParameter("@BlackId", blackId.ToString())
            });
        }

        internal static void SyncLocalStorage()
        {
            // MaxRowNum is set to int.MaxValue so that a single paged request asks for the whole
            // list.
            var request = new RequestPaging(Constants.SERVER_USER_BLACKUSER);
            request.MaxRowNum = int.MaxValue;
            request.PostAsync(r =>
            {
                if (r.IsSuccess)
                {
                    var list = r.ToObject<List<UserBlack>>();
                    // Unlike UserBadTag, the old rows are deleted only inside the transaction
                    // after a successful, non-empty reply. A failed request or an empty reply
                    // keeps the previous list.
                    if (list != null && list.Count > 0)
                    {
                        var userId = UserToken.CurrentToken.Id.ToString();
                        Database.ExecuteTransaction(cmd =>
                        {
                            cmd.CommandText = string.Format("delete from {0} where UserId=@UserId", TABLE_NAME);
                            cmd.Parameters.Add(new SqliteParameter("@UserId", userId));
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = string.Format("replace into {0}(UserId, BlackUserId) VALUES(@UserId, @BlackUserId);", TABLE_NAME);
                            // Clearing drops the @UserId parameter added for the delete. The two
                            // new parameters are then filled by position: index 0 for UserId and
                            // index 1 for BlackUserId.
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddRange(new[]{
                                new SqliteParameter("@UserId"),
                                new SqliteParameter("BlackUserId")});
                            foreach (var item in list)
                            {
                                cmd.Parameters[0].Value = userId;
                                // The server's BlackId goes into the BlackUserId column.
                                cmd.Parameters[1].Value = item.BlackId.ToString();
                                cmd.ExecuteNonQuery();
                            }
                        });
                    }
                }
            });
        }

        public static void Clear()
        {
            Database.ExecuteNonQuery(string.Format("delete from {0} where UserId=@UserId", TABLE_NAME),
                new[] { new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()) });
        }

        void ITable.OnCreate(SqliteCommand cmd)
        {
            cmd.CommandText = string.Format("CREATE TABLE IF NOT EXISTS {0}(", TABLE_NAME)
                + "UserId TEXT, BlackUserId TEXT, CONSTRAINT PK_UserBlack PRIMARY KEY (UserId,BlackUserId)); ";
            cmd.ExecuteNonQuery();
        }

        void ITable.OnUpgrade(SqliteCommand cmd, int oldVersion, int newVersion)
        {
        }

        public Guid BlackId { get; set; }

        public string BlackNickName { get; set; }

        public string BlackImageUrl { get; set; }

        public DateTime DateCreated { get; set; }
    }
}
