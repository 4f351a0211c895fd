/*
 * Carries one parsed datagram as four strings: the command, the body, the sender id and the
 * receiver id. The receive loops fill it through the Utility parse helpers, then read it to decide
 * where a message goes.
 */
namespace peldeNex.Net.Entity
{
    public class Message
    {
        string _command;
        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }
        string _message;
        public string MessageBody
        {
            get { return _message; }
            set { _message = value; }
        }
        string _sender;
        public string Sender
        {
            get { return _sender; }
            set { _sender = value; }
        }
        string _receiver;
        public string Receiver
        {
            get { return _receiver; }
            set { _receiver = value; }
        }
    }
}
