/*
 * Sends camp-war protocol requests with no payload and handles three kinds of response. Each
 * handler acts only when args[0] is 0 and reads its payload from args[1]. The apply result shows a
 * tip and then posts CAMPWAR_APPLY_DONE. A status notice may open CampWarPanel, and a successful
 * flag rob closes the flag panel.
 */
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;

public class CampWarProxy : Proxy
{
    public CampWarProxy()
        : base(NAME)
    {
    }

    public static string NAME = "CampWarProxy";

    /// <summary>
    /// 申请占领
    /// </summary>
    public void ApplyCampWar()
    {
        ProtocolManager.instance.SendMessage(CommandCode.CAMP_BATTLE_INVOTE_FIGHT_REQ, null);
    }
    /// <summary>
    /// 询问公会入会
    /// </summary>
    public void EnterCampWar()
    {
        ProtocolManager.instance.SendMessage(CommandCode.CAMP_BATTLE_JOIN_REQ, null);
    }

    public void EnterMainCity()
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOTO_ATTACK_ON_MON_REQ, null);

    }

    public void SentCampWar()
    {

    }

    /// <summary>
    /// 抢占请求
    /// </summary>
    public void RobFlag()
    {
        ProtocolManager.instance.SendMessage(CommandCode.CAMP_BATTLE_STRIVER_FLAG_REQ, null);
    }

    /// <summary>
    /// Adds the three response listeners; OnRemove removes the same three handlers, so both lists
    /// must change together.
    /// </summary>
    public override void OnRegister()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.CAMP_BATTLE_INVOTE_FIGHT_RESP, OnGetCampBattleInvoteResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.CAMP_BATTLE_NOTICE_CAMP_STATUS_RESP, OnGetCampBattleNotice);
        ProtocolManager.instance.AddProtocolListent(CommandCode.CAMP_BATTLE_STRIVER_FLAG_RESP, OnGetStriverFlagResp);
            
    }


    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CAMP_BATTLE_INVOTE_FIGHT_RESP, OnGetCampBattleInvoteResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CAMP_BATTLE_NOTICE_CAMP_STATUS_RESP, OnGetCampBattleNotice);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CAMP_BATTLE_STRIVER_FLAG_RESP, OnGetStriverFlagResp);
    }

    #region net get

    void OnGetCampBattleInvoteResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            CampBattleInvoteFightResp resp = args[1] as CampBattleInvoteFightResp;
            // Statuses 1, 3, 4, 5 and 6 map to tip keys; any other status shows no tip. APPLY_DONE
            // is still sent, and the mediator answers it by closing CampWarPanel.
            switch (resp.status)
            {
                case 1:
                    TipsManager.ShowOTTip("CAMPWAR_APPLY_SUCCESS");
                    break;
                case 3:
                    TipsManager.ShowOTTip("CAMPWAR_APPLY_FAIL_NO_ITEM");
                    break;
                case 4:
                    TipsManager.ShowOTTip("CAMPWAR_APPLY_FAIL_REPEAT");
                    break;
                case 5:
                    TipsManager.ShowOTTip("CAMPWAR_APPLY_FAIL_IS_DEFENCE");
                    break;
                case 6:
                    TipsManager.ShowOTTip("CAMPWAR_APPLY_FAIL_NOT_GUILD_OWNER");
                    break;
            }
            SendNotification(CampWarNotes.CAMPWAR_APPLY_DONE);
        }
    }

    void OnGetCampBattleNotice(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            // The panel is not opened in PK scenes, while the newbie guide is showing, or for
            // players below level 40.
            if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType != MapSceneManager.SceneType.PK)
            {
                if (!ManagerTemplate<NewbieGuideManager>.instance.nIsShow && PlayerManager.me.lv >= 40)
                {
                    ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarPanel", true, "1", 0, null, 100, true);
                }                
            }
        }
    }

    void OnGetStriverFlagResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            CampBattleStriverFlagResp resp = args[1] as CampBattleStriverFlagResp;
            // Only status 1 closes the flag panel; other statuses leave it open.
            if (resp.status == 1)
            {
                ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarFlagPanel", true);
            }
        }
    }
    #endregion 
}
