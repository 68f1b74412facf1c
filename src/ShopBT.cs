/*
 * Shows one shop entry, with its item slot, name, icon, colour and price, filled from an NPC shop
 * template by setBackMap. On click it passes the stored template and itself to whichever of its
 * two parent panels is set.
 */
using UnityEngine;

public class ShopBT : MonoBehaviour {
	public GameObject nTipObj;

    public UISprite ItemMap;
    public UILabel ItemNameUI;
    public UILabel jiaGeUI;
    public UISprite jiaGeSprite; 
    
    public NpcQuickShopPage parentPanel;
    public ShopPanel parentPanel_1;

    public bool showBackground = true;

    CommonItemSlot mCommonItemSlot;

	[HideInInspector]
	public string mItemName;
	public string mItemColor;
	Config.NpcShopTemplate mNpcShopTemplate;
    public void setBackMap(Config.NpcShopTemplate temp) {
		Config.Goodscfg goodsTemp = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(temp.buyGood.goodId);
		// The item slot is created on the first call only and reused; its tips target and
		// background are set just then.
		if(mCommonItemSlot == null)
		{
			mCommonItemSlot=  ManagerTemplate<UIManager>.instance.createItemSlot(ItemMap.gameObject,UIManager.ObjectType.OT_ITEM);
			mCommonItemSlot.tipsPlace = nTipObj;
			mCommonItemSlot.SetBackHei(showBackground);
		}
		mCommonItemSlot.UpdateCommonItemSlot(temp.buyGood.goodId,temp.buyGood.count,true,true,CommonItemSlot.ShowLevelType.strength);
		mNpcShopTemplate = temp;
        mItemName = goodsTemp.icon;
        mItemColor = InvGameItem.GetColorSprite(goodsTemp);
        ItemNameUI.text = goodsTemp.goodsName;
        // Prices above ten thousand are shown in units of 万, e.g. 25000 becomes 2.5 and shows
        // "2.5万". Exactly 10000 gives 1.0, which is not above 1, so it shows "10000".
        float jiage = (float)temp.saleCurrency.count / 10000.0f;
        if (jiage > 1.0f) {
            jiaGeUI.text = jiage.ToString("#0.0")+"万";
        }
        else {
            jiaGeUI.text = temp.saleCurrency.count.ToString();
        }
    }
	
	/// <summary>
	/// If both parent panels are set, both are told of the click.
	/// </summary>
	void OnClick() {
		if (parentPanel != null) {
		parentPanel.ClickBT(mNpcShopTemplate.shopItemId,mNpcShopTemplate,this);
		}
        if (parentPanel_1 != null) {
            parentPanel_1.ClickBT(mNpcShopTemplate.shopItemId, mNpcShopTemplate,this);
        }
    }
}
