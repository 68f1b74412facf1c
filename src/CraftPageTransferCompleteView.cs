/*
 * Shows the popup for a finished transfer. SetInfo fills an item slot, the name with its
 * strengthen level, and a property list built from the item config and its rolled properties. The
 * confirm button hides the popup. The slot is created on the first SetInfo call and reused
 * afterwards.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PrireLin.Managers;
using System.Collections.Generic;
public class CraftPageTransferCompleteView : MonoBehaviour
{
    public UIButton nConfirmBt;
    public UILabel nNameLabel;
    public UILabel nPropertyLabel;
    public GameObject nicoPos;
    private CommonItemSlot mItemSlot;
	// Use this for initialization
	void Start () {
        Pool.GetComponent<UIEventListener>(nConfirmBt).onClick = this.ClickBtConfirm;
	}

    void ClickBtConfirm(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Null input leaves the popup as it was. Wings and fashion items get no property text. A
    /// strengthened item with rolled properties is formatted from those, otherwise from the
    /// config's base properties alone.
    /// </summary>
    public void SetInfo(InvGameItem item)
    {
        if (item != null)
        {
            // Created once in the same parent as nicoPos, taking its local position and scale, so
            // it takes nicoPos's place; later calls only refresh it.
            if (mItemSlot == null)
            {
                mItemSlot = ManagerTemplate<UIManager>.instance.createItemSlot(nicoPos, UIManager.ObjectType.OT_ITEM);
                mItemSlot.gameObject.transform.parent = nicoPos.transform.parent;
                mItemSlot.gameObject.transform.localPosition = nicoPos.transform.localPosition;
                mItemSlot.gameObject.transform.localScale = nicoPos.transform.localScale;
            }
            mItemSlot.UpdateCommonItemSlot(item, true, CommonItemSlot.ShowLevelType.strength);
            // The name is followed by "+" and the strengthen level.
            nNameLabel.text = item.itemcfg.goodsName + "+" + item.miteminfo.strengthen;
            nPropertyLabel.text = string.Empty;
            List<ItemManager.ItemProperty> plist = new List<ItemManager.ItemProperty>();
            if(item.itemcfg.type != (int)GoodsType.WINGS && item.itemcfg.type != (int)GoodsType.FASHION)
            {
                plist = ManagerTemplate<ItemManager>.instance.FormatItemProperty(item.itemcfg.equipAttr.addProperty);
                if (item.miteminfo != null && item.miteminfo.strengthen > 0 && item.miteminfo.property_list.Length > 0)
                {
                    List<GoodsPropertyList> realPropertyList = new List<GoodsPropertyList>(item.miteminfo.property_list);
                    plist = ManagerTemplate<ItemManager>.instance.FormatEquipProperty_sunny(item.itemcfg.equipAttr.addProperty, realPropertyList, true);
                }
            }      
            // Every property except the last ends with a newline, with colorString06 between key
            // and value. The last closes with "[-]" tags, and gets "+" after its key only when it
            // is the sole property. With three properties, two lines use the newline form and the
            // third uses the closing form.
            int i = 1;
            bool isFirst = false;
            foreach (ItemManager.ItemProperty p in plist)
            {
                if (i < plist.Count)
                {
                    nPropertyLabel.text += p.key + ColorConst.colorString06 + p.value + "\n";
                    isFirst = true;
                    i++;
                }
                else
                {
                    if (isFirst)
                    {
                        nPropertyLabel.text += p.key + "[-]" + p.value + "[-]";
                    }
                    else
                    {
                        nPropertyLabel.text += p.key + "+[-]" + p.value + "[-]";
                    }
                }
            }
            Vector3 tempPos = nPropertyLabel.transform.localPosition;
            // Sets x to minus half the label's width; a width of 240 gives -120.
            tempPos.x = -nPropertyLabel.width / 2;
            nPropertyLabel.transform.localPosition = tempPos;
        }
    }
}
