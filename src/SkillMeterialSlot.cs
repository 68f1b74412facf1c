/*
 * A storage slot for skill upgrade material that shows an item's strengthen level and name and
 * keeps a lock mark. Clicking sends PureMVC notifications to add or remove the item as a cost, or
 * to pick it as the equipment to strengthen. The locked flag and lockMark are shared by the
 * display update, the click handler and SentMeterial.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SkillMeterialSlot: UIStorageSlot {
    public UIButton btnSkillMeterialSlot;

    public UILabel txtStrengthenLV;

    public UILabel txtItemName;

    public GameObject lockMark;

    public bool locked = false;

    protected override void _InitSlot()
    {
        // Clicks reach the handler through the button's UIEventListener.
        Pool.GetComponent<UIEventListener>(btnSkillMeterialSlot).onClick = OnClickbtnSkillMeterialSlot;        
    }

    protected override void _ResetSlotStyle()
    {
        locked = false;
        lockMark.SetActive(false);
    }

    /// <summary>
    /// Does the same as _ResetSlotStyle, but callers outside the class can use it.
    /// </summary>
    public void RestSlotStyle() {
        locked = false;
        lockMark.SetActive(false);
    }

    protected override void _ResetSlot()
    {
        if (txtStrengthenLV != null)
        {
            txtStrengthenLV.text = string.Empty;
        }
        if (txtItemName != null) {
            txtItemName.text = string.Empty;
        }
    }

    /// <summary>
    /// A chosen item sets the lock. An unchosen one hides the mark only when not already locked, so
    /// a lock set by clicking survives a refresh. The item is read without a null check.
    /// </summary>
    protected override void _UpdateSlot(InvGameItem item) {
        if (lockMark != null) {
            if (item.isChoose) {
                locked = true;
                lockMark.SetActive(true);
            }
            else if(!locked) {
                lockMark.SetActive(false);
            }
        }

        if (txtStrengthenLV != null)
        {
            // Strengthen 3 shows "+3"; 0 shows nothing.
            if (item.miteminfo.strengthen != 0)
            {
                txtStrengthenLV.text = "+" + item.miteminfo.strengthen.ToString();
            }
            else
            {
                txtStrengthenLV.text = string.Empty;
            }
        }
        if (txtItemName != null)
        {
            txtItemName.text = item.itemcfg.goodsName;
        }
    }

    void OnClickbtnSkillMeterialSlot(GameObject go)
    {
        InvGameItem item = observedItem;
        if (item != null)
        {
            // An unstrengthened item toggles: the first click locks it and adds it as a cost, the
            // next unlocks it and unloads it.
            if (item.miteminfo.strengthen == 0)
            {
                if (!locked)
                {                    
                    locked = true;
                    lockMark.SetActive(true);
                    Facade.Instance.SendNotification("SKILL_ADD_COST_EQUIP", item);
                }
                else {
                    locked = false;
                    lockMark.SetActive(false);
                    Facade.Instance.SendNotification("SKILL_UNLOAD_COST_EQUIP", item);
                }
            }
            else {
                // When unlocked, a strengthened item is only offered for selection, passing this
                // slot, and does not lock here.
                if (!locked)
                {
                    Facade.Instance.SendNotification("SKILL_SELECT_STRENGTHEN_EQUIP", this);
                }
                else
                {
                    locked = false;
                    lockMark.SetActive(false);
                    Facade.Instance.SendNotification("SKILL_UNLOAD_COST_EQUIP", item);
                }
            }
        }
    }

    /// <summary>
    /// Locks the slot and adds the item as a cost with no toggle check, so repeated calls send
    /// repeated notifications.
    /// </summary>
    public void SentMeterial() {
        InvGameItem item = observedItem;
        if (item != null) {
            locked = true;
            lockMark.SetActive(true);
            Facade.Instance.SendNotification("SKILL_ADD_COST_EQUIP", observedItem);
        }
    }
}
