/*
 * Dialog for the manor NPC, which is returned to the pool when closed. Summoning the boss and
 * claiming the gift are allowed only in manor stages 1 and 6. Exit asks the server to transfer the
 * player through the current NPC function.
 */
using NetProtocol;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using PrireLin.Managers;


public class GuildAreaNPCPanelView : Panel
{
    public UIButton BtnClose;
    public UIButton BtnExit;
    public UIButton BtnGetGift;
    public UIButton BtnGetBoss;
    /// <summary>
    /// Handlers are wired in Awake, which runs once per instance.
    /// </summary>
    void Awake()
    {
        Pool.GetComponent<UIEventListener>(BtnClose).onClick = OnClickClose;
        Pool.GetComponent<UIEventListener>(BtnExit).onClick = OnClickExit;
        Pool.GetComponent<UIEventListener>(BtnGetGift).onClick = OnClickGetGift;
        Pool.GetComponent<UIEventListener>(BtnGetBoss).onClick = OnClickBoss;
    }

    void OnClickBoss(GameObject go)
    {
        if (ManagerTemplate<GuildManager>.instance.manorStageInfo.stage == 6 || ManagerTemplate<GuildManager>.instance.manorStageInfo.stage == 1)
        {
            // Besides the stage check, summoning also needs CanEditNotice; claiming the gift has
            // no such permission check.
            if (ManagerTemplate<GuildManager>.instance.CanEditNotice())
            {
                Facade.Instance.SendNotification(GuildCommand.NAME, null, "GET_GUILD_AREA_BOSS");
                OnClickClose(null);
            }
            else {
                TipsManager.ShowOTTip("guild_call_boss_less_premission");
            }
        }
        else {
            TipsManager.ShowOTTip("guild_call_boss_time_error");
        }
    }

    void OnClickGetGift(GameObject go)
    {
        if (ManagerTemplate<GuildManager>.instance.manorStageInfo.stage == 6 || ManagerTemplate<GuildManager>.instance.manorStageInfo.stage == 1)
        {
            Facade.Instance.SendNotification(GuildCommand.NAME, null, "GET_GUILD_AREA_GIFT");
            OnClickClose(null);
        }
        else {
            TipsManager.ShowOTTip("guild_call_gift_time_error");
        }
    }

    void OnClickExit(GameObject go)
    {
        MapNpcTransferReq req = new MapNpcTransferReq();
        NpcFunction function = ManagerTemplate<NpcManager>.instance.getCurNpcFun();
        // transfer_id is the NPC function's extra value cast to short; transfer_type is 1, and
        // param is the current NPC id.
        req.transfer_id = (short)function.extra;
        req.transfer_type = 1;
        req.param = (int)ManagerTemplate<NpcManager>.instance.NpcId;
        Facade.Instance.SendNotification(NPCCommand.NAME, req, "NPC_TRANSMIT_BT");
        // Each action that sends its notification then closes the dialog by recycling it.
        OnClickClose(null);
    }

    void OnClickClose(GameObject go)
    {
        Pool.Recycle(gameObject, false);
    }
}
