/*
 * Event data for Client.OnExtensionResolve; it holds only the body of an extension frame, with no
 * sender.
 */
namespace peldeNex.Net.Event
{
    /// <summary>
    /// 扩展事件参数
    /// </summary>
    public class ExtensionResolveEventArgs
    {
        public readonly string ExtensionMessage;

        public ExtensionResolveEventArgs(string extensionMessage)
        {
            ExtensionMessage = extensionMessage;
        }
    }
}
