using System;

namespace Helper.PushMsg
{
    /// <summary>
    /// 任务评论消息
    /// </summary>
    public class TaskCommentNotifyInfo : TaskNotifyInfo
    {
        public Guid CommentId { get; set; }

        /// <summary>
        /// 评论人昵称
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 回复给
        /// </summary>
        public string ReplyTo { get; set; }

        public DateTime DateCreated { get; set; }
    }
}
