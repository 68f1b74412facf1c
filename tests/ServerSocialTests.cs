using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>
/// The social jobs against the game-server stand-in: a new character logged in through the client's own network
/// (ServerItemsTests.World), the feature's proxy and command registered as its module registers them; each job is
/// sent by the client code a click reaches and read from the client's managers. A second player, where a job needs
/// one, is a plain socket speaking the same framing.
/// </summary>
public class ServerSocialTests
{
    static void Gm(string line) => ServerItemsTests.Gm(line);

    /// <summary>A feature's proxies, commands and mediators registered as its module does; Dispose removes them.</summary>
    sealed class Module : IDisposable
    {
        readonly object[] parts;
        public Module(params object[] parts)
        {
            this.parts = parts;
            foreach (object p in parts)
                if (p is IProxy proxy) Facade.Instance.RegisterProxy(proxy);
                else if (p is IMediator mediator) Facade.Instance.RegisterMediator(mediator);
                else Facade.Instance.RegisterCommand(Name(p), (Type)p);
        }
        static string Name(object command) => (string)((Type)command).GetField("NAME").GetValue(null);
        public void Dispose()
        {
            foreach (object p in parts)
                if (p is IProxy proxy) Facade.Instance.RemoveProxy(proxy.ProxyName);
                else if (p is IMediator mediator) Facade.Instance.RemoveMediator(mediator.MediatorName);
                else Facade.Instance.RemoveCommand(Name(p));
        }
    }

    /// <summary>The tips the client asks its tips view to show (TipsManager's SHOP_TIPS notes), id and texts.</summary>
    internal sealed class Tips : Mediator
    {
        public readonly List<TipsResp> seen = new List<TipsResp>();
        public Tips() : base("ServerSocialTestsTips") { }
        public override IList<string> ListNotificationInterests() => new[] { TipsNotes.SHOW_TIPS };
        public override void HandleNotification(INotification n) => seen.Add(((TipsManager.TipShowData)n.Body).Data);
        public bool Saw(int id, string text) => seen.Any(t => t.tips_id == id && t.text_list.SequenceEqual(new[] { text }));
    }

    /// <summary>The bag as the game enters the world with it (GET_HERO_INFO -> ItemManager's stores).</summary>
    static ItemManager Bag()
    {
        ItemManager items = ManagerTemplate<ItemManager>.instance;
        items.Init();
        EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
        Pump(() => ItemManager.backpackInfo != null);
        return items;
    }

    internal static List<ChatData> Chat(SendChatMSG.ChatType channel) => ((ChatProxy)Facade.Instance.RetrieveProxy(ChatProxy.NAME)).GetChatListByType((int)channel);

    internal static void Say(SendChatMSG.ChatType channel, string text, long param = 0, List<long> items = null) =>
        Facade.Instance.SendNotification(ChatCommand.NAME, new SendChatMSG { msg = text, channel = (byte)channel, contentType = (byte)SendChatMSG.ContentType.Text, param = param, items = items }, ChatNotes.SEND_MSG_REQ);

    static bool Heard(OtherPlayer other, string text) => other.received.Any(r => r.Item1 == 61001 && (string)r.Item2["resp_chat_info"]["content"] == text);

    /// <summary>
    /// Chat (ChatCommand, as ChatMediator sends): a world line with an item link from the bag reaches the sender's world list
    /// and the other player with the item; a private line reaches only the one named.
    /// </summary>
    [Fact]
    public void ChatLinesAndItemLinksReachTheirChannel()
    {
        using (var w = new ServerItemsTests.World("Talker"))
        using (var other = new OtherPlayer(w.server.Port, "listener", "Listener"))
        using (new Module(new ChatProxy(), typeof(ChatCommand)))
        {
            ItemManager items = Bag();
            Gm("!goods 200011 1");
            Pump(() => items.SpecifyItemCount(200011) == 1);
            Say(SendChatMSG.ChatType.World, "for sale", items: new List<long> { items.BackpackList.First(i => i.miteminfo.goods_id == 200011).miteminfo.id });
            Pump(() => Chat(SendChatMSG.ChatType.World).Count == 1);
            var line = Chat(SendChatMSG.ChatType.World)[0].ChatInfo;
            Assert.Equal(("Talker", "for sale", 200011), (line.talk_player_name, line.content, line.item_infos.Single().item_type_id));
            Assert.Equal(200011, (int)other.Wait(61001)["resp_chat_info"]["item_infos"][0]["item_type_id"]);

            Say(SendChatMSG.ChatType.Private, "psst", other.id);
            Pump(() => Chat(SendChatMSG.ChatType.Private).Count == 1 && Heard(other, "psst"));
            Assert.Equal("Listener", Chat(SendChatMSG.ChatType.Private)[0].ChatInfo.to_player_name);
        }
    }

