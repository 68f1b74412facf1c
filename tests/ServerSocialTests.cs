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
    /// Entering the world: the hero info (13001) fires GET_HERO_INFO, on which the PK-mode and
    /// social managers ask for the mode list (13011) and tracking charges (16010), the task
    /// list (42000) is asked for, and FIRST_ENTER_MAP asks for the online-time
    /// state (20023 -> 20022). Each reply comes from the new character's state, whose quest list
    /// is empty.
    /// </summary>
    [Fact]
    public void EnteringTheWorldFillsModesQuestsAndActivityState()
    {
        Login("walker", "Walker");
        PKModeManager.instance.Init();
        SocialManager.instance.Init();
        HolidayActivityManager.instance.Init();
        try
        {
            var info = (PlayerResponsePlayerInfoResp)Ask(13001, null);
            Assert.Equal("Walker", info.info.nick_name);
            EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
            EventManager.instance.DispatchEvent(EventManager.instance, "FIRST_ENTER_MAP");
            Pump(() => PKModeManager.instance.pkmodeList.Count > 0 && SocialManager.instance.nFriendTrackingTime != null
                && HolidayActivityManager.instance.onlineActivityResponse != null);

            Assert.Equal(new byte[] { 1, 2, 3, 10 }, PKModeManager.instance.pkmodeList.Select(m => m.no).ToArray());
            Assert.Equal(1, PKModeManager.instance.CurrentMode);
            Assert.Equal(0, HolidayActivityManager.instance.onlineActivityResponse.is_all);   // the festival's online-gift steps (ActivityJobsTests)
            // The quest list TaskManager asks for at start (its OnInit needs the loaded tables).
            var tasks = (TaskListResp)Ask((int)ProtocolStatu.C_TASK_LIST, null);
            Assert.Equal(1, tasks.type);
            // A quest the character does not have cannot be accepted.
            Assert.Equal(1, ((TaskAcessResp)Ask(42001, new TaskAcessReq { task_id = 5 })).result);

            // Changing the PK mode as PlayerInfoMenuGroup does (PKModeCommand -> PKModeProxy, 13012):
            // the reply and the state update of the list (13011, result 2).
            Facade.Instance.RegisterProxy(new PKModeProxy());
            Facade.Instance.RegisterCommand(PKModeCommand.NAME, typeof(PKModeCommand));
            Facade.Instance.SendNotification(PKModeCommand.NAME, new PlayerChangeModeReq { new_mode = 10 }, PKModeNotes.PKMODE_CHANGE_MODE);
            Pump(() => PKModeManager.instance.pkmodeList.Single(m => m.no == 10).state == 0);
            Assert.Equal(10, PKModeManager.instance.CurrentMode);
            Assert.Equal(1, PKModeManager.instance.pkmodeList.Single(m => m.no == 1).state);
        }
        finally
        {
            Facade.Instance.RemoveCommand(PKModeCommand.NAME);
            Facade.Instance.RemoveProxy(PKModeProxy.NAME);
            HolidayActivityManager.instance.Dispose();
            SocialManager.instance.Dispose();
            PKModeManager.instance.Dispose();
        }
    }

    /// <summary>
    /// Chat: a world line sent through ChatCommand (as ChatMediator sends it) goes out as 61001
    /// ChatReq; the stand-in answers the sender and pushes the line to the other player, and the
    /// history (61003) holds it.
    /// </summary>
    [Fact]
    public void ChatLineReachesSenderAndOtherPlayer()
    {
        Login("talker", "Talker");
        using (var other = new OtherPlayer(server.Port, "listener", "Listener"))
        {
            var proxy = new ChatProxy();
            Facade.Instance.RegisterCommand(ChatCommand.NAME, typeof(ChatCommand));
            Facade.Instance.RegisterProxy(proxy);
            try
            {
                var msg = new SendChatMSG { msg = "hello world", channel = (byte)SendChatMSG.ChatType.World, contentType = (byte)SendChatMSG.ContentType.Text };
                Facade.Instance.SendNotification(ChatCommand.NAME, msg, ChatNotes.SEND_MSG_REQ);
                Pump(() => proxy.GetChatListByType((int)SendChatMSG.ChatType.World).Count == 1);

                ChatData line = proxy.GetChatListByType((int)SendChatMSG.ChatType.World)[0];
                Assert.Equal("Talker", line.ChatInfo.talk_player_name);
                Assert.Equal("hello world", line.ChatInfo.content);
                JObject pushed = other.Wait(61001);
                Assert.Equal("hello world", (string)pushed["resp_chat_info"]["content"]);
                Assert.Equal("Talker", (string)pushed["resp_chat_info"]["talk_player_name"]);
                Assert.Empty(proxy.GetChatListByType((int)SendChatMSG.ChatType.Guild));

                var history = (ChatRequestHistoryResp)Ask(61003, new ChatRequestHistoryReq { type = 1 });
                Assert.Equal("hello world", history.info_list.Single().content);

                // A private line (chat_param = the other character) reaches only that player; with no
                // party the team channel is refused.
                var whisper = new SendChatMSG { msg = "psst", channel = (byte)SendChatMSG.ChatType.Private, contentType = (byte)SendChatMSG.ContentType.Text, param = other.id };
                Facade.Instance.SendNotification(ChatCommand.NAME, whisper, ChatNotes.SEND_MSG_REQ);
                Pump(() => other.received.Any(r => r.Item1 == 61001 && (string)r.Item2["resp_chat_info"]["content"] == "psst"));
                Pump(() => proxy.GetChatListByType((int)SendChatMSG.ChatType.Private).Count == 1);
                Assert.Equal("Listener", proxy.GetChatListByType((int)SendChatMSG.ChatType.Private)[0].ChatInfo.to_player_name);
                var team = new SendChatMSG { msg = "anyone?", channel = (byte)SendChatMSG.ChatType.Team, contentType = (byte)SendChatMSG.ContentType.Text };
                Facade.Instance.SendNotification(ChatCommand.NAME, team, ChatNotes.SEND_MSG_REQ);
                Assert.Empty(((ChatRequestHistoryResp)Ask(61003, new ChatRequestHistoryReq { type = 3 })).info_list);
                Assert.Empty(proxy.GetChatListByType((int)SendChatMSG.ChatType.Team));
            }
            finally
            {
                Facade.Instance.RemoveProxy(ChatProxy.NAME);
                Facade.Instance.RemoveCommand(ChatCommand.NAME);
            }
        }
    }

    /// <summary>
    /// Mail: the new character's mailbox is empty; MailManager's page request (44000) gets the
    /// empty list, and a delete of a mail that is not there (MailProxy, 44002) is refused and
    /// makes the manager ask for the page again.
    /// </summary>
    [Fact]
    public void MailboxOfANewCharacterIsEmpty()
    {
        Login("mailer", "Mailer");
        MailManager.instance.Init();
        var proxy = new MailProxy();
        Facade.Instance.RegisterProxy(proxy);
        try
        {
            MailManager.instance.SentSzMailInfo(1);
            Pump(() => MailManager.instance.mailResp != null);
            Assert.Empty(MailManager.instance.mailResp.list);
            Assert.Equal(0, MailManager.instance.mailResp.total);
            Assert.Equal(1, MailManager.instance.getMaxPage());

            var first = MailManager.instance.mailResp;
            proxy.deleteMail(new MailDeleteReq { mail_id = new long[] { 7 } });
            Pump(() => MailManager.instance.mailResp != first);
            Assert.Empty(MailManager.instance.mailResp.list);
            Assert.Equal(1, ((MailReadResp)Ask(44001, new MailReadReq { mail_id = 7 })).result);
        }
        finally
        {
            Facade.Instance.RemoveProxy(MailProxy.NAME);
            MailManager.instance.Dispose();
        }
    }

    /// <summary>
    /// Mail with goods: the stand-in's GM mail line (ChatCommand SENT_GM -> 61002 "!mail") puts a
    /// mail with a sword in the mailbox; MailManager's login request (GET_HERO_INFO -> 44000) lists
    /// it unread, taking the attachment (MailProxy, 44005) moves the sword into the bag (15140) and
    /// empties the mail, a second take is refused, and deleting it empties the mailbox.
    /// </summary>
    [Fact]
    public void MailedGoodsAreTakenIntoTheBag()
    {
        Login("postman", "Postman");
        MailManager.instance.Init();
        var proxy = new MailProxy();
        Facade.Instance.RegisterProxy(proxy);
        Facade.Instance.RegisterProxy(new ChatProxy());
        Facade.Instance.RegisterCommand(ChatCommand.NAME, typeof(ChatCommand));
        object[] bag = null;
        EventListener onBag = a => bag = a;
        ProtocolManager.AddListener(15140, onBag);
        try
        {
            Facade.Instance.SendNotification(ChatCommand.NAME, "!mail 100011 1", ChatNotes.SENT_GM);
            EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
            Pump(() => MailManager.instance.mailResp != null && MailManager.instance.mailResp.total == 1);
            MailInfo mail = MailManager.instance.mailResp.list.Single();
            Assert.Equal(1, MailManager.instance.mailResp.unread);
            Assert.Equal(100011, mail.attachments.Single().gid);

            proxy.getAttachment(new BatchMailGetattachmentReq { mail_ids = new[] { mail.id } });
            Pump(() => bag != null && MailManager.instance.mailResp.list.Single().attachments.Length == 0);
            Assert.Equal(100011, ((GoodsPlayerGoodsUpdateResp)bag[1]).goods_list.Single().goods_id);
            Assert.Equal(1, ((MailGetattachmentResp)Ask(44005, new BatchMailGetattachmentReq { mail_ids = new[] { mail.id } }, 44003)).result);

            proxy.deleteMail(new MailDeleteReq { mail_id = new[] { mail.id } });
            Pump(() => MailManager.instance.mailResp.total == 0);
        }
        finally
        {
            ProtocolManager.RemoveListener(15140, onBag);
            Facade.Instance.RemoveCommand(ChatCommand.NAME);
            Facade.Instance.RemoveProxy(ChatProxy.NAME);
            Facade.Instance.RemoveProxy(MailProxy.NAME);
            MailManager.instance.Dispose();
        }
    }

    /// <summary>
    /// Friends: Social_NewProxy finds another character by part of its name (16000), adds it
    /// (16001; the list update 16006 reaches SocialManager and the other player gets the 16005
    /// notice), inspects (13004), lists (16002) and deletes it (16004), then blocks and unblocks
    /// it (61012/61014 -> the black list 61013).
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
                Assert.Equal("Bobby", bob.name);
                Assert.Equal(1, bob.status);

                proxy.addFriend(new FriendAddReq { ids = new[] { bob.id } });
                var friends = SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Friend);
                Pump(() => friends.Count == 1 && recommend.Count == 0);
                Assert.Equal(bob.id, friends[0].id);
                JObject notice = other.Wait(16005);
                Assert.Equal("Friendly", (string)notice["name"]);
                Assert.Equal(0, (int)notice["status"]);

                // Inspecting the friend (13004, as CheckPlayerMediator asks).
                var inspected = (PlayerGetOtherPlayerInfoResp)Ask(13004, new PlayerGetOtherPlayerInfoReq { id = bob.id });
                Assert.Equal("Bobby", inspected.player_info.nick_name);

                proxy.getFriendList(new FriendSelectReq());
                Assert.Equal("Bobby", ((FriendSelectResp)Ask(16002, null)).friend_info.Single().name);

                proxy.DelFriend(bob.id);
                Pump(() => friends.Count == 0);
                Assert.Empty(((FriendSelectResp)Ask(16002, null)).friend_info);

                // Blocking (61012) and unblocking (61014) answer with the black list (61013).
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
    /// Enemies: another player in all-PK mode (13012) kills the hero in the field with skill hits
    /// (14001 at a player); the killer becomes the hero's enemy: the new-enemy notice (16003,
    /// SocialManager's tip) and the enemy list update (16006, group 2) reach SocialManager, and the
    /// friend list (16002) keeps it as an enemy, not a friend.
    /// </summary>
    [Fact]
    public void KillerInPkBecomesTheVictimsEnemy()
    {
        Login("foevictim", "Foevictim");
        using (var other = new OtherPlayer(server.Port, "foekiller", "Foekiller"))
        {
            PlayerManager.instance.Init();
            SocialManager.instance.Init();
            object[] notice = null;
            EventListener onFoe = a => notice = a;
            ProtocolManager.AddListener(16003, onFoe);
            try
            {
                PlayerManager.instance.getPlayerInfo();
                Pump(() => PlayerManager.me != null && PlayerManager.me.nick_name == "Foevictim");
                IntoTheFieldTogether(other);
                other.Send(13012, new JObject { ["new_mode"] = 10 });
                other.Wait(13013);
                for (int i = 0; i < 12 && notice == null; i++)
                {
                    other.Send(14001, new JObject { ["skill_id"] = 20001, ["use_type"] = 1, ["argv1"] = PlayerManager.me.id });
                    Pump(() => true);
                    System.Threading.Thread.Sleep(1100);
                }
                Pump(() => notice != null);
                Assert.Equal("Foekiller", ((FriendAddFoeResp)notice[1]).name);
                var enemies = SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Enemy);
                Pump(() => enemies.Count == 1);
                Assert.Equal((other.id, (byte)2), (enemies[0].id, enemies[0].group_type));
                Assert.Empty(SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Friend));
                Assert.Equal(2, ((FriendSelectResp)Ask(16002, null)).friend_info.Single(f => f.id == other.id).group_type);
            }
            finally
            {
                ProtocolManager.RemoveListener(16003, onFoe);
                SocialManager.instance.Dispose();
                PlayerManager.instance.Dispose();
            }
        }
    }

    /// <summary>
    /// Party: the hero creates a party (13024, as PartyProxy.CreateParty sends it), invites another
    /// player (13025 -> the 13032 invitation), who agrees (13026) and shows up in PartyManager's
    /// member list; the hero hands over the lead (13029), is put out by the new leader (13030),
    /// joins again at random (13023) and quits (13031).
    /// </summary>
    [Fact]
    public void CreateInviteJoinAndQuitAParty()
    {
        Login("leader", "Leader");
        using (var other = new OtherPlayer(server.Port, "joiner", "Joiner"))
        {
            PlayerManager.instance.Init();
            PartyManager.instance.Init();
            try
            {
                PlayerManager.instance.getPlayerInfo();
                Pump(() => PlayerManager.me != null && PlayerManager.me.nick_name == "Leader");
                long myId = PlayerManager.me.id;
                ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.CREATE_TEAM_REQ, null);
                Pump(() => PartyManager.instance.IsInParty());
                Assert.Equal(myId, PartyManager.instance.GetLeaderInfo().id);

                ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.INVITE_PLAYER_REQ, new PlayerInviteReq { player_id = other.id });
                JObject invitation = other.Wait(13032);
                Assert.Equal("Leader", (string)invitation["teamer_name"]);
                other.Send(13026, new JObject { ["agree_or_reject"] = 1, ["team_id"] = invitation["team_id"] });
                Pump(() => PartyManager.instance.GetListMember().Count == 2);
                Assert.Contains(PartyManager.instance.GetListMember(), m => m.name == "Joiner");

                // The lead goes to the other player, who then puts the hero out.
                var party = new PartyProxy();
                party.AssignLeader(new PlayerAppointTeamerReq { player_id = other.id });
                Pump(() => PartyManager.instance.GetLeaderInfo()?.id == other.id);
                other.Send(13030, new JObject { ["player_id"] = myId });
                Pump(() => !PartyManager.instance.IsInParty());

                // A random join finds the other player's party again; quitting leaves it.
                party.RandomJoin();
                Pump(() => PartyManager.instance.IsInParty() && PartyManager.instance.GetListMember().Count == 2);
                party.QuitParty();
                Pump(() => !PartyManager.instance.IsInParty());
                Pump(() => other.received.Count(r => r.Item1 == 13021 && (int)r.Item2["way"] == 4) == 1);
            }
            finally
            {
                PartyManager.instance.Dispose();
                PlayerManager.instance.Dispose();
            }
        }
    }

    /// <summary>
    /// Guild: the founder reaches the founding level and diamonds through the stand-in's GM lines
    /// (ChatCommand SENT_GM -> 61002), founds a guild (GuildProxy, 40003), another player applies
    /// (40009) and the founder gets the applicant list pushed (40015), accepts it (APPLY_PASS ->
    /// 40007), donates coin as GuildDonateTbl prices it (40005) and changes the notice (40017),
    /// which the new member sees (40012), then bids for a manor from the guild fund (40041, 40040);
    /// a too short name and a bid above the fund are refused.
    /// </summary>
    [Fact]
    public void FoundApproveDonateAndChangeTheNotice()
    {
        Login("gmaster", "Gmaster");
        using (var other = new OtherPlayer(server.Port, "gjoiner", "Gjoiner"))
        {
            var guild = new GuildProxy();
            Facade.Instance.RegisterProxy(new ChatProxy());
            Facade.Instance.RegisterCommand(ChatCommand.NAME, typeof(ChatCommand));
            Facade.Instance.RegisterProxy(guild);
            Facade.Instance.RegisterCommand(GuildCommand.NAME, typeof(GuildCommand));
            try
            {
                Facade.Instance.SendNotification(ChatCommand.NAME, "!level 40", ChatNotes.SENT_GM);
                Facade.Instance.SendNotification(ChatCommand.NAME, "!money gold 500", ChatNotes.SENT_GM);
                Assert.Equal(6, ((GuildCreateResp)Ask(40003, new GuildCreateReq { name = "W" })).result);
                Assert.Equal(0, ((GuildCreateResp)Ask(40003, new GuildCreateReq { name = "Wolves" })).result);
                long gid = ((GuildDetailInfoResp)Ask(40012, null)).info.id;

                object[] applicants = null;
                EventListener onApply = a => applicants = a;
                ProtocolManager.AddListener(40015, onApply);
                try
                {
                    other.Send(40009, new JObject { ["gid"] = gid });
                    Pump(() => applicants != null);
                }
                finally
                {
                    ProtocolManager.RemoveListener(40015, onApply);
                }
                Assert.Equal("Gjoiner", ((GuildInvoteListForMasterResp)applicants[1]).lists.Single().name);

                Facade.Instance.SendNotification(GuildCommand.NAME, new long[] { other.id }, "APPLY_PASS");
                Assert.Equal("Wolves", (string)other.Wait(40012)["info"]["name"]);
                Assert.Equal(2, ((MemberListResp)Ask(40001, null)).list.Length);
                // GuildProxy's own donate listener needs GuildManager's member record, which this test does not load.
                Facade.Instance.RemoveProxy(GuildProxy.NAME);

                var donated = (DonateCurrencyResp)Ask(40005, new DonateCurrencyReq { type = 1, amount = 0 });
                Assert.Equal(0, donated.result);
                Assert.Equal(100, donated.amount);
                Assert.Equal(10, donated.donate);

                while (other.received.TryDequeue(out _)) { }
                Assert.Equal(0, ((GuildNoticeChangeResp)Ask(40017, new GuildNoticeChangeReq { notice = "Hunt at dawn" })).result);
                Assert.Equal("Hunt at dawn", (string)other.Wait(40012)["info"]["notice"]);

                // Manor war (its sign-up stage): a bid above the guild fund (the 100 the donation brought) is refused, one within it is listed.
                Assert.Equal(1, ((GuildManorStageResp)Ask(61002, new GmCmdReq { content = "!manor 1" }, 40045)).stage);
                Assert.Equal(1, ((GuildManorApplyResp)Ask(40041, new GuildManorApplyReq { manor_id = 101, price = 1000 })).result);
                Assert.Equal(0, ((GuildManorApplyResp)Ask(40041, new GuildManorApplyReq { manor_id = 101, price = 60 })).result);
                var manors = (GuildManorInfoResp)Ask(40040, null);
                Assert.Equal(101, manors.manor_id);
                Assert.Equal("Wolves", manors.manor_info.Single(m => m.manor_id == 101).apply_list.Single().guildname);
            }
            finally
            {
                Facade.Instance.RemoveCommand(GuildCommand.NAME);
                Facade.Instance.RemoveProxy(GuildProxy.NAME);
                Facade.Instance.RemoveCommand(ChatCommand.NAME);
                Facade.Instance.RemoveProxy(ChatProxy.NAME);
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

    /// <summary>
    /// Team dungeons: a party made for TeamBossDataTbl dungeon 1 (13024) is listed to a player
    /// without a party under that dungeon and under every dungeon (13400), not under another; the
    /// leader's choice of an unknown dungeon (13405) changes nothing, a known one moves the party.
    /// </summary>
    [Fact]
    public void PartiesAreListedByTheirTeamDungeon()
    {
        Login("raider", "Raider");
        using (var other = new OtherPlayer(server.Port, "seeker", "Seeker"))
        {
            Assert.Equal(0, ((PlayerCreateTeamResp)Ask(13024, new PlayerCreateTeamReq { dungeon = 1 })).result);
            JArray Listed(int index)
            {
                while (other.received.TryDequeue(out _)) { }
                other.Send(13400, new JObject { ["index"] = index });
                return (JArray)other.Wait(13400)["teams"];
            }
            Assert.Equal("Raider", (string)Listed(1).Single()["captain_name"]);
            Assert.Single(Listed(100));
            Assert.Empty(Listed(2));

            ProtocolManager.instance.SendMessage(13405, new DungeonTeamChangeDungeonReq { dungeon = 99 });
            Assert.Single(Listed(1));
            Assert.Equal(2, ((PlayerTeamInfoResp)Ask(13405, new DungeonTeamChangeDungeonReq { dungeon = 2 }, 13020)).dungeon);
            Assert.Empty(Listed(1));
            Assert.Single(Listed(2));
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
    /// Guilds: the guild panel's list request (GuildCommand -> GuildProxy, 40000) gets the empty
    /// list of guilds, and founding one (CREATE_GUILD, 40003) is refused to a new character below
    /// the founding level (result 2); it has no guild to leave (40004).
    /// </summary>
    [Fact]
    public void NoGuildsYetAndANewCharacterCannotFoundOne()
    {
        Login("founder", "Founder");
        var seen = new NoteRecorder(GuildNotes.GET_APPLYABLE_GUILD_LIST_COMP);
        Facade.Instance.RegisterProxy(new GuildProxy());
        Facade.Instance.RegisterCommand(GuildCommand.NAME, typeof(GuildCommand));
        Facade.Instance.RegisterMediator(seen);
        object[] created = null;
        EventListener onCreate = a => created = a;
        ProtocolManager.AddListener(40003, onCreate);
        try
        {
            Facade.Instance.SendNotification(GuildCommand.NAME, 1, GuildNotes.GET_APPLYABLE_GUILD_LIST);
            Pump(() => seen.bodies.Count == 1);
            var list = (GuildListResp)seen.bodies[0];
            Assert.Empty(list.list);
            Assert.Equal(1, list.total_page);

            Facade.Instance.SendNotification(GuildCommand.NAME, "Band", GuildNotes.CREATE_GUILD);
            Pump(() => created != null);
            Assert.Equal(2, ((GuildCreateResp)created[1]).result);
            Assert.Equal(1, ((GuildQuitResp)Ask(40004, null)).result);
        }
        finally
        {
            ProtocolManager.RemoveListener(40003, onCreate);
            Facade.Instance.RemoveMediator("ServerSocialTestsRecorder");
            Facade.Instance.RemoveCommand(GuildCommand.NAME);
            Facade.Instance.RemoveProxy(GuildProxy.NAME);
        }
    }

    /// <summary>
    /// Newbie guide: a finished guide is recorded (13080, as NewbieGuideManager sends it) and the
    /// records come back as the character's list (13081), each name once.
    /// </summary>
    [Fact]
    public void FinishedGuidesAreRecordedOnce()
    {
        Login("newbie", "Newbie");
        Ask(13080, new PlayerNewRecordReq { flag = 1, indexString = "HelloWorld" }, 13081);
        var records = (PlayerNewRecordDataResp)Ask(13080, new PlayerNewRecordReq { flag = 1, indexString = "HelloWorld" }, 13081);
        Assert.Equal("HelloWorld", records.list.Single().indexString);
        records = (PlayerNewRecordDataResp)Ask(13080, new PlayerNewRecordReq { flag = 1, indexString = "Dungeon_pass_ex" }, 13081);
        Assert.Equal(new[] { "HelloWorld", "Dungeon_pass_ex" }, records.list.Select(r => r.indexString).ToArray());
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
            try
            {
                other.Send(16000, new JObject { ["name"] = "Popular" });
                long heroId = (long)other.Wait(16000)["friend_info"][0]["id"];
                other.Send(16001, new JObject { ["ids"] = new JArray(heroId) });

                var inbox = InstantMessageManager.instance.messageList;
                Pump(() => inbox.Any(m => m.InstantMessageProtocol == 16005));
                InstantMessage request = inbox.Single(m => m.InstantMessageProtocol == 16005);
                Assert.Equal("Fan", ((FriendAddFriendNoticeResp)request.InstantMessageBody).name);

                EventManager.instance.DispatchEvent(EventManager.instance, "INSTNATMESSAGE_REPLY_MSG", request);
                var friends = SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Friend);
                Pump(() => friends.Count == 1);
                Assert.Equal(other.id, friends[0].id);
                // The fan already had the hero as a friend, so its notice says there is nothing to ask.
                Pump(() => other.received.Any(r => r.Item1 == 16005 && (int)r.Item2["status"] == 1));
            }
            finally
            {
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
