/*
 * Runs the fly stage of a map skill, driven by events rather than ticks, since Update does
 * nothing. The constructor subscribes OnEventTrigger to "SKILL_FLY_EFFECT" keyed on the releaser's
 * user_id, and subscribes FlyEffectDestory to "SKILL_FLY_EFFECT_DESTORY" keyed on this instance.
 * EventTrigger acts only on its first call. It either launches an iTween flight from the releaser
 * to TargetPos or hands over at once. DestoryEffect swaps this action for a SkillEffectStage3Acion
 * in the skill effect tick list, so every exit path leads to stage 3.
 */
using UnityEngine;
using System;
using PrireLin.Interfaces;
using NetProtocol;
using PrireLin;
using PrireLin.Managers;

//技能阶段2的行为
public class SkillEffectStage2Acion : BaseEffectAction
{
    private bool isDestory = false;
    /// <summary>
    /// Set on the first EventTrigger call so later fly events are ignored.
    /// </summary>
    private bool isTrigger = false;
    private int index;
    private bool startIndex;
    private GameObject skillView;
    private float flyIndex;

    public SkillEffectStage2Acion(User12402 releaseUser,TargetsList12402 tData)
        :base(releaseUser,tData,2)
    {
        EventManager.instance.AddEventListener(releaseUser.user_id, "SKILL_FLY_EFFECT", OnEventTrigger);
        EventManager.instance.AddEventListener(this, "SKILL_FLY_EFFECT_DESTORY", FlyEffectDestory);
    }
    protected void FlyEffectDestory(params object[] args)
    {
        DestoryEffect();
    }
    /// <summary>
    /// An exception is reported and still goes through DestoryEffect, so the hit stage still runs.
    /// </summary>
    public override void EventTrigger()
    {
        if (isTrigger) return;
        isTrigger = true;

        try
        {
            if (CanEffectSkill() && CanEffectStage())
            {
                EffectSkill();
            }
            else
            {
                DestoryEffect();
            }
        }
        catch(Exception e)
        {
            HttpUtil.ReportError("Error:   " + e.Message + "  " + e.StackTrace);
            DestoryEffect();
        }
    }
    /// <summary>
    /// Requires target_id &gt; 0 and a live target body, so ground-targeted casts (target_id 0)
    /// skip the flight and go straight to stage 3.
    /// </summary>
    public override bool CanEffectSkill()
    {
        return base.CanEffectSkill() && releaseAvatar != null && releasePlayer != null 
            && (targetData.target_id > 0 && targetAvatar != null && targetPlayer != null && targetAvatar.PlayerView != null && targetAvatar.PlayerView.body!=null);
    }

    public override void Update()
    {

    }
    /// <summary>
    /// Exceptions here are only logged; if removal or creation fails, stage 3 may not start.
    /// </summary>
    public void DestoryEffect()
    {
        try
        {
            ZALMERIOBaseEngine.RemoveSkillEffectTick(this);
            ZALMERIOBaseEngine.AddSkillEffectTick(new SkillEffectStage3Acion(releaseData, targetData));
        }
        catch(Exception e)
        {
            JZLog.LogError("skill effect stage 2 destory error:" + e.StackTrace);
        }
        finally
        {
        }
    }
    protected void EffectSkill()
    {
        startIndex = true;
        string strEffectRes = GetSkillEffectResID();

        PlayerAnimationContoller playerView = releasePlayer.GetComponent<PlayerAnimationContoller>();

        skillView = GetSkillEffect(effectLayer.transform, strEffectRes);
        skillView.name = strEffectRes;
        UnityEngine.Object.Destroy(skillView.GetComponent<AnimationWathcher>());

        if(skillView.GetComponent<Recycler>()==null)
        {
            skillView.AddComponent<Recycler>();
        }

        tk2dSpriteAnimator effAni = skillView.GetComponent<tk2dSpriteAnimator>();
        effAni.DefaultClipId = effAni.GetClipIdByName(strEffectRes);

        //需要处理falshModel
        if (releaseAvatar.PlayerView != null)
        {
            // The flight starts from the releaser's hitObj, or from the body when there is no
            // hitObj.
            GameObject releaseObject = releaseAvatar.PlayerView.hitObj;
            if (releaseObject == null)
                releaseObject = releaseAvatar.PlayerView.body;

            Vector3 ReleasePosition = releaseObject.transform.position;
            Vector3 delta = ReleasePosition - TargetPos;

            //计算技能角度
            float angle = 0;
            // Takes atan of the absolute deltas and then places the result by quadrant, so the
            // angle points from releaser to target. Releaser (1,0) and target (0,1) give atanAngle
            // 45. Because the releaser's x is larger and its y is not, the angle is 180-45 = 135°.
            float atanAngle = Mathf.Atan2(Mathf.Abs(delta.y), Mathf.Abs(delta.x)) / (float)Math.PI * 180;
            if(ReleasePosition.x>TargetPos.x)
            {
                if(ReleasePosition.y>TargetPos.y)
                {
                    angle = atanAngle - 180;
                }
                else
                {
                    angle = 180 - atanAngle;
                }
            }
            else
            {
                if(ReleasePosition.y>TargetPos.y)
                {
                    angle = -atanAngle;
                }
                else
                {
                    angle = atanAngle;
                }
            }
            //计算飞行时间
            Vector3 dir = (TargetPos - ReleasePosition);
            // Flight time is the distance capped at 0.3 s; a distance of 2 flies in 0.3 s and a
            // distance of 0.1 in 0.1 s.
            float time = Vector3.Distance(TargetPos, ReleasePosition);
            time = time>0.3f ? 0.3f : time;

            playerView.changeDirectionStatus(dir.x, dir.y);
            playerView.changeActionStatus(PlayerAniConifg.actionStatus.ATTACK, releaseData.skill_id);
            skillView.transform.position = ReleasePosition;
            skillView.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
            // The effect grows from scale 25 to 65 over the same time as the flight.
            skillView.transform.localScale = new Vector3(25, 25, 0);
            skillView.ScaleTo(new Vector3(65, 65, 0), time, 0);
            // When the tween completes, it calls "destoryEffect" on skillView and passes this
            // action as the parameter.
            iTween.MoveTo(skillView, iTween.Hash("position", TargetPos, "time", time, "delay", 0,
                                                     "easeType", EaseType.easeInSine.ToString(), "oncomplete", "destoryEffect",
                                                     "oncompletetarget", skillView, "oncompleteparams", this));

            skillView.GetComponent<tk2dSprite>().SortingOrder = GetEffectLayer();
        }
        else
        {
            DestoryEffect();
        }
    }
}
