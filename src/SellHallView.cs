/*
 * Auction hall window on NavigationPanel with three tabs, each tied by index to a page prefab in
 * btnViewPathList. It shows the player's gold, binds the third tab's red-point hint and forwards
 * wait-view and recharge actions.
 */
using UnityEngine;
using PrireLin.Managers.Helper;
using PureMVC.Patterns;
using UnityEngine.UI;
using PureMVC.Interfaces;
using NetProtocol;
using Config;

public class SellHallView : NavigationPanel
{
    public UIButton btnRecharge;

    public UILabel txtGold;

    int lastGold = -1;

    protected override void _FirstInit()
    {
        // Names and prefab paths are set before base._FirstInit, and btnList is indexed only after
        // it.
        btnNameList = new string[] 
        {
            "购买物品" , 
            "出售物品" , 
            "交易记录" 
        };
        btnViewPathList = new string[]  
        {
            "UI/Prefab/SellHall/PageBuy",
            "UI/Prefab/SellHall/PagePut",
            "UI/Prefab/SellHall/PageLog"
        };
        base._FirstInit();

        ManagerTemplate<RedPointManager>.instance.bindView("AUCTION_CHANGE",btnList[2].GetComponent<UIButton>().hint); 

        Pool.GetComponent<UIEventListener>(btnList[2]).onClick = this._OnClickBtn;
    }

    private void _OnClickBtn(GameObject obj)
    {
        // Clicking the third tab sets the AUCTION_CHANGE red point to 0.
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("AUCTION_CHANGE", 0);
    }

    void Update()
    {
        // lastGold starts at -1, so the first frame always formats the label; after that it is
        // rewritten only when gold changes.
        if (lastGold != PlayerManager.me.gold)
        {
            lastGold = PlayerManager.me.gold;
            txtGold.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.gold, "f2");
        }

    }

    public void ShowWaitView(bool isShow = true)
    {

        SellPageBuy buyView = GetComponentInChildren<SellPageBuy>();
        if (null != buyView)
        {
            // Nothing happens when no SellPageBuy is found under this panel.
            buyView.ShowWaitView(isShow);
        }
    }

    protected override void _Awake()
    {
        base._Awake();
        Pool.GetComponent<UIEventListener>(btnRecharge).onClick = OnClickedRechargeButton;
    }

    /// <summary>
    /// 点击充值按钮
    /// </summary> 
    void OnClickedRechargeButton(GameObject go)
    {
        CloseParam tempParam = new CloseParam();
        tempParam.name = ResConfig.SELL_HALL_PANEL;
        Facade.Instance.SendNotification("recharge_show_panel", tempParam);
    }

    protected override void _Init()
    {
        MusicManager.instance.openSaleShopMusic();
        base._Init();
    }
}
