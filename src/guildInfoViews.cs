/*
 * Views for the guild management page. GuildMangerView hears "SELECT_MEMBER" from
 * NoticeMemberInfoItem rows, moves the highlight and hands the row to MemberInfoGroup.
 * MemberInfoGroup shows the member's details and routes chat, friend, arrange, remove and
 * quit-guild actions. Arrange and remove are enabled only against members whose position number is
 * larger than the local player's. LevelUpView compares the guild fund with the upgrade cost and,
 * after item and currency checks, sends "UPGRADE_GUILD".
 */
using Config;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using UnityEngine;

public class GuildMangerView : MonoBehaviour
{
    public MemberInfoGroup memberInfo;

    private NoticeMemberInfoItem lastSelectedItem;

    private void Start()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "SELECT_MEMBER", new EventListener(this.ShowPlayerInfo), false, false);
    }

    /// <summary>
    /// args[0] must be a NoticeMemberInfoItem; picking the same row again does nothing, otherwise
    /// the old highlight is turned off before the new one is turned on.
    /// </summary>
    public void ShowPlayerInfo(params object[] args)
    {
        NoticeMemberInfoItem item = args[0] as NoticeMemberInfoItem;
        if (this.lastSelectedItem == item)
        {
            return;
        }
        if (this.lastSelectedItem != null)
        {
            this.lastSelectedItem.SelectSP.active = false;
        }
        item.SelectSP.active = true;
        this.lastSelectedItem = item;
        this.memberInfo.gameObject.SetActive(true);
        this.memberInfo.UpdatePlayerInfo(item);
    }
}

public class GuildMedalBox : MonoBehaviour
{
    public UIButton BtnGoto;

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(this.BtnGoto).onClick = new UIEventListener.VoidDelegate(this.OnClickGotoNpc);
    }

    private void OnClickGotoNpc(GameObject go)
    {
        // Passes a fixed NPC id and the main city id from MapSceneManager.
        ManagerTemplate<NpcManager>.instance.GuideToNPC(10010, (int)ManagerTemplate<MapSceneManager>.instance.MainCityId);
    }
}

public class LevelUpView : UIViewBase
{
    public UIButton BtnComfirm;

    public UILabel txtGuildCoin;

    public UILabel txtGoodsCount;

    public UILabel txtLevel;

    public Color normalColor;

    private GuildUplv info;

    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(this.BtnComfirm).onClick = new UIEventListener.VoidDelegate(this.OnClickComfirm);
    }

    private void OnEnable()
    {
        // Read again on every enable, together with the current fund.
        this.info = ManagerTemplate<GuildManager>.instance.GetGuildUpConfig();
        // Shows fund/cost using the first upvlCost entry; e.g. 800/1000 turns red because the fund
        // is below the cost.
        this.txtGuildCoin.text = ManagerTemplate<GuildManager>.instance.guildInfo.cur_fund_value + "/" + this.info.upvlCost[0].value.ToString();
        if (ManagerTemplate<GuildManager>.instance.guildInfo.cur_fund_value < this.info.upvlCost[0].value)
        {
            this.txtGuildCoin.color = Color.red;
        }
        else
        {
            this.txtGuildCoin.color = this.normalColor;
        }
        this.txtLevel.text = ManagerTemplate<GuildManager>.instance.guildInfo.level.ToString();
    }

    private void OnClickComfirm(GameObject go)
    {
        // Items are checked before currency, so tip 254 shows even when both are short.
        if (!ManagerTemplate<GuildManager>.instance.IsGuildLevelUpItemEnough())
        {
            TipsManager.ShowTip(254);
            return;
        }
        if (!ManagerTemplate<GuildManager>.instance.IsGuildLevelUpCurrencyEnough())
        {
            TipsManager.ShowTip(255);
            return;
        }
        Facade.Instance.SendNotification(GuildCommand.NAME, 0, "UPGRADE_GUILD");
        this.OnClickClose(null);
    }

    private void OnClickClose(GameObject go)
    {
        // The panel is destroyed rather than returned to the pool.
        UnityEngine.Object.Destroy(base.gameObject);
    }
}

public class MemberInfoGroup : MonoBehaviour
{
    public UILabel TxtNickname;

    public UILabel TxtSex;

    public UILabel TxtCareer;

    public UILabel TxtLevel;

    public UILabel TxtFight;

    public UILabel TxtContribute;

    public UIButton BtnChat;

    public UIButton BtnFriend;

    public UIButton BtnArrange;

    public UIButton BtnQuitMember;

    public UIButton BtnQuitGuild;

    public GameObject MemberContrl;

    public GameObject MyContrl;

