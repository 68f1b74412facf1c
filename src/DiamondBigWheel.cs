/*
 * Runs a spin-wheel panel where each 1000 recharged diamonds earns one spin, up to six. On enable
 * it listens for protocols 20072 and 20073 and a ranking event, then refreshPanel works out the
 * spins left from the recharge total and the shared reward list. The start button either sends a
 * spin request and shows Mask, or shows a tip and opens the recharge panel. The 20072 reply
 * records the reward and spins the wheel to its slot, and the 20073 reply marks that reward as
 * state 2 and refreshes. The isReturn and wheelEnd flags hold ranking info back until a refresh
 * has finished.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;

public class DiamondBigWheel : UIViewBase
{
    #region 属性
    public UIButton StartBtn;
    public UILabel StartLabel;
    public UIButton helpBtn;
    public DiamondWheel nDiamondWheelView;
    public DiamondwheelPlayerInfo nWheelPlayerInfoView;
    public UILabel DiamondCountiLabel;
    public UILabel DiamondNum;
    public UILabel nTimeLabel;
    public UIScrollView nScrollView;
    private GameObject _effect;
    private WheelGoldRechargeBestResp m_resp;
    private WheelGoldRechargeInfoResp _resp;
    public GameObject StopPos1;
    public GameObject StopPos2;

    /// <summary>
    /// Read once when the component is created; refreshPanel stops early if it is null.
    /// </summary>
    private WheelGoldRechargeInfoResp m_WheelGoldRechargeInfo = ManagerTemplate<NewActivityManager>.instance.WheelGoldRechargeInfo;

    /// <summary>
    /// Spins left, set by refreshPanel and read by _OnClickStart and the red-point update; the
    /// recharge-below-1000 branch leaves it unchanged.
    /// </summary>
    private int number;
    /// <summary>
    /// Wheel slot passed to StartWheel; a reward amount that is not in WheelingResp's switch keeps
    /// the previous value, starting at 100.
    /// </summary>
    private int m_endIndex = 100;
    private bool IsRedShow;
    public GameObject Mask;
    #endregion

    #region 方法实现
    void OnEnable()
    {
        // Clearing both flags makes ranking info that arrives before the first refresh wait for
        // refreshPanel to apply it.
        wheelEnd = false; 
        isReturn = false;
        ProtocolManager.instance.AddProtocolListent(20072, WheelingResp);
        ProtocolManager.instance.AddProtocolListent(20073, SetPanelInfo);
        EventManager.instance.AddEventListener(ManagerTemplate<NewActivityManager>.instance, "WHEEL_BIG_ROLL_RANKING_INFO", UpdateRankingInfo);
        StartBtn.isEnabled = true;
        refreshPanel();
    }
    /// <summary>
    /// Removes the same listeners OnEnable added and hides the effect and Mask.
    /// </summary>
    void OnDisable()
    {
        MusicManager.instance.stopWheelLuckyMusic();
        ProtocolManager.instance.RemoveProtocolListent(20072, WheelingResp);
        ProtocolManager.instance.RemoveProtocolListent(20073, SetPanelInfo);
        EventManager.instance.RemoveEventListener(ManagerTemplate<NewActivityManager>.instance, "WHEEL_BIG_ROLL_RANKING_INFO", UpdateRankingInfo);
        _effect.SetActive(false);
        Mask.SetActive(false);
    }
    void Start()
    {
        Pool.GetComponent<UIEventListener>(helpBtn).onClick = _OnClickHelp;
        Pool.GetComponent<UIEventListener>(StartBtn).onClick = _OnClickStart;
        _resp = ManagerTemplate<NewActivityManager>.instance.WheelGoldRechargeInfo;
        _effect = UIUtil.GetChildByName<Transform>(this.gameObject, "Diamonds_effcts1", true).gameObject;
        DiamondNum.transform.position = StopPos1.transform.position;
    }
    //倒计时
    int index = 0;
    /// <summary>
    /// Counts frames and calls TimeUpdate once every GameConfig.FRAME_RATE frames, not every frame.
    /// </summary>
    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            if (++index >= GameConfig.FRAME_RATE)
            {
                TimeUpdate();
                index = 0;
            }
        }
    }

    private void _OnClickHelp(GameObject go)
    {
        TextTip.show(25);
    }
    private void _OnClickStart(GameObject go)
    {
        wheelEnd = false;
        isReturn = false;
        // A spin request is sent only with at least 1000 recharged and a spin left; otherwise the
        // player is shown tip 582 and sent to recharge, with funEx "29" or "27" telling the two
        // cases apart.
        if (_resp.recharge >= 1000)
        {
            if (number > 0)
            {
                ManagerTemplate<RewardManager>.instance.StartQianZuanWheelingReq();
                Mask.SetActive(true);
            }
            else
            {
                TipsResp resp = TipsManager.CreateResp();
                resp.tips_id = 582;
                // Diamonds needed to reach the next multiple of 1000: recharge 2300 gives 1000 -
                // 300 = 700.
                int diffDiamond = 1000 - m_WheelGoldRechargeInfo.recharge % 1000;
                resp.text_list = new string[] { diffDiamond.ToString() };
                TipsManager.ShowTip(resp);
                CloseParam _param = new CloseParam();
                _param.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
                _param.funEx = "29";
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, _param, 100, false);
            }
        }
        else
        {
            TipsResp resp = TipsManager.CreateResp();
            resp.tips_id = 582;
            int diffDiamond = 1000 - m_WheelGoldRechargeInfo.recharge%1000;
            resp.text_list = new string[] { diffDiamond.ToString() };
            TipsManager.ShowTip(resp);
            CloseParam _param = new CloseParam();
            _param.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
            _param.funEx = "27";
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, _param, 100, false);
        }

    }
    private void WheelingResp(params object[] args)
    {
        // The handler reads the response from args[1].
        WheelGoldRechargePlayResp resp = args[1] as WheelGoldRechargePlayResp;
        List<WheelGoldRecharge> rewards = ManagerTemplate<NewActivityManager>.instance.WheelGoldRechargeRewards;
        WheelGoldRecharge reward = new WheelGoldRecharge();
        reward.id = resp.id;
        reward.num = resp.num;
        // State 1 marks a spin whose reward has been added; SetPanelInfo later finds this id and
        // sets state 2.
        reward.state = 1;
        rewards.Add(reward);
        // Maps the reward amount to a wheel slot: 500 to 0 and so on up to 3000 to 5.
        switch (resp.num)
        {
            case 500:
                m_endIndex = 0;
                break;
            case 800:
                m_endIndex = 1;
                break;
            case 1000:
                m_endIndex = 2;
                break;
            case 1500:
                m_endIndex = 3;
                break;
            case 2000:
                m_endIndex = 4;
                break;
            case 3000:
                m_endIndex = 5;
                break;
            default:
                break;
        }
        nDiamondWheelView.StartWheel(m_endIndex);
    }

    private void SetPanelInfo(params object[] args)
    {
        WheelGoldRechargeRewardResp resp = args[1] as WheelGoldRechargeRewardResp;

        // Depends on WheelingResp having already added an entry with this id to the shared list.
        ManagerTemplate<NewActivityManager>.instance.WheelGoldRechargeRewards.Find(e => e.id == resp.id).state = 2;
        refreshPanel();
        // Turning the effect off and then on makes it play again each time.
        _effect.SetActive(false);
        _effect.SetActive(true);
    }

    private void refreshPanel()
    {
        // Sends the best-record request on every refresh, before the null check.
        ManagerTemplate<RewardManager>.instance.GetQianZuanWheelingGoldRechargeBestRep();
        if (m_WheelGoldRechargeInfo == null)
        {
            return;
        }
        List<WheelGoldRecharge> rewards = ManagerTemplate<NewActivityManager>.instance.WheelGoldRechargeRewards;
        if (m_WheelGoldRechargeInfo.recharge >= 1000 )
        {
            if (m_WheelGoldRechargeInfo.recharge < 6000)
            {
                // Spins earned minus spins used: recharge 2500 with one reward gives 2 - 1 = 1
                // spin.
                number = m_WheelGoldRechargeInfo.recharge / 1000 - rewards.Count;
                if (number > 0)
                {

                    StartLabel.text = "抽奖";
                    DiamondNum.text = "已充" + ColorConst.colorString08 + m_WheelGoldRechargeInfo.recharge + "[-]钻，可抽" + ColorConst.colorString08 + number + "[-]次";
                }
                else
                {
                    StartLabel.text = "充值";
                    // With no spins left, shows the amount needed to reach the next 1000: recharge
                    // 2500 with two rewards needs 500.
                    DiamondNum.text = "再充" + ColorConst.colorString08 + (1000 - m_WheelGoldRechargeInfo.recharge % 1000) + "[-]可抽奖";
                }
            }
            else
            {
                StartLabel.text = "抽奖";
                DiamondNum.text = string.Empty + 6000;
                // At 6000 or more, spins are capped at six: recharge 7200 with four rewards leaves
                // 2.
                number = 6 - rewards.Count;
                if (number > 0)
                {
                    DiamondNum.text = "已充" + ColorConst.colorString08 + m_WheelGoldRechargeInfo.recharge + "[-]钻，可抽" + ColorConst.colorString08 + number + "[-]次";
                }
                else
                {
                    DiamondNum.text = "已达抽奖次数上限";
                    // With all six spins used, the button is turned off.
                    StartBtn.isEnabled = false;
                }
            }
        }
        else
        {
            StartLabel.text = "充值";
            // Below 1000 the amount needed is just 1000 - recharge, for example 300 needs 700.
            DiamondNum.text = "再充" + ColorConst.colorString08 + (1000 - m_WheelGoldRechargeInfo.recharge) + "[-]钻可抽奖";
        }

        int totalNumber = 0;
        // Adds up the reward amounts of all spins for the total label.
        foreach (WheelGoldRecharge item in rewards)
        {
            totalNumber += item.num;
        }
        DiamondCountiLabel.text = string.Empty + totalNumber;
        if (number > 0)
        {
            IsRedShow = true;
        }
        else
        {
            IsRedShow = false;
        }

        ManagerTemplate<RedPointManager>.instance.updateRedPoint("QIANZUANWHEEL_REDPOINT", IsRedShow);
        Mask.SetActive(false);
        // Applies ranking info that UpdateRankingInfo stored before this refresh finished, then
        // clears the pending flag.
        if (isReturn)
        {
            nWheelPlayerInfoView.SetInfo(m_resp);
            isReturn = false;
        }
        // Set only after a refresh finishes, so that later ranking updates are shown at once.
        wheelEnd = true;
    }

    bool isReturn = false;
    bool wheelEnd = false;
    /// <summary>
    /// Always stores the latest info, and shows it now only if a refresh has finished; otherwise
    /// refreshPanel shows it.
    /// </summary>
    private void UpdateRankingInfo(params object[] args)
    {
        m_resp = ManagerTemplate<NewActivityManager>.instance.WheelGoldRechargePlayerInfo;
        isReturn = true;
        if (wheelEnd)
        {
            nWheelPlayerInfoView.SetInfo(m_resp);
        }
    }

    private void  TimeUpdate()
    {
        // Leaves the countdown label unchanged when the activity response is null.
        TimeActivityInfoResp resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp(14, 21);
        if (resp != null)
        {
            int endTime = resp.time_act_info.end_time;
            int nowTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            // Shows the seconds left: activity end time minus the current server time.
            nTimeLabel.text = TimeManager.TimeFormat_Full(endTime - nowTime);
        }
    }

    #endregion
}
