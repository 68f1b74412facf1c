/*
 * Builds a grid of FunctionUnit buttons from a FunctionGroup's FuncCfg list, sorted by
 * defaultOrder, and registers each unit with UIManager's lists and with a RedPointManager node.
 * Build creates every unit once for each new group reference. NewBuild creates units only for
 * config ids not yet in mFunctionMap and shows each unit by whether the player has its UI open.
 * CheckAllFunction runs again whenever the SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT event fires; it
 * decides each unit's visibility, then applies extra per-function filters and refreshes hints.
 * UpdateContainer refreshes existing units by index, and SpringPos and SprintPosAddOne tween the
 * units along x.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrireLin.Managers;
using UnityEngine;
using Config;
using NetProtocol;


public class FunctionContainer : MonoBehaviour {
    public TweenScale scaleTweener;
    /// <summary>
    /// Values are explicit and not contiguous; the "_in" variants use two-digit values beside their
    /// parents, and BottomLeft2 and LastNotUse share 8.
    /// </summary>
    public enum Location{
        None			   = 0,
        BottomLeft1        = 1,
        BottomLeft2        = 8,
        TopRight1          = 2,
        TopRight1_in       = 21,
        TopRight2          = 3,
        TopRight2_in       = 31,
        TopRight3          = 4,
        TopLeft1           = 5,
        TopLeft2           = 51,
        TopLeftBottom      = 52,
        BottomRight        = 6,
        MorePanel          = 7,
        LastNotUse         = 8,
    };
    public Location location;
                                     
    /// <summary>
    /// Units in creation order; after Build this matches the sorted group list index for index,
    /// which UpdateContainer relies on.
    /// </summary>
    private List<FunctionUnit> functionlist = new List<FunctionUnit>();

	public List<FunctionUnit> FunctionUnitList {
		get{ return functionlist; }
	}

    public UIGrid grid;
    public GameObject functionTemplate;
    public UILabel txtFunctionTitle;
    public UISprite spFunctionTitle;
    public UISprite background;

    /// <summary>
    /// Set only by NewBuild and passed to every UpdateUnit; Build and UpdateContainer use whatever
    /// value it already holds, which is null before any NewBuild.
    /// </summary>
    private CloseParam _closeParam;
    /// <summary>
    /// Build and UpdateContainer(fg) compare against this reference and skip all work when the same
    /// group is passed again.
    /// </summary>
    private FunctionGroup myfunctiongroup;

    /// <summary>
    /// Keyed by FuncCfg.id; only NewBuild fills and reads it, so units made by Build are not found
    /// here.
    /// </summary>
    private Dictionary<int, FunctionUnit> mFunctionMap = new Dictionary<int, FunctionUnit>();

    /// <summary>
    /// The listener is added here; nothing in this class removes it.
    /// </summary>
    private void Start()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT", OnResetShowingUnit);
    }


    private void OnResetShowingUnit(params object[] args)
    {
        CheckAllFunction();
    }

	/// <summary>
	/// Returns one red-point node per created unit, or an empty list when fg is the current group
	/// or null. Each call with a new group adds children without removing the earlier ones.
	/// </summary>
	public List<RedPointNode> Build(FunctionGroup fg) 
	{
        List<RedPointNode> rpNodes = new List<RedPointNode>();
		if (myfunctiongroup != fg) 
		{
			myfunctiongroup = fg;
			
			if (myfunctiongroup != null) 
			{
                if (myfunctiongroup.functionlist.Count > 0)
                {
                    // Sorts the group's own list in place, so the caller's FunctionGroup keeps the
                    // new order.
                    myfunctiongroup.functionlist.Sort(new SortFunction());

                    for(int i = 0; i < myfunctiongroup.functionlist.Count; i++)
                    {
                        GameObject obj = grid.gameObject.AddChild (functionTemplate);
                        FunctionUnit fu = obj.GetComponent<FunctionUnit>();
                        functionlist.Add(fu);
                        ManagerTemplate<UIManager>.instance.funcUnitDataList.Add(fu.FUData);
                        ManagerTemplate<UIManager>.instance.functionUnitList_all.Add(fu);
                        fu.UpdateUnit(myfunctiongroup.functionlist[i], _closeParam);
                        rpNodes.Add(this.regiestRedPoint(fu)); 
                    }
                    grid.ResetChildren();
                }

                if (txtFunctionTitle != null)
                {
                    txtFunctionTitle.text = "[b]" + myfunctiongroup.ficfg.typeDesc;
                }
                if (spFunctionTitle != null)
                {
                    spFunctionTitle.spriteName = myfunctiongroup.ficfg.typeDesc;
                    spFunctionTitle.MakePixelPerfect();
                }
                if (background != null)
                {
                    // Example with maxPerLine 4: 7 functions give ceil(1.75) = 2 lines and a
                    // height of 300; 3 functions give 1 line and 200 - 20 = 180; 0 functions give
                    // a height of 100.
                    int lineNum = Mathf.CeilToInt((float)myfunctiongroup.functionlist.Count / (float)grid.maxPerLine);        
                    background.height = 100 * (lineNum + 1);  
                    if (lineNum == 1)
                        background.height -= 20;

                }
			}
		}
        return rpNodes;
	}

    /// <summary>
    /// Unlike Build, this always takes fg, with no reference check, so it can be called again on
    /// the same group; fg must be non-null. Repeat calls reuse units by id and only recompute
    /// visibility.
    /// </summary>
    public void NewBuild(FunctionGroup fg, CloseParam closeParam = null) {
        _closeParam = closeParam;
        myfunctiongroup = fg;

        myfunctiongroup.functionlist.Sort(new SortFunction());
        int displayCount = 0;

        for (int i = 0; i < myfunctiongroup.functionlist.Count; i++) {
            FuncCfg config = myfunctiongroup.functionlist[i];

            // Only ids missing from the map get a new child; later calls fall through to the
            // visibility check on the stored unit.
            if (!mFunctionMap.ContainsKey(config.id)) {//新创建
                GameObject obj = grid.gameObject.AddChild(functionTemplate);
                FunctionUnit fu = obj.GetComponent<FunctionUnit>();
                functionlist.Add(fu);
                ManagerTemplate<UIManager>.instance.funcUnitDataList.Add(fu.FUData);
                ManagerTemplate<UIManager>.instance.functionUnitList_all.Add(fu);

                fu.UpdateUnit(config, _closeParam);
                regiestRedPoint(fu);

                mFunctionMap[config.id] = fu;
            }
            // displayCount counts only units shown here, so the background sizes to visible units
            // rather than to the whole list.
            if (ManagerTemplate<PlayerManager>.instance.isOpenUI(mFunctionMap[config.id].fcfg.openIndex))
            {
                mFunctionMap[config.id].gameObject.SetActive(true);
                displayCount++;
            }
            else
                mFunctionMap[config.id].gameObject.SetActive(false);

            // These steps run inside the loop, so the last iteration's values stand. The height
            // uses the full displayCount only after the final pass, and an empty list leaves the
            // title and background untouched.
            if (txtFunctionTitle != null)
            {
                txtFunctionTitle.text = "[b]" + myfunctiongroup.ficfg.typeDesc;
            }
            if (spFunctionTitle != null)
            {
                spFunctionTitle.spriteName = myfunctiongroup.ficfg.typeDesc;
                spFunctionTitle.MakePixelPerfect();
            }
            if (background != null)
            {
                int lineNum = Mathf.CeilToInt((float)displayCount / (float)grid.maxPerLine);
                background.height = 100 * (lineNum + 1);
                if (lineNum == 1)
                    background.height -= 20;

            }
            grid.Reposition();
        }
    }

    /// <summary>
    /// NewBuild discards the returned node; Build collects it. The node is switched off when
    /// UIManager reports that the function does not exist.
    /// </summary>
    private RedPointNode regiestRedPoint(FunctionUnit fu)
    {
        FuncCfg fcfg = fu.fcfg;
        RedPointNode rpNode =  ManagerTemplate<RedPointManager>.instance.regiestFuncNode(fcfg, fu.btnFunction.hint);
        //不需要红点提示时必须加active判断
        if (!ManagerTemplate<UIManager>.instance.IsFunctionExist (fcfg))
            rpNode.active = false;
        return rpNode;
    }


    /// <summary>
    /// Refreshes existing units in place by index and does not sort fg. functionlist must hold at
    /// least as many units as fg.functionlist, or indexing throws.
    /// </summary>
    public void UpdateContainer(FunctionGroup fg) {
        if (myfunctiongroup != fg) {
            myfunctiongroup = fg;

            if (myfunctiongroup != null && myfunctiongroup.functionlist.Count > 0) {

                for (int i = 0; i < myfunctiongroup.functionlist.Count; i++) {
                    functionlist[i].UpdateUnit(myfunctiongroup.functionlist[i], _closeParam);
                }
                grid.Reposition();
            }
        }
    }

    /// <summary>
    /// Same refresh as above on the current group, without the reference check.
    /// </summary>
    public void UpdateContainer()
    {
        if (myfunctiongroup != null && myfunctiongroup.functionlist.Count > 0)
        {

            for (int i = 0; i < myfunctiongroup.functionlist.Count; i++)
            {
                functionlist[i].UpdateUnit(myfunctiongroup.functionlist[i], _closeParam);
            }
            grid.Reposition();
        }
    }

    /// <summary>
    /// For each unit, later setNodeActive calls override earlier ones, so the order matters: base
    /// open state first, then the special hide, then activity timing (which can show a unit the
    /// special hide removed), then the showDay expiry.
    /// </summary>
    public void CheckAllFunction() {

        ListUtils.ForEach<FunctionUnit>(ref functionlist, (FunctionUnit fu) =>
        {
            List<PanelId> personalpanels = ManagerTemplate<PlayerManager>.instance.OwnPanelList;
            FunctionOpenCfg focfg = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(fu.fcfg.openIndex);

            // openIndex 0 means the function has no open condition, so it is always shown at this
            // stage.
            if (fu.fcfg.openIndex != 0)
            {
                int index = personalpanels.FindIndex((NetProtocol.PanelId e) =>
                {

                    return e.id == fu.fcfg.openIndex;
                });
                // The function appears only if the player's OwnPanelList has an entry with the
                // same id.
                if (index != -1)
                {
                    if (focfg != null)
                    {
                        //需要完成了以后才会出现的功能//还有直接开启的非特殊类活动，都不受影响
                        if (focfg.isShowIcon == 0)
                        {
                            // Status 1 shows the unit and status 2 hides it; any other status
                            // leaves its current active state unchanged.
                            switch(personalpanels[index].status)
                            {
                                case 1://未完成 未领取
                                    setNodeActive(fu, true);
                                    break;
                                case 2://默认状态完成已领取
                                    setNodeActive(fu, false);
                                    break;
                            }
                        }
                        else {//不需检查，直接出现                        
							setNodeActive(fu, true);
                        }
                    }
                    else {//不需检查，直接出现
                        setNodeActive(fu, true);
                    }
                }
                else {
					setNodeActive(fu, false);
                }
            }
            else
            {
                //没有开放条件的，直接出现
                setNodeActive(fu, true);
            }
            // Hides units flagged willHideInSpecial while UIManager says their openIndex should be
            // hidden.
            if (fu.fcfg.willHideInSpecial == 1 && ManagerTemplate<UIManager>.instance.NeedHideInSpecial(fu.fcfg.openIndex)) {
                setNodeActive(fu, false);
            }
            // Activity-timed functions are handled only when an open config exists. Type 2 passes
            // isDoubleTime false and type 3 passes true.
            if (fu.fcfg.isActivityOpen == 2 || fu.fcfg.isActivityOpen == 3)
            {
                if (focfg != null)
                {
                    bool isOpen = false;
                    bool isOwn = false;
                    int preTime = 0;
                    DungeonsManager dungeons = ManagerTemplate<DungeonsManager>.instance;
                    PlayerManager player = ManagerTemplate<PlayerManager>.instance;
                    if (fu.fcfg.isActivityOpen == 2)
                    {
                        // Each known openIndex is open when its live state says so or when
                        // DailyActivityLogic says it will open. Any other openIndex leaves isOpen
                        // false, so the unit is hidden.
                        switch (fu.fcfg.openIndex)
                        {
                            case 52:
                                isOpen = (dungeons.nCBSR != null && dungeons.nCBSR.state != 0) || DailyActivityLogic.isWillOpen(2, 52);
                                isOwn = player.CheckOwnFunction(52);
                                preTime = DailyActivityLogic.getPreSurplusTime(2, 52);
                                break;
                            case 63:
                                isOpen = (dungeons.nWBOSR != null && dungeons.nWBOSR.state != 0) || DailyActivityLogic.isWillOpen(3, 63);
                                isOwn = player.CheckOwnFunction(63);
                                preTime = DailyActivityLogic.getPreSurplusTime(3, 63);
                                break;
                            case 84:
                                isOpen = (dungeons.pkSceneStageResp != null && dungeons.pkSceneStageResp.stage == 1) || DailyActivityLogic.isWillOpen(5, 84);
                                isOwn = player.CheckOwnFunction(84);
                                preTime = DailyActivityLogic.getPreSurplusTime(5, 84);
                                break;
                            case 74:
                                CrossServiceBattleManager crossBattle = ManagerTemplate<CrossServiceBattleManager>.instance;
                                isOpen = (crossBattle.nBattleStateResp != null && crossBattle.nBattleStateResp.is_open == 1) || DailyActivityLogic.isWillOpen(4, 74);
                                isOwn = player.CheckOwnFunction(74);
                                preTime = DailyActivityLogic.getPreSurplusTime(4, 74);
                                break;
                        }
                        // isAutoActiveRedPoint is true, so the countdown is set and the hint is
                        // turned on even when the unit itself is hidden.
                        setNodeActive(fu, isOpen && isOwn, true, false, preTime);
                    }
                    else
                    {
                        if (fu.fcfg.openIndex == 85)
                        {
                            // Shown when the state is 1 and times is still below max_times, or
                            // when isGoldMinerWillOpen is true.
                            isOpen = (dungeons.stateResp != null && dungeons.stateResp.state == 1
                                && dungeons.timesResp != null && dungeons.timesResp.times < dungeons.timesResp.max_times)
                                || dungeons.isGoldMinerWillOpen();
                            isOwn = player.CheckOwnFunction(85);
                            preTime = dungeons.getPreSurplusTime();
                        }
                        else if (fu.fcfg.openIndex == 99)
                        {
                            EscortManager escort = ManagerTemplate<EscortManager>.instance;
                            // Shown when the escort will open or is in double time, provided the
                            // player owns function 99.
                            isOpen = escort.IsEscortWillOpen || escort.IsEscortDouble;
                            isOwn = player.CheckOwnFunction(99);
                            preTime = escort.getPreSurplusTime();
                        }
                        setNodeActive(fu, isOpen && isOwn, true, true, preTime);
                    }
                }
            }
            if (fu.fcfg.showDay != 0)
            {
                TimeManager time = ManagerTemplate<TimeManager>.instance;
                // Hides the unit once showDay whole days have passed since the start of the
                // server-start day. Example: showDay 3 gives 259200 seconds, so the unit stays
                // visible for the first three calendar-aligned days.
                if (time.CurServerTimeSec() - time.getDayStartTimeSec(time.ServerStartTime) >= fu.fcfg.showDay * 24 * 3600)
                {
                    setNodeActive(fu, false);
                }
            }
        });
        this._FilterInactiveFunctionUnit();
        CheckHint();
    }

    /// <summary>
    /// Overrides visibility for openIndex 37 and 118 from their managers; Find affects only the
    /// first match of each.
    /// </summary>
    private void _FilterInactiveFunctionUnit() {
        if (functionlist != null && functionlist.Count > 0) {
            FunctionUnit first_charge_fu = ListUtils.Find<FunctionUnit>(ref functionlist, it => it.fcfg.openIndex == 37);
            if (first_charge_fu != null) first_charge_fu.gameObject.SetActive(ManagerTemplate<GiftManager>.instance.CanOpenFirstRechargePanel());

            FunctionUnit dailyrecharge_fu = ListUtils.Find<FunctionUnit>(ref functionlist, it => it.fcfg.openIndex == 118);
            if (dailyrecharge_fu != null) dailyrecharge_fu.gameObject.SetActive(ManagerTemplate<FundManager>.instance.DailyRechargeFunctionShow());

            this.CheckFunctionCloseStatus();
        
        }
    }

    /// <summary>
    /// Slot 90 shows only if activity 20 is not closed and the player can exchange or still has a
    /// chance. When it is hidden, its two red points and its "FunctionUnit90" once-state are
    /// cleared.
    /// </summary>
    public void CheckFunctionCloseStatus() {
        
        int index = 0;
        bool hasSlotMachine = ManagerTemplate<PlayerManager>.instance.OwnPanelList.Exists((item) => {
            return item.id == 90;
        });
        if (hasSlotMachine) {
            index = functionlist.FindIndex(it => it.fcfg.openIndex == 90);
            if (index >= 0) {
                bool isTimeOpen = !ManagerTemplate<NewActivityManager>.instance.ActivityIsClosed(20);
                bool isHaveChance = ManagerTemplate<LuckyRewardManager>.instance.CanExchange() || ManagerTemplate<LuckyRewardManager>.instance.HaveChance();
                functionlist[index].gameObject.SetActive(isTimeOpen && isHaveChance);
                if (!isTimeOpen || !isHaveChance) {
                    ManagerTemplate<RedPointManager>.instance.updateRedPoint("FM_MODULE_SLOT_MACHINE_EXCHANGE", false);
                    ManagerTemplate<RedPointManager>.instance.updateRedPoint("FM_MODULE_SLOT_MACHINE_REWARD", false);
                    ManagerTemplate<RedPointManager>.instance.DisableOnceState("FunctionUnit" + 90);
                }
            }
        }

        // The flag is reused for function 107, whose unit visibility follows LevelBuyManager.
        hasSlotMachine = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(107);
        if (hasSlotMachine) {
            index = functionlist.FindIndex(it => it.fcfg.openIndex == 107);
            if (index >= 0) {
                functionlist[index].gameObject.SetActive(ManagerTemplate<LevelBuyManager>.instance.isFunctionAvailable());
            }
        }

        // Repositions after the visibility changes so hidden units leave no gaps.
        grid.Reposition();
    
    
    }
    /// <summary>
    /// Only ever hides units; it never shows a unit again.
    /// </summary>
    public void CheckSpecialHideFunction() {
        this.functionlist.ForEach((FunctionUnit fu) => {
            if (fu.fcfg.willHideInSpecial == 1 && ManagerTemplate<UIManager>.instance.NeedHideInSpecial(fu.fcfg.openIndex)) {
                setNodeActive(fu, false);
            }
        
        });
        grid.Reposition();
    }

    /// <summary>
    /// value sets the unit's visibility. Only when isAutoActiveRedPoint is true are the countdown
    /// and the hint touched; the hint is turned on regardless of value.
    /// </summary>
    private void setNodeActive(FunctionUnit fu, bool value, bool isAutoActiveRedPoint = false, bool isDoubleTime = false, int preTime = 0) {
        fu.gameObject.SetActive(value);
        if (isAutoActiveRedPoint) {
            fu.setCountDownTime(preTime);
            if (fu.btnFunction && fu.btnFunction.hint) {
                fu.btnFunction.hint.gameObject.SetActive (true);
            }
        }
        
    }
    public void CheckHint() {
        ListUtils.ForEach<FunctionUnit>(ref functionlist, (FunctionUnit fu) =>
        {
            fu.CheckHint();
        });
    }

    /// <summary>
    /// Walks children from last to first, snaps each to x = 90 keeping y and z, then tweens it over
    /// 0.15 s to -cell * cellWidth. Example: with cellWidth 80 and 3 children, the last goes to 0,
    /// the middle to -80 and the first to -160.
    /// </summary>
    public void SpringPos()
    {
        List<Transform> grids = grid.GetChildList();
        float cellWidth = grid.cellWidth;
        int cell = 0;
        for (int i = grids.Count - 1; i >= 0; i--)
        {
            Vector3 startPos = Vector3.zero;
            Vector3 pos = new Vector3(-cell * cellWidth, 0, 0);
            startPos = grids[i].transform.localPosition;
            startPos.x = 90;
            grids[i].transform.localPosition = startPos;
            TweenPosition.Begin(grids[i].gameObject, 0.15f, pos);
            cell++;
        }
    }

    /// <summary>
    /// An index outside functionlist does nothing. Slots are assigned from the end of the list, and
    /// inactive units other than the target take no slot.
    /// </summary>
    public void SprintPosAddOne(int index)
    {
        if (index >= 0 && index < functionlist.Count)//已经开启，更新该功能位置
        {
            float cellWidth = grid.cellWidth;
            int cell = 0;
            for (int i = functionlist.Count - 1; i >= 0; i--)
            {
                if (i == index)
                {
                    // The target's running tween is stopped before placing it, so it cannot pull
                    // the unit away from the slot set just below.
                    TweenPosition mTP = functionlist[i].GetComponent<TweenPosition>();
                    if (null != mTP)
                    {
                        mTP.enabled = false;
                    }
                    
                    Vector3 startPos = new Vector3(-cell * cellWidth, 0, 0);
                    functionlist[i].gameObject.SetActive(true);
                    functionlist[i].transform.localPosition = startPos;
                    cell++;
                }
                else if (functionlist[i].gameObject.activeInHierarchy)
                {
                    // Units after the target keep their slot count and their tween untouched;
                    // units before it are tweened one slot further left to make room.
                    if (i > index)
                    {
                        //不停止TweenPosition，不动方法
                        cell++;
                    }
                    else
                    {
                        Vector3 startPos = new Vector3(-cell * cellWidth, 0, 0);
                        TweenPosition.Begin(functionlist[i].gameObject, 0.15f, startPos);
                        cell++;
                    }
                }
                
            }
        }
    }
    /// <summary>
    /// Orders configs by ascending defaultOrder; List.Sort is not stable, so configs with equal
    /// defaultOrder may end up in any order.
    /// </summary>
    private class SortFunction : IComparer<FuncCfg>
    {
        public SortFunction() { }
        public int Compare(FuncCfg func1, FuncCfg func2)
        {
            return func1.defaultOrder.CompareTo(func2.defaultOrder);
        }
    }

}
