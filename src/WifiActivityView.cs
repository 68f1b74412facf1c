/*
 * Wifi reward panel built on TakeRewardActivityView. Setup listens for ActivityManager's wifi
 * reward success event, which closes the panel, and fills the slots from WifiActivityData.
 * Claiming sends ACTIVITY_GET_WIFI_REWARD through ActivityCommand only while the SDK reports wifi;
 * otherwise a tip is shown. The listener is removed in _OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using PrireLin.Managers;
public class WifiActivityView : TakeRewardActivityView
{
    public UILabel txtGetActivityHint;
    public GameObject RewardList;

    protected override void _SubInit()
    { 
       EventManager.instance.AddEventListener(ManagerTemplate<ActivityManager>.instance, ActivityManager.GET_ACTIVITY_WIFI_REWARD_SUC, OnGetRewardSuc);
       CheckOnlineRewardStatus();
    }


    void OnGetRewardSuc(params object[] args)
    {
        _ClosePanel();
    }

    protected override void _ClosePanel()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Activity/WifiActivityPanel", true);
    }

    protected override void _GetReward()
    {
        if (ManagerTemplate<SDKManager>.instance.SDKWifi.IsWifi)
        {
            Facade.Instance.SendNotification(ActivityCommand.NAME, null, ActivityCommand.ACTIVITY_GET_WIFI_REWARD);
        }
        else
        {
            TipsManager.ShowTip(358);
        }
       
    }

    public void CheckOnlineRewardStatus()
    {
        List<InvGameItem> srclist = new List<InvGameItem>();
        // Without activity data, the empty list clears every slot, the claim button is disabled
        // and the fixed hint text is shown.
        if (ManagerTemplate<ActivityManager>.instance.WifiActivityData != null)
        {
            List<Gnb> itemreward = new List<Gnb>(ManagerTemplate<ActivityManager>.instance.WifiActivityData.reward);
            foreach (Gnb g in itemreward)
            {
                // Each entry's g becomes the item id and n the count, narrowed to short, so counts
                // above 32767 wrap.
                InvGameItem inv =new InvGameItem(g.g, 0, (short)g.n);
                srclist.Add(inv);
            }
            FillRewardList(srclist);
            btnGetReward.isEnabled = true;
        }
        else
        {
            FillRewardList(srclist);
            btnGetReward.isEnabled = false;
            txtGetActivityHint.text = "明天再来";
        }
    }

    protected override void _OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<ActivityManager>.instance, ActivityManager.GET_ACTIVITY_WIFI_REWARD_SUC, OnGetRewardSuc);
    }
}
