/*
 * Hosts a tabbed panel of three activity tabs built from parallel name and prefab-path arrays.
 * Each tab button toggles its own ClonePrefab holder, and a button and its holder share one index
 * in btnList and viewList. HideAct shows or hides each tab from manager data, records the last
 * visible tab and clears that tab's daily red point. _FunPanel reruns HideAct and selects a tab
 * each time the panel is opened. Red points are cleared for the entry tab and for each clicked
 * tab, and the entry tab is cleared again when the panel is disabled.
 */
using UnityEngine;
using PrireLin.Managers;
using System.Collections.Generic;
using System;
using NetProtocol;
using Config;

public class OpenServiceComPanel : Panel
{
    public GameObject btnTmplet;    // 模板。
    public UIScrollView nScrollView;
    public UIGrid btnGrid;
    public GameObject viewCon;    // 展示开服活动视图的父节点
    public GameObject cloneTmplet;    // 展示开服活动的视图的模块

    private List<UIButton> btnList = new List<UIButton>();
    private List<GameObject> viewList = new List<GameObject>();

    /// <summary>
    /// The name array, the path array and the index constants describe the same three tabs by
    /// position, so changing the order of one means changing all of them.
    /// </summary>
    private static string[] btnNameList = { "开服排行", "公会活动", "开服狂欢", };
    private static string[] btnViewPathList = { "UI/Prefab/ExcitingAct/OpenServicePanel", "UI/Prefab/ExcitingAct/GuildActComPanel", "UI/Prefab/ExcitingAct/SevenDayAvtivityPanel" };

    private static int BTN_OPEN_SERVER_ACT_INDEX = 0, BTN_GUILD_ACT_INDEX = 1, BTN_SEVEN_DAY_ACT_INDEX = 2;

    /// <summary>
    /// Index of the last tab HideAct found visible. It starts at 0 and is not reset between runs,
    /// so it keeps its old value when no tab is visible.
    /// </summary>
    private int _firstShowIndex = 0;

    /// <summary>
    /// The tab the panel was entered on through _FunPanel; -1 until then, a value
    /// _OnClickDailyRedPoint ignores.
    /// </summary>
    private int _initOpenIndex = -1;

    /// <summary>
    /// Static, so its entries are shared by every panel instance; keys are tab indices and values
    /// are the sub-types handed to that tab's view.
    /// </summary>
    private static Dictionary<int, int> timeActivitySubType = new Dictionary<int, int>();

    /// <summary>
    /// 根据给定的“活动预览视图Name”获取按钮索引
    /// </summary> 
    /// <returns>The <see cref="System.Int32"/> 返回值为预制物体的Index</returns>
    /// <param name="key">参数1:应该输入“活动预览视图Name”</param>
    public static int getKeyIndex(string key)
    {
        // Linear search by exact path; an unknown path returns 0, which cannot be told apart from
        // the first tab.
        for (int i = 0; i < btnViewPathList.Length; ++i)
        {
            if (key == btnViewPathList[i])
                return i;
        }
        return 0;
    }

