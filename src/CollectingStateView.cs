/*
 * Drives a timed progress bar for collecting, task chat and escort stages. Server time is used in
 * the same units as mTimeNum. Each of the three Start methods sets up its fields and then calls
 * SetIsEnableCountTimer(true). That call recomputes the finish time as now plus mTimeNum and
 * registers UpdateTime as a repeating DelayCallManager callback. UpdateTime redraws the bar and
 * percentage; when time runs out it fires TriggerEvent and either starts another round or stops.
 * Stopping, a cancel-collect event and most user input all go through
 * SetIsEnableCountTimer(false), which unregisters the callback, clears the player's collect flags
 * and closes the cross chest panel.
 */
using Config;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主角采集状态显示
/// </summary>
public class CollectingStateView : Panel
{
    /// <summary>
    /// Chooses what TriggerEvent sends when a round completes: none sends nothing, taskChat sends a
    /// TaskChatReq for mEventId, and endCollecting sends a MapCollectReq.
    /// </summary>
    public enum TriggerEventType
    {
        none,
        taskChat,
        endCollecting,
    }


    /// <summary>
    /// 采集条时间(6S)
    /// </summary>
    public const int totalInterval = 6;
    public UILabel TxtTime;
    public UILabel txtTitle;
    public UISlider SliderTime;//临时代替采集条
    public UISprite imgStatus;

    /// <summary>
    /// 缓存护送进度
    /// </summary>
    private int mCachedFastProcessInt = 0;
    /// <summary>
    /// Nonzero only in escort mode (set by StartCountTime2). It switches the slider to the
    /// three-segment display and is cleared once RefreshEscort has run.
    /// </summary>
    private short mEscortId = 0;

    /// <summary>
    /// Compared directly with TimeManager.CurServerTime; _OnDisable also uses it to tell whether a
    /// collect was still counting.
    /// </summary>
    private long mFinishTime = 0;
    /// <summary>
    /// -1 means no event, and then disabling the view mid-count sends a collect cancel request.
    /// OnUserInput keeps counting only for a StoneNpc whose flag config id equals this value.
    /// </summary>
    private int mEventId = -1;
    /// <summary>
    /// Rounds still to run. UpdateTime decrements it at each completion and restarts only while it
    /// stays above 0.
    /// </summary>
    private int mShowTimes = 1;
    /// <summary>
    /// Length of one round in CurServerTime units; StartCountTime multiplies the collect config
    /// time by 1000 to match.
    /// </summary>
    private int mTimeNum = 5000;
    private StoneNpc mTargetStoneNpc;
    private List<string> mListRandomString = null;
    private TriggerEventType mTriggerType = TriggerEventType.none;
    /// <summary>
    /// Captured in _Awake before any shift, so every 20-unit downward offset starts from the same
    /// base instead of accumulating.
    /// </summary>
    private Vector3 mCachedLocalPosition = Vector3.zero;

    /// <summary>
    /// Runs showTimes rounds of the given duration and picks a random line from contents as the
    /// title for each round.
    /// </summary>
    public void StartCountTimeChat(int duration, List<string> contents = null, string img = "", int eventId = -1, int showTimes = 1)
    {
        mTimeNum = duration;
        mEventId = eventId;
        mShowTimes = showTimes;
        mListRandomString = contents;

        mTriggerType = TriggerEventType.taskChat;
        // An empty image name or "0" hides the status image.
        if (!string.IsNullOrEmpty(img) && "0" != img)
        {
            imgStatus.spriteName = img;
            // With random texts present the image is lowered 20 units from the cached base;
            // otherwise its position is left unchanged.
            if (null != contents)
            {
                Vector3 temp = mCachedLocalPosition;
                temp.y -= 20;
                imgStatus.transform.localPosition = temp;
            }
            imgStatus.gameObject.SetActive(true);
        }
        else
        {
            imgStatus.gameObject.SetActive(false);
        }

        ReSet();
        // Replaces the finish time ReSet just set with the same now-plus-duration value and
        // registers UpdateTime.
        SetIsEnableCountTimer(true);
    }

