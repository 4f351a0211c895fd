namespace peldeNex.Net.Common
{
    /// <summary>
    /// 分隔符
    /// </summary>
    public static class Spliter
    {
        /// <summary>
        /// 消息体分割符
        /// </summary>
        public static string MessageBody = "peldeNex.IMEx.Message";
        /// <summary>
        /// 发送人分割符
        /// </summary>
        public static string Sender = "peldeNex.IMEx.Sender";
        /// <summary>
        /// 接收者分割符
        /// </summary>
        public static string Receiver = "peldeNex.IMEx.Receiver";
        /// <summary>
        /// TCP消息结束符（流中的消息以此分开）
        /// </summary>
        public static string End = "\0";
    }
}
