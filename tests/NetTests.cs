/*
 * Drives the TCP and UDP chat relays on loopback. A server and named clients write every event
 * they raise into a shared queue, and each assert polls that queue until the expected entry
 * appears, showing the queue in the failure message. The TCP test covers login notices, direct and
 * broadcast messages, extension messages, exit, a second login dropping the older socket, restart
 * and a silent close. The UDP test adds a malformed datagram, a receiver list and a long body, and
 * a last test checks the Utility parsing and coding helpers.
 */
using System.Linq;
using System;
using System.Collections.Concurrent;
using System.Threading;
using peldeNex.Net;
using Xunit;
using Tcp = peldeNex.Net.TCP;
using Udp = peldeNex.Net.UDP;

// Loopback only: the test run sits in a private network namespace.
public class NetTests
{
    /// <summary>
    /// Polls up to 100 times at 50 ms, about five seconds, then checks once more so the result
    /// reflects the final state.
    /// </summary>
    static bool Wait(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(50);
        return condition();
    }

    static Tcp.Client TcpClient(int port, ConcurrentQueue<string> log, string name)
    {
        Tcp.Client client = new Tcp.Client();
        // Each handler logs "name event detail", the exact strings the asserts search for.
        client.OnMessageReceived += e => log.Enqueue(name + " msg " + e.Sender + ":" + e.MessageBody);
        client.OnMemberChanged += e => log.Enqueue(name + (e.Login ? " login " : " exit ") + e.Member);
        client.OnExtensionResolve += e => log.Enqueue(name + " ext " + e.ExtensionMessage);
        client.OnServerDisconnect += () => log.Enqueue(name + " dropped");
        // Connect is retried until it succeeds, since the listener may not be accepting yet.
        Assert.True(Wait(() => client.Connect("127.0.0.1", port)));
        return client;
    }

    [Fact]
    public void TcpRelayCarriesLoginMessagesExtensionsAndExit()
    {
        ConcurrentQueue<string> log = new ConcurrentQueue<string>();
        Tcp.Server server = new Tcp.Server();
        server.ResetEndPoint("127.0.0.1", 18401);
        server.OnMemberChanged += e => log.Enqueue("server" + (e.Login ? " login " : " exit ") + e.Member);
        server.OnMessageReceived += e => log.Enqueue("server msg " + e.Sender + ":" + e.MessageBody);
        server.StartListener();
        // Gives the listener time to start accepting.
        Thread.Sleep(300);
        Tcp.Client a = TcpClient(18401, log, "a"), b = TcpClient(18401, log, "b");
        a.Login("a");
        // Waiting for a to appear in the server table before b logs in ensures a is there to hear
        // "login b".
        Assert.True(Wait(() => server.Clients.ContainsKey("a")), string.Join("; ", log));
        b.Login("b");
        Assert.True(Wait(() => log.Contains("a login b")), string.Join("; ", log));
        // Messages sent back to back arrive one by one, however the reads split them.
        a.SendMessage("hi", "a", "b");
        a.SendMessage("hi again", "a", "b");
        Assert.True(Wait(() => log.Contains("b msg a:hi") && log.Contains("b msg a:hi again")), string.Join("; ", log));
        // An empty receiver sends the message to every logged-in client.
        b.SendMessage("all", "b", "");
        Assert.True(Wait(() => log.Contains("a msg b:all")), string.Join("; ", log));
        a.SendExtensionMessage("x", "a", "b");
        Assert.True(Wait(() => log.Contains("b ext x")), string.Join("; ", log));
        b.Exit("b");
        // Exit is relayed to the other clients, raised on the server and removes the member from
        // the table.
        Assert.True(Wait(() => log.Contains("a exit b") && log.Contains("server exit b")), string.Join("; ", log));
        Assert.False(server.Clients.ContainsKey("b"));

        // A second login under a name already connected drops the first socket.
        Tcp.Client a2 = TcpClient(18401, log, "a2");
        a2.Login("a");
        Assert.True(Wait(() => log.Contains("a dropped")), string.Join("; ", log));
        // After Restart the server reports a third login as a: the first client, the duplicate
        // from a2, and this one.
        Assert.True(a2.Restart());
        Assert.True(Wait(() => log.Count(l => l == "server login a") == 3), string.Join("; ", log));
        a2.SendMessage("again", "a", "");
        Assert.True(Wait(() => log.Contains("server msg a:again")), string.Join("; ", log));
        a.Disconnect(); b.Disconnect(); a2.Disconnect();
        // A connection that closes without Exit is dropped from the table.
        Assert.True(Wait(() => !server.Clients.ContainsKey("a")), string.Join("; ", log));
        server.StopListener();
        // With the listener stopped, a new connection fails.
        Assert.False(new Tcp.Client().Connect("127.0.0.1", 18401));
    }

