/*
 * Relays chat traffic over UDP: a background thread binds one socket to the configured address and
 * port, parses each datagram, and forwards it to clients. The client table maps each sender id to
 * the endpoint a datagram from it came from. The receive loop adds to it, Login refreshes it, Exit
 * removes from it, and every send method reads it to pick destinations. Incoming datagrams go
 * through DecryptMessage, while everything the server sends is plain UTF-8. The table and the
 * socket are shared between the receive thread and callers of the public send methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using peldeNex.Net.Event;
using peldeNex.Net.Entity;
using peldeNex.Net.Common;

namespace peldeNex.Net.UDP
{
    // 服务器可同时给多个客户端发送信息
    // 客户端只能向服务器发送消息，不能彼此之间发送
    public class Server
    {
        #region 定义变量
        /// <summary>
        /// Read by ReceiveLoop only when it starts, so SetIPAddress must be called before
        /// StartListen to take effect.
        /// </summary>
        string _ipAddress;
        int _port;
        Socket _socket;
        Thread _thread;
        /// <summary>
        /// Keyed by sender id as clients give it; the public property hands out, and can replace,
        /// this same dictionary.
        /// </summary>
        IDictionary<string, IPEndPoint> _clientList;
        public IDictionary<string, IPEndPoint> ClientList
        {
            get { return _clientList; }
            set { _clientList = value; }
        }
        #endregion
        #region 定义委托
        /// <summary>
        /// 接收出错的委托
        /// </summary>
        public delegate void ReceivedErrorHandler(ReceivedErrorEventArgs e);
        #endregion
        #region 定义事件
        /// <summary>
        /// 接收出错事件
        /// </summary>
        public event ReceivedErrorHandler OnReceivedError;
        #endregion

        /// <summary>
        /// Defaults to the first IPv4 address of the local host and port 8317. A host with no IPv4
        /// address makes the constructor throw.
        /// </summary>
        public Server() 
        {
            string hostName = Dns.GetHostName();
            IPHostEntry ipEntry = Dns.GetHostEntry(hostName);
            _ipAddress = Array.Find(ipEntry.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
            _port = 8317;

            _clientList = new Dictionary<string, IPEndPoint>();
        }

        #region SetIPAddress 设置IP地址
        /// <summary>
        /// 设置IP地址
        /// </summary>
        /// <param name="ipAddress">服务器IP地址</param>
        /// <param name="port">服务器端口</param>
        public void SetIPAddress(string ipAddress, int port)
        {
            // Stored as given; the string is parsed as an IP literal only when the receive thread
            // starts.
            _ipAddress = ipAddress;
            _port = port;
        }
        #endregion

        #region StartListen 开始监听
        /// <summary>
        /// 开始监听
        /// </summary>
        public void StartListen()
        {
            // Unlike the client, this returns without waiting for the bind, so a bind failure
            // shows up only as OnReceivedError from the receive thread.
            try
            {
                _thread = new Thread(ReceiveLoop);
                _thread.Start();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region StopListen 结束监听
        /// <summary>
        /// 停止监听
        /// </summary>
        public void StopListen()
        {
            if (_thread != null)
            {
                if (_socket != null)
                {
                    //未连接的UDP套接字关闭收发时会出错
                    try { _socket.Shutdown(SocketShutdown.Both); }
                    catch (SocketException) { }
                    _socket.Close();
                }
                _thread.Abort();
                // Closing the socket first lets the blocked ReceiveFrom fail out of the loop;
                // clearing this field makes a repeated StopListen a no-op.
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
            IPEndPoint iep = new IPEndPoint(IPAddress.Parse(_ipAddress), _port);
            try
            {
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                _socket.Bind(iep);

                while (true)
                {
                    byte[] buffer = new byte[65536];    //可容纳最大的数据报
                    // ReceiveFrom overwrites this with the sender's endpoint, which becomes that
                    // client's reply address.
                    EndPoint localEP = new IPEndPoint(iep.Address, iep.Port);

                    int receive = _socket.ReceiveFrom(buffer, ref localEP);
                    IPEndPoint fromEP = (IPEndPoint)localEP;

                    // DecryptMessage gets the whole 64 KB buffer, not just the received byte
                    // count; NUL characters are stripped from its result.
                    string message = Utility.DecryptMessage(buffer);
                    message = message.Replace("\0", string.Empty);

                    // A null result raises an error event, but the loop keeps running.
                    Message messageEntity = Utility.ResolveServerMessage(message);
                    //无法解析的消息（如私钥无法读取）通知后跳过
                    if (messageEntity == null)
                    {
                        if (OnReceivedError != null)
                            OnReceivedError(new ReceivedErrorEventArgs("无法解析的消息"));
                        continue;
                    }

                    // A sender's first datagram of any kind registers it, so a client that sends
                    // before logging in still gets broadcasts. A sender already in the table keeps
                    // its stored endpoint at this step.
                    if (!_clientList.Keys.Contains(messageEntity.Sender)) _clientList.Add(messageEntity.Sender, fromEP);

                    // Commands without a case here, such as Disconnect, only register the sender.
                    switch (messageEntity.Command)
                    {
                        case Command.Login:
                            #region
                            // The step above has already added any new sender, so for Login this
                            // refreshes the stored endpoint to the address the datagram came from.
                            if (!_clientList.Keys.Contains(messageEntity.Sender)) { _clientList.Add(messageEntity.Sender, fromEP); }
                            else { _clientList[messageEntity.Sender] = fromEP; }

                            // A receiver list limits the join notice to those ids, while an empty
                            // receiver sends it to every known client, the new member included.
                            // For example, a Login from alice with receiver "bob,carol" notifies
                            // only bob and carol.
                            if (!string.IsNullOrEmpty(messageEntity.Receiver))
                                MemberChanged(Command.Login, messageEntity.Sender, messageEntity.Receiver);
                            else
                                MemberChanged(Command.Login, messageEntity.Sender);
                            break;
                            #endregion

                        case Command.SendMsg:
                            #region
                            // An empty receiver broadcasts to all clients, sender included;
                            // otherwise only the named receiver gets the message.
                            if (string.IsNullOrEmpty(messageEntity.Receiver))
                            {
                                SendMessage(messageEntity.MessageBody, messageEntity.Sender);
                            }
                            else
                            {
                                SendMessage(messageEntity.MessageBody, messageEntity.Sender, messageEntity.Receiver);
                            }
                            break;
                            #endregion

                        case Command.Extension:
                            #region
                            if (string.IsNullOrEmpty(messageEntity.Receiver))
                            {
                                // Extension datagrams are forwarded with an empty sender section.
                                SendExtensionMessage(messageEntity.MessageBody);
                            }
                            else
                            {
                                SendExtensionMessage(messageEntity.MessageBody, messageEntity.Receiver);
                            }
                            break;
                            #endregion

                        case Command.Exit:
                            #region
                            // Removed before notifying, so a broadcast exit notice skips the
                            // leaving member.
                            if (_clientList.Keys.Contains(messageEntity.Sender)) _clientList.Remove(messageEntity.Sender);

                            if (!string.IsNullOrEmpty(messageEntity.Receiver))
                                MemberChanged(Command.Exit, messageEntity.Sender, messageEntity.Receiver);
                            else
                                MemberChanged(Command.Exit, messageEntity.Sender);
                            break;
                            #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed SendTo while forwarding, ends the loop, and
                // the server stops receiving until StartListen runs again.
                if (OnReceivedError != null)
                    OnReceivedError(new ReceivedErrorEventArgs(ex.Message));
            }
        }
        #endregion

        #region MemberChanged 成员发生变化
        /// <summary>
        /// 成员发生变化
        /// </summary>
        public void MemberChanged(string loginOrExit, string member)
        {
            // Builds the notice in plain UTF-8 with no receiver section and sends it to every
            // endpoint in the table. It needs the socket that ReceiveLoop creates.
            byte[] buffer = Encoding.UTF8.GetBytes(loginOrExit + Spliter.MessageBody + Spliter.Sender + member);

            foreach (string key in _clientList.Keys)
            {
                _socket.SendTo(buffer, _clientList[key]);
            }
        }

        /// <summary>
        /// 成员发生变化
        /// </summary>
        public void MemberChanged(string loginOrExit, string member, string receiver)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(loginOrExit + Spliter.MessageBody + Spliter.Sender + member);

            // The receiver is a comma-separated id list. In "bob,,carol" the empty middle id, like
            // any unknown id, is skipped.
            foreach (string key in receiver.Split(','))
            {
                IPEndPoint iep = GetEndPointByClientId(key);
                if (iep == null) continue;

                _socket.SendTo(buffer, iep);
            }
        }
        #endregion

        #region SendMessage 向某一成员发送消息
        /// <summary>
        /// 向某一成员发送消息
        /// </summary>
        public void SendMessage(string message, string sender, string receiver)
        {
            // An unknown receiver id drops the message silently.
            IPEndPoint iep = GetEndPointByClientId(receiver);
            if (iep == null) return;

            // The forwarded datagram keeps the command, body and sender but has no receiver
            // section.
            byte[] buffer = Encoding.UTF8.GetBytes(Command.SendMsg + Spliter.MessageBody + message + Spliter.Sender + sender);

            _socket.SendTo(buffer, iep);
        }
        #endregion

        #region SendMessage 向全部成员发送消息
        /// <summary>
        /// 向全部成员发送消息
        /// </summary>
        public void SendMessage(string message, string sender)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(Command.SendMsg + Spliter.MessageBody + message + Spliter.Sender + sender);

            // Every registered client, the original sender included, gets the same bytes.
            foreach (string key in _clientList.Keys)
            {
                _socket.SendTo(buffer, _clientList[key]);
            }
        }
        #endregion

        #region SendExtensionMessage 向全部成员发送扩展信息
        /// <summary>
        /// 向全部成员发送扩展信息
        /// </summary>
        void SendExtensionMessage(string message)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(Command.Extension + Spliter.MessageBody + message + Spliter.Sender);

            foreach (string key in _clientList.Keys)
            {
                _socket.SendTo(buffer, _clientList[key]);
            }
        }
        #endregion

        #region SendExtensionMessage 向某一成员发送扩展信息
        /// <summary>
        /// 向某一成员发送扩展信息
        /// </summary>
        void SendExtensionMessage(string message, string receiver)
        {
            // Same bytes as the broadcast form, sent to one id, or to no one if the id is unknown.
            byte[] buffer = Encoding.UTF8.GetBytes(Command.Extension + Spliter.MessageBody + message + Spliter.Sender);

            IPEndPoint iep = GetEndPointByClientId(receiver);
            if (iep == null) return;

            _socket.SendTo(buffer, iep);
        }
        #endregion

        #region GetEndPointByClientId
        /// <summary>
        /// Returns null for an id that is not in the table, so callers can skip unknown receivers
        /// without a KeyNotFoundException.
        /// </summary>
        IPEndPoint GetEndPointByClientId(string clientId)
        {
            if (!_clientList.Keys.Contains(clientId)) return null;
            return _clientList[clientId];
        }
        #endregion
    }
}