    /// <summary>
    /// Party: at level 10 (the team function, 31001) the other player's interaction panel's team button
    /// (PartyCommand -> PartyProxy.InviteTarget) creates a party and invites that player (13024, 13025); it agrees (13026).
    /// </summary>
    static void PartyWith(OtherPlayer other, string name)
    {
        PartyManager.instance.Init();
        Gm("!level 10");
        Pump(() => PlayerManager.instance.CheckOwnFunction(30));
        var menu = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/PlayerInteraction/PlayerInteractionPanel") as GameObject).GetComponent<PlayerInteractionView>();
        PlayerLoop.Run(2);
        menu.UpdateInteractionTempData(new PlayerAllInfo { id = other.id, nick_name = name });
        Assert.Equal("ok\n", Program.Execute("click " + Program.PathOf(menu.btnJoinParty.transform)));
        JObject invitation = other.Wait(13032);
        Assert.Equal(PlayerManager.me.nick_name, (string)invitation["teamer_name"]);
        other.Send(13026, new JObject { ["agree_or_reject"] = 1, ["team_id"] = invitation["team_id"] });
        Pump(() => PartyManager.instance.GetListMember().Count == 2 && PlayerManager.me.team_id > 0);
    }

    /// <summary>
    /// Party: the team button's party (PartyWith) has the hero as its leader and greets the joiner with the party tip
    /// (359, not a VIP tip); quitting (PARTY_QUIT_PARTY, 13031) empties the hero's member list and team id.
    /// </summary>
    [Fact]
    public void TheTeamButtonFormsAPartyAndQuittingLeavesIt()
    {
        var tips = new Tips();
        using (var w = new ServerItemsTests.World("Leader"))
        using (var other = new OtherPlayer(w.server.Port, "joiner", "Joiner"))
        using (new Module(new PartyProxy(), typeof(PartyCommand), tips))
        {
            PartyWith(other, "Joiner");
            Assert.Equal(PlayerManager.me.id, PartyManager.instance.GetLeaderInfo().id);
            Assert.True(tips.Saw(359, "Joiner"));
            Facade.Instance.SendNotification(PartyCommand.NAME, null, PartyNotes.PARTY_QUIT_PARTY);
            Pump(() => !PartyManager.instance.IsInParty() && PartyManager.instance.GetListMember().Count == 0 && PlayerManager.me.team_id == 0);
        }
    }

    /// <summary>
    /// Team chat: a line the other member says before the hero's chat opens comes with its history (ChatProxy asks 61003
    /// for the hero's team, PlayerManager.me.team_id), and the hero's team line reaches the other member.
    /// </summary>
    [Fact]
    public void TeamChatReachesTheMemberAndKeepsItsHistory()
    {
        using (var w = new ServerItemsTests.World("Captain"))
        using (var other = new OtherPlayer(w.server.Port, "member", "Member"))
        using (new Module(new PartyProxy(), typeof(PartyCommand)))
        {
            PartyWith(other, "Member");
            bool live = false;
            EventListener heard = args => live = true;
            ProtocolManager.instance.AddProtocolListent(61001, heard);
            other.Send(61001, new JObject { ["channel"] = 3, ["content"] = "gather at the gate" });
            Pump(() => live);
            ProtocolManager.instance.RemoveProtocolListent(61001, heard);
            using (new Module(new ChatProxy(), typeof(ChatCommand)))
            {
                Pump(() => Chat(SendChatMSG.ChatType.Team).Count == 1);
                var said = Chat(SendChatMSG.ChatType.Team)[0].ChatInfo;
                Assert.Equal(("Member", "gather at the gate"), (said.talk_player_name, said.content));
                Say(SendChatMSG.ChatType.Team, "on my way");
                Pump(() => Heard(other, "on my way"));
            }
        }
    }

