/*
 * Shows one wish choice. setInfo stores the parent panel and blessing data, then fills an item
 * slot and the blessing count. ClickWish hands that data back to WishPanel.ClickWishBT, so setInfo
 * must run before any click.
 */
using UnityEngine;

public class WishItem : MonoBehaviour
{
    public UILabel nItemName;
    public UILabel nDec;
    public UIButton nEnterBt;
    public GameObject nItemPos;
    private CommonItemSlot nItem;

    private WishPanel mParent;

    private Config.BlessingData mBlessingData = null;

    public void ClickWish()
    {
        mParent.ClickWishBT(mBlessingData);
    }

    public void setInfo(WishPanel wp, Config.BlessingData bd)
    {
        mBlessingData = bd;
        mParent = wp;
   
        // The slot is created on the first setInfo and reused on later calls.
        if (nItem == null)
        {
            nItem = ManagerTemplate<UIManager>.instance.createItemSlot(nItemPos, UIManager.ObjectType.OT_ITEM);
        }
        nItem.UpdateSlotWithNum(bd.goods.gid, Vector3.zero, bd.goods.number, nItemName, true, -1, false);
        nItem.border.gameObject.SetActive(true);
        nDec.text = bd.blessingCount.ToString() + "次祝福";
    }
}