    /// <summary>
    /// Set only by UpdatePlayerInfo. Start shows the player's own entry without setting it, so list
    /// refreshes do nothing until a row is picked.
    /// </summary>
    private MemberInfo lastInfo;

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(this.BtnChat).onClick = new UIEventListener.VoidDelegate(this.OnClickChat);
        Pool.GetComponent<UIEventListener>(this.BtnFriend).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnFriend);
        Pool.GetComponent<UIEventListener>(this.BtnArrange).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnArrange);
        Pool.GetComponent<UIEventListener>(this.BtnQuitMember).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnQuitMember);
        Pool.GetComponent<UIEventListener>(this.BtnQuitGuild).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnQuitGuild);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_MEMBER_LIST_COMP", new EventListener(this.UpdateMemberInfo), false, false);
        this.ShowPlayerInfo(ManagerTemplate<GuildManager>.instance.GetMemberInfo(PlayerManager.me.id));
    }

    private void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_MEMBER_LIST_COMP", new EventListener(this.UpdateMemberInfo));
    }

    private void OnClickBtnQuitGuild(GameObject go)
    {
        Pool.Get("UI/Prefab/Guild/Page/Member/QuitGuildPanel", Scene.Instance.uiLayer);
    }

    private void UpdateMemberInfo(params object[] args)
    {
        if (this.lastInfo != null)
        {
            // If the selected id is still in the guild, the stored lastInfo is shown again;
            // otherwise the player's own entry is shown and lastInfo stays as it was.
            MemberInfo info = ManagerTemplate<GuildManager>.instance.GetMemberInfo(this.lastInfo.id);
            if (info != null)
            {
                this.ShowPlayerInfo(this.lastInfo);
            }
            else
            {
                this.ShowPlayerInfo(ManagerTemplate<GuildManager>.instance.GetMemberInfo(PlayerManager.me.id));
            }
        }
    }

    private void OnClickBtnQuitMember(GameObject go)
    {
        if (!ManagerTemplate<GuildManager>.instance.CanQuitMember())
        {
            TipsManager.ShowOTTip("guild_limit_position", new string[0]);
            return;
        }
        // Removing someone needs another member to be selected; the player's own entry is refused.
        if (this.lastInfo != null && this.lastInfo.id != PlayerManager.me.id)
        {
            GameObject quitComfirm = Pool.Get("UI/Prefab/Guild/Page/Member/QuitMemberComfirmPanel", Scene.Instance.uiLayer);
            quitComfirm.GetComponent<QuitMemberConfirmPanel>().SetData(this.lastInfo);
        }
        else
        {
            TipsManager.ShowOTTip("no_member_selected", new string[0]);
        }
    }

    private void OnClickBtnArrange(GameObject go)
    {
        // Uses the same larger-position-number rule as MemberInfoItem.
        if (this.lastInfo != null && ManagerTemplate<GuildManager>.instance.CanArrangeMember() && this.lastInfo.position > ManagerTemplate<GuildManager>.instance.memberInfo.position)
        {
            Facade.Instance.SendNotification("ARRANGE_MEMBER_POSITION", this.lastInfo);
        }
        else
        {
            TipsManager.ShowOTTip("guild_limit_position", new string[0]);
        }
    }

    private void OnClickBtnFriend(GameObject go)
    {
        if (this.lastInfo != null && this.lastInfo.id != PlayerManager.me.id)
        {
            // Looks the member up as a friend by name.
            Facade.Instance.SendNotification(Social_NewCommand.NAME, this.lastInfo.name, "_SOCIAL_LOOKFOR_FRIEND");
        }
        else
        {
            TipsManager.ShowOTTip("no_member_selected", new string[0]);
        }
    }

    private void OnClickChat(GameObject go)
    {
        if (this.lastInfo != null && this.lastInfo.id != PlayerManager.me.id)
        {
            ChatPrivateOBJ data = new ChatPrivateOBJ();
            data.playerID = this.lastInfo.id;
            data.playerName = this.lastInfo.name;
            Facade.Instance.SendNotification("CHAT_PRIVATE", data);
        }
        else
        {
            TipsManager.ShowOTTip("no_member_selected", new string[0]);
        }
    }

    public void UpdatePlayerInfo(NoticeMemberInfoItem item)
    {
        this.lastInfo = item.info;
        this.ShowPlayerInfo(this.lastInfo);
    }

    private void ShowPlayerInfo(MemberInfo info)
    {
        // With null info the labels keep their old text, the member controls are shown, and the
        // method returns before the buttons are enabled or disabled.
        if (info != null)
        {
            this.TxtNickname.text = info.name;
            this.TxtSex.text = OTManager.Get("sex" + info.sex, new string[0]);
            this.TxtCareer.text = OTManager.Get("career" + info.career, new string[0]);
            this.TxtLevel.text = info.level.ToString();
            this.TxtFight.text = info.combat.ToString();
            this.TxtContribute.text = info.donate.ToString();
        }
        // The player's own entry shows MyContrl, which holds quit-guild, in place of the member
        // controls.
        if (info != null && info.id == PlayerManager.me.id)
        {
            this.MyContrl.SetActive(true);
            this.MemberContrl.SetActive(false);
        }
        else
        {
            this.MyContrl.SetActive(false);
            this.MemberContrl.SetActive(true);
        }
        if (info == null)
        {
            return;
        }
        // Needs the local player's own entry in GuildManager. With own position 2 and a target at
        // 4, each button is enabled if its permission check passes.
        int myPosition = ManagerTemplate<GuildManager>.instance.GetMemberInfo(PlayerManager.me.id).position;
        this.BtnQuitMember.isEnabled = (ManagerTemplate<GuildManager>.instance.CanQuitMember() && myPosition < info.position);
        this.BtnArrange.isEnabled = (ManagerTemplate<GuildManager>.instance.CanArrangeMember() && myPosition < info.position);
    }
}

/// <summary>
/// Payload for "CHAT_PRIVATE"; only playerID and playerName are filled here.
/// </summary>
public class ChatPrivateOBJ
{
    public long playerID;

    public string playerName;

    public int playerVIP;

    public string message;
}
