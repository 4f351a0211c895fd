/*
 * Event data holding the text of an exception that stopped a receive or accept loop.
 */
using System;

namespace peldeNex.Net.Event
{
    /// <summary>
    /// 接收错误事件参数
    /// </summary>
    public class ReceivedErrorEventArgs : EventArgs
    {
        public readonly string ErrorMsg;

        public ReceivedErrorEventArgs(string errorMsg)
        {
            ErrorMsg = errorMsg;
        }
    }
}
