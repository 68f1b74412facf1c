/*
 * Hosts the guild window's pages. Each page is created lazily from a pooled prefab under ViewCon
 * the first time its toggle turns on, and afterwards is only shown or hidden. _Awake wires every
 * page toggle and the red-point buttons once. _Init subscribes to player and guild tree updates,
 * registers a donate-change notify, requests guild and adventure data and fills the donate label;
 * _OnDisable removes the two listeners _Init added. _FunPanel opens a page by string code and
 * closes the window when the player has no guild.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class GuildView : Panel
{
    public UIToggle BtnGuildInfo;
    public UIToggle BtnGuildStorage;
    public UIToggle BtnGuildMember;
    public UIToggle BtnGuildActivity;
    public UIToggle BtnGuildSkill;
    public UIToggle BtnFruit;
    public UILabel myDonateValue;
    public GameObject ViewCon;
    [HideInInspector]
    public GameObject GuildInfoView;
    public List<UIButton> btnList = new List<UIButton>();

    /// <summary>
    /// Page instances stay null until their toggle first turns on; once set they are reused rather
    /// than fetched from the pool again.
    /// </summary>
    GameObject _guildStorageView = null;
    MemberView _guildMemberView = null;
    GameObject _guildActivityView = null;
    GameObject _guildSkillView = null;
    GameObject _guildFruitView = null;

    public MemberView guildMemberView
    {
        get
        {
            return _guildMemberView;
        }
    }
    int _initOpenIndex = -1;

    protected override void _Awake()
    {
        base._Awake();
        // Each button in btnList reports clicks to _OnClickBtn, which passes that button's hint id
        // to the red-point manager.
        for (int index = 0; index < btnList.Count; ++index)
        {
            Pool.GetComponent<UIEventListener>(btnList[index].gameObject).onClick = _OnClickBtn;
        }
        EventDelegate.Add(BtnGuildInfo.onChange, OnClickGuildinfoToggle);
        EventDelegate.Add(BtnGuildStorage.onChange, _OnClickGuildStorageToggle);
        EventDelegate.Add(BtnGuildMember.onChange, _OnClickGuildMemberToggle);
        EventDelegate.Add(BtnGuildActivity.onChange, _OnClickGuildActivityToggle);
        EventDelegate.Add(BtnGuildSkill.onChange, _OnClickGuildSkillToggle);
        EventDelegate.Add(BtnFruit.onChange, OnClickFruit);
    }

    protected override void _OnDisable()
    {
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);
        // Mirrors the two AddEventListener calls in _Init with the same targets, names and
        // handlers; any mismatch would leave a handler registered after the window is hidden.
        EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, "UPDATE_GUILD_TREEE", _OnGuildTreeUpdatd);
    }

    /// <summary>
    /// Indices outside btnList and buttons without a hint are ignored, which also covers the -1
    /// that FindIndex returns for an unknown object.
    /// </summary>
    void _OnClickDailyRedPoint(int index)
    {
        if (index >= 0 && index < btnList.Count && null != btnList[index].hint)
        {
            ManagerTemplate<RedPointManager>.instance.OnClickDailyRedPoint(btnList[index].hint.id);
        }
    }

    void _OnClickBtn(GameObject go)
    {
        int index = btnList.FindIndex(it => it.gameObject == go);
        _OnClickDailyRedPoint(index);
    }

    /// <summary>
    /// Binds each page button's hint to its red-point key, then refreshes the member-recruit shine.
    /// </summary>
    protected override void _FirstInit()
    {
        base._FirstInit();
        ManagerTemplate<RedPointManager>.instance.bindView("GUILD_INFO", BtnGuildInfo.GetComponent<UIButton>().hint);
        ManagerTemplate<RedPointManager>.instance.bindView("GUILD_STORAGE", BtnGuildStorage.GetComponent<UIButton>().hint);
        ManagerTemplate<RedPointManager>.instance.bindView("GUILD_MEMBER_MANAGE", BtnGuildMember.GetComponent<UIButton>().hint);
        ManagerTemplate<RedPointManager>.instance.bindView("GUILD_ACTIVITY", BtnGuildActivity.GetComponent<UIButton>().hint);
        ManagerTemplate<RedPointManager>.instance.bindView("GUILD_LEARN_SKILL", BtnGuildSkill.GetComponent<UIButton>().hint);
        ManagerTemplate<RedPointManager>.instance.bindView("ROLE_Fruit", BtnFruit.GetComponent<UIButton>().hint);
        UpdateAllShine();
    }

    void ReqAdventrueInfo()
    {
        NetProtocol.AdventureQueryAllReq r = new NetProtocol.AdventureQueryAllReq();
        ProtocolManager.instance.SendMessage(CommandCode.ADVENTURE_QUERY_ALL_REQ, r);
    }

    void UpdateAllShine()
    {
        ManagerTemplate<GuildManager>.instance.UpdateShineMemberRecruit();
    }

    void _OnGuildTreeUpdatd(params object[] args)
    {
        UpdateGuildTree();
    }
    public void UpdateGuildTree()
    {
        // Does nothing until the info page exists, so a tree update that arrives earlier is not
        // kept by this class.
        if (GuildInfoView != null)
        {
            GuildInfoView.GetComponent<GuildInfoGroup>().UpdateGuildTreeInfo(ManagerTemplate<GuildManager>.instance.guildTreeInfo);
        }
    }

    protected override void _Init()
    {
        EventManager.instance.DispatchEvent(EventManager.instance, "GUILD_MEMBER_SHINE", new object[0]);
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate, false, false);
        EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, "UPDATE_GUILD_TREEE", _OnGuildTreeUpdatd, false, false);

        // Registers a notify for this view's UPDATE_PLAYER_INFO event tied to the donate property;
        // the listener added just above routes that event to _OnPlayerInfoUpdate.
        var personalInfoUpdateEvent = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        personalInfoUpdateEvent.addIntProp(PlayerProperty.IntPropertyUpdateType.donate);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(personalInfoUpdateEvent);

        // Guild info and adventure data are requested, while the donate label is filled straight
        // away from local player data.
        ManagerTemplate<GuildManager>.instance.GetGuildInfo(new object[0]);
        _UpdateMyDonateValue();
        ReqAdventrueInfo();
    }

    void _OnPlayerInfoUpdate(params object[] args)
    {
        _UpdateMyDonateValue();
    }

    void _UpdateMyDonateValue()
    {
        myDonateValue.text = CurrencyUtil.GetCurrencyNum(PlayerManager.me.donate, false, false, false);
    }
    /// <summary>
    /// Every page toggle handler follows this pattern. On switch-on it fetches the prefab once from
    /// the pool under ViewCon or re-shows the kept instance; on switch-off it hides the page if it
    /// exists. Pages are never destroyed here.
    /// </summary>
    void OnClickGuildinfoToggle()
    {
        if (BtnGuildInfo.value)
        {
            if (GuildInfoView == null)
            {
                GuildInfoView = Pool.Get("UI/Prefab/Guild/Page/Info/GuildInfo", ViewCon.transform);
            }
            else
            {
                GuildInfoView.SetActive(true);
            }
        }
        else
        {
            if (GuildInfoView != null)
            {
                GuildInfoView.SetActive(false);
            }
        }
    }

    void _OnClickGuildStorageToggle()
    {
        if (BtnGuildStorage.value)
        {
            if (_guildStorageView == null)
            {
                _guildStorageView = Pool.Get("UI/Prefab/Guild/Page/storage/GuildStorage", ViewCon.transform);
            }
            else
            {
                _guildStorageView.SetActive(true);
            }
        }
        else
        {
            if (_guildStorageView != null)
            {
                _guildStorageView.SetActive(false);
            }
        }
    }

    void _OnClickGuildMemberToggle()
    {
        if (BtnGuildMember.value)
        {
            if (_guildMemberView == null)
            {
                // The member page is kept as its MemberView component, which guildMemberView
                // exposes; it stays null until this toggle first turns on.
                _guildMemberView = Pool.Get("UI/Prefab/Guild/Page/Member/MemberView", ViewCon.transform).GetComponent<MemberView>();
            }
            else
            {
                _guildMemberView.gameObject.SetActive(true);
            }
        }
        else
        {
            if (_guildMemberView != null)
            {
                _guildMemberView.gameObject.SetActive(false);
            }
        }
    }

    void _OnClickGuildSkillToggle()
    {
        if (BtnGuildSkill.value)
        {
            if (null == _guildSkillView)
            {
                _guildSkillView = Pool.Get("UI/Prefab/Guild/Page/Skill/GuildSkillView", ViewCon.transform);
            }
            else
            {
                _guildSkillView.SetActive(true);
            }
        }
        else
        {
            if (_guildSkillView != null)
            {
                _guildSkillView.SetActive(false);
            }
        }
    }

    void OnClickFruit()
    {
        if (BtnFruit.value)
        {
            if (null == _guildFruitView)
            {
                _guildFruitView = Pool.Get("UI/Prefab/Role/RoleFruitView", ViewCon.transform);
            }
            else
            {
                _guildFruitView.SetActive(true);
            }
        }
        else
        {
            if (_guildFruitView != null)
            {
                _guildFruitView.SetActive(false);
            }
        }
    }


    void _OnClickGuildActivityToggle()
    {
        if (BtnGuildActivity.value)
        {

            if (_guildActivityView == null)
            {
                _guildActivityView = Pool.Get("UI/Prefab/Guild/Page/GuildActivity/GuildActivityContentsView", ViewCon.transform);
            }
            else
            {
                _guildActivityView.SetActive(true);
            }
        }
        else
        {
            if (_guildActivityView != null)
            {
                _guildActivityView.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A guild_id of 0 closes the window at once. Codes "1", "2", "3", "6" and "7" select the info,
    /// member, activity, storage and fruit pages; any other code falls back to info. A
    /// one-character code is then parsed as a btnList index for the red-point click, e.g. "3" uses
    /// index 3; longer codes skip this step.
    /// </summary>
    public override void _FunPanel(string funType)
    {
        if (PlayerManager.me.guild_id == 0) 
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
            return;
        }
        if (funType == "1")
        {
            BtnGuildInfo.value = true;
        }
        else if (funType == "2")
        {
            BtnGuildMember.value = true;
        }
        else if (funType == "3")
        {
            BtnGuildActivity.value = true;
        }
        else if (funType == "6")
        {
            BtnGuildStorage.value = true;
        }
        else if (funType == "7") {
            BtnFruit.value = true;
        }
        else
        {
            BtnGuildInfo.value = true;
        }
        UpdateAllShine();
        if (funType.Length == 1)
        {
            _OnClickDailyRedPoint(int.Parse(funType));
        }
    }

    /// <summary>
    /// Stores the index. For 0 or below it replaces the index with the first active button in
    /// btnList whose toggle is on, if there is one; otherwise the given value is kept.
    /// </summary>
    void _SetInitOpenIndex(int index)
    {
        _initOpenIndex = index;
        if (_initOpenIndex <= 0)
        {
            int findIndex = btnList.FindIndex(it => it.gameObject.activeInHierarchy && it.GetComponent<UIToggle>().value == true);
            if (findIndex >= 0)
            {
                _initOpenIndex = findIndex;
            }
        }
    }

}
