using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using static CrossBattleTests;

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

    /// <summary>
    /// Mail from the HUD's mail button: a goods mail's row names its goods; once they are taken (the row's click, then the
    /// collect button, 44005) the list is rebuilt and the row, a mail without goods now, names none.
    /// </summary>
    [Fact]
    public void AMailRowWithoutGoodsNamesNone()
    {
        using (var town = new WaysInTests.Town("postie"))
        {
            Gm("!mail 400001 2");
            Click(Until(() => town.Ui.actionButtonGroup.btnMail.gameObject.activeInHierarchy ? town.Ui.actionButtonGroup.btnMail : null, "the mail button"));
            MailBT row = Until(() => UnityEngine.Object.FindObjectsOfType<MailBT>().FirstOrDefault(r => r.gameObject.activeInHierarchy && r.info?.attachments.Length == 1), "the goods mail");
            Assert.Equal("Small HP potion", row.itemNameUI.text);
            Click(row);
            Click(Until(() => Active<MailPanel>().nGetAddGoodsBt is UIButton b && b.gameObject.activeInHierarchy ? b : null, "the collect button"));
            Until(() => row.info?.attachments.Length == 0, "the goods taken");
            Assert.False(row.itemNameUI.gameObject.activeInHierarchy);
        }
    }

    /// <summary>
    /// Chat after a relogin (settings, change character, enter): the chat registers before the hero's info (13001) gives the
    /// guild and team, and asks their history (61003) once it is there, so the lines said before come back; the chat panel
    /// asked open on the guild channel shows that channel's lines.
    /// </summary>
    [Fact]
    public void GuildAndTeamLinesComeBackAfterARelogin()
    {
        using (var town = new WaysInTests.Town("talker"))
        {
            GuildActivityTests.Found("!level 40");
            Facade.Instance.SendNotification(PartyCommand.NAME, null, PartyNotes.PARTY_CREATE_PARTY);
            Until(() => PlayerManager.me.team_id > 0, "the party");
            ServerSocialTests.Say(SendChatMSG.ChatType.Guild, "guild line");
            ServerSocialTests.Say(SendChatMSG.ChatType.Team, "team line");
            var before = Facade.Instance.RetrieveProxy(ChatProxy.NAME);
            Until(() => ServerSocialTests.Chat(SendChatMSG.ChatType.Team).Count == 1, "the team line");

            Click(town.Ui.btnSetting);
            Click(Until(() => Active<SysSettingView>(), "the settings").BtnNewAvatar);
            Click(Until(() => Active<PageSelectChar>(), "the character list").btnEnterGame);
            Until(() => Facade.Instance.RetrieveProxy(ChatProxy.NAME) is ChatProxy chat && chat != before
                && chat.GetChatListByType((int)SendChatMSG.ChatType.Guild).Any(l => l.ChatInfo.content == "guild line")
                && chat.GetChatListByType((int)SendChatMSG.ChatType.Team).Any(l => l.ChatInfo.content == "team line"), "the guild and team history");

            Until(() => !MapSceneManager.instance.isLoadingScene, "the town");
            Facade.Instance.SendNotification(ChatNotes.SHOW_MSG_PANEL, (int)SendChatMSG.ChatType.Guild);   // the chat panel asked open on the guild channel
            ChatView view = Until(() => Active<ChatView>(), "the chat panel");
            Assert.Equal((int)SendChatMSG.ChatType.Guild, view.SelectChannel);
            Assert.DoesNotContain(view.ChannelChatList, l => l.ChatInfo.content == "team line");
        }
    }

    /// <summary>
    /// Party as a member: at level 10 (the team function) the hero takes another player's party invite (13032, accepted as
    /// the settings' default has it); the task shortcut's team tab (btnShowTeam) lists the members online with their HP in place of
    /// the quests; a third member's leave (13031) is told by its own text (PARTY_LEAVE1) and drops his row; the hero hit by
    /// him in the field shows its row's HP fall (13112); the leader's kick of the hero (13030) is told by the kick's tip (360)
    /// and takes the team off the hero's HUD; the task tab (buttonTask) shows the quests again, with no no-task tip.
    /// </summary>
    [Fact]
    public void AMembersLeaveAndTheHerosKickAreToldByTheirTexts()
    {
        using (var town = new WaysInTests.Town("member"))
        using (var leader = new ServerSocialTests.OtherPlayer(town.server.Port, "captain", "Captain"))
        using (var third = new ServerSocialTests.OtherPlayer(town.server.Port, "third", "Third"))
        {
            QuestJobsTests.Level(10);
            Until(() => PlayerManager.instance.CheckOwnFunction(30), "the team function");
            leader.Send(13024, new JObject());
            long team = (long)leader.Wait(13020)["team_id"];
            leader.Send(13025, new JObject { ["player_id"] = PlayerManager.me.id });
            third.Send(13026, new JObject { ["agree_or_reject"] = 1, ["team_id"] = team });
            Until(() => town.Ui.txtTeamCount.text == "X3", "the party of three");
            var tracker = TaskShortcutInfo.Instance();
            Click(tracker.btnShowTeam);
            Until(() => Rows().SequenceEqual(new[] { "Captain 100%", "Third 100%", "[44fd6c]<自己>[-] 100%" }), "the team tab's rows");
            Assert.False(tracker.btnMainTaskInfo.gameObject.activeInHierarchy);

            third.Send(13031, new JObject());
            Tip("Third left the team");
            Assert.Equal("X2", town.Ui.txtTeamCount.text);
            Assert.Equal(new[] { "Captain 100%", "[44fd6c]<自己>[-] 100%" }, Rows());
            WorldJobsTests.FollowedByAPker(town.Ui, third);
            WorldJobsTests.Hit(third);
            Until(() => Rows().Contains("[44fd6c]<自己>[-] 75%"), "the hero's HP on its row");
            // the kick's tip is taken as it is raised (TipsManager's SHOP_TIPS): another tip of the same frame may take its place on screen
            var tips = new ServerSocialTests.Tips();
            Facade.Instance.RegisterMediator(tips);
            leader.Send(13030, new JObject { ["player_id"] = PlayerManager.me.id });
            Until(() => tips.Saw((int)TipsManager.TipType.PartyInfoKickTeam, "Captain") ? "" : null, "the kick's tip");
            Facade.Instance.RemoveMediator(tips.MediatorName);
            Assert.Equal(("X0", 0L), (town.Ui.txtTeamCount.text, PlayerManager.me.team_id));
            Click(tracker.buttonTask);
            Until(() => tracker.txtTaskInfo.gameObject.activeInHierarchy && tracker.txtTaskInfo.text != "" && !tracker.noTaskTips.activeInHierarchy, "the quests back");
        }
    }

    /// <summary>The team tab's shown rows, sorted: each member's name and HP, "offline" for one drawn as offline.</summary>
    static string[] Rows() => TaskShortcutInfo.Instance().GetComponentsInChildren<TeamInfoItem>()
        .Select(r => r.nickName.text + " " + r.txtHP.text + (r.outLine.gameObject.activeSelf ? " offline" : "")).OrderBy(r => r, System.StringComparer.Ordinal).ToArray();

    /// <summary>
    /// The friends panel after a relogin (settings, change character, enter): its friend tab asks the friend list (16002)
    /// when first shown, so the friend added before the relogin is listed.
    /// </summary>
    [Fact]
    public void TheFriendTabListsTheFriendsAfterARelogin()
    {
        using (var town = new WaysInTests.Town("befriender"))
        using (var pal = new ServerSocialTests.OtherPlayer(town.server.Port, "palacc", "Pal"))
        {
            Facade.Instance.SendNotification(Social_NewCommand.NAME, new FriendAddReq { ids = new[] { pal.id } }, "_SOCIAL_ADD_FRIEND");
            Until(() => SocialManager.instance.GetFriendInfoList(Social_NewPanel.MenuType.Friend).Count == 1 ? "" : null, "the friend added");

            Click(town.Ui.btnSetting);
            Click(Until(() => Active<SysSettingView>(), "the settings").BtnNewAvatar);
            Click(Until(() => Active<PageSelectChar>(), "the character list").btnEnterGame);
            Until(() => Scene.Instance is TownScene && !MapSceneManager.instance.isLoadingScene ? Active<TownUI>() : null, "the town again");
            var panel = QuestJobsTests.Show<Social_NewPanel>("UI/Prefab/Social/SocialPanel");
            Until(() => panel.mainBox.items.FirstOrDefault(r => r.activeInHierarchy && r.GetComponent<Socia_NewPlayerInfoBT>().NameUI.text.Contains("Pal")), "the friend's row");
        }
    }

    /// <summary>
    /// Invite codes on the friends panel: the invite tab lists its two rewards (FriendInviteConfigTbl), the code tab the
    /// hero's code (16020); once another character takes that code (16021) the first reward is reached and claimed
    /// (its button, 16023): its goods come into the bag and its row reads as claimed.
    /// </summary>
    [Fact]
    public void AnInviteCodeTakenByAnotherCharacterEarnsItsReward()
    {
        using (var town = new WaysInTests.Town("inviter"))
        using (var friend = new ServerSocialTests.OtherPlayer(town.server.Port, "invitee", "Invitee"))
        {
            var panel = QuestJobsTests.Show<Social_NewPanel>("UI/Prefab/Social/SocialPanel");
            Click(panel.btnShowInviteRewardList1);
            SingleAward[] Rows() => panel.awardPanelObj.GetComponentsInChildren<SingleAward>().Where(r => r.gameObject.activeInHierarchy).ToArray();
            Until(() => Rows().Length == 2 && Rows().All(r => !r.btnTakeItem.isEnabled), "the rewards under way");
            Click(panel.btnInviteCode);
            var code = panel.inviteCodePanelObj.GetComponent<InvitePanel>().myInviteCode;
            Until(() => code.value == PlayerManager.me.id.ToString(), "the hero's code");

            friend.Send(16021, new JObject { ["invite_id"] = long.Parse(code.value) });
            Assert.Equal("Hero", (string)friend.Wait(16020)["friend_name"]);
            Click(panel.btnShowInviteRewardList2);
            Click(Until(() => Rows().FirstOrDefault(r => r.btnTakeItem.isEnabled), "the reward reached").btnTakeItem);
            Until(() => ManagerTemplate<ItemManager>.instance.SpecifyItemCount(420001) == 10
                && Rows().Any(r => r.nProcessLabel.text.Contains("Invite a friend") && r.btnTakeItem.GetComponentInChildren<UILabel>().text == "Claimed"), "the reward claimed");
        }
    }

    /// <summary>
    /// The guild shop (ShopComPanel "13", the guild page's shop button): a buy beyond the hero's contribution is refused with
    /// the currency's name; after a donation (+30) the potion is bought (46025) and the purse's change (13018) brings the
    /// shop's refresh row up to date.
    /// </summary>
    [Fact]
    public void TheGuildShopRefusesAShortPurseAndSellsForContribution()
    {
        using (new WaysInTests.Town("shopper"))
        {
            GuildActivityTests.Found("!level 40");
            var shop = QuestJobsTests.Show<ShopComInfoView>("UI/Prefab/Npc/ShopComPanel", "13");
            MallShopItem Potion() => Until(() => UnityEngine.Object.FindObjectsOfType<MallShopItem>().FirstOrDefault(i => i.gameObject.activeInHierarchy && i.itemName.text == "Large HP potion"), "the potion");
            Click(Potion().buy);
            Click(Until(() => Active<ShowItemBuy>(), "the buy dialog").buyButton);
            Tip("Not enough guild contribution");

            GuildActivityTests.Note(GuildNotes.GUILD_DONATE, new DonateOBJ(2, 0));
            Until(() => PlayerManager.me.donate == 30, "the donation");
            Click(Potion().buy);
            Click(Until(() => Active<ShowItemBuy>(), "the buy dialog").buyButton);
            Until(() => ManagerTemplate<ItemManager>.instance.SpecifyItemCount(400002) == 1 && PlayerManager.me.donate == 25, "the potion bought");
            Assert.Equal("免费刷新", shop.btnRefresh.mLabel.text);
        }
    }

    /// <summary>
    /// Leaving a guild: the founder's leaving (EXIT_GUILD, 40004, then the guild info without a guild, 40012) is told by the
    /// leave tip, not by the join tip.
    /// </summary>
    [Fact]
    public void LeavingTheGuildIsToldByTheLeaveTip()
    {
        using (new WaysInTests.Town("leaver"))
        {
            var guild = GuildActivityTests.Found("!level 40");
            var tips = new ServerSocialTests.Tips();
            Facade.Instance.RegisterMediator(tips);
            try
            {
                GuildActivityTests.Note("EXIT_GUILD");
                Until(() => PlayerManager.me.guild_id == 0 && guild.guildInfo != null && guild.guildInfo.id == 0, "the guild left");
                PlayerLoop.Run(5);
                Assert.True(tips.Saw(1, "You left the guild"));
                Assert.False(tips.Saw(1, "You joined the guild"));
            }
            finally
            {
                Facade.Instance.RemoveMediator(tips.MediatorName);
            }
        }
    }

    /// <summary>
    /// Applying to a guild that is gone: the hero lists the guilds (40000, with its applications, 40016) while another
    /// player's guild is there, then its only member leaves it; the hero's application (APPLY_ENTER_GUILD, 40009) is
    /// refused, so no sent tip is shown and the guild is not marked as applied to.
    /// </summary>
    [Fact]
    public void AnApplicationToAGuildThatIsGoneIsNotToldAsSent()
    {
        using (var town = new WaysInTests.Town("applier"))
        using (var founder = new ServerSocialTests.OtherPlayer(town.server.Port, "founder", "Founder"))
        {
            founder.Send(61002, new JObject { ["content"] = "!level 40" });
            founder.Send(61002, new JObject { ["content"] = "!money gold 500" });
            founder.Send(40003, new JObject { ["name"] = "Owls" });
            Assert.Equal(0, (int)founder.Wait(40003)["result"]);
            founder.Send(40000, new JObject { ["page"] = 1 });
            long gid = (long)founder.Wait(40000)["list"][0]["id"];
            GuildActivityTests.Note("GET_APPLYABLE_GUILD_LIST", 1);
            Until(() => ManagerTemplate<GuildManager>.instance.appliedGuildIDList != null, "the guild list");
            founder.Send(40004, new JObject());
            founder.Wait(40004);

            var tips = new ServerSocialTests.Tips();
            Facade.Instance.RegisterMediator(tips);
            try
            {
                bool replied = false;
                EventListener reply = args => replied = true;
                ProtocolManager.instance.AddProtocolListent(40009, reply);
                GuildActivityTests.Note("APPLY_ENTER_GUILD", gid);
                Until(() => replied, "the refusal");
                ProtocolManager.instance.RemoveProtocolListent(40009, reply);
                PlayerLoop.Run(5);
                Assert.False(tips.Saw(1, "Application sent"));
                Assert.DoesNotContain(gid, ManagerTemplate<GuildManager>.instance.appliedGuildIDList);
            }
            finally
            {
                Facade.Instance.RemoveMediator(tips.MediatorName);
            }
        }
    }
}
