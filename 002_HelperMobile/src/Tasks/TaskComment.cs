/*
 * Holds one comment on a task and renders it as a short HTML line: the commenter's name, an
 * optional "回复" target, then the content. Names and content are HTML-encoded before insertion, and
 * the rendered text is cached in _htmlText after the first non-blank build. Parse creates a
 * comment from the fields of a push notification.
 */
using Helper.Mobile.Serialization;
using Helper.PushMsg;
using System;
using System.Net;
using System.Text;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 任务评论
    /// </summary>
    public sealed class TaskComment
    {
        /// <summary>
        /// Wraps a name in a colored font tag. Callers must HTML-encode the name before formatting,
        /// as GetHtmlText does.
        /// </summary>
        public const string NAME_FORMAT = "<font color='#596c96'>{0}</font>";
        private string _htmlText;

        public string GetHtmlText()
        {
            // The text is built once. Nothing resets _htmlText, so later changes to UserNickName,
            // ReplyTo or Content do not show up.
            if (_htmlText.IsNullOrBlank())
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(NAME_FORMAT, WebUtility.HtmlEncode(UserNickName));
                if (!ReplyTo.IsNullOrBlank())
                {
                    // For example, UserNickName "A", ReplyTo "B" and Content "hi" give tag-wrapped
                    // A, then "回复", then tag-wrapped B, then "：hi".
                    sb.Append("回复").AppendFormat(NAME_FORMAT, WebUtility.HtmlEncode(ReplyTo));                    
                }

                sb.Append("：").Append(WebUtility.HtmlEncode(Content));
                _htmlText = sb.ToString();
            }

            return _htmlText;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public TaskComment()
        {
        }

        /// <summary>
        /// UserImageUrl is not copied from the notification and stays null.
        /// </summary>
        public static TaskComment Parse(TaskCommentNotifyInfo info)
        {
            return new TaskComment
            {
                Id = info.CommentId,
                TaskId = info.TaskId,
                UserId = info.SenderId,
                UserNickName = info.UserName,
                ReplyTo = info.ReplyTo,
                Content = info.Content,
                DateCreated = info.DateCreated
            };
        }       

        /// <summary>
        /// 评论Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// 任务Id
        /// </summary>
        public Guid TaskId { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// 用户昵称
        /// </summary>
        public string UserNickName { get; set; }

        /// <summary>
        /// 用户头像
        /// </summary>
        public string UserImageUrl { get; set; }

        /// <summary>
        /// 回复给
        /// </summary>
        public string ReplyTo { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime DateCreated { get; set; }
    }
}
