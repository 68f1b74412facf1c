/*
 * Displays one equipped gem with its icon, colour, name and level, and when clicked tells the rest
 * of the gem UI which gem was picked. GemEquip fills it through UpdateSlotContent or ClearSlot.
 * GemEquip also sets isLock before calling UpdateSlotStyle, which enables the button only when the
 * slot is unlocked.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;

public class GemEquipSlot : MonoBehaviour
{
    public GemEquip equipment;
    public InvGameItem.Slot slot;
    /// <summary>
    /// The gem shown. ClearSlot and a null update set it to null, and then a click sends the clear
    /// notification.
    /// </summary>
    private InvGameItem mEquipItem;
    public InvGameItem EquipGem
    {
        get
        {
            return mEquipItem;
        }
    }

    public UISprite icon;
    public UISprite spGemColor;
    public UIButton slotbutton;
    public UILabel itemlv;
    public UILabel itemname;
    public UIToggle togSlot;
    public UIToggle togCancel;
    public int slotplace;
    public InvGameItem slotitem;
    public GameObject lockmask;
    /// <summary>
    /// Starts locked, so the button stays disabled until the slot is unlocked and UpdateSlotStyle
    /// is called.
    /// </summary>
    public bool isLock = true;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(slotbutton).onClick = OnChooseEquipGem;
    }

    public void UpdateSlotContent(InvGameItem item)
    {
        // Compared by reference, so passing the same item again redraws nothing and changes inside
        // that item are not shown.
        if (mEquipItem != item)
        {
            mEquipItem = item;

            if (mEquipItem != null)
            {
                if (icon != null)
                {
                    ManagerTemplate<AniResManager>.instance.SetItemIcon(icon, item.itemcfg.icon, true);
                }

                if (spGemColor != null)
                {
                    spGemColor.gameObject.SetActive(true);
                    spGemColor.color = item.color;
                }
                itemname.text = mEquipItem.itemcfg.goodsName;
                // The level label is written only for a nonzero stone_lv; otherwise it keeps its
                // earlier text.
                if (mEquipItem.miteminfo.stone_lv != 0)
                {
                    itemlv.text = "+" + mEquipItem.miteminfo.stone_lv;
                }
            }
            else
            {
                if (icon != null)
                {
                    icon.spriteName = string.Empty;
                }
                if (spGemColor != null)
                {
                    spGemColor.gameObject.SetActive(false);
                }
                itemname.text = string.Empty;
                itemlv.text = string.Empty;
            }
        }
    }

    public void ClearSlot()
    {
        if (icon != null)
        {
            icon.spriteName = string.Empty;
        }
        if (spGemColor != null)
        {
            spGemColor.gameObject.SetActive(false);
        }
        itemname.text = string.Empty;
        itemlv.text = string.Empty;
        // Resetting mEquipItem means the next UpdateSlotContent with any item redraws the slot.
        mEquipItem = null;
    }

    void OnChooseEquipGem(GameObject go)
    {
        // Clicking an empty slot clears the gem info instead of selecting a gem.
        if (mEquipItem != null)
        {
            Facade.Instance.SendNotification("GEM_CHOOSE_EQUIP_GEM", mEquipItem);
        }
        else
        {
            Facade.Instance.SendNotification("GEM_CLEAR_GEM_INFO");
        }
    }

    void UnequipGem(GameObject go)
    {
        // Builds the unload request from slotitem, not mEquipItem, and only for unlocked slots.
        if (!isLock)
        {
            GoodsUnloadEquipReq uEquip = new GoodsUnloadEquipReq();
            uEquip.id = slotitem.miteminfo.id;
            Facade.Instance.SendNotification(BackPackCommand.NAME, uEquip, "UNLOAD_EQUIPMENT");
        }
    }

    public void UpdateSlotStyle()
    {
        if (isLock)
        {
            slotbutton.isEnabled = false;
        }
        else
        {
            slotbutton.isEnabled = true;
        }
    }
}
