/*
 * Picks and loads the body animation for an escort cart part. InitPart caches the escort config's
 * resource in resConfigID, then shows either that resource or a fixed placeholder from the hero
 * default path, depending on the hide-others setting and whether the cart is the local player's.
 * UpdatePart switches between the same two views, so it relies on InitPart having filled
 * resConfigID first.
 */
using UnityEngine;
using Config;
using NetProtocol;

public class EscortBodyPart : BasePart
{
    private Vector3 carLocalSacle = new Vector3(66.5f, 66.5f ,1.0f);//镖车，跟NPC，卡丽姆贝尔相同

    /// <summary>
    /// 当前使用资源
    /// </summary>
    private string resConfigID = string.Empty;

    public override void InitPart(PlayerVO data)
    {
        vo = data;
        // The ConfigID is cast to int for the escort config lookup, and its resource string is
        // kept for later UpdatePart calls.
        resConfigID = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg((int)data.ConfigID).resource;

        //隔离他人镖车
        if (ManagerTemplate<PlayerManager>.instance.IsHIddleAround && !ManagerTemplate<PlayerManager>.instance.isMyEscort(vo))
        {
            partAniFollow.UpdatePartView("s_0000", ResConfig.HERO_ANI_DEFAULT_PATH, AnimationResData.AniType.merce, string.Empty);
        }
        else
        {
            partAniFollow.UpdatePartView(resConfigID, ResConfig.ESCORT_ANI_PATH, AnimationResData.AniType.escort, string.Empty);
        }
        gameObject.transform.localScale = carLocalSacle;
    }

    public override void UpdatePart(long configID, long fashionID)
    {
        //隔离他人镖车
        if (configID == 0 && ManagerTemplate<PlayerManager>.instance.IsHIddleAround)
        {
            // Only a configID of 0 with hiding on gives the placeholder, and ownership is not
            // checked again here.
            partAniFollow.UpdatePartView("s_0000", ResConfig.HERO_ANI_DEFAULT_PATH, AnimationResData.AniType.merce, string.Empty);
            transform.localScale = carLocalSacle;
        }
        else
        {
            // Like InitPart, this reloads from the escort path.
            partAniFollow.UpdatePartView(resConfigID, ResConfig.ESCORT_ANI_PATH, AnimationResData.AniType.escort, string.Empty);
            transform.localScale = carLocalSacle;
        }
    }
}
