/*
 * Checks the packet protocol and socket layer against GameServer.Framing: packages are checked
 * byte by byte, a framed reply is decoded and sent to listeners, and a loopback TCP server answers
 * a real request. Listeners live in the static ProtocolManager registry, so each test removes the
 * ones it added in a finally block.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using PrireLin.Net.Sockets;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Init runs before every lookup, so each test works in any order; 10030 is the server-list
    /// command used throughout.
    /// </summary>
    static Command ServerListCommand()
    {
        ProtocolManager.instance.Init(typeof(Command).Assembly);
        return (Command)ProtocolManager.instance.GetCommand(10030);
    }

    /// <summary>
    /// Reads four bytes as a big-endian int; for example 00 00 27 2E gives 0x272E, which is 10030.
    /// </summary>
    static int BigEndianInt(byte[] b, int at)
    {
        return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
    }

    [Fact]
    public void HeaderFieldsAreBigEndian()
    {
        byte[] bytes = ServerListCommand().BuildPackage(new ServerListReq { platform = "p" });
        // The first header field holds the length of the whole package, header included.
        Assert.Equal(bytes.Length, BigEndianInt(bytes, 0));
        // Bytes four to seven hold the command code 10030 in big-endian order.
        Assert.Equal(new byte[] { 0x00, 0x00, 0x27, 0x2E }, new[] { bytes[4], bytes[5], bytes[6], bytes[7] });
        Assert.True(BigEndianInt(bytes, 8) > 0);
        // A null body gives a package that is only the header.
        byte[] empty = ServerListCommand().BuildPackage(null);
        Assert.Equal(PackageIn.HEADER_SIZE, BigEndianInt(empty, 0));
        Assert.Equal(PackageIn.HEADER_SIZE, empty.Length);
    }

    [Fact]
    public void ErrorCodeReachesArgsZeroAndRemovedListenerIsNotCalled()
    {
        Command command = ServerListCommand();
        // Framing.Write builds the reply a server would send, here with error code 7 and page 2.
        byte[] reply = GameServer.Framing.Write(10030, 7, new JObject { ["page"] = 2, ["server_list"] = new JArray() });
        var package = new PackageIn(reply, 0, reply.Length);
        object resp = command.ReadPackage(package);

        object[] seen = null;
        int removedCalls = 0;
        EventListener kept = args => seen = args;
        EventListener removed = args => removedCalls++;
        ProtocolManager.AddListener(10030, kept);
        ProtocolManager.AddListener(10030, removed);
        // Removing the second listener before Notify checks that removal works, so removedCalls
        // must stay zero.
        ProtocolManager.RemoveListener(10030, removed);
        try
        {
            // The error code goes first and the decoded response second, which is the order the
            // assertions expect.
            command.Notify(new object[] { package.errCode, resp });
        }
        finally
        {
            ProtocolManager.RemoveListener(10030, kept);
        }

        Assert.IsType<int>(seen[0]);
        Assert.Equal(7, (int)seen[0]);
        Assert.Equal(2, ((ServerListResp)seen[1]).page);
        Assert.Equal(0, removedCalls);
    }

    [Fact]
    public void SocketSendsRequestAndDeliversReplyOnUpdate()
    {
        ProtocolManager.instance.Init(typeof(Command).Assembly);
        // Port 0 lets the OS pick a free port, which is then read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        string serverSawPlatform = null;
        var server = new Thread(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                int code;
                JObject body;
                if (!GameServer.Framing.Read(stream, out code, out body))
                    return;
                serverSawPlatform = (string)body["platform"];
                byte[] reply = GameServer.Framing.Write(code, 0, new JObject { ["page"] = 4, ["server_list"] = new JArray() });
                stream.Write(reply, 0, reply.Length);
                // Keeps the connection open for a short time so the client can read the reply
                // before the socket closes.
                Thread.Sleep(500);
            }
        });
        server.Start();

        object[] seen = null;
        EventListener onList = args => seen = args;
        ProtocolManager.AddListener(10030, onList);
        try
        {
            SocketManager.instance.Connect("127.0.0.1", port);
            Pump(() => SocketManager.instance.IsConnected);
            SocketManager.instance.SendMessage(10030, new ServerListReq { platform = "zalmerio" });
            Pump(() => seen != null);
        }
        finally
        {
            ProtocolManager.RemoveListener(10030, onList);
            SocketManager.instance.Close(false);
            server.Join();
            listener.Stop();
        }

        Assert.Equal("zalmerio", serverSawPlatform);
        Assert.Equal(0, (int)seen[0]);
        Assert.Equal(4, ((ServerListResp)seen[1]).page);
        Assert.True(TimeManager.instance.CurPackageInTime > 0);
    }

    static void Pump(Func<bool> done)
    {
        // Updates both managers every 10 ms for up to five seconds, then fails if the condition
        // still does not hold.
        DateTime until = DateTime.UtcNow.AddSeconds(5);
        while (!done() && DateTime.UtcNow < until)
        {
            SocketManager.instance.Update();
            ProtocolManager.instance.Update();
            Thread.Sleep(10);
        }
        Assert.True(done());
    }
}
