/*
 * Holds the latest login-reward state from the server and turns it into red points. OnInit caches
 * the reward table and subscribes to the reward data response, and OnDispose unsubscribes. A
 * successful response replaces the stored data and day, refreshes the daily activity panel when it
 * exists, then updates two red points. Failed responses leave the previous data in place.
 */
using Config;
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using System.Collections.Generic;


public class LoginAwardManager : ManagerTemplate<LoginAwardManager>
{
    private LoginRewardConfigTbl loginRewardTbl;
    /// <summary>
    /// Null until the first successful response; CanGetOnlineRewardByID reads it without a check,
    /// so it must run only after that.
    /// </summary>
    public PlayerLoginRewardDataResp responeData;
    public int currentLoginDay;

    protected Dictionary<long, GameObject> npcViewDict = new Dictionary<long, GameObject>();

    protected override void OnInit()
    {
        loginRewardTbl = ConfigDataManage.getInstance().LoginRewardConfigTbl;
        ProtocolManager.instance.AddProtocolListent(ProtocolManager.PLAYER_LOGIN_REWARD_DATA_RESP, OnGetServerGiftDataDone);
    }
    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(ProtocolManager.PLAYER_LOGIN_REWARD_DATA_RESP, OnGetServerGiftDataDone);
    }
    

    public LoginRewardConfigTbl getLoginRewardTbl { get { return loginRewardTbl; } }
    public int getCurrentLoginDay { get { return currentLoginDay; } }


    private void OnGetServerGiftDataDone(params object[] args)
    {
       
        // args[0] carries the error code and args[1] carries the response object.
        if ((int)args[0] == (int)ErrorCode.ERR_SUCCEED)
        { 
            responeData = args[1] as PlayerLoginRewardDataResp;
            currentLoginDay = responeData.current_day;
            
            // 更新界面数据
			var dailyActivity = ManagerTemplate<UIManager>.instance.getPanel(ResConfigData.DAILY_ACTIVITY_PANEL) as DailyActivityView;
			// Unity's object test, which is false when no such panel is returned or the panel has
			// been destroyed.
			if (dailyActivity)
			{
				dailyActivity.UpdatePart<LoginAwardView>();
                dailyActivity.dailyHide();
			}
            checkActivityRedPoint(responeData);
            UpdateShine_MRFL();
        }
    }

    public void UpdateShine_MRFL()
    {
        if(responeData != null)
        {
            int num = 0;
            for (int i = 0; i < responeData.login_reward_data.Length; i++)
            {
                // The loop stops at the first entry with status 1, so the value sent is 1 or 0
                // rather than a total.
                if(responeData.login_reward_data[i].status == 1)
                {
                    num++;
                    break;
                }
            }
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(FunctionManager.UNIT_REDPOINT_DD_DAILY_FULI, num);
        }
        //检测是否有可领取奖励 发送红点
    }





    private void checkActivityRedPoint(PlayerLoginRewardDataResp resp)
    {
        int num = 0;

        // Every unclaimed entry is counted, e.g. three unclaimed days send 3.
        foreach (var item in resp.login_reward_data)
        {
            if (item.status == (int)PlayerLoginRewardDataInfoStatus.PLAYER_LOGIN_REWARD_DATA_INFO_STATUS_HAVE_NOT_RECEIVE_AWARD)
            {
                num++;
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint(FunctionManager.UNIT_LOGIN_REWARD, num);
    }






    /// <summary>
    /// True when an entry whose day equals id has not yet received its award; id is matched against
    /// day, not against an index.
    /// </summary>
    public bool CanGetOnlineRewardByID(int id)
    {
        var list = responeData.login_reward_data;
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].status == (int)PlayerLoginRewardDataInfoStatus.PLAYER_LOGIN_REWARD_DATA_INFO_STATUS_HAVE_NOT_RECEIVE_AWARD)
            {
                if (list[i].day == id) {
                    return true;
                }
            }
        }

        return false;
    }

}
