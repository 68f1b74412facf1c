/*
 * One-shot tick action that applies a push result by moving the releaser and the target to
 * destination grid cells taken from MapSkillEffect12Resp. The constructor converts both
 * destination cells to world positions. On its first Update the action removes itself, cancels
 * each avatar's current move and navigation request, writes the destination cell into toGridPos
 * and curGridPos, and tweens the view there with a 0.5 argument. Either avatar may be missing, and
 * then only the other one is moved.
 */
using PrireLin.Interfaces;
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using PrireLin.Net;
using PrireLin.Managers;
using Config;

/// <summary>
/// 击飞目标并回到释放者身旁
/// </summary>
public class PushPlayerSkillAction : ITickObject
{
    MapSkillEffect12Resp _data;
    MapAvatarData targetPlayer;
    MapAvatarData releasePlayer;
    Vector3 releaseToPos;
    Vector3 targetToPos;
    private int STEP = 1;

    public PushPlayerSkillAction(MapSkillEffect12Resp data)
    {
        _data = data;
        releaseToPos = MapSceneManager.PathGrid.GetCellCenter(_data.user_desc_x, _data.user_desc_y);
        targetToPos = MapSceneManager.PathGrid.GetCellCenter(_data.obj_desc_x, _data.obj_desc_y);
    }

    public void Update()
    {
        // Removal comes first, so the action runs only once even if later code throws.
        PrireLin.ZALMERIOBaseEngine.RemoveTickObject(this);

        // Avatars are looked up at tick time, not at construction, so they reflect the scene as it
        // is now.
        targetPlayer = ManagerTemplate<MapSceneManager>.instance.getAvatarData(_data.obj_id, (PlayerData.PlayerType)_data.obj_type);

        releasePlayer = ManagerTemplate<MapSceneManager>.instance.getAvatarData(_data.user_id, (PlayerData.PlayerType)_data.user_type);
        if (releasePlayer != null)
        {
            PlayerMoveController moveController = releasePlayer.PlayerView.GetComponent<PlayerMoveController>();
            // Cancelling the current move and the navigation request first stops them from
            // competing with the MoveTo below.
            if (moveController != null)
            {
                moveController.CancelCurMove();
            }
            NavigationAgentComponent naComponent = releasePlayer.PlayerView.GetComponent<NavigationAgentComponent>();
            if (naComponent != null)
            {
                naComponent.CancelActiveRequest();
            }



            EffectSkill();
        
            // content2 and releasePlayer.PlayerVO are the same object. Both grid fields are set to
            // the destination, so grid-based logic treats the avatar as already there.
            PlayerVO content2 = releasePlayer.PlayerVO;
            Vector2 vector3 = new Vector2(_data.user_desc_x, _data.user_desc_y);
            releasePlayer.PlayerVO.toGridPos = vector3;
            content2.curGridPos = vector3;

            // For the hero, the move goes through PlayerManager's avatarData view instead of this
            // avatar's own view.
            if (releasePlayer.IsHero)
            {
                ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.MoveTo(releaseToPos, 0.5f, 0);
            }
            else
            {
                releasePlayer.AvatarView.MoveTo(releaseToPos, 0.5f, 0);
            }
        }

        if (targetPlayer != null)
        {
            PlayerMoveController Move =targetPlayer.PlayerView.GetComponent<PlayerMoveController>();
            if (Move!=  null)
            {
                Move.CancelCurMove();
            }
            NavigationAgentComponent naComponent = targetPlayer.PlayerView.GetComponent<NavigationAgentComponent>();
            if (naComponent != null)
            {
                naComponent.CancelActiveRequest();
            }

            PlayerVO content2 = targetPlayer.PlayerVO;
            Vector2 vector3 = new Vector2(_data.obj_desc_x, _data.obj_desc_y);
            targetPlayer.PlayerVO.toGridPos = vector3;
            content2.curGridPos = vector3;
            
            if (targetPlayer.IsHero)
            {
                ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.MoveTo(targetToPos, 0.5f, 0);
            }
            else
            {
                targetPlayer.AvatarView.MoveTo(targetToPos, 0.5f, 0);
            }
        }
    }

    protected void EffectSkill()
    {
    }

    private PlayerAniConifg.directionStatus getSkillDirection()
    {
        // Maps the sign of the normalized vector from the releaser's current cell to its
        // destination onto one of eight directions. Cardinals need an exact zero component: (3,
        // −3) gives SOUTHEAST and (3, 1) gives NORTHEAST. A zero vector falls through to NORTH.
        Vector2 targetGridPos = new Vector2(_data.user_desc_x, _data.user_desc_y);
        Vector2 targetPlayerPos = (targetGridPos - releasePlayer.PlayerVO.curGridPos).normalized;

        if (targetPlayerPos.x == 0 && targetPlayerPos.y > 0)
        {
            return PlayerAniConifg.directionStatus.NORTH;
        }
        else if (targetPlayerPos.x == 0 && targetPlayerPos.y < 0)
        {
            return PlayerAniConifg.directionStatus.SOUTH;
        }
        else if (targetPlayerPos.x > 0 && targetPlayerPos.y == 0)
        {
            return PlayerAniConifg.directionStatus.EAST;
        }
        else if (targetPlayerPos.x < 0 && targetPlayerPos.y == 0)
        {
            return PlayerAniConifg.directionStatus.WEST;
        }
        else if (targetPlayerPos.x > 0 && targetPlayerPos.y > 0)
        {
            return PlayerAniConifg.directionStatus.NORTHEAST;
        }
        else if (targetPlayerPos.x > 0 && targetPlayerPos.y < 0)
        {
            return PlayerAniConifg.directionStatus.SOUTHEAST;
        }
        else if (targetPlayerPos.x < 0 && targetPlayerPos.y > 0)
        {
            return PlayerAniConifg.directionStatus.NORTHWEST;
        }
        else if (targetPlayerPos.x < 0 && targetPlayerPos.y < 0)
        {
            return PlayerAniConifg.directionStatus.SOUTHWEST;
        }
        return PlayerAniConifg.directionStatus.NORTH;
    }


    protected GameObject GetSkillEffect(Transform parent)
    {
        // Takes a pooled MAP_SKILL_EFFECT object and renames it "push_skill" only when the pool
        // returns one.
        GameObject skillEffectObj = Pool.Get(ResConfig.MAP_SKILL_EFFECT, parent);
        if (null!= skillEffectObj)
        {
            skillEffectObj.name = "push_skill";
        }
        return skillEffectObj;
    }
}
