/*
 * A lighter effect base that resolves the releaser and target avatars in its constructor. It reads
 * the skill config fresh through SkillManager.GetSkillInfo on every call, without caching. The
 * stage picks the begin, fly or end resource list, and CanEffectStage treats "0" as having no
 * effect.
 */
using PrireLin.Interfaces;
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;

public class BaseSEffectAction : ITickObject
{
    protected GameObject releasePlayer;
    protected GameObject targetPlayer;
    protected long effectSkillId;

    protected MapAvatarData releaseAvatar;
    protected MapAvatarData targetAvatar;

    protected TargetsList12402 targetData;
    protected User12402 releaseData;
    protected int EffectStage;


    public BaseSEffectAction(User12402 releaseUser, TargetsList12402 tData, int stage)
    {
        EffectStage = stage;
        releaseData = releaseUser;
        targetData = tData;
        effectSkillId = releaseUser.skill_id;

        releaseAvatar = ManagerTemplate<MapSceneManager>.instance.getAvatarData(releaseUser.user_id, (PlayerData.PlayerType)releaseUser.user_type);

        // tData is dereferenced without a check, so it must be non-null. The lookup runs even when
        // target_id is not positive.
        targetAvatar = ManagerTemplate<MapSceneManager>.instance.getAvatarData(targetData.target_id, (PlayerData.PlayerType)targetData.target_type);

    }

    public void Update()
    {
    }

    protected GameSkill GetSkillData()
    {
        return ManagerTemplate<SkillManager>.instance.GetSkillInfo(effectSkillId);
    }

    protected int GetSkillDirection()
    {
        return GetSkillData().skillcfg.direction;
    }

    protected string GetSkillEffectResID()
    {
        // Both GetSkillInfo's result and its skillcfg must be non-null here.
        Config.Skillcfg skillcfg = GetSkillData().skillcfg;

        if (EffectStage == 1)
        {
            if (skillcfg.beginResId == null || skillcfg.beginResId.Count == 0)
            {
                return "0";
            }
            return skillcfg.beginResId[0].effectResId;
        }

        if (EffectStage == 2)
        {
            if (skillcfg.flyResId == null || skillcfg.flyResId.Count == 0)
            {
                return "0";
            }
            return skillcfg.flyResId[0].effectResId;
        }

        if (EffectStage == 3)
        {
            if (skillcfg.endResId == null || skillcfg.endResId.Count == 0)
            {
                return "0";
            }
            return skillcfg.endResId[0].effectResId;
        }
        // Stages other than 1–3 return an empty string rather than "0", so CanEffectStage returns
        // true for them.
        return string.Empty;
    }

    protected bool CanEffectStage()
    {
        return GetSkillEffectResID() != "0";
    }
}
