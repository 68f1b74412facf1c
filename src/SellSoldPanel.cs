/*
 * Sell dialog for one storage item: the player picks a quantity, sees a price and puts the item on
 * sale. SetData must run first, since SetSoldCount reads itemData. The buttons and typed input all
 * go through SetSoldCount, which clamps the count, refills the price box and enables the add and
 * subtract buttons. Selling reads price and count back from the widgets, sends a put-on-shelves
 * request and closes the panel.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class SellSoldPanel : Panel
{

    public UILabel txtItemName;
    public GameObject objItemPlace;
    public UILabel txtLimitLv;
    public UILabel txtGold;
    public UIButton btnSub;
    public UIButton btnAdd;
    public UIButton btnAll;
    public UIButton btnSold;
    public UIButton btnCancel;
    public UIInput countInput;

    InvGameItem itemData;
    CommonItemSlot itemSlot;

    int curCount;

    // Use this for initialization
    void Awake()
    {
        Pool.GetComponent<UIEventListener>(btnSub).onClick = OnClickBtnSub;
        Pool.GetComponent<UIEventListener>(btnAdd).onClick = OnClickBtnAdd;
        Pool.GetComponent<UIEventListener>(btnAll).onClick = OnClickbtnAll;
        Pool.GetComponent<UIEventListener>(btnSold).onClick = OnClickbtnSold;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick = OnClickbtnCancel;

        countInput.onChange.Add(new EventDelegate(_OnCountInputChanged));
    }

    private void _OnCountInputChanged()
    {
        // Text that is not an integer is ignored; valid numbers go to SetSoldCount without
        // rewriting the input unless clamped.
        int outout = 0;
        if (int.TryParse(countInput.value, out outout))
        {
            SetSoldCount(outout, false);
        }
    }

    public void SetData(InvGameItem item)
    {
        itemData = item;

        SetSoldCount(1);

        txtItemName.text = item.itemcfg.goodsName;
        txtLimitLv.text = item.itemcfg.level.ToString();
        txtGold.gameObject.GetComponent<UIInput>().value = item.miteminfo.recommended_price.ToString();

        if (itemSlot == null)
        {
            itemSlot = ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, objItemPlace.gameObject) as CommonItemSlot;
        }
        itemSlot.UpdateCommonItemSlot(item, true, CommonItemSlot.ShowLevelType.strength);
    }

    private void SetSoldCount(int count, bool ifUpdateInput = true)
    {
        // Clamps to 1..total: with total 5, 7 becomes 5 and 0 or -2 becomes 1, and the corrected
        // value is written back to the input. When total is 0 the count still ends at 1.
        if (count > itemData.total)
        {
            count = itemData.total;
            countInput.value = count.ToString();
        }

        if (count <= 0)
        {
            count = 1;
            countInput.value = count.ToString();
        }


        curCount = count;

        if (ifUpdateInput)
        {
            countInput.value = count.ToString();
        }

        //计算出售价格
        txtGold.gameObject.GetComponent<UIInput>().value = (itemData.miteminfo.recommended_price * curCount).ToString();

        btnAdd.isEnabled =  (itemData.total != curCount);
        btnSub.isEnabled = (curCount != 1);
    }

    private void OnClickbtnCancel(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.SELL_SOLD_CONFIG_PANEL);
    }
    private void OnClickbtnSold(GameObject go)
    {

        if (txtGold.text.Trim().Length == 0)
        {
            return;
        }

        int outMoney = 0;
        // The price box holds the total price for the listing, and it is divided by the
        // quantity to give unit_price.
        if (!int.TryParse(txtGold.text, out outMoney) || outMoney <= 0)
        {
            TipsManager.ShowTip("请输入正确的值！");
            return;
        }

        int outNum = 0;
        // The count is read from the input's label text, not from curCount.
        int.TryParse(countInput.GetComponent<UILabel>().text, out outNum);

        if (outNum <= 0)
        {
            TipsManager.ShowTip("请输入正确的数量！");
            return;
        }

        AuctionPutOnShelvesReq req = new AuctionPutOnShelvesReq();
        req.item_id = itemData.miteminfo.id;
        req.item_num = (short)outNum;
        // Integer division: a total of 100 for 3 items gives unit_price 33.
        req.unit_price = outMoney / outNum;

        ProtocolManager.instance.SendMessage(CommandCode.AUCTION_PUT_ON_SHELVES_REQ,req);

        OnClickbtnCancel(null);
    }
    private void OnClickbtnAll(GameObject go)
    {
        SetSoldCount(itemData.total);
    }
    private void OnClickBtnAdd(GameObject go)
    {
        SetSoldCount(++curCount);
    }
    private void OnClickBtnSub(GameObject go)
    {
        SetSoldCount(--curCount);
    }

}
