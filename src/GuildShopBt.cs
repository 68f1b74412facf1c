/*
 * Shows one guild shop item (its icon slot, name and donate price) and forwards clicks to the
 * owning GuildShop's buy flow. A click before SetInfo has run does nothing.
 */
using UnityEngine;

public class GuildShopBt : MonoBehaviour {
    public UILabel nItemName;
    public UILabel nMoney;
    public GameObject nPos;

    private CommonItemSlot nItemSlot;

    Config.GuildShopItem mGuildShopItem;

    GuildShop mGs;

    public void SetInfo(Config.GuildShopItem gsi, GuildShop gs)
    {
        mGs = gs;
        mGuildShopItem = gsi;
        if (null == nItemSlot)
        {
            nItemSlot = ManagerTemplate<UIManager>.instance.createItemSlot(nPos, UIManager.ObjectType.OT_ITEM);
            nItemSlot.border.gameObject.SetActive(true);
        }

        nItemSlot.UpdateSlotWithNum(gsi.item.id, Vector3.zero, -1, nItemName, true, -1, false);
        nMoney.text = gsi.donate.ToString();
    }


    public void OnClick() {
        if (null != mGs)
        {
            mGs.ClickBuyBt(this.mGuildShopItem);
        }
    }
}
