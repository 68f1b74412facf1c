using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using PureMVC.Patterns;
using Xunit;

public class SocialTests
{
    /// <summary>
    /// The chat job: a line sent through ChatCommand (as ChatMediator sends it) reaches ChatProxy,
    /// which writes a 61001 ChatReq; the server's 61001 ChatResp comes back into the proxy's
    /// channel list with an unread count.
    /// </summary>
    [Fact]
    public void ChatSendWritesRequestAndReplyLandsInChannelList()
    {
        ProtocolManager.instance.Init(typeof(Command).Assembly);
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        JObject chatBody = null;
        var server = new Thread(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                int code;
                JObject body;
                while (ReadFrame(stream, out code, out body))
                {
                    if (code != ChatProxy.CHAT_CODE)
                        continue;
                    chatBody = body;
                    var info = new JObject
                    {
                        ["channel"] = body["channel"],
                        ["content_type"] = body["content_type"],
                        ["content"] = body["content"],
                        ["talk_player_id"] = 77,
                        ["talk_player_name"] = "other",
                    };
                    byte[] reply = GameServer.Framing.Write(ChatProxy.CHAT_CODE, 0, new JObject { ["resp_chat_info"] = info });
                    stream.Write(reply, 0, reply.Length);
                    Thread.Sleep(300);
                    return;
                }
            }
        });
        server.Start();

        var proxy = new ChatProxy();
        try
        {
            SocketManager.instance.Connect("127.0.0.1", port);
            Pump(() => SocketManager.instance.IsConnected);
            Facade.Instance.RegisterCommand(ChatCommand.NAME, typeof(ChatCommand));
            Facade.Instance.RegisterProxy(proxy);

            var msg = new SendChatMSG { msg = "hello world", channel = (byte)SendChatMSG.ChatType.World, contentType = (byte)SendChatMSG.ContentType.Text };
            Facade.Instance.SendNotification(ChatCommand.NAME, msg, ChatNotes.SEND_MSG_REQ);

            Pump(() => proxy.GetChatListByType((int)SendChatMSG.ChatType.World).Count == 1);
        }
        finally
        {
            Facade.Instance.RemoveProxy(ChatProxy.NAME);
            Facade.Instance.RemoveCommand(ChatCommand.NAME);
            SocketManager.instance.Close(false);
            server.Join();
            listener.Stop();
        }

        Assert.Equal("hello world", (string)chatBody["content"]);
        Assert.Equal(1, (int)chatBody["channel"]);
        Assert.Equal(2, (int)chatBody["content_type"]);
        Assert.Equal(0, (int)chatBody["is_horn"]);

        ChatData line = proxy.GetChatListByType(0)[0];
        Assert.Equal("other", line.ChatInfo.talk_player_name);
        Assert.Equal(1, proxy.GetUnreadMessagesNum(1));
        proxy.ResetUnreadMessages(1);
        Assert.Equal(0, proxy.GetUnreadMessagesNum(1));
        Assert.Empty(proxy.GetChatListByType((int)SendChatMSG.ChatType.Guild));
    }

    /// <summary>Records the FLUSH_MSG batches ChatProxy hands to the views.</summary>
    class FlushRecorder : PureMVC.Patterns.Mediator
    {
        public readonly List<KeyValuePair<int, List<ChatData>>> batches = new List<KeyValuePair<int, List<ChatData>>>();
        public FlushRecorder() : base("SocialTestsFlushRecorder") { }
        public override IList<string> ListNotificationInterests() { return new List<string> { ChatNotes.FLUSH_MSG }; }
        public override void HandleNotification(INotification n) { batches.Add((KeyValuePair<int, List<ChatData>>)n.Body); }
    }

    /// <summary>
    /// Lines received between two flushes go out once, one batch per channel in arrival order, and
    /// the world and guild lists each keep their own lines.
    /// </summary>
    [Fact]
    public void FlushHandsEachChannelsNewLinesOutOnce()
    {
        ProtocolManager.instance.Init(typeof(Command).Assembly);
        var proxy = new ChatProxy();
        var recorder = new FlushRecorder();
        Facade.Instance.RegisterProxy(proxy);
        Facade.Instance.RegisterMediator(recorder);
        try
        {
            PrireLin.Net.Protocol.ICommand chat = ProtocolManager.instance.GetCommand(ChatProxy.CHAT_CODE);
            foreach (byte channel in new byte[] { 1, 2, 1 })
            {
                var resp = new ChatResp { resp_chat_info = new RespChatInfo { channel = channel, content = "c" + channel, talk_player_id = 9 } };
                chat.Notify(new object[] { 0, resp });
            }
            proxy.FlushChatMessage();
            proxy.FlushChatMessage();
        }
        finally
        {
            Facade.Instance.RemoveMediator("SocialTestsFlushRecorder");
            Facade.Instance.RemoveProxy(ChatProxy.NAME);
        }

        Assert.Equal(2, recorder.batches.Count);
        Assert.Equal(1, recorder.batches[0].Key);
        Assert.Equal(2, recorder.batches[0].Value.Count);
        Assert.Equal(2, recorder.batches[1].Key);
        Assert.Single(recorder.batches[1].Value);
        Assert.Equal(2, proxy.GetChatListByType(1).Count);
        Assert.Single(proxy.GetChatListByType(2));
        Assert.Equal(3, proxy.GetChatListByType(0).Count);
        Assert.Equal(3, proxy.GetUnreadMessagesNum(0));
    }

    static bool ReadFrame(System.IO.Stream stream, out int code, out JObject body)
    {
        return GameServer.Framing.Read(stream, out code, out body);
    }

    static void Pump(Func<bool> done)
    {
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
