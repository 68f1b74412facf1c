/*
 * Lists camp battle lords in snapshot slots. On init it registers the response listener before
 * sending the request, so the reply is not missed. The reply then fills the slots in order.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class CampWarHonorPanel : Panel
{
    public UIButton btnClose = null;
    public List<CampWarPlayerShotView> PlayerShotList;
    protected override void _Init()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.CAMP_BATTLE_LORDS_RESP, OnGetLordsInfo);
        ProtocolManager.instance.SendMessage(CommandCode.CAMP_BATTLE_LORDS_REQ, null);

        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
    }

    void OnGetLordsInfo(params object[] args)
    {
        // args[1] carries the response payload.
        CampBattleLordsResp resp = args[1] as CampBattleLordsResp;
        SetData(resp.lords);
        
    }
    void OnClickbtnClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarHonorPanel", true);
    }

    //更新数据
    public void SetData(PosInfo[] lords)
    {

        // Slots with no matching lord are cleared by passing null.
        for (int i = 0; i < PlayerShotList.Count; i++)
        {
            if (lords.Length > i)
            {
                PlayerShotList[i].UpdatePlayerSnapshot(lords[i].info);
            }
            else
            {
                PlayerShotList[i].UpdatePlayerSnapshot(null);
            }
        }

    }
}
