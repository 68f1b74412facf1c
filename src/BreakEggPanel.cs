/*
 * Runs a three-egg smashing activity. Clicking an egg plays a break animation at that egg, sends a
 * BreakEggReq when the daily count allows, and locks the buttons. The BREAK_EGG_RESP reply runs
 * showRewardEffect, which floats the reward up, restores the egg and lets the buttons re-enable,
 * while BREAK_EGG_TIMES_RESP replies update usedTimes. updatePanel recomputes the descriptions,
 * daily count, cost display and button permission; it runs on enable, on backpack or currency
 * changes, and after each reply. isEffectTime and btnStatus together gate the buttons so an
 * animation in progress is not cut short.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class BreakEggPanel : Panel
{
    public UITexture egg1;
    public UITexture egg2;
    public UITexture egg3;
    public UIButton btn1;
    public UIButton btn2;
    public UIButton btn3;
    public UILabel time;

    public UILabel egg1Desc;
    public UILabel egg2Desc;
    public UILabel egg3Desc;

    public ClonePrefab mustItem1;
    public ClonePrefab mustItem2;
    public ClonePrefab mustItem3;

    public UILabel times;

    public ClonePrefab costCur;
    public ClonePrefab bagCur;

    public UIButton recharge;

    public GameObject BreakEggEffect;
    public GameObject item;
    public GameObject breakEeffect;

    private CommonItemSlot cis;
    private tk2dSpriteAnimator effectAni;

    /// <summary>
    /// Count used so far, taken from NewActivityManager on enable and from each
    /// BREAK_EGG_TIMES_RESP afterwards; nothing else here changes it.
    /// </summary>
    private int usedTimes;
    private int maxTimes;
    /// <summary>
    /// The egg hidden by PlayFun; it is shown again at the end of showRewardEffect.
    /// </summary>
    private GameObject currentReqBreak;

    protected override void _Awake()
    {

        cfgBE1 = BreakEggLogic.GetBreakEggCfg(1);
        cfgBE2 = BreakEggLogic.GetBreakEggCfg(2);
        cfgBE3 = BreakEggLogic.GetBreakEggCfg(3);

        // Each egg shows the goods chosen for the player's career from its timesGoods.
        BreakEggGoods goods = _GetMustItemGoods(cfgBE1);
        mustItem1.instance.GetComponent<CommonItemSlot>().UpdateCommonItemSlot(new CommonItem(goods.id, goods.num), CommonItemSlot.ShowLevelType.strength);
        goods = _GetMustItemGoods(cfgBE2);
        mustItem2.instance.GetComponent<CommonItemSlot>().UpdateCommonItemSlot(new CommonItem(goods.id, goods.num), CommonItemSlot.ShowLevelType.strength);
        goods = _GetMustItemGoods(cfgBE3);
        mustItem3.instance.GetComponent<CommonItemSlot>().UpdateCommonItemSlot(new CommonItem(goods.id, goods.num), CommonItemSlot.ShowLevelType.strength);
        maxTimes = BreakEggLogic.GetBreakEggMaxTime();

        Pool.GetComponent<UIEventListener>(btn1).onClick = onBtn1;
        Pool.GetComponent<UIEventListener>(btn2).onClick = onBtn2;
        Pool.GetComponent<UIEventListener>(btn3).onClick = onBtn3;
        Pool.GetComponent<UIEventListener>(recharge).onClick = goRecharge;
        
        effectAni = BreakEggEffect.GetComponent<tk2dSpriteAnimator>();
        // One shared reward slot serves every smash and stays hidden until a reward arrives.
        cis = ManagerTemplate<UIManager>.instance.createItemSlot(item, UIManager.ObjectType.OT_ITEM);
        cis.gameObject.SetActive(false);

        item.SetActive(false);
    }

    private Config.BreakEggGoods _GetMustItemGoods(Config.CfgBreakEgg egg)
    {
        // Warrior uses c100, mage c200 and taoist c300; any other career falls back to c100.
        switch (PlayerManager.me.career)
        {
            case ConfigGroup.CAREER_WARRIOR:
                return egg.timesGoods.c100;
            case ConfigGroup.CAREER_MAGE:
                return egg.timesGoods.c200;
            case ConfigGroup.CAREER_TAOIST:
                return egg.timesGoods.c300;
        }
        return egg.timesGoods.c100;
    }

    protected override void _OnEnable()
    {
        // Listeners added here are removed in _OnDisable, so a disabled panel ignores replies.
        ProtocolManager.instance.AddProtocolListent(CommandCode.BREAK_EGG_RESP, showReward);
        ProtocolManager.instance.AddProtocolListent(CommandCode.BREAK_EGG_TIMES_RESP, updateBreakEggTimes);
        EventManager.instance.AddEventListener(ManagerTemplate<ItemManager>.instance, "BACKPACK_UPDATE", updateCur);
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", updateCur);
        // Asks PlayerManager to raise UPDATE_PLAYER_INFO on this panel when gold, coin, bind coin
        // or bind gold change; the listener above routes that event to updatePanel.
        GameEventNeedNotify playerInfoUpdateNotify = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        playerInfoUpdateNotify.addIntProp(PlayerProperty.IntPropertyUpdateType.gold);
        playerInfoUpdateNotify.addIntProp(PlayerProperty.IntPropertyUpdateType.coin);
        playerInfoUpdateNotify.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_coin);
        playerInfoUpdateNotify.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_gold);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(playerInfoUpdateNotify);
        usedTimes = ManagerTemplate<NewActivityManager>.instance.breakEggUsedTimes;
        // Clearing the effect state before updatePanel means a panel closed mid-animation comes
        // back with all eggs shown and buttons usable.
        ResetEffect();
        isEffectTime = false;
        updatePanel();
    }
    protected override void _OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.BREAK_EGG_RESP, showReward);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.BREAK_EGG_TIMES_RESP, updateBreakEggTimes);
        EventManager.instance.RemoveEventListener(ManagerTemplate<ItemManager>.instance, "BACKPACK_UPDATE", updateCur);
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", updateCur);
    }

    void updateCur(params object[] args)
    {
        updatePanel();
    }
    void updateBreakEggTimes(params object[] args)
    {
        // args[1] carries the message; anything that is not a BreakEggTimesResp is ignored.
        BreakEggTimesResp resp = (args[1] as BreakEggTimesResp);
        if (resp != null)
        {
            usedTimes = resp.times;
            updatePanel();
        }
    }

    void updatePanel()
    {
        NewActivityManager nam = ManagerTemplate<NewActivityManager>.instance;
        // Without data, the time label keeps its old text and the buttons are disabled further
        // down.
        TimeActivityInfoResp data = nam.GetAllTimeActivityResp(14);
        if(data!=null)
        {
            string start = TimeManager.GetDate(data.time_act_info.start_time * 1000, true, null, null);
            string end = TimeManager.GetDate(data.time_act_info.end_time * 1000, true, null, null);
            time.text = "活动时间：" + start + " - " + end;
        }
        // Each description gets the smashes left until the next multiple of that egg's times. With
        // times 10 and 23 used, it shows 10 - 3 = 7; at 30 used it shows 10 again.
        egg1Desc.text = OTManager.instance.Format(cfgBE1.desc, (cfgBE1.times - (usedTimes % cfgBE1.times)).ToString());
        egg2Desc.text = OTManager.instance.Format(cfgBE2.desc, (cfgBE2.times - (usedTimes % cfgBE2.times)).ToString());
        egg3Desc.text = OTManager.instance.Format(cfgBE3.desc, (cfgBE3.times - (usedTimes % cfgBE3.times)).ToString());
        times.text = "每日可砸次数：" + (BreakEggLogic.GetBreakEggMaxTime() - usedTimes) + "/" + BreakEggLogic.GetBreakEggMaxTime();

        // Affordability is checked against egg 1's costs only. type ends positive when the chosen
        // entry is affordable, since it is owned minus needed plus 1.
        int type = 0;
        for (int i = 0; i < cfgBE1.goods.Count; i++)
        {
            BreakEggCostGoods temp = cfgBE1.goods[i];
            int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(temp.id) - temp.num;
            // The first goods entry always sets type, and later entries overwrite it only when
            // affordable; with no break, the last affordable entry wins. Any goods cost hides the
            // currency display.
            if (i == 0 || count >= 0)
            {
                type = count + 1;
                Goodscfg goodsInfo = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(temp.id);
                costCur.SetActive(false);
            }
        }

        // Currencies are tried only when no goods entry is affordable or the goods list is empty.
        // A gold cost of 100 with 250 owned gives count 150 and type 151, shows the 100 gold cost
        // and stops at that entry.
        if (type <= 0)
        {
            for (int i = 0; i < cfgBE1.values.Count; i++)
            {
                BreakEggValues temp = cfgBE1.values[i];
                int count = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(temp.type) - temp.num;
                if (i == 0 || count >= 0)
                {
                    type = count + 1;
                    costCur.SetActive(true);
                    costCur.GetObject<CurrencyOption>(true).Init(CurrencyParam.Create(temp.type, temp.num, ColorConst.colorA), false, false, false);
                    if (count >= 0)
                        break;
                }
            }
        }

        // Buttons are allowed only when a cost is affordable, uses remain, the activity data
        // exists and its status is 2.
        if (type <= 0 || usedTimes >= maxTimes || data == null || data.time_act_info.status != 2)
        {
            btnStatus = false;
        }
        else
        {
            btnStatus = true;
        }
        btnEnabled();

        // The gold line always shows the player's current gold, whatever the cost currency.
        bagCur.GetObject<CurrencyOption>(true).Init(CurrencyParam.Create(ConfigGroup.PLAYER_CURRENCY_GOLD, ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(ConfigGroup.PLAYER_CURRENCY_GOLD), ColorConst.colorA), false, false, false);
    }
    private void btnEnabled()
    {
        // Disabling always applies, but enabling waits while an effect is playing;
        // showRewardEffect calls this again once it clears isEffectTime.
        if (!btnStatus)
        {
            btn1.isEnabled = btnStatus;
            btn2.isEnabled = btnStatus;
            btn3.isEnabled = btnStatus;
        }
        else
        {
            if (!isEffectTime)
            {
                btn1.isEnabled = btnStatus;
                btn2.isEnabled = btnStatus;
                btn3.isEnabled = btnStatus;
            }
        }
    }
    private void onBtn1(GameObject go)
    {
        currentBtn = btn1;
        reqBreak(egg1.gameObject, 1);
    }
    private void onBtn2(GameObject go)
    {
        currentBtn = btn2;
        reqBreak(egg2.gameObject, 2);
    }
    private void onBtn3(GameObject go)
    {
        currentBtn = btn3;
        reqBreak(egg3.gameObject, 3);
    }

    bool isEffectTime = false;
    bool btnStatus;

    UIButton currentBtn;
    /// <summary>
    /// The animation plays even when no request goes out. The request is sent only while usedTimes
    /// is below the daily maximum, and the egg index goes out as a byte from 1 to 3.
    /// </summary>
    private void reqBreak(GameObject egg, int index)
    {
        ResetEffect();
        PlayFun(egg);

        if (canBreak())
        {
            BreakEggReq req = new BreakEggReq();
            req.id = (byte)index;
            ProtocolManager.instance.SendMessage(CommandCode.BREAK_EGG_REQ, req);
        }
        // Set here so that an updatePanel triggered by any reply keeps the buttons locked until
        // showRewardEffect finishes.
        isEffectTime = true;
        btnStatus = false;
        btnEnabled();
    }

    private void ResetEffect()
    {
        egg1.gameObject.SetActive(true);
        egg2.gameObject.SetActive(true);
        egg3.gameObject.SetActive(true);
        breakEeffect.SetActive(false);
        // Moves the shared reward slot back to the world origin.
        cis.gameObject.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Configs for eggs 1 to 3, loaded once in _Awake and read by updatePanel for the descriptions.
    /// </summary>
    private Config.CfgBreakEgg cfgBE1;
    private Config.CfgBreakEgg cfgBE2;
    private Config.CfgBreakEgg cfgBE3;
    private void PlayFun(GameObject GO)
    {
        currentReqBreak = GO;
        GO.SetActive(false);
        // The effect takes the egg's world position, then its local y is fixed at -192 and its x
        // is moved left by 2.
        breakEeffect.transform.position = GO.gameObject.transform.position;
        breakEeffect.transform.localPosition = new Vector3(breakEeffect.transform.localPosition.x - 2, -192, breakEeffect.transform.localPosition.z);
        breakEeffect.SetActive(true);
        BreakEggEffect.SetActive(true);
        // The clip is set as the default and restarted from frame 0, so repeated smashes replay it
        // from the start.
        effectAni.DefaultClipId = effectAni.GetClipIdByName("breakEgg_effects");
        effectAni.Play("breakEgg_effects");
        effectAni.PlayFromFrame(0);
    }

    void showReward(params object[] args)
    {
        // args[1] is read as a BreakEggResp; usedTimes is not changed here, since the times reply
        // does that.
        BreakEggResp resp = (args[1] as BreakEggResp);
        UITexture temp = egg3;
        if (resp.id == 1)
        {
            temp = egg1;
        }
        else if (resp.id == 2)
        {
            temp = egg2;
        }

        StartCoroutine(showRewardEffect(resp.goods));
        updatePanel();
    }

    void goRecharge(GameObject go)
    {
		CloseParam close = new CloseParam ();
		close.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
		close.funEx = FestivalComPanel.getKeyIndex (this.gameObject.name).ToString ();
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, close);
    }

    private bool canBreak()
    {
        return usedTimes < BreakEggLogic.GetBreakEggMaxTime();
    }
    IEnumerator showRewardEffect(NetProtocol.RewardCfgData path)
    {
        float nTime = 0.1f;
        // The slot starts at world (0, -10, 0), then steps through local y 0, 5, 10, 15 and 20
        // every 0.1 s, about 0.5 s, before a further 1 s wait.
        cis.GetComponent<UnityEngine.Transform>().position = new Vector3(0, -10, 0);
        cis.UpdateCommonItemSlot(path.goodsid, path.goodsnum, true, false, CommonItemSlot.ShowLevelType.strength);
        cis.gameObject.SetActive(true);
        for (int i = 0; i < 5; i++)
        {
            cis.GetComponent<UnityEngine.Transform>().localPosition =new Vector3(0, i * 5, 0);
            yield return new WaitForSeconds(nTime);
        }
        BreakEggEffect.SetActive(false);
        yield return new WaitForSeconds(1f);
        breakEeffect.SetActive(false);
        cis.gameObject.SetActive(false);
        // Clearing isEffectTime and then calling btnEnabled applies the btnStatus last computed by
        // updatePanel.
        isEffectTime = false;
        btnEnabled();
        currentReqBreak.SetActive(true);
        yield break;
    }
}
