using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System.Threading;
using NetProtocol;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using PureMVC.Patterns;
using Xunit;

public class SocialTests
{
    /// <summary>
    /// The chat job: a line sent through ChatCommand (as ChatMediator sends it) reaches ChatProxy,
    /// which writes a 61001 ChatReq to the game-server stand-in; its 61001 ChatResp comes back
    /// into the proxy's channel list with an unread count.
    /// </summary>
    [Fact]
    public void ChatSendWritesRequestAndReplyLandsInChannelList()
    {
        ProtocolManager.instance.Init(typeof(Command).Assembly);
        var server = new GameServer.Server(new GameServer.Settings { port = 0 }, System.IO.TextWriter.Null);
        server.Start();
        var proxy = new ChatProxy();
        try
        {
            SocketManager.instance.Connect("127.0.0.1", server.Port);
            Pump(() => SocketManager.instance.IsConnected);
            ServerSocialTests.Login("chatter", "Chatter");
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
            server.Stop();
        }

        ChatData line = proxy.GetChatListByType(0)[0];
        Assert.Equal("hello world", line.ChatInfo.content);
        Assert.Equal(1, line.ChatInfo.channel);
        Assert.Equal(2, line.ChatInfo.content_type);
        Assert.Equal(0, line.ChatInfo.is_horn);
        Assert.Equal("Chatter", line.ChatInfo.talk_player_name);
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
