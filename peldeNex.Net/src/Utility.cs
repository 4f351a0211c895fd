/*
 * Holds the wire helpers shared by Client and Server. ReceiveMessage cuts the TCP byte stream into
 * \0-terminated UTF-8 frames, and the two Resolve methods split a frame on the Spliter separators
 * into a Message. Client frames carry body, sender and receiver sections and are parsed by
 * ResolveServerMessage. Server frames carry body and sender only and are parsed by
 * ResolveClientMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using peldeNex.Net.Entity;

namespace peldeNex.Net
{
    /// <summary>
    /// 解密工具类
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 公钥
        /// </summary>
        private static readonly string PublicKey = "<RSAKeyValue><Modulus>xLZ0W5Odu07I1zN/273e49X33IEFclanReFSHO+gBVlRmLJr5Me4ADN1fwkB3TrnXxGmD/OZuD8M0rFESgv7uFf1Mj4oHhLm1EQt0f4rzzXaazksSVlw5f87Z6CsFrHyptkRpnk0qke4nEhe3RqufGaulvXLsKYe41dvL2gf4aM=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// 解密消息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static string DecryptMessage(byte[] message)
        {
            // private.key is read from the current directory on every call; a missing or empty
            // file, a malformed key or any other failure yields an empty string, and otherwise the
            // result is the UTF-8 decoding of the given bytes.
            try
            {
                string privateKey = null;
                using (StreamReader reader = new StreamReader("private.key", Encoding.UTF8))
                {
                    privateKey = reader.ReadToEnd();
                }
                if (string.IsNullOrEmpty(privateKey)) return string.Empty;

                string result;
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(privateKey);
                    UTF8Encoding encoding = new UTF8Encoding();
                    result = encoding.GetString(message);
                }
                return result;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 加密消息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static byte[] EncryptMessage(string message)
        {
            // The result is the UTF-8 encoding of the message, the encoding the server's
            // ReceiveMessage decodes; a failure in FromXmlString is not caught here and reaches
            // the caller.
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(PublicKey);
                UTF8Encoding encoding = new UTF8Encoding();
                return encoding.GetBytes(message);
            }
        }

        /// <summary>
        /// 从TCP流中读取下一条以Spliter.End结尾的消息，连接关闭时返回null
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="received">已收到但未处理的字节</param>
        /// <returns></returns>
        internal static string ReceiveMessage(Socket socket, List<byte> received)
        {
            int end;
            // Reads in 1024-byte chunks until the buffer holds a zero byte, which is how the \0
            // terminator encodes in UTF-8, so message text containing \0 is cut at that point.
            while ((end = received.IndexOf(0)) < 0)
            {
                byte[] buffer = new byte[1024];
                int length = socket.Receive(buffer);
                // Receive returns 0 when the peer closes the connection, which is reported as
                // null, and the bytes of an unfinished frame are abandoned.
                if (length <= 0) return null;
                received.AddRange(new ArraySegment<byte>(buffer, 0, length));
            }
            // Example: with bytes h, i, 0, x buffered, end is 2, "hi" is returned and only x is
            // kept for the next call.
            string message = Encoding.UTF8.GetString(received.GetRange(0, end).ToArray());
            received.RemoveRange(0, end + 1);
            return message;
        }

        /// <summary>
        /// 根据接收到的字符串解析消息
        /// </summary>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public static Message ResolveClientMessage(string receiveData)
        {
            try
            {
                // Example: Login command, MessageBody, Sender, "bob" gives the command, an empty
                // body and "bob". Fewer than three parts throw on indexing and yield null, and
                // extra parts are ignored.
                var args = receiveData.Split(new string[] { Common.Spliter.MessageBody, Common.Spliter.Sender }, StringSplitOptions.None);
                Message msg = new Message
                {
                    Command = args[0],
                    MessageBody = args[1],
                    Sender = args[2]
                };

                return msg;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据接收到的字符串解析消息
        /// </summary>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public static Message ResolveServerMessage(string receiveData)
        {
            try
            {
                // Example: SendMsg command, MessageBody, "hi", Sender, "alice", Receiver, "bob"
                // gives the command, "hi", "alice" and "bob"; a frame missing any separator has
                // fewer than four parts and yields null.
                var args = receiveData.Split(new string[] { Common.Spliter.MessageBody, Common.Spliter.Sender, Common.Spliter.Receiver }, StringSplitOptions.None);
                Message msg = new Message
                {
                    Command = args[0],
                    MessageBody = args[1],
                    Sender = args[2],
                    Receiver = args[3]
                };

                return msg;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
