/*
 * Shows the Wi-Fi reward: three item slots built once, filled from
 * ActivityManager.WifiActivityData, plus a claim button. OnEnable builds and fills the slots and
 * sets the button from the activity status. UpdatePanel, reached through UpdateData, sets the
 * button from getWifiRewardResult instead and updates the WIFI_REWARD red point. Claiming sends
 * ACTIVITY_GET_WIFI_REWARD only when the SDK reports Wi-Fi; otherwise a tip is shown.
 */
using UnityEngine;
using System.Collections.Generic;
public class WifiAwardsView : UIViewBase, IViewDataUpdate
{

    public UILabel txtGetActivityHint;
    public GameObject RewardList;
    public GameObject RewardTemplate;
    public UIButton btnGetReward;
    public UIGrid grid;
    public GameObject tipsPlace;
    /// <summary>
    /// Guards BuildRewardList so the slots are created only once.
    /// </summary>
    private bool isbuild=false;
    /// <summary>
    /// Number of slots; rewards past this count are not shown.
    /// </summary>
    private int maxrewardnum=3;
    private List<CommonItemSlot> rewardslotlist = new List<CommonItemSlot>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGetReward).onClick = OnClickbtnGetReward;
    }

    void OnEnable()
    {
        BuildRewardList();
        CheckOnlineRewardStatus();
    }

    public void UpdatePanel()
    {
        var getWifiRewardResult = ManagerTemplate<ActivityManager>.instance.getWifiRewardResult;
        // A missing result or a result of 0 disables the button and clears the red point; any
        // other result enables both.
        if (getWifiRewardResult == null || getWifiRewardResult.result == 0)
        {
            btnGetReward.isEnabled = false;
            txtGetActivityHint.text = "明天再来";
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("WIFI_REWARD", 0);
        }
        else
        {
            btnGetReward.isEnabled = true;
            txtGetActivityHint.text = "领取";
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("WIFI_REWARD", 1);
        }
    }

    private void _GetReward()
    {
        if (ManagerTemplate<SDKManager>.instance.SDKWifi.IsWifi)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification(ActivityCommand.NAME, null, "ACTIVITY_GET_WIFI_REWARD");
            // The reward sound plays on sending, before any reply.
            MusicManager.instance.rewardMusic();
        }
        else
        {
            TipsManager.ShowTip(358);
        }
    }

    public void CheckOnlineRewardStatus()
    {
        List<InvGameItem> items = new List<InvGameItem>();

        // With no reward data, the slots are filled from an empty list, which blanks them all, and
        // the button is left as it was.
        if (ManagerTemplate<ActivityManager>.instance.WifiActivityData != null &&
            ManagerTemplate<ActivityManager>.instance.WifiActivityData.reward!=null &&
            ManagerTemplate<ActivityManager>.instance.WifiActivityData.reward.Length > 0)
        {
            List<NetProtocol.Gnb> rewards = new List<NetProtocol.Gnb>(ManagerTemplate<ActivityManager>.instance.WifiActivityData.reward);
            foreach (var gnb in rewards)
            {
                // Each reward becomes an item built from its g and n fields, with n narrowed to
                // short.
                var tempItem = new InvGameItem(gnb.g, 0,(short)gnb.n);
                items.Add(tempItem);
            }
            
            FillRewardList(items);
            // Status 0 means claimable; any other value disables the button and shows 明天再来.
            if (ManagerTemplate<ActivityManager>.instance.WifiActivityData.status == 0)
            {
                btnGetReward.isEnabled = true;
                txtGetActivityHint.text = "领取";
            }
            else
            {
                btnGetReward.isEnabled = false;
                txtGetActivityHint.text = "明天再来";
            }
        }
        else
        {
            FillRewardList(items);
        }
    }

    void OnClickbtnGetReward(GameObject go)
    {
        _GetReward();
    }

    /// <summary>
    /// 绑定奖励列表
    /// </summary>
    private void BuildRewardList()
    {
        if (isbuild == false)
        {
            for (int i = 0; i < maxrewardnum; i++)
            {
                GameObject rankslot = NGUITools.AddChild(grid.gameObject, RewardTemplate);
                CommonItemSlot item = rankslot.GetComponent<CommonItemSlot>();
                ManagerTemplate<UIManager>.instance.CreateItemSlotangleBorder(item.gameObject);
                item.txtItemName.gameObject.SetActive(true);
                item.border.gameObject.SetActive(true);

                rewardslotlist.Add(item);
            }

            grid.Reposition();
            isbuild = true;
        }
    }

    public void FillRewardList(List<InvGameItem> itemlist)
    {
        for (int i = 0; i < rewardslotlist.Count; i++)
        {
            // Slots beyond the item count are cleared with id 0 and no tip anchor.
            if (i < itemlist.Count)
            {
                rewardslotlist[i].UpdateSlotWithLocalNameLabel(itemlist[i].itemcfg.id, itemlist[i].total, tipsPlace, true);
            }
            else
            {
                rewardslotlist[i].UpdateSlotWithLocalNameLabel(0, 0, null, false);
            }
        }
    }

    public bool UpdateData(params object[] args)
    {
        UpdatePanel();
        return true;
    }
}
