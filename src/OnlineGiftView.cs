/*
 * Shows the online-time reward: a countdown, the next reward's description and items, and a claim
 * button. Panel info is requested from OnlineGiftCommand on Start and on later enables, and
 * OnlintGiftMediator hands the reply to SetInfo, which loads the timer and the reward row. Update
 * counts the timer down roughly once a second and enables the button when it reaches zero.
 * GetReward then sends the claim.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using System.Collections.Generic;

public class OnlineGiftView : UIViewBase
{
    public UIButton nGetRewardBt;
    public UILabel nTimeLable;
    public UILabel nDesLable;
    public GameObject nicopos;
    public GameObject itemBgGo;
    private float mSec = 0;
    /// <summary>
    /// Starts above zero so the button stays disabled until a reply sets the real remaining time.
    /// </summary>
    private double mTimeinfo = 1000;
    private bool isOpen = false;
    private Config.OperateActivityData opertbl;
    private List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nGetRewardBt).onClick = GetReward;
        // With no data from GetDataEx, no request is sent here or in OnEnable.
        opertbl = (Config.OperateActivityData)GetDataEx();
        if (opertbl != null)
        {
            Facade.Instance.SendNotification(OnlineGiftCommand.NAME, null, "ONLINE_PANEL_INFO_REQ");
        }
    }

    void GetReward(GameObject go)
    {
        if (mTimeinfo <= 0)
        {
            Facade.Instance.SendNotification(OnlineGiftCommand.NAME, null, "ONLINE_GET_REWARD");
            // Resetting to 1000 blocks a second claim until the next reply sets the timer again.
            mTimeinfo = 1000;
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("HOLIDAY_ONLINE_ACT", false);
    }

    void OnEnable()
    {
        // Unity calls OnEnable before Start, so on the first enable opertbl is still null and
        // Start makes the request instead.
        if (opertbl != null)
        {
            Facade.Instance.SendNotification(OnlineGiftCommand.NAME, null, "ONLINE_PANEL_INFO_REQ");
        }
    }

    public void SetInfo(ActivityOnlineTimeQueryResp resp)
    {
        // An is_all of 1 means every reward for today has been claimed, so the whole row is hidden
        // and the method stops.
        if (resp.is_all == 1)
        {
            nDesLable.text = "[00ff00]今日奖励已经全部领完.";
            nGetRewardBt.gameObject.SetActive(false);
            nTimeLable.gameObject.SetActive(false);
            itemBgGo.SetActive(false);
            for (int id = 0; id < nRewardsGood.Count; id++)
            {
                nRewardsGood[id].gameObject.SetActive(false);
            }
            return;
        }
        itemBgGo.SetActive(true);
        nGetRewardBt.gameObject.SetActive(true);
        nTimeLable.gameObject.SetActive(true);

        Config.OperateActivityRewardData rewardTbl = ManagerTemplate<NewActivityManager>.instance.operateActivityrewardTbl.data.Find((e) => { return e.id == resp.index; });
        if (rewardTbl != null)
        {

            mTimeinfo = resp.remaining_time;
            // A remaining time of -1 leaves the timer stopped. The label shows not-started during
            // the trailer window or ended after closeTime; otherwise it keeps its old text.
            if (resp.remaining_time == -1)
            {
                int sec = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
                if (opertbl != null)
                {
                    if (sec >= opertbl.trailerTime && sec < opertbl.openTime)
                    {
                        nTimeLable.text = "活动暂未开启";
                    }
                    else if (sec > opertbl.closeTime)
                    {
                        nTimeLable.text = "活动已结束";
                    }
                }
                this.isOpen = false;
            }
            else
            {
                nTimeLable.text = TimeManager.TimeFormat_Full(mTimeinfo);
                this.isOpen = true;
            }

            nDesLable.text = rewardTbl.desc;
            for (int id = 0; id < rewardTbl.rewardGoods.Count; id++)
            {
                Config.Goodscfg item = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(rewardTbl.rewardGoods[id].goodsId);
                if (item != null)
                {
                    CommonItemSlot arr = null;
                    // Slots are created on first need and reused on later calls. Each new one sits
                    // 120 units further along x than nicopos.
                    if (nRewardsGood.Count <= id)
                    {
                        Vector3 pos = nicopos.transform.localPosition;
                        pos.x += id * 120;
                        arr = ManagerTemplate<UIManager>.instance.createItemSlot(nicopos, UIManager.ObjectType.OT_ITEM);
                        arr.gameObject.transform.localPosition = pos;
                        nRewardsGood.Add(arr);
                    }
                    else
                    {
                        arr = nRewardsGood[id];
                    }
                    nRewardsGood[id].UpdateSlotWithNum(rewardTbl.rewardGoods[id].goodsId, Vector3.zero, rewardTbl.rewardGoods[id].number, nRewardsGood[id].txtItemName);
                }
            }
        }
    }

    void Update()
    {
        if (isOpen)
        {
            // For example, frames of 0.4, 0.4 and 0.3 seconds bring mSec to 1.1, which is then
            // subtracted at once, so the label updates about once per second.
            if (mTimeinfo > 0)
            {
                nGetRewardBt.isEnabled = false;
                mSec += Time.deltaTime;
                if (mSec > 1)
                {
                    mTimeinfo -= mSec;
                    nTimeLable.text = TimeManager.TimeFormat_Full(mTimeinfo);
                    mSec = 0;
                }
            }
            else
            {
                nTimeLable.text = "点击领取";
                nGetRewardBt.isEnabled = true;
            }
        }
        else
        {
            nGetRewardBt.isEnabled = false;
        }
    }
}
