using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;


public class HolidayActivityManager : ManagerTemplate<HolidayActivityManager>
{
    //线上活动时间数据
    public ActivityOnlineTimeQueryResp onlineActivityResponse;
    Timer redpointTimer;
    DelayRun delayRun;
    protected override void OnInit()
    {
        PrireLin.Managers.ProtocolManager.AddListener(CommandCode.ACTIVITY_ONLINE_TIME_QUERY_RESP, _onlineActivityResponse);
        EventManager.instance.AddEventListener(EventManager.instance, "FIRST_ENTER_MAP", FirstLoad);
    }

    public void FirstLoad(params object[] args)
    {
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.ACTIVITY_ONLINE_TIME_REWARD_REQ, null);
    }

    void _onlineActivityResponse(params object[] args)
    {
        // A non-zero status keeps the previous response, but the red point refresh and timer still
        // run below.
        if ((int)args[0] == 0)
        {
            this.onlineActivityResponse = args[1] as ActivityOnlineTimeQueryResp;
        }
        HolidayActivityLogic.UpdateOnlineRedPoint();
        _runTimer();
     

    }

    void _runTimer()
    {
        if (delayRun == null && onlineActivityResponse != null)
        {
            // Only one countdown runs at a time; a new response while delayRun is set keeps the
            // old timer and its old duration. remaining_time is read from the last successful
            // response, so no countdown starts before a reply has succeeded.
            delayRun = new DelayRun(onlineActivityResponse.remaining_time * 1.0f, (e) =>
            {
                // Zeroing remaining_time lets the red point logic see the reward as ready;
                // clearing delayRun afterwards allows a later response to start a fresh countdown.
                onlineActivityResponse.remaining_time = 0;
                HolidayActivityLogic.UpdateOnlineRedPoint();
                PrireLin.ZALMERIOBaseEngine.RemoveTickObject(e);
                delayRun = null;
            }, false);

            PrireLin.ZALMERIOBaseEngine.AddTickObject(delayRun);
        }
    }
      
    protected override void OnDispose()
    {
        PrireLin.Managers.ProtocolManager.RemoveListener(CommandCode.ACTIVITY_ONLINE_TIME_QUERY_RESP, _onlineActivityResponse);
        EventManager.instance.RemoveEventListener(EventManager.instance, "FIRST_ENTER_MAP", FirstLoad);
        
    }
}
