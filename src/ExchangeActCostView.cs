/*
 * Renders one exchange recipe row: cost items laid out horizontally from a hidden template, then
 * the resulting item slot, a description, and how many times the backpack can pay. SetInfo stores
 * the open state, loads the config by id and calls _UpdateContent, which rebuilds the row and sets
 * isCanGet and mComposeNum through IsCanGetLoard. Clicking the button sends a one-unit compose
 * request through the PureMVC facade, but only when every cost is met and the activity is open.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using PureMVC.Patterns;

public class ExchangeActCostView : MonoBehaviour {
    public GameObject nCostItem;
    public GameObject nicopos;

    public UILabel nWillNameLabel;
    public UILabel nWillNumLabel;
    public UILabel nDesLabel;

    public UIButton nGetButton;

    public int itemWidth;

    private List<ExchangeActCostItem> nCostList = new List<ExchangeActCostItem>();

    Config.Activitycomposecfg cfg;

    CommonItemSlot nWillCommonItem;

    /// <summary>
    /// Running minimum of owned divided by needed over all costs; -1 means no cost has set it yet,
    /// and every rebuild resets it to -1.
    /// </summary>
    int mComposeNum = -1;

    bool isCanGet;
    int idinfo;
    bool isOpeninfo;

    private void Start(){
        Pool.GetComponent<UIEventListener>(nGetButton).onClick = GetForLorde;
        nCostItem.SetActive(false);
    }

    void GetForLorde(GameObject go) {
        // Both conditions are needed: isCanGet comes from the last _UpdateContent and isOpeninfo
        // from SetInfo; any other case only shows the shortage tip.
        if (isCanGet && isOpeninfo) {                
            var netMsg = new NetProtocol.GoodsActivityComposeGoodsReq();
            netMsg.compose_id = cfg.id;
            netMsg.compose_num = 1;
            // The request goes out as the EXCHANGE_GET_REWARD type of the notification registered
            // under ExchangeActCommand.NAME.
            Facade.Instance.SendNotification(ExchangeActCommand.NAME, netMsg, "EXCHANGE_GET_REWARD");
            // Clears this row's red point right after sending; _UpdateContent only ever turns it
            // on, never off.
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(nGetButton.hint.id, false);
        }
        else {
            TipsManager.ShowTip("兑换材料不足，无法兑换.");
        }
    }

    private void _UpdateContent() {
        mComposeNum = -1;

        if (cfg != null) {
            isCanGet = true;
            nDesLabel.text = cfg.des;
            int i = 0;
            for (; i < cfg.costGoods.Count; ++i) {
                GameObject newobj = null;
                ExchangeActCostItem newobjsc = null;
                var newpos = nCostItem.transform.localPosition;
                // Each cost is offset right of the template by itemWidth per index, e.g. itemWidth
                // 100 puts index 2 at template x + 200.
                newpos.x += itemWidth * (i);
                // Cost items are pooled: a new one is cloned only when the config has more costs
                // than are already built.
                if (i >= nCostList.Count) {
                    newobj = UnityEngine.Object.Instantiate(nCostItem);
                    newobjsc = newobj.GetComponent<ExchangeActCostItem>();
                    nCostList.Add(newobjsc);
                }
                else {
                    newobj = nCostList[i].gameObject;
                    newobjsc = nCostList[i];
                }
                newobj.transform.parent = nCostItem.transform.parent;
                newobj.transform.localScale = nCostItem.transform.localScale;
                newobj.transform.localPosition = newpos;
                newobj.SetActive(true);

                bool isCost = false;
                // True only for the last cost, and passed as the flag to each cost item's SetInfo.
                if(i >= cfg.costGoods.Count - 1) {
                    isCost = true;
                }
                newobjsc.SetInfo(cfg.costGoods[i], isCost);
                //查询是否可以兑换
                if (!IsCanGetLoard(cfg.costGoods[i])) {
                    isCanGet = false;
                }
            }
            // 循环多余的消耗
            for (; i < nCostList.Count; ++i) {
                nCostList[i].gameObject.SetActive(false);
            }
            if (nWillCommonItem == null) {
                nWillCommonItem = ManagerTemplate<UIManager>.instance.createItemSlot(nicopos, UIManager.ObjectType.OT_ITEM);
            }
            // Only the first goods entry of the first compose group is shown as the result.
            nWillCommonItem.UpdateSlotWithNum(cfg.composeGoods[0].goodsList[0].id, Vector3.zero, cfg.composeGoods[0].goodsList[0].num);
            nWillNameLabel.text = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.composeGoods[0].goodsList[0].id).name;
            // Places the result slot's parent one itemWidth to the right of the last cost item,
            // keeping that item's y and z.
            nWillCommonItem.transform.parent.transform.localPosition = new Vector3(
                nCostList[cfg.costGoods.Count - 1].transform.localPosition.x + itemWidth,
                nCostList[cfg.costGoods.Count - 1].transform.localPosition.y,
                nCostList[cfg.costGoods.Count - 1].transform.localPosition.z);
            nWillCommonItem.transform.localScale = nicopos.transform.localScale;
            // Shows -1 when no cost has both a nonzero amount and a known goods config.
            nWillNumLabel.text = "可兑换：" + mComposeNum.ToString();

            //设置红点 mComposeNum>0 设置可领(false不显示，true显示)
            if (mComposeNum > 0) {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint(nGetButton.hint.id, true);
            }
        }
    }

    public void SetInfo(int id, bool isOpen, bool isOver) {
        idinfo = id;
        isOpeninfo = isOpen;
        nGetButton.isEnabled = isOpen;
        nGetButton.gameObject.SetActive(!isOver);
        cfg = ManagerTemplate<NewActivityManager>.instance.GetExchangeCfg(id);
        _UpdateContent();
    }

    /// <summary>
    /// 查询当前拥有数量是否足够兑换->等比1：1
    /// </summary>
    /// <param name="cfg">兑换消耗</param>
    /// <returns></returns>
    bool IsCanGetLoard(Config.ComposeGoodsType cfg) { 
        var info = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.cfgId);
        if (info != null) {
            int packnum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.cfgId);
            if (cfg.num != 0) {
                // Keeps the smallest floor of owned over needed: owning 7 of a cost needing 2
                // gives 3, owning 5 of one needing 3 gives 1, so mComposeNum ends at 1.
                if (mComposeNum == -1 || mComposeNum > packnum / cfg.num) {
                    mComposeNum = packnum / cfg.num;
                }
            }

            // An unknown goods config returns false and leaves mComposeNum untouched.
            if (packnum >= cfg.num) {
                return true;
            }
        }
        return false;
    }

}
