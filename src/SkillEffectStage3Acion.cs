/*
 * Runs the hit stage of a map skill and the hurt reaction that follows it. The constructor
 * subscribes HurtEffectTrigger to "SKILL_HURT_EFFECT", keyed on this instance, or on the
 * releaser's user_id for full-scene skills. It then fires OnEventTrigger straight away.
 * EventTrigger either spawns the hit animation with stage-3 frame events registered on it, or
 * dispatches the hurt event itself. HurtEffectTrigger and then Update retry
 * FightManager.PlayHurtAction until it succeeds or the counter runs out. The action then removes
 * itself from the skill effect ticks and lowers SkillEffectCount.
 */
using UnityEngine;
using PrireLin.Interfaces;
using NetProtocol;

using PrireLin;
using PrireLin.Managers;
using System;

public class SkillEffectStage3Acion : BaseEffectAction
{
    /// <summary>
    /// Makes EventTrigger run once.
    /// </summary>
    private bool _isEffectSkill = false;
    private int _processIndex = 0;
    private int curDealyCount=0;
    private bool hurtTrigger = false;
    /// <summary>
    /// Set while the hurt reaction is still pending; while true, Update keeps retrying.
    /// </summary>
    private bool hurtEffect = false;
    /// <summary>
    /// Ensures that repeated "SKILL_HURT_EFFECT" events run the hurt handling once.
    /// </summary>
    private bool hurtEffectTrigger = false;

    public SkillEffectStage3Acion(User12402 releaseUser, TargetsList12402 tData)
        : base(releaseUser, tData, 3)
    {
        if (isFullSceneSkill == false)
            EventManager.instance.AddEventListener(this, "SKILL_HURT_EFFECT", HurtEffectTrigger);
        else
            EventManager.instance.AddEventListener(releaseUser.user_id, "SKILL_HURT_EFFECT", HurtEffectTrigger);
        // Triggered immediately with the releaser id, so this stage starts as soon as it is
        // constructed.
        OnEventTrigger(new object[]{releaseUser.user_id});
    }

    protected void HurtEffectTrigger(params object[] args)
    {
        //伤害表现，是所有stage都处理完成之后执行
        if (hurtEffectTrigger) return;
        hurtEffectTrigger = true;

        // 如果是boss, 则触发boss血条伤害表现
        if (ManagerTemplate<FightManager>.instance.selectedTargetVO != null 
            && ManagerTemplate<FightManager>.instance.selectedTargetVO.IsBoss
            && ManagerTemplate<FightManager>.instance.selectedTargetVO.playerID == releaseData.obj_id)
        {
            EventManager.instance.DispatchEvent("BOSS_HP_BAR", "SKILL_HURT_EFFECT");
        }

        hurtEffect = true;
        // For full-scene skills this handler only sets hurtEffect, so the retry and the removal
        // happen in Update on later ticks.
        if (isFullSceneSkill == false)
        {
            if (releaseData != null)
            {
                if (!ManagerTemplate<FightManager>.instance.PlayHurtAction(releaseData.user_id, releaseData.user_type, releaseData.skill_id))
                {
                    // _processIndex is shared with Update. Attempts at values 0 to 20 return and
                    // wait, and the attempt at 21 proceeds whether or not the action played, so
                    // there are at most 22 tries.
                    if (_processIndex++ <= 20) return;
                }
            }

            hurtEffect = false;
            ZALMERIOBaseEngine.RemoveSkillEffectTick(this);
            reduceSkillCount();
        }
    }

    /// <summary>
    /// Only Hero and OtherPlayer releasers adjust MapSceneManager.SkillEffectCount.
    /// </summary>
    private void reduceSkillCount()
    {
        if (releaseData.user_type == (int)PlayerData.PlayerType.Hero
            || (releaseData.user_type == (int)PlayerData.PlayerType.OtherPlayer))
        {
            ManagerTemplate<MapSceneManager>.instance.SkillEffectCount--;
        }
    }

