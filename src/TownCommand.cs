/*
 * Handles town notifications by their Type: entering a scene, a push-panel request, and the
 * skill-use requests that decide which skill to cast and whether it may be cast now. Skill
 * requests first resolve a GameSkill from a slot index, the career auto skill, the cached skill,
 * or the fight manager's active skill. They may swap it for the next skill in a combo chain, gate
 * it through CanUseSkill, and cast it through OnUseSkill. A skill that cannot be cast yet is
 * either cached in cachedSkill for a later USE_SKILL_BY_REATK or handed to a WaitForSkillCDComp
 * tick object held on FightManager.
 */
using Config;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TownCommand : SimpleCommand
{
    public new static string NAME = "TownCommand";
    public const int AUTO_ATTACK = FightManager.USESKILLTYPE_AUTO, TASK_ATTACK = FightManager.USESKILLTYPE_TASK, DO_PASSIVITY_ATTACK = FightManager.USESKILLTYPE_FIGHTBACK; // useSkillType of USE_SKILL_BY_REATK

    /// <summary>
    /// These fields are static, so their values outlast any single command instance. cachedSkill
    /// holds a skill from OnUseSkillByIndex until OnUseSkillByReATK consumes it.
    /// </summary>
    private static GameSkill cachedSkill;
    /// <summary>
    /// Id of the skill the player's current TargetSeeker was created for. OnUseSkill compares
    /// against it to decide whether to replace the seeker.
    /// </summary>
    private static long lastActiveSkillID;
    private static int counter = 0;

    public override void Execute(INotification notification)
    {
        TownProxy proxy = Facade.RetrieveProxy(TownProxy.NAME) as TownProxy;

        // Dispatch is on notification.Type, not the name, and an unmatched type does nothing. Each
        // case casts Body to the type its handler expects.
        switch (notification.Type)
        {
            case "ENTER_SCENE":
                {
                    proxy.EnterScene();
                    break;
                }
            case "USE_SKILL_BY_INDEX":
                {
                    OnUseSkillByIndex(notification.Body as List<int>);
                    break;
                }
            case "USE_SKILL_BY_REATK":
                {
                    OnUseSkillByReATK((int)notification.Body);
                    break;
                }
            case "USE_SKILL_AT_MONSTER":
                {
                    OnUseSkillATMonster();
                    break;
                }
            case "USE_SKILL_AT_TILE":
                {
                    OnUseSkillAtTile((TargetTilePos)notification.Body);
                    break;
                }
            case "TOWN_PUSH_ONCE_HINT_PANEL":
                {
                    proxy.ReqOncePushPanle(notification.Body);
                    break;
                }
        }
    }

    /// <summary>
    /// Casts the fight manager's current active skill if CanUseSkill allows it, and does nothing
    /// when there is none.
    /// </summary>
    private void OnUseSkillATMonster()
    {
        GameSkill skillInfo = ManagerTemplate<FightManager>.instance.CurActiveSkill;
        if (skillInfo == null || !CanUseSkill(skillInfo))
            return;
        OnUseSkill(skillInfo);
    }

    /// <summary>
    /// Works like OnUseSkillATMonster but also passes the tile position to OnUseSkill.
    /// </summary>
    private void OnUseSkillAtTile(TargetTilePos targetTilePos)
    {
        GameSkill skillInfo = ManagerTemplate<FightManager>.instance.CurActiveSkill;
        if (skillInfo == null || !CanUseSkill(skillInfo))
            return;
        OnUseSkill(skillInfo, targetTilePos);
    }

    /// <summary>
    /// Reattack path: it prefers the skill cached by OnUseSkillByIndex and otherwise falls back to
    /// slot 0, the career auto skill. It then casts that skill or waits for its cooldown.
    /// </summary>
    private void OnUseSkillByReATK(int useSkillType)
    {
        // 竞技场状态检查
        if (!ManagerTemplate<ArenaManager>.instance.CanAttack())
            return;

        // 连击技能习惯保存
        GameSkill skillInfo;

        GameSkill cachedSkillInfo = null;
        // The cache is cleared whether or not the skill is usable now, so a cached skill gets one
        // chance per reattack.
        if (cachedSkill != null)
        {
            if (CanUseSkill(cachedSkill))
            {
                cachedSkillInfo = cachedSkill;
            }
            cachedSkill = null;
        }

        // 通用攻击技能
        if (cachedSkillInfo == null)
        {
            skillInfo = GetSkillData(0);
        }
        else
        {
            skillInfo = cachedSkillInfo;
        }

        if (skillInfo != null)
        {
            // useSkillType is set before CanUseSkill because the missing-target check there
            // refuses, with a tip, only for USESKILLTYPE_MANUAL.
            skillInfo.useSkillType = useSkillType;
            if (CanUseSkill(skillInfo))
            {
                OnUseSkill(skillInfo);
            }
            else   // 低频快按/技能CD种
            {
                // Only one WaitForSkillCDComp runs at a time: any previous one is removed from the
                // tick list before the new one is added for this skill id.
                if (ManagerTemplate<FightManager>.instance.waitCDAction != null)
                {
                    ZALMERIOBaseEngine.RemoveTickObject(ManagerTemplate<FightManager>.instance.waitCDAction);
                    ManagerTemplate<FightManager>.instance.waitCDAction = null;
                }
                ManagerTemplate<FightManager>.instance.waitCDAction = new WaitForSkillCDComp(skillInfo.mskillinfo.skill_id);
                ZALMERIOBaseEngine.AddTickObject(ManagerTemplate<FightManager>.instance.waitCDAction);
            }
        }
    }

    /// <summary>
    /// Combo-chain step for slot 1 only; other slots return skillInfo unchanged. It finds the owned
    /// skill whose id equals LastUsedSkillID. If less time than that skill's nextSkillEffectTime
    /// has passed since LastUsedSkillTime, it switches to that skill's nextSkill, or to its
    /// mainSkillId when nextSkill is 0. The candidate must also be owned and have a window of 0 or
    /// one not yet passed. Example: the last skill has window 1500, elapsed time is 800, nextSkill
    /// is 0 and mainSkillId is M. The result is the owned skill M if its own window is 0 or above
    /// 800, and otherwise the input skill.
    /// </summary>
    private GameSkill DealNormalAttack(GameSkill skillInfo, int skillIndex)
    {
        // 若是通用技能
        if (skillIndex == 1)
        {
            GameSkill lastUsedSkillInfo = null;
            foreach (GameSkill each in ManagerTemplate<SkillManager>.instance.OwnSkills.Values)
            {
                if (each.mskillinfo.skill_id == ManagerTemplate<FightManager>.instance.LastUsedSkillID)
                {
                    lastUsedSkillInfo = each;
                    break;
                }
            }
            if (lastUsedSkillInfo != null &&
                ManagerTemplate<TimeManager>.instance.CurServerTime() - ManagerTemplate<FightManager>.instance.LastUsedSkillTime <
                        lastUsedSkillInfo.groupSkillDetailCfg.nextSkillEffectTime)
            {
                int nextSkillId = lastUsedSkillInfo.groupSkillDetailCfg.nextSkill;
                if (nextSkillId == 0)
                    nextSkillId = lastUsedSkillInfo.groupSkillDetailCfg.mainSkillId;

                foreach (GameSkill each in ManagerTemplate<SkillManager>.instance.OwnSkills.Values)
                {
                    if (each.mskillinfo.skill_id == nextSkillId)
                    {
                        if (each.groupSkillDetailCfg.nextSkillEffectTime == 0 || ManagerTemplate<TimeManager>.instance.CurServerTime() -
                                ManagerTemplate<FightManager>.instance.LastUsedSkillTime < each.groupSkillDetailCfg.nextSkillEffectTime)
                        {
                            skillInfo = each;
                            break;
                        }
                    }
                }
            }
        }
        return skillInfo;
    }
    /// <summary>
    /// Id-based wrapper: it looks up skillId, runs the combo step and returns the resulting id. An
    /// unknown id, or any slot other than 1, returns skillId unchanged.
    /// </summary>
    private int DealNormalAttack(int skillId, int skillIndex)
    {
        int skill_id = skillId;
        if (skillIndex == 1)
        {
            GameSkill skillInfo = ManagerTemplate<SkillManager>.instance.GetSkillInfo(skillId);
            if (skillInfo != null)
            {
                skillInfo = DealNormalAttack(skillInfo, skillIndex);
            }
            if (skillInfo != null)
            {
                skill_id = skillInfo.mskillinfo.skill_id;
            }
        }
        return skill_id;
    }
    /// <summary>
    /// msg must hold at least two entries: the slot index, then the useSkillType to set on the
    /// resolved skill.
    /// </summary>
    private void OnUseSkillByIndex(List<int> msg)
    {
        int skillIndex = msg[0];

        GameSkill skillInfo = GetSkillData(skillIndex);

        if (skillInfo == null)
        {
            return;
        }
        // 处理普通攻击
        skillInfo = DealNormalAttack(skillInfo, skillIndex);
        skillInfo.useSkillType = msg[1];

        // With auto attack on, nothing is cast here. A non-zero slot's skill is cached for the
        // next reattack, and slot 0 is dropped.
        if (FightManager.ENABLE_AUTO_ATK)
        {
            if (skillIndex != 0)
                cachedSkill = skillInfo;
            return;
        }

        if (CanUseSkill(skillInfo))
        {
            OnUseSkill(skillInfo);
        }
        else
        {
            // Slot 0 waits on a cooldown tick object. Any other slot is cached, so the next
            // reattack tries it first.
            if (skillIndex == 0)   // 低频快按
            {
                if (ManagerTemplate<FightManager>.instance.waitCDAction != null)
                {
                    ZALMERIOBaseEngine.RemoveTickObject(ManagerTemplate<FightManager>.instance.waitCDAction);
                    ManagerTemplate<FightManager>.instance.waitCDAction = null;
                }
                ManagerTemplate<FightManager>.instance.waitCDAction = new WaitForSkillCDComp(skillInfo.mskillinfo.skill_id);
                ZALMERIOBaseEngine.AddTickObject(ManagerTemplate<FightManager>.instance.waitCDAction);
            }
            else   // 技能CD中
            {
                cachedSkill = skillInfo;
            }
        }
    }

    /// <summary>
    /// Checks run in order and stop at the first failure: arena phase, null skill,
    /// IsUsingSkillComp, the skill's own cooldown, the public cooldown, an attack already in
    /// progress, resource cost, then target. Only the arena, cost and manual-target failures show a
    /// tip.
    /// </summary>
    private bool CanUseSkill(GameSkill skillInfo)
    {
        // 竞技场状态检查
        if (!CheckArenaUseSkill())
        {
            TipsManager.ShowTip("当前状态下无法攻击");
            return false;
        }

        if (skillInfo == null)
            return false;
        if (!ManagerTemplate<FightManager>.instance.IsUsingSkillComp())
        {
            return false;
        }
        if (ManagerTemplate<FightManager>.instance.IsSkillInCD(skillInfo.skillcfg.id))
        {
            return false;
        }
        if (ManagerTemplate<FightManager>.instance.IsInPublicCD())
        {
            return false;
        }
        if (ManagerTemplate<PlayerManager>.instance.isAttaking())
        {
            return false;
        }
        // 检查使用条件
        if (skillInfo != null &&
            skillInfo.baseskillcfg != null &&
            skillInfo.baseskillcfg.useCost != null &&
            skillInfo.baseskillcfg.useCost.Count > 0)
        {
            foreach (Config.UseCond cond in skillInfo.skillcfg.useCost)
            {
                int curValue = ManagerTemplate<PlayerManager>.instance.GetProperty<int>(cond.playerAttr);
                int skillCostValue = cond.value;

                // Cost example: a cost of 100 with a guild entry of _angerPresent -2000 and
                // _angerValue 10 gives percent 8000. Then 100 * 8000 / 10000 = 80, minus 10 gives
                // 70, and the float result is truncated to int. The player's attribute must be at
                // least this value.
                int percent = 10000;
                // 公会减少技能怒气CD消耗
                if (ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict.ContainsKey(skillInfo.skillcfg.id))
                {
                    percent += ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict[skillInfo.skillcfg.id]._angerPresent; // 公会百分比
                    skillCostValue = (int)((float)skillCostValue * (float)percent / 10000.0f) - ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict[skillInfo.skillcfg.id]._angerValue; // 公会为定值
                }

                // 粗略的认为是属性判断
                if (curValue < skillCostValue) // 可能存在转职技
                {
                    TipsManager.ShowOTTip("use_skill_fail_less_anger");
                    return false;
                }
            }
        }

        // check if need to seek target when using skill
        if (skillInfo.skillcfg.target != ConfigGroup.SKILL_TARGET_FRIEND &&
            skillInfo.skillcfg.target != ConfigGroup.SKILL_TARGET_FRIEND_ME &&     // 自身加血技能
            !FightManager.EnableFightBack)   
        {
            // This lookup runs only for skills that are not friendly or self-targeted, and only
            // while EnableFightBack is off.
            GameObject selectedTarget = ManagerTemplate<FightManager>.instance.FindTarget(true);

            // A missing target refuses only manual casts, showing one of two tips depending on
            // whether an avatar is selected. Other use types pass this check.
            if (selectedTarget == null && skillInfo.useSkillType==FightManager.USESKILLTYPE_MANUAL)
            {
                if(ManagerTemplate<FightManager>.instance.selectedAvatar!=null)
                {
                    TipsManager.ShowTip(3387);
                }
                else
                {
                    TipsManager.ShowTip(3386);
                }
                
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Outside the arena scene, skills are allowed; inside it, only while nowFightingStatus is
    /// FIGHTING.
    /// </summary>
    private bool CheckArenaUseSkill()
    {
        // 非竞技场随意释放技能
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType != (int)eSceneType.ESCENE_ARENA)
            return true;

        // 竞技场准备阶段不允许使用战斗技能
        if (ManagerTemplate<ArenaManager>.instance.nowFightingStatus.nowStatus == (int)ARENASTATUS.FIGHTING)
            return true;

        return false;
    }

    /// <summary>
    /// Casts a skill that passed CanUseSkill. The cost is checked again and a shortfall returns
    /// without a tip; after that, path guidance is cancelled before casting.
    /// </summary>
    private void OnUseSkill(GameSkill useskill, TargetTilePos tilePos = null)
    {
        if (useskill != null &&
            useskill.baseskillcfg != null &&
            useskill.baseskillcfg.useCost != null &&
            useskill.baseskillcfg.useCost.Count > 0)
        {
            foreach (Config.UseCond cond in useskill.skillcfg.useCost)
            {
                int curValue = ManagerTemplate<PlayerManager>.instance.GetProperty<int>(cond.playerAttr);
                int skillCostValue = cond.value;

                int percent = 10000;
                // 公会减少技能怒气CD消耗
                if (ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict.ContainsKey(useskill.skillcfg.id))
                {
                    percent += ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict[useskill.skillcfg.id]._angerPresent; // 公会百分比
                    skillCostValue = (int)((float)skillCostValue * (float)percent / 10000.0f) - ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict[useskill.skillcfg.id]._angerValue; // 公会为定值
                }

                // 粗略的认为是属性判断
                if (curValue < skillCostValue) // 可能存在转职技
                {
                    return;
                }
            }
        }

        ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();

        GameObject myPlayer = ManagerTemplate<PlayerManager>.instance.playerView;
        TargetSeeker targetSeeker = myPlayer.gameObject.GetComponent<TargetSeeker>();

        // Friendly and self-targeted skills are cast at once on the local player's id. Others go
        // through a TargetSeeker on the player object.
        if (useskill.skillcfg.target == ConfigGroup.SKILL_TARGET_FRIEND || useskill.skillcfg.target == ConfigGroup.SKILL_TARGET_FRIEND_ME)
        {
            ManagerTemplate<FightManager>.instance.useSkill(0L, PlayerManager.me.id, PlayerData.PlayerType.Player, useskill.skillcfg.id);
        }
        else
        {
            if (targetSeeker != null)
            {
                // An existing seeker is replaced only when the skill differs from
                // lastActiveSkillID. The same skill keeps the existing seeker as it is, including
                // its useSkillType. Object.Destroy takes effect at the end of the frame, so the
                // old and new seekers briefly exist together.
                if (lastActiveSkillID != useskill.mskillinfo.skill_id)
                {
                    UnityEngine.Object.Destroy(targetSeeker);
                    lastActiveSkillID = useskill.mskillinfo.skill_id;

                    TargetSeeker newseaker = myPlayer.AddComponent<TargetSeeker>();
                    newseaker.SkillID = useskill.mskillinfo.skill_id;
                    newseaker.useSkillType = useskill.useSkillType;

                }
            }
            else
            {
                // lastActiveSkillID is also set on this path, where no seeker exists yet.
                lastActiveSkillID = useskill.mskillinfo.skill_id;
                
                TargetSeeker newseaker = myPlayer.AddComponent<TargetSeeker>();
                newseaker.SkillID = useskill.mskillinfo.skill_id;
                newseaker.useSkillType = useskill.useSkillType;
            }
        }
    }

    /// <summary>
    /// Slot 0 means the career auto skill. Other indices are looked up in SetSkills, and an empty
    /// slot gives null.
    /// </summary>
    private GameSkill GetSkillData(int skillIndex)
    {
        GameSkill skillInfo;
        if (skillIndex == 0)
        {
            skillInfo = GetCareerAutoSkill();
        }
        else if (ManagerTemplate<SkillManager>.instance.SetSkills.ContainsKey(skillIndex))
        {
            skillInfo = ManagerTemplate<SkillManager>.instance.SetSkills[skillIndex];
        }
        else
        {
            skillInfo = null;
        }

        return skillInfo;
    }

    /// <summary>
    /// Each of the three careers starts from its own default skill id, which GetAutoReleaseSkill
    /// may replace. Any other career yields null.
    /// </summary>
    private GameSkill GetCareerAutoSkill()
    {
        int skill_id = 0;
        if (PlayerManager.me.career == ConfigGroup.CAREER_WARRIOR)
        {
            skill_id = GetAutoReleaseSkill(10001);
            return ManagerTemplate<SkillManager>.instance.GetSkillInfo(skill_id);
        }
        else if (PlayerManager.me.career == ConfigGroup.CAREER_MAGE)
        {
            skill_id = GetAutoReleaseSkill(20001);
            return ManagerTemplate<SkillManager>.instance.GetSkillInfo(skill_id);
        }
        else if (PlayerManager.me.career == ConfigGroup.CAREER_TAOIST)
        {
            skill_id = GetAutoReleaseSkill(30001);
            return ManagerTemplate<SkillManager>.instance.GetSkillInfo(skill_id);
        }
        return null;
    }

    /// <summary>
    /// Walks the configured auto-attack skills in list order and takes the first one that is
    /// enabled as an auto skill and accepted by CanAutoReleaseSkill. It then applies the slot-1
    /// combo step to the result. Example: the list is [a, b], both enabled, a is refused and b is
    /// usable. Then a leaves the default unchanged, b replaces it and the loop stops; the returned
    /// id may be b's chain successor. If none is accepted, the default id goes through the combo
    /// step.
    /// </summary>
    private int GetAutoReleaseSkill(int defaultSkill)
    {
        List<int> releaseSkills = ManagerTemplate<PlayerManager>.instance.GetMyAutoATKSkillCfg().skills;
        foreach (int each in releaseSkills)
        {
            if (ManagerTemplate<PlayerManager>.instance.IsSetAsAutoATKSkill(each.ToString()))
            {
                // A change in the id signals acceptance. A candidate equal to the default cannot
                // be told apart from a refusal, so the scan continues.
                int beforeSkill = defaultSkill;
                defaultSkill = CanAutoReleaseSkill(each, defaultSkill);
                if (beforeSkill != defaultSkill)
                    break;
            }
        }
        defaultSkill = DealNormalAttack(defaultSkill, 1);         
        return defaultSkill;
    }

    /// <summary>
    /// Returns skillID only if the skill is known, its status is 1, it is not skill 30040 while
    /// petAvatarData is set, and CanUseSkill passes; otherwise it returns defaultSkillID.
    /// CanUseSkill can show tips, so this check can too.
    /// </summary>
    private int CanAutoReleaseSkill(int skillID, int defaultSkillID)
    {
        GameSkill skillInfo = ManagerTemplate<SkillManager>.instance.GetSkillInfo(skillID);
        if (skillInfo != null && skillInfo.mskillinfo.status == 1)
        {
            bool flag = (skillID == 30040 && ManagerTemplate<PetManager>.instance.petAvatarData != null);
            if (!flag && CanUseSkill(skillInfo))
            {
                defaultSkillID = skillID;
            }
        }
        return defaultSkillID;
    }

}
