using System.Collections.Generic;
using JsonFx.Json;
using NetProtocol;
using PrireLin.Interfaces;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Xunit;

public class PluginsTests
{
    /// <summary>Takes the requests ProtocolManager hands on while the socket is not connected.</summary>
    class RecordingSender : IOfflineSender
    {
        public readonly List<KeyValuePair<int, object>> sent = new List<KeyValuePair<int, object>>();
        public bool IsConnecting() { return false; }
        public void Send(int code, object data) { sent.Add(new KeyValuePair<int, object>(code, data)); }
    }

    /// <summary>Records the notes the view hands it.</summary>
    class ListeningMediator : Mediator
    {
        public readonly List<string> heard = new List<string>();
        public ListeningMediator() : base("PluginsTests.ListeningMediator") { }
        public override IList<string> ListNotificationInterests() { return new List<string> { "LISTED" }; }
        public override void HandleNotification(INotification notification) { heard.Add(notification.Name + "/" + notification.Body + "/" + notification.Type); }
    }

    class CountingCommand : SimpleCommand
    {
        public static readonly List<CountingCommand> runs = new List<CountingCommand>();
        public override void Execute(INotification notification) { runs.Add(this); }
    }

    // The check-player job as CheckPlayerModule registers it: asking for a player's data reaches
    // CheckPlayerMediator, which sends two notes to CheckPlayerCommand, which has CheckPlayerProxy
    // send the two requests (here taken by the offline sender, as no socket is connected).
    [Fact]
    public void TargetDataNoteReachesMediatorThenCommandThenProxyRequests()
    {
        Facade facade = Facade.Instance;
        RecordingSender recorder = new RecordingSender();
        IOfflineSender before = ProtocolManager.instance.offlineSender;
        ProtocolManager.instance.offlineSender = recorder;
        facade.RegisterProxy(new CheckPlayerProxy());
        facade.RegisterMediator(new CheckPlayerMediator(null));
        facade.RegisterCommand(CheckPlayerCommand.NAME, typeof(CheckPlayerCommand));
        try
        {
            facade.SendNotification(CheckPlayerNotes.CHECKPLAYER_REQ_TARGET_DATA, 42L);

            Assert.Equal(2, recorder.sent.Count);
            Assert.Equal(13004, recorder.sent[0].Key);
            Assert.Equal(42L, ((PlayerGetOtherPlayerInfoReq)recorder.sent[0].Value).id);
            Assert.Equal(15511, recorder.sent[1].Key);
            Assert.Equal(42L, ((GoodsOtherPlayerGoodsReq)recorder.sent[1].Value).id);
        }
        finally
        {
            facade.RemoveProxy(CheckPlayerProxy.NAME);
            facade.RemoveMediator(CheckPlayerMediator.NAME);
            facade.RemoveCommand(CheckPlayerCommand.NAME);
            ProtocolManager.instance.offlineSender = before;
        }
    }

    [Fact]
    public void OnlyListedNotesReachMediatorAndEachNoteGetsANewCommand()
    {
        Facade facade = Facade.Instance;
        ListeningMediator mediator = new ListeningMediator();
        CountingCommand.runs.Clear();
        facade.RegisterMediator(mediator);
        facade.RegisterCommand("COUNT", typeof(CountingCommand));
        try
        {
            facade.SendNotification("NOT_LISTED", 1);
            facade.SendNotification("LISTED", 2, "t");
            facade.SendNotification("COUNT");
            facade.SendNotification("COUNT");
            Assert.Equal(new[] { "LISTED/2/t" }, mediator.heard);
            Assert.Equal(2, CountingCommand.runs.Count);
            Assert.NotSame(CountingCommand.runs[0], CountingCommand.runs[1]);
        }
        finally
        {
            facade.RemoveMediator(mediator.MediatorName);
            facade.RemoveCommand("COUNT");
        }
        facade.SendNotification("LISTED", 3);
        facade.SendNotification("COUNT");
        Assert.Single(mediator.heard);
        Assert.Equal(2, CountingCommand.runs.Count);
    }

    [Fact]
    public void ResponseRoundTripsByFieldName()
    {
        GoodsOtherPlayerGoodsResp resp = new GoodsOtherPlayerGoodsResp
        {
            id = 9000000000L,
            goods_list = new[]
            {
                new GoodsInfoList
                {
                    id = 5, goods_id = 110001, total = 3, bind = 1, strengthen = 200,
                    rand_property_list = new[] { new RandPropertyList { type = 1, key = 2, value = 3000000000L, is_best = 1 } },
                    special_effect = new[] { new EquipSpecialEffect { id = 7, args = new[] { 1, 2 } } },
                },
            },
        };
        string json = JsonWriter.Serialize(resp);
        Assert.Contains("\"goods_list\":[{\"id\":5,", json);

        GoodsOtherPlayerGoodsResp back = JsonReader.Deserialize<GoodsOtherPlayerGoodsResp>(json);
        Assert.Equal(9000000000L, back.id);
        GoodsInfoList item = back.goods_list[0];
        Assert.Equal(110001, item.goods_id);
        Assert.Equal((short)3, item.total);
        Assert.Equal((byte)200, item.strengthen);
        Assert.Equal(3000000000L, item.rand_property_list[0].value);
        Assert.Equal(new[] { 1, 2 }, item.special_effect[0].args);
        Assert.Null(item.effect_temp);
    }

    [Fact]
    public void MissingKeyLeavesDefaultAndStringsStayAsWritten()
    {
        GoodsOtherPlayerGoodsResp resp = (GoodsOtherPlayerGoodsResp)JsonReader.Deserialize("{\"id\":7}", typeof(GoodsOtherPlayerGoodsResp));
        Assert.Equal(7L, resp.id);
        Assert.Null(resp.goods_list);

        ServerListReq req = JsonReader.Deserialize<ServerListReq>("{\"version\":\"2020-01-02T03:04:05\",\"area_id\":3}");
        Assert.Equal("2020-01-02T03:04:05", req.version);
        Assert.Equal(3, req.area_id);
        Assert.Null(req.platform);
    }
}