    public void StartCountTime(long finishTime, string title = "", string img = "", int eventId = -1, TriggerEventType triggerType = TriggerEventType.none)
    {
        // Round length comes from the current stone NPC's collect config. mShowTimes is not set
        // here, so it keeps the value the previous start left.
        mTimeNum = ManagerTemplate<CrossServiceBattleManager>.instance.mCurStoneNpc.getCollect().time * 1000;
        // SetIsEnableCountTimer recomputes mFinishTime from the current server time, so the
        // countdown length is mTimeNum whatever this value is.
        mFinishTime = finishTime * 1000 + 500;
        SliderTime.value = 0f;
        TxtTime.text = "0%";
        txtTitle.text = title;

        mEventId = eventId;
        mTriggerType = triggerType;
        if (!string.IsNullOrEmpty(img) && "0" != img)
        {
            imgStatus.spriteName = img;
            // Without a title the image is lowered 20 units from the cached base.
            if (string.IsNullOrEmpty(title))
            {
                Vector3 temp = mCachedLocalPosition;
                temp.y -= 20;
                imgStatus.transform.localPosition = temp;
            }
            imgStatus.gameObject.SetActive(true);
        }
        else
        {
            imgStatus.gameObject.SetActive(false);
        }

        SetIsEnableCountTimer(true);
    }

    private DelayCallManager.MsgCallbackRepeat mCallBack;

