namespace peldeNex.Net.Common
{
    public static class Command
    {
        public static string Login = "Login";
        public static string Extension = "Extension";
        public static string SendMsg = "SendMsg";
        public static string Disconnect = "Disconnect";
        public static string Exit = "Exit";
    }
}
