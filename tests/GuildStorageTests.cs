using System;
using System.Linq;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>
/// The guild storage (job 8) against the game-server stand-in: a founder logged in through the client's
/// own network (ServerItemsTests.World) has GuildStorageView open as GuildView's storage tab loads it;
/// its requests go out as GuildMediator's item tips and GuildProxy send them, and the replies land in
/// GuildManager and the page. Another member is a second socket (ServerSocialTests.OtherPlayer).
/// </summary>
public class GuildStorageTests
{
    static void Pump(ServerItemsTests.World w, Func<bool> done) => ServerItemsTests.Pump(done, w.Log);

    static void Gm(ServerItemsTests.World w, string line)
    {
        ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = line });
        Pump(w, () => w.Log().Contains("\"content\":\"" + line + "\""));
    }

    // A founder whose GuildManager has the (empty) storage, with the bag loaded, and a second character in the guild.
    static GuildManager FoundWithMember(ServerItemsTests.World w, ServerSocialTests.OtherPlayer other, out ItemManager items)
    {
        items = ServerItemsTests.EnterWithBag(w);
        Facade.Instance.RegisterProxy(new GuildProxy());
        var guild = GuildActivityTests.FoundAGuild(w, "!level 40");
        Pump(w, () => guild.guildStorageGoods != null);
        other.Send(40009, new JObject { ["gid"] = PlayerManager.me.guild_id });
        other.Wait(40009);
        ProtocolManager.instance.SendMessage(40007, new MemberManageReq { type = 2, pids = new[] { other.id } });
        other.Wait(40012);
        return guild;
    }

    static void Leave()
    {
        Facade.Instance.RemoveProxy(GuildProxy.NAME);
        ServerItemsTests.LeaveBag();
    }

    // The contribution (PlayerProperty index 63) last pushed to the other member.
    static int? Contribution(ServerSocialTests.OtherPlayer o) =>
        (int?)o.received.Where(r => r.Item1 == 13018).Select(r => r.Item2["change_list"].FirstOrDefault(c => (int)c["index"] == 63)).LastOrDefault(c => c != null)?["data"];

    static GuildProxy Proxy => Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;

    static GuildStorageItemSlot[] Shown(GuildStorageView view) =>
        view.grid.GetComponentsInChildren<GuildStorageItemSlot>().Where(s => s.gameObject.activeSelf && s.slotItem != null).ToArray();

    /// <summary>
    /// The storage page's donate panel lists the bag's donatable sword (GoodscfgTbl guildDonateReward 20);
    /// donating it (40080, as the tips' donate sends it) takes it out of the bag into the storage page and
    /// gives 20 contribution; the other member sees it come (40067 op 2). Its price is donatePrice 30: the
    /// other member, with none, is refused with the tip the client shows (567, 30 more); after a diamond
    /// donation (40005, +30) it takes it (40068) into its bag for 30, and it leaves the founder's page (op 4).
    /// </summary>
    [Fact]
    public void DonatedSwordGoesFromTheBagToTheStoragePageAndAnotherMemberBuysIt()
    {
        using (var w = new ServerItemsTests.World("Keeper"))
        using (var other = new ServerSocialTests.OtherPlayer(w.server.Port, "keepmate", "Keepmate"))
        {
            try
            {
                var guild = FoundWithMember(w, other, out var items);
                Gm(w, "!goods 300011 1");
                Pump(w, () => items.SpecifyItemCount(300011) == 1);
                var view = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/Guild/Page/storage/GuildStorage") as GameObject).GetComponent<GuildStorageView>();
                PlayerLoop.Run(2);

                Assert.Equal("ok\n", Program.Execute("click " + Program.PathOf(view.backPackBtn.transform)));
                CommonItemSlot listed = null;
                Pump(w, () => (listed = view.DonateGoodsGrid.GetComponentsInChildren<CommonItemSlot>().FirstOrDefault(s => s.gameObject.activeSelf)) != null);
                Assert.Equal(300011, listed.Item.itemcfg.id);
                ProtocolManager.instance.SendMessage(40080, new GuildStorageDonateReq { id = (int)listed.Item.miteminfo.id });
                Pump(w, () => guild.guildStorageGoods.Count == 1 && PlayerManager.me.donate == 20 && Shown(view).Length == 1);
                Assert.Equal(0, items.SpecifyItemCount(300011));
                Assert.Equal(300011, Shown(view).Single().slotItem.itemcfg.id);
                var stored = guild.guildStorageGoods.Single();
                Assert.Equal("Keeper", stored.player_name);
                Assert.Equal(2, (int)other.Last(40067)["op"]);
                Assert.False(guild.CanExchangeByCurrency(listed.Item.itemcfg, stored));

                other.Send(40068, new JObject { ["id"] = stored.goods.id });
                var refused = other.Wait(61002);
                Assert.Equal((567, "30"), ((int)refused["tips_id"], (string)refused["text_list"].Single()));
                other.Send(61002, new JObject { ["content"] = "!money gold 10" });
                other.Send(40005, new JObject { ["type"] = 2, ["amount"] = 0 });
                Pump(w, () => Contribution(other) == 30);
                other.Send(40068, new JObject { ["id"] = stored.goods.id });
                Pump(w, () => guild.guildStorageGoods.Count == 0 && Shown(view).Length == 0);
                Pump(w, () => Contribution(other) == 0);
                var bought = other.Wait(15140)["goods_list"].Single();
                Assert.Equal((stored.goods.id, 300011L), ((long)bought["id"], (long)bought["goods_id"]));
            }
            finally
            {
                Leave();
            }
        }
    }

    /// <summary>
    /// Discarding (GuildProxy.DiscardGuildStorageItem, 40069): the master's discard of what a member donated removes it
    /// from the master's storage and every member's (40067 op 4).
    /// </summary>
    [Fact]
    public void TheMasterDiscardsFromTheStorage()
    {
        using (var w = new ServerItemsTests.World("Warden"))
        using (var other = new ServerSocialTests.OtherPlayer(w.server.Port, "wardmate", "Wardmate"))
        {
            try
            {
                var guild = FoundWithMember(w, other, out _);
                other.Send(61002, new JObject { ["content"] = "!goods 300021 1" });
                long id = (long)other.Wait(15140)["goods_list"].Single()["id"];
                other.Send(40080, new JObject { ["id"] = id });
                Pump(w, () => guild.guildStorageGoods.Count == 1);
                Proxy.DiscardGuildStorageItem(guild.guildStorageGoods.Single().goods.id);
                Pump(w, () => guild.guildStorageGoods.Count == 0 && other.Count(40067) == 2);
                Assert.Equal(4, (int)other.Last(40067)["op"]);
            }
            finally
            {
                Leave();
            }
        }
    }
}
