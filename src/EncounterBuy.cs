/*
 * A purchase panel for energy, bought with bound gold or gold. OnEnable loads the price tier for
 * the next purchase of the day, builds the currency toggles from that tier, picks a default
 * currency and shows the first total. The add and subtract buttons, the input field and the
 * currency toggles keep mTotle, oneprice and nSumCost in step, and each recolours the total red
 * when the chosen balance can't cover it. OnClickbtnBuy checks the balance for the selected
 * toggle, then either sends the buy request and closes the panel or shows a tip and may open the
 * recharge panel.
 */
using UnityEngine;
using Config;
using NetProtocol;
using PureMVC.Patterns;

public class EncounterBuy : Panel
{
    public UIButton nAdd;
    public UIButton nSub;
    public UIButton nBuy;
    public UIButton nClose;
    public UILabel nSumPrice;
    public UIInput nInput;
    public UISprite nLeftbg;
    public UISprite nRightbg;
    public UIToggle nBlend;
    public UIToggle nGold;
    public UILabel nBlendCost;
    public UILabel nGoldCost;
    public UILabel nValueBuyLabel;
    public GameObject nObjGold;
    public GameObject nObjBlind;
    public UIGrid nMoneyGrid;

    /// <summary>
    /// Quantity chosen, kept between 1 and EnenyAll - mCurEng; mCurEng is reset to 0 on every
    /// enable, so the usual range is 1 to 5.
    /// </summary>
    private int mTotle = 1;
    private int mCurEng = 0;

    private bool isFirst = true;

    private byte mTodayBuyTimes = 0;    //今天已购买次数。

    /// <summary>
    /// 0 means bound gold and 1 means gold; it is sent as the request type.
    /// </summary>
    private int mCostType;
    /// <summary>
    /// Per-unit costs from the tier's price list, with -1 meaning that currency is not offered;
    /// every toggle branch checks for -1 before using them.
    /// </summary>
    private int blindcost = -1;
    private int goldcost = -1;

    private Config.CfgadventureTbl cfgadv = null;
    private Config.EnergyBuy cfgbuy = null;
    private int EnenyAll = 5;

    /// <summary>
    /// Unit price of the selected currency; nSumCost is always mTotle * oneprice, e.g. 3 units at
    /// 20 gives 60.
    /// </summary>
    private int oneprice = 0;
    private int nSumCost = 0;
    void Awake()
    {
        Pool.GetComponent<UIEventListener>(nAdd).onClick = OnClickbtnAdd;
        Pool.GetComponent<UIEventListener>(nSub).onClick = OnClickbtnSub;
        Pool.GetComponent<UIEventListener>(nBuy).onClick = OnClickbtnBuy;
        Pool.GetComponent<UIEventListener>(nClose).onClick = OnClickbtnClose;

        EventDelegate.Add(nBlend.onChange, OnClickCurrcyToggle);
        EventDelegate.Add(nGold.onChange, OnClickCurrcyToggle);

        // Cached once per component lifetime from the dungeon manager.
        cfgadv = ManagerTemplate<DungeonsManager>.instance._nEncounterTbl;
    }

    void OnEnable()
    {
        mTotle = 1;
        nInput.label.text = "1";
        mCurEng = 0;

        // The tier is keyed by purchases made today plus one, so with mTodayBuyTimes at 0 tier 1
        // is read; it must load before CreateToggleItem, which reads cfgbuy.price.
        cfgbuy = ManagerTemplate<DungeonsManager>.instance.GetEnergyBuyCfg((byte)(mTodayBuyTimes + 1));
        CreateToggleItem();
        string nco = "[ffffff]";
        // Default currency order: bound gold if it covers one unit, then gold if it covers one
        // unit, then gold shown in red, then bound gold shown in red. The check is against a
        // single unit because mTotle was just reset to 1.
        if (PlayerManager.me.bind_gold >= blindcost && blindcost!= -1)
        {
            mCostType = 0;
            nBlend.startsActive = true;
            oneprice = blindcost;
        }
        else if (PlayerManager.me.gold >= goldcost && goldcost != -1)
        {
            mCostType = 1;
            nGold.startsActive = true;
            oneprice = goldcost;
        }
        else if (goldcost != -1)
        {
            mCostType = 1;
            nGold.startsActive = true;
            nco = "[ff0000]";
            oneprice = goldcost;
        }
        else if (blindcost != -1)
        {
            mCostType = 0;
            nBlend.startsActive = true;
            nco = "[ff0000]";
            oneprice = blindcost;
        }

        // The quantity in this label comes from cfgbuy.value, not from mTotle.
        nValueBuyLabel.text = "花费[44fd6c]" + oneprice.ToString() + "[-]钻石购买[44fd6c]" + (cfgbuy.value).ToString() + "[-]点精力\n\n(今日已购买" + mTodayBuyTimes.ToString() + "次)";

        nSumCost = mTotle * oneprice;
        nSumPrice.text = "总价：" + nco + nSumCost.ToString() + "[-]";

        // With the quantity at 1, only increasing is possible.
        nAdd.isEnabled = true;
        nSub.isEnabled = false;
    }