    protected override void _Awake()
    {
        // Keeping the delegate in a field lets RemoveDelay receive the same instance that AddDelay
        // registered.
        mCallBack = UpdateTime;
        mCachedLocalPosition = imgStatus.transform.localPosition;

        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.USER_INPUT, OnUserInput);
        EventManager.instance.AddEventListener(ManagerTemplate<CrossServiceBattleManager>.instance, GameEvent.CANCEL_COLLECT, OnCancelCollect);
    }

    protected override void _OnDisable()
    {
        // Only a plain collect (no event id) that is still counting when the view is disabled
        // sends a cancel request to the server.
        if (-1 == mEventId && mFinishTime > ManagerTemplate<TimeManager>.instance.CurServerTime())
        {
            MapCollectCancelReq req = new MapCollectCancelReq();
            ProtocolManager.instance.SendMessage((int)ProtoId.MapCollectCancelReq, req);
        }
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    public void StartCountTime2(long finishTime, string title, short _escortId)
    {
        // Zero makes UpdateTime stop after the first completion: the decrement takes it to -1,
        // which is not above 0.
        mShowTimes = 0;
        mEscortId = _escortId;
        // Fixed 6000-unit round, which UpdateTime splits into three visual segments of 2000 each.
        mTimeNum = 6000;
        mFinishTime = finishTime * 1000L + 500;
        SliderTime.value = 0f;
        TxtTime.text = "0%";
        txtTitle.text = title;
        imgStatus.gameObject.SetActive(false);

        SetIsEnableCountTimer(true);
    }

    public void SetIsEnableCountTimer(bool isEnable)
    {
        // Disabling sets mCallBack to null and only _Awake assigns it. After one stop, every later
        // enable returns here without scheduling anything.
        if (null == mCallBack)
            return;

        if (isEnable)
        {
            mCachedFastProcessInt = 0;
            mFinishTime = ManagerTemplate<TimeManager>.instance.CurServerTime() + mTimeNum;
            mTargetStoneNpc = ManagerTemplate<CrossServiceBattleManager>.instance.GetCurStoneNpc();
            DelayCallManager.Instance().AddDelay(mCallBack, null, 1, true, false, true);
        }
        else
        {
            DelayCallManager.Instance().RemoveDelay(mCallBack);
			// Stopping through this branch clears both collect flags, whether it came from
			// completion, cancellation or input.
			ManagerTemplate<PlayerManager>.instance.isCollect = false;
			ManagerTemplate<PlayerManager>.instance.isAutoCollect = false;
            mCallBack = null;

            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/CrossChestPanel");
        }
    }

    protected override void _OnDestroy()
    {
        DelayCallManager.Instance().RemoveDelay(mCallBack);
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.USER_INPUT, OnUserInput);
        EventManager.instance.RemoveEventListener(ManagerTemplate<CrossServiceBattleManager>.instance, GameEvent.CANCEL_COLLECT, OnCancelCollect);
    }

    private void OnCancelCollect(params object[] pArgs)
    {
        SetIsEnableCountTimer(false);
    }

    /// <summary>
    /// 用户操作
    /// </summary>
    private void OnUserInput(params object[] pArgs)
    {
        // Input with no arguments, or for a different stone NPC, cancels the count.
        bool isStopCountTime = true;
        if (pArgs.Length > 0)
        {
            StoneNpc npc = pArgs[0] as StoneNpc;
            if (npc.FlagData.flag_cfg_id == mEventId)
            {
                isStopCountTime = false;
            }
        }

        if (isStopCountTime)
        {
            SetIsEnableCountTimer(false);
        }
    }

    void RefreshEscort(short id)
    {
        // Acts only when the finished escort is the currently opened daily escort.
        if (id == ManagerTemplate<EscortManager>.instance.OpendDailyEscort_info.id)
        {
            //切换区域
            if (ManagerTemplate<EscortManager>.instance.OpendDailyEscort_info.cargo_id != 0)
            {
                Facade.Instance.SendNotification(EscortCommand.NAME, id, "REFRESH_ESCORT");
            }
            else 
            {
                // Without cargo it asks the server to start the next daily escort stage and hides
                // this view, which runs _OnDisable.
                CfgDailyEscort cfg = ManagerTemplate<EscortManager>.instance.getCurDailyEscortData(2);

                StartDailyEscortReq req = new StartDailyEscortReq();
                req.id = (short)cfg.id;
                req.escort_id = 0;
                ProtocolManager.instance.SendMessage((int)ProtoId.StartDailyEscortReq, req);


                gameObject.SetActive(false);
            }


        }
    }

    /// <summary>
    /// Static, so the rotation position is shared by every instance and carries over between
    /// escorts.
    /// </summary>
    static int _mTileIndex =  1;
    void ChangeTitle()
    {
        int count = ManagerTemplate<EscortManager>.instance.infoTips.Count;
        // Zero tips gives an empty title and one tip always shows that tip. With more tips the
        // title rotates by index modulo count: 3 tips with the index at 1 give tips[1], tips[2],
        // tips[0].
        string str = count == 0 ?
            string.Empty :
            count == 1 ?
                ManagerTemplate<EscortManager>.instance.infoTips[0] :
                ManagerTemplate<EscortManager>.instance.infoTips[_mTileIndex % count];
        txtTitle.text = str;
        _mTileIndex++;        
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    private void TriggerEvent()
    {
        if (TriggerEventType.taskChat == mTriggerType && mEventId > 0)
        {
            TaskChatReq chatReq = new TaskChatReq();
            chatReq.id = mEventId;
            ProtocolManager.Send((int)ProtoId.TaskChatReq, chatReq);
        }
        else if (TriggerEventType.endCollecting == mTriggerType)
        {
            MapCollectReq collectEndReq = new MapCollectReq();
            ProtocolManager.instance.SendMessage((int)ProtoId.MapCollectReq, collectEndReq);
        }

        // Calls SetCollectDelay(1f) on the stone NPC captured at enable time, whatever the trigger
        // type.
        if (null != mTargetStoneNpc)
        {
            mTargetStoneNpc.SetCollectDelay(1f);
        }
    }

    private void ReSet()
    {
        mFinishTime = ManagerTemplate<TimeManager>.instance.CurServerTime() + mTimeNum;
        SliderTime.value = 0f;
        TxtTime.text = "0%";
        if (null != mListRandomString && mListRandomString.Count > 0)
        {
            // Random.Range with int bounds excludes the upper bound, so every list index can be
            // picked and none is out of range.
            txtTitle.text = mListRandomString[Random.Range(0, mListRandomString.Count)];
        }
    }
    private DelayCallManager.Repeat UpdateTime(object msgArg)
    {
        if (mFinishTime > ManagerTemplate<TimeManager>.instance.CurServerTime())
        {
            // Clamped to mTimeNum so a finish time more than one round away never shows negative
            // progress.
            float cachedLeftTime = Mathf.Min(mFinishTime - ManagerTemplate<TimeManager>.instance.CurServerTime(), mTimeNum);
            // With mTimeNum 6000 and 4500 left, the text is (6000-4500)*100/6000 = 25%.
            TxtTime.text = (int)((mTimeNum - cachedLeftTime) * 100 / mTimeNum) + "%";

            float progress = 1 - (cachedLeftTime * 1f / mTimeNum * 1f);           
            // Scales progress to three segments (totalInterval / 2). Progress 0.5 gives fast 1.5
            // and intFast 1, so in escort mode the title changes once and the slider shows half of
            // the second segment.
            float fast = (progress * totalInterval / 2);
            int intFast = (int)fast;
            if (intFast > mCachedFastProcessInt && mEscortId != 0)
            {
                ChangeTitle();
                mCachedFastProcessInt = intFast;
            }
            float temp = fast - intFast;
            // Outside escort mode the slider shows overall progress; in escort mode it refills for
            // each segment.
            SliderTime.value =mEscortId == 0? progress : temp;
        }
        else
        {
            if (mEscortId != 0)
            {
                // Escort handling runs once, and clearing the id keeps later rounds in plain mode.
                RefreshEscort(mEscortId);
                mEscortId = 0;
            }
            mShowTimes--;
            TxtTime.text = "100%";
            SliderTime.value = 1f;
            // The event fires on every completed round, before the decision to restart.
            TriggerEvent();
            if (mShowTimes > 0)
            {
                ReSet();
            }
            else
            {
                SetIsEnableCountTimer(false);
                // Exit tells DelayCallManager to stop repeating this callback.
                return DelayCallManager.Repeat.Exit;
            }
        }

        return DelayCallManager.Repeat.Continue;
    }
}
