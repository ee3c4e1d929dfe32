/*
 * Keeps system notifications in a local SQLite table keyed by the pair (Id, UserId), and every
 * query filters by the current token's user Id, so each account on the device sees only its own
 * rows. Rows arrive in two ways. OnRemoteNotify inserts one pushed message after an existence
 * check. SyncMessage posts to the server, inserts the returned list in one transaction and then
 * raises SYNC_MESSAGE_SYSTEM locally. FetchMsg pages through rows on a background task, while the
 * delete, read-state and count methods run on the caller's thread.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Helper.Mobile.Data;
using Helper.Mobile.User;
using System.Data;
using Mono.Data.Sqlite;

namespace Helper.Mobile.Message
{
    [Table]
    public class NotifyMessage : ITable
    {
        /// <summary>
        /// The column order in TABLE_FIELD must match the value placeholders in both insert
        /// statements.
        /// </summary>
        private const string TABLE_NAME="NotifyMessage";
        private const string TABLE_FIELD = "Id, UserId, Type, Title, Content, ImageUrl, Tag, Time, IsRead";
        /// <summary>
        /// 清空数据
        /// </summary>
        public static void ClearAll()
        {
            // Deletes only the current user's rows. Other accounts' messages stay.
            Database.ExecuteNonQuery(string.Format("delete from {0} where UserId=@UserId", TABLE_NAME), new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()));
        }
        /// <summary>
        /// 删除消息
        /// </summary>
        public static void Delete(Guid id)
        {
            // Both keys are needed because the primary key is the pair, and the same message Id
            // can be stored for another user.
            Database.ExecuteNonQuery(string.Format("delete from {0} where Id=@Id and UserId=@UserId", TABLE_NAME),
                                        new SqliteParameter("@Id", id.ToString()),
                                        new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()));
        }
        /// <summary>
        /// 标记所有通知已读
        /// </summary>
        public static void UpdateReadState()
        {
            // Marks every message of the current user as read in one statement. There is no
            // per-message variant here.
            Database.ExecuteNonQuery(string.Format("update {0} set IsRead=1 where UserId=@UserId", TABLE_NAME),
                                        new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()));
        }
        /// <summary>
        /// pageIndex starts at 1. Offset is (pageIndex - 1) * 20, so page 3 becomes "limit 40, 20",
        /// rows 41 to 60, newest first. The callback runs on the task's thread, not the UI thread.
        /// </summary>
        public static void FetchMsg(int pageIndex, Action<List<NotifyMessage>> callback)
        {
            Task.Factory.StartNew(() =>
            {
                List<NotifyMessage> datas = new List<NotifyMessage>();
                using (var reader = Database.ExecuteReader(string.Format("select {0} from {1} where UserId=@UserId order by Time desc limit {2}, 20", TABLE_FIELD, TABLE_NAME, ((pageIndex - 1) * 20)), new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString())))
                {
                    while (reader.Read())
                    {
                        var item = new NotifyMessage();
                        // UserId is not read back into the object.
                        item.Id = DataConverter.ToGuid(Database.GetString(reader, "Id"));
                        item.Type = (NotifyType)Database.GetInt(reader, "Type");
                        item.Title = Database.GetString(reader, "Title");
                        item.Content = Database.GetString(reader, "Content");
                        item.ImageUrl = Database.GetString(reader, "ImageUrl");
                        item.Tag = Database.GetString(reader, "Tag");
                        // Time is stored as "yyyy-MM-dd HH:mm:ss" text. That text sorts in time
                        // order, which is what lets "order by Time desc" return the newest first.
                        item.Time = DataConverter.ToDateTime(Database.GetString(reader, "Time"));
                        item.IsRead = Database.GetBoolean(reader, "IsRead");
                        datas.Add(item);
                    }
                }
                if (callback != null)
                {
                    callback(datas);
                }
            });
        }
        /// <summary>
        /// 统计未读消息
        /// </summary>
        public static int CountUnReadMsg()
        {
            // The scalar count(1) result is turned into an int by DataConverter.ToInt.
            return DataConverter.ToInt(Database.ExecuteScalar(string.Format("select count(1) from {0} where UserId=@UserId and IsRead=0", TABLE_NAME), new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString())));
        }
        /// <summary>
        /// 通知消息
        /// 系统推送的消息通过该方法插入，因为不能保证没有丢失消息
        /// 通过主键保证消息插入的唯一性
        /// </summary>
        internal static bool OnRemoteNotify(NotifyMessage info)
        {
            // The user id is read once, so the existence check and the insert use the same user.
            string uid = UserToken.CurrentToken.Id.ToString();
            // An existing (Id, UserId) returns false, and RemoteNotification then skips the
            // receipt, the local broadcast and the banner, so a repeated push is shown once.
            if (Database.Exists(TABLE_NAME, "Id=@Id and UserId=@UserId",
                                         new SqliteParameter("@Id", info.Id.ToString()),
                                         new SqliteParameter("@UserId", uid)))
            {
                return false;
            }
            string sql = string.Format("insert into {0}({1}) values(@Id, @UserId, @Type, @Title, @Content, @ImageUrl, @Tag, @Time, @IsRead);", 
                                        TABLE_NAME, TABLE_FIELD);
            // A SqliteException also returns false, for example a primary key clash if the same
            // row was inserted after the check.
            try
            {
                Database.ExecuteNonQuery(sql, new SqliteParameter("@Id", info.Id.ToString()),
                                         new SqliteParameter("@UserId", uid),
                                         new SqliteParameter("@Type", (int)info.Type),
                                         new SqliteParameter("@Title", info.Title),
                                         new SqliteParameter("@Content", info.Content),
                                         new SqliteParameter("@ImageUrl", info.ImageUrl),
                                         new SqliteParameter("@Tag", info.Tag),
                                         new SqliteParameter("@Time", info.Time.ToString("yyyy-MM-dd HH:mm:ss")),
                                         new SqliteParameter("@IsRead", "0"));
                // New rows always start unread, whatever IsRead the message carried.
                return true;
            }
            catch (SqliteException)
            {
                return false;
            }
        }

        /// <summary>
        /// 从服务器获取系统通知并保存
        /// </summary>
        public static void SyncMessage()
        {
            // The request runs asynchronously. A failed request or an empty list returns without
            // touching the table or sending SYNC_MESSAGE_SYSTEM.
            new Request(Constants.SERVER_USER_SYNC_MESSAGE_SYSTEM).PostAsync(r =>
            {
                if (!r.IsSuccess)
                {
                    return;
                }
                var messages = r.ToObject<List<NotifyMessage>>();
                if (messages == null || messages.Count == 0)
                {
                    return;
                }
                string uid = UserToken.CurrentToken.Id.ToString();
                // Sync adds only the rows not stored yet, so a message already stored keeps its
                // IsRead.
                string sql = string.Format("insert or ignore into {0}({1}) values(@Id, @UserId, @Type, @Title, @Content, @ImageUrl, @Tag, @Time, @IsRead);", TABLE_NAME, TABLE_FIELD);
                // One command is reused for all messages: the parameters are created once and
                // their values replaced by index. Index 1 (UserId) and 8 (IsRead) stay fixed, so
                // indexes 0 to 8 must keep this array's order.
                Database.ExecuteTransaction(cmd =>
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.AddRange(new SqliteParameter[] { new SqliteParameter("@Id"),
                                            new SqliteParameter("@UserId", uid),
                                             new SqliteParameter("@Type"),
                                             new SqliteParameter("@Title"),
                                             new SqliteParameter("@Content"),
                                             new SqliteParameter("@ImageUrl"),
                                             new SqliteParameter("@Tag"),
                                             new SqliteParameter("@Time"),
                                             new SqliteParameter("@IsRead", "0") });
                    foreach (var item in messages)
                    {
                        cmd.Parameters[0].Value = item.Id.ToString();
                        cmd.Parameters[2].Value = (int)item.Type;
                        cmd.Parameters[3].Value = item.Title;
                        cmd.Parameters[4].Value = item.Content;
                        cmd.Parameters[5].Value = item.ImageUrl;
                        cmd.Parameters[6].Value = item.Tag;
                        cmd.Parameters[7].Value = item.Time.ToString("yyyy-MM-dd HH:mm:ss");
                        cmd.ExecuteNonQuery();
                    }
                });
                // Sent on the request callback's thread after the transaction completes.
                LocalNotification.Send(LocalNotification.SYNC_MESSAGE_SYSTEM);
            });
        }

        /// <summary>
        /// IF NOT EXISTS makes this a no-op when the table already exists. The composite key is
        /// what gives "insert or ignore" and the existence check their meaning.
        /// </summary>
        void ITable.OnCreate(SqliteCommand cmd)
        {
            cmd.CommandText = string.Format("CREATE TABLE IF NOT EXISTS {0}("+
                                "Id TEXT,"+
                                "UserId TEXT,"+
                                "Type INTEGER,"+
                                "Title TEXT,"+
                                "Content TEXT,"+
                                "ImageUrl TEXT,"+
                                "Tag TEXT,"+
                                "Time TEXT,"+
                                "IsRead INTEGER,"+
                                "CONSTRAINT PK_NotifyMessage PRIMARY KEY (Id,UserId));", TABLE_NAME); 	
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// No migration runs on a version change, so the table keeps the schema OnCreate made.
        /// </summary>
        void ITable.OnUpgrade(SqliteCommand cmd, int oldVersion, int newVersion)
        {
            //Do nothing
        }
        /// <summary>
        /// 是否已读消息
        /// </summary>
        public bool IsRead { get; private set; }
        public Guid Id { get; set; }

        public NotifyType Type { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }
        /// <summary>
        /// 消息关联图片
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// 标记
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// 消息时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Compares calendar dates only. A message from 23:50 yesterday read at 00:10 today gives a
        /// one-day span and shows "昨天 23:50". Older dates, and dates after today, show the full
        /// timestamp.
        /// </summary>
        public string TimeText
        {
            get
            {
                var span = DateTime.Now.Date - Time.Date;
                if (span.TotalDays == 0)
                {
                    return Time.ToString("今天 HH:mm");
                }
                if (span.TotalDays == 1)
                {
                    return Time.ToString("昨天 HH:mm");
                }
                return Time.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
    }
}
