/*
 * One purchasable entry in the group-buy view. setInfo stores the entry id, shows the old and
 * current price from the CfgPeopleBuy config, fills up to three goods slots under g1, g2 and g3,
 * and sets the buy button from the entry's status. Goods slots are created on first use and kept
 * in goodsItems for later calls. The buy button checks the player's balance in the config's
 * currency, then either sends the purchase request or opens the recharge jump panel.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using Config;
using System.Collections.Generic;

public class PeopleBuyItem : UIViewBase
{
    //第一个物品
    public GameObject g1;
    //第二个物品
    public GameObject g2;
    //第三个物品
    public GameObject g3;
    //兑换
    public UIButton exchangeBtn;
    //原价
    public ClonePrefab oldPrice;
    //现价
    public UILabel price;
    //箭头
    public UISprite arrow;
    public Color priceMaskColor;
    public int priceFontSize;

    //对应的配置文件id
    int id;
    PeopleBuyInfo buyInfo;
    List<CommonItemSlot> goodsItems = new List<CommonItemSlot>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(exchangeBtn).onClick = reward;
    }

    void reward(GameObject go)
    {
        // id stays 0 until setInfo runs, so clicks before then do nothing.
        if (id != 0)
        {
            CfgPeopleBuy buy = ManagerTemplate<NewActivityManager>.instance.getCfgPeopleBuy(this.id);
            PeopleBuyPrice price = buy.price;
            int playerMoney = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(price.type);
            // A balance equal to the price counts as enough; a balance of 100 and a price of 100
            // give surplus 0 and send the request.
            int surplus = playerMoney - price.price;
            if (surplus >= 0)
            {
                ManagerTemplate<NewActivityManager>.instance.peopleBuyReq(id);
            }
            else
            {
                CloseParam param = new CloseParam();
                param.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
                // Without enough money the jump panel opens with the festival panel path and key
                // 17.
                param.funEx = "17";
                JumpChargePanel.Show(param);
            }
        }
    }

    void initView()
    {

    }

    public void setInfo(PeopleBuyInfo info, bool isShowArrow)
    {
        this.id = info.id;
        this.buyInfo = info;
        CfgPeopleBuy buy = getCfg();
        arrow.gameObject.SetActive(isShowArrow);
        CurrencyOption oldPriceCurrency = oldPrice.GetObject<CurrencyOption>(true);
        // The old price is drawn through a CurrencyOption with colorA and the serialized mask
        // colour and font size, while the current price is plain label text.
        CurrencyParam param = CurrencyParam.Create(buy.oldPrice.type, buy.oldPrice.price, ColorConst.colorA);
        param.maskColor = priceMaskColor;
        param.fontSize = priceFontSize;
        oldPriceCurrency.Init(param);
        this.price.text = buy.price.price + "";
        List<PeopleBuyGoods> goods = buy.goods;
        if (goods != null)
        {
            int goodsCount = goodsItems.Count;
            for (int i = 0, ie = goods.Count; i < ie; i++)
            {
                // Only the first three goods are shown, each placed in g1, g2 or g3 by its
                // position.
                if (i >= 3)
                {
                    break;
                }
                if (i == 0)
                {
                    initGoods(goods[i], this.g1, 0);
                }
                else if (i == 1)
                {
                    initGoods(goods[i], this.g2, 1);
                }
                else
                {
                    initGoods(goods[i], this.g3, 2);
                }
            }
        }

        //0未兑换 1已兑换
        if (info.status == 0)
        {
            exchangeBtn.isEnabled = true;
            exchangeBtn.SetButtonLabel("购 买", true);
        }
        else if (info.status == 2)
        {
            exchangeBtn.isEnabled = false;
            exchangeBtn.SetButtonLabel("购 买",true);
        }
        else
        {
            exchangeBtn.isEnabled = false;
            exchangeBtn.SetButtonLabel("已购买",true);
        }
    }

    private void initGoods(PeopleBuyGoods buyGoods, GameObject gameObj, int index)
    {
        CommonItemSlot slot = null;
        //首先从列表中获取，如果列表中没有该物品，则需要创建
        if (index < goodsItems.Count)
        {
            slot = goodsItems[index];
        }
        else
        {
            Vector3 localPosition = base.gameObject.transform.localPosition;
            slot = ManagerTemplate<UIManager>.instance.createItemSlot(gameObj, UIManager.ObjectType.OT_ITEM);
            slot.gameObject.transform.parent = gameObj.transform;
            slot.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
        goodsItems.Add(slot);
        // The slot shows the goods id and count with no offset, and its border and object are
        // switched on.
        slot.UpdateSlotWithNum(buyGoods.goodsId, Vector3.zero, buyGoods.number, slot.txtItemName);
        slot.border.gameObject.SetActive(true);
        slot.gameObject.SetActive(true);
    }

    private Config.CfgPeopleBuy getCfg()
    {
        return ManagerTemplate<NewActivityManager>.instance.getCfgPeopleBuy(id);
    }
}
