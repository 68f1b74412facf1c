/*
 * One-shot tick action that applies a heal result. On its first Update it removes itself and, if
 * the avatar and its view exist, copies current and max HP from the packet and refreshes the
 * health bar. A green number popup is queued only for the local player's own avatar and only for
 * positive heal amounts.
 */
using PrireLin.Interfaces;
using PrireLin.Managers;
using PrireLin;
using UnityEngine;
using NetProtocol;



/// <summary> 
///  HP效果 
/// </summary>
public class RecoveryHPAction : ITickObject
{
    TreatList12411 hpData;
    GameObject EffectOBJ;
    MapAvatarData EffectAvatar;

    public RecoveryHPAction(TreatList12411 data)
    {
        hpData = data;
        EffectAvatar = ManagerTemplate<MapSceneManager>.instance.getAvatarData(hpData.obj_id, (PlayerData.PlayerType)hpData.obj_type);
    }

    private void CreateEffect()
    {
        // A zero heal shows no popup but still updates the HP values below.
        if (ManagerTemplate<PlayerManager>.instance.isMe(EffectAvatar.PlayerVO) && hpData.treat_value > 0)
        {
            ZALMERIOBaseEngine.AddTickObject(new NumberPopupEffectAction(EffectAvatar, hpData.treat_value, NumberPopView.ColorType.green));
        }

        EffectAvatar.PlayerVO.curHP = hpData.cur_hp;
        EffectAvatar.PlayerVO.maxHP = hpData.max_hp;
        EffectAvatar.PlayerView.UpdateBlood(false);
    }

    public void Update()
    {
        ZALMERIOBaseEngine.RemoveTickObject(this);

        if (EffectAvatar != null && EffectAvatar.AvatarView != null)
        {
            CreateEffect();
        }
    }
}
