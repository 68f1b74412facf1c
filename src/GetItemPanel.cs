using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// The offer shown when the bag holds none of the auto-use potions (BackPackMediator): the wanted
/// item, and a button that quick-buys one (QuickBuyReq through MallCommand); close hides it.
/// </summary>
public class GetItemPanel : Panel
{
    public UILabel txtItemName;
    public UISprite icon;
    public UIButton btnBuy;
    public UIButton btnClose;

    /// <summary>QuickBuyReq.type of a quick buy paid in coins.</summary>
    public const short QUICK_BUY_COIN = 0;

    private int mItemId;

    protected override void _Init()
    {
        if (btnBuy != null)
        {
            Pool.GetComponent<UIEventListener>(btnBuy).onClick = OnClickBuy;
        }
        if (btnClose != null)
        {
            Pool.GetComponent<UIEventListener>(btnClose).onClick = go => ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/GetItemPanel", true);
        }
    }

    public void UpdateGetItemInfo(int itemId)
    {
        mItemId = itemId;
        Config.Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(itemId);
        if (cfg == null)
        {
            return;
        }
        if (txtItemName != null)
        {
            txtItemName.text = cfg.goodsName;
        }
        if (icon != null)
        {
            icon.spriteName = cfg.icon;
        }
    }

    private void OnClickBuy(GameObject go)
    {
        if (mItemId == 0)
        {
            return;
        }
        NetProtocol.QuickBuyReq req = new NetProtocol.QuickBuyReq();
        req.goods_id = mItemId;
        req.number = 1;
        req.type = QUICK_BUY_COIN;
        Facade.Instance.SendNotification(MallCommand.NAME, req, MallNotes.QUICK_BUY_REQ);
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/GetItemPanel", true);
    }
}
