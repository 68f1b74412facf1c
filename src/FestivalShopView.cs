/*
 * Shows MallManager's FestivalGift shop as a grid of FestivalShopItem rows, with in-stock goods
 * first. UpdatePlane reads the shared shop data, sorts it, and either builds the rows once from
 * the hidden template or refreshes the existing ones. It runs on every enable, on MallManager's
 * EVENT_SHOP_UPDATED event, subscribed from Awake to OnDestroy, and through UpdateData. Buying is
 * allowed only while the activity is open, or always when the view has no activity data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FestivalShopView : UIViewBase, IViewDataUpdate  {
    public UIGrid grid;
    public GameObject festivalPrefab;

    private List<FestivalShopItem> shopItemListView = new List<FestivalShopItem>();
    
    private void Awake() {
        PrireLin.Managers.EventManager.instance.AddEventListener(ManagerTemplate<MallManager>.instance, "EVENT_SHOP_UPDATED", _OnShopUpdated);
    }

    private void OnDestroy() {
        PrireLin.Managers.EventManager.instance.RemoveEventListener(ManagerTemplate<MallManager>.instance, "EVENT_SHOP_UPDATED", _OnShopUpdated);
    }

    private void OnEnable() {
        UpdatePlane(true);
    }

    private void UpdatePlane(bool isUpdate) {
        Config.OperateActivityData opertbl = (Config.OperateActivityData)GetDataEx();
        bool isOpen = false;
        if (opertbl != null) {
            int realTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            if (realTime >= opertbl.openTime && realTime < opertbl.closeTime) {
                isOpen = true;
            }
        } else {
            // Without activity data the shop counts as open.
            isOpen = true;
        }

        festivalPrefab.gameObject.SetActive(false);
        NetProtocol.NewShopInfo info = null;
        if(ManagerTemplate<MallManager>.instance.allShopData != null) {
            // allShopData is indexed by the FestivalGift subtype.
            info =  ManagerTemplate<MallManager>.instance.allShopData[(int)MallSubType.FestivalGift];
        }

        if (info != null) {
            // The sort reorders the shared array in place, so MallManager's data keeps this order.
            _SortShopInfo(info.shop_goods_info);

            // Rows are created only on the first fill; later calls refresh existing rows by index
            // and never add or remove any, so goods beyond the first count get no row.
            if (shopItemListView.Count == 0) {
                for (int i = 0, goodsCount = info.shop_goods_info.Length; i < goodsCount; i++) {
                    var item = NGUITools.AddChild(grid.gameObject, festivalPrefab);
                    item.SetActive(true);

                    var shopItem = item.GetComponent<FestivalShopItem>();
                    shopItemListView.Add(shopItem);
                    shopItem.SetData(info.shop_goods_info[i], isOpen);
                }

                // Lays out the grid once all children are added.
                grid.Reposition();
            }
            else {
                for (int i = 0, goodsCount = info.shop_goods_info.Length; i < goodsCount; i++) {
                    if(shopItemListView.Count > i && shopItemListView[i] != null) {
                        shopItemListView[i].SetData(info.shop_goods_info[i], isOpen);
                    }
                }
            }
        }
    }

    public bool UpdateData(params object[] args) {
        UpdatePlane(false);
        // Always returns true after the refresh.
        return true;
    }

    void _OnShopUpdated(params object[] args) {
        UpdatePlane(true);
    }

    void _SortShopInfo(NetProtocol.NewShopGoodsInfo[] infos) {
        Array.Sort(infos, (NetProtocol.NewShopGoodsInfo a, NetProtocol.NewShopGoodsInfo b) => {
            // A good is sold out when its limit minus purchases is zero or less; in-stock goods
            // come first and ties sort by ascending shop_goods_id, e.g. sold-out id 2 and in-stock
            // id 5 give [5, 2].
            bool aSoldOut = a.number_limit.number - a.buy_times <= 0;
            bool bSoldOut = b.number_limit.number - b.buy_times <= 0;
            if (aSoldOut == bSoldOut) {
                return a.shop_goods_id.CompareTo(b.shop_goods_id);
            } else {
                if (aSoldOut) {
                    return 1;
                }
                else if (bSoldOut){
                    return -1;
                } else {
                    return a.shop_goods_id.CompareTo(b.shop_goods_id);
                }
            }
        });
    }
}
