/*
 * Event data for a member change, with Login true for a login and false for an exit or lost
 * connection.
 */
using System;

namespace peldeNex.Net.Event
{
    /// <summary>
    /// 成员变动事件参数
    /// </summary>
    public class MemberChangedEventArgs : EventArgs
    {
        public readonly bool Login;
        public readonly string Member;

        public MemberChangedEventArgs(bool login, string member)
        {
            Login = login;
            Member = member;
        }
    }
}
