/*
 * Extends the alert panel after the base update has run. When extraParams holds an item ID, it
 * hides the subtitle and shows an item slot, the item name and the item's use level from the goods
 * config. Otherwise it shows the subtitle and hides those parts. The slot is created once through
 * UIManager and reused.
 */
using UnityEngine;
using PrireLin.Managers;

public class MaterialsWhereFromPanel : AlertPanel
{
    public GameObject itemSlotParent;
    public UILabel nameLabel;
    public UILabel descLabel;

    private CommonItemSlot _itemSlot;

    public override void UpdatePanel(AlertPanelParams ppa)
    {
        base.UpdatePanel(ppa);
        if (null != ppa.extraParams)
        {
            subTitleTxt.gameObject.SetActive(false);
            itemSlotParent.SetActive(true);
            nameLabel.gameObject.SetActive(true);
            descLabel.gameObject.SetActive(true);

            // This is an unboxing cast, so extraParams must hold a boxed int.
            int itemID = (int)ppa.extraParams;
            if (null == _itemSlot)
            {
                _itemSlot = UIManager.instance.createItemSlot(itemSlotParent);
            }
            _itemSlot.gameObject.SetActive(true);
            CommonItem ci = new CommonItem(itemID);
            ci.isShowItemName = true;
            ci.itemNameLabel = nameLabel;
            _itemSlot.UpdateCommonItemSlot(ci, CommonItemSlot.ShowLevelType.strength);

            // The level comes from ItemManager's goods config for the same item ID.
            descLabel.text = "使用等级：Lv" + ItemManager.instance.GetGoodsCfg(itemID).level;
        }
        else
        {
            subTitleTxt.gameObject.SetActive(true);
            itemSlotParent.SetActive(false);
            nameLabel.gameObject.SetActive(false);
            descLabel.gameObject.SetActive(false);
            if (null != _itemSlot)
            {
                _itemSlot.gameObject.SetActive(false);
            }
        }
    }

}
