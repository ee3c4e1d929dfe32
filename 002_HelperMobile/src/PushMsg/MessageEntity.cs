namespace Helper.PushMsg
{
    /// <summary>
    /// 推送消息包，Body 是按 Type 解析的 JSON
    /// </summary>
    public class MessageEntity
    {
        public MessageType Type { get; set; }

        public string Body { get; set; }
    }
}
