/*
 * Receives broadcasts from the push SDK and turns them into app actions. OnReceive handles two
 * action codes. A message payload is decoded as UTF-8 JSON into a MessageEntity and passed to
 * RemoteNotification.HandleMessage. A changed client id is stored and bound to the signed-in user.
 * Every broadcast then starts LocationService. HandleMessage dispatches by MessageType to handlers
 * that drop invalid, self-sent or already-stored messages, confirm receipt to the server, raise a
 * LocalNotification and show a system notification.
 */
using System;
using Android.Content;
using Helper.Mobile.Serialization;
using System.Linq;
using Com.Valbedor.Sdk;
using System.Threading.Tasks;
using Helper.Mobile.Location;
using Helper.PushMsg;
using System.Threading;
using Android.App;
using System.Text;
using Helper.Mobile.User;

namespace Helper.Mobile.Message
{
    /// <summary>
    /// 远程通知管理
    /// </summary>
    [BroadcastReceiver(Exported = false, Label = "NoitifyReceiver")]
    [IntentFilter(new string[] { "com.valbedor.sdk.action.YOUR_GETUI_APP_ID" })]
    public class RemoteNotifyReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // -999 is the value when the "action" extra is absent. No case matches it, so only the
            // location service start below runs.
            int action = intent.GetIntExtra("action", -999);
            switch (action)
            {
                case PushConsts.GET_MSG_DATA:
                    byte[] payload = intent.GetByteArrayExtra("payload");
                    if (payload != null)
                    {
                        string message = Encoding.UTF8.GetString(payload);
                        this.onMessageReceived(message);
                    }
                    break;
                case PushConsts.GET_CLIENTID:
                    string clientid = intent.GetStringExtra("clientid");
                    // The id is stored and bound only when it differs from the stored one. Binding
                    // also needs a valid user token.
                    if (AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID) != clientid)
                    {
                        AppContext.SetLocalStorage(Constants.KEY_PUSH_CLIENT_ID, clientid);
                        if (UserToken.CurrentToken.IsValid)
                        {
                            UserToken.CurrentToken.BindClientId(clientid);
                        }
                    }
                    break;
            }
            // Runs after the switch for every broadcast, including unmatched action codes.
            LocationService.StartService(global::Android.App.Application.Context);
        }

        // A blank payload or JSON that fails to parse is dropped silently, because the parse
        // exception is swallowed.
        private void onMessageReceived(string msg)
        {
            if (string.IsNullOrWhiteSpace(msg))
            {
                return;
            }

            MessageEntity message = null;
            try
            {
                message = Serialization.JsonSerializer.FromJson<MessageEntity>(msg);
            }
            catch { }
            if (message == null)
            {
                return;
            }
            RemoteNotification.HandleMessage(message);
        }
    }
    /// <summary>
    /// 远程消息通知处理器
    /// </summary>
    public static class RemoteNotification
    {
        /// <summary>
        /// 处理推送消息
        /// </summary>
        public static void HandleMessage(MessageEntity message)
        {
            // Any exception thrown synchronously by a handler, such as a parse or database error,
            // is swallowed here. Unlisted message types do nothing.
            try
            {
                switch (message.Type)
                {
                    case MessageType.NOTIFY:
                        OnSysNotification(Serialization.JsonSerializer.FromJson<NotifyMessage>(message.Body));
                        break;
                    case MessageType.SERVER_TOKEN_CHANGED:
                        LocalNotification.Send(LocalNotification.USER_LOGIN_OTHER_DEVICE);
                        break;
                    case MessageType.TASK_COMMENT:
                        OnTaskComment(Serialization.JsonSerializer.FromJson<TaskCommentNotifyInfo>(message.Body));
                        break;
                    case MessageType.TASK_ACCEPT:
                        OnTaskAccepted(Serialization.JsonSerializer.FromJson<TaskNotifyInfo>(message.Body));
                        break;
                    case MessageType.TASK_NEW:
                        OnNewTask(Serialization.JsonSerializer.FromJson<NewTaskInfo>(message.Body));
                        break;
                    case MessageType.TASK_ASSIGN:
                        OnTaskAssign(Serialization.JsonSerializer.FromJson<TaskNotifyInfo>(message.Body));
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Order matters: the message is first stored by UserTaskNotify.OnRemoteNotify, and a false
        /// result (for example an already-known message) stops the receipt, the broadcast and the
        /// banner.
        /// </summary>
        private static void OnTaskAccepted(TaskNotifyInfo info)
        {
            //判断自己发送的消息屏蔽收到
            if (info == null || !UserToken.CurrentToken.IsValid || info.SenderId == UserToken.CurrentToken.Id)
            {
                return;
            }
            if (!UserTaskNotify.OnRemoteNotify(info, TaskNotifyType.呼叫))
            {
                return;
            }
            PostReceived(info.Id, MessageType.TASK_ACCEPT);
            LocalNotification.Send(LocalNotification.NOTIFY_TASK_ACCEPTED, new NotifyExtra { { Constants.EXTRA_DATA, info } });
            ShowNotification(Constants.NOTIFICATION_ID_TASK_ACCEPT, MessageType.TASK_ACCEPT, info.Id, info.Content, "呼叫接单通知");
        }

        private static void OnTaskAssign(TaskNotifyInfo info)
        {
            //判断自己发送的消息屏蔽收到
            if (info == null || !UserToken.CurrentToken.IsValid || info.SenderId == UserToken.CurrentToken.Id)
            {
                return;
            }
            if (!UserTaskNotify.OnRemoteNotify(info, TaskNotifyType.成交))
            {
                return;
            }
            PostReceived(info.Id, MessageType.TASK_ASSIGN);
            LocalNotification.Send(LocalNotification.NOTIFY_TASK_ASSIGNED, new NotifyExtra { { Constants.EXTRA_DATA, info } });
            ShowNotification(Constants.NOTIFICATION_ID_TASK_ASSIGN, MessageType.TASK_ASSIGN, info.Id, info.Content, "订单成交通知");
        }

        private static void OnTaskComment(TaskCommentNotifyInfo info)
        {
            //判断自己发送的消息屏蔽收到
            if (info == null || !UserToken.CurrentToken.IsValid || info.SenderId == UserToken.CurrentToken.Id)
            {
                return;
            }
            if (!UserTaskNotify.OnRemoteNotify(info, TaskNotifyType.评论))
            {
                return;
            }
            PostReceived(info.Id, MessageType.TASK_COMMENT);
            //通知MainActivity处理任务评论
            LocalNotification.Send(LocalNotification.NOTIFY_TASK_COMMENT, new NotifyExtra { { Constants.EXTRA_DATA, info } });
            // The local broadcast goes to every receiver, but the banner shows only when the
            // current user owns the task.
            if (info.TaskUserId == UserToken.CurrentToken.Id)
            {
                ShowNotification(Constants.NOTIFICATION_ID_TASK_COMMENT, MessageType.TASK_COMMENT, info.Id, info.Content);
            }
        }

        /// <summary>
        /// Unlike the other handlers, this checks no token validity and stores or confirms nothing.
        /// It only filters on sender, blacklist and trimmed title before asking for a reload. A
        /// null Title throws in Trim, and HandleMessage's catch absorbs that.
        /// </summary>
        private static void OnNewTask(NewTaskInfo info)
        {
            if (info == null)
            {
                return;
            }
            //判断自己发送的消息屏蔽收到
            if (info.UserId == UserToken.CurrentToken.Id)
            {
                return;
            }
            if (UserBlack.Exists(info.UserId))
            {
                return;
            }
            if (UserBadTag.Exists(info.Title.Trim()))
            {
                return;
            }
            //通知MainActivity加载数据
            LocalNotification.Send(LocalNotification.NOTIFY_TASK_NEARBY_BROADCAST);
        }

        /// <summary>
        /// Storage through NotifyMessage.OnRemoteNotify doubles as the duplicate filter. The banner
        /// uses the message's own title.
        /// </summary>
        private static void OnSysNotification(NotifyMessage info)
        {
            if (info == null || !UserToken.CurrentToken.IsValid)
            {
                return;
            }
            if (!NotifyMessage.OnRemoteNotify(info))
            {
                return;
            }
            PostReceived(info.Id, MessageType.NOTIFY);
            LocalNotification.Send(LocalNotification.NOTIFY_SYSTEM, new NotifyExtra { { Constants.EXTRA_DATA, info } });
            ShowNotification(Constants.NOTIFICATION_ID_SYS, MessageType.NOTIFY, info.Id, info.Content, info.Title);
        }

        /// <summary>
        /// The intent carries the message type as its enum name and the id as a string, for
        /// whatever handles NOTIFICATION_ACTION to open the message.
        /// </summary>
        private static void ShowNotification(int notifyId, MessageType msgType, Guid msgId, string content = "请查阅您的消息", string title = "您有一条新的消息")
        {
            var notifyIntent = new Intent();
            notifyIntent.SetAction(Constants.NOTIFICATION_ACTION);
            notifyIntent.PutExtra(Constants.NOTIFICATION_MESSAGE_TYPE, msgType.ToString());
            notifyIntent.PutExtra(Constants.NOTIFICATION_MESSAGE_ID, msgId.ToString());
            AppUtils.ShowNotification(notifyId, title, content, notifyIntent);
        }

        /// <summary>
        /// retry counts retries already made. The first call with retry 0 plus ten retries gives at
        /// most eleven posts and about 50 seconds of waiting.
        /// </summary>
        private static void PostReceived(System.Guid id, MessageType type, int retry = 0)
        {
            new MsgReceivedRequest(Constants.SERVER_BASIC_MESSAGE_RECEIVED)
            {
                Id = id,
                MsgType = type
            }
            .PostAsync(r =>
            {
                // A failed receipt is retried every 5 seconds, up to 10 times, and then given up:
                // the message, not received, comes again with the next sync. Sleep blocks the
                // thread that runs the callback.
                if (!r.IsSuccess && retry < 10)
                {
                    Thread.Sleep(5000);
                    PostReceived(id, type, retry + 1);
                }
            });
        }

        /// <summary>
        /// 绑定标记
        /// </summary>
        public static void BindTag(params string[] tags)
        {
            // A null array returns at once. An empty one still runs the loop below.
            if (tags == null)
            {
                return;
            }
            Task.Factory.StartNew(() =>
            {
                var taglst = tags.Select(x => new Tag { Name = x }).ToArray();
                // Up to ten attempts 3 seconds apart. An attempt counts only when the SDK already
                // has a client id and SetTag returns 0. A tenth failure still sleeps before the
                // loop ends.
                for (int i = 0; i < 10; i++)
                {
                    bool success = false;
                    if (!DataValidator.IsNullOrBlank(PushManager.Instance.GetClientid(Android.App.Application.Context)))
                    {
                        success = PushManager.Instance.SetTag(Android.App.Application.Context, taglst) == 0;
                    }
                    if (success)
                    {
                        break;
                    }
                    Thread.Sleep(3000);
                }
            });
        }
    }
}
