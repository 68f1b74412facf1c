/*
 * Drives the duke rank panel: a list of rank items plus, for the selected rank, its attributes,
 * rewards, buffs and the level-up cost and button. Start builds one DukeItem per row of dukeTbl.
 * Selecting an item raises REFRESH_CHOOSED_DUKE, and _OnChooseRefresh compares the chosen level
 * with the player's rank to pick Less, Equip or More. RefreshDukeView then fills the panels from
 * that choice. Attribute, reward and buff rows are pooled and unused entries are hidden. The
 * level-up and claim buttons send DukeLvupReq and DukeRewardReq as DukeCommand notifications
 * through the PureMVC facade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;

public class DukeView : UIViewBase
{    
    public GameObject item;
    public UISprite dukeIcon;
    public UILabel locked;
    public GameObject levelUpGroup;
    public UISprite costIcon;
    public UILabel costValue;
    public UIButton btnLevelUp;
    public UILabel levelUpContext;
    public UIScrollView scrollView_dukeList;

    public GameObject propertyUnit;
    public UIGrid propertyGrid;

    public TaskAwardItem rewardUnit;
    public UIGrid rewardGrid;
    public GameObject rewardTipPos;
    public UIButton btnGetReward;
    public UILabel nextTime;
    /// <summary>
    /// Set by RefreshDukeView; while it is true, Update rewrites the countdown to the next reward
    /// refresh every frame.
    /// </summary>
    bool showReadTime = false;

    List<DukeItem> itemList = new List<DukeItem>();
    CfgDuke cacheCfgDuke;
    CfgDuke nextCfgDuke;
    List<PropertyUnit> propertyList = new List<PropertyUnit>();
    List<TaskAwardItem> rewardList = new List<TaskAwardItem>();

    public GameObject buffItem;
    public UIGrid buffGrid;
    List<DukeBuffItem> buffList = new List<DukeBuffItem>();
    public UIButton btnHelp;
    private void Awake()
    {
        // Pre-fills rewardList with clones of rewardUnit so ShowDukeReward can index into it; that
        // method only reuses these entries and never adds new ones.
        ManagerTemplate<UIManager>.instance.getCloneList<TaskAwardItem>(rewardUnit, rewardUnit.gameObject, Vector3.zero, 1, 5, rewardList);
    }
    private void OnEnable()
    {
        // Registered here and removed in OnDisable, so the handler only runs while the panel is
        // enabled.
        EventManager.instance.AddEventListener(EventManager.instance, "REFRESH_CHOOSED_DUKE", _OnChooseRefresh);
        // A player without a rank (level 0) is shown the cost of rank 1.
        short chooseDukeLevel = ManagerTemplate<DukeManager>.instance.DukeLevel == 0 ? (short)1 : ManagerTemplate<DukeManager>.instance.DukeLevel;
        cacheCfgDuke = ManagerTemplate<DukeManager>.instance.GetDukeCfgByLevel(chooseDukeLevel);
        int count = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(cacheCfgDuke.costCurrency[0].currency);
        // Only the first entry of costCurrency is checked. When the player is short, the owned
        // count is drawn in colorStringA; otherwise it is drawn in colorString06 and the required
        // amount in colorStringA.
        if (count < cacheCfgDuke.costCurrency[0].value)
        {
            costValue.text = ColorConst.colorStringA + count + "/" + cacheCfgDuke.costCurrency[0].value;
        }
        else
        {
            costValue.text = ColorConst.colorString06 + count + ColorConst.colorStringA + "/" + cacheCfgDuke.costCurrency[0].value;
        }
        costIcon.spriteName = 299987.ToString();
        // Places the cost icon left of centre by half the combined widths plus 5; with a label 80
        // wide and an icon 40 wide, x becomes -65.
        costIcon.transform.localPosition = new Vector3((-costValue.width - costIcon.width) / 2 - 5, costIcon.transform.localPosition.y, costIcon.transform.localPosition.z);
        // For a player without a rank, the view is filled straight away for rank 1, which takes
        // RefreshDukeView's More branch and shows the level-up group.
        if (ManagerTemplate<DukeManager>.instance.DukeLevel == 0)
        {
            RefreshDukeView(DukeLevelCompareType.More, 1);
        }
    }

   
    private void OnDisable()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "REFRESH_CHOOSED_DUKE", _OnChooseRefresh);
    }

    IEnumerator YieldScroll()
    {
        // Waits one frame before resetting the scroll view, then scrolls by the negative of the
        // player's rank.
        yield return null;
        scrollView_dukeList.ResetPosition();
        if (scrollView_dukeList)
        {
            scrollView_dukeList.Scroll(-ManagerTemplate<DukeManager>.instance.DukeLevel);
        }
    }

    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnHelp).onClick = OnClickbtnHelp;
        Pool.GetComponent<UIEventListener>(btnLevelUp).onClick = OnClickLevelUp;
        Pool.GetComponent<UIEventListener>(btnGetReward).onClick = OnClickGetReward;
        item.gameObject.SetActive(false);
        propertyUnit.gameObject.SetActive(false);
        buffItem.gameObject.SetActive(false);
        // Creates one DukeItem per row of dukeTbl, in table order; each clone takes the template's
        // parent, scale and position, and the template stays hidden.
        for (short i = 0; i < ManagerTemplate<DukeManager>.instance.dukeTbl.data.Count; i++)
        {
            GameObject newOne = null;
            DukeItem newOneScript = null;
            if (i >= itemList.Count)
            {   
                Vector3 nextPos = item.transform.localPosition;
                newOne = Instantiate(item);
                newOneScript = newOne.GetComponent<DukeItem>();
                newOne.transform.parent = item.transform.parent;
                newOne.transform.localScale = item.transform.localScale;
                newOne.transform.localPosition = nextPos;
                itemList.Add(newOneScript);
            }
            newOne.SetActive(true);
            newOneScript.SetInfo(ManagerTemplate<DukeManager>.instance.dukeTbl.data[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (showReadTime)
        {
            nextTime.text = TimeManager.FormatTime(ManagerTemplate<DukeManager>.instance.NextRefreshTimeSec - ManagerTemplate<TimeManager>.instance.CurServerTimeSec());
        }
    }


    void OnClickbtnHelp(GameObject go)
    {
        TextTip.show(28);
    }

    /// <summary>
    /// 爵位升级请求
    /// </summary>
    void OnClickLevelUp(GameObject go)
    {
        DukeLvupReq thisSend = new DukeLvupReq();
        Facade.Instance.SendNotification(DukeCommand.NAME, thisSend, "DukeLevelUp");
    }

    /// <summary>
    /// 爵位领取爵位俸禄请求
    /// </summary>
    void OnClickGetReward(GameObject go)
    {
        DukeRewardReq thisSend = new DukeRewardReq();
        Facade.Instance.SendNotification(DukeCommand.NAME, thisSend, "DukeGetReward");
    }

    /// <summary>
    /// args must be a boxed short followed by a bool, as DukeItem dispatches them; any other boxed
    /// types make the casts throw. With the player at rank 3, choosing 2 gives Less, 3 gives Equip
    /// and 4 gives More.
    /// </summary>
    void _OnChooseRefresh(params object[] args)
    {
        short dukeChoosedLevel = (short)args[0];
        bool isLevelUp = (bool)args[1];
        RefreshIconList(isLevelUp);
        if (dukeChoosedLevel < ManagerTemplate<DukeManager>.instance.DukeLevel)
        {
            RefreshDukeView(DukeLevelCompareType.Less, dukeChoosedLevel);
        }
        else if (dukeChoosedLevel == ManagerTemplate<DukeManager>.instance.DukeLevel)
        {
            RefreshDukeView(DukeLevelCompareType.Equip, dukeChoosedLevel);
            // When a DukeItem raises the event, tmpChoosedDukeLevel still holds the previous
            // selection, so the level-up group is reopened when the user moves from the next rank
            // back to the equipped one.
            if (ManagerTemplate<DukeManager>.instance.tmpChoosedDukeLevel == (dukeChoosedLevel + 1))
            {
                levelUpGroup.SetActive(true);
            }
        }
        else
        {
            RefreshDukeView(DukeLevelCompareType.More, dukeChoosedLevel);
        }
    }

    TaskRewardDataCurrency currencyDate(DukeRewardCurrency currency)
    {
        TaskRewardDataCurrency ret = new TaskRewardDataCurrency();
        ret.currency = currency.currency;
        ret.count = currency.value;
        return ret;
    }

    TaskRewardDataGoods goodsDate(DukeRewardGoods goods)
    {
        TaskRewardDataGoods ret = new TaskRewardDataGoods();
        ret.gid = goods.goodsId;
        ret.number = goods.number;
        ret.bind = goods.bind;
        return ret;
    }

    void ShowDukeAttrs(CfgDuke cfg)
    {
        List<DukeAttr> attrs = ManagerTemplate<DukeManager>.instance.GetDukeAttrList(cfg);
        // When the config has no attribute list, the existing units keep their previous content.
        if (attrs != null)
        {
            for (short i = 0; i < attrs.Count; i++)
            {
                GameObject thisPropertyUnitObj = null;
                PropertyUnit thisPropertyUnit = null;
                if (i >= propertyList.Count)
                {
                    Vector3 instantiatePos = propertyUnit.transform.localPosition;
                    thisPropertyUnitObj = Instantiate(propertyUnit);
                    thisPropertyUnit = thisPropertyUnitObj.GetComponent<PropertyUnit>();
                    thisPropertyUnitObj.transform.parent = propertyUnit.transform.parent;
                    thisPropertyUnitObj.transform.localScale = propertyUnit.transform.localScale;
                    thisPropertyUnitObj.transform.localPosition = instantiatePos;
                    propertyList.Add(thisPropertyUnit);
                }
                else
                {
                    thisPropertyUnitObj = propertyList[i].gameObject;
                    thisPropertyUnit = propertyList[i];
                }
                thisPropertyUnitObj.SetActive(true);
                string symbol = string.Empty;
                // These four fight attributes are shown with a percent sign; all other attributes
                // show the bare value.
                if (ConfigGroup.PLAYER_FIGHT_DEEPEN == attrs[i].attr || ConfigGroup.PLAYER_FIGHT_REMISSION == attrs[i].attr || ConfigGroup.PLAYER_FIGHT_ELEMENT_DEEPEN == attrs[i].attr || ConfigGroup.PLAYER_FIGHT_ELEMENT_REMISSION == attrs[i].attr)
                {
                    symbol = "%";
                }
                // The attribute name comes from the localisation key "property_" followed by the
                // attribute id.
                thisPropertyUnit.SetPropertyDirectly(OTManager.instance.GetOT("property_" + attrs[i].attr), attrs[i].value.ToString() + symbol);
            }
            // Pooled units beyond this rank's attribute count are hidden rather than destroyed.
            for (int i = attrs.Count; i < propertyList.Count; i++)
            {
                propertyList[i].gameObject.SetActive(false);
            }
        }
        propertyGrid.Reposition();
    }

    void ShowDukeReward(CfgDuke cfg)
    {
        // The claim button is only visible when this config is the player's own rank.
        btnGetReward.gameObject.SetActive(cfg.level == ManagerTemplate<DukeManager>.instance.DukeLevel);

        int count = 0;
        // Currencies fill rewardList first, then goods continue from the same counter; two
        // currencies and one item use slots 0 to 2 and hide the rest.
        cfg.rewardCurrency.ForEach(e=>
        {
            rewardUnit = rewardList[count];
            rewardUnit.tipsPos = rewardTipPos;
            rewardUnit.IsShowName = false;
            rewardUnit.SetData(currencyDate(e));
            count++;
        });

        cfg.rewardGoods.ForEach(e =>
        {
            rewardUnit = rewardList[count];
            rewardUnit.tipsPos = rewardTipPos;
            rewardUnit.IsShowName = false;
            rewardUnit.SetData(goodsDate(e));
            count++;
        });

        for (int i = 0; i < rewardList.Count; i++)
        {
            rewardList[i].gameObject.SetActive(i < count);
        }

        rewardGrid.Reposition();
    }

    void ShowDukeBuff(CfgDuke cfg)
    {
        List<int> buffs = cfg.buffids;
        if (buffs != null)
        {
            for (short i = 0; i < buffs.Count; i++)
            {
                GameObject thisItemObj = null;
                DukeBuffItem thisItem = null;
                if (i >= buffList.Count)
                {
                    Vector3 instantiatePos = buffItem.transform.localPosition;
                    thisItemObj = Instantiate(buffItem);
                    thisItem = thisItemObj.GetComponent<DukeBuffItem>();
                    thisItemObj.transform.parent = buffItem.transform.parent;
                    thisItemObj.transform.localScale = buffItem.transform.localScale;
                    thisItemObj.transform.localPosition = instantiatePos;
                    buffList.Add(thisItem);
                }
                else
                {
                    thisItemObj = buffList[i].gameObject;
                    thisItem = buffList[i];
                }
                thisItemObj.SetActive(true);
                // Buffs count as active only once the player has a rank, and the rank's
                // switchInterval becomes each item's cooldown divisor.
                thisItem.SetInfo(buffs[i], ManagerTemplate<DukeManager>.instance.DukeLevel > 0, cfg.switchInterval);
            }
            for (int i = buffs.Count; i < buffList.Count; i++)
            {
                buffList[i].gameObject.SetActive(false);
            }
        }
        buffGrid.Reposition();
    }

    public void RefreshBuff(int buffid)
    {
        // Only items visible in the hierarchy are refreshed, and each one needs a config from an
        // earlier SetInfo. The item matching buffid is passed as active, and the interval falls
        // back to 1 when no rank config is cached.
        foreach (DukeBuffItem c in buffList)
        {
            if (c.gameObject.activeInHierarchy)
            {
                c.SetInfo(c.Cfg.id, c.Cfg.id == buffid, cacheCfgDuke != null ? cacheCfgDuke.switchInterval : 1);
            }
        }
    }

    public void RefreshIconList(bool isLevelUp)
    {
        itemList.ForEach(e => { e.Refresh(isLevelUp); });
    }

    enum DukeLevelCompareType
    {
        Less, Equip, More
    }
    void RefreshDukeView(DukeLevelCompareType compareType, short choosedDukeLevel)
    {
        cacheCfgDuke = ManagerTemplate<DukeManager>.instance.GetDukeCfgByLevel(choosedDukeLevel);
        // The following rank is previewed, except in two cases where the chosen rank itself is the
        // target: the chosen rank is the maximum, or it is rank 1 and the player has no rank. With
        // a maximum of 10, choosing 10 stays at 10 and choosing 4 gives 5.
        short nextLevel = (choosedDukeLevel == ManagerTemplate<DukeManager>.instance.MaxDukeLevel || (choosedDukeLevel == 1 && ManagerTemplate<DukeManager>.instance.DukeLevel == 0)) ? choosedDukeLevel : (short)(choosedDukeLevel + 1);
        nextCfgDuke = ManagerTemplate<DukeManager>.instance.GetDukeCfgByLevel(nextLevel);
        // A missing config is logged and the panel is left as it was.
        if (cacheCfgDuke == null)
        {
            DaltaVo.LogError("dukeTbl error");
            return;
        }
        dukeIcon.spriteName = cacheCfgDuke.icon;
        ShowDukeAttrs(cacheCfgDuke);
        ShowDukeReward(cacheCfgDuke);
        // Buffs always come from the player's current rank (level 0 counts as 1), not from the
        // selected rank.
        short nowLevel = ManagerTemplate<DukeManager>.instance.DukeLevel == 0 ? (short)1 : ManagerTemplate<DukeManager>.instance.DukeLevel;
        CfgDuke nowCfgDuke = ManagerTemplate<DukeManager>.instance.GetDukeCfgByLevel(nowLevel);
        ShowDukeBuff(nowCfgDuke);
        // This call runs after the one above, so the reward rows and the claim button's visibility
        // end up matching the player's current rank.
        ShowDukeReward(nowCfgDuke);
        btnGetReward.isEnabled = ManagerTemplate<DukeManager>.instance.CurRewardTime > 0;
        // The countdown replaces the reward grid only when viewing the equipped rank with
        // CurRewardTime at zero or below; otherwise the countdown text is cleared.
        showReadTime = compareType == DukeLevelCompareType.Equip && ManagerTemplate<DukeManager>.instance.CurRewardTime <= 0;
        if (!showReadTime)
        {
            nextTime.text = string.Empty;
        }
        rewardGrid.gameObject.SetActive(!showReadTime);
        switch (compareType)
        {
            case DukeLevelCompareType.Less:
                locked.text = ColorConst.colorStringC + OTManager.Get("Duke_isOpened");
                levelUpGroup.SetActive(false);
                break;
            case DukeLevelCompareType.Equip:
                // At the maximum rank there is nothing to level up to, so the rank is shown as
                // opened.
                if (choosedDukeLevel == ManagerTemplate<DukeManager>.instance.MaxDukeLevel)
                {
                    locked.text = ColorConst.colorStringC + OTManager.Get("Duke_isOpened");
                    levelUpGroup.SetActive(false);
                }
                else
                {
                    ShowLevelUp(nextCfgDuke);
                }
                break;
            case DukeLevelCompareType.More:
                // Rank 1 can only fall into More when the player has level 0, and then it shows
                // the level-up cost for rank 1 itself.
                if (choosedDukeLevel == 1)
                {
                    ShowLevelUp(nextCfgDuke);
                }
                else
                {
                    locked.text = ColorConst.colorStringA + OTManager.Get("Duke_isLocked");
                    levelUpGroup.SetActive(false);
                }
                break;
        }
    }

    void ShowLevelUp(CfgDuke nextCfgDuke)
    {
        locked.text = string.Empty;
        levelUpGroup.SetActive(true);
        // Money is checked first and the player level second. When money is short, the button is
        // disabled and levelUpContext keeps whatever text it already had.
        int count = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(nextCfgDuke.costCurrency[0].currency);
        if (count < nextCfgDuke.costCurrency[0].value)
        {
            btnLevelUp.isEnabled = false;
            costValue.text = ColorConst.colorStringA + count + "/" + nextCfgDuke.costCurrency[0].value;
        }
        else
        {
            if (PlayerManager.me.lv < nextCfgDuke.needPlayerLv)
            {
                btnLevelUp.isEnabled = false;
                // The tip carries the required player level and uses tighter letter spacing than
                // the normal button caption.
                levelUpContext.text = OTManager.Get("Duke_button_tips", nextCfgDuke.needPlayerLv.ToString());
                levelUpContext.spacingX = 2;
            }
            else
            {
                btnLevelUp.isEnabled = true;
                levelUpContext.text = OTManager.Get("Duke_button_name");
                levelUpContext.spacingX = 10;
            }            
            costValue.text = ColorConst.colorString06 + count + ColorConst.colorStringA + "/" + nextCfgDuke.costCurrency[0].value;
        }
        // Uses the same fixed cost icon and centring as OnEnable, recomputed because the cost
        // label's width may have changed.
        costIcon.spriteName = 299987.ToString();
        costIcon.transform.localPosition = new Vector3((-costValue.width - costIcon.width) / 2 - 5, costIcon.transform.localPosition.y, costIcon.transform.localPosition.z);
    }
}
