/*
 * Schedules OnUpdateAI every 0.5 s after a 0.1 s delay, from both Start and OnEnable, and stops it
 * in OnDisable. FollowPlayer and Move send the pet toward the cell beside its owner when the pet
 * is at least 3 cells away.
 */
using UnityEngine;

public class PetAIController : MonoBehaviour
{
    //类似于我们使用鼠标走路的情况,就是让宠物走到主人附近..

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("OnUpdateAI", 0.1f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        InvokeRepeating("OnUpdateAI", 0.1f, 0.5f);
    }

    void OnDisable()
    {
        // CancelInvoke with no arguments stops every Invoke on this component.
        CancelInvoke();
    }

    void OnUpdateAI()
    {
    }

    private void FollowPlayer(MapAvatarData petAvatarData)
    {
        Vector2 playerCurrentPos = PlayerManager.heroVO.curGridPos;
        int distance = (int)Vector2.Distance(petAvatarData.PlayerVO.curGridPos, playerCurrentPos);
        // Both branches move only at a distance of 3 or more; because of truncation, a pet at
        // (0,0) and an owner at (2,2), 2.83 apart, stays put.
        if (petAvatarData.PlayerVO.toGridPos.Equals(petAvatarData.PlayerVO.curGridPos))//当前宠物的坐标和目的地坐标一样，那么就走
        {
            if (distance >= 3)
            {
                Move(petAvatarData, playerCurrentPos);
            }
            return;//距离小于3停止
        }
        else
        {
            if (distance >= 3)
            {
                Move(petAvatarData, playerCurrentPos);
            }
        }
    }

    private void Move(MapAvatarData petAvatarData, Vector2 playerCurrentPos)
    {
        // Targets the cell beside the owner in the direction stored in InitDIR, not the owner's
        // own cell.
        Vector2 toTargetPosition = MapSceneManager.PathGrid.GetNeighbor(playerCurrentPos, (PlayerAniConifg.directionStatus)PlayerManager.heroVO.InitDIR);
        // Skipped when the pet is already heading there, so repeated calls don't restart the path.
        if (petAvatarData.PlayerVO.toGridPos.Equals(toTargetPosition))
        {
            return;
        }
        petAvatarData.PlayerVO.toGridPos = toTargetPosition;
        // Navigates the PetManager's pet view, not the view of the petAvatarData passed in.
        ManagerTemplate<PetManager>.instance.petAvatarData.PlayerView.GetComponent<NavigationAgentComponent>().MoveToNode(toTargetPosition, float.MaxValue);
    }
}
