/*
 * Shows one mall item with a quantity stepper and buys it through MallCommand. OpenOption carries
 * the page type and goods id. Its Info getter finds the entry in MallManager's loaded page, and
 * Request asks the server for that page when the entry is absent. Init must run with the entry
 * before a purchase: it stores mInfo, fills the name and slot, and resets the count. SetNum keeps
 * the count and the price text in step.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// The quick-buy dialog of one mall item (UI/Prefab/Mall/MallDialog), opened through
/// "mall_show_dialog" with an OpenOption: shows the item and its price and sends MallBuyshopReq.
/// </summary>
public class MallDialog : Panel
{
    /// <summary>
    /// What "mall_show_dialog" carries: the mall page and goods id to show, or a close order.
    /// </summary>
    public class OpenOption
    {
        public int type;
        public long goodsId;
        public bool IsClose;
        public bool IsRequesting;

        /// <summary>The goods' entry in the loaded mall page, or null while the page is not loaded.</summary>
        public MallShopInfo Info
        {
            // Scans the page on every read. A goods id that is absent from a loaded page also
            // gives null.
            get
            {
                MallShoplistResp data = ManagerTemplate<MallManager>.instance.GetData(type);
                if (data == null || data.list == null) return null;
                for (int i = 0; i < data.list.Length; i++)
                {
                    if (data.list[i].goods_id == goodsId) return data.list[i];
                }
                return null;
            }
        }

        /// <summary>Asks the server for the mall page once until it arrives.</summary>
        public void Request()
        {
            // Nothing here clears IsRequesting, so only the first call on a given option sends the
            // page request.
            if (IsRequesting) return;
            IsRequesting = true;
            Facade.Instance.SendNotification(MallCommand.NAME, type, MallNotes.MALL_PAGE_INFO_REQ);
        }
    }

    public static OpenOption Open(int type, long goodsId)
    {
        OpenOption option = new OpenOption();
        option.type = type;
        option.goodsId = goodsId;
        return option;
    }

    /// <summary>
    /// A close option leaves type and goodsId at 0.
    /// </summary>
    public static OpenOption Close()
    {
        OpenOption option = new OpenOption();
        option.IsClose = true;
        return option;
    }

    public CommonItemSlot itemSlot;
    public UILabel txtName;
    public UILabel txtPrice;
    public UILabel txtNum;
    public GameObject btnAdd;
    public GameObject btnSub;
    public GameObject btnBuy;
    public GameObject btnClose;

    private MallShopInfo mInfo;
    private int mNum = 1;

    protected override void _Awake()
    {
        // Unassigned buttons are skipped. The steppers go through SetNum, so its bounds apply to
        // them.
        if (btnAdd != null) Pool.GetComponent<UIEventListener>(btnAdd).onClick = go => SetNum(mNum + 1);
        if (btnSub != null) Pool.GetComponent<UIEventListener>(btnSub).onClick = go => SetNum(mNum - 1);
        if (btnBuy != null) Pool.GetComponent<UIEventListener>(btnBuy).onClick = OnClickBuy;
        if (btnClose != null) Pool.GetComponent<UIEventListener>(btnClose).onClick = go => ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Mall/MallDialog");
    }

    public void Init(MallShopInfo info)
    {
        mInfo = info;
        Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(info.goods_id);
        if (txtName != null && cfg != null) txtName.text = cfg.name;
        if (itemSlot != null) itemSlot.UpdateSlotWithLocalNameLabel(info.goods_id, 1, gameObject, true);
        SetNum(1);
    }

    private int MaxNum
    {
        get
        {
            // A remaincount above 0 caps the count, so 3 stops the plus button at 3. A remaincount
            // of 0, or no rules at all, allows up to 99.
            if (mInfo != null && mInfo.person_rules != null && mInfo.person_rules.remaincount > 0)
                return mInfo.person_rules.remaincount;
            return 99;
        }
    }

    private void SetNum(int num)
    {
        // Clamp keeps the count within 1..MaxNum. The price is the first currency's value times
        // the count, so 20 × 3 shows 60; with no currency the price text is left unchanged.
        mNum = Mathf.Clamp(num, 1, MaxNum);
        if (txtNum != null) txtNum.text = mNum.ToString();
        if (txtPrice != null && mInfo != null && mInfo.which_currencys != null && mInfo.which_currencys.Length > 0)
        {
            txtPrice.text = (mInfo.which_currencys[0].currency_value * mNum).ToString();
        }
    }

    private void OnClickBuy(GameObject go)
    {
        // Clicks before Init do nothing. The dialog stays open after sending, and currency_no
        // falls back to 0 when there are no currencies.
        if (mInfo == null) return;
        MallBuyshopReq req = new MallBuyshopReq();
        req.shopid = mInfo.id;
        req.number = mNum;
        req.currency_no = (mInfo.which_currencys != null && mInfo.which_currencys.Length > 0) ? mInfo.which_currencys[0].no : (byte)0;
        Facade.Instance.SendNotification(MallCommand.NAME, req, MallNotes.MALL_BUY_REQ);
    }
}
