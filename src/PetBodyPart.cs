/*
 * Loads a pet's body animation from the pet table's petRes under the merce animation path.
 * InitPart shows a fixed placeholder instead when others' pets are hidden and this pet is not the
 * local player's. UpdatePart switches between that placeholder and the cached resID, treating
 * configID 0 as the signal to hide.
 */
using UnityEngine;
using Config;
using NetProtocol;

/// <summary>
/// 宠物设置，跟道侣相同
/// </summary>
public class PetBodyPart : BasePart
{
    /// <summary>
    /// 道侣设置
    /// </summary>
    private Vector3 petLocalSacle = new Vector3(65f, 65f, 1f);

    /// <summary>
    /// mount类型资源
    /// </summary>
    private string resID = string.Empty;

    /// <summary>
    /// 初始化部件数据
    /// </summary>
    /// <param name="data">角色数据</param>
    public override void InitPart(PlayerVO data)
    {
        vo = data;

        // Cached so UpdatePart can restore the real view without another table lookup.
        resID = ManagerTemplate<PetManager>.instance.GetPetData((int)vo.ConfigID).petRes;

        if (ManagerTemplate<PlayerManager>.instance.IsHIddleAround && !ManagerTemplate<PlayerManager>.instance.isMyPet(vo))
        {
            partAniFollow.UpdatePartView("s_0000", ResConfig.HERO_ANI_DEFAULT_PATH, AnimationResData.AniType.merce, string.Empty);        
        }
        else
        {
            partAniFollow.UpdatePartView(resID, ResConfig.MERCE_ANI_PATH, AnimationResData.AniType.merce, string.Empty);
        }

        transform.localScale = petLocalSacle;
    }

    /// <summary>
    /// 切换部件形象
    /// </summary>
    /// <param name="configID">配置ID</param>
    public override void UpdatePart(long configID, long fashionID)
    {
        //隔离他人宠物
        if (configID == 0 && ManagerTemplate<PlayerManager>.instance.IsHIddleAround)
        {
            // Reached only when configID is 0 and hiding is on. Ownership is not checked again,
            // and any nonzero configID restores resID.
            partAniFollow.UpdatePartView("s_0000", ResConfig.HERO_ANI_DEFAULT_PATH, AnimationResData.AniType.merce, string.Empty);
            transform.localScale = petLocalSacle;
        }
        else
        {
            partAniFollow.UpdatePartView(resID, ResConfig.MERCE_ANI_PATH, AnimationResData.AniType.merce, string.Empty);
            transform.localScale = petLocalSacle;
        }
    }
}
