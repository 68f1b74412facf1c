/*
 * Draws a compact gem socket. A filled socket shows the gem's icon and quality colour. An empty
 * socket clears them and shows either the lock mask or the empty marker, depending on whether it
 * is open.
 */
using UnityEngine;
using Config;

public class StoneBt2 : MonoBehaviour {
    /// <summary>
    /// 锁状态下的
    /// </summary>
    public GameObject mask;
    /// <summary>
    /// 开锁状态空位下的
    /// </summary>
    public GameObject empty;
    #region NEW CODE
    /// <summary>
    /// 镶嵌图标
    /// </summary>
    public UISprite icon;
    /// <summary>
    /// 装备背景颜色
    /// </summary>
    public UISprite color;
    #endregion

    public void SetInfoEx(NetProtocol.GemstoneCellInfo gci)
    {
        // A null record returns early and leaves the previous display untouched.
        if (gci == null) return;
        if (gci.goods_id != 0)
        {
            mask.gameObject.SetActive(false);
            empty.gameObject.SetActive(false);

            Goodscfg gcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(gci.goods_id);
            // If the goods config is missing, both overlays are already hidden but the icon and
            // colour keep their previous sprites.
            if (gcfg != null)
            {
                icon.spriteName = gcfg.icon;
                color.spriteName = InvGameItem.GetColorSprite(gcfg);
            }
        }
        else
        {
            this.icon.spriteName = string.Empty;

            this.color.spriteName = string.Empty;
            // is_open 0 means locked, so only the mask shows. An open empty socket shows only the
            // empty marker.
            if(gci.is_open == 0)
            {
                mask.gameObject.SetActive(true);
                empty.gameObject.SetActive(false);
            }
            else
            {
                mask.gameObject.SetActive(false);
                empty.gameObject.SetActive(true);
            }
        }
        
    }
}
