/*
 * Shows one entry of the buy-back list. SetInfo records the entry id, shows the days left, and
 * looks up the goods and its buy-back price config by level and subtype. It rebuilds the item slot
 * only when a different info object arrives, then recalculates the price. UpdateMoney chooses
 * which currency to show and sets isMoneyEnough. The buy-back click checks that flag before
 * sending ItemManager.BuyBackReq with the stored id. The click does nothing until a slot exists,
 * so SetInfo must first run with a non-null info.
 */
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

/// <summary>
/// 将损坏购回的对象
/// </summary>
public class InsurBuyBackItem : MonoBehaviour
{
    public UIButton nBuyBackBt;
    public UILabel nCostLabel;
    public UILabel nItemNameLabel;
    public UILabel nTimeLabel;
    public UISprite nCostSp;

    public GameObject nPos;
    public GameObject nTipsPos;

    /// <summary>
    /// Created on the first UpdateCommonItem call and reused afterwards; OnClickBuyBack treats it
    /// as the sign that SetInfo has run.
    /// </summary>
    private CommonItemSlot nItems;
    private Config.EquipEquipRepurchaseConfig eqcfg;
    /// <summary>
    /// Written only by UpdateMoney, so it stays false until the first SetInfo.
    /// </summary>
    private bool isMoneyEnough = false;
    private int IDinfo;
    /// <summary>
    /// Compared by reference, so a new object with the same content still rebuilds the slot.
    /// </summary>
    private PlayerRepurchaseEquipInfo infoLast;

    void Start()
    {
        //加监听
        Pool.GetComponent<UIEventListener>(nBuyBackBt).onClick = OnClickBuyBack;
    }
    /// <summary>
    /// 点击购回
    /// </summary>
    /// <param name="go"></param>
    void OnClickBuyBack(GameObject go)
    {
        if (nItems != null)
        {
            if (isMoneyEnough)
            {
                ManagerTemplate<ItemManager>.instance.BuyBackReq(IDinfo);
            }
            else
            {
                TipsManager.ShowTip("需要消耗的货币不足!无法购回");
            }
        } 
    }
    public void SetInfo(PlayerRepurchaseEquipInfo info)
    {
        if (info != null)
        {
            IDinfo = info.id;
            // Zero or fewer days shows the under-one-day text in red instead of a count.
            if (info.effective_days > 0)
            {
                nTimeLabel.text = "保留时间：[00ff00]" + info.effective_days.ToString() + "天[-]";

            }
            else
            {
                nTimeLabel.text = "保留时间：[ff0000]< 1天[-]";
            }
          
            Config.Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(info.goodsid);
            // UpdateMoney reads this config, so it has to be set before the call at the end of
            // this method.
            eqcfg = ManagerTemplate<ItemManager>.instance.GetBuyBackCfg(cfg.level, cfg.subtype);
            nItemNameLabel.text = cfg.name;
            if (infoLast!=info)
            {
                UpdateCommonItem(info);
                infoLast = info;
            }
            UpdateMoney();
        }
    }
    /// <summary>
    /// Reads the bind gold and gold prices from the config; a later entry of the same currency
    /// overwrites an earlier one. It shows bind gold when the player can afford it, falls back to
    /// gold when bind gold is short but gold covers the price, and otherwise shows the price in red
    /// and clears isMoneyEnough.
    /// </summary>
    void UpdateMoney()
    {
        //更新货币
        string costType = string.Empty;
        int bindgoldCost = 0;
        int bindgold = 0;
        int gold = 0;
        isMoneyEnough = true;
        for (int i = 0; i < eqcfg.repurchaseMoney.Count; i++)
        {
            if (eqcfg.repurchaseMoney[i].currencyType == Config.ConfigGroup.PLAYER_CURRENCY_BIND_GOLD)
            {
                bindgold = eqcfg.repurchaseMoney[i].number;
            }
            else if (eqcfg.repurchaseMoney[i].currencyType == Config.ConfigGroup.PLAYER_CURRENCY_GOLD)
            {
                gold = eqcfg.repurchaseMoney[i].number;
            }
        }
        if (bindgold > 0)
        {
            // Example: the price is 50 bind gold or 20 gold, and the player holds 30 bind gold and
            // 25 gold. Bind gold is short but gold covers the price, so 20 shows in green with the
            // gold icon and isMoneyEnough stays true.
            if (PlayerManager.me.bind_gold >= bindgold)
            {
                nCostLabel.text = "[00ff00]" + bindgold.ToString() + "[-]";
                nCostSp.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(Config.ConfigGroup.PLAYER_CURRENCY_BIND_GOLD);
            }
            else
            {
                if (gold > 0)
                {
                    if (PlayerManager.me.gold >= gold)
                    {
                        nCostLabel.text = "[00ff00]" + gold.ToString() + "[-]";
                        nCostSp.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(Config.ConfigGroup.PLAYER_CURRENCY_GOLD);
                    }
                    else
                    {
                        // When neither currency is enough, the red text shows the bind gold price,
                        // not the gold price.
                        nCostLabel.text = "[ff0000]" + bindgold.ToString() + "[-]";
                        isMoneyEnough = false;
                        nCostSp.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(Config.ConfigGroup.PLAYER_CURRENCY_BIND_GOLD);
                    }
                }
                else
                {
                    nCostLabel.text = "[ff0000]" + bindgold.ToString() + "[-]";
                    isMoneyEnough = false;
                    nCostSp.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(Config.ConfigGroup.PLAYER_CURRENCY_BIND_GOLD);

                }
            }
        }
        else
        {
            if (gold > 0)
            {
                if (PlayerManager.me.gold >= gold)
                {
                    nCostLabel.text = "[00ff00]" + gold.ToString() + "[-]";
                }
                else
                {
                    nCostLabel.text = "[ff0000]" + gold.ToString() + "[-]";
                    isMoneyEnough = false;
                }
                nCostSp.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(Config.ConfigGroup.PLAYER_CURRENCY_GOLD);
            }
            else
            {
                // With no bind gold or gold price the entry shows as free, and isMoneyEnough stays
                // true.
                nCostLabel.text = "[00ff00]免费[-]";
                nCostSp.spriteName = "For_Dota!";
            }

        }
    }
    /// <summary>
    /// Wraps the server goods info in an InvGameItem and shows it in a slot created at nPos on
    /// first use. It hides the slot's own name label, since the name is shown in nItemNameLabel.
    /// </summary>
    void UpdateCommonItem(PlayerRepurchaseEquipInfo info)
    {
        
        InvGameItem nGoods = new InvGameItem(ClientGoodsInfo.fromGoodsInfoList(info.info));
        CommonItem item = new CommonItem();
        item.item = nGoods;
        // Tips for this item open at nTipsPos.
        item.showTipsPlace = this.nTipsPos;
        if (nItems == null)
        {
            nItems = ManagerTemplate<UIManager>.instance.createItemSlot(nPos, UIManager.ObjectType.OT_ITEM);
            nItems.gameObject.transform.localPosition = nPos.transform.localPosition;
        }
        nItems.UpdateCommonItemSlot(item, CommonItemSlot.ShowLevelType.strength); 
        nItems.txtItemName.gameObject.SetActive(false);
    }
}
