/*
 * Plays one server skill cast aimed at a player or unit, then removes itself from the tick engine.
 * It falls back to FightManager.PlayHurtAction instead of animating in any of these cases: the
 * caster or target is missing or hidden, the hide-around option filters the caster out, the
 * skill-effect limit is passed, or the frame rate is low. Otherwise it turns the caster toward the
 * target and switches it to the attack action. It then queues a stage-one effect, plus a stage-two
 * effect aimed at the target while the target's view is active.
 */
using UnityEngine;
using PrireLin.Interfaces;
using PrireLin;
using NetProtocol;
using System;

public class EffectTargetPlayerSkillAction : ITickObject
{
    private GameObject releasePlayer;
    private GameObject targetPlayer;
    private MapAvatarData releaseAvatar;
    private MapAvatarData targetAvatar;
    private User12402 releaseData;
    private TargetsList12402[] targets;
    public EffectTargetPlayerSkillAction(User12402 releaseUser, TargetsList12402[] targetsList)
    {
        releaseData = releaseUser;
        targets = targetsList;
        // The target is looked up from the message's obj fields and the caster from its user
        // fields.
        targetAvatar = MapSceneManager.instance.getAvatarData(releaseData.obj_id, (PlayerData.PlayerType)releaseData.obj_type);
        releaseAvatar = MapSceneManager.instance.getAvatarData(releaseUser.user_id, (PlayerData.PlayerType)releaseUser.user_type);
        // When the local avatar is the target of a Player caster that is not yet on the map, that
        // caster is created. This action itself still holds the null lookup, so it takes the hurt
        // fallback.
        if (targetAvatar == PlayerManager.instance.avatarData && releaseAvatar == null && releaseUser.user_type == (int)PlayerData.PlayerType.Player)
        {
            MapSceneManager.instance.CreateATKPlayer(releaseUser.user_id);
        }
    }
    public void Update()
    {
        if (releaseAvatar != null && releaseAvatar.AvatarView != null && targetAvatar != null && targetAvatar.AvatarView != null)
        {
            if (releaseAvatar.AvatarView.activeInHierarchy)
            {
                // Casts pass this filter when hide-around is off, when the caster is the local
                // player or the local player's mount, or when user_type is 2.
                if (!PlayerManager.instance.IsHIddleAround
                    || PlayerManager.instance.isMe(releaseData.user_id, PlayerData.PlayerType.Player)
                    || PetManager.instance.IsMyPet(releaseData.user_id, PlayerData.PlayerType.Mount)
                    || releaseData.user_type == 2)//local my self
                {
                    // Once the shared effect count passes the maximum, casts from others drop to
                    // the hurt fallback, while the local player's own casts still animate.
                    if (MapSceneManager.instance.SkillEffectCount > MapSceneManager.instance.MaxSkillEffectCount && !PlayerManager.instance.isMe(releaseData.user_id, PlayerData.PlayerType.Player) && !PetManager.instance.IsMyPet(releaseData.user_id, PlayerData.PlayerType.Mount))//local my self
					{
                        FightManager.instance.PlayHurtAction(releaseData.user_id, releaseData.user_type, releaseData.skill_id);
                    }
                    else if (!PlayerManager.instance.IsHIddleAround && PlayerManager.instance.IsFpsLow && releaseData.user_id != PlayerManager.me.id)
                    {
                        FightManager.instance.PlayHurtAction(releaseData.user_id, releaseData.user_type, releaseData.skill_id);
                    }
                    else
                    {
                        try
                        {
                            // This return skips the removal at the end, so the object stays ticked
                            // and retries each tick until the caster stops attacking.
                            if (releaseAvatar.PlayerView == null || releaseAvatar.PlayerView.IsAttacking())
                            {
                                return;
                            }
                            releasePlayer = releaseAvatar.AvatarView;
                            PlayerAnimationContoller control = releasePlayer.GetComponent<PlayerAnimationContoller>();
                            // The direction is the world offset from caster to target, and only
                            // its x and y are passed on.
                            Vector3 delt = targetAvatar.AvatarView.transform.position - releasePlayer.transform.position;
                            control.changeDirectionStatus(delt.x, delt.y);
                            control.changeActionStatus(PlayerAniConifg.actionStatus.ATTACK, releaseData.skill_id);
                            ZALMERIOBaseEngine.AddSkillEffectTick(new SkillEffectStage1Acion(releaseData));
                            if (targetAvatar.AvatarView.activeInHierarchy)//target player isnot die
                            {
                                if (releaseData.user_type == (int)PlayerData.PlayerType.Player || releaseData.user_type == (int)PlayerData.PlayerType.Mount)
                                {
                                    // Only Player and Mount casters raise the shared count that
                                    // the limit above reads.
                                    MapSceneManager.instance.SkillEffectCount++;
                                }
                                // Stage two gets a single new target built from the message's obj
                                // id and type, not from the targets array.
                                TargetsList12402 target = new TargetsList12402();
                                target.target_id = releaseData.obj_id;
                                target.target_type = releaseData.obj_type;

                                ZALMERIOBaseEngine.AddSkillEffectTick(new SkillEffectStage2Acion(releaseData, target));
                            }
                            else
                            {
                                FightManager.instance.PlayHurtAction(releaseData.user_id, releaseData.user_type, releaseData.skill_id);
                            }

                        }
                        catch (Exception e)
                        {
                            // Errors are reported and swallowed, so the object is still removed
                            // below.
                            HttpUtil.ReportError("effect target player skill error:" + e.Message + "    \n" + e.StackTrace);
                        }
                    }
                }
                else
                {//not my  view and active do not need show skill animation
                    FightManager.instance.PlayHurtAction(releaseData.user_id, releaseData.user_type, releaseData.skill_id);
                }
            }
            else
            {
                FightManager.instance.PlayHurtAction(releaseData.user_id, releaseData.user_type, releaseData.skill_id);
            }
        }
        else
        {
            FightManager.instance.PlayHurtAction(releaseData.user_id, releaseData.user_type, releaseData.skill_id);
        }
        ZALMERIOBaseEngine.RemoveTickObject(this);
    }
}
