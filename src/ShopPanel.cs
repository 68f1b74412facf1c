/*
 * Lists a shop's goods as a two-column grid of ShopBT clones and tracks the entry the player
 * picked. Buying checks selection, backpack space and coins, starts a fly animation and sends a
 * buy request through the PureMVC facade. UpdateData leads to setShopType, which rebuilds the
 * buttons. Each button's click calls ClickBT, which stores the selection that BuyBT reads later.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Config;

public class ShopPanel : Panel {
    public GameObject tempShopBT;
    public BGTemplate ShopUI;
    int curPanelUIID = 0;
    public UIScrollView nDraggablePanel;
    List<ShopBT> ShopBTList = new List<ShopBT>();
    /// <summary>
    /// Holds the selected shopItemId; -1 means nothing is selected.
    /// </summary>
    int mCurSetNum = -1;
	NpcShopTemplate mNpcShopTemplate;
    public GameObject tempTweenPos;
    string[] mShopName = new string[] { };
    ShopBT mCurShopBT = null;

    /// <summary>
    /// Overwrites an existing index only; an index not yet in the list throws.
    /// </summary>
    public void addShopBT(int id,ShopBT sbt) {
        ShopBTList[id] = sbt;
    }
	/// <summary>
	/// Clears the selected template and button but leaves mCurSetNum as it was.
	/// </summary>
	protected override void _Init()
	{
		mNpcShopTemplate = null;
		mCurShopBT = null;
	}
    public void BuyBT() {
        if (mCurSetNum == -1) {
            TipsManager.ShowTip("请选择需要购买的物品");
            return;
        }
        if (ManagerTemplate<ItemManager>.instance.isBackpackFull()) {
            TipsManager.ShowTip("背包满了");
            return;
        }
		// Coins are only checked when a template has been selected.
		if(mNpcShopTemplate != null)
		{
			if(PlayerManager.me.coin < mNpcShopTemplate.saleCurrency.count)
			{
				TipsManager.ShowTip("金币不够");
				return;
			}			
		}
        // The icon flies from the selected button toward the player info menu position.
        FlyItem fi = ManagerTemplate<UIManager>.instance.createFlyItem();
        fi.SetInfo(
            mCurShopBT.ItemMap.gameObject,
            ManagerTemplate<UIManager>.instance.MainMenuUI.playerInfoMenuGroup.GetPos,
            mCurShopBT.mItemName,
            mCurShopBT.mItemColor,
            tempTweenPos, true, null);
        // Sends the selected shop item id together with the shop id stored by setShopType.
        BuyGoodsReq req = new BuyGoodsReq();
        req.shop_item_id = mCurSetNum;
        req.shop_id = curPanelUIID;

        Facade.Instance.SendNotification(ShopCommand.NAME, req as object, "SHOP_BUY_ITEM");
    }

    /// <summary>
    /// Clones the tween object at the selected button's position and aims it at the backpack
    /// button, converted into the parent's local space.
    /// </summary>
    void CreateClone() {
        GameObject go = Instantiate(tempTweenPos) as GameObject;
        go.transform.parent = tempTweenPos.transform.parent;
        go.transform.localScale = tempTweenPos.transform.localScale;
        go.transform.position = mCurShopBT.gameObject.transform.position;
        TweenPosition tp = go.GetComponent<TweenPosition>();
        tp.from = go.transform.localPosition;
        tp.to = tempTweenPos.transform.parent.InverseTransformPoint(ManagerTemplate<UIManager>.instance.MainMenuUI.subMenuGroup.btnBackpack.transform.position);
        UISprite us = go.GetComponent<UISprite>();
        us.spriteName = mCurShopBT.ItemMap.spriteName;
        go.SetActive(true);
    }
    public void CloseBT() {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Npc/ShopPanel", true);
    }

    public void ClickBT(int num, NpcShopTemplate np,ShopBT sb) {
        mNpcShopTemplate = np;
        mCurSetNum = num;
        mCurShopBT = sb;
    }

    public override void UpdateData(int evenId) {
        setShopType(evenId);
    }

    /// <summary>
    /// Destroys every button object, empties the list and drops the selection.
    /// </summary>
    void clear() {
        for (int i = 0; i < ShopBTList.Count; i++) {
            Destroy(ShopBTList[i].gameObject);
        }
        ShopBTList.Clear();
        mCurSetNum = -1;
    }
    public void setShopType(int id) {
        clear();
        curPanelUIID = id;
        NpcShopTbl curTbl = ShopManager.instance.getShopTbl(id);
        ShopUI.SetTitle(ShopManager.instance.getShopName(id));
        // The title is set even when no table exists, and the list then stays empty.
        if (curTbl == null) return;

        for (int i = 0; i < curTbl.data.Count; i++) {
            Vector3 pos =  tempShopBT.transform.localPosition;
            // Two columns spaced 283 across and rows spaced 125 down: i=1 sits 283 right of the
            // template, i=2 one row down at the left, i=3 at (+283, -125).
            pos.x = pos.x + (i % 2) * 283;
            pos.y = pos.y - ((int)i / 2) * 125;
            NpcShopTemplate nst = curTbl.data[i];
            GameObject go = null;
            ShopBT temp = null;
            if (ShopBTList.Count > i) {
                temp = ShopBTList[i];
                go = temp.gameObject;
            }
            else {
                go = Instantiate(tempShopBT) as GameObject;
                temp = go.GetComponent<ShopBT>();
                ShopBTList.Add(temp);
            }
            go.SetActive(true);
            go.transform.parent = tempShopBT.transform.parent;
            go.transform.localScale = tempShopBT.transform.localScale;
            go.transform.localPosition = pos;
            temp.setBackMap(nst);
        }
        // Scrolls back to the start after the list changes.
        nDraggablePanel.ResetPosition();
    }

}
