/*
 * Renders one VIP level page at a time: a title, that level's gift for the player's career, the
 * daily VIP reward and the level's privilege text. currentVipPrivilege holds the page being
 * browsed. The left and right buttons move it, and every move redraws the whole page through
 * ShowVipPrivilege. The value 98 marks an experience page, reachable left of level 1, which shows
 * level 1's gift. Level gifts are claimed through a VipCommand notification, and daily rewards
 * straight through the protocol manager. The view redraws when VipManager raises its daily-rewards
 * event or the mediator calls UpdatePanel.
 */
using System.Collections.Generic;

using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;

public class VipView : Panel
{
    public UIButton recharge;
    public UIButton getAward;

    public UIButton leftButton;
    public UIButton rightButton;

    public UIButton getDailyRewardBtn;
    public UILabel nowDailyRewardVip;

    public List<UILabel> vipLevelLabels;
    public List<ClonePrefab> cloneItemList;
    public ClonePrefab cloneDailyGiftItem;
    public List<UILabel> vipLabelList;
    public UIScrollView nScrolView;    //特权滑动框
    public PhalanxBox vipContent2Box;
    public Vector3 vipContentPos1;
    public Vector3 vipContentPos2;
    public int multiColNum;
    public int maxRowsNum;
    /// <summary>
    /// Both slot caches are fetched once on first access and then reused.
    /// </summary>
    private CommonItemSlot _dailyGiftItem;
    private List<CommonItemSlot> _itemList;

    public CommonItemSlot dailyGiftItem
    {
        get 
        {
            if (null == _dailyGiftItem)
            {
                _dailyGiftItem = cloneDailyGiftItem.GetObject<CommonItemSlot>(true);
            }
            return _dailyGiftItem; 
        }
    }

    public UILabel vipContent1;
    public UILabel vipContent2;
    public ClonePrefab vipBarCP;
    /// <summary>
    /// Page being browsed: normally a level from 1 to VipManager.VIP_MAX_LV, or 98 for the
    /// experience page.
    /// </summary>
    private int currentVipPrivilege;

    private List<CommonItemSlot> itemList
    {
        get
        {
            if (_itemList == null)
            {
                _itemList = new List<CommonItemSlot>();
                cloneItemList.ForEach(
                    e =>
                        {
                            _itemList.Add(e.GetObject<CommonItemSlot>(true));
                        });
            }
            return _itemList;
        }
    }

    private VipBar vipBar
    {
        // Fetched again on every access, with false, unlike the cached slots.
        get { return vipBarCP.GetObject<VipBar>(false); }
    }

    protected override void _Init()
    {
        currentVipPrivilege = ManagerTemplate<VipManager>.instance.GetCurrentVipRewardsLevel();
        ShowVipPrivilege();

        vipBar.Init();


        Pool.GetComponent<UIEventListener>(leftButton).onClick = OnLeft;
        Pool.GetComponent<UIEventListener>(rightButton).onClick = OnRigth;
        Pool.GetComponent<UIEventListener>(recharge).onClick = OnRecharge;
        Pool.GetComponent<UIEventListener>(getAward).onClick = OnGetAward;
        Pool.GetComponent<UIEventListener>(getDailyRewardBtn).onClick = _OnClickGetDailyReward;
        _InitRedPoint();

        // Removed again in _OnDisable; the handler redraws only the daily reward.
        EventManager.instance.AddEventListener(ManagerTemplate<VipManager>.instance, "VIP_DAILY_REWARDS_UPDATED", _OnVipDailyRewardsUpdated);
    }

    private void _InitRedPoint()
    {
        // Ties the daily-reward red point to the daily button's hint object.
        ManagerTemplate<RedPointManager>.instance.bindView("VIP_DAILY_REWARDS", getDailyRewardBtn.hint);
    }

