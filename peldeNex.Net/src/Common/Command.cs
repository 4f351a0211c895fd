/*
 * Holds the command names that open each datagram and that both receive loops switch on when
 * dispatching.
 */
namespace peldeNex.Net.Common
{
    public static class Command
    {
        public const string Login = "Login";
        public const string Extension = "Extension";
        public const string SendMsg = "SendMsg";
        public const string Disconnect = "Disconnect";
        public const string Exit = "Exit";
    }
}
