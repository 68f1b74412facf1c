/*
 * Runs the guild boss-summoning panel, which shows the player's own entry, a reusable list of
 * other players' entries, and a detail area for whichever entry is selected. OnEnable asks the
 * server for all entries and immediately draws from the guild manager's cached data; the
 * UPDATE_ADVENTURE_PANEL event redraws the panel. ShowInfo rebuilds everything and ends by
 * selecting the player's own entry, and SetSelectAdInfo fills the boss, reward and button areas
 * for one entry. selectInfo is the shared state: the fight and help buttons act on it, and Update
 * counts down its boss time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class SpiritWorldPanel : MonoBehaviour
{
    public UILabel txtMonsterName;
    public UILabel txtLeftTime;
    public UISlider hpSlider;
    public UILabel hpSliderValueTxt;
    public TextureAssetLoader monsterLoader;
    public UITexture monsterDummy;
    public UIButton selfInfoBtn;

    public UILabel slotNameTxt;
    public UILabel noAnyInfosTxt;

    public UILabel rewardTitleTxt;

    public PhalanxBox showingRewards;
    public GameObject showingRewardsGo;

    public GameObject canRewardEffectGo;

    public UILabel txtGoodNum;
    public UILabel txtCallTimes;
    public UIButton btnCall;
    public UIButton btnFight;
    public UILabel txtCostnum;
    public UILabel txtFight;
    public UISprite costIcon;

    public UIButton btnRule;
    public UIButton btnHelpFight;

    public GameObject callCostObj;
    public GameObject helpObj;


    public PlayerInfoItem myInfoItem;
    public GameObject tempPlayerInfo;
    private List<GameObject> playerInfoList = new List<GameObject>();
    public GameObject rewardTemplate;
    public UIGrid infoGrid;
    /// <summary>
    /// The entry currently shown in the detail area. ShowInfo, SetSelectAdInfo and ShowMyInfo
    /// replace it. It becomes null when the self button is pressed (until ShowInfo refills it) and
    /// when its boss timer runs out.
    /// </summary>
    private NetProtocol.AdventureInfo selectInfo;
    private CommonItemSlot _rewardsReviewSlot;
    private List<GameObject> rewardList = new List<GameObject>();

    /// <summary>
    /// Seconds until the next Update tick, and the one-second period that count resets to.
    /// </summary>
    private float delTime = 1;
    private float tickTime = 1;

    private void Awake()
    {
        // Created in Awake because OnEnable, which runs before Start, already draws rewards into
        // this slot.
        _rewardsReviewSlot = ManagerTemplate<UIManager>.instance.createItemSlot(rewardTemplate, UIManager.ObjectType.OT_ITEM);
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnCall).onClick = OnClickBtnCall;
        Pool.GetComponent<UIEventListener>(btnFight).onClick = OnClickBtnFight;
        Pool.GetComponent<UIEventListener>(btnRule).onClick = OnClickBtnRule;
        Pool.GetComponent<UIEventListener>(btnHelpFight).onClick = OnClickBtnHelpFight;
        Pool.GetComponent<UIEventListener>(selfInfoBtn).onClick = _OnClickSelfInfoBtn;

        EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, "UPDATE_ADVENTURE_PANEL", UpdatePanel);
    }

    void UpdatePanel(params object[] args)
    {
        ShowInfo();
    }

    void ReqAdventrueInfo()
    {
        NetProtocol.AdventureQueryAllReq req = new NetProtocol.AdventureQueryAllReq();
        ProtocolManager.instance.SendMessage(CommandCode.ADVENTURE_QUERY_ALL_REQ, req);
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, "UPDATE_ADVENTURE_PANEL", UpdatePanel);
    }
    private void OnClickBtnHelpFight(GameObject go)
    {
        EnterAdventure();
    }

    private void OnClickBtnRule(GameObject go)
    {
        TextTip.show(15);
    }

    private void OnClickBtnFight(GameObject go)
    {
        EnterAdventure();
    }

    private void EnterAdventure()
    {
        // Without a selection, the fight and help buttons do nothing. Only the player's own entry
        // in reward state 1 claims the reward. Any other entry, own or not, sends an enter request
        // with the owner's id and the entry id.
        if (selectInfo != null)
        {
            if (selectInfo.player_info.id == PlayerManager.me.id && selectInfo.reward_state == 1)
            {
                ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_ADVENTURE_REWARD_REQ, new NetProtocol.DungeonAdventureRewardReq() { adventure_id = (int)selectInfo.id });
            }
            else
            {
                NetProtocol.EnterAdventureReq req = new NetProtocol.EnterAdventureReq();
                req.player_id = selectInfo.player_info.id;
                req.adven_id = selectInfo.id;
                ProtocolManager.instance.SendMessage(CommandCode.ENTER_ADVENTURE_REQ, req);
            }
        }
    }

    private void OnClickBtnCall(GameObject go)
    {
        // Checks run in order: a config for the player's level, then remaining daily summons, then
        // the summon cost. The first check to fail shows its tip, and nothing is sent.
        Config.Cfgadventure cfg = ManagerTemplate<DungeonsManager>.instance.GetAdventureByLv(PlayerManager.me.lv, PlayerManager.me.inner_lv);
        if (null == cfg)
        {
            TipsManager.ShowTip("转生等级不足");
            return;
        }
        //check times and currency
        if (!ManagerTemplate<GuildManager>.instance.IsSpiritWorldTimesEnough())
        {
            TipsManager.ShowTip("今天召唤次数已经用完，无法召唤！");
            return;
        }
        if (!ManagerTemplate<GuildManager>.instance.IsSpiritWorldCurrencyEnough())
        {
            TipsManager.ShowTip("道具不足，无法召唤！");
            return;
        }
        ProtocolManager.instance.SendMessage(CommandCode.ACTIVE_ADVENTURE_REQ, null);
    }

    private void _OnClickSelfInfoBtn(GameObject go)
    {
        // Clearing the selection makes ShowInfo fall back to the player's own entry, real or
        // placeholder.
        selectInfo = null;
        ShowInfo();
    }

    void OnEnable()
    {
        ReqAdventrueInfo();
        ShowInfo();
    }

    void Update()
    {
        delTime -= Time.deltaTime;
        if (delTime < 0)
        {
            delTime = tickTime;
            // Once a second, the selected boss's time is decremented in place and the label
            // refreshed. At zero the selection is dropped and a fresh query is sent, which also
            // stops this countdown until something selects an entry again.
            if (selectInfo != null  && selectInfo.boss_info != null)
            {
                if (selectInfo.time > 0)
                {
                    selectInfo.time--;
                    txtLeftTime.text = "Boss将于" + TimeManager.TimeFormat_Full(selectInfo.time) + "后消失";
                }
                else
                {
                    selectInfo = null;

                    ProtocolManager.instance.SendMessage(CommandCode.ADVENTURE_QUERY_ALL_REQ, null);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the reward preview, the list highlights and the showing rewards, then branches on
    /// ownership. For the player's own entry, ShowMyInfo may then swap selectInfo for the guild
    /// manager's copy and clears every list highlight.
    /// </summary>
    public void SetSelectAdInfo(NetProtocol.AdventureInfo selectInfo)
    {
        this.selectInfo = selectInfo;
        ShowReward(selectInfo);
        myInfoItem.SetSelect(selectInfo);
        for (int i = 0; i < playerInfoList.Count; i++)
        {
            playerInfoList[i].GetComponent<PlayerInfoItem>().SetSelect(selectInfo);
        }

        _UpdateShowingRewards(selectInfo);

        //自己的
        if (selectInfo.player_info.id == PlayerManager.me.id)
        {
            ShowMyInfo();
        }
        else
        {
            btnFight.gameObject.SetActive(false);
            ShowHelpObj(true);
            if (selectInfo.boss_info != null)
            {
                ShowMonsterInfo();
            }
            // Help rewards left are the maximum minus those already taken; with a maximum of 5 and
            // 2 taken, the label reads 3/5.
            int left_help_times = ManagerTemplate<GuildManager>.instance.adventureResp.max_join_reward_times - ManagerTemplate<GuildManager>.instance.adventureResp.join_reward_times;
            txtCallTimes.text = "协助奖次数：[00ff00]"+left_help_times+"/"+ManagerTemplate<GuildManager>.instance.adventureResp.max_join_reward_times;
            //按钮状态
            if (ManagerTemplate<GuildManager>.instance.IsEnterAdventure(selectInfo.id))
            {
                // A player who already entered this boss sees the help button disabled.
                btnHelpFight.isEnabled = false;
                btnHelpFight.SetButtonLabel("已挑战");
            }
            else
            {
                btnHelpFight.isEnabled = true;
                btnHelpFight.SetButtonLabel("挑战");
            }
        }
        // The self button, which returns to the player's own entry, is shown only while viewing
        // someone else's entry.
        selfInfoBtn.gameObject.SetActive(selectInfo.player_info.id != PlayerManager.me.id);
    }

    void _UpdateShowingRewards(NetProtocol.AdventureInfo info)
    {
        // Looked up through GetAdventureData, unlike the preview, which uses GetAdventureById. The
        // box is reset with the award count, and each item is then filled from showingAward by
        // index.
        Config.Cfgadventure cfg = ManagerTemplate<DungeonsManager>.instance.GetAdventureData(info.cfg_id);
        if (cfg == null)
        {
            showingRewardsGo.gameObject.SetActive(false);
            return;
        }
        showingRewardsGo.gameObject.SetActive(cfg.showingAward.Count > 0);
        showingRewards.Reset(1, cfg.showingAward.Count, cfg.showingAward.Count);
        for (int i = 0; i < showingRewards.items.Count; i ++)
        {
            showingRewards.items[i].GetComponent<CommonItemSlot>().UpdateSlot(cfg.showingAward[i], null, true);
        }
    }

    private void ShowHelpObj(bool isShow)
    {
        // Exactly one of the summon-cost area and the help area is visible.
        callCostObj.SetActive(!isShow);
        helpObj.SetActive(isShow);
    }

    public void ShowInfo()
    {
        //先创建假的
        NetProtocol.AdventureInfo dungeonInfo = _CreateDumyAdventureInfo();
        // The placeholder is also the default selection, so the panel always ends with the
        // player's own entry selected.
        selectInfo = dungeonInfo;
        //创建自己
        _SetMyInfo(dungeonInfo);
        ShowReward(dungeonInfo);

        NetProtocol.AdventureInfo[] infoArray = ManagerTemplate<GuildManager>.instance.GetAvailableAdventureInfoList();
        GameObject item = null;

        // The template stays hidden; clones are switched on one by one as they are used.
        tempPlayerInfo.SetActive(false);

        // List items are reused in order, and the player's own entry takes no item.
        int n = 0;
        for (int i = 0; i < infoArray.Length; i++)
        {
            if (PlayerManager.me.id != infoArray[i].player_info.id)
            {           
                if (n < playerInfoList.Count)
                    item = playerInfoList[n];
                else
                {
                    item = NGUITools.AddChild(infoGrid.gameObject, tempPlayerInfo);
                    playerInfoList.Add(item);
                }
                item.SetActive(true);
                item.GetComponent<PlayerInfoItem>().SetInfo(infoArray[i]);
                n++;
            }
            else //有自己的话覆盖假的
            {
                _SetMyInfo(infoArray[i]);
                selectInfo = infoArray[i];
            }
        }
        // Leftover items are hidden, not destroyed: with 5 items built earlier and 3 other players
        // now, items 3 and 4 are hidden.
        for (int I = n; I < playerInfoList.Count; I++)
        {
            playerInfoList[I].SetActive(false);
        }
        // This checks the whole array, so when the player's own entry is the only one, the
        // empty-list text stays hidden even though the list shows nothing.
        noAnyInfosTxt.gameObject.SetActive(infoArray.Length <= 0);
        infoGrid.Reposition();

        SetSelectAdInfo(selectInfo);
    }

    /// <summary>
    /// Builds an entry from the local player's profile for the own slot. Only player fields and
    /// cfg_id are filled; the entry id, time and boss_info stay unassigned.
    /// </summary>
    private NetProtocol.AdventureInfo _CreateDumyAdventureInfo()
    {       
        NetProtocol.AdventureInfo dungeonInfo = new NetProtocol.AdventureInfo();
        dungeonInfo.player_info = new NetProtocol.AdventurePlayerInfo();
        dungeonInfo.player_info.id = PlayerManager.me.id;
        dungeonInfo.player_info.level = PlayerManager.me.lv;
        dungeonInfo.player_info.name = PlayerManager.me.nick_name;
        dungeonInfo.player_info.sex = PlayerManager.me.sex;
        dungeonInfo.player_info.career = PlayerManager.me.career;
        dungeonInfo.player_info.vip = PlayerManager.me.vip;
        Config.Cfgadventure cfg = ManagerTemplate<DungeonsManager>.instance.GetAdventureByLv(PlayerManager.me.lv, PlayerManager.me.inner_lv);
        // Without a config for the player's level, cfg_id keeps its default value.
        if (cfg != null)
            dungeonInfo.cfg_id = cfg.id;
        return dungeonInfo;
    }

    private void _SetMyInfo(NetProtocol.AdventureInfo info)
    {
        myInfoItem.SetInfo(info);
    }

    private void ShowMonsterInfo()
    {
        // Both the monster data and the boss config are looked up by the boss's cfg_boss_id, so
        // selectInfo and its boss_info must be set before this runs.
        Config.MonData monData = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(selectInfo.boss_info.cfg_boss_id);
        Config.Cfgadventure cfg = ManagerTemplate<DungeonsManager>.instance.GetEncounterTemplate(selectInfo.boss_info.cfg_boss_id);
  
        monsterDummy.gameObject.SetActive(false);
        monsterLoader.gameObject.SetActive(true);

        monsterLoader.SetAsset(cfg.bossResource, null);

        if (selectInfo == null || selectInfo.player_info.id == PlayerManager.me.id)
            txtMonsterName.text = "[ff4848]" + monData.name + "[-]";
        else
            txtMonsterName.text = "[ff4848]" + monData.name + "(" + selectInfo.player_info.name + ")";

        txtLeftTime.gameObject.SetActive(true);
        txtLeftTime.text = "Boss将于" + TimeManager.TimeFormat_Full(selectInfo.time) + "后消失";

        //只要不是奖励可领取状态都显示血量条
        if (selectInfo.reward_state != 1) 
        {
            hpSlider.gameObject.SetActive(true);
            // Multiplying by 1.0f forces float division: 300 of 1200 HP gives 0.25 and the text
            // 25%, truncated rather than rounded.
            hpSlider.value = selectInfo.boss_info.cur_hp * 1.0f / selectInfo.boss_info.max_hp;
            hpSliderValueTxt.text = (int)(hpSlider.value * 100) + "%";
        }
        else
        { 
            hpSlider.gameObject.SetActive(false);
            hpSliderValueTxt.text = string.Empty;
        }
    }

    /// <summary>
    /// Fills the detail area for the player's own boss in one of three states. With nothing
    /// summoned, it shows the summon button, cost and counts. Once summoned and not yet claimable,
    /// it shows the boss with a fight button. When claimable (reward_state 1), the fight button
    /// carries the claim label. It always ends by clearing the list highlights.
    /// </summary>
    public void ShowMyInfo()
    {
        NetProtocol.AdventureInfo curInfo = ManagerTemplate<GuildManager>.instance.GetAdventureInfo(PlayerManager.me.id);
        selfInfoBtn.gameObject.SetActive(false);
        ShowHelpObj(false);
        txtGoodNum.text = PlayerManager.me.honor.ToString() + "/5000";
        if (null == curInfo)
        {
            txtCallTimes.gameObject.SetActive(true);
            // The count shown is total minus activated_times over total, where total includes the
            // VIP bonus: a base of 3, a bonus of 2 and 1 activation reads 4/5.
            int totalTimes = ManagerTemplate<GuildManager>.instance.adventureResp.max_activated_times;
            totalTimes += ManagerTemplate<VipManager>.instance.GetVipPrivilegeInt(PlayerManager.me.vip, (int)VIPDef.CHAOS_TIME_LIMIT);
            int leftTimes = ManagerTemplate<GuildManager>.instance.adventureResp.activated_times;
            int usedTimes = totalTimes - leftTimes;
            txtCallTimes.text = "剩余次数：" + usedTimes + "/" + totalTimes;
        }
        else
        {
            txtCallTimes.gameObject.SetActive(false);
        }
        btnFight.gameObject.SetActive(false);
        btnCall.gameObject.SetActive(true);
        // The summon cost is shown only while nothing is summoned.
        callCostObj.SetActive(curInfo == null);
        if (null != curInfo && curInfo.reward_state != 1)
        { 
            // The manager's copy of the player's entry becomes the selection, so Update's
            // countdown and EnterAdventure use it.
            selectInfo = curInfo;
            monsterDummy.gameObject.SetActive(false);
            monsterLoader.gameObject.SetActive(true);
            ShowMonsterInfo();
           
            txtCostnum.text = "";
            if (ManagerTemplate<GuildManager>.instance.IsEnterAdventure(curInfo.id))
            {
                btnFight.SetButtonLabel("已挑战");
                btnFight.isEnabled = false;
            }
            else
            {
                btnFight.SetButtonLabel("挑战");
                btnFight.isEnabled = true;
            }
            btnFight.gameObject.SetActive(true);
            btnCall.gameObject.SetActive(false);
        }
        else if (null != curInfo)
        {
            // In this branch reward_state is 1, so EnterAdventure sends the claim request and the
            // HP bar line below evaluates to hidden.
            btnFight.SetButtonLabel("领奖");
            btnFight.isEnabled = true;

            monsterDummy.gameObject.SetActive(true);
            monsterLoader.gameObject.SetActive(false);
            txtLeftTime.gameObject.SetActive(false);
            hpSlider.gameObject.SetActive(curInfo.reward_state != 1 ? true : false);
            btnFight.gameObject.SetActive(true);

            btnCall.gameObject.SetActive(false);
           
        }
        else
        {
            monsterDummy.gameObject.SetActive(true);
            monsterLoader.gameObject.SetActive(false);
            hpSlider.gameObject.SetActive(false);
            txtMonsterName.text = "[a3bed1]当前未召唤";
            txtLeftTime.gameObject.SetActive(false);

            // The cost line changes only when a config exists for the player's level and a summon
            // cost is defined. The owned count is colored differently when it falls short.
            Config.Cfgadventure cfg = ManagerTemplate<DungeonsManager>.instance.GetAdventureByLv(PlayerManager.me.lv, PlayerManager.me.inner_lv);
            if ( null != cfg)
            {
                bool isCurrencyEnough = ManagerTemplate<GuildManager>.instance.IsSpiritWorldCurrencyEnough();
                if (ManagerTemplate<GuildManager>.instance.spiritWorldCost != null)
                {
                    int hasCurrencyNum = ManagerTemplate<ItemManager>.instance.getGoodsOrCurrencyCount(ManagerTemplate<GuildManager>.instance.spiritWorldCost.goodsId);
                    if (isCurrencyEnough)
                    {
                        txtCostnum.text = ColorConst.colorStringA + hasCurrencyNum + "/" + ManagerTemplate<GuildManager>.instance.spiritWorldCost.number.ToString();
                    }
                    else
                    {//红
                        txtCostnum.text = ColorConst.colorString07 + hasCurrencyNum + "[-]" + ColorConst.colorStringA + "/" + ManagerTemplate<GuildManager>.instance.spiritWorldCost.number.ToString();
                    }
                    // The cost icon's sprite name is the goods id.
                    costIcon.spriteName = ManagerTemplate<GuildManager>.instance.spiritWorldCost.goodsId.ToString();
                }
            }
        }
        foreach (GameObject t in playerInfoList)
        {
            t.GetComponent<PlayerInfoItem>().SetSelect(null);
        }
    }

    private void ShowReward(NetProtocol.AdventureInfo adv)
    {
        // Own entries preview the summon or kill reward; other players' entries preview the help
        // reward.
        if (adv.player_info.id == PlayerManager.me.id)
        {
            _ShowSelfRewardsReview(adv);
        }
        else
        {
            _ShowOthersRewardsReview(adv);
        }
    }
    private void _ShowSelfRewardsReview(NetProtocol.AdventureInfo info)
    {
        // With no config for cfg_id, nothing changes and the slot keeps its previous item. An
        // entry id of 0 selects the summon-reward preview and any other id the kill reward. The
        // glow shows only in reward state 1.
        Config.Cfgadventure cfg = ManagerTemplate<DungeonsManager>.instance.GetAdventureById(info.cfg_id);
        if (cfg != null)
        {
            if (info.id == 0)
            {//未召唤界面
                _ShowSelfRewardsReviewBeforeCall(cfg);
            }
            else
            {
                _ShowSelfRewardsReviewAfterCall(cfg);
            }
            canRewardEffectGo.SetActive(1 == info.reward_state);
        }
    }

    void _ShowSelfRewardsReviewAfterCall(Config.Cfgadventure cfg)
    {
        rewardTitleTxt.text = "击杀奖励";
        if (cfg != null)
        {
            // Only the first kill award is previewed. With none, the title still changes but the
            // slot keeps its old item.
            if (cfg.killAward.Count <= 0)
            {
                return;
            }
            CommonItem cItem = new CommonItem(cfg.killAward[0].type, cfg.killAward[0].num);
            cItem.isShowItemName = true;
            cItem.itemNameLabel = slotNameTxt;
            _rewardsReviewSlot.UpdateCommonItemSlot(cItem, CommonItemSlot.ShowLevelType.strength);
        }
    }

    void _ShowSelfRewardsReviewBeforeCall(Config.Cfgadventure cfg)
    {
        rewardTitleTxt.text = "召唤奖励";
        if (cfg != null)
        {
            // Works like the kill preview, using the first summon award.
            if (cfg.activeAward.Count <= 0)
            {
                return;
            }
            CommonItem cItem = new CommonItem(cfg.activeAward[0].type, cfg.activeAward[0].num);
            cItem.isShowItemName = true;
            cItem.itemNameLabel = slotNameTxt;
            _rewardsReviewSlot.UpdateCommonItemSlot(cItem, CommonItemSlot.ShowLevelType.strength);
        }
    }
    private void _ShowOthersRewardsReview(NetProtocol.AdventureInfo adv)
    {
        rewardTitleTxt.text = "协助奖励";
        // Requires a config for adv.cfg_id. The first help award's type is previewed with count 1;
        // with no help award, a fixed item is shown instead.
        Config.Cfgadventure cfg = ManagerTemplate<DungeonsManager>.instance.GetAdventureById(adv.cfg_id);
        CommonItem itemdata = null;
        if (cfg.withAward.Count > 0)
        {
            itemdata = new CommonItem(cfg.withAward[0].type, 1);
        }
        else
        {
            itemdata = new CommonItem(5204006, 1);
        }
        itemdata.isShowItemName = true;
        itemdata.itemNameLabel = slotNameTxt;

        _rewardsReviewSlot.UpdateCommonItemSlot(itemdata, CommonItemSlot.ShowLevelType.strength);
        // The claim glow never shows on another player's entry.
        canRewardEffectGo.gameObject.SetActive(false);
    }
    Texture GetTexture(string name)
    {
        // Loads a pool asset by name from the login texture folder. The as cast gives null when
        // the asset is not a Texture.
        Texture texture = Pool.GetPrefab("UI/Texture/Login/" + name) as Texture;
        return texture;
    }
}
