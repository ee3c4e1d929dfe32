/*
 * Posts a comment on a task. On success, the caller receives a TaskComment assembled from the
 * request's own fields, the server's Result and the current user token. The caller gets a
 * displayable comment object with the server-assigned Id and time, and no separate fetch is made.
 */
using Helper.Mobile.User;
using System;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 任务评论请求
    /// </summary>
    public sealed class TaskCommentRequest : Request
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="url"></param>
        public TaskCommentRequest(string url) : base(url)
        {
        }

        /// <summary>
        /// 请求执行完成后推送评论消息
        /// </summary>
        /// <param name="callback"></param>
        public void PostAsync(Action<Response, TaskComment> callback)
        {
            // The callback gets the raw response in every case. The comment argument is null when
            // the post failed.
            base.PostAsync(r =>
            {
                if (!r.IsSuccess)
                {
                    callback?.Invoke(r, null);
                    return;
                }

                // Only Id, ReplyTo and DateCreated come from the server. The author fields are
                // read from UserToken.CurrentToken when the response arrives, so they reflect
                // whoever is logged in at that moment.
                var result = r.ToObject<Result>();
                callback?.Invoke(r, new TaskComment
                {
                    Id = result.Id,
                    TaskId = TaskId,
                    UserId = UserToken.CurrentToken.Id,
                    UserImageUrl = UserToken.CurrentToken.ImageUrl,
                    UserNickName = UserToken.CurrentToken.NickName,
                    Content = Content,
                    ReplyTo = result.ReplyTo,
                    DateCreated = result.DateCreated
                });
            });
        }

        /// <summary>
        /// 任务Id
        /// </summary>
        public Guid TaskId { get; set; }

        /// <summary>
        /// 目标用户Id
        /// </summary>
        public Guid? ToUserId { get; set; }

        /// <summary>
        /// 评论内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 响应结果
        /// </summary>
        public class Result
        {
            /// <summary>
            /// 评论Id
            /// </summary>
            public Guid Id { get; set; }

            /// <summary>
            /// 目标用户名称
            /// </summary>
            public string ReplyTo { get; set; }

            /// <summary>
            /// 创建时间
            /// </summary>
            public DateTime DateCreated { get; set; }
        }
    }
}
