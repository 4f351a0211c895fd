/*
 * Carries the sender and text of a chat message to OnMessageReceived handlers, with NUL characters
 * removed from both.
 */
using System;

namespace peldeNex.Net.Event
{
    /// <summary>
    /// 消息发送者
    /// 消息内容
    /// </summary>
    public class ReceivedEventArgs : EventArgs
    {
        public readonly string Sender;
        public readonly string MessageBody;
        public ReceivedEventArgs(string sender, string messageBody)
        {
            // Both arguments must be non-null, because Replace is called on each.
            Sender = sender.Replace("\0", string.Empty);
            MessageBody = messageBody.Replace("\0", string.Empty);
        }
    }
}
