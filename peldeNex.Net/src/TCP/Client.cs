/*
 * Wraps one TCP connection to the chat server. Connect opens a socket to the host's first IPv4
 * address and starts a background worker. The worker reads \0-terminated frames, parses them with
 * Utility.ResolveClientMessage and turns each command into one of the public events. The send
 * methods build frames as command, MessageBody separator, body, Sender separator, sender, Receiver
 * separator, receiver and terminator, encode them through Utility.EncryptMessage and write them to
 * the same socket. Each send returns quietly while the socket is null, so Connect must succeed
 * first. Restart replays Connect and Login with the endpoint and member stored by earlier calls.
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
    /// TCP客户端封装
    /// </summary> 
    public class Client
    {
        /// <summary>
        /// 当前登录用户名称
        /// </summary>
        private string _member;
        /// <summary>
        /// IP地址
        /// </summary>
        private string _ipAddress;
        /// <summary>
        /// 端口号
        /// </summary>
        private int _port;
        /// <summary>
        /// 消息监听线程
        /// </summary>
        private BackgroundWorker _receiveListener;
        /// <summary>
        /// Socket通信对象
        /// </summary>
        private Socket _socket;

        /// <summary>
        /// 客户端收到消息
        /// </summary>
        public event ReceivedHandler OnMessageReceived;
        /// <summary>
        /// Every event except OnSentError is raised on the listener worker's thread, so handlers
        /// that touch UI must switch threads themselves; OnSentError is raised on the thread that
        /// called the send method.
        /// </summary>
        public event MemberChangedHandler OnMemberChanged;
        public event ExtensionReolveHandler OnExtensionResolve;
        public event ReceivedErrorHandler OnReceivedError;
        public event SentErrorHandler OnSentError;
        public event ServerDisconnectHandler OnServerDisconnect;
        public delegate void ReceivedHandler(ReceivedEventArgs e);
        public delegate void MemberChangedHandler(MemberChangedEventArgs e);
        public delegate void ExtensionReolveHandler(ExtensionResolveEventArgs e);
        public delegate void ReceivedErrorHandler(ReceivedErrorEventArgs e);
        public delegate void SentErrorHandler();
        public delegate void ServerDisconnectHandler();

        public Client()
        {

        }

        /// <summary>
        /// 连接到服务器
        /// </summary>
        /// <param name="ipAddress">IP地址</param>
        /// <param name="port">端口号</param>
        public bool Connect(string ipAddress, int port)
        {
            // The endpoint is stored before anything can fail, so Restart can retry it even after
            // a failed Connect.
            _ipAddress = ipAddress;
            _port = port;

            try
            {
                //实例化套接字(ipv4,面向流的套接字,tcp协议) 
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                //创建ip对象 
                IPEndPoint address = new IPEndPoint(Array.Find(Dns.GetHostEntry(ipAddress).AddressList, a => a.AddressFamily == AddressFamily.InterNetwork), port);

                //与远程主机建立连接 
                _socket.Connect(address);

                //开启线程监听公告 
                _receiveListener = new BackgroundWorker();
                // The listener starts only after the connection is made, and each Connect creates
                // a new worker with its own receive buffer.
                _receiveListener.DoWork += receiveListener_DoWork;
                _receiveListener.RunWorkerCompleted += receiveListener_RunWorkerCompleted;
                _receiveListener.RunWorkerAsync();

                // true means only that the TCP connection opened; no login has been sent yet, so
                // the caller still has to call Login.
                return true;
            }
            catch
            {
                // A failure in the DNS lookup, endpoint selection or connect closes the socket
                // just created and reports false without raising any event.
                _socket.Close();
                return false;
            }
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        public void Disconnect()
        {
            if (_socket == null) return;

            // Disconnect(false) rules out reuse, so a later Connect always creates a fresh socket;
            // closing also makes the listener's blocked Receive fail, so OnReceivedError may fire
            // after a deliberate disconnect.
            if (_socket.Connected) _socket.Disconnect(false);
            _socket.Close();
        }

        /// <summary>
        /// 向指定用户发送消息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="receiver"></param>
        public void SendMessage(string message, string sender, string receiver)
        {
            try
            {
                // A send before a successful Connect is ignored silently, without OnSentError.
                if (_socket == null) return;

                // Example: message "hi" from "alice" to "bob" becomes the SendMsg command,
                // MessageBody, "hi", Sender, "alice", Receiver, "bob" and a trailing \0; an empty
                // receiver makes the server relay to every other member.
                byte[] sendBytes = Utility.EncryptMessage(Command.SendMsg + Spliter.MessageBody + message + Spliter.Sender + sender + Spliter.Receiver + receiver + Spliter.End);
                // A frame longer than Consts.MAX_LENGTH bytes, terminator included, is dropped
                // with no event, so the caller cannot tell it was not sent.
                if (sendBytes.Length > Consts.MAX_LENGTH) return;
                //通过clientSocket发送消息 
                _socket.Send(sendBytes);
            }
            catch (Exception)
            {
                // Any exception while encoding or sending is reported only through OnSentError.
                if (OnSentError != null) OnSentError();
            }
        }

        /// <summary>
        /// 连上服务器后登录
        /// </summary>
        /// <param name="member"></param>
        public void Login(string member)
        {
            // The member is stored even when no socket exists, so a later Restart logs in under
            // this name.
            _member = member;
            try
            {
                if (_socket == null) return;

                // The body and receiver sections are empty; the empty receiver makes the server
                // announce the login to every other registered member. No length check is applied
                // here.
                byte[] sendBytes = Utility.EncryptMessage(Command.Login + Spliter.MessageBody + Spliter.Sender + member + Spliter.Receiver + Spliter.End);
                _socket.Send(sendBytes);
            }
            catch (Exception)
            {
                if (OnSentError != null) OnSentError();
            }
        }

        /// <summary>
        /// 用户注销
        /// </summary>
        /// <param name="member"></param>
        public void Exit(string member)
        {
            try
            {
                if (_socket == null) return;

                // Exit leaves the socket open and _member unchanged; the server only drops the
                // name from its table and announces the exit.
                byte[] sendBytes = Utility.EncryptMessage(Command.Exit + Spliter.MessageBody + Spliter.Sender + member + Spliter.Receiver + Spliter.End);
                _socket.Send(sendBytes);
            }
            catch (Exception)
            {
                if (OnSentError != null) OnSentError();
            }
        }

        /// <summary>
        /// 发送扩展消息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="receiver"></param>
        public void SendExtensionMessage(string message, string sender, string receiver)
        {
            try
            {
                if (_socket == null) return;

                // Same framing and size limit as SendMessage, but with the Extension command; the
                // server relays an extension frame without the sender's name.
                byte[] sendBytes = Utility.EncryptMessage(Command.Extension + Spliter.MessageBody + message + Spliter.Sender + sender + Spliter.Receiver + receiver + Spliter.End);
                if (sendBytes.Length > Consts.MAX_LENGTH) return;
                //通过clientSocket发送消息 
                _socket.Send(sendBytes);
            }
            catch (Exception)
            {
                if (OnSentError != null) OnSentError();
            }
        }

        /// <summary>
        /// 发送仅为测试的消息,不走解密方法
        /// </summary>
        /// <param name="message"></param>
        public void SendTestMessage(string message)
        {
            try
            {
                if (_socket == null) return;

                // The text goes out bare with only the terminator, so the server parses it to null
                // and dispatches nothing unless the text itself contains all three separators.
                byte[] sendBytes = Utility.EncryptMessage(message + Spliter.End);
                if (sendBytes.Length > Consts.MAX_LENGTH) return;
                //通过clientSocket发送消息 
                _socket.Send(sendBytes);
            }
            catch (Exception)
            {
                if (OnSentError != null) OnSentError();
            }
        }

        /// <summary>
        /// 重连接
        /// </summary>
        /// <returns></returns>
        public bool Restart()
        {
            // The old socket is closed first; the worker that read from it ends on its own, while
            // Connect starts a new one.
            Disconnect();
            if (!Connect(_ipAddress, _port)) return false;
            // Login runs only after a successful reconnect and uses the member from the last Login
            // call, which is null if Login was never called.
            Login(_member);
            return true;
        }

        /// <summary>
        /// 监听消息线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void receiveListener_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Bytes after a frame's terminator stay in this list for the next ReceiveMessage
                // call, so a frame split over several reads and several frames in one read are
                // both handled.
                List<byte> received = new List<byte>();    //存放服务器发送而未处理的数据 
                //发送的字符串 
                string str = Utility.ReceiveMessage(_socket, received);
                // A null string means the server closed the connection, which ends the loop
                // without raising OnReceivedError or OnServerDisconnect.
                while (str != null)
                {
                    // A frame that splits into fewer than three parts parses to null and is
                    // skipped.
                    var msg = Utility.ResolveClientMessage(str);
                    if (msg != null)
                    {
                        // A command other than these five is read and ignored.
                        switch (msg.Command)
                        {
                            case Command.SendMsg:
                                if (OnMessageReceived != null) OnMessageReceived(new ReceivedEventArgs(msg.Sender, msg.MessageBody));
                                break;
                            case Command.Login:
                                // Login and Exit frames from the server carry the member's name in
                                // the sender section and an empty body.
                                if (OnMemberChanged != null) OnMemberChanged(new MemberChangedEventArgs(true, msg.Sender));
                                break;
                            case Command.Disconnect:
                                // The server sends Disconnect just before closing this socket when
                                // the same member name logs in from another connection; the loop
                                // then ends when the next read returns null or fails.
                                if (OnServerDisconnect != null) OnServerDisconnect();
                                break;
                            case Command.Exit:
                                if (OnMemberChanged != null) OnMemberChanged(new MemberChangedEventArgs(false, msg.Sender));
                                break;
                            case Command.Extension:
                                // Only the body is passed on, since the server's extension frames
                                // have an empty sender.
                                if (OnExtensionResolve != null) OnExtensionResolve(new ExtensionResolveEventArgs(msg.MessageBody));
                                break;
                        }
                    }

                    str = Utility.ReceiveMessage(_socket, received);
                }
            }
            catch (Exception ex)
            {
                // A socket error ends this worker for good; it is not restarted here, and Restart
                // creates a new one.
                if (OnReceivedError != null) OnReceivedError(new ReceivedErrorEventArgs(ex.Message));
            }
        }

        private void receiveListener_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
    }
}
