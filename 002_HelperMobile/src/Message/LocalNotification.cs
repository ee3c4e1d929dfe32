using System.Collections.Generic;
using Android.OS;

namespace Helper.Mobile.Message
{
    /// <summary>
    /// 本地推送通知
    /// </summary>
    public static class LocalNotification
    {
        /// <summary>
        /// 评分状态变化
        /// </summary>
        public const string USER_STATE_CHANGED = "local.user.token.changed";
        /// <summary>
        /// 用户登录
        /// </summary>
        public const string USER_LOGIN = "local.user.login";
        /// <summary>
        /// 用户退出登录
        /// </summary>
        public const string USER_LOGOUT = "local.user.logout";
        /// <summary>
        /// 用户切换设备登录
        /// </summary>
        public const string USER_LOGIN_OTHER_DEVICE = "local.user.login.other.device";
        /// <summary>
        /// 用户添加不喜欢
        /// </summary>
        public const string USER_DONT_LIKE_ADD = "local.user.dont.like.add";
        /// <summary>
        /// 定位信息变更
        /// </summary>
        public const string LOCATION_CHANGED = "local.location.changed";
        /// <summary>
        /// 下载应用程序应用
        /// </summary>
        public const string APP_DOWNLOAD = "local.app.download";
        /// <summary>
        /// 新版本应用
        /// </summary>
        public const string APP_NEW_VERSION = "local.app.newversion";

        #region 本地任务通知
        /// <summary>
        /// 新下发一个任务
        /// </summary>
        public const string TASK_NEW = "local.task.new";
        /// <summary>
        /// 有人接受了您发布的任务
        /// </summary>
        public const string TASK_ACCEPTED = "local.task.accepted";
        /// <summary>
        /// 您可以开始提供服务了
        /// </summary>
        public const string TASK_ASSIGNED = "local.task.assigned";
        /// <summary>
        /// 发送了新的评论
        /// </summary>
        public const string TASK_COMMENT_SEND = "local.task.comment.send";
        /// <summary>
        /// 延长任务过期时间
        /// </summary>
        public const string TASK_EXPAND_EXPIRES = "local.task.expand.expires";
        #endregion

        #region Action
        /// <summary>
        /// 附近有人发单广播
        /// </summary>
        public const string NOTIFY_TASK_NEARBY_BROADCAST = "local.notify.task.nearby.broadcast";
        /// <summary>
        /// 任务评论消息
        /// </summary>
        public const string NOTIFY_TASK_COMMENT = "local.notify.task.comment";
        /// <summary>
        /// 任务已经指派（成交）
        /// </summary>
        public const string NOTIFY_TASK_ASSIGNED = "local.notify.task.assigned";
        /// <summary>
        /// 任务已经呼叫
        /// </summary>
        public const string NOTIFY_TASK_ACCEPTED = "local.notify.task.accepted";
        /// <summary>
        /// 系统通知消息
        /// </summary>
        public const string NOTIFY_SYSTEM = "local.notify.system";
        /// <summary>
        /// 有消息设置为已读
        /// </summary>
        public const string NOTIFY_MSG_READ = "local.notify.msg.read";
        /// <summary>
        /// 系统消息已经与服务器同步
        /// </summary>
        public const string SYNC_MESSAGE_SYSTEM = "local.notify.sync.message.system";
        /// <summary>
        /// 任务消息已经与服务器同步
        /// </summary>
        public const string SYNC_MESSAGE_TASK = "local.notify.sync.message.task";
        #endregion

        #region Receivers 管理

        /// <summary>
        /// This guards only the lazy creation of the dictionary. Bind and UnBind lock the
        /// dictionary itself.
        /// </summary>
        private static object _lock = new object();

        private static Dictionary<string, List<ILocalNotifyReceiver>> _receivers;
        private static Dictionary<string, List<ILocalNotifyReceiver>> Receivers
        {
            get
            {
                // Double-checked creation makes sure only one dictionary is ever built, even on
                // first use from several threads.
                if (_receivers == null)
                {
                    lock (_lock)
                    {
                        if (_receivers == null)
                        {
                            _receivers = new Dictionary<string, List<ILocalNotifyReceiver>>();
                        }
                    }
                }
                return _receivers;
            }
        }

        /// <summary>
        /// 绑定通知接收器
        /// </summary>
        public static void Bind(ILocalNotifyReceiver receiver, params string[] actions)
        {
            if (actions == null || actions.Length == 0)
            {
                return;
            }
            // Reading Receivers also makes sure _receivers exists before it is used directly
            // below.
            lock (Receivers)
            {
                foreach (var action in actions)
                {
                    List<ILocalNotifyReceiver> ls;
                    // A receiver is added at most once for each action, and a repeated Bind does
                    // nothing. A null receiver is accepted and is skipped later by Send.
                    if (!_receivers.TryGetValue(action, out ls))
                    {
                        ls = new List<ILocalNotifyReceiver>();
                        _receivers.Add(action, ls);
                        ls.Add(receiver);
                    }
                    else if (!ls.Contains(receiver))
                    {
                        ls.Add(receiver);
                    }
                }
            }
        }

        /// <summary>
        /// 将接收器从所有事件中移除
        /// </summary>
        public static void UnBind(ILocalNotifyReceiver receiver)
        {
            if (receiver == null)
            {
                return;
            }
            lock (Receivers)
            {
                // This removes the receiver from every action list. Empty lists stay in the
                // dictionary.
                foreach (var key in _receivers)
                {
                    var ls = _receivers[key.Key];
                    if (ls.Remove(receiver))
                    {
                        ls.TrimExcess();
                    }
                }
            }
        }
        /// <summary>
        /// 发起一个消息通知
        /// </summary>
        /// <param name="action">消息通知</param>
        /// <param name="extra">附加数据</param>
        public static void Send(string action, NotifyExtra extra = null)
        {
            if (string.IsNullOrEmpty(action))
            {
                return;
            }
            List<ILocalNotifyReceiver> ls;
            // Receivers are called on a copy, so a receiver may bind or unbind during its own
            // callback without breaking the loop. The lookup and the copy take the lock of Bind
            // and UnBind, which may run on another thread; the calls run outside it.
            List<ILocalNotifyReceiver> copy = new List<ILocalNotifyReceiver>();
            lock (Receivers)
            {
                if (_receivers.TryGetValue(action, out ls))
                {
                    copy.AddRange(ls);
                }
            }
            foreach (var receiver in copy)
            {
                if (receiver != null)
                {
                    // Receivers run synchronously on the caller's thread, which is often a
                    // push or network thread, not the UI thread.
                    receiver.OnNotifyReceive(action, extra);
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// 通知附加数据
    /// </summary>
    public class NotifyExtra : Dictionary<string, object>
    {
        public T Get<T>(string key)
        {
            object val;
            // A missing key gives the default value. A value of another type makes the cast throw.
            return this.TryGetValue(key, out val) ? (T)val : default(T);
        }
    }
}
