// Stand-in for the product's user service (its own sign-in server, which cannot be had here):
// a small HTTP SOAP responder on 127.0.0.1 for the three calls the program makes.
//   UserServiceStub PORT MAXCLIENTS USER:PASSWORD [USER:PASSWORD ...]
// GetMaxClientCount answers MAXCLIENTS; UserExit records the user and prints "UserExit USER";
// ChangePassword checks the old password against the users given and keeps the new one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace UserServiceStub
{
    public static class Program
    {
        const string Ns = "http://tempuri.org/";

        public static void Main(string[] args)
        {
            int maxClients = int.Parse(args[1]);
            Dictionary<string, string> passwords = new Dictionary<string, string>();
            for (int i = 2; i < args.Length; i++)
            {
                string[] user = args[i].Split(new[] { ':' }, 2);
                passwords[user[0]] = user[1];
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("UserService listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                XmlDocument request = new XmlDocument();
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    request.LoadXml(reader.ReadToEnd());
                XmlNamespaceManager names = new XmlNamespaceManager(request.NameTable);
                names.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
                names.AddNamespace("t", Ns);
                XmlElement call = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Body/*", names);
                string result;
                switch (call.LocalName)
                {
                    case "GetMaxClientCount":
                        result = maxClients.ToString();
                        break;
                    case "UserExit":
                        result = null;
                        Console.WriteLine("UserExit " + Value(call, "userId", names));
                        break;
                    case "ChangePassword":
                        string userId = Value(call, "userId", names);
                        bool changed = passwords.ContainsKey(userId) && passwords[userId] == Value(call, "oldPassword", names);
                        if (changed)
                            passwords[userId] = Value(call, "newPassword", names);
                        result = changed ? "true" : "false";
                        Console.WriteLine("ChangePassword " + userId + " " + result);
                        break;
                    default:
                        context.Response.StatusCode = 500;
                        context.Response.Close();
                        continue;
                }
                string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + "<" + call.LocalName + "Response xmlns=\"" + Ns + "\">"
                    + (result == null ? "" : "<" + call.LocalName + "Result>" + result + "</" + call.LocalName + "Result>")
                    + "</" + call.LocalName + "Response></soap:Body></soap:Envelope>";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static string Value(XmlElement call, string name, XmlNamespaceManager names)
        {
            XmlNode node = call.SelectSingleNode("t:" + name, names);
            return node == null ? null : node.InnerText;
        }
    }
}
