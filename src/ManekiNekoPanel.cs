/*
 * Runs a staged diamond wheel. On enable it subscribes to the play event, works out the current
 * stage from the type-2 wheel configs and the player's WheelColdInfoRewards records, and fills
 * cost, balances, three reward labels and a countdown. Start checks gold, sends a play request,
 * shows the balance as already spent and raises a mask. A successful play response records the
 * stage as state 1. A coroutine then bounces a highlight over the three reward slots, slows, stops
 * on the won amount and sends the claim. The claim response marks the stage state 2 and, after a
 * delay, rebuilds the page.
 */
using Config;
using PrireLin.Managers;
using NetProtocol;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManekiNekoPanel : UIViewBase {
    private UIButton _goToRechargeButton;
    private UIButton _startButton;

    private UISprite _diamondIconSprite;
    private UILabel _startCostDescLabel;

    private UILabel _remainBindDiamondDescLabel;
    private UILabel _remainUnBindDiamondDescLabel;

    private UILabel _remainTimeDescLabel;

    private UILabel _noMoreChanceDescLabel;

    private GameObject _effect;
    private GameObject _mask;

    private WheelGoldCfg _currentWheelGoldCfg;

    private List<GameObject> _rewardEffects = new List<GameObject>();
    private List<UILabel> _rewardLabels = new List<UILabel>();

    /// <summary>
    /// −1 until SetCurrentStageInfo runs; compared with the last config id to detect the final
    /// stage.
    /// </summary>
    private int _currentStageId = -1;
    /// <summary>
    /// Set when a play succeeds and cleared by the claim response; OnDisable resends the claim
    /// while it is still set.
    /// </summary>
    private bool _notGetReward;

    /// <summary>
    /// Both are server seconds; _currentTime is advanced locally once per second rather than
    /// re-read.
    /// </summary>
    private int _endTime;
    private int _currentTime;

    private WheelGoldBuyPlayResp _rewardInfo;
    /// <summary>
    /// Position in the stage's rewards list (matching the three labels) where the highlight must
    /// stop.
    /// </summary>
    private int _rewardIndex = -1;

    private float _selectInteval;
    private int _currentSelectIndex;

    private void Awake() {
        _goToRechargeButton = UIUtil.GetChildByName<UIButton>(gameObject, "GoToRechargeButton");
        _startCostDescLabel = UIUtil.GetChildByName<UILabel>(gameObject, "CostDescLabel");
        _remainTimeDescLabel = UIUtil.GetChildByName<UILabel>(gameObject, "RemainTime");
        _noMoreChanceDescLabel = UIUtil.GetChildByName<UILabel>(gameObject, "NoMoreChanceDescLabel");
        _diamondIconSprite = UIUtil.GetChildByName<UISprite>(gameObject, "DiamondIconSprite");
        _remainBindDiamondDescLabel = UIUtil.GetChildByName<UILabel>(gameObject, "BindNumDescLabel");
        _remainUnBindDiamondDescLabel = UIUtil.GetChildByName<UILabel>(gameObject, "UnBindNumDescLabel");
        _startButton = UIUtil.GetChildByName<UIButton>(gameObject, "StartButton");
        _effect = UIUtil.GetChildByName<Transform>(gameObject, "Diamonds_effcts1").gameObject;
        _mask = UIUtil.GetChildByName<Transform>(gameObject, "Mask").gameObject;
        _rewardLabels.Add(UIUtil.GetChildByName<UILabel>(gameObject, "LabelSmall"));
        _rewardLabels.Add(UIUtil.GetChildByName<UILabel>(gameObject, "LabelMedium"));
        _rewardLabels.Add(UIUtil.GetChildByName<UILabel>(gameObject, "LabelMaximum"));
        _rewardEffects.Add(UIUtil.GetChildByName<UISprite>(gameObject, "SmallSelectSprite").gameObject);
        _rewardEffects.Add(UIUtil.GetChildByName<UISprite>(gameObject, "MediumSelectSprite").gameObject);
        _rewardEffects.Add(UIUtil.GetChildByName<UISprite>(gameObject, "MaximumSelectSprite").gameObject);
        UIEventListener.Get(_startButton.gameObject).onClick = OnClickStartButton;
        UIEventListener.Get(_goToRechargeButton.gameObject).onClick = OnClickRecharge;
    }

    /// <summary>
    /// Sorts the passed list ascending by id in place, then walks the type-2 configs in order. The
    /// first config id with no record becomes current, and any record met on the way with state 1
    /// triggers a claim request. If every config has a record, the last config is used.
    /// </summary>
    private void SetCurrentStageInfo(List<WheelGoldBuy> rewards) {
        rewards.Sort((a, b) => { return a.id - b.id; });
        var currentList = ManagerTemplate<NewActivityManager>.instance.GetWheelGoldDatasByType(2);
        var currenetStageInfo = -1;
        for (var i = 0; i < currentList.Count; i++) {
            var temp = rewards.Find(e => e.id == currentList[i].id);
            if (temp == null) {
                currenetStageInfo = currentList[i].id;
                break;
            }
            else {
                if (temp.state == 1) {
                    SendGetRewardMessage();
                }
            }
        }
        // Example: config ids 1, 2, 3 with records 1 (state 2) and 2 (state 1) send a claim for 2,
        // make config 3 current, and set _currentStageId to 2.
        _currentWheelGoldCfg = ManagerTemplate<NewActivityManager>.instance.GetWheeelGoldDataById(currenetStageInfo != -1
            ? currenetStageInfo : currentList[currentList.Count - 1].id);
        // The highest recorded id after the sort, or the first config's id when there are no
        // records.
        _currentStageId = rewards.Count > 0 ? rewards[rewards.Count - 1].id : currentList[0].id;
    }

    /// <summary>
    /// The label is written before the increment, so each tick shows the time for the second it was
    /// scheduled in.
    /// </summary>
    private void RemainTimeUpdate() {
        _remainTimeDescLabel.text = ColorConst.colorStringA + "剩余时间 : " + TimeManager.TimeFormat_Full(_endTime - _currentTime);
        _currentTime++;
    }

    private void PageInit() {
        _remainBindDiamondDescLabel.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.bind_gold, "f2");
        _remainUnBindDiamondDescLabel.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.gold, "f2");
        _startCostDescLabel.text = "招财消耗" + _currentWheelGoldCfg.lv;
        _startCostDescLabel.gameObject.SetActive(true);
        _noMoreChanceDescLabel.gameObject.SetActive(false);
        _startButton.isEnabled = true;
        _diamondIconSprite.gameObject.SetActive(true);
        // Assumes the current config has at least as many rewards as the three labels.
        for (var i = 0; i < _rewardLabels.Count; i++) {
            _rewardLabels[i].text = _currentWheelGoldCfg.rewards[i].ToString();
            _rewardEffects[i].SetActive(false);
        }
        var activityResp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp(14, 22);
        // Without the activity response the countdown is not started and the final-stage check
        // below is skipped.
        if (activityResp == null) {
            return;
        }
        _currentTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        _endTime = activityResp.time_act_info.end_time;
        _remainTimeDescLabel.text = ColorConst.colorStringA + "剩余时间 : " + TimeManager.TimeFormat_Full(_endTime - _currentTime);
        // Cancelling first keeps repeated PageInit calls from stacking timers.
        CancelInvoke("RemainTimeUpdate");
        InvokeRepeating("RemainTimeUpdate", 0, 1);
        var currentMaxStageId = ManagerTemplate<NewActivityManager>.instance.WheelColdInfoRewards.Count - 1;
        currentMaxStageId = currentMaxStageId >= 0 ? currentMaxStageId : 0;
        var currentLast = ManagerTemplate<NewActivityManager>.instance.WheelGoldCfgs.Count - 1;
        currentLast = currentLast >= 0 ? currentLast : 0;
        // The no-more-chance state needs both conditions: the current stage is the last config,
        // and the last record (the highest id, since the list was sorted) has state 2.
        if (ManagerTemplate<NewActivityManager>.instance.WheelGoldCfgs[currentLast].id != _currentStageId) {
            return;
        }
        if (ManagerTemplate<NewActivityManager>.instance.WheelColdInfoRewards[currentMaxStageId].state != 2) {
            return;
        }
        _diamondIconSprite.gameObject.SetActive(false);
        _startCostDescLabel.gameObject.SetActive(false);
        _noMoreChanceDescLabel.gameObject.SetActive(true);
        _startButton.isEnabled = false;
    }

    //转到充值
    private void OnClickRecharge(GameObject go) {
        var closeParam = new CloseParam();
        closeParam.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
        closeParam.funEx = (FestivalComPanel.BTN_MANEKI_NEKO).ToString();
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, closeParam, 100, false);
    }

    //开始招财
    private void OnClickStartButton(GameObject go) {
        // Only unbound gold is compared with the stage cost lv.
        if (_currentWheelGoldCfg.lv > PlayerManager.me.gold) {
            TipsManager.ShowTip(232);
            return;
        }
        var request = new WheelGoldBuyPlayReq();
        ProtocolManager.instance.SendMessage(CommandCode.WHEEL_GOLD_BUY_PLAY_REQ, request);
        // Shows the balance as if the cost were already paid; UnlockAfterFailedPlay restores the
        // real value on failure.
        _remainUnBindDiamondDescLabel.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.gold - _currentWheelGoldCfg.lv, "f2");
        _mask.SetActive(true);
    }

    private void OnEnable() {
        // Both handlers share one event name. Each casts args[1] to its own response type and
        // returns on null, so only the matching one proceeds.
        EventManager.instance.AddEventListener(ManagerTemplate<NewActivityManager>.instance, "MANEKINEKO_PLAY_RESP", OnGetPlayResp);
        EventManager.instance.AddEventListener(ManagerTemplate<NewActivityManager>.instance, "MANEKINEKO_PLAY_RESP", OnGetRewardResp);
        // Must run before PageInit, which reads _currentWheelGoldCfg.
        SetCurrentStageInfo(ManagerTemplate<NewActivityManager>.instance.WheelColdInfoRewards);
        PageInit();
    }

    private void OnDisable() {
        _effect.SetActive(false);
        _mask.SetActive(false);
        CancelInvoke("RemainTimeUpdate");
        EventManager.instance.RemoveEventListener(ManagerTemplate<NewActivityManager>.instance, "MANEKINEKO_PLAY_RESP", OnGetPlayResp);
        EventManager.instance.RemoveEventListener(ManagerTemplate<NewActivityManager>.instance, "MANEKINEKO_PLAY_RESP", OnGetRewardResp);
        // If the panel closes while a won reward is unclaimed, the claim is still sent.
        if (!_notGetReward) {
            return;
        }
        SendGetRewardMessage();
    }

    private void OnGetRewardResp(params object[] args) {
        if ((int)args[0] != 0) {
            return;
        }
        var resp = args[1] as WheelGoldBuyRewardResp;
        if (resp == null) {
            return;
        }
        _notGetReward = false;
        // Marks the claimed stage locally so SetCurrentStageInfo moves on to the next config.
        ManagerTemplate<NewActivityManager>.instance.WheelColdInfoRewards.Find(e => e.id == resp.id).state = 2;
        // The mask stays up and the page is rebuilt only after the delayed call, giving the reward
        // effect time to show.
        DelayCallManager.Instance().AddDelay((object msgArg) => {
            _mask.SetActive(false);
            SetCurrentStageInfo(ManagerTemplate<NewActivityManager>.instance.WheelColdInfoRewards);
            PageInit();
        }, null, 30);
    }

    private void OnGetPlayResp(params object[] args) {
        if ((int)args[0] != 0) {
            UnlockAfterFailedPlay();
            return;
        }
        _rewardInfo = args[1] as WheelGoldBuyPlayResp;
        if (_rewardInfo == null) {
            return;
        }
        _notGetReward = true;
        // The won amount must be one of that stage's rewards; its index becomes the stop slot. For
        // example, rewards [10, 50, 100] with num 50 give _rewardIndex 1.
        var index = ManagerTemplate<NewActivityManager>.instance.WheelGoldCfgs.FindIndex(e => e.id == _rewardInfo.id);
        if (index == -1) {
            UnlockAfterFailedPlay();
            return;
        }
        _rewardIndex = ManagerTemplate<NewActivityManager>.instance.WheelGoldCfgs[index].rewards.FindIndex(e => e == _rewardInfo.num);
        if (_rewardIndex == -1) {
            UnlockAfterFailedPlay();
            return;
        }
        var currentCfg = ManagerTemplate<NewActivityManager>.instance.GetWheeelGoldDataById(_rewardInfo.id);
        var currenctLast = ManagerTemplate<NewActivityManager>.instance.WheelColdInfoRewards.FindIndex(e => e.id == currentCfg.id);
        // For a new stage, the previous last record is marked claimed and this stage is appended
        // as won but unclaimed (state 1). An existing record only logs an error, and the spin
        // still runs.
        if (currenctLast == -1) {
            if (ManagerTemplate<NewActivityManager>.instance.WheelColdInfoRewards.Count > 0) {
                ManagerTemplate<NewActivityManager>.instance.WheelColdInfoRewards[ManagerTemplate<NewActivityManager>.instance.WheelColdInfoRewards.Count - 1].state = 2;
            }
            ManagerTemplate<NewActivityManager>.instance.WheelColdInfoRewards.Add(new WheelGoldBuy { id = _rewardInfo.id, num = _rewardInfo.num, state = 1 });
        }
        else {
            Debug.LogError("Bug！ ManekiNekoPanel get inexistence data, kangkang error.");
        }
        StartCoroutine(SelectRewardStart());
    }

    private void SendGetRewardMessage() {
        var request = new WheelGoldBuyRewardReq();
        ProtocolManager.instance.SendMessage(CommandCode.WHEEL_GOLD_BUY_REWARD_REQ, request);
    }

    /// <summary>
    /// Drops the mask and replaces the balance that was shown as already spent with the actual
    /// gold.
    /// </summary>
    private void UnlockAfterFailedPlay() {
        _mask.SetActive(false);
        _remainUnBindDiamondDescLabel.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.gold, "f2");
    }

    /// <summary>
    /// The step interval starts at 0.4 s and drops by 0.05 per step, so about eight quick steps
    /// follow. Once it falls under 0.03, rollType flips and it grows by 0.08 per step. Once it
    /// exceeds 0.15, remainCount becomes 2 and every later step waits a fixed 0.3 s.
    /// </summary>
    private IEnumerator SelectRewardStart() {
        _mask.SetActive(true);
        _currentSelectIndex = 0;
        _selectInteval = 0.4f;
        var rollType = true;
        var remainCount = 100;
        var isFoward = true;
        Action<int> selectImageReset = (index) => {
            _rewardEffects.ForEach(e => {
                e.SetActive(false);
            });
            _rewardEffects[index].SetActive(true);
        };
        // Continues while fewer than three fixed steps have passed or the next index is not the
        // won slot. The index bounces 0, 1, 2, 1, 0, reversing at either end.
        while (remainCount >= 0 || _currentSelectIndex != _rewardIndex) {
            selectImageReset(_currentSelectIndex);
            _currentSelectIndex += !isFoward ? -1 : 1;
            if (_currentSelectIndex >= _rewardEffects.Count - 1) {
                isFoward = false;
            }
            else {
                if (_currentSelectIndex <= 0) {
                    isFoward = true;
                }
            }
            _selectInteval += !rollType ? 0.08f : -0.05f;
            yield return new WaitForSeconds(remainCount != 100 ? 0.3f : _selectInteval);
            if (remainCount != 100) {
                remainCount--;
            }
            if (remainCount == 100 && _selectInteval < 0.03 && rollType != false) {
                rollType = false;
            }
            else {
                if (remainCount == 100 && _selectInteval > 0.15f && !rollType) {
                    remainCount = 2;
                }
            }
        }
        // The loop exits with the next index equal to the won slot, so that slot is the one left
        // highlighted.
        _currentSelectIndex = _rewardIndex;
        selectImageReset(_rewardIndex);
        _effect.SetActive(false);
        // Turning the effect off then on restarts it.
        _effect.SetActive(true);
        MusicManager.instance.ManekiNekoGetRewardMusic();
        // The claim goes out only after the animation; _notGetReward stays true until its response
        // arrives.
        SendGetRewardMessage();
    }
}
