using System;
using System.Threading;
using Tcp = peldeNex.Net.TCP;
using Udp = peldeNex.Net.UDP;

// Runs the TCP relay and the UDP relay on loopback, each with two clients, and prints what
// every side receives.
class Program
{
    static void Main()
    {
        Console.WriteLine("== TCP");
        Tcp.Server server = new Tcp.Server();
        server.ResetEndPoint("127.0.0.1", 18317);
        server.OnMemberChanged += e => Console.WriteLine("server: " + e.Member + (e.Login ? " logged in" : " exited"));
        server.OnMessageReceived += e => Console.WriteLine("server: " + e.Sender + " sent " + e.MessageBody);
        server.StartListener();
        // Gives the listener time to start before the clients connect; the pauses after later
        // calls let each event print before the next step.
        Thread.Sleep(500);
        Tcp.Client alice = TcpClient("alice"), bob = TcpClient("bob");
        alice.Login("alice"); Thread.Sleep(300);
        bob.Login("bob"); Thread.Sleep(300);
        alice.SendMessage("hello bob", "alice", "bob"); Thread.Sleep(300);
        bob.SendMessage("hello all", "bob", ""); Thread.Sleep(300);
        alice.SendExtensionMessage("refresh", "alice", "bob"); Thread.Sleep(300);
        // Only bob logs out, and he does so while alice is still connected to hear of it.
        bob.Exit("bob"); Thread.Sleep(300);
        alice.Disconnect(); bob.Disconnect();
        // The server stops only after both clients have disconnected.
        server.StopListener();

        Console.WriteLine("== UDP");
        Udp.Server udpServer = new Udp.Server();
        udpServer.SetIPAddress("127.0.0.1", 18318);
        udpServer.StartListen();
        Udp.Client carol = UdpClient("carol"), dave = UdpClient("dave");
        Thread.Sleep(500);
        carol.Login("carol"); Thread.Sleep(300);
        dave.Login("dave"); Thread.Sleep(300);
        carol.SendMessage("hello dave", "carol", "dave"); Thread.Sleep(300);
        dave.SendMessage("hello all", "dave", ""); Thread.Sleep(300);
        carol.SendExtensionMessage("refresh", "carol", "dave"); Thread.Sleep(300);
        dave.Exit("dave"); Thread.Sleep(300);
        // The clients stop listening before the server does.
        carol.StopListen(); dave.StopListen(); udpServer.StopListen();
    }

    static Tcp.Client TcpClient(string name)
    {
        Tcp.Client client = new Tcp.Client();
        client.OnMessageReceived += e => Console.WriteLine(name + ": message from " + e.Sender + ": " + e.MessageBody);
        client.OnMemberChanged += e => Console.WriteLine(name + ": " + e.Member + (e.Login ? " logged in" : " exited"));
        client.OnExtensionResolve += e => Console.WriteLine(name + ": extension " + e.ExtensionMessage);
        client.OnServerDisconnect += () => Console.WriteLine(name + ": dropped by the server");
        // Handlers are attached before Connect, so events raised as soon as the connection exists
        // already find them.
        client.Connect("127.0.0.1", 18317);
        return client;
    }

    static Udp.Client UdpClient(string name)
    {
        // Unlike the TCP helper, this one attaches no server-disconnect handler.
        Udp.Client client = new Udp.Client();
        client.OnMessageReceived += e => Console.WriteLine(name + ": message from " + e.Sender + ": " + e.MessageBody);
        client.OnMemberChanged += e => Console.WriteLine(name + ": " + e.Member + (e.Login ? " logged in" : " exited"));
        client.OnExtensionResolve += e => Console.WriteLine(name + ": extension " + e.ExtensionMessage);
        client.SetServerAddress("127.0.0.1", 18318);
        client.StartListen();
        // Each client picks its port from a Random seeded with the millisecond.
        Thread.Sleep(100);
        return client;
    }
}
