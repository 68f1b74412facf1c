/*
 * Plays one server skill cast aimed at a map tile rather than a unit. The tile is decoded from the
 * message's obj id. The caster is turned toward the tile centre and set to its attack action, then
 * stage-one and stage-two effects are queued, the second with a target that holds only the tile.
 * The same visibility, hide-around and effect-limit filters as the player-targeted cast send
 * everything else to FightManager.PlayHurtAction.
 */
using UnityEngine;
using PrireLin.Interfaces;
using PrireLin;
using NetProtocol;

public class EffectTargetPosSkillAction : ITickObject 
{
    private GameObject releasePlayer;
    private MapAvatarData releaseAvatar;
    private User12402 releaseData;
    private TargetsList12402[] targets;
    private int tilePosX;
    private int tilePosY;
    public EffectTargetPosSkillAction(User12402 releaseUser, TargetsList12402[] targetsList)
    {
        releaseData = releaseUser;
        targets = targetsList;
        // The obj id packs the tile as x times 10000 plus y. For example, 1230045 gives tile x 123
        // and y 45.
        tilePosX = (int)releaseUser.obj_id / 10000;
        tilePosY = (int)releaseUser.obj_id % 10000;
        releaseAvatar = MapSceneManager.instance.getAvatarData(releaseUser.user_id, (PlayerData.PlayerType)releaseUser.user_type);
    }
    public void Update()
    {
        if (releaseAvatar != null && releaseAvatar.AvatarView != null)
        {
            if (releaseAvatar.AvatarView.activeInHierarchy)
            {
                if (!PlayerManager.instance.IsHIddleAround 
                    || PlayerManager.instance.isMe(releaseData.user_id, PlayerData.PlayerType.Player) 
                    || PetManager.instance.IsMyPet(releaseData.user_id, PlayerData.PlayerType.Mount))//local my self
                {
                    if (MapSceneManager.instance.SkillEffectCount > MapSceneManager.instance.MaxSkillEffectCount && !PlayerManager.instance.isMe(releaseData.user_id, PlayerData.PlayerType.Player) && !PetManager.instance.IsMyPet(releaseData.user_id, PlayerData.PlayerType.Mount))//local my self
                    {
                        FightManager.instance.PlayHurtAction(releaseData.user_id, releaseData.user_type, releaseData.skill_id);
                    }
                    else
                    {
                        // Another avatar's cast waits until its view reports idle, and any caster
                        // waits while attacking. Both returns skip the removal at the end, so the
                        // check repeats next tick.
                        if (!PlayerManager.instance.isMe(releaseAvatar.PlayerVO) && !releaseAvatar.PlayerView.IsIdel(true))
                        {
                            return;
                        }
                        if (releaseAvatar.PlayerView.IsAttacking())
                        {
                            return;
                        }
                        releasePlayer = releaseAvatar.AvatarView;
                        PlayerAnimationContoller control = releasePlayer.GetComponent<PlayerAnimationContoller>();
                        // The tile centre comes from the path grid, and the caster faces along the
                        // x and y of its offset to that point.
                        Vector3 target = MapSceneManager.PathGrid.GetCellCenter(tilePosX, tilePosY);
                        Vector3 delt = target - releasePlayer.transform.position;
                        control.changeDirectionStatus(delt.x, delt.y);
                        control.changeActionStatus(PlayerAniConifg.actionStatus.ATTACK, releaseData.skill_id);
                        ZALMERIOBaseEngine.AddSkillEffectTick(new SkillEffectStage1Acion(releaseData));
                        // A target id of 0, with the tile in pos_x and pos_y, makes the stage-two
                        // target a position. The tile values are narrowed to short.
                        TargetsList12402 tmepTarget = new TargetsList12402();
                        tmepTarget.target_id = 0;
                        tmepTarget.pos_x = (short)tilePosX;
                        tmepTarget.pos_y = (short)tilePosY;

                        // Only Player and Mount casters add to the shared skill-effect count.
                        if (releaseData.user_type == (int)PlayerData.PlayerType.Player || releaseData.user_type == (int)PlayerData.PlayerType.Mount)
                        {
                            MapSceneManager.instance.SkillEffectCount++;
                        }
                        ZALMERIOBaseEngine.AddSkillEffectTick(new SkillEffectStage2Acion(releaseData, tmepTarget));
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
        }
        else
        {
            FightManager.instance.PlayHurtAction(releaseData.user_id, releaseData.user_type, releaseData.skill_id);
        }
        // Every branch that reaches here unregisters the object, including each fallback.
        ZALMERIOBaseEngine.RemoveTickObject(this);
    }
}
