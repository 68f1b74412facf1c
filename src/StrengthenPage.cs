/*
 * Drives the equipment strengthen panel. Placing an item through SetStrengthenPlace, directly or
 * after an id lookup following a purchase, success or failure, fills the star toggles, hint texts,
 * coin cost, success rate and boost cost. The computed costs are cached in cost, buster and
 * buyChanceCost. The button handlers check these against the player's money before sending
 * strengthen or buy-chance requests to CraftCommand through the facade, with the action named in
 * the notification type. Enabling the panel resets it, and the success effect is replayed by
 * switching its objects off and then on.
 */
using PrireLin.Managers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class StrengthenPage : MonoBehaviour
{
    //提升强化次数镶嵌位置
    public GameObject StrengthenHint1;
    //提供强化成功率镶嵌位置
    public UILabel Hint1Message;
    //提升强化成功率镶嵌位置
    public GameObject StrengthenHint2;
    public UILabel Hint2Message;
    //强化消耗显示镶嵌位置
    public UILabel StrengthenCostValue;
    /// <summary>
    /// Coin price of the next strengthen, set by ShowCostAndPercentage and zeroed once the item
    /// reaches 10 strengthens.
    /// </summary>
    private int cost;
    //强化次数镶嵌位置推送
    public UILabel BusterValue;
    /// <summary>
    /// Price of the boosted strengthen in the successBase currency, set alongside cost.
    /// </summary>
    private int buster;
    //强化成功率镶嵌位置
    public UILabel StrengthenPercentage;
    //强化按钮镶嵌位置
    public UIButton btnStrengthen;
    //强化推送镶嵌位置
    public UIButton btnBusterStrengthen;
    /// <summary>
    /// The item currently placed; null means the slot is empty, and SetStrengthenPlace compares
    /// against it by reference.
    /// </summary>
    private InvGameItem mStrengthenItem;

    //已经强化素材镶嵌位置
    public CraftPlace output;
    //购买机会按钮镶嵌位置
    public UIButton btnBuyChance;
    /// <summary>
    /// Price of buying an extra strengthen chance, set only by the middle branch of
    /// ShowStrenghtenHint.
    /// </summary>
    private int buyChanceCost;

    //星星列表
    public List<UIToggle> toggleStarList = new List<UIToggle>();
    //强化信息
    private Config.Strengthen mStrengthenInfo;
    //强化按钮镶嵌位置
    public UIButton btnSortWareEquip;
    //素材排序按钮镶嵌位置
    public UIButton btnSortBackpackEquip;
    //重新装换排序镶嵌位置
    public UIToggle toggleSortBackpack;
    public UIToggle toggleSortEquipment;

    //帮助按钮镶嵌位置
    public UIButton btnHelp;
    //强化帮助界面按钮镶嵌位置
    public GameObject StrengthenHelp;
    //强化帮助界面镶嵌位置
    public UIButton btnCloseHelp;
    
    public GameObject StrengthenPlace;
    
    //强化成功预览
    public GameObject strengthenSuccessEffect;

    public GameObject UIEffectPanel;

 

    //显示激活
    public int activeStartNum
    {
        get { 
            // With no item placed, 10 stars are reported; otherwise stars equal used plus
            // remaining strengthens, e.g. strengthen 3 and remain_strengthen 2 give 5.
            int starCount = 10;
            if(mStrengthenItem!=null)
            {
                starCount = mStrengthenItem.miteminfo.remain_strengthen + mStrengthenItem.miteminfo.strengthen;
            }

            return starCount;
        }
    }
    public void ResetPage()
    {
        // Clears the item and slot, hides the hints and effect, and leaves every star toggle
        // visible but unchecked.
        UIEffectPanel.SetActive(false);
        output.UpdatePlace(null);
        mStrengthenItem = null;
        StrengthenHint1.SetActive(false);
        StrengthenHint2.SetActive(false);
        foreach (UIToggle toggle in toggleStarList)
        {
            toggle.gameObject.SetActive(true);
            toggle.value = false;
        }
        StrengthenPlace.SetActive(false);
    }

    void Start()
    {   //强化按钮镶嵌位置
        // Button handlers are wired once in Start, and the two sort buttons are bound to empty
        // handlers.
        Pool.GetComponent<UIEventListener>(btnStrengthen).onClick = OnClickbtnStrengthen;
        //强化推送按钮镶嵌位置
        Pool.GetComponent<UIEventListener>(btnBusterStrengthen).onClick = OnClickbtnBusterStrengthen;
        //购买机会按钮镶嵌位置
        Pool.GetComponent<UIEventListener>(btnBuyChance).onClick = OnClickbtnBuyChance;
        //装备排序按钮镶嵌位置
        Pool.GetComponent<UIEventListener>(btnSortWareEquip).onClick = OnClickbtnSortWareEquip;
        //背包上装备排序按钮位置
        Pool.GetComponent<UIEventListener>(btnSortBackpackEquip).onClick = OnClickbtnSortBackpackEquip;
        //帮助按钮镶嵌位置
        Pool.GetComponent<UIEventListener>(btnHelp).onClick = OnClickbtnHelp;
        Pool.GetComponent<UIEventListener>(btnCloseHelp).onClick = OnClickbtnCloseHelp;
    }

    void OnClickbtnHelp(GameObject go)
    {
        StrengthenHelp.SetActive(true);
    }

    void OnClickbtnCloseHelp(GameObject go)
    {
        StrengthenHelp.SetActive(false);
    }

    void OnClickbtnSortWareEquip(GameObject go)
    {         
    }

    void OnClickbtnSortBackpackEquip(GameObject go)
    {
    }

    void OnEnable()
    {
        // A zero-delay Invoke schedules ResetPage instead of calling it inside OnEnable, so each
        // time the panel is enabled it starts empty.
        Invoke("ResetPage", 0.0f);
    }

    void OnClickbtnBuyChance(GameObject go)
    {
        // Money is checked before the item, so the price check runs even when no item is placed;
        // the tip text key is the currency type plus "_origin".
        if (buyChanceCost > ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(mStrengthenInfo.buyBase.type))
        {
            string key = mStrengthenInfo.buyBase.type + "_origin";
            string key1 = OTManager.instance.GetOT(key);
            TipsManager.ShowTip(2321, key1);
            return;
        }

        if (mStrengthenItem != null)
        {           

            NetProtocol.GoodsBuyStrengthenNumReq req = new NetProtocol.GoodsBuyStrengthenNumReq();
            req.id = mStrengthenItem.miteminfo.id;
            // The notification type string selects the buy-chance action inside CraftCommand.
            Facade.Instance.SendNotification(CraftCommand.NAME, req, "CRAFT_BUY_STRENGTHEN_CHANCE");
        }
    }
    void OnClickbtnStrengthen(GameObject go)
    {
        //金钱不足提示
        if (PlayerManager.me.coin <= cost)
        {
            string key = OTManager.instance.GetOT("bind_coin_origin");
            TipsManager.ShowTip(216, key);
            return;
        }



        if (mStrengthenItem != null)
        {            
            NetProtocol.GoodsStrengthenEquipReq req = new NetProtocol.GoodsStrengthenEquipReq();
            req.id = mStrengthenItem.miteminfo.id;
            // Status 0 asks for a normal strengthen; the boost button sends status 1 with the same
            // notification type.
            req.status = 0; //默认强化  死忘强化 1
            Facade.Instance.SendNotification(CraftCommand.NAME, req, "CRAFT_START_STRENGTHEN");
        }
    }
    void OnClickbtnBusterStrengthen(GameObject go)
    {
        //金钱不足提示
        if (PlayerManager.me.coin <= cost)
        {
            string key = OTManager.instance.GetOT("bind_coin_origin");
            TipsManager.ShowTip(216, key);
            return;
        }

        //推送金钱不足提示
        if (buster > ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(mStrengthenInfo.successBase.type))
        {
            string key = mStrengthenInfo.successBase.type + "_origin";
            string key1 = OTManager.instance.GetOT(key);           
            TipsManager.ShowTip(2321, key1);
            return;
        }

        if (mStrengthenItem != null)
        {            
            NetProtocol.GoodsStrengthenEquipReq req = new NetProtocol.GoodsStrengthenEquipReq();
            req.id = mStrengthenItem.miteminfo.id;
            req.status = 1;
            Facade.Instance.SendNotification(CraftCommand.NAME, req, "CRAFT_START_STRENGTHEN");
        }
    }

    //设置强化素材镶嵌
    public void SetStrengthenPlace(InvGameItem meterial)
    {
        // The panel refreshes only when a different object is passed. Passing null clears the
        // field but leaves the previous UI showing. The call order matters: ShowCostAndPercentage
        // runs last, so its settings of btnStrengthen and the hints win over ShowStrenghtenHint's.
        if (mStrengthenItem != meterial)
        {
            mStrengthenItem = meterial;
            if (mStrengthenItem != null)
            {
                output.UpdatePlace(mStrengthenItem);
                ShowStrenthenInfo(meterial);
                ShowStrenghtenHint(meterial); 
                ShowCostAndPercentage(meterial);
            }
        }
    }


    //显示强化信息镶嵌
    public void ShowStrenthenInfo(InvGameItem sitem)
    {
        //星星列表
        foreach (UIToggle s in toggleStarList)
        { s.value = false; s.gameObject.SetActive(false); }
        // The first activeStartNum toggles are shown, then the first strengthen toggles are
        // checked; with strengthen 3 and 2 remaining, five stars show and three are filled.
        for (int i = 0; i < activeStartNum; ++i)
            toggleStarList[i].gameObject.SetActive(true);
        for (int i = 0; i < sitem.miteminfo.strengthen; ++i)
        {
            toggleStarList[i].value = true;
        }
    }
    //显示强化提示
    public void ShowStrenghtenHint(InvGameItem equip)
    {
        // Three cases: chances remain; none remain but strengthen is below 10, so a chance can be
        // bought; or the item is capped.
        if (equip.miteminfo.remain_strengthen > 0) //强化免费次数
        {
            StrengthenHint1.SetActive(false);
            StrengthenHint2.SetActive(true);
            Hint2Message.text = OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT1", equip.miteminfo.remain_strengthen.ToString());
            btnStrengthen.isEnabled = true;
            StrengthenPlace.SetActive(true);
            
        }
         else if (equip.miteminfo.strengthen < 10 )
         {
             StrengthenHint1.SetActive(true);
             StrengthenHint2.SetActive(false);
             btnStrengthen.isEnabled = false;
             // Config is looked up for the next level (strengthen + 1) and scaled by the equipment
             // subtype ratio and the level/color ratio.
             mStrengthenInfo = ManagerTemplate<CraftManager>.instance.GetStrenthenConfig(equip.miteminfo.strengthen + 1);
             var ratio = ManagerTemplate<CraftManager>.instance.GetStrengthenRatioConfig(equip.itemcfg.subtype);
             var LVRatio = ManagerTemplate<CraftManager>.instance.GetStrengthenLVRatioConfig(equip.itemcfg.level, equip.itemcfg.color);
             float valueFloat = mStrengthenInfo.buyBase.value * ratio.ratio * LVRatio.ratio * 0.001f;
             // The price is rounded up: buyBase.value 1000 with ratios 1.2 and 1.5 gives 1800 ×
             // 0.001 = 1.8, so 2.
             buyChanceCost = (int)Math.Ceiling(valueFloat);
             var value = buyChanceCost.ToString();
             if (buyChanceCost  > 10000)
             {
                 // Prices above 10000 are shown in units of ten thousand, rounded by "f0": 18000
                 // gives 1.8, shown as 2.
                 value = (buyChanceCost * 0.0001f).ToString("f0") + OTManager.instance.GetOT("TENTHOUSAND");
             }
             var temp = "[00ff00]" + OTManager.instance.GetOT(mStrengthenInfo.buyBase.type, value) + "[-]";
            
            Hint1Message.text = OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT4", temp);
            StrengthenPlace.SetActive(false);
         }
        else //超过强化次数  显示 
        {
            StrengthenHint1.SetActive(false);
            StrengthenHint2.SetActive(true);
            Hint2Message.text = OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT2");
            StrengthenPlace.SetActive(false);
        }
    }

    public void ShowCostAndPercentage(InvGameItem equip)
    {       

           if (equip.miteminfo.strengthen < 10)
            {
                btnStrengthen.isEnabled = true;
                // Same scaling as the buy price: currencyBase × subtype ratio × level/color ratio
                // × 0.001, rounded up and cached in cost.
                mStrengthenInfo = ManagerTemplate<CraftManager>.instance.GetStrenthenConfig(equip.miteminfo.strengthen + 1);
                var ratio = ManagerTemplate<CraftManager>.instance.GetStrengthenRatioConfig(equip.itemcfg.subtype);
                var LVRatio = ManagerTemplate<CraftManager>.instance.GetStrengthenLVRatioConfig(equip.itemcfg.level, equip.itemcfg.color);

                float valueFloat = mStrengthenInfo.currencyBase * ratio.ratio * LVRatio.ratio * 0.001f;
                int valueInt = (int)Math.Ceiling(valueFloat);
                cost = valueInt;
                var value = valueInt.ToString();
                if (valueInt > System.Math.Pow(10, 4))
                {
                    // Integer division truncates here, unlike the rounded buy price: 18000 shows
                    // as 1 plus the ten-thousand suffix.
                    var temp = valueInt / (int)System.Math.Pow(10, 4);
                    value = temp.ToString() + OTManager.instance.GetOT("TENTHOUSAND");
                }
                //金钱图标显示
                StrengthenCostValue.text = OTManager.instance.GetOT("bind_coin", value);

                // chance is stored in hundredths of a percent: 5000 is shown as "50%".
                float per = mStrengthenInfo.chance / 100f;
                StrengthenPercentage.text = per.ToString() + "%";

                float valueBusterFloat = mStrengthenInfo.successBase.value * ratio.ratio * LVRatio.ratio * 0.001f;
                int valueBusterInt = (int)Math.Ceiling(valueBusterFloat);
                buster = valueBusterInt;

                var s = mStrengthenInfo.successBase.type;
                // Only the coin, gold and bind_gold types set BusterValue; any other type keeps
                // the previous text.
                switch (s)
                {
                    case "coin":
                        BusterValue.text = OTManager.instance.GetOT("coin", valueBusterInt.ToString());
                        break;
                    case "gold":
                        BusterValue.text = OTManager.instance.GetOT("gold", valueBusterInt.ToString());
                        break;
                    case "bind_gold":
                        BusterValue.text = OTManager.instance.GetOT("bind_gold", valueBusterInt.ToString());
                        break;
                }
            }
            else
            {
                // At 10 or more strengthens, the costs are zeroed and the capped hint replaces the
                // values shown.
                StrengthenCostValue.text = string.Empty;
                cost = 0;
                StrengthenPercentage.text = string.Empty;
                BusterValue.text = string.Empty;
                buster = 0;
                StrengthenHint1.SetActive(false);
                StrengthenHint2.SetActive(true);
                Hint2Message.text = OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT2");
                btnStrengthen.isEnabled = false;
            }
    }

    //购买机会后的镶嵌
    public void BroughtStrengthenChance(long ownid)
    {
        // The item is looked up again by id, and the panel only refreshes if the lookup returns a
        // different object from the one placed.
        InvGameItem equip = ManagerTemplate<ItemManager>.instance.locateItem(ownid);
        SetStrengthenPlace(equip);
    }
    //强化成功后的镶嵌
    public void StrengthenSuccess(long itemid)
    {
        InvGameItem equip = ManagerTemplate<ItemManager>.instance.locateItem(itemid);
        // Success and failure both refresh through a 0.1 s delay, unlike a purchase, which
        // refreshes at once.
        StartCoroutine(WaitUpdatePlace(equip));
    }
    //强化失败后的镶嵌
    public void StrengthenFail(long itemid)
    {
        InvGameItem equip = ManagerTemplate<ItemManager>.instance.locateItem(itemid);
        StartCoroutine(WaitUpdatePlace(equip));
    }
    IEnumerator WaitUpdatePlace(InvGameItem item)
    {
        yield return new WaitForSeconds(0.1f);
        SetStrengthenPlace(item);
    }
    //强化放入相同素材镶嵌
    public void UpdateStrengthenPlace(long ownid)
    {
        InvGameItem temp = ManagerTemplate<ItemManager>.instance.locateItem(ownid);
        SetStrengthenPlace(temp);
    }


    //播放强化成功动画
    public void PlayStrengthenSuccessAni()
    {
        // The effect objects are switched off here and back on in a later zero-delay Invoke, so
        // they are enabled again even if they were already active.
        UIEffectPanel.SetActive(false);
        strengthenSuccessEffect.SetActive(false);
        Invoke("PlaySuccessEffect", 0.0f);
    }

    public void PlaySuccessEffect()
    {
        UIEffectPanel.SetActive(true);
        strengthenSuccessEffect.SetActive(true);
    }
}
