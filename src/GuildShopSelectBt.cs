/*
 * One level tab of the guild shop. SetInfo stores the index and labels the button from tabStr by
 * that index, and a click asks the owning GuildShop to show that level.
 */
using UnityEngine;

public class GuildShopSelectBt : MonoBehaviour {
    public int mTable;

    private GuildShop mGuildShop;

    private string[] tabStr = new string[] { "一级商店", "二级商店", "三级商店", "四级商店", "五级商店", "六级商店", "七级商店", "八级商店" };

    public void SetInfo(int tab, GuildShop gs)
    {
        mTable = tab;
        this.GetComponent<UIButton>().SetButtonLabel(tabStr[tab], true);
        mGuildShop = gs;
    }

    void OnClick() {
        if (null != mGuildShop)
        {
            mGuildShop.ClickBt(this);
        }
    }
}
