/*
 * Lists every exchange recipe of an activity as pooled ExchangeActCostView rows stacked
 * vertically, with recipes the backpack can currently pay for sorted first. The activity data
 * comes from GetDataEx in Start, and the list is rebuilt on Start, on each re-enable, on every
 * BACKPACK_UPDATE event, and when the mediator calls SetInfo after a successful exchange. Each new
 * row also gets a red point keyed by its index and bound to its button hint.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;

//个人兑换
public class ExchangeActView : UIViewBase {
    public GameObject nItem;
    
    Config.OperateActivityData opertbl;
    private List<ExchangeActCostView> ExaList = new List<ExchangeActCostView>();

    private void Start() {
        
        nItem.SetActive(false);
        opertbl = (Config.OperateActivityData)GetDataEx();
        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnBackpackUpdated);
        if (opertbl != null) {
            SetInfo();
        }
    }

    void _OnBackpackUpdated(params object[] args) {
        SetInfo();
    }

    void OnDestroy() {
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnBackpackUpdated);
    }


    /// <summary>
    /// Unity calls OnEnable before Start, so the first OnEnable finds opertbl null and Start does
    /// the first build.
    /// </summary>
    private void OnEnable() {
        if (opertbl != null) {
            SetInfo();
        }
    }

    public void SetInfo() {
        bool isOpen = false;
        bool isOver = false;
        int realTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        // Open in [openTime, closeTime), over in [closeTime, disappearTime); outside both, rows
        // show a disabled button that stays visible.
        if (realTime >= opertbl.openTime && realTime < opertbl.closeTime) {
            isOpen = true;
        }
        else if (realTime >= opertbl.closeTime && realTime < opertbl.disappearTime) {
            isOver = true;
        }
        //排序优先可兑换在前
        opertbl.rewards.Sort((int a, int b) => {
            bool aCanChange = _CanExchange(a);
            bool bCanChange = _CanExchange(b);
            if (aCanChange == bCanChange) {
                return a.CompareTo(b);
            }
            else {
                if (aCanChange) {
                    return -1;
                }
                else if (bCanChange) {
                    return 1;
                }
                else {
                    return a.CompareTo(b);
                }
            }
        });

        for (int i = 0; i < opertbl.rewards.Count; ++i) {
            GameObject newobj = null;
            ExchangeActCostView newobjsc = null;
            if (i >= ExaList.Count) {
                var newpos = nItem.transform.localPosition;
                // New rows sit 245 units apart below the template; reused rows keep the position
                // they were given when created.
                newpos.y -= 245 * i;

                newobj = UnityEngine.Object.Instantiate(nItem);
                newobjsc = newobj.GetComponent<ExchangeActCostView>();
                // Red point keys follow the row index, not the reward id, so after a resort a key
                // can refer to a different recipe.
                ManagerTemplate<RedPointManager>.instance.regiestRedPoint("HOLIDAY_FEEDBACK_ACT_CANGET" + i.ToString(), null, "HOLIDAY_FEEDBACK_ACT", false);
                //关联：uibutton的hint组件
                ManagerTemplate<RedPointManager>.instance.bindView("HOLIDAY_FEEDBACK_ACT_CANGET" + i.ToString(), newobjsc.nGetButton.hint);
                
                newobj.transform.parent = nItem.transform.parent;
                newobj.transform.localScale = nItem.transform.localScale;
                newobj.transform.localPosition = newpos;
                ExaList.Add(newobjsc);
            }
            else {
                newobj = ExaList[i].gameObject;
                newobjsc = ExaList[i];
            }
            newobj.SetActive(true);
            newobjsc.SetInfo(opertbl.rewards[i], isOpen, isOver);
        }
    }

    bool _CanExchange(int id) {
        var info = ManagerTemplate<NewActivityManager>.instance.GetExchangeCfg(id);
        bool res = true;
        // Gives false if any cost's goods config is missing or its owned count is below the
        // amount; a recipe with no costs gives true.
        foreach (var c in info.costGoods) {
            var goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(c.cfgId);
            if (goods != null) {
                int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(c.cfgId);
                if (count < c.num) {
                    res = false;
                }
            }
            else {
                res = false;
            }
        }
        return res;
    }
}