    /// <summary>
    /// 页面显示逻辑的方法。
    /// </summary>
    protected override void _Awake()
    {
        base._Awake();
        // 初始化按钮们跟视图们。
        for (int i = 0; i < btnViewPathList.Length; i++)
        {
            // Each pass clones a button and a view holder from the templates; the holder only
            // receives its prefab path here.
            GameObject threeLevelBtn = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
            threeLevelBtn.GetComponent<UIButton>().SetButtonLabel(btnNameList[i]);
            btnList.Add(threeLevelBtn.GetComponent<UIButton>());
            Pool.GetComponent<UIEventListener>(btnList[i]).onClick = _OnClickBtn;
            GameObject cloneObj = NGUITools.AddChild(viewCon, cloneTmplet);
            cloneObj.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[i];
            // Putting the holder in the button's UIToggledObjects activate list makes toggling the
            // button on show that view and toggling it off hide it.
            threeLevelBtn.GetComponent<UIToggledObjects>().activate.Add(cloneObj);
            if (timeActivitySubType.ContainsKey(i))
            {
                // When a sub-type is registered for this index, the holder's
                // TimeActivityCommonView is fetched, passing true, and given the sub-type and the
                // tab index.
                cloneObj.GetComponent<ClonePrefab>().GetObject<TimeActivityCommonView>(true).setSubType(timeActivitySubType[i], i);
            }
            viewList.Add(cloneObj);
        }
        // The templates are hidden only after every clone has been made from them.
        btnTmplet.SetActive(false);
        cloneTmplet.SetActive(false);

        // Each key is built by appending the number, so "NEW_ACTIVITY" + 8 gives "NEW_ACTIVITY8";
        // the keys are bound to the hints in the order of the index constants.
        ManagerTemplate<RedPointManager>.instance.bindView("NEW_ACTIVITY" + 8, btnList[BTN_OPEN_SERVER_ACT_INDEX].hint);
        ManagerTemplate<RedPointManager>.instance.bindView("NEW_ACTIVITY" + 9, btnList[BTN_GUILD_ACT_INDEX].hint);
        ManagerTemplate<RedPointManager>.instance.bindView("NEW_ACTIVITY" + 10, btnList[BTN_SEVEN_DAY_ACT_INDEX].hint);
        // HideAct must follow the loop and the bindings, because it indexes btnList and reads each
        // hint's id.
        HideAct();
        btnGrid.Reposition();
        nScrollView.ResetPosition();
        // Lets a login activity update recheck the seven-day tab; _OnDisable removes this
        // listener.
        EventManager.instance.AddEventListener(ManagerTemplate<NewActivityManager>.instance, NewActivityManager.EVENT_UPDATE_LOGIN_ACTIVITY, _UpdateSevenDayBtn, false, false);
    }

    protected override void _FirstInit()
    {
        UpdateAllShine();
    }

    protected override void _OnDisable()
    {
        base._OnDisable();
        // Clears the red point of the tab the panel was entered on as the panel closes.
        _OnClickDailyRedPoint(_initOpenIndex);
        EventManager.instance.RemoveEventListener(ManagerTemplate<NewActivityManager>.instance, NewActivityManager.EVENT_UPDATE_LOGIN_ACTIVITY, _UpdateSevenDayBtn);
    }

    /* 点击子页签时候消除红点 */
    private void _OnClickDailyRedPoint(int index)
    {
        // Skips -1 from a failed lookup, the unset _initOpenIndex and any tab without a hint.
        if (index >= 0 && index < btnList.Count && null != btnList[index].hint)
        {
            ManagerTemplate<RedPointManager>.instance.OnClickDailyRedPoint(btnList[index].hint.id);
        }
    }

    void _OnClickBtn(GameObject go)
    {
        // FindIndex gives -1 for a GameObject that is not one of the buttons, and the guard then
        // ignores it. Both the entry tab and the clicked tab are cleared, so leaving the entry tab
        // also clears it.
        int index = btnList.FindIndex(it => it.gameObject == go);
        _OnClickDailyRedPoint(_initOpenIndex);
        _OnClickDailyRedPoint(index);
    }

    /// <summary>
    /// 更新各个活动的红点显示。
    /// </summary>
    private void UpdateAllShine()
    {
        // These calls ask the managers to recompute shine state for the guild, feedback, festival
        // and time activities.
        ManagerTemplate<NewActivityManager>.instance.SetShineForGuildAct();
        ManagerTemplate<MountManager>.instance.UpdateShine_FeedBack();

        ManagerTemplate<NewActivityManager>.instance.UpdateShineForJJ();
        ManagerTemplate<NewActivityManager>.instance.UpdateShineForNewFestival();
        ManagerTemplate<NewActivityManager>.instance.setTimeActivityShine();
    }

    /// <summary>
    /// 更新多个活动的显示。
    /// </summary>
    public void UpdatePanel(List<Tuple<NewActivityManager.ActivityType, bool, bool>> activityList)
    {
        // Only Item1 of each tuple is read. Accumulative recharge or consume entries refresh the
        // open accumulative view through its static instance when one exists; other types are
        // skipped.
        for (int i = 0; i < activityList.Count; ++i)
        {
            if (activityList[i].Item1 == NewActivityManager.ActivityType.AccumulativeRechargeAct || activityList[i].Item1 == NewActivityManager.ActivityType.AccumulativeConsumeAct)
            {
                if (AccumulativeActivityView.nThisMyView != null)
                {
                    AccumulativeActivityView.nThisMyView.OnUpdatePanel();
                }
            }
        }
    }

