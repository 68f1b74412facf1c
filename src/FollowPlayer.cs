/*
 * Drives a pet toward its owner's grid cell and removes itself once the pet is close enough.
 * Update switches between two phases held in IsMoving. While idle, it checks the pet's distance
 * and heading and issues one navigation request through Move. While moving, it watches for
 * arrival, or for the pet's view going idle, which sends it back to the idle phase. The pet is
 * read each frame from the PetManager singleton; missing pet data destroys the component, and
 * OnDestroy then cancels the pending navigation request.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    private bool IsMoving;//正在移动
    /// <summary>
    /// Target cell of the last navigation request; it is only meaningful while IsMoving is true.
    /// </summary>
    private Vector2 MoveToPos;//走到的坐标

    // Update is called once per frame
    void Update()
    {
        if (!IsMoving)
        {
            if (ManagerTemplate<PetManager>.instance.petAvatarData == null || ManagerTemplate<PetManager>.instance.petAvatarData.PlayerVO == null || ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView == null)
            {
                Destroy();
                return;
            }
            Vector2 playerCurrentPos = PlayerManager.heroVO.curGridPos;
            // Truncated Euclidean distance in cells: a pet at (10,10) and an owner at (12,13) give
            // sqrt(13)≈3.6, cast to 3, which counts as close.
            int distance = (int)(Vector2.Distance(ManagerTemplate<PetManager>.instance.petAvatarData.PlayerVO.curGridPos, playerCurrentPos));
            Vector2 petPos = ManagerTemplate<PetManager>.instance.petAvatarData.PlayerVO.toGridPos;
            if (petPos.Equals(playerCurrentPos) && (distance <= 3))//如果宠物和主人的坐标一样，那么就删除FollowPlayerMoc脚本
            {
                ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView.GetComponent<NavigationAgentComponent>().CancelActiveRequest();
                Destroy();
                return;
            }
            else if (ManagerTemplate<PetManager>.instance.petAvatarData.PlayerVO.toGridPos.Equals(playerCurrentPos) && (distance > 3))//如果和目标点一样，下一帧就到了目标位置，不要重复发送
            {
                // The pet is already heading to the owner's current cell but is still far away, so
                // a new request would only restart the same path.
                return;
            }
            else if (!ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView.IsAttacking())//如果正在攻击的话也不走路，攻击不能移动
            {
                // Reached only when the pet's target differs from the owner's cell, that is, when
                // the owner has moved since the last request.
                Move(playerCurrentPos);
            }
        }
        else
        {
            if (ManagerTemplate<PetManager>.instance.petAvatarData != null && ManagerTemplate<PetManager>.instance.petAvatarData.PlayerVO != null && ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView != null)
            {
                // Measured against the requested cell, not the owner's live position, so an owner
                // who keeps walking does not keep this phase alive.
                int distance = (int)(Vector2.Distance(ManagerTemplate<PetManager>.instance.petAvatarData.PlayerVO.curGridPos, MoveToPos));
                if (distance <= 3)//如果宠物和主人的坐标一样，那么就删除FollowPlayerMoc脚本
                {
                    ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView.GetComponent<NavigationAgentComponent>().CancelActiveRequest();
                    Destroy(this);
                    return;
                }
                if (MoveToPos == ManagerTemplate<PetManager>.instance.petAvatarData.PlayerVO.curGridPos)
                {
                    Destroy(this);
                }
                // The pet stopped walking without getting within 3 cells; returning to the idle
                // phase lets the next frame issue a fresh request.
                if (ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView.IsIdel(false))
                {
                    IsMoving = false;
                }
            }
            else
            {
                Destroy(this);
            }
        }
    }

    private void Move(Vector2 playerCurrentPos)
    {
        if (!IsMoving)
        {
            // GetNextMovePos returns the owner's cell unchanged, so the pet is sent onto the
            // owner's own cell.
            MoveToPos = GetNextMovePos(playerCurrentPos);
            if (ManagerTemplate<PetManager>.instance.petAvatarData != null
                && null != ManagerTemplate<PetManager>.instance.petAvatarData.PlayerVO
                && null != ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView)
            {
                // Recording the destination in toGridPos is what lets Update's idle branch
                // recognise a request already in flight.
                ManagerTemplate<PetManager>.instance.petAvatarData.PlayerVO.toGridPos = MoveToPos;
                NavigationAgentComponent nav = ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView.GetComponent<NavigationAgentComponent>();
                if (null != nav)
                {
                    nav.CancelActiveRequest();
                    nav.MoveToNode(MoveToPos, float.MaxValue);
                }
            }
            // Set even when the pet data is missing, so the next Update takes the moving branch,
            // which then destroys the component.
            IsMoving = true;
        }
    }
    //设定宠物的下一个移动坐标（挨着玩家的坐标）
    public static Vector2 GetNextMovePos(Vector2 playerCurrentPos)
    {
        return playerCurrentPos;
    }

    void OnDestroy()
    {
        // Only petAvatarData and PlayerView are checked here; its NavigationAgentComponent is
        // expected to be present.
        if (ManagerTemplate<PetManager>.instance.petAvatarData != null && ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView != null)
        {
            ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView.GetComponent<NavigationAgentComponent>().CancelActiveRequest();
        }
    }

    void Destroy()
    {
        // Calls UnityEngine.Object.Destroy on this component only; the pet GameObject stays.
        Destroy(this);
    }
}
