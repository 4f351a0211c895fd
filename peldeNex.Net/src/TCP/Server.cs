/*
 * Runs the chat server. A connection worker accepts TCP clients on one endpoint and starts a
 * separate worker per socket, which reads \0-terminated frames, parses them with
 * Utility.ResolveServerMessage and acts on the command. The Clients table maps member names to
 * sockets: Login adds or replaces an entry, and Exit or a closed connection removes it. Message
 * and extension frames are relayed to one named member or to all others. All connection workers
 * share Clients and do their table work and relaying under lock(Clients). Outgoing frames are
 * plain UTF-8 with only body and sender sections, matching the client's parser, and events fire on
 * worker threads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using peldeNex.Net.Common;
using peldeNex.Net.Event;

namespace peldeNex.Net.TCP
{
    /// <summary>
    /// TCP服务器封装
    /// </summary>
    public class Server
    {
        /// <summary>
        /// IP地址
        /// </summary>
        private string _ipAddress;
        /// <summary>
        /// 端口号
        /// </summary>
        private int _port;
        /// <summary>
        /// TCP监听对象
        /// </summary>
        private TcpListener _tcpListener;
        /// <summary>
        /// 连接监听线程
        /// </summary>
        private BackgroundWorker _connectListener;
        /// <summary>
        /// 消息监听线程
        /// </summary>
        private BackgroundWorker _receiveListener;

        /// <summary>
        /// 已连接的客户端
        /// </summary>
        public IDictionary<string, Socket> Clients;
        /// <summary>
        /// 接收客户端数据出现异常
        /// </summary>
        public event ReceivedErrorHandler OnReceivedError;
        /// <summary>
        /// 服务端收到消息
        /// </summary>
        public event ReceivedHandler OnMessageReceived;
        /// <summary>
        /// 客户端变动
        /// </summary>
        public event MemberChangedHandler OnMemberChanged;
        /// <summary>
        /// 调试
        /// </summary>
        public event DebugEventHandler OnDebug;
        /// <summary>
        /// 接收错误通知
        /// </summary>
        /// <param name="e"></param>
        public delegate void ReceivedErrorHandler(ReceivedErrorEventArgs e);
        /// <summary>
        /// 接收消息通知
        /// </summary>
        /// <param name="e"></param>
        public delegate void ReceivedHandler(ReceivedEventArgs e);
        public delegate void MemberChangedHandler(MemberChangedEventArgs e);
        /// <summary>
        /// 调试通知
        /// </summary>
        /// <param name="e"></param>
        public delegate void DebugEventHandler(DebugEventArgs e);

        public Server()
        {
            Clients = new Dictionary<string, Socket>();

            string HostName = Dns.GetHostName();                  //得到主机名
            IPHostEntry ipEntry = Dns.GetHostEntry(HostName);     //ip设置
            // The default address is the host's first IPv4 address; Array.Find returns null when
            // there is none, and the ToString call then throws from the constructor.
            _ipAddress = Array.Find(ipEntry.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork).ToString();     //ip设置(IPv4)
            // Port 8317 is used until ResetEndPoint changes it.
            _port = 8317;                                       //端口号
            // The connection worker is created once, so StartListener may run it only while it is
            // not busy; BackgroundWorker throws InvalidOperationException otherwise.
            _connectListener = new BackgroundWorker();
            _connectListener.DoWork += listenConnect_DoWork;
            _connectListener.RunWorkerCompleted += listenConnect_RunWorkerCompleted;
        }

        /// <summary>
        /// 重置网络端点
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        public void ResetEndPoint(string ipAddress, int port)
        {
            // The new endpoint takes effect only at the next StartListener, because
            // listenConnect_DoWork reads these fields when it starts; a running listener keeps the
            // old endpoint.
            _ipAddress = ipAddress;
            _port = port;
        }

        /// <summary>
        /// 启动连接监听
        /// </summary>
        public void StartListener()
        {


            _connectListener.RunWorkerAsync();
        }
        /// <summary>
        /// 关闭连接监听
        /// </summary>
        public void StopListener()
        {
            // Stopping makes the blocked AcceptSocket throw, which ends the accept loop through
            // its catch and raises OnReceivedError; connected clients and their workers keep
            // running.
            if (_tcpListener != null) _tcpListener.Stop();
        }

        /// <summary>
        /// 监听连接线程完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listenConnect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        /// <summary>
        /// 监听连接线程（只建立连接）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listenConnect_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // IPAddress.Parse accepts only a literal address, so a host name set through
                // ResetEndPoint fails here and is reported through OnReceivedError.
                _tcpListener = new TcpListener(new IPEndPoint(IPAddress.Parse(_ipAddress), _port));
                _tcpListener.Start();
                DebugLog("启动监听");
                // The loop has no exit condition; it ends only when Start, AcceptSocket or a
                // worker launch throws.
                while (true)
                {
                    //阻止当前线程直到挂起的连接请求可用 
                    Socket clientSocket = _tcpListener.AcceptSocket();

                    DebugLog("收到一个连接请求");

                    // A worker per connection lets a read on one socket block without holding up
                    // the others; the field keeps only the latest worker, and each socket travels
                    // to its worker as the argument.
                    _receiveListener = new BackgroundWorker();
                    _receiveListener.DoWork += receiveListener_DoWork;
                    _receiveListener.RunWorkerCompleted += receiveListener_RunWorkerCompleted;
                    _receiveListener.RunWorkerAsync(clientSocket);
                }
            }
            catch (Exception ex)
            {
                if (OnReceivedError != null) OnReceivedError(new ReceivedErrorEventArgs(ex.Message));
            }
        }

        /// <summary>
        /// 为连接的客户单开启线程监听消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void receiveListener_DoWork(object sender, DoWorkEventArgs e)
        {
            Socket socket = e.Argument as Socket;
            try
            {
                string endpoint = socket.RemoteEndPoint.ToString();
                //建立连接后,为连接的socket开启一个线程监听该socket传过来的数据 

                List<byte> received = new List<byte>();    //存放客户端发送而未处理的数据 

                //发送的字符串 
                string str = Utility.ReceiveMessage(socket, received);
                while (str != null)
                {
                    // A frame needs all three separators to give four parts; anything else parses
                    // to null and is skipped, though the lock is still taken.
                    var msg = Utility.ResolveServerMessage(str);
                    //各连接的线程共用客户端表
                    lock (Clients)
                    if (msg != null)
                    {
                        // Dispatch, including every relay Send to other sockets, runs while this
                        // thread holds lock(Clients), so connection workers handle their frames
                        // one at a time.
                        switch (msg.Command)
                        {
                            case Command.Login:
                                DebugLog(msg.Sender + "登录");

                                // On a duplicate name, the older socket gets a Disconnect frame
                                // and is closed, then the name points at the new socket. Example:
                                // alice logs in on A, then on B; A is closed, Clients["alice"]
                                // becomes B, and A's worker later finds no entry for A in finally,
                                // so no Exit is announced.
                                if (!Clients.Keys.Contains(msg.Sender))
                                {
                                    Clients.Add(msg.Sender, socket);
                                }
                                else
                                {
                                    //将已有连接断开
                                    DisconnectClient(Clients[msg.Sender]);
                                    //更新socket
                                    Clients[msg.Sender] = socket;
                                }

                                //判断通知给谁
                                if (!string.IsNullOrEmpty(msg.Receiver))
                                    MemberChanged(Command.Login, msg.Sender, msg.Receiver);
                                else
                                    MemberChanged(Command.Login, msg.Sender);

                                // The local event follows the network notifications; a client
                                // Login frame has an empty receiver, so the login normally goes to
                                // every other member.
                                if (OnMemberChanged != null) OnMemberChanged(new MemberChangedEventArgs(true, msg.Sender));
                                break;
                            // With a receiver, the message goes only to that name if it is
                            // registered and is otherwise dropped silently; with no receiver it
                            // goes to every registered member except the sender. The sender name
                            // is taken from the frame as sent.
                            case Command.SendMsg:
                                DebugLog(msg.Sender + "发送了一条消息给" + msg.Receiver);
                                //判断发给谁
                                if (!string.IsNullOrEmpty(msg.Receiver))
                                    SendMessage(msg.MessageBody, msg.Sender, msg.Receiver);
                                else
                                    SendMessage(msg.MessageBody, msg.Sender);

                                // Raised for relayed and dropped messages alike, since the relay
                                // result is not checked.
                                if (OnMessageReceived != null) OnMessageReceived(new ReceivedEventArgs(msg.Sender, msg.MessageBody));
                                break;
                            // Extension frames are relayed like messages, but the relayed frame
                            // has an empty sender, and they raise OnMessageReceived locally too.
                            case Command.Extension:
                                DebugLog(msg.Sender + "发送了一条扩展消息");
                                //判断发给谁
                                if (!string.IsNullOrEmpty(msg.Receiver))
                                    SendExtensionMessage(msg.MessageBody, msg.Sender, msg.Receiver);
                                else
                                    SendExtensionMessage(msg.MessageBody, msg.Sender);

                                if (OnMessageReceived != null) OnMessageReceived(new ReceivedEventArgs(msg.Sender, msg.MessageBody));
                                break;
                            // Exit removes the name no matter which socket sent it and leaves this
                            // socket open, so its worker keeps reading and the same connection may
                            // log in again.
                            case Command.Exit:
                                DebugLog(msg.Sender + "注销");

                                if (Clients.Keys.Contains(msg.Sender))
                                    Clients.Remove(msg.Sender);

                                //判断通知给谁
                                if (!string.IsNullOrEmpty(msg.Receiver))
                                    MemberChanged(Command.Exit, msg.Sender, msg.Receiver);
                                else
                                    MemberChanged(Command.Exit, msg.Sender);

                                if (OnMemberChanged != null) OnMemberChanged(new MemberChangedEventArgs(false, msg.Sender));
                                break;
                        }
                    }

                    str = Utility.ReceiveMessage(socket, received);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a reset connection, is reported here before the finally
                // block cleans up.
                if (OnReceivedError != null) OnReceivedError(new ReceivedErrorEventArgs(ex.Message));
            }
            finally
            {
                //连接断开: 关闭socket, 仍以该socket登记的成员注销并通知
                string member = null;
                // Cleanup runs however the loop ended: a name still pointing at this socket is
                // removed and its exit announced, while names already removed by Exit or taken
                // over by a newer login are not announced twice.
                lock (Clients)
                {
                    // If the socket was registered under several names, only the last one met in
                    // the enumeration is removed.
                    foreach (var client in Clients)
                        if (client.Value == socket) member = client.Key;
                    if (member != null)
                    {
                        Clients.Remove(member);
                        MemberChanged(Command.Exit, member);
                    }
                }
                // The event is raised after the lock is released, unlike the events raised during
                // dispatch.
                if (member != null && OnMemberChanged != null) OnMemberChanged(new MemberChangedEventArgs(false, member));
                // Closing here also covers sockets that never logged in.
                socket.Close();
            }
        }

        /// <summary>
        /// 接收消息线程完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void receiveListener_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }


        /// <summary>
        /// 断开连接的Socket
        /// </summary>
        /// <param name="socket"></param>
        private void DisconnectClient(Socket socket)
        {
            try
            {
                // The frame has an empty body and sender; failures are ignored because the socket
                // may already be dead.
                byte[] sendBytes = Encoding.UTF8.GetBytes(Command.Disconnect + Spliter.MessageBody + Spliter.Sender + Spliter.End);
                socket.Send(sendBytes);
                socket.Disconnect(false);
                socket.Close();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 客户端变动后全体通知
        /// </summary>
        /// <param name="loginOrExit"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        private void MemberChanged(string loginOrExit, string member)
        {
            // Callers hold lock(Clients) while this enumerates it. Example: an Exit for bob
            // reaches every other member as the Exit command with bob in the sender section.
            byte[] sendBytes = Encoding.UTF8.GetBytes(loginOrExit + Spliter.MessageBody + Spliter.Sender + member + Spliter.End);
            foreach (var key in Clients.Keys)
            {
                try
                {
                    // The member itself is skipped, and a failed Send to one socket is swallowed
                    // so the rest still get the notice.
                    if (key == member) continue;
                    Clients[key].Send(sendBytes);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// 客户端变动后通知通知消息接收方
        /// </summary>
        /// <param name="loginOrExit"></param>
        /// <param name="member"></param>
        /// <param name="receiver"></param>
        /// <returns></returns>
        private void MemberChanged(string loginOrExit, string member, string receiver)
        {
            // Only the named receiver is told, and nothing is sent if that name is not registered.
            try
            {
                //检查接收者是否已经连接
                if (!Clients.Keys.Contains(receiver)) return;

                //编码
                byte[] sendBytes = Encoding.UTF8.GetBytes(loginOrExit + Spliter.MessageBody + Spliter.Sender + member + Spliter.End);
                //发送
                Clients[receiver].Send(sendBytes);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 消息发送
        /// </summary>
        /// <param name="message"></param>
        /// <param name="receiver"></param>
        /// <returns></returns>
        private void SendMessage(string message, string sender, string receiver)
        {
            // The relayed frame has no receiver section, matching Utility.ResolveClientMessage,
            // which splits on body and sender only; an unregistered receiver means the message is
            // dropped.
            try
            {
                //检查接收者是否已经连接
                if (!Clients.Keys.Contains(receiver)) return;
                //编码
                byte[] sendBytes = Encoding.UTF8.GetBytes(Command.SendMsg + Spliter.MessageBody + message + Spliter.Sender + sender + Spliter.End);
                //发送
                Clients[receiver].Send(sendBytes);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 消息群发
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private void SendMessage(string message, string sender)
        {
            //编码
            byte[] sendBytes = Encoding.UTF8.GetBytes(Command.SendMsg + Spliter.MessageBody + message + Spliter.Sender + sender + Spliter.End);
            // Every member except the sender gets the frame; per-socket failures are swallowed so
            // one dead connection does not stop the broadcast.
            foreach (var key in Clients.Keys)
            {
                try
                {
                    if (key == sender) continue;
                    Clients[key].Send(sendBytes);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// 扩展消息群发
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private void SendExtensionMessage(string message, string sender)
        {

            //编码
            byte[] sendBytes = Encoding.UTF8.GetBytes(Command.Extension + Spliter.MessageBody + message + Spliter.Sender + Spliter.End);
            // The sender section is left empty, so clients receive the extension without its
            // origin; the sender is still skipped by name.
            foreach (var key in Clients.Keys)
            {
                try
                {
                    if (key == sender) continue;
                    Clients[key].Send(sendBytes);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// 扩展消息发送
        /// </summary>
        /// <param name="message"></param>
        /// <param name="receiver"></param>
        /// <returns></returns>
        private void SendExtensionMessage(string message, string sender, string receiver)
        {
            // Delivered only when the receiver is registered; as in the broadcast, the frame
            // carries no sender name.
            try
            {
                //检查接收者是否已经连接
                if (!Clients.Keys.Contains(receiver)) return;
                //编码
                byte[] sendBytes = Encoding.UTF8.GetBytes(Command.Extension + Spliter.MessageBody + message + Spliter.Sender + Spliter.End);
                //发送
                Clients[receiver].Send(sendBytes);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Log
        /// </summary>
        /// <param name="text"></param>
        private void DebugLog(string text)
        {
            // Handlers run on whichever worker thread logged the text.
            if (OnDebug != null)
                OnDebug(new DebugEventArgs(text));
        }
    }
}
