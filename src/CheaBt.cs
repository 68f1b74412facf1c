/*
 * One discounted mall entry. setInfo fills the item slot, the original and discounted price, the
 * purchase limit text and the currency icon, and keeps the shop info and the computed price.
 * buyItem later checks bag space and the matching balance against that price before sending a
 * one-unit purchase request through MallCommand. Only the first entry of which_currencys is used.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using Config;

/// <summary>
/// 优惠的Item
/// </summary>
public class CheaBt : MonoBehaviour
{
    //优惠item
    public UILabel ItemName;
    /// <summary>
    /// 原价
    /// </summary>
    public UILabel ItemStarJie;
    /// <summary>
    /// 现价
    /// </summary>
    public UILabel ItemEndJie;
    //购买
    public UIButton ItemBuyBt;

    public GameObject ItemPos;

    public GameObject nIsBuy;

    public UILabel ItemChiShu;

    public UISprite nGold;
    public UISprite nGoldEx;

    // 装备槽
    private CommonItemSlot mItemSlot;

    private MallShopInfo mMsi;

    /// <summary>
    /// Holds the discounted price after setInfo. The value 10000 applies only until setInfo runs.
    /// </summary>
    private int mMoneyGold = 10000;

    public void setInfo(MallShopInfo msi)
    {
        mMsi = msi;

        // The slot is created on the first setInfo and reused on later calls.
        if (this.mItemSlot == null)
        {
            CommonItemSlot slot = UIManager.instance.createItemSlot(ItemPos, UIManager.ObjectType.OT_ITEM);
            slot.gameObject.transform.localPosition = ItemPos.transform.localPosition;
            this.mItemSlot = slot;
        }
        mItemSlot.gameObject.SetActive(true);
        mItemSlot.UpdateSlotWithNum(msi.goods_id, new Vector3(100, 80, 1), -1, ItemName);
        ItemStarJie.text = msi.which_currencys[0].currency_value.ToString();
        // Integer percentage. A value of 300 with a discount of 80 gives 300*80/100 = 240, and 99
        // with 50 gives 49 because the division truncates.
        mMoneyGold = msi.which_currencys[0].currency_value * msi.which_currencys[0].currency_discount / 100;
        ItemEndJie.text = mMoneyGold.ToString();
        // A remaincount of 0 shows the sold-out marker and disables the buy button.
        nIsBuy.SetActive(msi.person_rules.remaincount == 0);
        ItemBuyBt.isEnabled = !nIsBuy.activeSelf;
        if (nIsBuy.activeSelf)
        {
            ItemChiShu.text = "[ff0000]已购完";
        }
        else
        {
            ItemChiShu.text = "[44fd6c]限购" + msi.person_rules.remaincount.ToString() + "次";
        }

        string gold = string.Empty;
        // Gold uses one icon and every other currency type uses the second. Both sprites get the
        // same name.
        if (msi.which_currencys[0].currency_type == ConfigGroup.PLAYER_CURRENCY_GOLD)
        {
            gold = "p_299992";
        }
        else
        {
            gold = "p_299993";
        }
        nGold.spriteName = gold;
        nGoldEx.spriteName = gold;
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void buyItem()
    {
        // A capacity of zero or less shows a tip and stops the purchase.
        if (ItemManager.instance.CheckBackpackCapacity() <= 0)
        {
            TipsManager.ShowTip("背包格子不够");
            return;
        }

        // The discounted price is compared with gold or bind_gold, depending on the first
        // currency's type.
        if (mMsi.which_currencys[0].currency_type == ConfigGroup.PLAYER_CURRENCY_GOLD)
        {
            if (mMoneyGold > PlayerManager.me.gold)
            {
                TipsManager.ShowTip("钻石不够，无法购买");
                return;
            }
        }
        else
        {
            if (mMoneyGold > PlayerManager.me.bind_gold)
            {
                TipsManager.ShowTip("绑定钻石不够，无法购买");
                return;
            }
        }

        // Always buys a single unit with the first currency option.
        MallBuyshopReq mbs = new MallBuyshopReq()
        {
            shopid = mMsi.id,
            number = 1,
            currency_no = mMsi.which_currencys[0].no,
        };

        Facade.Instance.SendNotification(MallCommand.NAME, mbs, "mall_buy_req");
    }
}
