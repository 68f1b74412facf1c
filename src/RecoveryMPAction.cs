/*
 * One-shot tick action that writes values from MapSkillEffect2Resp onto an avatar's PlayerVO. The
 * avatar is found through MapAvatarManager at construction. Update removes the action first, then
 * copies the packet's cur_hp and max_hp into curMP and maxMP when the avatar and its VO exist.
 */
using PrireLin.Interfaces;
using PrireLin.Managers;
using PrireLin;
using UnityEngine;
using NetProtocol;
/// <summary>
/// MANA触发效果
/// </summary>
public class RecoveryMPAction : ITickObject
{
    MapSkillEffect2Resp hpData;
    GameObject EffectOBJ;
    MapAvatarData EffectAvatar;

    public RecoveryMPAction(MapSkillEffect2Resp data)
    {
        hpData = data;
        EffectAvatar = ManagerTemplate<MapAvatarManager>.instance.getAvatarData(hpData.obj_id, (PlayerData.PlayerType)hpData.obj_type);
    }

    //创建
    private void CreateEffect()
    {
        string skillResId = "131801_3";
        tk2dSpriteAnimation skillAni = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(skillResId, AnimationResData.AniType.buff);
        if (skillAni != null)
        {
            GameObject layerObj = EffectAvatar.PlayerView.UEffectLayer;
            EffectOBJ = Pool.Get(global::ResConfig.MAP_BODY_BUFF_EFFECT, layerObj.transform);
            tk2dSpriteAnimator skillAniator = EffectOBJ.GetComponent<tk2dSpriteAnimator>();
            EffectOBJ.name = skillResId;
            skillAniator.Library = skillAni;

            EffectAvatar.PlayerVO.curMP = hpData.cur_hp;
            EffectAvatar.PlayerVO.maxMP = hpData.max_hp;
        }
    }
    public void Update()
    {
        // Removal happens before the null check, so the action runs once whether or not the avatar
        // was found.
        ZALMERIOBaseEngine.RemoveTickObject(this);
        if (EffectAvatar != null && EffectAvatar.PlayerVO != null)
        {
            EffectAvatar.PlayerVO.curMP = hpData.cur_hp;
            EffectAvatar.PlayerVO.maxMP = hpData.max_hp;
        }
    }
}
