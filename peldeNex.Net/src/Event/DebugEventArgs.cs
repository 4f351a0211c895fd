/*
 * Event data that carries one text line of server diagnostics, which Server raises through
 * OnDebug.
 */
using System;

namespace peldeNex.Net.Event
{
    /// <summary>
    /// 调试事件参数
    /// </summary>
    public class DebugEventArgs : EventArgs
    {
        public readonly string DebugMessage;

        public DebugEventArgs(string debugMessage)
        {
            DebugMessage = debugMessage;
        }
    }
}