    /// <summary>
    /// 隐藏某个活动按钮。
    /// </summary>
    private void HideAct()
    {
        // Each block first checks that the list is long enough before indexing the tab.
        if (btnList.Count > BTN_OPEN_SERVER_ACT_INDEX)
        {
            // Without an open-server response the tab and its view are hidden; otherwise the
            // button is shown and recorded as the latest visible tab.
            if (ManagerTemplate<NewActivityManager>.instance.openserviceResp == null)
            {
                btnList[BTN_OPEN_SERVER_ACT_INDEX].gameObject.SetActive(false);
                viewList[BTN_OPEN_SERVER_ACT_INDEX].SetActive(false);
                _OnClickDailyRedPoint(BTN_OPEN_SERVER_ACT_INDEX);
                // A hidden tab also has its daily red point cleared and its red point set off, so
                // no dot remains on a button that cannot be seen.
                ManagerTemplate<RedPointManager>.instance.updateRedPoint(btnList[BTN_OPEN_SERVER_ACT_INDEX].hint.id, false);
            }
            else
            {
                btnList[BTN_OPEN_SERVER_ACT_INDEX].gameObject.SetActive(true);
                _firstShowIndex = BTN_OPEN_SERVER_ACT_INDEX;
            }
        }
        if (btnList.Count > BTN_GUILD_ACT_INDEX)
        {
            if (!GuildActIsHave())
            {
                btnList[BTN_GUILD_ACT_INDEX].gameObject.SetActive(false);
                viewList[BTN_GUILD_ACT_INDEX].SetActive(false);
                _OnClickDailyRedPoint(BTN_GUILD_ACT_INDEX);
                ManagerTemplate<RedPointManager>.instance.updateRedPoint(btnList[BTN_GUILD_ACT_INDEX].hint.id, false);
            }
            else
            {
                btnList[BTN_GUILD_ACT_INDEX].gameObject.SetActive(true);
                _firstShowIndex = BTN_GUILD_ACT_INDEX;
            }
        }
        // The seven-day check runs last, so a visible seven-day tab overrides _firstShowIndex. For
        // example, a missing open-server tab, a present guild tab and login day 9 leave it at 1.
        _UpdateSevenDayBtn();
        _OnClickDailyRedPoint(_firstShowIndex);
    }

    //当收到登陆活动更新协议后，检查是否要刷新该按钮显示。
    private void _UpdateSevenDayBtn(params object[] param)
    {
        if (btnList.Count > BTN_SEVEN_DAY_ACT_INDEX)
        {
            // The tab is shown only for a login response whose day is 1 to 8; day 0, day 9 or no
            // response hides it.
            if (ManagerTemplate<NewActivityManager>.instance.loginActivityResp == null ||
                ManagerTemplate<NewActivityManager>.instance.loginActivityResp.day > 8 ||
                ManagerTemplate<NewActivityManager>.instance.loginActivityResp.day < 1)
            {
                btnList[BTN_SEVEN_DAY_ACT_INDEX].gameObject.SetActive(false);
                viewList[BTN_SEVEN_DAY_ACT_INDEX].SetActive(false);
                _OnClickDailyRedPoint(BTN_SEVEN_DAY_ACT_INDEX);
                ManagerTemplate<RedPointManager>.instance.updateRedPoint(btnList[BTN_SEVEN_DAY_ACT_INDEX].hint.id, false);
            }
            else
            {
                btnList[BTN_SEVEN_DAY_ACT_INDEX].gameObject.SetActive(true);
                _firstShowIndex = BTN_SEVEN_DAY_ACT_INDEX;
            }
        }
    }