    protected override void _OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<VipManager>.instance, "VIP_DAILY_REWARDS_UPDATED", _OnVipDailyRewardsUpdated);
    }

    private void _OnClickGetDailyReward(GameObject go)
    {
        var protocol = new NetProtocol.DailyVipRewardReq();
        // Sends an empty request; the button changes only after VipManager raises
        // VIP_DAILY_REWARDS_UPDATED and _ShowDailyGift runs.
        ProtocolManager.instance.SendMessage((int)NetProtocol.Protocol.SM_PlayerGetVipDailyRewards, protocol);
    }

    private void _OnVipDailyRewardsUpdated(params object[] args)
    {
        _ShowDailyGift();
    }

    private void OnCostMoney(GameObject go)
    {
        Facade.Instance.SendNotification("mall_show_panel", (int)MallMediator.PanelType.recharge);
    }

    public void UpateVipInfo()
    {
        vipBar.UpdateInfo();
    }

    public static void GetAward(int level)
    {
        // Needs both the player's award record and the level's config; if either is missing, the
        // no-reward tip is shown.
        var nData = ManagerTemplate<VipManager>.instance.GetAwardData(level);
        if (nData == null)
        {
            TipsManager.ShowTip((int)MSG_ID.VIP_NO_REWARD,level.ToString());
            return;
        }
        var data = (Config.VipData)ManagerTemplate<VipManager>.instance.GetData(level);
        if (null == data)
        {
            TipsManager.ShowTip((int)MSG_ID.VIP_NO_REWARD,level.ToString());
            return;
        }
        // Free cells must cover the number of entries in the config's reward list. For example, 50
        // max and 48 used with 3 entries gives 2 < 3, which shows the bag-full tip.
        if (ItemManager.backpackInfo.max_cell - ItemManager.backpackInfo.use_cell < data.reward.Count)
        {
            TipsManager.ShowTip((int)MSG_ID.BAG_NOT_ENOUGH);
            return;
        }
        // State 0 shows the no-reward tip and state 2 the already-claimed tip. Only state 1 sends
        // a claim, as a VipCommand with the level as body and GET_REWARD as type.
        switch (nData.state)
        {
            case 0:
                TipsManager.ShowTip((int)MSG_ID.VIP_NO_REWARD,level.ToString());
                break;
            case 1:
                Facade.Instance.SendNotification(VipCommand.NAME,level,VipNotes.GET_REWARD);
                break;
            case 2:
                TipsManager.ShowTip("已领取");
                break;
        }
    }

    private void OnGetAward(GameObject go)
    {

        // Claims the gift of the page shown, so the experience page claims level 1.
        GetAward(GiftVipLevel);
    }

    private void OnRecharge(GameObject go)
    {

        var data = new CloseParam();
        data.name = "UI/Prefab/Vip/VipPanel";
        // Sends the recharge note with a CloseParam naming this panel's prefab path.
        Facade.Instance.SendNotification("recharge_show_panel", data);
    }

    private void OnClose(GameObject go)
    {
        Facade.Instance.SendNotification("vip_show_panels");
    }

    private void OnRigth(GameObject go)
    {
        // Right from the experience page goes to level 1: 98 becomes 0, then the increment makes
        // it 1.
        if (currentVipPrivilege == 98)
        {
            currentVipPrivilege = 0;
        }
        if(currentVipPrivilege >= VipManager.VIP_MAX_LV)
        {
            return;
        }
        currentVipPrivilege ++;

        ShowVipPrivilege();
    }

    private void OnLeft(GameObject go)
    {
        // Left from the experience page does nothing. From level 1 it opens the experience page
        // only when VipManager reports VIP experience; otherwise level 1 is the lower bound.
        if(currentVipPrivilege == 98)
        {
            return;
        }
        if (currentVipPrivilege == 1 && ManagerTemplate<VipManager>.instance.HasVipExperience())
        {
            currentVipPrivilege = 98;
            ShowVipPrivilege();

            return;
        }
        if(currentVipPrivilege <= 1)
        {
            return;
        }
        currentVipPrivilege --;
        ShowVipPrivilege();
    }

    private int TitleVipLevel { get { return currentVipPrivilege; } }
    private int GiftVipLevel
    {
        get
        {
            // The experience page has no gift of its own and shows level 1's.
            return (currentVipPrivilege == 98) ? 1 : currentVipPrivilege;
        }
    }

    private void ShowVipLevelLabel()
    {
        if (TitleVipLevel == 98)
        {
            // The title shows the experience-privilege text, and the second label shows V1 because
            // GiftVipLevel maps 98 to 1.
            vipLevelLabels[0].text = "VIP体验特权";
            vipLevelLabels[1].text = "V" + GetVipLevelText(GiftVipLevel);
        }
        else
        {
            vipLevelLabels[0].text = "V" + GetVipLevelText(TitleVipLevel) + " 等级特权";
            vipLevelLabels[1].text = "V" + GetVipLevelText(GiftVipLevel);
        }
    }

    
    private string GetVipLevelText(int vipLevel)
    {
        // 99 gives an empty suffix, so the label reads just "V"; 98 gives the experience suffix;
        // any other level prints as its number.
        if(vipLevel == 99)
        {
            return string.Empty;
        }
        if(vipLevel == 98)
        {
            return "IP体验";
        }
        return vipLevel.ToString();
    }

    private void _ShowDailyGift()
    {
        bool alreadyGot = true;
        int vipLevel = 0;
        // alreadyGot starts true and vipLevel 0 before GetDailyReward writes them through ref.
        var item = ManagerTemplate<VipManager>.instance.GetDailyReward(ref alreadyGot, ref vipLevel);

        getDailyRewardBtn.isEnabled = !alreadyGot;
        if (alreadyGot)
        {
            getDailyRewardBtn.SetButtonLabel("已领取");
        }
        else
        {
            getDailyRewardBtn.SetButtonLabel("领取");
        }
        nowDailyRewardVip.text = "V" + vipLevel;
        // Only the first entry of the reward list is shown, so that list needs at least one entry.
        dailyGiftItem.UpdateSlot(item.reward[0].gid, null, true, item.reward[0].number);
        dailyGiftItem.border.gameObject.SetActive(true);
    }

    private void ShowGift()
    {
        var vip = ManagerTemplate<VipManager>.instance.GetData(GiftVipLevel);
        // Picks the reward entry for the player's career. If there is none, the slots and claim
        // button keep the previous page's state.
        var item = vip.reward.Find(e => e.career == PlayerManager.me.career);
        if (null == item)
        {
            return;
        }
        // Fills as many slots as both lists allow; for example, 4 slots and 6 rewards fill 4.
        // vipLabelList needs an entry for each filled slot.
        var total = itemList.Count <= item.reward.Count ? itemList.Count : item.reward.Count;
        int i =0;

        for (; i < total; i++)
        {
            int num = 0;
            // A count of 1 is passed as -1; any other count is passed as is.
            if (item.reward[i].number == 1)
            {
                num = -1;
            }
            else
            {
                num = item.reward[i].number;
            }
            itemList[i].UpdateSlot(item.reward[i].gid, vipLabelList[i], true, num);
            itemList[i].border.gameObject.SetActive(true);
            itemList[i].gameObject.SetActive(true);
        }
        // Hides slots left over from a page that had more rewards.
        for (i = total; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
        //领取
        var data = ManagerTemplate<VipManager>.instance.GetAwardData(GiftVipLevel);
        UILabel label = getAward.GetComponentInChildren<UILabel>();
        // Disables the button when there is no award record or the state is 2. Otherwise the
        // button is enabled, and its hint shows only for state 1.
        if (null == data || data.state == 2)
        {
            getAward.SetButtonLabel("已领取");
            getAward.isEnabled = false;
            getAward.hint.gameObject.SetActive(false);
        }
        else
        {
            getAward.SetButtonLabel("领取");
            getAward.isEnabled =  true;

            getAward.hint.gameObject.SetActive(null != data && data.state == 1);
        }
    }

    private void ShowPrivilege(int vip)
    {
        var data = ManagerTemplate<VipManager>.instance.GetData(vip);
 

        // Splits the description at each listed separator character, dropping empty pieces; each
        // piece fills one box item.
        var item = data.desc.Split(new char[] { '~', 'n' }, System.StringSplitOptions.RemoveEmptyEntries);
        int row = 1;
        // With one item per row, CeilToInt(Length/row) is just Length; for example, 4 pieces gives
        // Reset(4, 1, 4). The loop then reads one piece for each box item.
        vipContent2Box.Reset(Mathf.CeilToInt(item.Length/row), row, item.Length);

        for (int i = 0; i < vipContent2Box.items.Count; i++)
        {
            vipContent2Box.items[i].GetComponent<UILabel>().text = item[i];
        }

    }

    /// <summary>
    /// 显示vip信息
    /// </summary>
    private void ShowVipPrivilege()
    {
        ShowVipPrivilege(TitleVipLevel);
    }

    /// <summary>
    /// 显示vip信息
    /// </summary>
    /// <param name="vip"></param>
    private void ShowVipPrivilege(int vip)
    {
        // Draws the labels, level gift, daily gift and privilege text in that order. It then
        // resets the scroll view to its start, so new text is not shown at the old offset.
        ShowVipLevelLabel();
        ShowGift();
        _ShowDailyGift();
        ShowPrivilege(vip);

        nScrolView.ResetPosition();
    }

    public void UpdatePanel()
    {
        // Jumps back to the player's current level, dropping the page being browsed, then redraws.
        currentVipPrivilege = ManagerTemplate<VipManager>.instance.GetCurrentVipRewardsLevel();
        ShowVipPrivilege();
    }
}
