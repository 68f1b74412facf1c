/*
 * Shows the next claimable daily login reward and the next special (spree) reward, on a panel that
 * offers to continue or to exit through the SDK. On init it reads the reward table and the last
 * server response from DailyLoginGiftManager and picks the two rewards in
 * BuildLoginRewardDataList. BuildRewardList then fills two PhalanxBox grids and a row of item
 * slots. The picked rewards stay in fields between calls, so a later init that finds the same
 * next-day reward id skips the rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Config;
using NetProtocol;
using UnityEngine;

public class CloseGamePanel : Panel
{
    public UILabel txtSpecialDay;

    public UIButton btnContinue;

    public UIButton btnLoginOut;

    public GameObject nextDayReward;
    public GameObject nextBigReward;

    public PhalanxBox _tomorrowRewardsBox;
    public PhalanxBox _bigRewardsBox;

    LoginRewardConfigTbl loginRewardTbl;

    List<CommonItemSlot> nextDayRewardslotlist = new List<CommonItemSlot>();
    List<CommonItemSlot> nextBigRewardslotlist = new List<CommonItemSlot>();

    LoginRewardData nextDayRewardData;
    LoginRewardData nextBigRewardData;

    bool isbuild;

    protected override void _Init()
    {
        // Handlers are assigned here with = and detached in _OnDisable with -=.
        Pool.GetComponent<UIEventListener>(btnContinue).onClick = _OnClickContinue;
        Pool.GetComponent<UIEventListener>(btnLoginOut).onClick = _OnClickLoginOut;

        loginRewardTbl = ManagerTemplate<DailyLoginGiftManager>.instance.getLoginRewardTbl;

        PlayerLoginRewardDataResp response = ManagerTemplate<DailyLoginGiftManager>.instance.responeData;
        if (BuildLoginRewardDataList(response)) BuildRewardList();
    }

    protected override void _OnDisable()
    {
        base._OnDisable();

        Pool.GetComponent<UIEventListener>(btnContinue).onClick -= _OnClickContinue;
        Pool.GetComponent<UIEventListener>(btnLoginOut).onClick -= _OnClickLoginOut;

        // Cleared so that the next _Init reads the table again from DailyLoginGiftManager.
        loginRewardTbl = null;
    }

    void _OnClickContinue(GameObject go)
    {
        // Closes this panel by its prefab path, which has to match the path used to open it.
        ManagerTemplate<UIManager>.instance.CloseUIPanel(ResManager.UI_PREFAB_PATH + "DailyLoginGift/" + "CloseGamePanel", true);
    }

    void _OnClickLoginOut(GameObject go)
    {
        ManagerTemplate<SDKManager>.instance.Exit();
    }

    /// <summary>
    /// The first entry with status 0 becomes the next-day reward. A later entry with status 0 and
    /// spree 1 becomes the big reward, its day goes to txtSpecialDay, and the scan stops. Example:
    /// statuses 2, 0, 0, with spree 1 on the third entry, pick day two as the next day and day
    /// three as the big reward. Returns false only when the next-day id equals the one already
    /// stored; a null table or response returns true and changes nothing.
    /// </summary>
    public bool BuildLoginRewardDataList(PlayerLoginRewardDataResp response)
    {
        bool isBuildList = true;
        if (loginRewardTbl != null && response != null)
        {
            PlayerLoginRewardDataInfo[] data = response.login_reward_data;

            LoginRewardData rewardData = null;
            if (data != null)
            {
                for (int i = 0; i < loginRewardTbl.data.Count; i++)
                {
                    // The first status-0 entry always takes this branch, so it is never picked as
                    // the big reward, even when its spree is 1.
                    if (rewardData == null && data[i].status == 0)
                    {
                        rewardData = ManagerTemplate<DailyLoginGiftManager>.instance.getLoginReawrdData(data[i].day);
                        if (nextDayRewardData != null && rewardData.id == nextDayRewardData.id)
                        {
                            isBuildList = false;
                            break;
                        }
                        nextDayRewardData = rewardData;
                    }
                    else if (data[i].status == 0 && data[i].spree == 1)
                    {
                        txtSpecialDay.text = data[i].day.ToString();
                        nextBigRewardData = ManagerTemplate<DailyLoginGiftManager>.instance.getLoginReawrdData(data[i].day);
                        break;
                    }
                }
            }
        }
        return isBuildList;
    }

    public void BuildRewardList()
    {
        // Each builder skips its list when no next day or big reward was found.
        _BuildTomorrowRewardList();
        _BuildBigRewardList();
        // The big reward is drawn a second time, into the nextBigReward slot row beside its
        // PhalanxBox grid.
        showRewardData(nextBigRewardData, nextBigReward, nextBigRewardslotlist);
    }

    void _BuildTomorrowRewardList()
    {
        if (nextDayRewardData == null) return;
        // Reset gets one row and the goods count for both remaining arguments, so the items line
        // up one to one with rewardGoods in the SetData loop.
        _tomorrowRewardsBox.Reset(1, nextDayRewardData.rewardGoods.Count, nextDayRewardData.rewardGoods.Count);

        for (int i = 0; i < _tomorrowRewardsBox.items.Count; i++)
            _tomorrowRewardsBox.items[i].GetComponent<TomorrowRewardsUnit>().SetData(nextDayRewardData.rewardGoods[i]);

        if (_tomorrowRewardsBox.items.Count > 0)
        {
            // Centres the row by moving the box left by half the span between its first and last
            // item. Example: items at x 0 and 240 put the box at x -120.
            _tomorrowRewardsBox.transform.localPosition = new Vector3(-(_tomorrowRewardsBox.items[_tomorrowRewardsBox.items.Count - 1].transform.localPosition.x - _tomorrowRewardsBox.items[0].transform.localPosition.x) / 2, _tomorrowRewardsBox.transform.localPosition.y, _tomorrowRewardsBox.transform.localPosition.z);
        }
    }

    void _BuildBigRewardList()
    {
        if (nextBigRewardData == null) return;
        _bigRewardsBox.Reset(1, nextBigRewardData.rewardGoods.Count, nextBigRewardData.rewardGoods.Count);

        for (int i = 0; i < _bigRewardsBox.items.Count; i++)
            _bigRewardsBox.items[i].GetComponent<TomorrowRewardsUnit>().SetData(nextBigRewardData.rewardGoods[i]);

        if (_bigRewardsBox.items.Count > 0)
        {
            _bigRewardsBox.transform.localPosition = new Vector3(-(_bigRewardsBox.items[_bigRewardsBox.items.Count - 1].transform.localPosition.x - _bigRewardsBox.items[0].transform.localPosition.x) / 2, _bigRewardsBox.transform.localPosition.y, _bigRewardsBox.transform.localPosition.z);
        }
    }

    //为每个显示标签赋值
    void showRewardData(LoginRewardData rewardData, GameObject go, List<CommonItemSlot> slotlist, UILabel nameLabel = null)
    {
        if (rewardData == null || rewardData.rewardGoods.Count == 0) { return; }

        for (int i = 0; i < rewardData.rewardGoods.Count; i++)
        {
            CommonItemSlot itemslot = null;
            // A slot is created only when the list is shorter than the goods, placed 120 units
            // right of the anchor per index. Existing slots are reused in order, and surplus slots
            // from a longer earlier reward are left as they are.
            if (i >= slotlist.Count)
            {
                Vector3 curpos = go.transform.localPosition;
                curpos.x = curpos.x + i * 120;
                itemslot = ManagerTemplate<UIManager>.instance.createItemSlot(go, UIManager.ObjectType.OT_ITEM);
                itemslot.gameObject.transform.localPosition = curpos;
                itemslot.gameObject.transform.parent = go.transform;
                itemslot.gameObject.transform.localScale = go.transform.localScale;
                slotlist.Add(itemslot);

            }
            else
                itemslot = slotlist[i];
            itemslot.UpdateSlotWithNum(rewardData.rewardGoods[i].goodsId, Vector3.zero, rewardData.rewardGoods[i].number, nameLabel);
        }
    }
}
