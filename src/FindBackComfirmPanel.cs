/*
 * Shows a confirmation dialog for buying back missed rewards with coin or gold, either for one
 * module or for every module at once. A caller opens the panel through UIManager and then calls
 * SetData, which stores the view type and config, works out the price into curSpent and rebuilds
 * the reward grid. OnClickOK later reads those same fields to check funds and VIP, sends one
 * find-back request per module, and closes the panel. The grid reuses clone objects in items, with
 * needCount as the running slot index that ClearGrid resets. The panel also closes itself when the
 * CLOSE_FIND_RESCOURE_PANEL event fires.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class FindBackComfirmPanel : MonoBehaviour
{
    public UILabel txtInfo;
    public UISprite iconSP;
    public UILabel txtCount;
    public UIGrid gridList;
    public UIButton btnOK;
    public UIButton btnCancel;
    public GameObject itemTemplate;
    public UIPanel panel;
    /// <summary>
    /// coin and gold act on the single module passed to SetData; coinAll and goldAll act on every
    /// module in the find-back table.
    /// </summary>
    public enum ViewType
    {
        coin =0,
        gold,
        coinAll,
        goldAll
    }

    ViewType curType;
    Config.CfgFindBack curCfgData;
    /// <summary>
    /// Price of the current view: the one module's coin or gold amount, or the sum over all
    /// modules. OnClickOK compares it with the player's balance.
    /// </summary>
    int curSpent;
    /// <summary>
    /// Clone pool for reward slots; entries are reused by index and not destroyed here.
    /// </summary>
    List<GameObject>items = new List<GameObject>();
    /// <summary>
    /// Index of the last slot handed out by GetItemView; ClearGrid sets it to -1 so the first
    /// increment yields slot 0.
    /// </summary>
    int needCount;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick = OnClickOK;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick = OnClickCancel;
    }

    void OnEnable()
    {
        // Listens only while enabled; ResourceFindView raises this event in its OnDisable, so
        // hiding that view also closes this dialog.
        EventManager.instance.AddEventListener(EventManager.instance, "CLOSE_FIND_RESCOURE_PANEL", onCloseFindResourcePanel);

        // Puts the panel back at the origin and sets the vertical clip offset to 0, so each
        // opening starts at the top of the list.
        panel.transform.localPosition = UnityEngine.Vector3.zero;
        panel.clipOffset = new UnityEngine.Vector2(panel.clipOffset.x, 0);

    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "CLOSE_FIND_RESCOURE_PANEL", onCloseFindResourcePanel);
    }

    void onCloseFindResourcePanel(params object[] args)
    {
        OnClickCancel(this.gameObject);
    }

    private void OnClickOK(GameObject go)
    {
        // Fund check comes first. Coin views compare coin alone, while gold views compare gold
        // plus bound gold combined. Example: gold 30 and bind_gold 50 against curSpent 100 gives
        // 80 < 100, so the tip shows and the charge jump opens instead of sending anything.
        if (ViewType.coin == curType || curType == ViewType.coinAll)
        {
            if (PlayerManager.me.coin < curSpent)
            {
                TipsManager.ShowTip(260);
                return ;
            }
        }
        else
        {
            long goldSum = PlayerManager.me.gold + PlayerManager.me.bind_gold;
            if (goldSum < curSpent)
            {
                TipsManager.ShowTip(232);
                CloseParam param = new CloseParam();
                param.name = "UI/Prefab/DailyActivity/DailyActivityPanel";
                param.funEx = "3";
                JumpChargePanel.Show(param);
                return;
            }
        }

		// Single views send one request for curCfgData.module, with request type 1 for coin and 2
		// for gold.
		if (ViewType.coin == curType || curType == ViewType.gold)
        {
            if (isVipEnough(curType))
            {
                NetProtocol.PlayerRewardFindBackReq req = new NetProtocol.PlayerRewardFindBackReq();
                req.id = (byte) curCfgData.module;
                req.type = (byte) ((ViewType.coin == curType) ? 1 : 2);
                ProtocolManager.instance.SendMessage(CommandCode.PLAYER_REWARD_FIND_BACK_REQ, req);
            }
            else
            {
                TipsManager.ShowTip(542);
            }
        }
        else
        {
            // Aggregate views send one request per table entry and skip the offline module. The
            // VIP check runs for each entry, so a failed check shows the tip once per module.
            List<Config.CfgFindBack> findBackCfg = NewActivityManager.instance.nFindBackTbl.data;
            foreach (Config.CfgFindBack cfg in findBackCfg)
            {
                if (cfg.module == Config.ConfigGroup.FIND_BACK_MODULE_OFF_LINE)
                {}
                else if (isVipEnough(curType))
                {
                    NetProtocol.PlayerRewardFindBackReq req = new NetProtocol.PlayerRewardFindBackReq();
                    req.id = (byte)cfg.module;
                    req.type = (byte)((curType == ViewType.coinAll) ? 1 : 2);
                    ProtocolManager.instance.SendMessage(CommandCode.PLAYER_REWARD_FIND_BACK_REQ, req);
                }
                else
                {
                    TipsManager.ShowTip(542);
                }
            }
        }
        // Reached after every send path, including VIP failures, so the dialog closes either way;
        // SetData shows the OK button again.
        btnOK.gameObject.SetActive(false);
        OnClickCancel(null);
    }

    /// <summary>
    /// Coin views never need VIP. Gold views need the find-back privilege value to be present and
    /// not the string "0"; any other value passes.
    /// </summary>
    bool isVipEnough(ViewType type)
    {
        bool ret = false;
        if (type == ViewType.coin || type == ViewType.coinAll)
        {
            return true;
        }
        string value =VipManager.instance.GetVipPrivilege((int)Const.VipId.VIP_FIND_BACK_TIME);
        if (!string.IsNullOrEmpty(value) && "0" != value)
        {
            ret = true;
        }
        return ret;
    }

    void OnClickCancel(GameObject go)
    {
        UIManager.instance.CloseUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL, true);
    }

    /// <summary>
    /// OnClickOK relies on curType, curCfgData and curSpent set here, so this must run after the
    /// panel is shown and before OK is pressed. The reward lookup runs before the type branch. If
    /// cfgData.module has no reward entry, even the aggregate views return early and keep their old
    /// labels and curSpent.
    /// </summary>
    public void SetData(ViewType type, Config.CfgFindBack cfgData)
    {
        curType = type;
        curCfgData = cfgData;
        btnOK.gameObject.SetActive(true);
        NetProtocol.IdReward reward = NewActivityManager.instance.GetFindBackInfoById(cfgData.module);
        if (reward == null)
        {
            return;;
        }
        if (ViewType.coin == type)
        {
            txtInfo.text = cfgData.btn1R;
            txtCount.text = reward.coin.ToString();
            curSpent = reward.coin;
            iconSP.spriteName = ItemManager.instance.GetGoodsCfg(299990).panelResId;

            // The single-module grid scales each reward by this module's first coin rate.
            ReBuildGrid(cfgData.module, cfgData.coinRate[0].rate);
        }
        else if (type == ViewType.gold)
        {
            txtInfo.text = cfgData.btn2R;
            txtCount.text = reward.gold.ToString();
            curSpent = reward.gold;
            iconSP.spriteName = ItemManager.instance.GetGoodsCfg(299993).panelResId;

            ReBuildGrid(cfgData.module, cfgData.goldRate[0].rate);
        }
        else if (type == ViewType.coinAll)
        {
            txtInfo.text = cfgData.btn3R;
            // The aggregate price is the summed string parsed back to an int. The grid gets module
            // -1 to merge all modules and 1 to pick coin rates.
            curSpent = int.Parse(GetCoinAll());
            txtCount.text = curSpent.ToString();
            iconSP.spriteName = ItemManager.instance.GetGoodsCfg(299990).panelResId;
            ReBuildGrid(-1, 1);
        }
        else if (type == ViewType.goldAll)
        {
            txtInfo.text = cfgData.btn4R;
            curSpent = int.Parse(GetGoldAll());
            txtCount.text = curSpent.ToString();
            iconSP.spriteName = ItemManager.instance.GetGoodsCfg(299993).panelResId;
            // 2 selects gold rates in GetCfgDataByType.
            ReBuildGrid(-1, 2);
        }
    }

    /// <summary>
    /// Sums gold over reward entries that have a nonzero id and at least one remaining time.
    /// Example: entries (id 0, gold 40), (id 3, times 2, gold 100) and (id 5, times 0, gold 70)
    /// give 100.
    /// </summary>
    string GetGoldAll()
    {
        int goldSum = 0;

        NetProtocol.IdReward[] idRewards = NewActivityManager.instance.findBackInfoResp.id_reward;
        foreach (NetProtocol.IdReward cfg in idRewards)
        {
            if (cfg.id == 0 || cfg.times <= 0)
            {
                continue;
            }
            goldSum += cfg.gold;
            Config.CfgFindBack cfgFind = NewActivityManager.instance.nFindBackTbl.data.Find(e => e.module == cfg.id);
        }

        return goldSum.ToString();
    }

    /// <summary>
    /// Uses the same filter as GetGoldAll but sums coin instead.
    /// </summary>
    string GetCoinAll()
    {
        int coinSum = 0;

        NetProtocol.IdReward[] idRewards = NewActivityManager.instance.findBackInfoResp.id_reward;
        foreach (NetProtocol.IdReward cfg in idRewards)
        { 
            if (cfg.id == 0 || cfg.times <= 0)
            {
                continue;
            }
            coinSum += cfg.coin;
            Config.CfgFindBack cfgFind = NewActivityManager.instance.nFindBackTbl.data.Find(e => e.module == cfg.id);
        }

        return coinSum.ToString();
    }

    /// <summary>
    /// A module of 0 or more shows that module's rewards scaled by rate. A negative module merges
    /// every eligible module. In that case rate is the cost type, and each module's amounts are
    /// scaled by its own rate before being added up by type. The merged list is then shown with
    /// factor 1.
    /// </summary>
    void ReBuildGrid(int module, int rate)
    {
        ClearGrid();
        if (module >= 0)
        {
            NetProtocol.IdReward idReward = NewActivityManager.instance.GetFindBackInfoById(module);
            CreateResourceItem(new List<NetProtocol.CurTypeNum>(idReward.curs), new List<NetProtocol.FindBackTypeNumIsBind>(idReward.goods), rate);
        }
        else
        {

            NetProtocol.IdReward[] idRewards = NewActivityManager.instance.findBackInfoResp.id_reward;
            Dictionary<int, NetProtocol.CurTypeNum> cursDic = new Dictionary<int, NetProtocol.CurTypeNum>();
            Dictionary<int, NetProtocol.FindBackTypeNumIsBind> goodsDic = new Dictionary<int, NetProtocol.FindBackTypeNumIsBind>();
            foreach (NetProtocol.IdReward cfg in idRewards)
            {
                if (cfg.id == 0 || cfg.times <= 0)
                {
                    continue;
                }
                foreach (NetProtocol.CurTypeNum curss in cfg.curs)
                {
                    if (cursDic.ContainsKey(curss.type))
                    {
                        // Example with coin rates: module A gives 10 of type 5 at rate 2 and
                        // module B gives 3 of type 5 at rate 4. The merged entry holds 10*2 + 3*4
                        // = 32.
                        cursDic[curss.type].num += (curss.num * GetCfgDataByType(cfg.id, rate));
                    }
                    else
                    {
                        // A new object is created for the first occurrence of a type, so later
                        // additions change only this merged object and not the protocol data.
                        NetProtocol.CurTypeNum mergedCurrency = new NetProtocol.CurTypeNum();
                        mergedCurrency.num = curss.num * GetCfgDataByType(cfg.id, rate);
                        mergedCurrency.type = curss.type;
                        cursDic.Add(curss.type, mergedCurrency);
                    }
                }
                foreach (NetProtocol.FindBackTypeNumIsBind goods in cfg.goods)
                {
                    if (goodsDic.ContainsKey(goods.type))
                    {
                        goodsDic[goods.type].num += (goods.num * GetCfgDataByType(cfg.id, rate));
                    }
                    else
                    {
                        NetProtocol.FindBackTypeNumIsBind mergedGoods = new NetProtocol.FindBackTypeNumIsBind();
                        mergedGoods.num = goods.num * GetCfgDataByType(cfg.id, rate);
                        mergedGoods.type = goods.type;
                        // A merged goods entry keeps the bind flag of the first module that listed
                        // that type.
                        mergedGoods.is_bind = goods.is_bind;
                        goodsDic.Add(goods.type, mergedGoods);
                    }
                }
            }
            CreateResourceItem(new List<NetProtocol.CurTypeNum>(cursDic.Values), new List<NetProtocol.FindBackTypeNumIsBind>(goodsDic.Values), 1);
        }
        gridList.Reposition();
        // The template stays hidden so only clones appear in the grid.
        itemTemplate.SetActive(false);
    }

    /// <summary>
    /// Finds the table entry whose module equals type. costType 2 returns its first gold rate, and
    /// any other value returns its first coin rate.
    /// </summary>
    int GetCfgDataByType(int type, int costType)
    {
        Config.CfgFindBack cfgData = NewActivityManager.instance.nFindBackTbl.data.Find(e => e.module == type);
        if (costType == 2)
        {
            return cfgData.goldRate[0].rate;
        }
        return cfgData.coinRate[0].rate;
    }

    /// <summary>
    /// Currencies take slots first, then goods. Each one advances needCount, so consecutive items
    /// fill consecutive slots, and every amount is multiplied by rate.
    /// </summary>
    void CreateResourceItem(List<NetProtocol.CurTypeNum> curs, List<NetProtocol.FindBackTypeNumIsBind> goods, int rate)
    {
        GameObject cloneObj = null;
        foreach (NetProtocol.CurTypeNum curType in curs)
        {
            needCount++;
            cloneObj = GetItemView();

            CommonItem item = new CommonItem(curType.type, curType.num * rate);
            cloneObj.GetComponent<ClonePrefab>().instance.GetComponent<CommonItemSlot>().UpdateCommonItemSlot(item, CommonItemSlot.ShowLevelType.strength);
        }

        foreach (NetProtocol.FindBackTypeNumIsBind goodsTmp in goods)
        {
            needCount++;
            cloneObj = GetItemView();

            CommonItem item = new CommonItem(goodsTmp.type, (int)(goodsTmp.num * rate));
            cloneObj.GetComponent<ClonePrefab>().instance.GetComponent<CommonItemSlot>().UpdateCommonItemSlot(item, CommonItemSlot.ShowLevelType.strength);
        }
    }

    /// <summary>
    /// Returns the slot at needCount, cloning the template under its parent when the pool is not
    /// yet long enough. Example: after ClearGrid and one increment needCount is 0; with an empty
    /// pool a clone is made and becomes items[0].
    /// </summary>
    GameObject GetItemView()
    {
        GameObject obj = null;
        if (items.Count <= needCount)
        {
            obj = Instantiate(itemTemplate);
            NGUITools.AddChild(itemTemplate.transform.parent.gameObject, obj, false);
            items.Add(obj);

        }
        else
        {
            obj = items[needCount];
        }
        obj.gameObject.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Deactivates every ResourceItem found under the grid, then resets the slot index so the next
    /// rebuild starts from the first pooled clone.
    /// </summary>
    void ClearGrid() 
    {
        ResourceItem[] itemsTmp = gridList.GetComponentsInChildren <ResourceItem>();
        for (int i = itemsTmp.Length - 1; i >= 0; --i)
        {
            if (itemsTmp[i] != null)
            {
                itemsTmp[i].gameObject.SetActive(false);
            }
        }
        needCount=-1;
    }
}
