using System.Collections.Generic;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using PureMVC.Patterns;
using Xunit;

public class SocialTests
{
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
}
