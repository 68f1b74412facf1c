/*
 * Shows the wing animation for a player. A positive fashionID selects the wing fashion config, and
 * otherwise configID selects the wing config. The resulting resource id names a folder under
 * WING_ANI_PATH. After loading, the part is moved to a sex-based local offset when vo is set, and
 * it stays active only if the load succeeded. ResetPart returns the object to Pool.
 */
using UnityEngine;
/// <summary>
/// 衣服 身体 翅膀 武器 坐骑
/// </summary>
using Config;

public class WingPart : BasePart
{
    /// <summary>
    /// Both offsets hold the same value, so sex does not change placement right now.
    /// </summary>
    private Vector3 manWingLoaclPos = new Vector3(0f, 64f, 0f);
    private Vector3 womanWingLoaclPos = new Vector3(0f, 64f, 0f);

    public override void UpdatePart(long configID, long fashionID)
    {
        bool isEquip = false;
        if (configID > 0 || fashionID > 0)
        {
            string sceneResourceId = string.Empty;
            if (fashionID > 0)
            {
                WingFashionCfg cfg = ManagerTemplate<WingManager>.instance.GetWingFashionCfg(fashionID);
                sceneResourceId = cfg.resourceScene;
            }
            else
            {
                Wingcfg cfg = ManagerTemplate<WingManager>.instance.GetWingcfg(configID);
                sceneResourceId = cfg.sceneResourceId;
            }
            isEquip = partAniFollow.UpdatePartView(sceneResourceId, ResConfig.WING_ANI_PATH + sceneResourceId+"/", AnimationResData.AniType.wing);
            // The position is skipped when vo is null. When vo is set, it is applied even if the
            // load failed, because the part is hidden right after in that case.
            if (vo != null)
            {
                if (vo.sex == (int)SearchSexType.Man)
                {
                    this.gameObject.transform.localPosition = this.manWingLoaclPos;
                }
                else
                {
                    this.gameObject.transform.localPosition = this.womanWingLoaclPos;
                }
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
        Pool.Recycle(this.gameObject);
    }
}