    /// <summary>
    /// Mail (the stand-in's GM mail lines): MailManager's login request (GET_HERO_INFO -> 44000) lists a mail with a sword
    /// and a plain one, both unread; opening the plain one (MailProxy, 44001) reads it, taking the attachment (44005) moves
    /// the sword into the bag, and deleting both (44002) empties the mailbox.
    /// </summary>
    [Fact]
    public void MailIsReadItsGoodsTakenAndDeleted()
    {
        var proxy = new MailProxy();
        using (var w = new ServerItemsTests.World("Postman"))
        using (new Module(proxy))
        {
            MailManager.instance.Init();
            Gm("!mail 100011 1");
            Gm("!mail Welcome home");
            ItemManager items = Bag();
            Pump(() => MailManager.instance.mailResp != null && MailManager.instance.mailResp.total == 2);
            Assert.Equal(2, MailManager.instance.mailResp.unread);
            MailInfo goods = MailManager.instance.mailResp.list[0], plain = MailManager.instance.mailResp.list[1];
            Assert.Equal((100011, "Welcome home", 0), (goods.attachments.Single().gid, plain.content, plain.attachments.Length));

            proxy.openMail(new MailReadReq { mail_id = plain.id });
            Pump(() => MailManager.instance.mailResp.unread == 1);
            proxy.getAttachment(new BatchMailGetattachmentReq { mail_ids = new[] { goods.id } });
            Pump(() => items.SpecifyItemCount(100011) == 1 && MailManager.instance.mailResp.list[0].attachments.Length == 0);
            proxy.deleteMail(new MailDeleteReq { mail_id = new[] { goods.id, plain.id } });
            Pump(() => MailManager.instance.mailResp.total == 0);
        }
    }

    /// <summary>
    /// Friends: Social_NewProxy finds another character by part of its name (16000), adds it (16001; the list update 16006
    /// reaches SocialManager and the other player gets the 16005 notice), deletes it (16004), then blocks and unblocks it
    /// (61012/61014 -> the black list 61013).
    /// </summary>
    [Fact]
    public void FindAddListAndDeleteAFriend()
    {
        var proxy = new Social_NewProxy();
        using (var w = new ServerItemsTests.World("Friendly"))
        using (var other = new OtherPlayer(w.server.Port, "bobacc", "Bobby"))
        using (new Module(proxy))
        {
            SocialManager.instance.Init();
            var recommend = SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Recommend);
            proxy.LookForFriend("obb");
            Pump(() => recommend.Count == 1);
            FriendInfo bob = recommend[0];
            Assert.Equal(("Bobby", 1), (bob.name, (int)bob.status));

            proxy.addFriend(new FriendAddReq { ids = new[] { bob.id } });
            var friends = SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Friend);
            Pump(() => friends.Count == 1 && recommend.Count == 0);
            Assert.Equal(bob.id, friends[0].id);
            JObject notice = other.Wait(16005);
            Assert.Equal(("Friendly", 0), ((string)notice["name"], (int)notice["status"]));

