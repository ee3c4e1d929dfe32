/*
 * Request whose JSON body carries a message Id and its MessageType, next to the ClientInfo that
 * every Request adds.
 */
using Helper.PushMsg;
using System;

namespace Helper.Mobile
{
    public sealed class MsgReceivedRequest : Request
    {
        public MsgReceivedRequest(string url) : base(url) { }

        /// <summary>
        /// 消息Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public MessageType MsgType { get; set; }
    }
}