    [Fact]
    public void UdpRelayCarriesLoginMessagesExtensionsAndExit()
    {
        ConcurrentQueue<string> log = new ConcurrentQueue<string>();
        Udp.Server server = new Udp.Server();
        server.SetIPAddress("127.0.0.1", 18402);
        server.OnReceivedError += e => log.Enqueue("server error " + e.ErrorMsg);
        server.StartListen();
        Udp.Client[] clients = new Udp.Client[2];
        string[] names = { "c", "d" };
        for (int i = 0; i < 2; i++)
        {
            string name = names[i];
            clients[i] = new Udp.Client();
            clients[i].OnMessageReceived += e => log.Enqueue(name + " msg " + e.Sender + ":" + e.MessageBody);
            clients[i].OnMemberChanged += e => log.Enqueue(name + (e.Login ? " login " : " exit ") + e.Member);
            clients[i].OnExtensionResolve += e => log.Enqueue(name + " ext " + e.ExtensionMessage);
            clients[i].SetServerAddress("127.0.0.1", 18402);
            clients[i].StartListen();
            // Each client picks its port from a Random seeded with the millisecond.
            Thread.Sleep(100);
        }
        // Gives every listener time to bind before traffic starts.
        Thread.Sleep(1000);
        // A datagram that is no message is reported and skipped; the server goes on.
        Raw("junk");
        // The server reports the bad datagram through OnReceivedError and keeps receiving, as the
        // later logins show.
        Assert.True(Wait(() => log.Any(l => l.StartsWith("server error "))), string.Join("; ", log));
        clients[0].Login("c");
        Assert.True(Wait(() => server.ClientList.ContainsKey("c")), string.Join("; ", log));
        clients[1].Login("d");
        Assert.True(Wait(() => log.Contains("c login d")), string.Join("; ", log));
        clients[0].SendMessage("hi", "c", "d");
        Assert.True(Wait(() => log.Contains("d msg c:hi")), string.Join("; ", log));
        // The sender does not get its own direct message back.
        Assert.DoesNotContain("c msg c:hi", log);
        clients[1].SendMessage("all", "d", "");
        Assert.True(Wait(() => log.Contains("c msg d:all")), string.Join("; ", log));
        // A notice to a list of receivers skips a name that is not logged in.
        Raw("Login" + "peldeNex.IMEx.Message" + "peldeNex.IMEx.Sender" + "e" + "peldeNex.IMEx.Receiver" + "zz,c");
        Assert.True(Wait(() => log.Contains("c login e")), string.Join("; ", log));
        // A 600-character body must arrive whole as one message.
        string text = new string('x', 600);
        clients[0].SendMessage(text, "c", "d");
        Assert.True(Wait(() => log.Contains("d msg c:" + text)), string.Join("; ", log));
        clients[0].SendExtensionMessage("x", "c", "d");
        Assert.True(Wait(() => log.Contains("d ext x")), string.Join("; ", log));
        clients[1].Exit("d");
        Assert.True(Wait(() => log.Contains("c exit d")), string.Join("; ", log));
        Assert.False(server.ClientList.ContainsKey("d"));
        // Stopping all three listeners frees their ports.
        clients[0].StopListen(); clients[1].StopListen(); server.StopListen();
    }

    static void Raw(string message)
    {
        // The message is sent as UTF-8 from a short-lived socket straight to the server port.
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(message);
        using (System.Net.Sockets.UdpClient raw = new System.Net.Sockets.UdpClient())
            raw.Send(bytes, bytes.Length, "127.0.0.1", 18402);
    }

    [Fact]
    public void UtilityParsesAndCodesMessages()
    {
        // A client message is the command, a body marker, the body, a sender marker and the
        // sender.
        var client = Utility.ResolveClientMessage("SendMsg" + "peldeNex.IMEx.Message" + "body" + "peldeNex.IMEx.Sender" + "amy");
        Assert.Equal(new[] { "SendMsg", "body", "amy" }, new[] { client.Command, client.MessageBody, client.Sender });
        // With nothing between the markers the body is empty, and the receiver follows its own
        // marker at the end.
        var server = Utility.ResolveServerMessage("Login" + "peldeNex.IMEx.Message" + "peldeNex.IMEx.Sender" + "amy" + "peldeNex.IMEx.Receiver" + "bob");
        Assert.Equal(new[] { "Login", "", "amy", "bob" }, new[] { server.Command, server.MessageBody, server.Sender, server.Receiver });
        // Text without markers yields null rather than an exception.
        Assert.Null(Utility.ResolveServerMessage("no separators"));
        // A round trip must keep non-ASCII text intact.
        Assert.Equal("中文 text", Utility.DecryptMessage(Utility.EncryptMessage("中文 text")));
    }
}
