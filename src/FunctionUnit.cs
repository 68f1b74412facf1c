/*
 * Drives one function button in the UI. UpdateUnit binds a FuncCfg, sets the icon, cancels any
 * running timers and calls CheckHint, which refreshes the extra hint label and the effect object
 * for that configuration. A click opens the configured panel when the player owns the function, or
 * when isActivityOpen is 0 and UIManager reports the function exists; otherwise it shows the
 * config's openHint tip. A click also clears the daily red point and may send a one-time push
 * request. Label timers run through InvokeRepeating, and their running flags are reset wherever
 * CancelInvoke runs, so the next refresh schedules them again.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class FunctionUnit : MonoBehaviour {
    /// <summary>
    /// Shown or hidden by CheckHint for openIndex 37 and 118, and by the lucky-machine refresh
    /// depending on whether a reward can be claimed.
    /// </summary>
    public GameObject functionEffect;

    public UIButton btnFunction;

   
    public UISprite spICON;

    public UILabel txtExtendHint;

    public TweenAlpha tweenExtendHint;

    /// <summary>
    /// Seconds left for the generic countdown; updateCountDownTime shows it and then decrements it
    /// once per second.
    /// </summary>
    private int countDownTime = 0;
    /// <summary>
    /// True while updateCountDownTime is scheduled, so setCountDownTime cannot stack a second
    /// repeating call.
    /// </summary>
    private bool isCountDownTimeStart = false;

    private bool isDoubleTime = false;

    public int hintcount;

    private void setIsDoubleTime(bool isDoubleTime) {
        this.isDoubleTime = isDoubleTime;
    }
    /// <summary>
    /// Always stores the new value, but starts the one-second tick only when none is running and
    /// the value is positive. A call during a countdown just changes the number the running tick
    /// shows next. Calling with 0 or a negative value while idle schedules nothing and leaves the
    /// label as it was.
    /// </summary>
    public void setCountDownTime(int countDownTime) {
        this.countDownTime = countDownTime;

        if (!isCountDownTimeStart && countDownTime > 0) {
            isCountDownTimeStart = true;
            InvokeRepeating("updateCountDownTime", 0, 1f);
        }
    }

    /// <summary>
    /// Created once and kept for the life of the component; UpdateUnit writes each newly bound
    /// config into it, so FUData follows the current binding.
    /// </summary>
    private FunctionUnitData myfudata = new FunctionUnitData();
    private Config.FuncCfg myfcfg = null;
    /// <summary>
    /// Copy of the bound config's openIndex, or -1 when UpdateUnit was given null.
    /// </summary>
    public int openIndex = -1;
    public Config.FuncCfg fcfg {
        get { return myfcfg; }
    }

    public FunctionUnitData FUData
    {
        get { return myfudata; }
    }

    void Start()
    {
        // Clicks reach OnClickbtnFunction through the button's UIEventListener.
        Pool.GetComponent<UIEventListener>(btnFunction.gameObject).onClick = OnClickbtnFunction;
    }

    void OnEnable()
    {
        // Re-enables the red point node keyed "FunctionUnit" plus openIndex (e.g.
        // "FunctionUnit65"), which is the same key the click handler clears. It is skipped when no
        // config is bound or the red point tree has no root.
        if (myfcfg != null && ManagerTemplate<RedPointManager>.instance.rootNode != null)
        {
            RedPointNode redPoint = ManagerTemplate<RedPointManager>.instance.getNode("FunctionUnit" + myfcfg.openIndex);
            if (redPoint != null)
            {
                redPoint.active = true;
            }
        }
        CheckHint();
    }

    void OnDisable()
    {
        // CancelInvoke stops every repeating call on this component, so the running flags are
        // cleared too; otherwise the next CheckHint after re-enabling would think the timers still
        // run and never reschedule them.
        CancelInvoke();
        isCounting = false;
        isCountDownTimeStart = false;
        _lunkyMachineTimerRunning = false;
    }

    private void OnClickbtnFunction(GameObject go)
    {
        if (myfcfg != null)
        {
            // Owned functions skip the activity and existence checks and open straight away, after
            // the hint display is refreshed.
            if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(myfcfg.openIndex))
            {
                isHintConsume = true;
                CheckHint();
                // The config uses the literal text "null" for "no function argument"; in that case
                // the panel is opened with an empty string instead.
                if (myfcfg.ui.func != "null")
                {
                    ManagerTemplate<UIManager>.instance.ShowUIPanel(myfcfg.ui.panel, true, myfcfg.ui.func, 0, _closeParam);
                }
                else
                {
                    ManagerTemplate<UIManager>.instance.ShowUIPanel(myfcfg.ui.panel, true, string.Empty, 0, _closeParam);
                }
            }
            else
            {
                // A function the player does not own opens only when isActivityOpen is 0 and
                // UIManager reports it exists; every other case shows the openHint tip instead.
                if (myfcfg.isActivityOpen == 0)
                {
                    if (ManagerTemplate<UIManager>.instance.IsFunctionExist(myfcfg))
                    {
                        isHintConsume = true;
                        CheckHint();
                        if (myfcfg.ui.func != "null")
                        {
                            ManagerTemplate<UIManager>.instance.ShowUIPanel(myfcfg.ui.panel, true, myfcfg.ui.func, 0, _closeParam);
                        }
                        else
                        {
                            ManagerTemplate<UIManager>.instance.ShowUIPanel(myfcfg.ui.panel, true, string.Empty, 0, _closeParam);
                        }
                    }
                    else
                    {
                        TipsManager.ShowTip(this.fcfg.openHint);
                    }
                }
                else
                {
                    TipsManager.ShowTip(this.fcfg.openHint);
                }
            }
            // Runs on every click with a bound config, whether a panel opened or only a tip was
            // shown.
            ManagerTemplate<RedPointManager>.instance.OnClickDailyRedPoint("FunctionUnit" + this.fcfg.openIndex);

            // The push request is sent only when the owned-panel entry for this openIndex has
            // effect 1 and its open config has isClearEffect 1. The byte cast keeps only the low 8
            // bits, e.g. 300 becomes 44.
            PanelId panel = ManagerTemplate<PlayerManager>.instance.OwnPanelList.Find(e => e.id == myfcfg.openIndex);
            if (panel != null)
            {
                FunctionOpenCfg cfg = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(panel.id);
                if (panel.effect == 1)
                {
                    if (cfg.isClearEffect == 1)
                    {
                        PanelButtonPushReq req = new PanelButtonPushReq();
                        req.panel_id = (byte)myfcfg.openIndex;
                        req.panel_type = 1;
                        Facade.Instance.SendNotification(TownCommand.NAME, req, "TOWN_PUSH_ONCE_HINT_PANEL");
                    }
                }
            }
        }
    }


    /// <summary>
    /// Created lazily by _GetOrAddRotation and reused afterwards.
    /// </summary>
    private TweenRotation _tweenRotation;

    /// <summary>
    /// closeParam is stored on every call, even when the config is unchanged. A different config
    /// cancels all timers, rebinds, classifies the hint type, sets the icon and refreshes. The same
    /// config only refreshes. Passing null clears the binding and sets openIndex to -1 without
    /// refreshing.
    /// </summary>
    public void UpdateUnit(Config.FuncCfg fcfg, CloseParam closeParam = null)
    {
        _closeParam = closeParam;
        if (this.myfcfg != fcfg)
        {
            CancelInvoke();
            isCounting = false;
            isCountDownTimeStart = false;
            _lunkyMachineTimerRunning = false;
            this.myfcfg = fcfg;
            myfudata.fcfg = fcfg;
            if (this.myfcfg != null)
            {
                myHintType = ClassifyHintType(this.myfcfg);
                ManagerTemplate<AniResManager>.instance.SetFunctionIcon(spICON, this.myfcfg.icon);
                CheckHint();
            }
            openIndex = myfcfg != null ? myfcfg.openIndex : -1;
        }
        else
        {
            CheckHint();
        }
    }

    //倒计时
    //剩余时间显示在提示上
    void updateCountDownTime()
    {//每秒触发   
        // Postfix decrement shows the value before it drops. Starting from 3, the ticks show 3,
        // then 2; on the third tick the 1 is at once replaced by showText because the count has
        // reached 0.
        txtExtendHint.text = TimeManager.TimeFormat_Full(countDownTime--);

        if (countDownTime <= 0) { 
            isCountDownTimeStart = false;
            CancelInvoke("updateCountDownTime");

            if (myfcfg != null && txtExtendHint)
            {
                txtExtendHint.text = showText();
            }
        }   
    }

    public string showText() {
        // The "null" marker is written back into the config object as an empty string, so any
        // later reader of showText on that config also sees the empty string.
        if (myfcfg.showText == "null") {
            myfcfg.showText = string.Empty;
        }
        return myfcfg.showText;
    }

    private void UpdateExtendShow()
    {
        // Only configs with needExtendShow 1 get an extra label. The default text is set first,
        // and openIndex values without a case below keep it.
        if (myfcfg != null && myfcfg.needExtendShow == 1)
        {
            txtExtendHint.text = showText();
            
            switch (myfcfg.openIndex)
            {
                case 65://在线
                    // isCounting becomes true inside the first UpdateOnlineGiftExtendShow run, so
                    // only the first pass schedules the one-second refresh; later passes just
                    // refresh once now.
                    if(isCounting==false)
                    {
                        InvokeRepeating("UpdateOnlineGiftExtendShow", 0f, 1f); 
                    }
                    else
                    {
                        UpdateOnlineGiftExtendShow();
                    }
                  break;
		    case 6:
                    // The text is shown only while VipManager says the VIP reward can be claimed;
                    // otherwise the label is cleared.
                    if (ManagerTemplate<VipManager>.instance.CanGetVIPReward())
                    {
                        txtExtendHint.text = showText();
                    }
                    else
                    {
                        txtExtendHint.text = string.Empty;
                    }
                    break;
                case 46:
                    // The text is shown only while the activity manager holds wifi activity data.
                    if (ManagerTemplate<ActivityManager>.instance.WifiActivityData != null)
                    {
                        txtExtendHint.text = showText();
                    }
                    else
                    {
                        txtExtendHint.text = string.Empty;
                    }
                    break;
                case 90://幸运转盘
                    if(!_luckyMachineShowInited)
                    {
                        _luckyMachineShowInited = true;
                    }
                    // Same once-only scheduling as the online case, guarded by
                    // _lunkyMachineTimerRunning.
                    if(!_lunkyMachineTimerRunning)
                    {
                        InvokeRepeating("UpdateLuckyMachineTimeShow", 0f, 1f);
                    }   
                    else
                    {
                        UpdateLuckyMachineTimeShow();
                    }
                    break;
                case 23:
                    UpdateCampBattle();
                    break;
            }
        }
    }

    /// <summary>
    /// Shows the configured text while the camp war can be joined or the manor war has started;
    /// otherwise it counts down to the nearer known start time of the two.
    /// </summary>
    void UpdateCampBattle() {
        if (myfcfg!=null)
	    {
            if (ManagerTemplate<CampWarManager>.instance.CanJoinWar())
            {
                if (myfcfg != null && txtExtendHint)
                {
                    txtExtendHint.text = showText();
                }
            }
            else
            {
                if (ManagerTemplate<GuildManager>.instance.IsManorWarStart)
                {
                    if (myfcfg != null && txtExtendHint)
                    {
                        txtExtendHint.text = showText();
                    }
                }
                else
                {
                    int nextTime = 0;
                    if(ManagerTemplate<CampWarManager>.instance.stageResp!=null)
                    {
                       nextTime = ManagerTemplate<CampWarManager>.instance.stageResp.next_time; 
                    }
                  
                    int mannorNextTime = 0;
                    if (ManagerTemplate<GuildManager>.instance.manorStageInfo != null)
                    {
                        mannorNextTime = ManagerTemplate<GuildManager>.instance.manorStageInfo.time;
                    }
                    int time = 0;
                    // If either time is 0 (unknown), the larger one is taken, which is the other
                    // one or 0 when both are unknown; otherwise the earlier one is taken. For
                    // example, next times 1000 and 0 give 1000, while 1000 and 800 give 800.
                    if (nextTime == 0 || mannorNextTime == 0)
                    {
                        time = nextTime <= mannorNextTime ? mannorNextTime : nextTime;
                    }
                    else {
                        time = nextTime <= mannorNextTime ? nextTime : mannorNextTime;
                    }
                    if (time != 0)
                    {
                        // A time already in the past gives a non-positive count, so no countdown
                        // starts and the label keeps the text set by UpdateExtendShow.
                        setCountDownTime((int)(time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec()));
                    }
                    else
                    {
                        if (txtExtendHint)
                        {
                            txtExtendHint.text = string.Empty;
                        }
                    }
                }
            }
        }
        else
        {
            if (txtExtendHint)
            {
                txtExtendHint.text = string.Empty;
            }
        }
    }

    void UpdateOnlineGiftExtendShow()
    {
        // Setting isCounting here marks the repeating refresh as running. If no online activity
        // data exists, the label is left unchanged.
        isCounting = true;
        txtExtendHint.spacingX = 0;
        if(ManagerTemplate<ActivityManager>.instance.OnlineActivityData!=null)
        {
            if (ManagerTemplate<ActivityManager>.instance.CanGetOnlineReward)
            {
                if (myfcfg != null && txtExtendHint)
                {
                    // Reads showText directly; by this point UpdateExtendShow has already run
                    // showText, which replaces the "null" marker.
                    txtExtendHint.text = myfcfg.showText;
                }
            }
            else
            {
                txtExtendHint.text = ManagerTemplate<ActivityManager>.instance.getNextOnlineRewardTime();
            }
        }
    }

    private bool _lunkyMachineTimerRunning = false;
    private bool _luckyMachineShowInited = false;
    void UpdateLuckyMachineTimeShow()
    {
        // Marks the repeating refresh as running. While the state response exists, the effect is
        // hidden and the rotation reset to identity when no reward can be claimed, and shown when
        // one can. The label is set to an empty string on each tick.
        _lunkyMachineTimerRunning = true;
        string time = string.Empty;
        
        if(ManagerTemplate<LuckyRewardManager>.instance.stateResp!=null)
        {
            if(!ManagerTemplate<LuckyRewardManager>.instance.CanGetReward())
            {
                transform.localRotation = Quaternion.Euler(Vector3.zero);
                if(functionEffect.activeInHierarchy)
                {
                    functionEffect.gameObject.SetActive(false);  
                }
            }
            else if(!functionEffect.activeInHierarchy)
            {
                functionEffect.gameObject.SetActive(true);
            }
        }
        txtExtendHint.spacingX = 0;
        txtExtendHint.text = time;
    }

    //搜寻能否使用该功能
    private bool CheckCanUse()
    {
        // openIndex 0 counts as usable. Otherwise the function is usable only when the owned-panel
        // entry with this id has status 1; status 2, any other status, or no entry gives false.
        bool bRet = false;
        if (fcfg.openIndex != 0)
        {
            List<PanelId> panelIds = ManagerTemplate<PlayerManager>.instance.OwnPanelList;
            int findOpenIndex = panelIds.FindIndex(e => e.id == fcfg.openIndex);
            if (findOpenIndex != -1)
            {
                switch (panelIds[findOpenIndex].status)
                {
                    case 1:
                        bRet = true;
                        break;
                    case 2:
                        bRet = false;
                        break;
                }
            }
        }
        else
        {
            bRet = true;
        }

        return bRet;
    }

    private enum HintType
    {
        None = 0,
        Once = 1,
        Default = 2,
    }

    private HintType myHintType = HintType.None;
    /// <summary>
    /// Returns None for a null config, Once for openIndex 38 and Default for every other openIndex.
    /// </summary>
    private HintType ClassifyHintType(Config.FuncCfg fcfg)
    {
        HintType htype = HintType.None;
        if (fcfg != null)
        {
            int openIndex = fcfg.openIndex;
            switch (openIndex)
            {
                case 38:
                    htype = HintType.Once;
                    break;
                default:
                    htype = HintType.Default;
                    break;
            }
        }
        return htype;
    }

    private bool isHintConsume = false;

    private bool isCounting = false;
    public void CheckHint()
    {
        // Does nothing without a bound config. For openIndex 37 and 118, the effect visibility set
        // here comes last, so it overrides any earlier setting.
        if (myfcfg != null)
        {
            UpdateExtendShow();
            UpdateEffect();
            if (myfcfg.openIndex == 37) {
                bool isAlive = ManagerTemplate<GiftManager>.instance.CanOpenFirstRechargePanel();
                functionEffect.SetActive(isAlive);
            }else if (myfcfg.openIndex == 118) {
                functionEffect.SetActive(ManagerTemplate<FundManager>.instance.DailyRechargeFunctionShow());
            }
        }

    }

    private void UpdateEffect()
    {
    }

    public int CalHintNum(FuncCfg f)
    {
        // Returns 1 for any argument, including null.
        int gethint = 0;
        gethint = 1;
        return gethint;
    }

    /// <summary>
    /// Set by UpdateUnit and passed to each ShowUIPanel call made by the click handler.
    /// </summary>
    CloseParam _closeParam;

    /// <summary>
    /// On first use, adds a disabled ping-pong TweenRotation that swings z between 3 and -3 degrees
    /// over 0.2 s; later calls return that same tween.
    /// </summary>
    private TweenRotation _GetOrAddRotation()
    {
        if (null == _tweenRotation)
        {
            _tweenRotation = gameObject.AddComponent<TweenRotation>();
            _tweenRotation.enabled = false;
            _tweenRotation.from = new Vector3(0, 0, 3);
            _tweenRotation.to = new Vector3(0, 0, -3);
            _tweenRotation.style = UITweener.Style.PingPong;
            _tweenRotation.duration = 0.2f;
        }
        return _tweenRotation;
    }
}
