/// <summary>
/// 衣服 身体 翅膀 武器 坐骑
/// </summary>
using Config;
using UnityEngine;

public class MountPart : BasePart
{
    /// <summary>
    /// Set as the local scale in InitPart. The z scale stays at 1.
    /// </summary>
    private Vector3 localMountScale = new Vector3(65, 65, 1);
    /// <summary>
    /// Overwritten by the chosen config's height on each equip.
    /// </summary>
    private int localYPosition = 64;
    /// <summary>
    /// Cleared at the start of every UpdatePart. It becomes true as soon as a config is looked up,
    /// even if loading the view then fails.
    /// </summary>
    public bool hasMount = false;

    public override void InitPart(PlayerVO data)
    {
        vo = data;
        transform.localScale = localMountScale;
        // Stays hidden until UpdatePart loads a mount.
        this.gameObject.SetActive(false);
    }
   
    public override void UpdatePart(long configID, long fashionID)
    {
        hasMount = false;
        bool isEquip = false;
        if (configID > 0 || fashionID > 0)
        {
            string sceneResourceId = string.Empty;
            bool isFashion = false;
            // A fashion id wins over the config id. For example, configID 5 with fashionID 3 uses
            // fashion config 3.
            if (fashionID > 0)
            {
                MountFashionCfg cfg = ManagerTemplate<MountManager>.instance.GetMountFashionCfg(fashionID);
                sceneResourceId = cfg.resourceScene;
                localYPosition = cfg.height;
                hasMount = true;
            }
            else
            {
                Mountcfg cfg = ManagerTemplate<MountManager>.instance.GetMountCfg(configID);
                sceneResourceId = cfg.sceneResourceId;
                localYPosition = cfg.height;
                hasMount = true;
            }
            // Whether the ride animation loaded decides both the idle switch and visibility below.
            isEquip = partAniFollow.UpdatePartView(sceneResourceId, ResConfig.PET_ANI_PATH, AnimationResData.AniType.ride);
        }
        // The action switches to riding idle only if the player is idle at that moment.
        if (isEquip && vo.playerView.IsIdel(false))
        {
            vo.playerView.ChangeAction(PlayerAniConifg.actionStatus.RIDEIDEL);
        }
        this.gameObject.SetActive(isEquip);
    }

    public override void ResetPart()
    {
        base.ResetPart();
        // Recycled into Pool after the base reset.
        Pool.Recycle(this.gameObject);
    }

    public override void setPosition(Vector3 vector)
    {
        this.gameObject.transform.localPosition = vector;
    }
}
