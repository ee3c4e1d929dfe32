/*
 * Stores task notification messages per signed-in user in a local SQLite table and answers
 * read-state questions about them. Messages enter either one at a time through OnRemoteNotify or
 * in bulk through SyncMessage. Unread counts and ids are queried by type and by whether the task
 * belongs to the current user, and UpdateReadState marks messages read or unread. UpdateReadState
 * and a successful SyncMessage both send a LocalNotification so listeners can refresh. Every query
 * uses UserToken.CurrentToken, which must be set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Helper.Mobile.Data;
using Helper.Mobile.Message;
using Helper.PushMsg;
using Mono.Data.Sqlite;

namespace Helper.Mobile.User
{
    [Table]
    public sealed class UserTaskNotify : ITable
    {
        public const string TABLE_NAME = "TaskNotify";
        /// <summary>
        /// The column order here must match the order of the values placeholders in both inserts.
        /// </summary>
        const string TABLE_FIELD = "Id, UserId, TaskId, TaskUserId, Type, IsRead";

        /// <summary>
        /// Returns true when the message is stored for the current user and belongs to a task the
        /// current user created, meaning TaskUserId equals the user id.
        /// </summary>
        public static bool IsMyTaskMsg(Guid id)
        {
            return Database.Exists(TABLE_NAME, "Id=@Id and UserId=@UserId and TaskUserId=@UserId", new[]
            {
                new SqliteParameter("@Id", id.ToString()),
                new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString())
            });
        }

        /// <summary>
        /// 消息所属的任务，本地没有该消息时为Guid.Empty
        /// </summary>
        public static Guid GetTaskId(Guid id)
        {
            return Database.ExecuteScalar(string.Format("select TaskId from {0} where Id=@Id and UserId=@UserId", TABLE_NAME),
                new SqliteParameter("@Id", id.ToString()),
                new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString())).ToGuid();
        }

        /// <summary>
        /// An empty id list returns early and sends no notification. Otherwise the notification is
        /// sent even if no row matched. IsRead is stored as 1 or 0.
        /// </summary>
        public static void UpdateReadState(bool isRead, params Guid[] msgIds)
        {
            if (msgIds.Length == 0)
                return;
            Database.ExecuteNonQuery(string.Format("update {0} set IsRead=@IsRead where UserId=@UserId and Id in('{1}')", TABLE_NAME, string.Join("','", msgIds)),
                new[] {
                    new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()),
                    new SqliteParameter("@IsRead", isRead ? "1" : "0")
                });

            //连锁广播：改变邀请信息为已读状态
            LocalNotification.Send(LocalNotification.NOTIFY_MSG_READ);
        }

        public static List<Guid> GetUnReadMsgId(bool isSelfTask, params TaskNotifyType[] types)
        {
            // isSelfTask picks the comparison: TaskUserId=@UserId selects tasks the user created,
            // and TaskUserId!=@UserId selects tasks of others.
            var sql = string.Format("select Id from {0} where UserId=@UserId and TaskUserId{1}=@UserId and IsRead=0", TABLE_NAME, isSelfTask ? "" : "!");
            // With no types, every type is included. For example, types whose int values are 2 and
            // 5 add " and Type in(2,5)".
            if (types.Length > 0)
                sql += string.Format(" and Type in({0})", string.Join(",", from x in types select (int)x));

            var ids = new List<Guid>();
            using (var reader = Database.ExecuteReader(sql,
                new[] { new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()) }))
            {
                while (reader.Read())
                {
                    ids.Add(reader.GetString(0).ToGuid());
                }
            }
            ids.RemoveAll(x => x == Guid.Empty);
            return ids;
        }

        /// <summary>
        /// 计算未读数量
        /// </summary>
        /// <param name="isSelfTask">true表示任务是自己创建，false表示任务是自己收到的邀请信息</param>
        public static int CountUnReadMsg(bool isSelfTask, params TaskNotifyType[] types)
        {
            // Uses the same filters as GetUnReadMsgId, so the count equals the length of that list
            // except for ids that convert to Guid.Empty.
            var sql = string.Format("select count(1) from {0} where UserId=@UserId and TaskUserId{1}=@UserId and IsRead=0", TABLE_NAME, isSelfTask ? "" : "!");
            if (types.Length > 0)
                sql += string.Format(" and Type in({0})", string.Join(",", from x in types select (int)x));

            return Database.ExecuteScalar(sql, new[] { new SqliteParameter("@UserId", UserToken.CurrentToken.Id.ToString()) }).ToInt();
        }

        #region local db
        /// <summary>
        /// Returns true only when a new row was inserted. It returns false for an id already stored
        /// for this user, or for a SqliteException on insert, such as a duplicate key written
        /// between the check and the insert. New rows always start unread.
        /// </summary>
        internal static bool OnRemoteNotify(TaskNotifyInfo info, TaskNotifyType type)
        {
            var userId = UserToken.CurrentToken.Id.ToString();
            if (Database.Exists(TABLE_NAME, "Id=@Id and UserId=@UserId",
                new[] {
                    new SqliteParameter("@Id", info.Id.ToString()),
                    new SqliteParameter("@UserId", userId)
                }))
                return false;

            var sql = string.Format("insert into {0}({1}) values(@Id, @UserId, @TaskId, @TaskUserId, @Type, @IsRead);", TABLE_NAME, TABLE_FIELD);
            try
            {
                Database.ExecuteNonQuery(sql,
                    new[] {
                        new SqliteParameter("@Id", info.Id.ToString()),
                        new SqliteParameter("@UserId", userId),
                        new SqliteParameter("@TaskId", info.TaskId.ToString()),
                        new SqliteParameter("@TaskUserId", info.TaskUserId.ToString()),
                        new SqliteParameter("@Type", (int)type),
                        new SqliteParameter("@IsRead", "0")
                    });
                return true;
            }
            catch (SqliteException)
            {
                return false;
            }
        }

        /// <summary>
        /// 同步数据到本地表
        /// </summary>
        public static void SyncMessage()
        {
            var request = new Request(Constants.SERVER_USER_SYNC_MESSAGE_TASK);
            request.PostAsync(r =>
            {
                // A failed or empty reply returns before any write and sends no notification.
                if (!r.IsSuccess)
                    return;
                var messages = r.ToObject<List<UserTaskNotify>>();
                if (messages == null || messages.Count == 0)
                    return;

                var userId = UserToken.CurrentToken.Id.ToString();
                // Like the insert in OnRemoteNotify, messages that already exist locally are left
                // as they are, so their IsRead stays.
                var sql = string.Format("insert or ignore into {0}({1}) values(@Id, @UserId, @TaskId, @TaskUserId, @Type, @IsRead);", TABLE_NAME, TABLE_FIELD);
                Database.ExecuteTransaction(cmd =>
                {
                    cmd.CommandText = sql;
                    // @UserId and @IsRead are set once here, and the other four parameters are
                    // filled per message by index. The order of this array must not change: 0 is
                    // Id, 2 is TaskId, 3 is TaskUserId and 4 is Type.
                    cmd.Parameters.AddRange(new[]{
                            new SqliteParameter("@Id"),
                            new SqliteParameter("@UserId", userId),
                            new SqliteParameter("@TaskId"),
                            new SqliteParameter("@TaskUserId"),
                            new SqliteParameter("@Type"),
                            new SqliteParameter("@IsRead","0")});
                    foreach (var item in messages)
                    {
                        cmd.Parameters[0].Value = item.Id.ToString();
                        cmd.Parameters[2].Value = item.TaskId.ToString();
                        cmd.Parameters[3].Value = item.TaskUserId.ToString();
                        cmd.Parameters[4].Value = (int)item.Type;
                        cmd.ExecuteNonQuery();
                    }
                });

                //连锁广播：完成数据同步，刷新任务未读数量
                LocalNotification.Send(LocalNotification.SYNC_MESSAGE_TASK);
            });
        }

        /// <summary>
        /// The key is the pair of message Id and UserId, so the same message can be stored once per
        /// local user.
        /// </summary>
        void ITable.OnCreate(SqliteCommand cmd)
        {
            //localdb
            cmd.CommandText = string.Format("CREATE TABLE IF NOT EXISTS {0}(", TABLE_NAME)
                + "Id TEXT,UserId TEXT,TaskId TEXT,TaskUserId TEXT,Type INTEGER,IsRead INTEGER,"
                + "CONSTRAINT PK_UserTaskNotify PRIMARY KEY (Id,UserId));";
            cmd.ExecuteNonQuery();
        }

        void ITable.OnUpgrade(SqliteCommand cmd, int oldVersion, int newVersion)
        {
        }
        #endregion

        /// <summary>
        /// Only Id, TaskId, TaskUserId and Type are stored from a message. The UserId column is
        /// filled with the signed-in user's id, not from this property, and the name, image,
        /// content and date properties are not persisted.
        /// </summary>
        public Guid Id { get; set; }

        public Guid TaskId { get; set; }

        public Guid TaskUserId { get; set; }

        public Guid UserId { get; set; }

        public string UserNickName { get; set; }

        public string UserImageUrl { get; set; }

        public string Content { get; set; }

        public DateTime DateCreated { get; set; }

        public TaskNotifyType Type { get; set; }
    }
}
