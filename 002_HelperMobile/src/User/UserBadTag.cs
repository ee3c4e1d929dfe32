/*
 * Keeps the signed-in user's bad tags in a local SQLite table. Single rows are inserted, checked
 * and deleted on demand, pages are read on a background task, and SyncLocalStorage replaces the
 * local rows with the server's list. Every query filters on the current UserToken id, so
 * UserToken.CurrentToken must be set before any call. Dates are written as sortable text, which
 * lets the newest-first paging work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Helper.Mobile.Data;
using Mono.Data.Sqlite;

namespace Helper.Mobile.User
{
    [Table]
    public class UserBadTag : ITable
    {
        public const string TABLE_NAME = "UserBadTag";

        /// <summary>
        /// Each Guid is written in its default hyphenated form and joined as 'id1','id2' inside the
        /// in-list. With no ids the list becomes in(''), and no stored Id matches it.
        /// </summary>
        public static void Delete(params Guid[] ids)
        {
            Database.ExecuteNonQuery(string.Format("delete from {0} where UserId=@UserId and Id in('{1}')", TABLE_NAME, string.Join("','", ids)),
                new[] { new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()) });
        }

        /// <summary>
        /// Replace into overwrites any row with the same Id, because Id alone is the primary key.
        /// </summary>
        public static void Insert(Guid id, string tag, DateTime dateCreated)
        {
            Database.ExecuteNonQuery(string.Format("replace into {0}(Id, UserId, Tag, DateCreated) VALUES(@Id, @UserId, @Tag, @DateCreated)", TABLE_NAME),
                new[]{
                    new SqliteParameter("@Id", id.ToString()),
                    new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()),
                    new SqliteParameter("@Tag", tag),
                    new SqliteParameter("@DateCreated", dateCreated.ToString("yyyy-MM-dd HH:mm:ss"))
                });
        }

        /// <summary>
        /// Matches the tag text exactly, case included, for the current user only.
        /// </summary>
        public static bool Exists(string tag)
        {
            return Database.Exists(TABLE_NAME, "UserId=@UserId and Tag=@Tag", new[]{
                    new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()),
                    new SqliteParameter("@Tag", tag)
                });
        }

        /// <summary>
        /// pageIndex is 1-based with 20 rows per page. For example, pageIndex 3 gives offset (3 -
        /// 1) * 20 = 40, which returns rows 41 to 60 in newest-first order. The callback runs on
        /// the background task's thread, not on the caller's thread.
        /// </summary>
        public static void Fetch(int pageIndex, Action<List<UserBadTag>> callback)
        {
            Task.Factory.StartNew(() =>
            {
                var list = new List<UserBadTag>();

                using (var reader = Database.ExecuteReader(
                    string.Format("select Id, Tag, DateCreated from {0} where UserId=@UserId order by DateCreated desc limit {1}, 20", TABLE_NAME, (pageIndex - 1) * 20),
                    new[] { new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()) }))
                {
                    while (reader.Read())
                    {
                        var item = new UserBadTag
                        {
                            Id = Database.GetString(reader, "Id").ToGuid(),
                            Tag = Database.GetString(reader, "Tag"),
                            DateCreated = Database.GetString(reader, "DateCreated").ToDateTime()
                        };
                        list.Add(item);
                    }
                    reader.Close();
                }
                if (callback != null)
                    callback(list);
            });
        }

        /// <summary>
        /// Local rows are cleared at once, before the request is sent. If the request fails or
        /// returns nothing, the user has no local bad tags until the next sync.
        /// </summary>
        internal static void SyncLocalStorage()
        {
            Clear();

            var request = new Request(Constants.SERVER_USER_BADTAG);
            request.PostAsync(r =>
            {
                if (r.IsSuccess)
                {
                    var list = r.ToObject<List<UserBadTag>>();
                    if (list != null && list.Count > 0)
                    {
                        var userId = UserToken.CurrentToken.Id.ToString();
                        // All rows go into one transaction through one reused command.
                        Database.ExecuteTransaction(cmd =>
                        {
                            cmd.CommandText = string.Format("replace into {0}(Id, UserId, Tag, DateCreated) VALUES(@Id, @UserId, @Tag, @DateCreated)", TABLE_NAME);
                            foreach (var item in list)
                            {
                                // Without this clearing, each AddRange would append another set of
                                // parameters to the same command.
                                cmd.Parameters.Clear();
                                cmd.Parameters.AddRange(new[]{
                                    new SqliteParameter("@Id", item.Id.ToString()),
                                    new SqliteParameter("@UserId", userId),
                                    new SqliteParameter("@Tag", item.Tag),
                                    new SqliteParameter("@DateCreated", item.DateCreated.ToString("yyyy-MM-dd HH:mm:ss"))
                                });
                                cmd.ExecuteNonQuery();
                            }
                        });
                    }
                }
            });
        }

        public static void Clear()
        {
            Database.ExecuteNonQuery(string.Format("delete from {0} where UserId=@UserId", TABLE_NAME), new[] { new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()) });
        }

        /// <summary>
        /// Id alone is the primary key; it is not combined with UserId.
        /// </summary>
        void ITable.OnCreate(SqliteCommand cmd)
        {
            cmd.CommandText = string.Format("CREATE TABLE IF NOT EXISTS {0}(", TABLE_NAME)
                + "Id TEXT PRIMARY KEY,UserId TEXT,Tag TEXT,DateCreated TEXT);";
            cmd.ExecuteNonQuery();
        }

        void ITable.OnUpgrade(SqliteCommand cmd, int oldVersion, int newVersion)
        {
        }

        public Guid Id { get; set; }

        public string Tag { get; set; }

        public DateTime DateCreated { get; set; }
    }
}
