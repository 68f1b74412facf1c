/*
 * Shows one gem cell, either a socket on the equipped item or a gem in the backpack, through a
 * CommonItemSlot created on first use under itemPos. SetInfoEx fills it from a socket record plus
 * its mosaic config and overlays a lock or empty mask. SetInfo fills it from a backpack item or a
 * goods id. StonePanel reads mGCI, mGCMC and mInvGameItem back after a click. A null mGCI is how
 * it tells a backpack cell from a socket.
 */
using UnityEngine;
using NetProtocol;
using Config;

public class StoneBt : MonoBehaviour
{
    private const string maskNmae_locked = "suo2";
    private const string maskNmae_opened = "JS_bs_dk20";
    public UISprite nMask;
    public GameObject itemPos;
    public GemstoneCellInfo mGCI;
    public GemstoneCellMosaicCfg mGCMC;
    public InvGameItem mInvGameItem;
    public UILabel nItemName;
    CommonItemSlot mItemSlot;
    /// <summary>
    /// Returns a colour-tagged gem name for six subtype codes, and an empty string for any other
    /// value.
    /// </summary>
    string getItemName(int type)
    {
        if (type == 3101)
        {
            return "[ff0000]红宝石";
        }else if (type == 3102)
        {
            return "[44fd6c]绿宝石";
        }
        else if (type == 3103)
        {
            return "[0000ff]蓝宝石";
        }
        else if (type == 3104)
        {
            return "[ffff00]黄宝石";
        }
        else if (type == 3105)
        {
            return "[ff00ff]紫宝石";
        }
        else if (type == 3106)
        {
            return "七彩宝石";
        }
        return string.Empty;
    }

    private GameObject nBackSpr;
    private int mType;
    
    bool mIsHaveEndble = true;
    /// <summary>
    /// Stores the background object and the cell index or type passed by the panel.
    /// </summary>
    public void SetBackSpr(GameObject nSpr, int type,StonePanel parent)
    {
        nBackSpr = nSpr;
        mType = type;
    }


    void CreateItem()
    {
        // The slot is created only once and then reused. Its border is hidden, pressing is
        // enabled, and its button is disabled so clicks are handled elsewhere.
        if (mItemSlot == null)
        {
            mItemSlot = ManagerTemplate<UIManager>.instance.createItemSlot(itemPos, UIManager.ObjectType.OT_ITEM);
            mItemSlot.border.gameObject.SetActive(false);
            mItemSlot.isNeedPress = true;
            mItemSlot.btnSlot.isEnabled = false;
        }
    }

    public void SetInfoEx(GemstoneCellInfo gci, GemstoneCellMosaicCfg gcmc,bool isInBackpack = false)
    {
        this.mGCI = gci;
        this.mGCMC = gcmc;
        this.CreateItem();
        // goods_id 0 marks an empty socket, so the slot is reset instead of filled.
        if (gci.goods_id != 0)
        {
            mItemSlot.UpdateSlotWithNum(gci.goods_id, Vector3.zero);
            mItemSlot.txtItemLv.text = string.Empty;
            mItemSlot.border.gameObject.SetActive(false);
            mItemSlot.iconBind.SetActive(gci.is_bind == ConfigGroup.GOOD_BIND_TYPE_BIND);
        }
        else
        {
            mItemSlot.ResetSlotStyle();
            mItemSlot.border.gameObject.SetActive(false);
        }
        // The label uses the first allowed gem type, so gemstoneType must have at least one entry.
        if (nItemName) nItemName.text = getItemName(gcmc.gemstoneType[0].type);
        // The mask appears when the socket is empty or locked, except in the backpack. For
        // example, is_open 1 with goods_id 0 shows the opened sprite, and is_open 0 shows the
        // locked sprite. activeInHierarchy is false while any parent is inactive, so the sprite is
        // then left unchanged.
        nMask.gameObject.SetActive(((gci.goods_id == 0 || gci.is_open == 0)) && !isInBackpack);
        if (nMask.gameObject.activeInHierarchy)
        {
            nMask.spriteName = gci.is_open != 0 ? maskNmae_opened : maskNmae_locked;
            nMask.MakePixelPerfect();
        }               
    }
    /// <summary>
    /// Drops the backpack item and socket record but keeps mGCMC. After this call the cell counts
    /// as a backpack cell to StonePanel.
    /// </summary>
    public void Clear()
    {
        this.mInvGameItem = null;
        if (mItemSlot)
        {
            mItemSlot.ResetSlotStyle();
            mItemSlot.border.gameObject.SetActive(false);
        }
        mGCI = null;
    }
    public void SetInfo(long id, InvGameItem igi = null, bool isTips = false, bool isEndble = false, int total = -1)
    {
        // The flag is stored inverted.
        mIsHaveEndble = !isEndble;

        mInvGameItem = igi;

        CreateItem();
        // A backpack item takes precedence over id. With no item and id 0, the slot keeps its
        // previous content.
        if (igi != null)
        {
            mItemSlot.UpdateCommonItemSlot(igi, isTips, false, false, CommonItemSlot.ShowLevelType.strength);
            mItemSlot.txtItemLv.text = string.Empty;
        }
            
        else if (id != 0)
        {
            mItemSlot.UpdateSlotWithNum(id, Vector3.zero, total);
            mItemSlot.txtItemLv.text = string.Empty;
        }
    }
}
