/*
 * Tick object that waits until skill effectSkillId leaves cooldown, then unregisters itself and
 * reads the pet's selected target from MyPetManager. It also unregisters as soon as no pet exists.
 */
using UnityEngine;
using PrireLin.Interfaces;

//魂灵大厅-攻魂灵是发送的宠物复活技能的使用

public class PetReAttackAction : ITickObject
{
    private GameObject releasePlayer;
    private GameObject targetPlayer;
    private long effectSkillId;
    public void Update()
    {
        if (ManagerTemplate<PetManager>.instance.petAvatarData == null)
        {
            PrireLin.ZALMERIOBaseEngine.RemoveTickObject(this);
            return;
        }
        if (ManagerTemplate<FightManager>.instance.IsSkillInCD(effectSkillId))
        {
            return;
        }
        // Removed before reading the target, so this part runs at most once after the cooldown.
        PrireLin.ZALMERIOBaseEngine.RemoveTickObject(this);
        releasePlayer = ManagerTemplate<PetManager>.instance.petAvatarData.AvatarView;
        targetPlayer = releasePlayer.GetComponent<MyPetManager>().selectedTarget;
        PlayerVO vo = releasePlayer.GetComponent<MyPetManager>().selectedTargetVO;
    }
}
