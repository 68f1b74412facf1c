/*
 * Shows one gem in the sell grid and, when clicked, asks for that gem to be taken back off the
 * sell list. UIStorageSlot drives it through _InitSlot, _ResetSlot and _UpdateSlot. Each widget is
 * optional, and a null reference is simply skipped.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class GemSoldSlot : UIStorageSlot
{
    public UIButton btnGemStorageSlot;
    public UILabel txtGemName;
    public UILabel txtGemLV;
    public GameObject cancelMark;
    public GameObject lockMark;
    public UISprite spGemColor;
    public UIToggle togCheck;

    protected override void _InitSlot()
    {
        Pool.GetComponent<UIEventListener>(btnGemStorageSlot).onClick = OnClickbtnGemStorageSlot;
    }

    void OnClickbtnGemStorageSlot(GameObject go)
    {
        // An empty slot sends nothing when clicked.
        if (observedItem != null)
        {
            Facade.Instance.SendNotification("GEM_PUT_SOLD_ITEM_BACK", observedItem);
        }
    }

    protected override void _ResetSlot()
    {
        // Clears the name, level, lock mark and colour, leaving the slot blank.
        if (txtGemName != null)
        {
            this.txtGemName.text = string.Empty;
        }
        if (lockMark != null)
        {
            lockMark.SetActive(false);
        }
        if (txtGemLV != null)
        {
            this.txtGemLV.text = string.Empty;
        }
        if (spGemColor != null)
        {
            this.spGemColor.gameObject.SetActive(false);
        }
    }

    protected override void _UpdateSlot(InvGameItem item)
    {
        // A null item changes nothing here.
        if (item != null)
        {
            if (txtGemName != null)
            {
                this.txtGemName.text = item.itemcfg.goodsName;
            }
            if (lockMark != null)
            {
                // Any nonzero lock_status shows the lock mark.
                if (item.miteminfo.lock_status == 0)
                {
                    this.lockMark.SetActive(false);
                }
                else
                {
                    this.lockMark.SetActive(true);
                }
            }
            if (txtGemLV != null)
            {
                // A level of 0 or below shows no level text, while a level of 3 shows "+3".
                if (item.miteminfo.stone_lv > 0)
                {
                    this.txtGemLV.text = "+" + item.miteminfo.stone_lv.ToString();
                }
                else
                {
                    this.txtGemLV.text = string.Empty;
                }
            }
            if (spGemColor != null)
            {
                // The colour sprite is shown and tinted with the item's colour.
                this.spGemColor.gameObject.SetActive(true);
                this.spGemColor.color = item.color;
            }
        }
    }
}
