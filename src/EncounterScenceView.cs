/*
 * Info rows for the encounter scene on the shared dungeon scene base. The response is cached in
 * resp. Each time a DUNGEON_ADVENTURE_INFO_RESP arrives the cache is cleared, and the next
 * UpdateData reads the manager's latest data again. From that data it rebuilds the summoner row,
 * the damage row and an optional guild-invite link. Clicking the link sends an invite request and
 * shows a tip text.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class EncounterScenceView : DungeonSceneBase
{

    DungeonAdventureInfoResp resp = null;
    int mDp = 10;

    protected override void OnEnableView()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_ADVENTURE_INFO_RESP, DungeonInfo);
    }

    protected override void OnDisableView()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_ADVENTURE_INFO_RESP, DungeonInfo);
    }

    protected override void ClickLab(string name)
    {
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_ADVENTURE_INVITE_REQ, null);
        // Any link name triggers the invite; the tip shown is TipsManager entry 471.
        SetExContent(ManagerTemplate<TipsManager>.instance.GetData(471).content);
    }

    void DungeonInfo(params object[] args)
    {
        // The arriving data is not read here; the null only forces UpdateData to rebuild the rows
        // from DungeonsManager.
        resp = null;
    }

    protected override void UpdateData()
    {
        if (GetScrollInfoView() == null) return;

        // The time row is refreshed on every call, while rows 1 to 3 are rebuilt only when resp
        // was cleared.
        GetScrollInfoView().UpdateTime(0, -1);

        if (resp == null)
        {
            resp = ManagerTemplate<DungeonsManager>.instance._encounterLeftInfoResp;
            if (resp == null) return;
            string nLeftString = SetDefaultColor("召唤玩家 : ");
            nLeftString += ColorConst.colorString06 + resp.find_name + "[-]";
            GetScrollInfoView().SetDecExtern(1, nLeftString, false);

            string nLeftAttack = SetDefaultColor("输      出 : ");

            // Damage is shown in colorStringC while it is below the required amount and in
            // colorString06 once it is reached.
            string nIsColor = (resp.cur_damage < resp.damage) ? ColorConst.colorStringC : ColorConst.colorString06;
            nLeftAttack += nIsColor + SimpleCalculator.FormatNum_Tenthousand(resp.cur_damage,"f0") + "/" + SimpleCalculator.FormatNum_Tenthousand(resp.damage,"f0") + "[-]";
            GetScrollInfoView().SetDecExtern(2, nLeftAttack, false);
            // is_invite 1 adds the "bo" link, 0 blanks row 3, and any other value leaves row 3
            // unchanged.
            if (resp.is_invite == 1)
            {
                string nLeftCaozuo = SetDefaultColor("操      作 : ");
                GetScrollInfoView().SetDecExtern(3, SetDefaultColor("[url=bo]" + nLeftCaozuo + "[u]" + ColorConst.colorString06 + "公会邀请[-][/url][/u]"), false);
            }
            else if (resp.is_invite == 0)
            {
                GetScrollInfoView().SetDecExtern(3, string.Empty, false);
            }
        }
    }

}
