using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// The spirit-infusion page of the forging panel: the storage of equipment that can take spirit,
/// the chosen item with its spirit level and cost (ZhuLingview), and the infuse button, which
/// sends GoodsSpiritUseReq. _isTips asks for a confirm tip before an item is placed.
/// </summary>
public class CraftPageZhuLing : UIViewBase
{
    public UIItemStorage invStorage;
    public ZhuLingview zhuLingView;
    public CommonItemSlot previewSlot;
    public bool _isTips;

    private InvGameItem mItem;

    void Awake()
    {
        if (zhuLingView != null && zhuLingView.zhuLingBtn != null)
            UIEventListener.Get(zhuLingView.zhuLingBtn.gameObject).onClick = OnClickZhuLing;
    }

    public void PreparePage()
    {
        if (!gameObject.activeInHierarchy) gameObject.SetActive(true);
        ResetShow();
        Facade.Instance.SendNotification(SystemCommand.CRAFT_ZHULING_EQUIP);
    }

    /// <summary>Places the item on the page and shows its spirit level and cost.</summary>
    public void SetInfo(InvGameItem item)
    {
        mItem = item;
        if (item == null)
        {
            ResetShow();
            return;
        }
        if (previewSlot != null) previewSlot.UpdateCommonItemSlot(item, false, CommonItemSlot.ShowLevelType.spirt);
        if (zhuLingView != null)
        {
            zhuLingView.gameObject.SetActive(true);
            zhuLingView.RefreshShow(item);
        }
        UpdateChooseSlot();
    }

    /// <summary>Shows the item with this id again after the server changed it.</summary>
    public void UpdatePreview(long id)
    {
        SetInfo(ManagerTemplate<ItemManager>.instance.locateItem(id));
    }

    public void ResetShow()
    {
        mItem = null;
        if (previewSlot != null) previewSlot.ResetSlotStyle();
        if (zhuLingView != null) zhuLingView.gameObject.SetActive(false);
    }

    /// <summary>Marks the storage slot that holds the placed item.</summary>
    public void UpdateChooseSlot()
    {
        if (invStorage == null) return;
        for (int i = 0; i < invStorage.slotlist.Count; i++)
        {
            CraftZhuLingStorageSlot slot = invStorage.slotlist[i] as CraftZhuLingStorageSlot;
            if (slot == null || slot.ChooseMark == null) continue;
            slot.ChooseMark.SetActive(mItem != null && slot.slotItem != null && slot.slotItem.miteminfo.id == mItem.miteminfo.id);
        }
    }

    private void OnClickZhuLing(GameObject go)
    {
        if (mItem == null) return;
        if (mItem.miteminfo.spirit_lv >= mItem.mitemcfg.maxSpiritNum)
        {
            TipsManager.ShowTip("注灵已满级");
            return;
        }
        if (!zhuLingView.isMesterialEnough || !zhuLingView.isMoneyEnough)
        {
            TipsManager.ShowTip("材料不足");
            return;
        }
        GoodsSpiritUseReq req = new GoodsSpiritUseReq();
        req.id = mItem.miteminfo.id;
        Facade.Instance.SendNotification(CraftCommand.NAME, req, "CRAFT_ZHULING_REQ");
    }
}
