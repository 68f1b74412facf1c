/*
 * Updates the activity panels when activity notifications and ActivityManager events arrive. Each
 * panel property asks UIManager for the panel by prefab path on every access, so a handler only
 * does work when that panel is open. The seven-day refresh happens in two steps: the refresh
 * notification asks ActivityManager for server data, and the seven-days update event it later
 * raises redraws the panel. OnRegister and OnRemove add and remove the same two event listeners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;

public class ActivityMediator : Mediator
{
    new public static string NAME = "ActivityMediator";

    ActivityScene _scene;

    public ActivityMediator(object data):base(NAME)
    {
    }

    /// <summary>
    /// Gives null while the panel is not open, which is why every handler checks it first.
    /// </summary>
    ActivityView _UI { get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Activity/ActivityPanel") as ActivityView; } }
    OnlineActivityView _OnlineUI { get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Activity/OnlineActivityPanel") as OnlineActivityView; } }
    OpenServiceComPanel _NewActivityView { get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel") as OpenServiceComPanel; } }

    public override IList<string> ListNotificationInterests()
    {
        List<string> nList = new List<string>();

        nList.Add(ActivityNotes.ACTIVITY_REF_PANEL);
        nList.Add(ActivityNotes.ACTIVITY_JUMP_LIMITED_SALES);
        nList.Add(ActivityNotes.ACTIVITY_UPDATE_RANK_VIEW);
        nList.Add(ActivityNotes.ACTIVITY_GET_ONLINE_REWARD_SUCCESS);
        nList.Add(ActivityNotes.ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL);
        return nList;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case ActivityNotes.ACTIVITY_REF_PANEL:
            // Only asks for server data; the panel is redrawn later in
            // _OnSevenDaysServerInfoUpdate.
            ManagerTemplate<ActivityManager>.instance.ReqSevenActivityServerData();
                break;
            case ActivityNotes.ACTIVITY_JUMP_LIMITED_SALES:
                OnJumpLimitedSales();
                break;
            case ActivityNotes.ACTIVITY_UPDATE_RANK_VIEW:
                OnActivityUpdateRankView((ActiveGetRankDataResp)notification.Body);
                break;
            case ActivityNotes.ACTIVITY_GET_ONLINE_REWARD_SUCCESS:
                OnGetOnlineRewardSuccess();
                break;
            case ActivityNotes.ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL:
                OnUpdateNewActivity((List<Tuple<NewActivityManager.ActivityType, bool, bool>>)notification.Body);
                break;
        }
    }

    void OnUpdateNewActivity(List<Tuple<NewActivityManager.ActivityType, bool, bool>> list)
    {
        //计算是否反光
        bool shine = false;
        if (list != null)
            list.ForEach(e => { shine = shine || (e.Item2 && e.Item3); });

        // The value is 1 only for a VIP player who has not yet claimed the first recharge gift,
        // and 0 in every other case. It is pushed to red point node 37 even when the panel is
        // closed.
        int Shine_WJZ = PlayerManager.me.vip <= 0 ? 0 : 1;
        if (ManagerTemplate<GiftManager>.instance.HasGottenFirstRecharge())
        {
            Shine_WJZ = 0;
        }

        ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode(37, Shine_WJZ, true);
        if (_NewActivityView == null)
            return;

        _NewActivityView.UpdatePanel(list);
    }

    /// <summary>
    /// Switches the panel to the seven-days page, fills it with the current day's data, and selects
    /// that day's tab.
    /// </summary>
    void OnRefPanel()
    {
        if (_UI != null)
        {
            _UI.sevenDaysPage.gameObject.SetActive(true);
            _UI.timeSalesPage.gameObject.SetActive(false);

            var data = ActivityManager.instance.GetCurActivityServerInfo();
            var dt = ActivityManager.instance.GetActivityDataByDay(data.type);
            _UI.sevenDaysPage.UpdateSevenDaysPage(dt, data);

            // Activity types start at 1, so type 1 selects the title button at index 0.
            var tmenu = _UI.sevenDaysPage.btnActivityTitleList[data.type - 1].gameObject.GetComponent<UIToggle>();
            tmenu.value = true;

            _UI.sevenDaysPage.UpdateActivityStatus(ActivityManager.instance.ActivityServerInfoList);
        }
    }

    void OnJumpLimitedSales()
    {
        if (_UI != null)
        {
            _UI.sevenDaysPage.gameObject.SetActive(false);
            _UI.timeSalesPage.gameObject.SetActive(true);

            // Hides the seven-days page and shows the time-sales page so that only one page is
            // visible.
            _UI.timeSalesPage.UpdateTimeSalesPage();
        }
    }

    void OnActivityUpdateRankView(ActiveGetRankDataResp rankdata)
    {
        if (_UI != null)
        {
            _UI.sevenDaysPage.activityrank.gameObject.SetActive(true);
            _UI.sevenDaysPage.activityrank.UpdateRankView(rankdata);
        }
    }

    void OnGetOnlineRewardSuccess()
    {
    }

    public override void OnRegister()
    {
        // Handlers must be the same method groups on removal, or the listeners stay attached after
        // the mediator is removed.
        EventManager.instance.AddEventListener(ActivityManager.instance, ActivityNotes.ACTIVITY_ONLINE_REWARD_UPDATE, _OnOnlineRewardUpdate);
        EventManager.instance.AddEventListener(ActivityManager.instance, ActivityNotes.ACTIVITY_SEVEN_DAYS_SERVER_INFO_UPDATE, _OnSevenDaysServerInfoUpdate);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(ActivityManager.instance, ActivityNotes.ACTIVITY_ONLINE_REWARD_UPDATE, _OnOnlineRewardUpdate);
        EventManager.instance.RemoveEventListener(ActivityManager.instance, ActivityNotes.ACTIVITY_SEVEN_DAYS_SERVER_INFO_UPDATE, _OnSevenDaysServerInfoUpdate);
    }

    private void _OnSevenDaysServerInfoUpdate(params object[] args)
    {
        if (_UI != null)
        {
            OnRefPanel();
        }
    }

    private void _OnOnlineRewardUpdate(params object[] args) 
    {
        if (_OnlineUI != null)
        {
            _OnlineUI.CheckOnlineRewardStatus();
        }
    }
}