    public override void EventTrigger()
    {
        if (_isEffectSkill) return;
        _isEffectSkill = true;

        try
        {
            if (CanEffectStage() && CanEffectSkill())
            {
                EffectSkill();
            }
            else
            {
                // With no hit effect to show, the hurt event is dispatched once on this instance,
                // so the damage reaction still happens.
                if (!hurtTrigger)
                {
                    hurtTrigger = true;
                    EventManager.instance.DispatchEvent(this, "SKILL_HURT_EFFECT", releaseData.user_id);
                }
            }
        }
        catch (Exception e)
        {
            ZALMERIOBaseEngine.RemoveSkillEffectTick(this);
            JZLog.LogError("Error:   " + e.StackTrace);
        }
    }

    public override void Update()
    {
        if (hurtEffect)
        {
            if (releaseData != null)
            {
                if (!ManagerTemplate<FightManager>.instance.PlayHurtAction(releaseData.user_id, releaseData.user_type, releaseData.skill_id))
                {
                    if (_processIndex++ <= 20) return;
                }
            }

            ZALMERIOBaseEngine.RemoveSkillEffectTick(this);
            reduceSkillCount();
        }
    }

    public override bool CanEffectSkill()
    {
        // Two valid targets: a live player (target_id > 0 with its view) or a ground strike
        // (target_id 0 with pos_x > 0).
        return base.CanEffectSkill() &&
            (targetData.target_id > 0 && targetAvatar != null && targetPlayer != null && targetAvatar.PlayerView != null ||//玩家技能攻击
            targetData.target_id == 0 && targetData.pos_x>0) ;//地上技能轰炸
    }

    protected void EffectSkill()
    {
        GameObject skillView = null;
        try
        {
            string strEffectRes = GetSkillEffectResID();

            if (isFullSceneSkill == false)
            {
                skillView = GetSkillEffect(effectLayer.transform, strEffectRes);
                skillView.name = strEffectRes;

                tk2dSpriteAnimator effAni = skillView.GetComponent<tk2dSpriteAnimator>();
                effAni.DefaultClipId = effAni.GetClipIdByName(strEffectRes);
                effAni.SetFrame(0);

                // The stage-3 frame events are registered while the animator sits at frame 0,
                // before Play starts.
                AnimationUtil.AnimationFramsEventOperate.animationFramsEventTrigger(this, effAni, 3, releaseData.skill_id, new object[] { releaseData.user_id });
                effAni.Play();
            }
            else
            {
                // A full-scene effect is spawned only while fullSkillEffectCount is below 1, or
                // when the local player cast it. The hurt event is dispatched in both cases.
                if ((ManagerTemplate<MapSceneManager>.instance.fullSkillEffectCount < 1)
                    || PlayerManager.me.id == releaseData.user_id)
                {
                    ManagerTemplate<MapSceneManager>.instance.fullSkillEffectCount++;
                    skillView = Pool.Get("UI/Prefab/SkillEffect/" + strEffectRes + "/" + strEffectRes, effectLayer.transform);
                }
                EventManager.instance.DispatchEvent(releaseData.user_id, "SKILL_HURT_EFFECT", releaseData.user_id);
            }

            if (skillView != null)
            {
                if (isFullSceneSkill == false)
                {
                    // Normal effects are scaled to 65 and placed at TargetPos; full-scene effects
                    // are placed at TargetShadow instead.
                    skillView.transform.localScale = new Vector3(65, 65, 1);
                    skillView.transform.position = TargetPos;
                }
                else
                {
                    skillView.transform.position = TargetShadow;
                }
            }

            if (isFullSceneSkill == false)
                skillView.GetComponent<tk2dSprite>().SortingOrder = GetEffectLayer();
        }
        catch (Exception e)
        {
            // On failure the hurt event is still dispatched, so damage handling goes on without
            // the visual.
            HttpUtil.ReportError("skill effect stage 3 error:" + e.Message + ",  StackTrace:" + e.StackTrace);
            EventManager.instance.DispatchEvent(releaseData.user_id, "SKILL_HURT_EFFECT", releaseData.user_id);
        }
    }
}
