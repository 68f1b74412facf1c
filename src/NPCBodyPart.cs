/*
 * Loads an NPC's body animation from the NPC table's npcRes and applies a fixed 66.5 scale. Unlike
 * escort and pet parts, it has no placeholder view.
 */
using UnityEngine;
using Config;
using NetProtocol;

public class NPCBodyPart : BasePart
{
    private Vector3 npcLocalSacle = new Vector3(66.5f, 66.5f, 1f);

    public override void InitPart(PlayerVO data)
    {
        vo = data;
        //遵循NPCView.cs中的InitNpcRender()，获取npcRes逻辑
        string resConfigID = ManagerTemplate<NpcManager>.instance.getNpcData(vo.ConfigID).npcRes;
        //SM上，不根据方向播放对应动作
        partAniFollow.UpdatePartView(resConfigID, ResConfig.NPC_ANI_PATH, AnimationResData.AniType.npc);
        gameObject.transform.localScale = npcLocalSacle;
    }
}
