/*
 * Shows when the camp war opens and lets the player join it. On enable it requests the battle time
 * and listens for the response until disabled. The reply is turned into a local date for the
 * label. Joining sends CAMPWAR_JOIN_REQ through CampWarCommand and then closes a panel by path.
 */
using System;

using UnityEngine;
using Config;
using NetProtocol;
using PureMVC.Patterns;
using PrireLin.Managers;

public class NewCampWarPanel : MonoBehaviour {

    public UILabel nTimeDec;

    void OnEnable()
    {
        ProtocolManager.instance.SendMessage(CommandCode.CAMP_BATTLE_TIME_REQ, null);
        ProtocolManager.instance.AddProtocolListent(CommandCode.CAMP_BATTLE_TIME_RESP, CampWarTime);
        
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CAMP_BATTLE_TIME_RESP, CampWarTime);
    }

    /// <summary>
    /// The response object is read from the second argument. Its server timestamp is moved onto the
    /// device clock by adding (response time − current server time) to DateTime.Now. For example, a
    /// response 3600 s after server now shows the device's date one hour from now. Only month and
    /// day come from it; the hour range is fixed text.
    /// </summary>
    void CampWarTime(params object[] args)
    {
        CampBattleTimeResp responseData = args[1] as CampBattleTimeResp;

        DateTime dt = DateTime.Now;
        dt = dt.AddSeconds(responseData.time - TimeManager.instance.CurServerTimeSec());
        nTimeDec.text = dt.Month.ToString() + "月" + dt.Day.ToString() + "日" + "[fff600]20 : 00 -21 : 00[-]" + "开启此活动";
    }
	
	public void OnClickClose()
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/FloorPanel");	
	}

	public void OnClickbbtnEnter()
	{
        Facade.Instance.SendNotification(CampWarCommand.NAME, null,"CAMPWAR_JOIN_REQ");
		OnClickClose();
	}

}
