/*
 * Drives the not-yet-started state of the treasure-map UI and starts a run when a button is
 * pressed. It shows remaining daily attempts, owned maps against the per-run cost, the preview
 * rewards and the double-run cost. UpdateInfo reads the level-based find-treasure config and the
 * latest server response from the activity manager, and caches whether the double cost can be
 * paid. HandleStartTreasure uses the same config and response to decide whether to send the start
 * request, open the material source panel, or point to VIP. TreasureMapView controls its
 * visibility and refreshes.
 */
using System;

using UnityEngine;

using NetProtocol;
using Config;
using PrireLin.Managers;

public class TreasureMapNotOpened : MonoBehaviour {
    private UIButton _btnOpen;
    private UIButton _btnDoubleOpen;
    private UIButton _btnAdd;
    private PhalanxBox _phxBoxGoods;
    private UILabel _txtRemainTimes;
    private UILabel _txtRemainMaps;
    private UISprite _imgDoubleCostIcon;
    private UILabel _txtDoubleCost;
    /// <summary>
    /// Set by UpdateInfo and read by OnClickDoubleOpen, so it reflects the balances at the last
    /// refresh.
    /// </summary>
    private bool _doubleCostEnough;

    private void Awake() {
        _InitReference();
        _InitListener();
    }

    private void _InitReference() {
        _btnOpen = UIUtil.GetChildByName<UIButton>(gameObject, "btnOpen");
        _btnDoubleOpen = UIUtil.GetChildByName<UIButton>(gameObject, "btnDoubleOpen");
        _phxBoxGoods = UIUtil.GetChildByName<PhalanxBox>(gameObject, "phxBoxGoods");
        _txtRemainMaps = UIUtil.GetChildByName<UILabel>(gameObject, "txtRemainMaps");
        _txtRemainTimes = UIUtil.GetChildByName<UILabel>(gameObject, "txtRemainTimes");
        _imgDoubleCostIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgDoubleCostIcon");
        _txtDoubleCost = UIUtil.GetChildByName<UILabel>(gameObject, "txtDoubleCost");
    }

    private void _InitListener() {
        _btnOpen.onClick.Add(new EventDelegate(_OnClickBtnOpen));
        _btnDoubleOpen.onClick.Add(new EventDelegate(OnClickDoubleOpen));
    }

    /// <summary>
    /// 跳转到充值面板
    /// </summary>
    /// <param name="content"></param>
    private void _JumpToRechargePanel(string content) {
        JumpVIPPanel.Show(content,null);
    }

    private void _OnClickBtnAdd() {
        _JumpToRechargePanel("是否跳转到充值界面？");
    }

    public void ShowMaterialOutPut() {
        UISprite toItem = UIUtil.FindFromChild<UISprite>(gameObject, "RemainMaps/ImgMapIcon");
        if (null != toItem) {
            // The map icon's sprite name is used as the item id.
            int itemId = System.Convert.ToInt32(toItem.spriteName); //物品ID
            // The activity panel path and the TreasureMap activity id are passed as close
            // parameters to the material source panel.
            CloseParam close = new CloseParam();
            close.name = "UI/Prefab/ExcitingAct/ExcitingActPanel";
            close.funEx = ((int)NewActivityManager.ExcitingAct.TreasureMap).ToString();
            TipsManager.ShowMaterialOutPutPanel(itemId, close);
        }  
    }

    private void _OnClickBtnOpen() {
        HandleStartTreasure((int)UseDouble.NotUsed);
    }

    private void OnClickDoubleOpen() {
        if (!_doubleCostEnough) {
            TipsManager.ShowTip("双倍消耗不足");
            return;
        }
        HandleStartTreasure((int)UseDouble.Used);
    }

