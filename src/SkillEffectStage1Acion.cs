/*
 * First-stage (begin) skill effect for a releaser with no target. The constructor subscribes
 * OnEventTrigger to the releaser's SKILL_BEGIN_EFFECT event. When the event fires, EventTrigger
 * removes the action from the skill-effect tick list and then either plays the begin effect or,
 * when the effect cannot run or throws, dispatches SKILL_FLY_EFFECT at once so the next stage
 * still starts. For a regular skill, frame events are registered on the begin animation and this
 * code does not dispatch the fly event itself. For a full-scene skill a prefab is spawned and the
 * fly event is dispatched immediately.
 */
using System;
using PrireLin;
using PrireLin.Interfaces;
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;

/// <summary>
/// 技能第一阶段
/// </summary>
public class SkillEffectStage1Acion : BaseEffectAction
{
    public SkillEffectStage1Acion(User12402 releaseUser)
        : base(releaseUser, null, 1)
    {
        EventManager.instance.AddEventListener(releaseUser.user_id, "SKILL_BEGIN_EFFECT", OnEventTrigger, false, true);
    }

    public override void EventTrigger()
    {
        // Taken off the skill-effect tick list before any work, so the handler's effect is not
        // ticked again.
        ZALMERIOBaseEngine.RemoveSkillEffectTick(this);
        try
        {
            if (CanEffectSkill() && CanEffectStage())
            {
                EffectSkill();
            }
            else
            {
                EventManager.instance.DispatchEvent(releaseData.user_id, "SKILL_FLY_EFFECT", releaseData.user_id);
            }
        }
        catch (Exception e)
		{
			// The error is reported and the fly stage is still dispatched, so the skill's effect
			// chain continues.
			HttpUtil.ReportError(" skill effect stage1 error:" + e.Message + "  \n" + e.StackTrace);
            EventManager.instance.DispatchEvent(releaseData.user_id, "SKILL_FLY_EFFECT", releaseData.user_id);
		}
    }

    public override void Update()
    {

    }

    public override bool CanEffectSkill()
    {
        if (!base.CanEffectSkill())
        {
            return false;
        }
        // The effect is parented to the releaser view's UEffectLayer, so the avatar, its game
        // object and its view must all exist.
        if (releaseAvatar == null || releasePlayer == null || releaseAvatar.PlayerView == null)
        {
            return false;
        }
        return true;
    }

    protected void EffectSkill()
    {
        string resId = GetSkillEffectResID();
        GameObject skillEffectObj = null;
        PlayerAnimationContoller playerAniController = null;
        // Reads the cached skillcfg, which CanEffectStage has already filled through
        // GetSkillEffectResID earlier in EventTrigger.
        int direction = GetSkillDirection();

        if (!isFullSceneSkill)
        {
            playerAniController = releasePlayer.GetComponent<PlayerAnimationContoller>();
            if (playerAniController == null)
            {
                return;
            }

            skillEffectObj = GetSkillEffect(releaseAvatar.PlayerView.UEffectLayer.transform, resId);
            if (skillEffectObj == null)
            {
				return;
            }
            PlayerSkillSound();
            tk2dSpriteAnimator skillAniator = skillEffectObj.GetComponent<tk2dSpriteAnimator>();
            if (skillAniator == null)
            {
                return;
            }

            // Direction 8 picks the clip named after the releaser's real facing direction; any
            // other value picks the clip named after the resource id.
            if (direction == 8)
            {
                PlayerAniConifg.directionStatus pe = playerAniController.directionStatus;
                pe = PlayerAniConifg.getRealDirectionStatus(pe);
                skillAniator.DefaultClipId = skillAniator.GetClipIdByName(pe.ToString());
            }
            else
            {
                skillAniator.DefaultClipId = skillAniator.GetClipIdByName(resId);
            }

            // Rewinds the pooled animator to frame 0 before frame events are registered and
            // playback starts.
            skillAniator.SetFrame(0);
            AnimationUtil.AnimationFramsEventOperate.animationFramsEventTrigger(releaseData.user_id, skillAniator, 1, releaseData.skill_id, releaseData.user_id);
            skillAniator.Play();
        }
        else
        {
            // A full-scene skill loads a prefab from a path built from the id,
            // "UI/Prefab/SkillEffect/<id>/<id>", under the releaser's effect layer.
            skillEffectObj = Pool.Get("UI/Prefab/SkillEffect/" + resId + "/" + resId, releaseAvatar.PlayerView.UEffectLayer.transform);
            EventManager.instance.DispatchEvent(releaseData.user_id, "SKILL_FLY_EFFECT", releaseData.user_id);
        }

        if (skillEffectObj != null)
        {
            skillEffectObj.name = resId;

            // Both kinds are placed at the releaser's body; only regular effects also copy the
            // body's rotation.
            skillEffectObj.transform.position = releaseAvatar.PlayerView.body.transform.position;
            if (!isFullSceneSkill)
            {
                skillEffectObj.transform.localRotation = releaseAvatar.PlayerView.body.transform.localRotation;
            }
            // The sorting order comes from GetEffectLayer, which is −1 when the stage has no
            // resource.
            skillEffectObj.GetComponent<tk2dSprite>().SortingOrder = GetEffectLayer();
        }
    }

    private Vector3 skillEffectTotation(PlayerAniConifg.directionStatus playerDirection)
    {
        Vector3 position = Vector3.zero;
        switch (playerDirection)
        {
            case PlayerAniConifg.directionStatus.EAST:
                {
                    position = new Vector3(0, 0, 45);
                } break;

            case PlayerAniConifg.directionStatus.SOUTHEAST:
                {
                    position = new Vector3(0, 0, 0);
                } break;

            case PlayerAniConifg.directionStatus.SOUTH:
                {
                    position = new Vector3(0, 0, -45);
                } break;

            case PlayerAniConifg.directionStatus.SOUTHWEST:
                {
                    position = new Vector3(0, 0, 0);
                } break;

            case PlayerAniConifg.directionStatus.WEST:
                {
                    position = new Vector3(0, 0, -135);
                } break;

            case PlayerAniConifg.directionStatus.NORTHEAST:
                {
                    position = new Vector3(0, 0, 0);
                } break;

            case PlayerAniConifg.directionStatus.NORTH:
                {
                    position = new Vector3(0, 0, 45);
                } break;

            case PlayerAniConifg.directionStatus.NORTHWEST:
                {
                    position = new Vector3(0, 0, 0);
                } break;
        }
        return position;
    }
}
