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
    static bool Wait(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(50);
        return condition();
    }

    static Tcp.Client TcpClient(int port, ConcurrentQueue<string> log, string name)
    {
        Tcp.Client client = new Tcp.Client();
        client.OnMessageReceived += e => log.Enqueue(name + " msg " + e.Sender + ":" + e.MessageBody);
        client.OnMemberChanged += e => log.Enqueue(name + (e.Login ? " login " : " exit ") + e.Member);
        client.OnExtensionResolve += e => log.Enqueue(name + " ext " + e.ExtensionMessage);
        client.OnServerDisconnect += () => log.Enqueue(name + " dropped");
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
        Thread.Sleep(300);
        Tcp.Client a = TcpClient(18401, log, "a"), b = TcpClient(18401, log, "b");
        a.Login("a");
        Assert.True(Wait(() => server.Clients.ContainsKey("a")), string.Join("; ", log));
        b.Login("b");
        Assert.True(Wait(() => log.Contains("a login b")), string.Join("; ", log));
        a.SendMessage("hi", "a", "b");
        Assert.True(Wait(() => log.Contains("b msg a:hi")), string.Join("; ", log));
        b.SendMessage("all", "b", "");
        Assert.True(Wait(() => log.Contains("a msg b:all")), string.Join("; ", log));
        a.SendExtensionMessage("x", "a", "b");
        Assert.True(Wait(() => log.Contains("b ext x")), string.Join("; ", log));
        b.Exit("b");
        Assert.True(Wait(() => log.Contains("a exit b") && log.Contains("server exit b")), string.Join("; ", log));
        Assert.False(server.Clients.ContainsKey("b"));

        // A second login under a name already connected drops the first socket.
        Tcp.Client a2 = TcpClient(18401, log, "a2");
        a2.Login("a");
        Assert.True(Wait(() => log.Contains("a dropped")), string.Join("; ", log));
        Assert.True(a2.Restart());
        Assert.True(Wait(() => log.Count(l => l == "server login a") == 3), string.Join("; ", log));
        a2.SendMessage("again", "a", "");
        Assert.True(Wait(() => log.Contains("server msg a:again")), string.Join("; ", log));
        a.Disconnect(); b.Disconnect(); a2.Disconnect();
        server.StopListener();
        Assert.False(new Tcp.Client().Connect("127.0.0.1", 18401));
    }

    [Fact]
    public void UdpRelayCarriesLoginMessagesExtensionsAndExit()
    {
        ConcurrentQueue<string> log = new ConcurrentQueue<string>();
        Udp.Server server = new Udp.Server();
        server.SetIPAddress("127.0.0.1", 18402);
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
        Thread.Sleep(1000);
        clients[0].Login("c");
        Assert.True(Wait(() => server.ClientList.ContainsKey("c")), string.Join("; ", log));
        clients[1].Login("d");
        Assert.True(Wait(() => log.Contains("c login d")), string.Join("; ", log));
        clients[0].SendMessage("hi", "c", "d");
        Assert.True(Wait(() => log.Contains("d msg c:hi")), string.Join("; ", log));
        Assert.DoesNotContain("c msg c:hi", log);
        clients[1].SendMessage("all", "d", "");
        Assert.True(Wait(() => log.Contains("c msg d:all")), string.Join("; ", log));
        clients[0].SendExtensionMessage("x", "c", "d");
        Assert.True(Wait(() => log.Contains("d ext x")), string.Join("; ", log));
        clients[1].Exit("d");
        Assert.True(Wait(() => log.Contains("c exit d")), string.Join("; ", log));
        Assert.False(server.ClientList.ContainsKey("d"));
        clients[0].StopListen(); clients[1].StopListen(); server.StopListen();
    }

    [Fact]
    public void UtilityParsesAndCodesMessages()
    {
        var client = Utility.ResolveClientMessage("SendMsg" + "peldeNex.IMEx.Message" + "body" + "peldeNex.IMEx.Sender" + "amy");
        Assert.Equal(new[] { "SendMsg", "body", "amy" }, new[] { client.Command, client.MessageBody, client.Sender });
        var server = Utility.ResolveServerMessage("Login" + "peldeNex.IMEx.Message" + "peldeNex.IMEx.Sender" + "amy" + "peldeNex.IMEx.Receiver" + "bob");
        Assert.Equal(new[] { "Login", "", "amy", "bob" }, new[] { server.Command, server.MessageBody, server.Sender, server.Receiver });
        Assert.Null(Utility.ResolveServerMessage("no separators"));
        Assert.Equal("中文 text", Utility.DecryptMessage(Utility.EncryptMessage("中文 text")));
    }
}
