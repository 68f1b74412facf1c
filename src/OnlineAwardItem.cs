/*
 * Shows one online-time reward tier. setInfo binds a tier config and lays out its reward slots,
 * and updateState writes the title. A once-per-second UpdateTime timer, started in OnEnable,
 * switches the claim button between claimable, claimed and counting down, using ActivityManager's
 * online time and claim flags. Every claim path (the button, the rewards popup and the parent
 * view's GetRewards) goes through OnClickBtnTakeItem, which sends a TAKE_ONLINE_ITEM notification.
 * OnClickBtnTakeItem and CanGetRewards read curOnlineCfg without a null check, so setInfo must run
 * before they are reached.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;
public class OnlineAwardItem : MonoBehaviour
{
    public UIButton btnTakeItem;
    public UILabel txtTitle;
    public UILabel txtRestTime;
    public GameObject itemParent;
    private LoginRewardData currentLoginRewardData;//存储一份现在正在读取的LoginReward数据信息的数据结构
    private OnlineAwardCfg curOnlineCfg;
    /// <summary>
    /// Reward slots created by setInfo, kept and reused by index on later calls.
    /// </summary>
    private List<CommonItemSlot> cisList = new List<CommonItemSlot>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnTakeItem).onClick = OnClickBtnTakeItem;
    }

    /// <summary>
    /// Opens the shared rewards popup for this tier. Its claim button is enabled only if the tier
    /// can be claimed at that moment, and it calls back into OnGetAwardsClicked.
    /// </summary>
    private void OnClickBtnShowAwards(GameObject obj)
    {        
        var showAwardsPanel= ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/DailyAwards/ShowAwardsPanel", false);

        var showAwards = showAwardsPanel.GetComponent<ShowAwardsPanel>();
        showAwards.BuildOnlineRewards(curOnlineCfg.reward, CanGetRewards());
        showAwards.getAwardsAction = OnGetAwardsClicked;
    }

    private void OnGetAwardsClicked()
    {
        OnClickBtnTakeItem(null);
    }

    public int getCurCfgId()
    {
        if (curOnlineCfg != null)
        {
            return curOnlineCfg.id;
        }

        // 0 means no tier has been bound yet.
        return 0;
    }
    void OnEnable()
    {
        // Runs UpdateTime at once, then every second.
        InvokeRepeating("UpdateTime", 0f, 1);
    }

    void UpdateTime()
    {
        // With no tier or no server online data there is nothing to show, so the button and
        // countdown are hidden.
        if (curOnlineCfg == null || ManagerTemplate<ActivityManager>.instance.OnlineActivityData == null)
        {
            btnTakeItem.gameObject.SetActive(false);
            txtRestTime.text = string.Empty;
            return;
        }

        // Claimable takes priority. A claimed tier shows a disabled 已领取 button, and anything else
        // is still pending.
        if (CanGetRewards())
        {
            if (!btnTakeItem.gameObject.activeInHierarchy)
            {
                btnTakeItem.gameObject.SetActive(true);
            }
            btnTakeItem.isEnabled = true;
            btnTakeItem.SetButtonLabel("领取", true);
            txtRestTime.text = string.Empty;
        }
        else if (ManagerTemplate<ActivityManager>.instance.IsGotOnlineRewardByID(curOnlineCfg.id))
        {
            if (!btnTakeItem.gameObject.activeInHierarchy)
            {
                btnTakeItem.gameObject.SetActive(true);
            }
            btnTakeItem.isEnabled = false;
            btnTakeItem.SetButtonLabel("已领取", true);
            txtRestTime.text = string.Empty;
        }
        else
        {
            List<OnlineAwardCfg> cfgList = ManagerTemplate<NewActivityManager>.instance.OnlineAwardsList;
            int curCfgIndex=0;
            // Finds the first tier whose threshold is above the current online time, which is the
            // next one to unlock. If none is above it, the index stays 0. For example, thresholds
            // 300, 600 and 1200 with 450 online pick index 1.
            for (int i = 0; i < cfgList.Count; i++)
			{
			    if (cfgList[i].time >ManagerTemplate<ActivityManager>.instance.getCurLocalOnlineTime())
			    {
			         curCfgIndex=i;
			        break;
			    }
			}

            // Only the next tier to unlock shows its countdown label; pending tiers further out
            // keep it hidden.
            txtRestTime.gameObject.SetActive(cfgList[curCfgIndex].id == curOnlineCfg.id);
            // The countdown is the threshold minus the online time, for example 600 - 450 = 150.
            // If the threshold is already reached but the tier is neither claimable nor claimed,
            // the button and text are left as they were.
            if (curOnlineCfg.time > ManagerTemplate<ActivityManager>.instance.getCurLocalOnlineTime())
            {
                btnTakeItem.isEnabled = false;
                btnTakeItem.SetButtonLabel("领取",true);
                txtRestTime.text = "剩余" + ManagerTemplate<TimeManager>.instance.TimeFormat_Short(curOnlineCfg.time - ManagerTemplate<ActivityManager>.instance.getCurLocalOnlineTime());
            }
        }
    }

    public void OnClickBtnTakeItem(GameObject go)
    {
        NetProtocol.OnlineRewardGetReq req = new NetProtocol.OnlineRewardGetReq();
        req.id = (byte)curOnlineCfg.id;
        // DailyActivityCommand receives the TAKE_ONLINE_ITEM note, and the reward sound plays on
        // sending, before any reply.
        PureMVC.Patterns.Facade.Instance.SendNotification(DailyActivityCommand.NAME, req, "TAKE_ONLINE_ITEM");
        MusicManager.instance.rewardMusic();
    }

    public void setInfo(OnlineAwardCfg onlineAwardCfg)
    {
        curOnlineCfg = onlineAwardCfg;
        // Existing slots are reused by index, and only rewards beyond the current slot count get
        // new slots.
        for (int i = 0; i < curOnlineCfg.reward.Count; i++)
        {
            CommonItemSlot cis = null;
            if (i >= cisList.Count)
            {
                Vector3 v3Move = itemParent.transform.localPosition;
                // New slots sit 125 units apart on x from itemParent's local position. For
                // example, the third reward (i = 2) is offset by 250.
                v3Move.x += (i * 125);
                cis = ManagerTemplate<UIManager>.instance.createItemSlot(itemParent);
                cis.gameObject.transform.localPosition = v3Move;
                cis.gameObject.transform.parent = itemParent.transform;
                cis.gameObject.transform.localScale = itemParent.transform.localScale;
                cisList.Add(cis);
            }
            else
            {
                cis = cisList[i];
            }
            cis.UpdateSlotWithNum(curOnlineCfg.reward[i].goodsid, Vector3.zero, curOnlineCfg.reward[i].number, null, true, -1, false);
            cis.border.gameObject.SetActive(true);
            cis.txtItemName.gameObject.SetActive(true);
        }
    }
    public void updateState()
    {
        // The minutes come from integer division of the tier time by 60, so 1800 gives 30 and 90
        // gives 1.
        txtTitle.text = "在线 " + curOnlineCfg.time / 60 + " 分钟";
    }

    public void GetRewards()
    {
        // Uses the same guards as UpdateTime, so the get-all loop can call every item, including
        // unbound ones.
        if (curOnlineCfg == null || ManagerTemplate<ActivityManager>.instance.OnlineActivityData == null)
        {
            return;
        }

        if (CanGetRewards())
        {
            OnClickBtnTakeItem(null);
        }
    }
    bool CanGetRewards()
    {
        // Claimability comes entirely from ActivityManager for this tier id, so curOnlineCfg must
        // be set.
        return ManagerTemplate<ActivityManager>.instance.CanGetOnlineRewardByID(curOnlineCfg.id);
    }
}
