using System.Linq;
using PrireLin.Managers;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Xunit;
using static CrossBattleTests;
using static GuildActivityTests;

/// <summary>
/// The guild storage as a user goes it: a founder in the town (WaysInTests.Town) opens GuildStorageView with
/// GuildView's storage tab (and leaves the panel by its frame's close button); a click on a slot brings GuildMediator's item tips, whose buttons send, and the
/// replies land in GuildManager, the page and the bag.
/// </summary>
public class GuildStorageTests
{
    static GuildStorageItemSlot[] Stored(GuildStorageView view) =>
        view.grid.GetComponentsInChildren<GuildStorageItemSlot>().Where(s => s.gameObject.activeSelf && s.slotItem != null).ToArray();

    /// <summary>Clicks the stored item, then its tips' button of that key (GuildMediator's exchange, discard).</summary>
    static void Tip(GuildStorageView view, string key)
    {
        Click(Until(() => Stored(view).SingleOrDefault(), "the stored sword").btnCusSlot);
        Click(QuestJobsTests.Shown<UIButton>(b => b.name == key));
    }

    /// <summary>The founder's storage page after the bag's sword (GoodscfgTbl guildDonateReward 20) is donated from its donate panel's tips (40080).</summary>
    static GuildStorageView Donated(out GuildManager guild)
    {
        var g = guild = Found("!level 40");
        Gm("!goods 300011 1");
        Until(() => ManagerTemplate<ItemManager>.instance.SpecifyItemCount(300011) == 1, "the sword");
        Click(Until(Active<GuildView>, "the guild panel").BtnGuildStorage);   // GuildPanel comes up once the guild is founded
        var view = Until(Active<GuildStorageView>, "the storage page");
        Click(view.backPackBtn);
        Click(Until(() => view.DonateGoodsGrid.GetComponentsInChildren<CommonItemSlot>().FirstOrDefault(s => s.gameObject.activeSelf && s.Item?.itemcfg.id == 300011), "the sword listed").btnSlot);
        Click(QuestJobsTests.Shown<UIButton>(b => b.name == "donate"));
        Until(() => g.guildStorageGoods.Count == 1 && Stored(view).Length == 1, "the sword stored");
        return view;
    }

    /// <summary>
    /// The donated sword leaves the bag for the storage page and gives 20 contribution. Its price is donatePrice 30: the
    /// tips' exchange shows how much is missing (tip 567, 10) and sends nothing; after a diamond donation (+30) it takes
    /// the sword (40068) back into the bag for 30.
    /// </summary>
    [Fact]
    public void DonatedSwordGoesToTheStoragePageAndIsExchangedForContribution()
    {
        using (new WaysInTests.Town("keeper"))
        {
            var view = Donated(out var guild);
            var items = ManagerTemplate<ItemManager>.instance;
            Assert.Equal((0, 20), (items.SpecifyItemCount(300011), PlayerManager.me.donate));
            Assert.Equal(300011, Stored(view).Single().slotItem.itemcfg.id);
            Tip(view, "exchange");
            CrossBattleTests.Tip("Not enough guild contribution, 10 more needed");

            Gm("!money gold 10");
            Note("GUILD_DONATE", new DonateOBJ(2, 0));
            Until(() => PlayerManager.me.donate == 50, "the donation");
            Tip(view, "exchange");
            Until(() => guild.guildStorageGoods.Count == 0 && Stored(view).Length == 0 && items.SpecifyItemCount(300011) == 1 && PlayerManager.me.donate == 20, "the exchange");
            Click(Active<GuildView>().GetComponentInChildren<PanelBG>().closeButton);   // the panel's frame (BGTemplate) closes it
            Until(() => !ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Guild/GuildPanel") && Active<GuildView>() == null, "the guild panel closed");
        }
    }

    /// <summary>
    /// An applicant (another player's 40009) is listed in ApplyMemberView (the member page's BtnApplyMember), whose accept
    /// (40007) makes him a member; its BtnQuit closes it back to the guild panel's member page.
    /// </summary>
    [Fact]
    public void AnApplicantIsAcceptedInTheApplicationsViewWhichItsQuitCloses()
    {
        using (var town = new WaysInTests.Town("recruiter"))
        using (var bob = new ServerSocialTests.OtherPlayer(town.server.Port, "applicant", "Bob"))
        {
            var guild = Found("!level 40");
            Click(Until(Active<GuildView>, "the guild panel").BtnGuildMember);
            bob.Send(40009, new JObject { ["gid"] = PlayerManager.me.guild_id });
            Until(() => guild.appliedPlayerDict.ContainsKey(bob.id), "the application");
            Click(Until(Active<MemberView>, "the member page").BtnApplyMember);
            var view = Until(Active<ApplyMemberView>, "the applications");
            var row = Until(() => view.ItemsGrid.GetComponentsInChildren<ApplyManagerItem>().SingleOrDefault(i => i.gameObject.activeSelf), "Bob's row");
            Assert.Equal("Bob", row.txtName.text);
            Click(row.btnAccept);
            Until(() => guild.MemberInfoList.Any(m => m.id == bob.id) && guild.appliedPlayerDict.Count == 0, "Bob a member");
            Click(view.BtnQuit);
            Until(() => Active<ApplyMemberView>() == null && Active<MemberView>() != null, "the member page again");
        }
    }

    /// <summary>A stored item's protection countdown (GuildStorageItemSlot) of a day and more: the hours left over follow the
    /// days, 90061 seconds giving 1 day, 1 hour, 1 minute and 1 second.</summary>
    [Fact]
    public void ProtectionCountdownOfADayShowsTheHoursLeftOver()
    {
        Assert.Equal("01:01:01:01", ManagerTemplate<TimeManager>.instance.TimeFormatColonShort(90061));
    }

    /// <summary>The master's tips on a stored item offer the discard (40069), which takes it out of the storage.</summary>
    [Fact]
    public void TheMasterDiscardsFromTheStorage()
    {
        using (new WaysInTests.Town("warden"))
        {
            var view = Donated(out var guild);
            Tip(view, "discard");
            Until(() => guild.guildStorageGoods.Count == 0 && Stored(view).Length == 0, "the discard");
        }
    }
}