            proxy.DelFriend(bob.id);
            Pump(() => friends.Count == 0);
            SocialManager.instance.AddPlayerToBlackList(bob.id);
            Pump(() => SocialManager.instance.IsInBlackList(bob.id));
            SocialManager.instance.RemovePlayerFromBlackList(bob.id);
            Pump(() => !SocialManager.instance.IsInBlackList(bob.id));
        }
    }

    /// <summary>
    /// Guild (GuildCommand, as the create page and the member page send): the founder's guild (40003) is founded with its
    /// tip; a player who applies (40009) reaches GuildManager's applicants (40015), is accepted (APPLY_PASS, 40007) and
    /// sees the notice the founder changes (40017 -> 40012).
    /// </summary>
    [Fact]
    public void FoundApproveAndChangeTheNotice()
    {
        var tips = new Tips();
        using (var w = new ServerItemsTests.World("Gmaster"))
        using (var other = new OtherPlayer(w.server.Port, "gjoiner", "Gjoiner"))
        using (new Module(new GuildProxy(), typeof(GuildCommand), tips))
        {
            GuildManager.instance.Init();
            Gm("!level 40");
            Gm("!money gold 500");
            Pump(() => PlayerManager.me.gold == 500);
            Facade.Instance.SendNotification(GuildCommand.NAME, "Hawks", GuildNotes.CREATE_GUILD);
            Pump(() => tips.seen.Any(t => t.tips_id == 1) && PlayerManager.me.guild_id > 0);   // create_guild_suc

            other.Send(40009, new JObject { ["gid"] = PlayerManager.me.guild_id });
            Pump(() => GuildManager.instance.appliedPlayerDict.ContainsKey(other.id));
            Assert.Equal("Gjoiner", GuildManager.instance.appliedPlayerDict[other.id].name);
            Facade.Instance.SendNotification(GuildCommand.NAME, new long[] { other.id }, "APPLY_PASS");
            Pump(() => other.received.Any(r => r.Item1 == 40012 && (string)r.Item2["info"]["name"] == "Hawks"));
            Facade.Instance.SendNotification(GuildCommand.NAME, "Hunt at dawn", "EDIT_GUILD_NOTICE");
            Pump(() => other.received.Any(r => r.Item1 == 40012 && (string)r.Item2["info"]["notice"] == "Hunt at dawn"));
        }
    }

    /// <summary>Records the bodies of one PureMVC notification.</summary>
    sealed class NoteRecorder : Mediator
    {
        readonly string note;
        public readonly List<object> bodies = new List<object>();
        public NoteRecorder(string note) : base("ServerSocialTestsRecorder") { this.note = note; }
        public override IList<string> ListNotificationInterests() => new[] { note };
        public override void HandleNotification(INotification n) => bodies.Add(n.Body);
    }

    /// <summary>
    /// Inspect: another player takes a weapon (GM goods) and wears it (15530); the equipment request CheckPlayerMediator
    /// sends on CHECKPLAYER_REQ_TARGET_DATA (CheckPlayerCommand -> 15511) brings that player's worn equipment into
    /// CHECKPLAYER_GET_EQUIP_LIST.
    /// </summary>
    [Fact]
    public void InspectingAPlayerListsItsWornGear()
    {
        var seen = new NoteRecorder(CheckPlayerNotes.CHECKPLAYER_GET_EQUIP_LIST);
        using (var w = new ServerItemsTests.World("Looker"))
        using (var other = new OtherPlayer(w.server.Port, "wearer", "Wearer"))
        using (new Module(new CheckPlayerProxy(), typeof(CheckPlayerCommand), seen))
        {
            other.Send(61002, new JObject { ["content"] = "!goods 200011 1" });
            other.Send(15530, new JObject { ["id"] = (long)other.Wait(15140)["goods_list"][0]["id"] });
            other.Wait(15141);
            // As CheckPlayerMediator.OnReqTargetData sends it.
            Facade.Instance.SendNotification(CheckPlayerCommand.NAME, new GoodsOtherPlayerGoodsReq { id = other.id }, CheckPlayerNotes.CHECKPLAYER_REQ_EQUIP_LIST);
            Pump(() => seen.bodies.Count == 1);
            Assert.Equal(200011, ((List<InvGameItem>)seen.bodies[0]).Single().miteminfo.goods_id);
        }
    }

    /// <summary>
    /// Rankings: the billboard's BILLBOARD_RANK (BillboardCommand -> BillboardProxy, 45001) for the all-heroes board lists
    /// every character the server knows, with the player's own rank.
    /// </summary>
    [Fact]
    public void RankingBoardsListTheKnownCharacters()
    {
        using (var w = new ServerItemsTests.World("Ranked"))
        using (var other = new OtherPlayer(w.server.Port, "mage", "Magus"))
        using (new Module(new BillboardProxy(), typeof(BillboardCommand)))
        {
            BillboardManager.instance.Init();
            BillboardManager.instance.nRandkPowerData = null;
            Facade.Instance.SendNotification(BillboardCommand.NAME, new RankPowerReq { type = 1, page = 1 }, BillboardNotes.BILLBOARD_RANK);
            Pump(() => BillboardManager.instance.nRandkPowerData != null);
            var all = BillboardManager.instance.nRandkPowerData;
            Assert.Contains(all.lists, r => r.name == "Magus" && r.career == 200);
            Assert.Equal("Ranked", all.lists.Single(r => r.rank == all.rank).name);
        }
    }

    /// <summary>
    /// Part boards through BillboardPanel: the skill board (a sub button, 7) puts another player, who raised two skills, above the hero
    /// (skill combat 5 to 3 or 4), and the guild board (201) puts the hero's guild, raised by its donation, above the other's.
    /// </summary>
    [Fact]
    public void BillboardPanelListsPartAndGuildBoardsInOrder()
    {
        using (var town = new WaysInTests.Town("boarder"))
        using (var other = new OtherPlayer(town.server.Port, "rival", "Rival"))
        {
            foreach (var line in new[] { "!level 20", "!money gold 100" })
                other.Send(61002, new JObject { ["content"] = line });
            other.Send(40003, new JObject { ["name"] = "Owls" });
            other.Send(14003, new JObject { ["skill_id"] = 20001 });
            other.Send(14003, new JObject { ["skill_id"] = 20002 });
            other.Wait(40003);
            GuildActivityTests.Found("!level 20");
            GuildActivityTests.Note("GUILD_DONATE", new DonateOBJ(1, 0));
            CrossBattleTests.Until(() => PlayerManager.me.donate > 0, "the donation");
            var panel = QuestJobsTests.Show<BillboardPanel>("UI/Prefab/Billboard/BillboardPanel");
            Func<string, string[]> board = column => CrossBattleTests.Until(() => panel.nTitleList[3].text == column && panel.grid.GetComponentsInChildren<BillboardBT>() is var rows && rows.Length == 2
                ? rows.Select(r => r.nName.text + " " + r.nZhanLi.text).ToArray() : null, column);
            CrossBattleTests.Click(panel.GetComponentsInChildren<SortSubSubTweens>().Single(b => b.nLab.text == "技能排行"));
            // the hero's career (the create page's) starts with three or four skills
            Assert.Equal(new[] { "Rival 5", "Hero" }, board("技能战力").Select(r => r.StartsWith("Hero ") ? "Hero" : r));
            CrossBattleTests.Click(panel.GetComponentsInChildren<SortSubBT>().Single(b => b.nTitleName.text == "公会排行").nBt);
            Assert.Equal(new[] { "Hawks 1", "Owls 1" }, board("人数"));
        }
    }

    /// <summary>
    /// The lucky boards through BillboardPanel: the hero draws once free, twice by diamonds and once by coin, another player once free,
    /// once by diamonds and ten at once by coin; the draws board (101) puts the other first, the diamonds board (102) the hero and
    /// the coin board (103) the other, each with its count.
    /// </summary>
    [Fact]
    public void LuckyBoardsRankTheDrawsByHowTheyWerePaid()
    {
        using (var town = new WaysInTests.Town("drawer"))
        using (var other = new OtherPlayer(town.server.Port, "gambler", "Gambler"))
        {
            foreach (var line in new[] { "!level 20", "!money gold 10", "!money coin 2000" })
                other.Send(61002, new JObject { ["content"] = line });
            foreach (int type in new[] { 1, 1, 2 })
                other.Send(13065, new JObject { ["type"] = type });
            CrossBattleTests.Gm("!level 20");
            CrossBattleTests.Gm("!money gold 20");
            CrossBattleTests.Until(() => PlayerManager.me.gold == 20, "the diamonds");
            for (int i = 0; i < 4; i++)
            {
                int gold = PlayerManager.me.gold, coin = (int)PlayerManager.me.coin;
                Facade.Instance.SendNotification(LuckyCommand.NAME, 1, LuckyNotes.LUCKY_REQ);
                CrossBattleTests.Until(() => i == 0 ? ManagerTemplate<LuckyManager>.instance.GetUsedLuckyTimes(1) == 1 : PlayerManager.me.gold < gold || PlayerManager.me.coin < coin, "draw " + i);
            }
            CrossBattleTests.Until(() => other.received.Count(r => r.Item1 == 13065) == 3, "the other's draws");
            Assert.All(other.received.Where(r => r.Item1 == 13065), r => Assert.Equal(0, (int)r.Item2["result"]));
            var panel = QuestJobsTests.Show<BillboardPanel>("UI/Prefab/Billboard/BillboardPanel");
            Action<string[]> shows = want => CrossBattleTests.Until(() => panel.grid.GetComponentsInChildren<BillboardBT>().Select(r => r.nName.text + " " + r.nZhanLi.text).SequenceEqual(want), string.Join(", ", want));
            CrossBattleTests.Click(panel.GetComponentsInChildren<SortSubBT>().Single(b => b.nTitleName.text == "寻宝排行").nBt);
            shows(new[] { "Gambler 12", "Hero 4" });
            CrossBattleTests.Click(panel.GetComponentsInChildren<SortSubSubTweens>().Single(b => b.nLab.text == "钻石寻宝"));
            shows(new[] { "Hero 2", "Gambler 1" });
            CrossBattleTests.Click(panel.GetComponentsInChildren<SortSubSubTweens>().Single(b => b.nLab.text == "金币寻宝"));
            shows(new[] { "Gambler 10", "Hero 1" });
        }
    }

    /// <summary>
    /// Invitation inbox: another player adds the hero as a friend; the 16005 notice lands in InstantMessageManager's inbox
    /// with its tip, and answering it there (INSTNATMESSAGE_REPLY_MSG -> Social_NewCommand -> 16001) adds that player
    /// back, which the list update (16006) brings into SocialManager's friend list.
    /// </summary>
    [Fact]
    public void FriendRequestInTheInboxIsAnsweredByAddingBack()
    {
        var tips = new Tips();
        using (var w = new ServerItemsTests.World("Popular"))
        using (var other = new OtherPlayer(w.server.Port, "fanacc", "Fan"))
        using (new Module(new Social_NewProxy(), typeof(Social_NewCommand), tips))
        {
            InstantMessageManager.instance.Init();
            SocialManager.instance.Init();
            other.Send(16001, new JObject { ["ids"] = new JArray(PlayerManager.me.id) });

            var inbox = InstantMessageManager.instance.messageList;
            Pump(() => inbox.Any(m => m.InstantMessageProtocol == 16005));
            InstantMessage request = inbox.Single(m => m.InstantMessageProtocol == 16005);
            Assert.Equal("Fan", ((FriendAddFriendNoticeResp)request.InstantMessageBody).name);
            Assert.True(tips.Saw(3044, "Fan"));   // "#1 wants to add you as a friend"

            EventManager.instance.DispatchEvent(EventManager.instance, "INSTNATMESSAGE_REPLY_MSG", request);
            var friends = SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Friend);
            Pump(() => friends.Count == 1);
            Assert.Equal(other.id, friends[0].id);
        }
    }

    /// <summary>Another player on a socket of its own, logged in and holding a new character.</summary>
    internal sealed class OtherPlayer : IDisposable
    {
        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly Thread reader;
        public readonly long id;
        public readonly ConcurrentQueue<System.Tuple<int, JObject>> received = new ConcurrentQueue<System.Tuple<int, JObject>>();

        public OtherPlayer(int port, string account, string name)
        {
            client = new TcpClient("127.0.0.1", port);
            stream = client.GetStream();
            reader = new Thread(() =>
            {
                try
                {
                    while (GameServer.Framing.Read(stream, out int code, out JObject body))
                        received.Enqueue(System.Tuple.Create(code, body));
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true };
            reader.Start();
            Send(10011, new JObject { ["platform"] = "zalmerio", ["account_name"] = account });
            string ticket = (string)Wait(10011)["ticket"];
            Send(10000, new JObject { ["account_name"] = account, ["ticket"] = ticket });
            Wait(10000);
            Send(10001, new JObject { ["sex"] = 1, ["career"] = 200, ["user_name"] = name });
            Wait(10004);
            Send(10007, new JObject());
            id = (long)Wait(10007)["role_list"][0]["user_id"];
        }

        public void Send(int code, JObject body)
        {
            byte[] bytes = GameServer.Framing.Write(code, 0, body);
            stream.Write(bytes, 0, bytes.Length);
        }

        public int Count(int code) => received.Count(r => r.Item1 == code);

        /// <summary>The latest packet of that code received so far (waiting for a first one).</summary>
        public JObject Last(int code)
        {
            Wait(code);
            return received.Where(r => r.Item1 == code).Select(r => r.Item2).Last();
        }

        public JObject Wait(int code)
        {
            JObject found = null;
            Pump(() =>
            {
                found = received.Where(r => r.Item1 == code).Select(r => r.Item2).FirstOrDefault();
                return found != null;
            });
            return found;
        }

        public void Dispose() => client.Close();
    }

    internal static void Pump(Func<bool> done)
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
