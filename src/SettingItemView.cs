/*
 * Shows one item's icon and total count, scaled to 0.7, or hides both when there is no item or
 * item config. ItemID reports the shown item's config id.
 */
using UnityEngine;
using PrireLin.Managers;
using Config;
using NetProtocol;

public class SettingItemView : MonoBehaviour {

	#region UI component
	
	public UILabel txtItemCount;
    public UISprite spItemIcon;
    private InvGameItem curItem = null;

	#endregion

	#region Data

    /// <summary>
    /// Returns 0 when no item or config is set. AutoAtkSettingView saves this value as HPItemID.
    /// </summary>
    public int ItemID
    {
        get
        {
            if (this.curItem != null && this.curItem.itemcfg != null)
                return this.curItem.itemcfg.id;
            return 0;
        }
    }

    public void SetData(InvGameItem item)
    {
        curItem = item;
        // Both the item and its config are required. Otherwise the icon and count are hidden.
        if (item != null && this.curItem.itemcfg != null)
        {
            this.spItemIcon.active = true;
            this.txtItemCount.active = true;
            this.txtItemCount.text = item.miteminfo.total.ToString();

            AniResManager.instance.SetItemIcon(this.spItemIcon, this.curItem.itemcfg.icon);
        }
        else
        {
            this.spItemIcon.active = false;
            this.txtItemCount.active = false;
        }

        // The scale is applied in both branches.
        this.spItemIcon.transform.localScale = Vector3.one * 0.7f;
    }


	#endregion
}
