/*
 * Holds the daily login reward config and the server's reward state. OnInit caches the reward
 * table and registers the response handler, which OnDispose removes again. A successful response
 * stores the payload and the current login day, then refreshes the reward panel if it is open.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using NetProtocol;

public class DailyLoginGiftManager : ManagerTemplate<DailyLoginGiftManager> 
{
	private LoginRewardConfigTbl loginRewardTbl;
	public PlayerLoginRewardDataResp responeData;
	public int currentLoginDay;

	protected Dictionary<long, GameObject> npcViewDict = new Dictionary<long, GameObject>();

    public LoginRewardConfigTbl getLoginRewardTbl
    {
        get
        {
            return loginRewardTbl;
        }
    }

    public LoginRewardData getLoginReawrdData(int day)
    {
        // Looks up the reward row whose id equals the given day number.
        return loginRewardTbl.data.Find(e => e.id == day);
    }

    public int getCurrentLoginDay
    {
        get 
        {
            return currentLoginDay;
        }
    }

    protected override void OnInit ()
	{		
		loginRewardTbl = ConfigDataManage.getInstance().LoginRewardConfigTbl;

		ProtocolManager.instance.AddProtocolListent( CommandCode.PLAYER_LOGIN_REWARD_DATA_RESP , OnGetServerGiftDataDone);		
	}

	private void OnGetServerGiftDataDone(params object[] args)
	{
		if ((ResultNo)args[0] == ResultNo.Result_OK)
		{
			responeData = args[1] as PlayerLoginRewardDataResp;
			// currentLoginDay is copied from the response so that getCurrentLoginDay reflects the
			// latest server data.
			currentLoginDay = responeData.current_day;
			DailyLoginGiftView panel = (DailyLoginGiftView)ManagerTemplate<UIManager>.instance.getPanel( "UI/Prefab/DailyLoginGift/DailyLoginGiftPanel" );
			// The panel is refreshed only when it is already open; otherwise the stored data waits
			// for the next time the panel is shown.
			if( panel )
			{
				panel.UpdatePanel();	
			}
		}
	}

	protected override void OnDispose ()
	{
		ProtocolManager.instance.RemoveProtocolListent( CommandCode.PLAYER_LOGIN_REWARD_DATA_RESP , OnGetServerGiftDataDone);
	}	

}
