/*
 * Lists every online reward tier together with an online-time label. BuildRewardList creates one
 * OnlineAwardItem per tier from NewActivityManager's list and reuses items already made. It hides
 * claimed tiers and shows the empty text when none remain. updateState then refreshes the time
 * label and each item's title. Start, OnEnable and UpdateData all rebuild and refresh, while a
 * once-per-second UpdateTime keeps the label and the get-all button current.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;

public class OnlineAwardsView : UIViewBase,IViewDataUpdate
{
    public UILabel txtLeftTime;
    public UIGrid gridOnlineItems;
    public GameObject OneOnlineTemplate;
    public UIButton btnGetAll;
    public UILabel noneText;

    /// <summary>
    /// Items in tier-list order, so index i matches cfgList[i].
    /// </summary>
    private List<OnlineAwardItem> rewardslotlist = new List<OnlineAwardItem>();
    public bool UpdateData(params object[] args)
    {
        BuildRewardList();
        updateState();
        return true;
    }
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGetAll).onClick = OnClickedGetAll;
        BuildRewardList();
        btnGetAll.isEnabled = ManagerTemplate<ActivityManager>.instance.CanGetOnlineReward;
        updateState();
    }

    void OnClickedGetAll(GameObject obj)
    {
        // Each item checks its own state, so one request goes out per claimable tier and the
        // others do nothing.
        foreach (var slot in rewardslotlist)
        {
            slot.GetRewards();
        }
    }

    void OnEnable()
    {
        BuildRewardList();
        updateState();
        InvokeRepeating("UpdateTime", 0f, 1);
    }

    void UpdateTime()
    {
        if (ManagerTemplate<ActivityManager>.instance.OnlineActivityData != null)
        {
            // Formats the current local online time, not the OnlineActivityData.times value that
            // updateState shows.
            txtLeftTime.text = TimeManager.FormatTime(ManagerTemplate<ActivityManager>.instance.getCurLocalOnlineTime(), false);
        }
        btnGetAll.isEnabled = ManagerTemplate<ActivityManager>.instance.CanGetOnlineReward;
    }
    /// <summary>
    /// 从NewActivityManager List中复制了一份绑定了OneOnlineItem信息的列表
    /// </summary>
    private void BuildRewardList()
    {
         List<OnlineAwardCfg> cfgList = ManagerTemplate<NewActivityManager>.instance.OnlineAwardsList;
        int cnt = 0;

        for (int i = 0; i < cfgList.Count; i++)
        {
            OnlineAwardItem oneOnlineItem;
            
            // Only tiers beyond the existing items are instantiated. setInfo runs only on
            // creation, so an existing item keeps the tier it was first given.
            if (i >= rewardslotlist.Count)
            {
                GameObject rankslot = NGUITools.AddChild(gridOnlineItems.gameObject, OneOnlineTemplate);
                rankslot.gameObject.name=cfgList[i].id.ToString();
                oneOnlineItem = rankslot.GetComponent<OnlineAwardItem>();

                oneOnlineItem.setInfo(cfgList[i]);
                rewardslotlist.Add(oneOnlineItem);
            }
            else
            {
                oneOnlineItem = rewardslotlist[i];
            }

            // Claimed tiers are hidden, and cnt counts the visible ones.
            if (ManagerTemplate<ActivityManager>.instance.IsGotOnlineRewardByID(cfgList[i].id))
            {
                oneOnlineItem.gameObject.SetActive(false);
            }
            else
            {
                oneOnlineItem.gameObject.SetActive(true);
                ++cnt;
            }
        }

        if (cnt == 0)
        {
            noneText.gameObject.SetActive(true);
        }
        else
        {
            noneText.gameObject.SetActive(false);
        }

        // Hides the template so that only its copies are visible.
        OneOnlineTemplate.SetActive(false);

        // Lays the grid out again after the visibility changes above.
        gridOnlineItems.Reposition();
    }

    public void updateState()
    {
        // Without server online data, neither the label nor the item titles are refreshed.
        if (ManagerTemplate<ActivityManager>.instance.OnlineActivityData != null)
        {
            txtLeftTime.text = ManagerTemplate<TimeManager>.instance.TimeFormat_Short(ManagerTemplate<ActivityManager>.instance.OnlineActivityData.times );
            foreach (var item in rewardslotlist)
            {
                item.updateState();
            }
        }
    }
}
