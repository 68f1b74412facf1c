using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>
/// The social and activity jobs against the game-server stand-in (GameServer.Server in-process):
/// the client's own socket logs in with its own requests, then each feature's manager or proxy
/// sends what the game sends, and the stand-in's reply lands in the client's state. A second
/// player, where a job needs one, is a plain socket speaking the same framing.
/// </summary>
public class ServerSocialTests : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly GameServer.Server server;

    public ServerSocialTests()
    {
        server = StartServer(log);
    }

    /// <summary>The client's protocol layer, a plain engine and a stand-in server on a free port, connected.</summary>
    internal static GameServer.Server StartServer(StringWriter log)
    {
        ProtocolManager.instance.Init(typeof(Command).Assembly);
        if (PrireLin.ZALMERIOBaseEngine.instance == null)
        {
            // ServerInfoConfig's static set-up reads the game's Engine once per process: let it
            // see one (disabled, so the start-up does not begin), then tick on a plain engine.
            Engine config = new GameObject("Engine").AddComponent<Engine>();
            config.enabled = false;
            config.iosType = IOSType.test;
            ServerInfoType unused = ServerInfoConfig.CurConfig;
            UnityEngine.Object.DestroyImmediate(config.gameObject);
            new GameObject("Engine").AddComponent<PrireLin.ZALMERIOBaseEngine>();
        }
        var server = new GameServer.Server(new GameServer.Settings { port = 0 }, log);
        server.Start();
        SocketManager.instance.Connect("127.0.0.1", server.Port);
        Pump(() => SocketManager.instance.IsConnected);
        return server;
    }

    public void Dispose()
    {
        SocketManager.instance.Close(false);
        server.Stop();
        PlayerLoop.Reset();
    }

    /// <summary>
    /// Entering the world: GET_HERO_INFO makes the PK-mode and social managers ask for the mode list (13011) and the
    /// tracking time (16010); changing the mode as PlayerInfoMenuGroup does (PKModeCommand, 13012) moves the current mode.
    /// </summary>
    [Fact]
    public void EnteringTheWorldFillsModesAndAModeChanges()
    {
        Login("walker", "Walker");
        PKModeManager.instance.Init();
        SocialManager.instance.Init();
        Facade.Instance.RegisterProxy(new PKModeProxy());
        Facade.Instance.RegisterCommand(PKModeCommand.NAME, typeof(PKModeCommand));
        try
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
            Pump(() => PKModeManager.instance.pkmodeList.Count > 0 && SocialManager.instance.nFriendTrackingTime != null);
            Assert.Equal(new byte[] { 1, 2, 3, 10 }, PKModeManager.instance.pkmodeList.Select(m => m.no).ToArray());
            Assert.Equal(1, PKModeManager.instance.CurrentMode);

            Facade.Instance.SendNotification(PKModeCommand.NAME, new PlayerChangeModeReq { new_mode = 10 }, PKModeNotes.PKMODE_CHANGE_MODE);
            Pump(() => PKModeManager.instance.CurrentMode == 10);
        }
        finally
        {
            Facade.Instance.RemoveCommand(PKModeCommand.NAME);
            Facade.Instance.RemoveProxy(PKModeProxy.NAME);
            SocialManager.instance.Dispose();
            PKModeManager.instance.Dispose();
        }
    }

    static void Gm(string line) => Facade.Instance.SendNotification(ChatCommand.NAME, line, ChatNotes.SENT_GM);

    static ChatProxy ChatRegistered()
    {
        var proxy = new ChatProxy();
        Facade.Instance.RegisterCommand(ChatCommand.NAME, typeof(ChatCommand));
        Facade.Instance.RegisterProxy(proxy);
        return proxy;
    }

    static void ChatRemoved()
    {
        Facade.Instance.RemoveProxy(ChatProxy.NAME);
        Facade.Instance.RemoveCommand(ChatCommand.NAME);
    }

    static void Say(SendChatMSG.ChatType channel, string text, long param = 0, System.Collections.Generic.List<long> items = null) =>
        Facade.Instance.SendNotification(ChatCommand.NAME, new SendChatMSG { msg = text, channel = (byte)channel, contentType = (byte)SendChatMSG.ContentType.Text, param = param, items = items }, ChatNotes.SEND_MSG_REQ);

    /// <summary>
    /// Chat (ChatCommand, as ChatMediator sends): a world line with an item link from the bag reaches the sender's world list
    /// and the other player with the item; a private line reaches only the one named; without a party the team channel is refused.
    /// </summary>
    [Fact]
    public void ChatLinesAndItemLinksReachTheirChannel()
    {
        Login("talker", "Talker");
        using (var other = new OtherPlayer(server.Port, "listener", "Listener"))
        {
            var proxy = ChatRegistered();
            object[] bag = null;
            EventListener onBag = a => bag = a;
            ProtocolManager.AddListener(15140, onBag);
            try
            {
                Gm("!goods 200011 1");
                Pump(() => bag != null);
                long sword = ((GoodsPlayerGoodsUpdateResp)bag[1]).goods_list.Single().id;
                Say(SendChatMSG.ChatType.World, "for sale", items: new System.Collections.Generic.List<long> { sword });
                Pump(() => proxy.GetChatListByType((int)SendChatMSG.ChatType.World).Count == 1);
                var line = proxy.GetChatListByType((int)SendChatMSG.ChatType.World)[0].ChatInfo;
                Assert.Equal(("Talker", "for sale", 200011), (line.talk_player_name, line.content, line.item_infos.Single().item_type_id));
                Assert.Equal(200011, (int)other.Wait(61001)["resp_chat_info"]["item_infos"][0]["item_type_id"]);

                Say(SendChatMSG.ChatType.Private, "psst", other.id);
                Pump(() => proxy.GetChatListByType((int)SendChatMSG.ChatType.Private).Count == 1);
                Assert.Equal("Listener", proxy.GetChatListByType((int)SendChatMSG.ChatType.Private)[0].ChatInfo.to_player_name);
                Pump(() => other.received.Any(r => r.Item1 == 61001 && (string)r.Item2["resp_chat_info"]["content"] == "psst"));
                Say(SendChatMSG.ChatType.Team, "anyone?");
                Say(SendChatMSG.ChatType.World, "done");
                Pump(() => proxy.GetChatListByType((int)SendChatMSG.ChatType.World).Count == 2);
                Assert.Empty(proxy.GetChatListByType((int)SendChatMSG.ChatType.Team));
            }
            finally
            {
                ProtocolManager.RemoveListener(15140, onBag);
                ChatRemoved();
            }
        }
    }

    /// <summary>
    /// Team chat: joining a party pushes the hero's team id (PlayerManager.me.team_id, which the chat's team channel needs);
    /// a line said in the party before the chat opens comes with its history (ChatProxy asks 61003 for the team), and the
    /// hero's team line reaches the other member.
    /// </summary>
    [Fact]
    public void TeamChatReachesTheMemberAndKeepsItsHistory()
    {
        Login("member", "Member");
        using (var other = new OtherPlayer(server.Port, "captain", "Captain"))
        {
            PlayerManager.instance.Init();
            try
            {
                PlayerManager.instance.getPlayerInfo();
                Pump(() => PlayerManager.me != null && PlayerManager.me.nick_name == "Member");
                object[] invited = null;
                EventListener onInvite = a => invited = a;
                ProtocolManager.AddListener(13032, onInvite);
                other.Send(13024, new JObject());
                other.Send(13025, new JObject { ["player_id"] = PlayerManager.me.id });
                other.Send(61001, new JObject { ["channel"] = 3, ["content"] = "gather at the gate" });
                Pump(() => invited != null);
                ProtocolManager.RemoveListener(13032, onInvite);
                new PartyProxy().ReplyInvite(new PlayerRespondInviteReq { agree_or_reject = 1, team_id = ((PlayerInvoteInfoResp)invited[1]).team_id });
                Pump(() => PlayerManager.me.team_id > 0);

                var proxy = ChatRegistered();
                Pump(() => proxy.GetChatListByType((int)SendChatMSG.ChatType.Team).Count == 1);
                var said = proxy.GetChatListByType((int)SendChatMSG.ChatType.Team)[0].ChatInfo;
                Assert.Equal(("Captain", "gather at the gate"), (said.talk_player_name, said.content));
                Say(SendChatMSG.ChatType.Team, "on my way");
                Pump(() => other.received.Any(r => r.Item1 == 61001 && (string)r.Item2["resp_chat_info"]["content"] == "on my way"));
            }
            finally
            {
                ChatRemoved();
                PlayerManager.instance.Dispose();
            }
        }
    }

    /// <summary>
    /// Mail (the stand-in's GM mail lines, ChatCommand SENT_GM -> 61002): MailManager's login request (GET_HERO_INFO -> 44000)
    /// lists a mail with a sword and a plain one, both unread; opening the plain one (MailProxy, 44001) reads it, taking the
    /// attachment (44005) moves the sword into the bag (15140), and deleting both (44002) empties the mailbox.
    /// </summary>
    [Fact]
    public void MailIsReadItsGoodsTakenAndDeleted()
    {
        Login("postman", "Postman");
        MailManager.instance.Init();
        var proxy = new MailProxy();
        Facade.Instance.RegisterProxy(proxy);
        ChatRegistered();
        object[] bag = null;
        EventListener onBag = a => bag = a;
        ProtocolManager.AddListener(15140, onBag);
        try
        {
            Gm("!mail 100011 1");
            Gm("!mail Welcome home");
            EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
            Pump(() => MailManager.instance.mailResp != null && MailManager.instance.mailResp.total == 2);
            Assert.Equal(2, MailManager.instance.mailResp.unread);
            MailInfo goods = MailManager.instance.mailResp.list[0], plain = MailManager.instance.mailResp.list[1];
            Assert.Equal((100011, "Welcome home", 0), (goods.attachments.Single().gid, plain.content, plain.attachments.Length));

            proxy.openMail(new MailReadReq { mail_id = plain.id });
            Pump(() => MailManager.instance.mailResp.unread == 1);
            proxy.getAttachment(new BatchMailGetattachmentReq { mail_ids = new[] { goods.id } });
            Pump(() => bag != null && MailManager.instance.mailResp.list[0].attachments.Length == 0);
            Assert.Equal(100011, ((GoodsPlayerGoodsUpdateResp)bag[1]).goods_list.Single().goods_id);

            proxy.deleteMail(new MailDeleteReq { mail_id = new[] { goods.id, plain.id } });
            Pump(() => MailManager.instance.mailResp.total == 0);
        }
        finally
        {
            ProtocolManager.RemoveListener(15140, onBag);
            ChatRemoved();
            Facade.Instance.RemoveProxy(MailProxy.NAME);
            MailManager.instance.Dispose();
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
        Login("friendly", "Friendly");
        using (var other = new OtherPlayer(server.Port, "bobacc", "Bobby"))
        {
            SocialManager.instance.Init();
            var proxy = new Social_NewProxy();
            Facade.Instance.RegisterProxy(proxy);
            try
            {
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
            finally
            {
                Facade.Instance.RemoveProxy(Social_NewProxy.NAME);
                SocialManager.instance.Dispose();
            }
        }
    }

    /// <summary>
    /// Enemies: another player in all-PK mode (13012) kills the hero in the field with skill hits (14001 at a player); the
    /// killer becomes the hero's enemy (16003 notice, 16006 group 2 into SocialManager's enemy list). Tracking it
    /// (Social_NewPanel's _SOCIAL_LOOK_ENEMY, 16011) is refused with an empty purse, and with 10 bound diamonds finds it on
    /// its map and cell and starts the timed tracking (16010).
    /// </summary>
    [Fact]
    public void KillerInPkBecomesTheVictimsEnemyAndIsTracked()
    {
        Login("foevictim", "Foevictim");
        using (var other = new OtherPlayer(server.Port, "foekiller", "Foekiller"))
        {
            PlayerManager.instance.Init();
            SocialManager.instance.Init();
            Facade.Instance.RegisterProxy(new Social_NewProxy());
            Facade.Instance.RegisterCommand(Social_NewCommand.NAME, typeof(Social_NewCommand));
            ChatRegistered();
            try
            {
                PlayerManager.instance.getPlayerInfo();
                Pump(() => PlayerManager.me != null && PlayerManager.me.nick_name == "Foevictim");
                IntoTheFieldTogether(other);
                other.Send(13012, new JObject { ["new_mode"] = 10 });
                other.Wait(13013);
                var enemies = SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Enemy);
                for (int i = 0; i < 12 && enemies.Count == 0; i++)
                {
                    other.Send(14001, new JObject { ["skill_id"] = 20001, ["use_type"] = 1, ["argv1"] = PlayerManager.me.id });
                    Thread.Sleep(1100);
                    SocketManager.instance.Update();
                    ProtocolManager.instance.Update();
                }
                Pump(() => enemies.Count == 1);
                Assert.Equal((other.id, (byte)2), (enemies[0].id, enemies[0].group_type));
                Assert.Empty(SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Friend));

                void Track() => Facade.Instance.SendNotification(Social_NewCommand.NAME, new FriendUseTrackingReq { id = other.id }, "_SOCIAL_LOOK_ENEMY");
                Track();
                Pump(() => SocialManager.instance.nFriendTrackingDec != null);
                Assert.Equal(1, SocialManager.instance.nFriendTrackingDec.status);
                Gm("!money bind_gold 10");
                Pump(() => PlayerManager.me.bind_gold == 10);
                Track();
                Pump(() => SocialManager.instance.nFriendTrackingDec.status == 0);
                var found = SocialManager.instance.nFriendTrackingDec;
                Assert.Equal(("Foekiller", "Field", 5, 20), (found.player_name, found.map_name, (int)found.pos_x, (int)found.pos_y));
                Pump(() => PlayerManager.me.bind_gold == 0 && SocialManager.instance.nFriendTrackingTime?.time > 0);
            }
            finally
            {
                ChatRemoved();
                Facade.Instance.RemoveCommand(Social_NewCommand.NAME);
                Facade.Instance.RemoveProxy(Social_NewProxy.NAME);
                SocialManager.instance.Dispose();
                PlayerManager.instance.Dispose();
            }
        }
    }

    /// <summary>
    /// Party: the hero creates a party (13024), invites another player (13025 -> the 13032 invitation), who agrees (13026),
    /// shows up in PartyManager's member list and is greeted by the party tip (359, not a VIP tip); the hero hands over the
    /// lead (PartyProxy, 13029), is put out by the new leader (13030), joins again at random (13023) and quits (13031),
    /// which empties its own member list and team id.
    /// </summary>
    [Fact]
    public void CreateInviteJoinAndQuitAParty()
    {
        Login("leader", "Leader");
        using (var other = new OtherPlayer(server.Port, "joiner", "Joiner"))
        {
            PlayerManager.instance.Init();
            PartyManager.instance.Init();
            var tips = new NoteRecorder("SHOP_TIPS");
            Facade.Instance.RegisterMediator(tips);
            try
            {
                PlayerManager.instance.getPlayerInfo();
                Pump(() => PlayerManager.me != null && PlayerManager.me.nick_name == "Leader");
                long myId = PlayerManager.me.id;
                ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.CREATE_TEAM_REQ, null);
                Pump(() => PartyManager.instance.IsInParty() && PlayerManager.me.team_id > 0);
                Assert.Equal(myId, PartyManager.instance.GetLeaderInfo().id);

                ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.INVITE_PLAYER_REQ, new PlayerInviteReq { player_id = other.id });
                JObject invitation = other.Wait(13032);
                Assert.Equal("Leader", (string)invitation["teamer_name"]);
                other.Send(13026, new JObject { ["agree_or_reject"] = 1, ["team_id"] = invitation["team_id"] });
                Pump(() => PartyManager.instance.GetListMember().Count == 2);
                var joined = ((TipsManager.TipShowData)tips.bodies.Last()).Data;
                Assert.Equal((359, "Joiner"), (joined.tips_id, joined.text_list.Single()));

                var party = new PartyProxy();
                party.AssignLeader(new PlayerAppointTeamerReq { player_id = other.id });
                Pump(() => PartyManager.instance.GetLeaderInfo()?.id == other.id);
                other.Send(13030, new JObject { ["player_id"] = myId });
                Pump(() => !PartyManager.instance.IsInParty());

                party.RandomJoin();
                Pump(() => PartyManager.instance.IsInParty() && PartyManager.instance.GetListMember().Count == 2);
                party.QuitParty();
                Pump(() => !PartyManager.instance.IsInParty() && PartyManager.instance.GetListMember().Count == 0 && PlayerManager.me.team_id == 0);
                var left = ((TipsManager.TipShowData)tips.bodies.Last()).Data;
                Assert.Equal((360, "Joiner"), (left.tips_id, left.text_list.Single()));
            }
            finally
            {
                Facade.Instance.RemoveMediator(tips.MediatorName);
                PartyManager.instance.Dispose();
                PlayerManager.instance.Dispose();
            }
        }
    }

    /// <summary>
    /// Guild (GuildCommand, as the create page and the member page send): a name another player's guild holds is refused
    /// with the tip that says so (40003 result 7, tip 2108); another is founded. A player who applies (40009) reaches the
    /// founder's applicant list (40015), is accepted (APPLY_PASS, 40007) and sees the notice the founder changes (40017 -> 40012).
    /// </summary>
    [Fact]
    public void FoundApproveAndChangeTheNotice()
    {
        Login("gmaster", "Gmaster");
        using (var other = new OtherPlayer(server.Port, "gjoiner", "Gjoiner"))
        {
            ChatRegistered();
            Facade.Instance.RegisterProxy(new GuildProxy());
            Facade.Instance.RegisterCommand(GuildCommand.NAME, typeof(GuildCommand));
            var tips = new NoteRecorder("SHOP_TIPS");
            Facade.Instance.RegisterMediator(tips);
            object[] applicants = null, refused = null;
            EventListener onTip = a => refused = a;
            ProtocolManager.AddListener(61002, onTip);
            EventListener onApply = a => applicants = a;
            ProtocolManager.AddListener(40015, onApply);
            bool Tip(int id, string text = null) => tips.bodies.Select(b => ((TipsManager.TipShowData)b).Data).Any(t => t.tips_id == id && (text == null || t.text_list.Single() == text));
            try
            {
                foreach (var line in new[] { "!level 40", "!money gold 500" })
                {
                    Gm(line);
                    other.Send(61002, new JObject { ["content"] = line });
                }
                other.Send(40003, new JObject { ["name"] = "Wolves" });
                other.Wait(40003);
                Facade.Instance.SendNotification(GuildCommand.NAME, "Wolves", GuildNotes.CREATE_GUILD);
                Pump(() => refused != null);   // the tip push TipsManager shows
                Assert.Equal((2108, "Wolves"), (((TipsResp)refused[1]).tips_id, ((TipsResp)refused[1]).text_list.Single()));
                Facade.Instance.SendNotification(GuildCommand.NAME, "Hawks", GuildNotes.CREATE_GUILD);
                Pump(() => Tip(1));   // create_guild_suc

                other.Send(40004, new JObject());
                other.Send(40009, new JObject { ["gid"] = 2 });
                Pump(() => applicants != null);
                Assert.Equal("Gjoiner", ((GuildInvoteListForMasterResp)applicants[1]).lists.Single().name);
                Facade.Instance.SendNotification(GuildCommand.NAME, new long[] { other.id }, "APPLY_PASS");
                Pump(() => other.received.Any(r => r.Item1 == 40012 && (string)r.Item2["info"]["name"] == "Hawks"));
                Facade.Instance.SendNotification(GuildCommand.NAME, "Hunt at dawn", "EDIT_GUILD_NOTICE");
                Pump(() => other.received.Any(r => r.Item1 == 40012 && (string)r.Item2["info"]["notice"] == "Hunt at dawn"));
            }
            finally
            {
                ProtocolManager.RemoveListener(40015, onApply);
                ProtocolManager.RemoveListener(61002, onTip);
                Facade.Instance.RemoveMediator(tips.MediatorName);
                Facade.Instance.RemoveCommand(GuildCommand.NAME);
                Facade.Instance.RemoveProxy(GuildProxy.NAME);
                ChatRemoved();
            }
        }
    }

    /// <summary>
    /// Inspect: another player takes a weapon (GM goods) and wears it (15530); the equipment request
    /// CheckPlayerMediator sends on CHECKPLAYER_REQ_TARGET_DATA (CheckPlayerCommand -> 15511) brings
    /// that player's worn equipment into CHECKPLAYER_GET_EQUIP_LIST.
    /// </summary>
    [Fact]
    public void InspectingAPlayerListsItsWornGear()
    {
        Login("looker", "Looker");
        using (var other = new OtherPlayer(server.Port, "wearer", "Wearer"))
        {
            other.Send(61002, new JObject { ["content"] = "!goods 200011 1" });
            long weapon = (long)other.Wait(15140)["goods_list"][0]["id"];
            other.Send(15530, new JObject { ["id"] = weapon });
            other.Wait(15141);

            var seen = new NoteRecorder(CheckPlayerNotes.CHECKPLAYER_GET_EQUIP_LIST);
            Facade.Instance.RegisterProxy(new CheckPlayerProxy());
            Facade.Instance.RegisterCommand(CheckPlayerCommand.NAME, typeof(CheckPlayerCommand));
            Facade.Instance.RegisterMediator(seen);
            try
            {
                // As CheckPlayerMediator.OnReqTargetData sends it.
                Facade.Instance.SendNotification(CheckPlayerCommand.NAME, new GoodsOtherPlayerGoodsReq { id = other.id }, CheckPlayerNotes.CHECKPLAYER_REQ_EQUIP_LIST);
                Pump(() => seen.bodies.Count == 1);
                var gear = (System.Collections.Generic.List<InvGameItem>)seen.bodies[0];
                Assert.Equal(200011, gear.Single().miteminfo.goods_id);
            }
            finally
            {
                Facade.Instance.RemoveMediator(seen.MediatorName);
                Facade.Instance.RemoveCommand(CheckPlayerCommand.NAME);
                Facade.Instance.RemoveProxy(CheckPlayerProxy.NAME);
            }
        }
    }

    /// <summary>Records the bodies of one PureMVC notification.</summary>
    sealed class NoteRecorder : PureMVC.Patterns.Mediator
    {
        readonly string note;
        public readonly System.Collections.Generic.List<object> bodies = new System.Collections.Generic.List<object>();
        public NoteRecorder(string note) : base("ServerSocialTestsRecorder") { this.note = note; }
        public override System.Collections.Generic.IList<string> ListNotificationInterests() => new[] { note };
        public override void HandleNotification(PureMVC.Interfaces.INotification n) => bodies.Add(n.Body);
    }

    /// <summary>
    /// Rankings: the billboard's BILLBOARD_RANK (BillboardCommand -> BillboardProxy, 45001) for the
    /// all-heroes board lists every character the server knows, with the player's own rank; a
    /// career board holds only that career, and a board no one is on yet (nobility) is empty.
    /// </summary>
    [Fact]
    public void RankingBoardsListTheKnownCharacters()
    {
        Login("ranked", "Ranked");
        using (var other = new OtherPlayer(server.Port, "mage", "Magus"))
        {
            BillboardManager.instance.Init();   // a plain singleton with no Dispose; its one 45001 listener stays
            Facade.Instance.RegisterProxy(new BillboardProxy());
            Facade.Instance.RegisterCommand(BillboardCommand.NAME, typeof(BillboardCommand));
            try
            {
                RankPowerResp Board(int type)
                {
                    BillboardManager.instance.nRandkPowerData = null;
                    Facade.Instance.SendNotification(BillboardCommand.NAME, new RankPowerReq { type = type, page = 1 }, BillboardNotes.BILLBOARD_RANK);
                    Pump(() => BillboardManager.instance.nRandkPowerData != null);
                    return BillboardManager.instance.nRandkPowerData;
                }
                var all = Board(1);
                Assert.True(all.total >= 2);
                Assert.Contains(all.lists, r => r.name == "Magus" && r.career == 200);
                Assert.Equal("Ranked", all.lists.Single(r => r.rank == all.rank).name);
                var warriors = Board(2);
                Assert.All(warriors.lists, r => Assert.Equal(100, r.career));
                Assert.DoesNotContain(warriors.lists, r => r.name == "Magus");
                Assert.Empty(Board(13).lists);
            }
            finally
            {
                Facade.Instance.RemoveCommand(BillboardCommand.NAME);
                Facade.Instance.RemoveProxy(BillboardProxy.NAME);
            }
        }
    }

    /// <summary>
    /// Invitation inbox: another player adds the hero as a friend; the 16005 notice lands in
    /// InstantMessageManager's inbox, and answering it there (INSTNATMESSAGE_REPLY_MSG ->
    /// Social_NewCommand -> 16001) adds that player back, which the list update (16006) brings into
    /// SocialManager's friend list.
    /// </summary>
    [Fact]
    public void FriendRequestInTheInboxIsAnsweredByAddingBack()
    {
        Login("popular", "Popular");
        using (var other = new OtherPlayer(server.Port, "fanacc", "Fan"))
        {
            InstantMessageManager.instance.Init();
            SocialManager.instance.Init();
            Facade.Instance.RegisterProxy(new Social_NewProxy());
            Facade.Instance.RegisterCommand(Social_NewCommand.NAME, typeof(Social_NewCommand));
            var tips = new NoteRecorder("SHOP_TIPS");
            Facade.Instance.RegisterMediator(tips);
            try
            {
                other.Send(16000, new JObject { ["name"] = "Popular" });
                long heroId = (long)other.Wait(16000)["friend_info"][0]["id"];
                other.Send(16001, new JObject { ["ids"] = new JArray(heroId) });

                var inbox = InstantMessageManager.instance.messageList;
                Pump(() => inbox.Any(m => m.InstantMessageProtocol == 16005));
                InstantMessage request = inbox.Single(m => m.InstantMessageProtocol == 16005);
                Assert.Equal("Fan", ((FriendAddFriendNoticeResp)request.InstantMessageBody).name);
                var tip = ((TipsManager.TipShowData)tips.bodies.Single()).Data;
                Assert.Equal((3044, "Fan"), (tip.tips_id, tip.text_list.Single()));   // "#1 wants to add you as a friend"

                EventManager.instance.DispatchEvent(EventManager.instance, "INSTNATMESSAGE_REPLY_MSG", request);
                var friends = SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Friend);
                Pump(() => friends.Count == 1);
                Assert.Equal(other.id, friends[0].id);
                // The fan already had the hero as a friend, so its notice says there is nothing to ask.
                Pump(() => other.received.Any(r => r.Item1 == 16005 && (int)r.Item2["status"] == 1));
            }
            finally
            {
                Facade.Instance.RemoveMediator(tips.MediatorName);
                Facade.Instance.RemoveCommand(Social_NewCommand.NAME);
                Facade.Instance.RemoveProxy(Social_NewProxy.NAME);
                SocialManager.instance.Dispose();
                InstantMessageManager.instance.Dispose();
            }
        }
    }

    /// <summary>Center login (10011), role login (10000) and a new character (10001 -> 10004 NEW_ROLE).</summary>
    internal static void Login(string account, string name)
    {
        var center = (CenterAccountLoginResp)Ask(10011, new CenterAccountLoginReq { platform = "zalmerio", agent_id = "zalmerio", account_name = account, password = "", login_key = "" });
        Assert.Equal(0, center.result);
        var roles = (AccountLoginResp)Ask(10000, new AccountLoginReq { server_no = 1, account_name = center.account, platform = "zalmerio", agent_id = "zalmerio", ticket = center.ticket });
        Assert.Empty(roles.role_list);
        var enter = (AccountEnterResp)Ask(10001, new AccountCreateRoleReq { sex = 0, career = 100, user_name = name, device = "" }, 10004);
        Assert.Equal(GameServer.Server.NEW_ROLE, enter.code);
    }

    /// <summary>
    /// Both characters enter the town, walk onto the portal at (37, 20) and enter the field behind it,
    /// where each sees the other.
    /// </summary>
    internal static void IntoTheFieldTogether(OtherPlayer other)
    {
        Ask(12001, new MapEnterReq { device = "" }, 12104);
        Ask(12002, new MapPlayerMoveReq { direction = 3, pos_x = 37, pos_y = 20, mode = 0 }, 12003);
        Ask(12001, new MapEnterReq { device = "" }, 12104);
        other.Send(12001, new JObject());
        other.Wait(12001);
        other.Send(12002, new JObject { ["direction"] = 3, ["pos_x"] = 37, ["pos_y"] = 20, ["mode"] = 0 });
        other.Wait(12003);
        other.Send(12001, new JObject());
        Pump(() => other.Count(12001) == 2);
    }

    /// <summary>Sends a request through ProtocolManager and waits for the reply of <paramref name="replyCode"/>.</summary>
    static object Ask(int code, object req, int replyCode = 0)
    {
        object[] got = null;
        EventListener l = a => got = a;
        replyCode = replyCode == 0 ? code : replyCode;
        ProtocolManager.AddListener(replyCode, l);
        try
        {
            ProtocolManager.instance.SendMessage(code, req);
            Pump(() => got != null);
        }
        finally
        {
            ProtocolManager.RemoveListener(replyCode, l);
        }
        return got[1];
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