    /// <summary>
    /// Runs on change from either toggle; whichever active toggle has a real price sets mCostType
    /// and oneprice, and the total is recomputed with the new price.
    /// </summary>
    void OnClickCurrcyToggle()
    {
        if (nBlend.value && blindcost != -1)
        {
            mCostType = 0;
            oneprice = blindcost;
        }
        if (nGold.value && goldcost != -1)
        {
            mCostType = 1;
            oneprice = goldcost;
        }
        string nco = UpdateColor();
        nSumCost = mTotle * oneprice;
        nSumPrice.text = "总价：" + nco + nSumCost.ToString() + "[-]";

    }

    /// <summary>
    /// Raises the quantity by one while it stays within EnenyAll, then recomputes the total.
    /// </summary>
    void OnClickbtnAdd(GameObject go)
    {
        // Adds one only below the cap, then disables Add once the cap is reached, so a click at
        // the cap changes nothing but the display refresh.
        if (mTotle + mCurEng < EnenyAll)
        {
            mTotle++;
            nInput.label.text = mTotle.ToString();
            nSub.isEnabled = true;
        }
        if (mTotle + mCurEng >= EnenyAll)
        {
            nAdd.isEnabled = false;
        }
        string nco =  UpdateColor();
        nSumCost = mTotle * oneprice;
        nSumPrice.text = "总价：" + nco + nSumCost.ToString() + "[-]";
    }

    void OnClickbtnSub(GameObject go)
    {
        // Subtracts one while above 1; at 1 Subtract is disabled and the quantity never drops
        // below 1.
        if (mTotle > 1)
        {
            mTotle--;
            nInput.label.text = mTotle.ToString();
            nAdd.isEnabled = true;
        }
        if (mTotle == 1)
        {
            nSub.isEnabled = false;
        }
        string nco = UpdateColor();
        nSumCost = mTotle * oneprice;
        nSumPrice.text = "总价：" + nco + nSumCost.ToString() + "[-]";
    }

    /// <summary>
    /// Only the selected toggle with a real price is checked. If neither applies, the method does
    /// nothing.
    /// </summary>
    void OnClickbtnBuy(GameObject go)
    {
        if (nBlend.value && blindcost != -1)
        {
            // Compares the whole total, mTotle * oneprice, with the bound gold balance. The
            // request carries the cost type and the tier's value, and the panel closes right after
            // sending.
            if (PlayerManager.me.bind_gold >= nSumCost)
            {
                AdventureBuyEnergyReq nreq = new AdventureBuyEnergyReq();
                nreq.type = (short)mCostType;
                nreq.num = (short)cfgbuy.value;
                Facade.Instance.SendNotification(DungeonsCommand.NAME, nreq, "ENCOUNTER_BUY_REQ");
                ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
            }
            else
            {

                TipsManager.ShowTip("很遗憾，您的绑定钻石不足!");
                // Short on bound gold opens the recharge panel only when gold also can't cover the
                // total; otherwise only the tip is shown.
                if (PlayerManager.me.gold < nSumCost)
                {
                    CloseParam nClo = new CloseParam();
                    nClo.name = "UI/Prefab/Dungeons/FloorPanel";
                    nClo.funEx = "3";
                    JumpChargePanel.Show(nClo);
                }
                return;
            }
            
        }
        else if (nGold.value && goldcost!=-1)
        {
            if (PlayerManager.me.gold >= nSumCost)
            {
                AdventureBuyEnergyReq nreq = new AdventureBuyEnergyReq();
                nreq.type = (short)mCostType;
                nreq.num = (short)cfgbuy.value;
                Facade.Instance.SendNotification(DungeonsCommand.NAME, nreq, "ENCOUNTER_BUY_REQ");

                ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
            }
            else
            {

                TipsManager.ShowTip(232);

                // The recharge panel is given the floor panel path and "3" as its return target.
                CloseParam nClo = new CloseParam();
                nClo.name = "UI/Prefab/Dungeons/FloorPanel";
                nClo.funEx = "3";
                JumpChargePanel.Show(nClo);
                return;
            }
           
        }

    }

