/*
 * Implemented by screens that react to in-app notifications by action name.
 */
namespace Helper.Mobile.Message
{
    /// <summary>
    /// 本地通知接收器，在发送者的线程上同步调用
    /// </summary>
    public interface ILocalNotifyReceiver
    {
        void OnNotifyReceive(string action, NotifyExtra extra);
    }
}
