/*
 * Runs an NPC action and closes itself without waiting for input: _Init defers _closePanel through
 * Invoke, and _closePanel branches on the current NPC function's extra value, then closes the
 * SpecialPanel prefab.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;


public class SpecialPanel : Panel
{

    protected override void _Init()
    {
		Invoke("_closePanel",0);

    }

    private void _closePanel()
    {
		Config.NpcFunction npc = ManagerTemplate<NpcManager>.instance.getCurNpcFun();
        if (npc != null)
        {
            // 9999 sends a camp war apply notification and 1111 and 2222 send nothing. Any other
            // value is sent as a transfer id, cast to short, with the NPC id as param.
            if (npc.extra == 9999)
            {
                ApplicationFacade.Instance.SendNotification(CampWarCommand.NAME, null, "CAMPWAR_APPLY_REQ");
            }
            else if (npc.extra == 1111)
            {
            }
            else if (npc.extra == 2222)
            {
                if (ManagerTemplate<NpcManager>.instance.curPlayerVO != null)
                {
                }
            }
            else
            {
                NetProtocol.MapNpcTransferReq TransReq = new NetProtocol.MapNpcTransferReq();
                TransReq.transfer_id = (short)npc.extra;
                TransReq.transfer_type = 1;
                TransReq.param = (int)ManagerTemplate<NpcManager>.instance.NpcId;
                ApplicationFacade.Instance.SendNotification(NPCCommand.NAME, TransReq, "NPC_TRANSMIT_BT");

            }

        }

        // Runs whether or not an NPC function was found.
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Specia/SpecialPanel");
    }
}