    private void HandleStartTreasure(int isDouble) {
        CfgFindTreasure cfg = ManagerTemplate<NewActivityManager>.instance.GetCfgFindTreasure(PlayerManager.me.lv);
        // If none of the cost item is owned, the material source panel opens instead of a run
        // starting.
        int ownNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.cost.type);
        if (ownNum <= 0) {
            ShowMaterialOutPut();
            return;
        }
        FindTreasureResp tmp = ManagerTemplate<NewActivityManager>.instance.findTreasureResp;
        int canMaxTimes = cfg.times + ManagerTemplate<NewActivityManager>.instance.GetFindTreasureVipExtraTimes();
        // A run can start when there is no response yet, or when no run is in progress (current is
        // 0) and used attempts are below the base plus VIP extra. For example, base 3 plus 2 VIP
        // allows 5.
        if (tmp == null || (tmp.current == 0 && tmp.times < canMaxTimes)) {
            // 开始寻宝
            int msgId = 13382;
            StartFindTreasureReq msg = new StartFindTreasureReq();
            // Byte flag taken from the UseDouble enum value passed in.
            msg.is_double = (byte)isDouble;
            ProtocolManager.Send(msgId, msg);
        } else if (tmp.times >= canMaxTimes) {
            if (PlayerManager.me.vip < VipManager.VIP_MAX_LV) {
                JumpVIPPanel.Show("VIP等级不足，\n是否跳转到VIP特权界面", null);
            } else {
                // 今日寻宝次数已达上限
                TipsManager.ShowTip(5226);
            }
        }
    }

    public void UpdateInfo() {
        CfgFindTreasure cfgFindTreasure = ManagerTemplate<NewActivityManager>.instance.GetCfgFindTreasure(PlayerManager.me.lv);
        if (cfgFindTreasure == null) return;
        int curTimes = 0;
        int totalTime = cfgFindTreasure.times;
        int vipExtraTimes = ManagerTemplate<NewActivityManager>.instance.GetFindTreasureVipExtraTimes();
        if (ManagerTemplate<NewActivityManager>.instance.findTreasureResp != null) {
            curTimes = ManagerTemplate<NewActivityManager>.instance.findTreasureResp.times;
        }
        // Remaining attempts are base plus VIP extra minus used; with 3 base, 2 extra and 1 used,
        // it reads 4/5.
        _txtRemainTimes.text = "剩余次数：" + (totalTime + vipExtraTimes - curTimes) + "/" + (totalTime + vipExtraTimes);
        int num = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfgFindTreasure.cost.type);
        _txtRemainMaps.text = num + "/" + cfgFindTreasure.cost.num;

        if (cfgFindTreasure.rewardShow != null) {
            int count = cfgFindTreasure.rewardShow.Count;
            // One row holds every preview reward; each grid item contains a ClonePrefab whose
            // instance is the item slot.
            _phxBoxGoods.Reset(1, count, count);
            for (int i = 0; i < count; i++) {
                ClonePrefab slot = _phxBoxGoods.items[i].GetComponentInChildren<ClonePrefab>();
                if (null != slot) {
                    (slot.instance as CommonItemSlot).UpdateSlot(cfgFindTreasure.rewardShow[i].type, null, true);
                }
            }
        } else {
            // With no preview rewards configured, the grid is cleared.
            _phxBoxGoods.Reset(0, 0, 0);
        }

        TreasureCurrency cost = null;
        _doubleCostEnough = false;
        // Picks the first currency option whose cost is strictly below the player's balance. If
        // none qualifies, cost is left at the last option and is shown in red.
        for (int i = 0; i < cfgFindTreasure.doubleCost.Count; i++) {
            cost = cfgFindTreasure.doubleCost[i];
            if (cost.value < ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(cost.currency)) {
                _doubleCostEnough = true;
                break;
            }
        }
        if (cost != null) {
            _imgDoubleCostIcon.spriteName = CurrencyUtil.P2G(cost.currency).ToString();
            _txtDoubleCost.text = (!_doubleCostEnough ? "[ff4545]" : "[44fd6c]") + cost.value;
        }
    }

    /// <summary>
    /// Returns whether curTimes is below the base attempts plus VIP extra; without a config, only
    /// the VIP extra counts.
    /// </summary>
    public bool CheckTimes(int curTimes) {
        int vipExtraTimes = ManagerTemplate<NewActivityManager>.instance.GetFindTreasureVipExtraTimes();
        CfgFindTreasure cfg = ManagerTemplate<NewActivityManager>.instance.GetCfgFindTreasure(PlayerManager.me.lv);
        if (cfg != null) {
            vipExtraTimes += cfg.times;
        }
        Boolean ret = curTimes < vipExtraTimes;
        return ret;
    }
}
