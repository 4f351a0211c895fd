/*
 * Runs one chat client over UDP. A background thread opens a socket on a random local port and
 * turns each datagram from the server into events, while the send methods push commands to the
 * server from that same socket. SetServerAddress and StartListen must come first: every send
 * method returns early without a server address, and each writes to the socket that only the
 * receive thread creates. The server records the address each datagram came from, so its replies
 * reach the port this client listens on. All events are raised on the receive thread, and an
 * exception thrown by a handler ends the loop through its outer catch.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using peldeNex.Net.Event;
using peldeNex.Net.Entity;
using peldeNex.Net.Common;

namespace peldeNex.Net.UDP
{
    public class Client
    {
        #region 定义变量
        /// <summary>
        /// Local IPv4 address picked in the constructor; ReceiveLoop binds to it.
        /// </summary>
        string _ipAddress;
        /// <summary>
        /// ReceiveLoop replaces this with a random port before binding, so the starting value of
        /// 7138 is never the one bound.
        /// </summary>
        int _port = 7138;
        string _serverIPAddress;
        int _serverPort;
        /// <summary>
        /// Created and bound by the receive thread and also used by the send methods, so it stays
        /// null until StartListen has run.
        /// </summary>
        Socket _socket;
        Thread _thread;
        #endregion
        #region 定义委托
        /// <summary>
        /// 接收到消息的委托
        /// </summary>
        public delegate void ReceivedHandler(ReceivedEventArgs e);
        /// <summary>
        /// 成员发生变化的委托（有登录信息或者有成员退出聊天）
        /// </summary>
        public delegate void MemberChangedHandler(MemberChangedEventArgs e);
        /// <summary>
        /// 接收到扩展信息的委托
        /// </summary>
        public delegate void ExtensionReolveHandler(ExtensionResolveEventArgs e);
        /// <summary>
        /// 接收信息出错的委托
        /// </summary>
        public delegate void ReceivedErrorHandler(ReceivedErrorEventArgs e);
        #endregion

        #region 声明事件
        /// <summary>
        /// 接收到消息的事件
        /// </summary>
        public event ReceivedHandler OnMessageReceived;
        /// <summary>
        /// 成员发生变化的事件（有登录信息或者有成员退出聊天）
        /// </summary>
        public event MemberChangedHandler OnMemberChanged;
        /// <summary>
        /// 接收到扩展信息的事件
        /// </summary>
        public event ExtensionReolveHandler OnExtensionResolve;
        /// <summary>
        /// 接收消息出错的事件
        /// </summary>
        public event ReceivedErrorHandler OnReceivedError;
        #endregion

        /// <summary>
        /// Takes the first IPv4 address of the local host name. If the host has none, Array.Find
        /// gives null and ToString throws, so the constructor fails.
        /// </summary>
        public Client()
        {
            string hostName = Dns.GetHostName();
            IPHostEntry ipEntry = Dns.GetHostEntry(hostName);
            _ipAddress = Array.Find(ipEntry.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
        }

        #region 方法
        #region SetServerAddress 设置服务器IP地址
        /// <summary>
        /// 设置服务器IP地址
        /// </summary>
        /// <param name="ipAddress">服务器地址</param>
        /// <param name="port">服务器端口</param>
        public void SetServerAddress(string ipAddress, int port)
        {
            try
            {
                IPAddress.Parse(ipAddress);

                _serverIPAddress = ipAddress;
                _serverPort = port;
            }
            catch (Exception)
            {
                // Resolves the name and keeps its first IPv4 address. A name with no IPv4 address
                // makes this line throw out of the method.
                _serverIPAddress = Array.Find(Dns.GetHostEntry(ipAddress).AddressList, a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
                _serverPort = port;
            }
        }
        #endregion

        #region StartListen 开始监听
        /// <summary>
        /// 开始监听
        /// </summary>
        public void StartListen()
        {
            // Exceptions from creating or starting the thread are swallowed, so callers cannot
            // tell from this method whether listening began.
            try
            {
                _thread = new Thread(ReceiveLoop);
                // The wait that follows also ends once the thread has died, for example after a
                // bind error, so the call does not hang when binding fails.
                _thread.Start();
                //等端口绑定后才能登录和发送
                SpinWait.SpinUntil(() => (_socket != null && _socket.IsBound) || !_thread.IsAlive);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region StopListen 停止监听
        /// <summary>
        /// 停止监听
        /// </summary>
        public void StopListen()
        {
            // Does nothing if listening never started.
            if (_thread != null)
            {
                if (_socket != null)
                {
                    //未连接的UDP套接字关闭收发时会出错
                    try { _socket.Shutdown(SocketShutdown.Both); }
                    catch (SocketException) { }
                    // Closing the socket makes the blocked ReceiveFrom in ReceiveLoop throw, which
                    // can reach its outer catch and raise OnReceivedError.
                    _socket.Close();
                }
                _thread.Abort();
                // Clearing the field makes a second StopListen a no-op.
                _thread = null;
            }
        }
        #endregion

        #region ReceiveLoop 接收消息的循环
        /// <summary>
        /// 接收消息的循环
        /// </summary>
        void ReceiveLoop()
        {
            try
            {
                // Assigned before binding, so StartListen's wait sees a non-null socket that is
                // not yet bound and keeps spinning.
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                // Seeded with the current millisecond (0 to 999), so two clients started in the
                // same millisecond try the same port sequence.
                Random random = new Random(System.DateTime.Now.Millisecond);
                while (true)
                {
                    try
                    {
                        // Next(1, 65535) returns 1 through 65534, so port 0 and port 65535 are
                        // never tried.
                        _port = random.Next(1, 65535);
                        IPEndPoint localEP = new IPEndPoint(IPAddress.Parse(_ipAddress), _port);
                        _socket.Bind(localEP);
                        // Leaves the bind loop once a port is bound. Any socket error other than
                        // the two caught below goes to the outer catch and ends the thread.
                        break;
                    }
                    catch (SocketException ex) when (ex.SocketErrorCode == SocketError.AddressAlreadyInUse || ex.SocketErrorCode == SocketError.AccessDenied)
                    {
                        //端口被占用时换一个
                        _port = random.Next(1, 65535);
                        // Retries with another port; the loop has no attempt limit.
                        continue;
                    }
                }

                while (true)
                {
                    // A fresh 64 KB buffer for each datagram, large enough for any UDP payload.
                    byte[] buffer = new byte[65536];    //可容纳最大的数据报
                    EndPoint localEP = new IPEndPoint(IPAddress.Parse(_ipAddress), _port);

                    // ReceiveFrom overwrites localEP with the sender's address; the value passed
                    // in only gives the call an IPv4 endpoint to fill.
                    int receive = _socket.ReceiveFrom(buffer, ref localEP);
                    IPEndPoint fromEP = (IPEndPoint)localEP;

                    // Decodes only the received bytes as plain UTF-8, which matches the server,
                    // since it sends its replies unencrypted.
                    string message = Encoding.UTF8.GetString(buffer, 0, receive);
                    message = message.Replace("\0", string.Empty);

                    Message messageEntity = Utility.ResolveClientMessage(message);
                    // Datagrams that Utility cannot parse are dropped without raising any event.
                    if (messageEntity == null) continue;

                    // Commands with no case here, such as Disconnect, are ignored.
                    switch (messageEntity.Command)
                    {
                        case Command.SendMsg:
                            #region
                            if (OnMessageReceived != null)
                                OnMessageReceived(new ReceivedEventArgs(messageEntity.Sender, messageEntity.MessageBody));
                            break;
                            #endregion

                        case Command.Login:
                            #region
                            // Login and Exit share OnMemberChanged; the bool tells them apart,
                            // with true meaning a member joined.
                            if (OnMemberChanged != null)
                                OnMemberChanged(new MemberChangedEventArgs(true, messageEntity.Sender));
                            break;
                            #endregion

                        case Command.Exit:
                            #region
                            if (OnMemberChanged != null)
                                OnMemberChanged(new MemberChangedEventArgs(false, messageEntity.Sender));
                            break;
                            #endregion

                        case Command.Extension:
                            #region
                            // Only the body is passed on, because the server sends extension
                            // datagrams with an empty sender section.
                            if (OnExtensionResolve != null)
                                OnExtensionResolve(new ExtensionResolveEventArgs(messageEntity.MessageBody));
                            break;
                            #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached on any failure in binding, receiving, parsing or a handler. The loop
                // does not restart, so the client stops receiving until StartListen is called
                // again.
                if (OnReceivedError != null)
                    OnReceivedError(new ReceivedErrorEventArgs(ex.Message));
            }
        }
        #endregion

        #region Login 登录到服务器
        /// <summary>
        /// 登录到服务器
        /// </summary>
        /// <param name="member">登录者账号</param>
        public void Login(string member)
        {
            // Without a server address the call returns silently. With one, _socket must already
            // exist, so StartListen has to have run.
            if (_serverIPAddress == null) return;

            // Login sends an empty body, then the sender, then an empty receiver. On the server,
            // an empty receiver makes the join notice go to every known client, this one included.
            byte[] buffer = Utility.EncryptMessage(Command.Login + Spliter.MessageBody + Spliter.Sender + member + Spliter.Receiver);
            _socket.SendTo(buffer, new IPEndPoint(IPAddress.Parse(_serverIPAddress), _serverPort));
        }
        #endregion

        #region Exit 退出聊天
        /// <summary>
        /// 退出聊天
        /// </summary>
        /// <param name="member">退出成员账号</param>
        public void Exit(string member)
        {
            if (_serverIPAddress == null) return;

            // Same layout as Login. The server removes this member before notifying, so the
            // exiting client is not told of its own exit.
            byte[] buffer = Utility.EncryptMessage(Command.Exit + Spliter.MessageBody + Spliter.Sender + member + Spliter.Receiver);
            _socket.SendTo(buffer, new IPEndPoint(IPAddress.Parse(_serverIPAddress), _serverPort));
        }
        #endregion

        #region SendMessage 向某一成员发送消息
        /// <summary>
        /// 向某一成员发送消息
        /// </summary>
        /// <param name="message">消息内容</param>
        /// <param name="sender">发送者账号</param>
        /// <param name="receiver">接收者账号</param>
        public void SendMessage(string message, string sender, string receiver)
        {
            if (_serverIPAddress == null) return;

            // An empty receiver makes the server broadcast the text to every known client, sender
            // included. Otherwise it goes only to that member id, and an unknown id is dropped.
            byte[] buffer = Utility.EncryptMessage(Command.SendMsg + Spliter.MessageBody + message + Spliter.Sender + sender + Spliter.Receiver + receiver);
            _socket.SendTo(buffer, new IPEndPoint(IPAddress.Parse(_serverIPAddress), _serverPort));
        }
        #endregion

        #region SendExtensionMessage 向所有成员发送扩展消息
        /// <summary>
        /// 向所有成员发送扩展消息
        /// </summary>
        /// <param name="message">扩展消息</param>
        /// <param name="sender">发送者账号</param>
        /// <param name="receiver">接收者账号</param>
        public void SendExtensionMessage(string message, string sender, string receiver)
        {
            if (_serverIPAddress == null) return;

            // Routed like SendMessage: an empty receiver broadcasts, otherwise the server sends to
            // one member id. The server forwards only the body.
            byte[] buffer = Utility.EncryptMessage(Command.Extension + Spliter.MessageBody + message + Spliter.Sender + sender + Spliter.Receiver + receiver);
            _socket.SendTo(buffer, new IPEndPoint(IPAddress.Parse(_serverIPAddress), _serverPort));
        }
        #endregion
        #endregion
    }
}
