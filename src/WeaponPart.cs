/// <summary>
/// 衣服 身体 翅膀 武器 坐骑
/// </summary>
using Config;
using UnityEngine;

/// <summary>
/// Shows the weapon animation taken from a goods config.
/// </summary>
public class WeaponPart : BasePart
{
    public override void UpdatePart(long configID, long fashionID)
    {
        bool isEquip = false;
        // The weapon is hidden while vo.isRide is set or configID is not positive. fashionID is
        // never used.
        if (configID > 0 && !vo.isRide)
        {
            Goodscfg good = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(configID);
            string sceneResId = string.Empty;
            if (good != null)
            {
                sceneResId = good.sceneResId;
                isEquip = partAniFollow.UpdatePartView(sceneResId, ResConfig.WEAPON_ANI_PATH + sceneResId+"/", AnimationResData.AniType.weapon);
            }
            else
            {
                // A missing goods config only logs an error, and the part stays hidden.
                JZLog.LogError("High Level  Log Error:  not exist Item Config!!!!!!!!!!!");
            }
        }
        else
        {
            isEquip = false;
        }
        this.gameObject.SetActive(isEquip);
    }
    public override void ResetPart()
    {
        base.ResetPart();

        // After the base reset, the object goes back to Pool.
        Pool.Recycle(this.gameObject);
    }
}
