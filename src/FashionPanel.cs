/*
 * Builds a list of costume entries by pairing server info with parsed data, binds each entry to a
 * view slot, and keeps the selected entry in mChoosed. UpdateFashionList rebuilds the list each
 * time it is called and restores the selection by matching info.id, so the detail labels and
 * buttons stay on the same costume after a refresh. The action buttons read mChoosed when clicked
 * and send their requests through FashionCommand.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// The costume tab of the role panel: asks for the costume info when shown, lists the costumes
/// (a click sends FASHION_CHOOSE_ITEM), and for the chosen one offers activate or dress; the
/// hide toggle shows or hides the costume.
/// </summary>
public class FashionPanel : UIViewBase
{
    public List<GameObject> itemList;
    public UILabel txtName;
    public UILabel txtState;
    public UILabel txtPower;
    public UIButton btnActive;
    public UIButton btnDress;
    public UIToggle togHide;

    private List<FashionItemData> mItems = new List<FashionItemData>();
    private FashionItemData mChoosed;

    void Awake()
    {
        if (btnActive != null) UIEventListener.Get(btnActive.gameObject).onClick = OnClickActive;
        if (btnDress != null) UIEventListener.Get(btnDress.gameObject).onClick = OnClickDress;
        if (togHide != null) UIEventListener.Get(togHide.gameObject).onClick = OnClickHide;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The info is requested every time the panel becomes active, so the list is refilled on
        // each showing.
        Facade.Instance.SendNotification(FashionCommand.NAME, null, "FASHION_INFO_REQ");
    }

    public void UpdateFashionList(List<FashionInfo> infos, List<FashionDataParser> datas)
    {
        mItems.Clear();
        // infos and datas are paired by index, and the shorter list sets the count; for example, 6
        // infos with 5 data entries give 5 items.
        for (int i = 0; i < infos.Count && i < datas.Count; i++)
        {
            mItems.Add(new FashionItemData(infos[i], datas[i]));
        }
        for (int i = 0; itemList != null && i < itemList.Count; i++)
        {
            bool show = i < mItems.Count;
            itemList[i].SetActive(show);
            if (!show) continue;
            // The name goes into the first UILabel found under the slot.
            UILabel lab = itemList[i].GetComponentInChildren<UILabel>();
            if (lab != null) lab.text = mItems[i].data.fashionData.name;
            // The entry is copied into a local first because the lambda would otherwise capture
            // the shared loop variable i and read its final value on every click.
            FashionItemData item = mItems[i];
            UIEventListener.Get(itemList[i]).onClick = go => Facade.Instance.SendNotification("FASHION_CHOOSE_ITEM", item);
        }
        if (txtPower != null) txtPower.text = ManagerTemplate<FashionManager>.instance.power.ToString();
        // The toggle is on when the costume is hidden, the inverse of isShow.
        if (togHide != null) togHide.value = !ManagerTemplate<FashionManager>.instance.isShow;
        if (mChoosed != null)
        {
            // The list was rebuilt, so the entry with the same id is looked up. If none matches,
            // mChoosed keeps the old entry and the detail view is not redrawn.
            FashionItemData again = mItems.Find(e => e.info.id == mChoosed.info.id);
            if (again != null) ChoosedOneItem(again);
        }
    }

    public void ChoosedOneItem(FashionItemData data)
    {
        mChoosed = data;
        // A null choice clears mChoosed and leaves the labels and buttons as they were.
        if (data == null) return;
        if (txtName != null) txtName.text = data.data.fashionData.name;
        // A status of 0 means not owned; any other value counts as owned.
        bool owned = data.info.status != 0;
        // is_dress is checked first, so a worn costume shows the worn text rather than the owned
        // text.
        if (txtState != null) txtState.text = data.info.is_dress == 1 ? "已穿戴" : (owned ? "已拥有" : "未拥有");
        // Activate shows only for an unowned costume, and dress only for one that is owned and not
        // worn, so a worn costume shows neither button.
        if (btnActive != null) btnActive.gameObject.SetActive(!owned);
        if (btnDress != null) btnDress.gameObject.SetActive(owned && data.info.is_dress != 1);
    }

    private void OnClickActive(GameObject go)
    {
        if (mChoosed == null) return;
        FashionActiveReq req = new FashionActiveReq();
        req.id = mChoosed.info.id;
        // Permanent activation when its condition is met, else the timed one.
        req.way = (byte)(mChoosed.info.is_cond_forever_status == 1 ? 0 : 1);
        Facade.Instance.SendNotification(FashionCommand.NAME, req, "FASHION_ACTIVE_REQ");
    }

    private void OnClickDress(GameObject go)
    {
        if (mChoosed == null) return;
        DressFashionReq req = new DressFashionReq();
        req.id = mChoosed.info.id;
        Facade.Instance.SendNotification(FashionCommand.NAME, req, "DRESS_FASHION_REQ");
    }

    private void OnClickHide(GameObject go)
    {
        FashionHiddenReq req = new FashionHiddenReq();
        // 1 hides the costume, 2 shows it.
        req.hidden_status = (byte)(ManagerTemplate<FashionManager>.instance.isShow ? 1 : 2);
        Facade.Instance.SendNotification(FashionCommand.NAME, req, "FASHION_HIDDEN_REQ");
    }
}