    /// <summary>
    /// 检查某时间活动是否应该显示。
    /// </summary>
    private void showPeopleBuy(int index)
    {
        // Passes the people-buy type and sub-type pair to the type-based check for the given tab.
        timeActivityPanelShow((int)NewActivityManager.TimeActivityType.PEOPLE_BUY, (int)NewActivityManager.SubTimeActivityType.PEOPLEBUY_ACTIVITY, index);
    }

    /// <summary>
    /// 检查某时间活动是否应该显示。
    /// </summary>
    private void timeActivityPanelShow(int type, int subType, int index)
    {
        // An index at or past the list length does nothing. When the activity is not in progress
        // the button and view are hidden; otherwise only the button is shown.
        if (btnList.Count > index)
        {
            if (!timeActivityIsProcess(type, subType))
            {
                btnList[index].gameObject.SetActive(false);
                viewList[index].SetActive(false);
            }
            else
            {
                btnList[index].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 检查某时间活动是否应该显示。
    /// </summary>
    private void timeActivityPanelShow(int actId, int index)
    {
        // Same rule as the type-based overload, but the response is looked up by activity id.
        if (btnList.Count > index)
        {
            if (!timeActivityIsProcess(actId))
            {
                btnList[index].gameObject.SetActive(false);
                viewList[index].SetActive(false);
            }
            else
            {
                btnList[index].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Panel切换时，打开根据参数显示指定的界面
    /// </summary>
    /// <param name="funType">功能类型。</param>
    public override void _FunPanel(string funType)
    {
        // int.Parse throws on a non-numeric funType; a key below the tab count switches that tab's
        // toggle on before visibility is recomputed.
        int key = int.Parse(funType);

        if (key < btnList.Count)
        {
            btnList[key].GetComponent<UIToggle>().value = true;
        }
        HideAct();
        btnGrid.Reposition();
        nScrollView.ResetPosition();
        UpdateAllShine();
        // Recorded last, after toggles and visibility are settled, so the fallback in
        // _SetInitOpenIndex sees the final state.
        _SetInitOpenIndex(key);
    }

    void _SetInitOpenIndex(int index)
    {
        _initOpenIndex = index;

        // An index of 0 or below is replaced by the first visible button whose toggle is on. For
        // example, funType "0" with the guild tab visible and selected gives 1; if no button
        // qualifies, the passed index stays.
        if (_initOpenIndex <= 0)
        {
            int curIndex = btnList.FindIndex(it => (it.gameObject.activeInHierarchy && it.GetComponent<UIToggle>().value == true));
            if (curIndex >= 0)
            {
                _initOpenIndex = curIndex;
            }
        }
    }

    /// <summary>
    /// 公会战活动是否有
    /// </summary>
    /// <returns></returns>
    private bool GuildActIsHave()
    {
        // Five sources are checked: ids 4 and 6 from the stored time activity responses, then the
        // guild PK, teamwork and guild power responses. Each counts when it exists and its status
        // is neither FIN nor CLEAR, and any one of them is enough to show the guild tab.
        TimeActivityInfoResp tempGuildPowerResp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(4);
        bool guildPowerHave = false;
        if (tempGuildPowerResp != null && tempGuildPowerResp.time_act_info.status != (ushort)NewActivityManager.eACTIVITY_TIME_STATE.FIN && tempGuildPowerResp.time_act_info.status != (ushort)NewActivityManager.eACTIVITY_TIME_STATE.CLEAR)
        {
            guildPowerHave = true;
        }

        TimeActivityInfoResp tempGuildgrilResp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(6);
        bool guildGrilHave = false;
        if (tempGuildgrilResp != null && tempGuildgrilResp.time_act_info.status != (ushort)NewActivityManager.eACTIVITY_TIME_STATE.FIN && tempGuildgrilResp.time_act_info.status!=(ushort)NewActivityManager.eACTIVITY_TIME_STATE.CLEAR)
        {
            guildGrilHave = true;
        }

        GuildPkActivityInfoResp tempGuildPkResp = ManagerTemplate<NewActivityManager>.instance.nGuildPkInfoResp;
        bool guildPkHave = false;
        if (tempGuildPkResp != null && tempGuildPkResp.guild_pk_activity_info.status != (byte)NewActivityManager.eACTIVITY_TIME_STATE.FIN && tempGuildPkResp.guild_pk_activity_info.status!=(byte)NewActivityManager.eACTIVITY_TIME_STATE.CLEAR)
        {
            guildPkHave = true;
        }

        TeamworkActResp tempZDZCResp = ManagerTemplate<NewActivityManager>.instance.nTeamworkActResp;
        bool tempZdzc = false;
        if (tempZDZCResp != null && tempZDZCResp.time_act_info.status != (byte)NewActivityManager.eACTIVITY_TIME_STATE.FIN && tempZDZCResp.time_act_info.status != (byte)NewActivityManager.eACTIVITY_TIME_STATE.CLEAR)
        {
            tempZdzc = true;
        }

        TimeActivityGuildPowerRankInfoResp guildPowerActResp = ManagerTemplate<NewActivityManager>.instance.nGuildPowerActResp;
        bool guildPowerAct = false;
        if (guildPowerActResp != null && guildPowerActResp.time_act_info.status != (ushort)NewActivityManager.eACTIVITY_TIME_STATE.FIN && guildPowerActResp.time_act_info.status != (ushort)NewActivityManager.eACTIVITY_TIME_STATE.CLEAR)
        {
            guildPowerAct = true;
        }

        return (guildPowerHave || guildGrilHave || guildPkHave || tempZdzc || guildPowerAct);
    }

    /// <summary>
    /// 指定活动是否正在进行中，不包括红包活动
    /// </summary>
    /// <returns></returns>
    private bool timeActivityIsProcess(int actId)
    {
        // Looks the response up by activity id and applies the shared status test.
        TimeActivityInfoResp tempPeopleBuyResp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(actId);
        return timeActivityIsProcess(tempPeopleBuyResp);
    }

    /// <summary>
    /// 指定活动是否正在进行中，不包括红包活动
    /// </summary>
    /// <returns></returns>
    private bool timeActivityIsProcess(int type, int subType)
    {
        // Looks the response up by type and sub-type and applies the shared status test.
        TimeActivityInfoResp infoResp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp(type, subType);
        return timeActivityIsProcess(infoResp);
    }

    private bool timeActivityIsProcess(TimeActivityInfoResp infoResp)
    {
        // A null response gives false, and so do INVALID, NOT_IN_VALID and FIN. Every other status
        // counts as in progress, including CLEAR, which GuildActIsHave excludes.
        bool timeActivityHave = false;
        if (infoResp != null)
        {
            switch (infoResp.time_act_info.status)
            {
                case (byte)NewActivityManager.eACTIVITY_TIME_STATE.INVALID: //未开始。
                case (byte)NewActivityManager.eACTIVITY_TIME_STATE.NOT_IN_VALID: //不在活动时间内。
                    break;
                case (byte)NewActivityManager.eACTIVITY_TIME_STATE.FIN: //活动结束
                    break;
                default:
                    timeActivityHave = true;
                    break;
            }
        }
        return timeActivityHave;
    }

    /// <summary>
    /// 翅膀，坐骑，宝石活动是否有
    /// </summary>
    /// <returns></returns>
    private bool FeekBackActIsHave()
    {
        // Present when any wing, mount, gemstone or kill-boss entry is CAN_GET or NOT_GET, or when
        // the special boss status is one of those two; each scan stops at its first match.
        WingActInfoResp tempWingResp = ManagerTemplate<MountManager>.instance.nWingActResp;
        bool wingHave = false;
        if (tempWingResp != null)
        {
            foreach (MountActivityInfo item in tempWingResp.activity_infos)
            {
                if (item.a_state == (byte)MountManager.MountActivityState.CAN_GET || item.a_state == (byte)MountManager.MountActivityState.NOT_GET)
                {
                    wingHave = true;
                    break;
                }
            }
        }

        MountActivityInfoResp tempMountResp = ManagerTemplate<MountManager>.instance.nMountActResp;
        bool mountHave = false;
        if (tempMountResp != null)
        {
            foreach (MountActivityInfo item in tempMountResp.activity_infos)
            {
                if (item.a_state == (byte)MountManager.MountActivityState.CAN_GET || item.a_state == (byte)MountManager.MountActivityState.NOT_GET)
                {
                    mountHave = true;
                    break;
                }
            }
        }

        GemstoneActivityInfoResp tempStoneResp = ManagerTemplate<MountManager>.instance.nStoneActResp;
        bool stoneHave = false;
        if (tempStoneResp != null)
        {
            foreach (MountActivityInfo item in tempStoneResp.activity_infos)
            {
                if (item.a_state == (byte)MountManager.MountActivityState.CAN_GET || item.a_state == (byte)MountManager.MountActivityState.NOT_GET)
                {
                    stoneHave = true;
                    break;
                }
            }
        }

        KillBossActivityInfoResp tempBossResp = ManagerTemplate<NewActivityManager>.instance.mKillBossInfoResp;
        bool killBossHave = false;
        if (tempBossResp != null)
        {
            foreach (MountActivityInfo item in tempBossResp.activity_infos)
            {
                if (item.a_state == (byte)MountManager.MountActivityState.CAN_GET || item.a_state == (byte)MountManager.MountActivityState.NOT_GET)
                {
                    killBossHave = true;
                    break;
                }
            }
        }


        KillSpecialBossActivityInfoResp tempSBossResp = ManagerTemplate<ActivityManager>.instance.nKillSpecialBossInfoResp;
        bool tempSBossHave = false;
        if (tempSBossResp != null)
        {
            // The special boss response carries a single status rather than a list and is tested
            // against the same two states.
            if (tempSBossResp.status == (byte)MountManager.MountActivityState.CAN_GET || tempSBossResp.status == (byte)MountManager.MountActivityState.NOT_GET)
            {
                tempSBossHave = true;
            }
        }

        return (wingHave || mountHave || stoneHave || killBossHave || tempSBossHave);
    }

    /// <summary>
    /// 限时抢购活动是否有
    /// </summary>
    /// <returns></returns>
    private bool isFestivalActIsHave()
    {
        bool festivalHave = false;
        if (ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl != null)
        {
            List<OperateActivityData> datas = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data;
            // The server time is cast to int for comparison with the configured times.
            int currentTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();

            for (int i = 0; i < datas.Count; i++)
            {
                // Present only inside the window trailerTime <= now < disappearTime. With trailer
                // 100 and disappear 200, the activity counts at 100 but no longer at 200.
                if (datas[i].trailerTime <= currentTime && datas[i].disappearTime > currentTime)
                {
                    festivalHave = true;
                    break;
                }
            }
        }
        return festivalHave;
    }

    /// <summary>
    /// 累计充值活动是否有。
    /// </summary>
    /// <returns></returns>
    private bool isSingleRechargeIsHave()
    {
        bool single = false;
        SingleChargeActivityInfoResp singleResp = ManagerTemplate<NewActivityManager>.instance.nSingleChargeResp;
        if (singleResp != null)
        {
            // Any recharge entry in INITING, RUNNING or WAIT_REWARD makes it present; the scan
            // stops at the first such entry.
            for (int i = 0; i < singleResp.continue_recharge_info.Length; i++)
            {
                if (singleResp.continue_recharge_info[i].a_state == (byte)NewActivityManager.eACTIVITY_TIME_STATE.INITING || singleResp.continue_recharge_info[i].a_state == (byte)NewActivityManager.eACTIVITY_TIME_STATE.RUNNING || singleResp.continue_recharge_info[i].a_state == (byte)NewActivityManager.eACTIVITY_TIME_STATE.WAIT_REWARD)
                {
                    single = true;
                    break;
                }
            }
        }
        return single;
    }

    /// <summary>
    /// 砸蛋是否有
    /// </summary>
    /// <returns></returns>
    private bool isBreakEggGoing()
    {
        TimeActivityInfoResp eggResp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(14);
        // Requires the response for id 14 to exist with status INITING or RUNNING; WAIT_REWARD and
        // every other state do not count.
        return ((eggResp != null && (eggResp.time_act_info.status == (byte)NewActivityManager.eACTIVITY_TIME_STATE.INITING || eggResp.time_act_info.status == (byte)NewActivityManager.eACTIVITY_TIME_STATE.RUNNING)));
    }
}
