/*
 * Moves this character toward the target selected in its MyPetManager and uses the
 * MyPetManager.PETSKILLID skill once the target is in range. Update throttles the work to one
 * UpdateSeeker pass every 0.3 s. Each pass reads the target from MyPetManager on the same object,
 * then either casts the skill or issues a navigation move. The IsGuide, _isDisableBody and
 * _enableUpdate flags keep a move request from being re-sent on every pass.
 */
using UnityEngine;

public class PetTargetSeeker : MonoBehaviour
{
    private Vector2 lastMoveToPosition = Vector2.zero;

    [HideInInspector]
    private PlayerVO playerData = null;

    private bool IsGuide = false;
    private bool IsDestoryed = false;

    private NavigationAgentComponent navAgent;
    private PlayerAnimationContoller playerAniControl;

    private GameObject selectedTarget;
    private PlayerVO selectedTargetVO;

    int skillDistance; // the skill distance
    float playerDistance; // the distance btw pet and player

    MyPetManager manager;

    Vector2 targetPos;
    float time = 0;

    bool _enableUpdate = false;
    bool _isDisableBody = false;

    void Start()
    {
        playerAniControl = gameObject.GetComponent<PlayerAnimationContoller>();
        playerData = gameObject.GetComponent<PlayerVO>();
        navAgent = gameObject.GetComponent<NavigationAgentComponent>();
        manager = gameObject.GetComponent<MyPetManager>();
        IsGuide = false;
        IsDestoryed = false;
    }

    /// <summary>
    /// This also triggers the death view for a target at or below zero HP. It returns true for a
    /// missing, NPC, dead, party-member or own-pet target.
    /// </summary>
    private bool IsInValidPlayerVO(PlayerVO selectedTargetVO)
    {
        if (selectedTargetVO != null && selectedTargetVO.curHP <= 0)
        {
            selectedTargetVO.playerView.PlayerDead();
        }
        return (selectedTargetVO == null || NpcManager.IsNpc(selectedTargetVO) == true || selectedTargetVO.curHP <= 0 || ManagerTemplate<PartyManager>.instance.IsTargetInParty(selectedTargetVO) == true || ManagerTemplate<PetManager>.instance.IsMyPet(selectedTargetVO) == true);
    }

    void Update()
    {
        // The accumulated time is reset rather than reduced, so any time beyond 0.3 s is dropped.
        time += Time.deltaTime;
        if (time >= 0.3f)
        {
            time = 0;
            UpdateSeeker();
        }
    }
    void UpdateSeeker()
    {
        selectedTarget = manager.selectedTarget;
        selectedTargetVO = manager.selectedTargetVO;

        if (IsDestoryed == true)
        {
            DestorySeeker();
            return;
        }
        if (selectedTarget == null)
        {
            return;
        }
        if (selectedTarget.activeInHierarchy == false)
        {
            return;
        }
        if (selectedTargetVO.curHP == 0)
        {
            return;
        }
        skillDistance = ManagerTemplate<SkillManager>.instance.GetSkillCfg(MyPetManager.PETSKILLID, 1).distance;
        // This is measured between this object's grid cell and the target's grid cell.
        playerDistance = Vector2.Distance(playerData.curGridPos, selectedTargetVO.curGridPos);
        // With a skill distance of 3, targets under 4 cells away are in range.
        if (playerDistance < skillDistance + 1) // 宠物可以攻击到目标了
        {
            if (ManagerTemplate<FightManager>.instance.IsSkillInCD(MyPetManager.PETSKILLID) == true)
            {
                return;
            }
            if (playerData.buffVO.HasDisableSkillBuff() == true)
            {
                return;
            }
            manager.useSkill(playerData.playerID, selectedTargetVO.playerID, selectedTargetVO.type, MyPetManager.PETSKILLID);
        }
        else
        {
            if (playerData.buffVO.HasDisableBuff() == true)
            {
                // While a disabling buff holds, this is remembered; when the buff ends,
                // _enableUpdate forces a fresh move request.
                _isDisableBody = true;
                _enableUpdate = false;
            }
            else if (_isDisableBody == true)
            {
                _isDisableBody = false;
                _enableUpdate = true;
            }
            // A target that changed cell clears IsGuide, so the path is requested again.
            if (targetPos.Equals(selectedTargetVO.curGridPos) == false)
            {
                targetPos = selectedTargetVO.curGridPos;
                IsGuide = false;
            }
            if (IsGuide == false || _enableUpdate == true)
            {
                navAgent.MoveToNode(selectedTargetVO.curGridPos, float.MaxValue);
                IsGuide = true;
                _enableUpdate = false;
            }
        }
    }

    void DestorySeeker(bool isNormal = true)
    {
        if (navAgent != null)
        {
            navAgent.CancelActiveRequest();
        }
        // This destroys only this component, after cancelling any active path request; the game
        // object stays.
        Destroy(this);
    }

    public void Destroy()
    {
        DestorySeeker(false);
    }
}