    void OnClickbtnClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }


    /// <summary>
    /// Public handler for the input field. Empty, "0" or "-" become "1" before parsing, negatives
    /// become 1, and anything above the cap is clamped. For example, "9" with EnenyAll 5 and
    /// mCurEng 0 becomes 5. It then refreshes the total and the button states.
    /// </summary>
    public void ChangeTotle()
    {
        if (nInput.value == string.Empty ||nInput.value=="0" || nInput.value == "-" )
        {
            nInput.value = "1";
        }

        mTotle = int.Parse(nInput.value);
        if (mTotle < 0)
        {
            mTotle = 1;
            nInput.value = "1";
        }

        if (mTotle + mCurEng > EnenyAll)
        {
            mTotle = EnenyAll - mCurEng;
            nInput.value = mTotle.ToString();
        }

        string nco = UpdateColor();
        nSumCost = mTotle * oneprice;
        nSumPrice.text = "总价：" + nco + nSumCost.ToString() + "[-]";
        UpdateBt(mTotle);
    }

    /// <summary>
    /// Enables Add only while num + mCurEng is below EnenyAll and Subtract only while num is above
    /// 1; e.g. num 5 gives Add off and Subtract on.
    /// </summary>
    void UpdateBt(int num)
    {
        if (num + mCurEng >= EnenyAll)
        {
            nAdd.isEnabled = false;
        }
        else
        {
            nAdd.isEnabled = true;
        }

        if (num <= 1)
        {
            nSub.isEnabled = false;
        }
        else
        {
            nSub.isEnabled = true;
        }
    }

    /// <summary>
    /// Returns the NGUI colour tag for the total: red when the selected balance is below mTotle
    /// times its unit cost, otherwise white. As a side effect it also resyncs oneprice to the
    /// selected currency; with no valid toggle it returns white and leaves oneprice as it was.
    /// </summary>
    string UpdateColor()
    {
        string nCo = "[ffffff]";
        if (nBlend.value && blindcost != -1)
        {
            if (PlayerManager.me.bind_gold < mTotle * blindcost)
            {
                nCo = "[ff0000]";
            }
            else
            {
                nCo = "[ffffff]";
            }
            oneprice = blindcost;
        }
        else if (nGold.value && goldcost != -1)
        {
            if (PlayerManager.me.gold < mTotle * goldcost)
            {
                nCo = "[ff0000]";
            }
            else
            {
                nCo = "[ffffff]";
            }
            oneprice = goldcost;
        }
        return nCo;
    }


    void CreateToggleItem()
    {
        // Both toggles start hidden and each is shown only if the tier lists that currency; if a
        // currency appears twice, the last entry's cost wins.
        nObjGold.SetActive(false);
        nObjBlind.SetActive(false);
        for(int i=0; i< cfgbuy.price.Count; i++)
        {
            if(cfgbuy.price[i].valType == ConfigGroup.PLAYER_CURRENCY_GOLD)
            {
                nObjGold.SetActive(true);
                goldcost = cfgbuy.price[i].val;
                nGoldCost.text = goldcost.ToString();
            }
            else if (cfgbuy.price[i].valType == ConfigGroup.PLAYER_CURRENCY_BIND_GOLD)
            {
                nObjBlind.SetActive(true);
                blindcost = cfgbuy.price[i].val;
                nBlendCost.text = blindcost.ToString();
            }
        }
        // The grid is re-laid out so the visible toggles close up any gap left by a hidden one.
        nMoneyGrid.Reposition();
    }

}
