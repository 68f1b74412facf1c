/*
 * Builds a tabbed activity panel from two parallel static arrays: for each entry it clones a
 * button and a content view and links them through UIToggledObjects, so toggling a button shows
 * its view. Views whose index appears in the static lookup tables get a sub-type or fund type at
 * creation, and the fund views are kept so updateFund can push data to them later. On start the
 * panel binds red-point hints to buttons, refreshes shine and red-point state held by the
 * managers, hides buttons and views whose activity is absent or not running, and hooks clicks so
 * opening a tab clears its once-state red point. The BTN_ constants are positions shared by
 * btnNameList, btnViewPathList, btnList and viewList, so all four must keep the same order.
 */
using System;
using System.Collections.Generic;

public class FestivalComPanel : Panel
{
    /// <summary>
    /// Button template cloned once per array entry into btnGrid; ContentInit deactivates it after
    /// cloning so the template itself does not appear among the tabs.
    /// </summary>
    public UnityEngine.GameObject btnTmplet;

    public UIScrollView nScrollView;
    public UIGrid btnGrid;
    public UnityEngine.GameObject viewCon;

    /// <summary>
    /// View template cloned once per entry into viewCon; each clone's ClonePrefab receives the
    /// matching prefab path from btnViewPathList.
    /// </summary>
    public UnityEngine.GameObject cloneTmplet;

    /// <summary>
    /// Tab labels, read by the same index as btnViewPathList; ContentInit loops over
    /// btnViewPathList.Length, so this array must be at least that long (both hold 26 entries,
    /// indices 0 to 25).
    /// </summary>
    private static string[] btnNameList = { "钻石会员", "大转盘", "每日首充", "单笔充值", "每日基金", "战力基金", "坐骑基金", "翅膀基金", "招财猫", "千钻转盘", "合服有礼", "王者争霸", "回馈活动", "累计充值返利", "累计消费返利", "节日活动", "神甲培养", "神甲排行", "神兵培养", "神兵排行", "兽魂培养", "兽魂排行", "砸蛋活动", "全民乐购", "宝珠升级", "冰凰之翼"};
    /// <summary>
    /// Prefab path per tab; several tabs share TimeActivityPersonal and tell their content apart by
    /// the sub-type set in ContentInit, not by path.
    /// </summary>
    private static string[] btnViewPathList = {"UI/Prefab/Activity/Page/InvestPanel", "UI/Prefab/BigWheel/NewBigWheelPanel", "UI/Prefab/LastActivity/DailyFirstRechargeView", "UI/Prefab/LastActivity/SingleRechargeView", "UI/Prefab/Fund/FundPrefab2", "UI/Prefab/Fund/FundPrefab", "UI/Prefab/ExcitingAct/TimeActivityPersonal", "UI/Prefab/ExcitingAct/TimeActivityPersonal", "UI/Prefab/Activity/Page/ManekiNekoPanel", "UI/Prefab/Activity/QianZuan/QianZuanWheelPanel", "UI/Prefab/CombinedServiceAct/CS_hefuyouli_ComView", "UI/Prefab/CombinedServiceAct/CS_wanzhezhengba_ComView", "UI/Prefab/ExcitingAct/FeedActComPanel", "UI/Prefab/Activity/Page/AccumulativeRechargeAct", "UI/Prefab/Activity/Page/AccumulativeConsumeAct", "UI/Prefab/Festival/FestivalPanel", "UI/Prefab/ExcitingAct/TimeActivityPersonal", "UI/Prefab/ExcitingAct/TimeActivityPersonal", "UI/Prefab/ExcitingAct/TimeActivityPersonal", "UI/Prefab/ExcitingAct/TimeActivityPersonal", "UI/Prefab/ExcitingAct/TimeActivityPersonal", "UI/Prefab/ExcitingAct/TimeActivityPersonal", "UI/Prefab/Activity/Page/BreakEggPanel", "UI/Prefab/ExcitingAct/PeopleBuy", "UI/Prefab/ExcitingAct/TimeActivityPersonal", "UI/Prefab/LastActivity/WeeklyRechargeView" };
    /// <summary>
    /// Each BTN_ value is an index into both arrays and into btnList and viewList, e.g.
    /// BTN_FUND_POWER = 5 selects the sixth label, the path FundPrefab and the sixth cloned button
    /// and view.
    /// </summary>
    public static int BTN_INVEST_INDEX = 0;
    public static int BTN_BIG_WHEEL_INDEX = 1;
    public static int BTN_DAILY_FIRST_RECHARGE = 2;
    public static int BTN_SINGLE_RECHARGE_INDEX = 3;
    public static int BTN_FUND_DAILY = 4;
    public static int BTN_FUND_POWER = 5;
    public static int BTN_FUND_MOUNT = 6;
    public static int BTN_FUND_WING = 7;
    public static int BTN_MANEKI_NEKO = 8;
    public static int BTN_QIANZUAN_WHEEL = 9;
    public static int BTN_HE_HU_YOU_LI_INDEX = 10;
    public static int BTN_WAN_ZHE_ZHENG_BA_INDEX = 11;
    public static int BTN_FEED_ACT_INDEX = 12;
    public static int BTN_ACCUMULATIVE_RECHARGE_INDEX = 13;
    public static int BTN_ACCUMULATIVE_CONSUME_INDEX = 14;
    public static int BTN_FESTIVAL_INDEX = 15;
    public static int BTN_GOD_ARMOR_INDEX = 16;
    public static int BTN_GOD_ARMOR_RANK_INDEX = 17;
    public static int BTN_GOD_WEAPON_INDEX = 18;
    public static int BTN_GOD_WEAPON_RANK_INDEX = 19;
    public static int BTN_MOUNT_SOUL_INDEX = 20;
    public static int BTN_MOUNT_SOUL_RANK_INDEX = 21;
    public static int BTN_BREAK_EGG_INDEX = 22;
    public static int BTN_PEOPLE_BUY_INDEX = 23;
    public static int BTN_STONE_INDEX = 24;
    public static int BTN_WEEKLY_RECHARGE_INDEX = 25;

    /// <summary>
    /// Starts at -1; _SetInitOpenIndex treats any value of 0 or less as "not chosen" and falls back
    /// to searching for a toggled-on button.
    /// </summary>
    private int _initOpenIndex = -1;

    private List<UIButton> btnList = new List<UIButton>();
    private List<UnityEngine.GameObject> viewList = new List<UnityEngine.GameObject>();
    
    /// <summary>
    /// Button index to the sub-type handed to TimeActivityCommonView.setSubType in ContentInit;
    /// static, so it is filled once by the static constructor and shared by every panel instance.
    /// </summary>
    private static Dictionary<int,int> timeActivitySubType = new Dictionary<int, int>();
    
    /// <summary>
    /// Button index to a fund sub-type; the instance dictionary below stores the matching view
    /// under that sub-type, so updateFund can find the view from a FundTemplate's subType.
    /// </summary>
    private static Dictionary<int, int> fundPermentType = new Dictionary<int, int>();
    private Dictionary<int, FundViewTemplate> fundPermentTemplateList = new Dictionary<int, FundViewTemplate>();
    
    /// <summary>
    /// Same scheme as fundPermentType, but for FundViewTemplate2 views that ContentInit sets up
    /// with type 1 instead of 0.
    /// </summary>
    private static Dictionary<int, int> fundTemporyType = new Dictionary<int, int>();
    private Dictionary<int, FundViewTemplate2> fundTemporyTemplateList = new Dictionary<int, FundViewTemplate2>();
    
    /// <summary>
    /// Runs once before the static tables are first used; Dictionary.Add throws on a duplicate key,
    /// so each button index may appear only once per table.
    /// </summary>
    static FestivalComPanel()
    {
        timeActivitySubType.Add(BTN_GOD_ARMOR_INDEX,   10);
        timeActivitySubType.Add(BTN_GOD_ARMOR_RANK_INDEX,   9);
        timeActivitySubType.Add(BTN_GOD_WEAPON_INDEX,   12);
        timeActivitySubType.Add(BTN_GOD_WEAPON_RANK_INDEX,   11);
        timeActivitySubType.Add(BTN_MOUNT_SOUL_INDEX,   14);
        timeActivitySubType.Add(BTN_MOUNT_SOUL_RANK_INDEX,   13);
        timeActivitySubType.Add(BTN_STONE_INDEX,   17);
        timeActivitySubType.Add(BTN_FUND_MOUNT,   20);
        timeActivitySubType.Add(BTN_FUND_WING,   19);
        
        fundTemporyType.Add(BTN_FUND_DAILY,   8);
        fundPermentType.Add(BTN_FUND_POWER,   2);
    }
	
	/// <summary>
	/// Linear search over the path array that returns the first matching index, so a shared path
	/// such as TimeActivityPersonal always yields 6, and a path not found also yields 0, the same
	/// as BTN_INVEST_INDEX.
	/// </summary>
	public static int getKeyIndex(string key){
		for(int i=0; i<btnViewPathList.Length; i++){
			if(key==btnViewPathList[i]){
				return i;
			}
		}
		return 0;
	}

    /// <summary>
    /// Binds each red-point key to the hint of its button and then opens that key's once-state; it
    /// indexes btnList directly, so ContentInit must have filled the list first or the indexing
    /// throws.
    /// </summary>
    private void registRedPoint()
    {	
        RedPointManager.instance.bindView("OS_FEEDBACK_ACT",btnList[BTN_FEED_ACT_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_FEEDBACK_ACT");

        RedPointManager.instance.bindView("FESTIVAL_ACTIVITY_WEEKLY_RECHARGE",btnList[BTN_WEEKLY_RECHARGE_INDEX].hint);
        RedPointManager.instance.openOnceState("FESTIVAL_ACTIVITY_WEEKLY_RECHARGE");

        RedPointManager.instance.bindView("BIG_WHEEL_ACTIVITY",btnList[BTN_BIG_WHEEL_INDEX].hint);
        RedPointManager.instance.openOnceState("BIG_WHEEL_ACTIVITY");

        RedPointManager.instance.bindView("OS_FESTIVAL_ACT",btnList[BTN_FESTIVAL_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_FESTIVAL_ACT");

        RedPointManager.instance.bindView("OS_JJ_RECHARGE",btnList[BTN_ACCUMULATIVE_RECHARGE_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_JJ_RECHARGE");

        RedPointManager.instance.bindView("OS_JJ_COST",btnList[BTN_ACCUMULATIVE_CONSUME_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_JJ_COST");

        RedPointManager.instance.bindView("OS_GODARMOR_TIMES",btnList[BTN_GOD_ARMOR_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_GODARMOR_TIMES");

        RedPointManager.instance.bindView("OS_GODARMOR_RANK",btnList[BTN_GOD_ARMOR_RANK_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_GODARMOR_RANK");

        RedPointManager.instance.bindView("OS_GODWEAPON_TIMES",btnList[BTN_GOD_WEAPON_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_GODWEAPON_TIMES");

        RedPointManager.instance.bindView("OS_GODWEAPON_RANK",btnList[BTN_GOD_WEAPON_RANK_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_GODWEAPON_RANK");

        RedPointManager.instance.bindView("OS_MOUNT_SOUL_TIMES",btnList[BTN_MOUNT_SOUL_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_MOUNT_SOUL_TIMES");

        RedPointManager.instance.bindView("OS_MOUNT_SOUL_RANK",btnList[BTN_MOUNT_SOUL_RANK_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_MOUNT_SOUL_RANK");

        RedPointManager.instance.bindView("OS_BREAK_EGG",btnList[BTN_BREAK_EGG_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_BREAK_EGG");

        RedPointManager.instance.bindView("OS_STONE_UP_LEVEL",btnList[BTN_STONE_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_STONE_UP_LEVEL");

        RedPointManager.instance.bindView("OS_INVEST_REWARDS",btnList[BTN_INVEST_INDEX].hint);
        RedPointManager.instance.openOnceState("OS_INVEST_REWARDS");

        // The power fund's once-state is opened only while FundManager reports that not all of its
        // rewards have been received; the binding itself is made either way.
        RedPointManager.instance.bindView("POWER_FUND",btnList[BTN_FUND_POWER].hint);
        if(!FundManager.instance.PowerFundAllReceive())
            RedPointManager.instance.openOnceState("POWER_FUND");
        RedPointManager.instance.bindView("MOUNT_FUND",btnList[BTN_FUND_MOUNT].hint);

        RedPointManager.instance.openOnceState("MOUNT_FUND");
        RedPointManager.instance.bindView("WING_FUND",btnList[BTN_FUND_WING].hint);
        RedPointManager.instance.openOnceState("WING_FUND");

        RedPointManager.instance.bindView("SINGLE_RECHARGE_GOLD",btnList[BTN_SINGLE_RECHARGE_INDEX].hint);
        RedPointManager.instance.openOnceState("SINGLE_RECHARGE_GOLD");

        RedPointManager.instance.bindView("PEOPLE_BUY_ACTIVITY",btnList[BTN_PEOPLE_BUY_INDEX].hint);
        RedPointManager.instance.openOnceState("PEOPLE_BUY_ACTIVITY");

        RedPointManager.instance.bindView("DAILY_FUND",btnList[BTN_FUND_DAILY].hint);
        RedPointManager.instance.openOnceState("DAILY_FUND");

        RedPointManager.instance.bindView("MANEKINEKO_REDPOINT",btnList[BTN_MANEKI_NEKO].hint);
        RedPointManager.instance.openOnceState("MANEKINEKO_REDPOINT");

        RedPointManager.instance.bindView("QIANZUANWHEEL_REDPOINT",btnList[BTN_QIANZUAN_WHEEL].hint);
        RedPointManager.instance.openOnceState("QIANZUANWHEEL_REDPOINT");

        RedPointManager.instance.bindView("DAILY_RECHARGE_GOLD",btnList[BTN_DAILY_FIRST_RECHARGE].hint);
        RedPointManager.instance.openOnceState("DAILY_RECHARGE_GOLD");
    }

    /// <summary>
    /// Order matters: ContentInit creates the buttons that registRedPoint binds to, and HideAct
    /// runs after binding because it disables once-states through each button's hint id.
    /// </summary>
    protected override void _Start()
    {
        base._Start();
        ContentInit();
        registRedPoint();


        UpdateAllShine();
        UpdateChildRedPoint();
        HideAct();

        // Click handlers are attached to every button, hidden ones included, so a button that
        // later becomes visible already clears its red point.
        for (int i = 0; i < btnList.Count; i++)
        {
            // Assigning onClick replaces any handler already on the listener instead of adding to
            // it.
            Pool.GetComponent<UIEventListener>(btnList[i].gameObject).onClick = _OnClickBtn;
        }
    }

    /// <summary>
    /// Each pass creates a button and a view with the same index i, which keeps btnList[i] and
    /// viewList[i] paired with btnNameList[i] and btnViewPathList[i].
    /// </summary>
    private void ContentInit()
    {
        for (int i = 0; i < btnViewPathList.Length; i++)
        {
            UnityEngine.GameObject btn = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
            btn.GetComponent<UIButton>().SetButtonLabel(btnNameList[i], true);
            btnList.Add(btn.GetComponent<UIButton>());

            UnityEngine.GameObject view = NGUITools.AddChild(viewCon, cloneTmplet);
            view.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[i];
            
            // Adding the view to the button's activate list makes toggling this button show that
            // view.
            btn.GetComponent<UIToggledObjects>().activate.Add(view);


            // Example: i = 16 (BTN_GOD_ARMOR_INDEX) is found with value 10, so the cloned view
            // gets setSubType(10, 16).
            if (timeActivitySubType.ContainsKey(i))
            {
                TimeActivityCommonView panel = view.GetComponent<ClonePrefab>().GetObject<TimeActivityCommonView>(false);
                panel.setSubType(timeActivitySubType[i], i);
            }
            // Example: i = 5 (BTN_FUND_POWER) maps to 2, so the view gets setType(0, 2, 5) and is
            // stored under key 2; a second index mapping to the same sub-type would make Add
            // throw.
            if (fundPermentType.ContainsKey(i))
            {
                FundViewTemplate panel = view.GetComponent<ClonePrefab>().GetObject<FundViewTemplate>(false);
                // If the clone holds no FundViewTemplate, the index is skipped and updateFund
                // later finds no view for that sub-type.
                if (null != panel)
                {
                    panel.setType(0, fundPermentType[i], i);
                    fundPermentTemplateList.Add(fundPermentType[i], panel);
                }
            }
            // Example: i = 4 (BTN_FUND_DAILY) maps to 8, so the view gets setType(1, 8, 4) and is
            // stored under key 8 in fundTemporyTemplateList.
            if (fundTemporyType.ContainsKey(i))
            {
                FundViewTemplate2 panel = view.GetComponent<ClonePrefab>().GetObject<FundViewTemplate2>(false);
                if (null != panel)
                {
                    panel.setType(1, fundTemporyType[i], i);
                    fundTemporyTemplateList.Add(fundTemporyType[i], panel);
                }
            }
            // Added last in the loop so viewList stays the same length as btnList and each view
            // sits at its button's index.
            viewList.Add(view);
        }
        // The templates are hidden only after every clone has been made, then the grid is laid out
        // once for all the new buttons.
        btnTmplet.SetActive(false);
        cloneTmplet.SetActive(false);
        btnGrid.Reposition();
    }

    private void UpdateChildRedPoint()
    {
        HolidayActivityLogic.UpdateFestivalFeedBackRedPoint();
    }

    //活动冒叉
    private void UpdateAllShine()
    {
        // Asks each manager to recompute its shine or red-point flags; the panel reads none of the
        // results here, it only triggers the refresh.
        NewActivityManager.instance.SetShineForGuildAct();
        MountManager.instance.UpdateShine_FeedBack(false);
        NewActivityManager.instance.UpdateShineForJJ();
        NewActivityManager.instance.UpdateShineForNewFestival();
        NewActivityManager.instance.setTimeActivityShine();
        RewardManager.instance.isShowCoinSevenRedPoint();
        RewardManager.instance.isShowGoldThreeRedPoint();
        
    }

#region 红点	

    /// <summary>
    /// The range check covers the -1 that FindIndex returns for an unknown object and indices from
    /// _FunPanel that lie past the list; a button without a hint is skipped.
    /// </summary>
    private void _OnClickDailyRedPoint(int index)
    {
        if (index >= 0 && index < btnList.Count&&null!=btnList[index].hint)
        {
            // The daily red point is marked as clicked and the once-state is disabled, so the hint
            // stays off until something opens that state again.
            RedPointManager.instance.OnClickDailyRedPoint(btnList[index].hint.id);
            RedPointManager.instance.DisableOnceState(btnList[index].hint.id);
        }
    }
	
	
	private void _OnClickBtn(UnityEngine.GameObject go)
    {
        // Matches the clicked GameObject against each button's own object; an object not in the
        // list gives -1, which the callee ignores.
        int foundIndex = btnList.FindIndex((it) => { return (it.gameObject == go); });
        _OnClickDailyRedPoint(foundIndex);
    }
	#endregion
	
    /// <summary>
    /// Only accumulative recharge and accumulative consume entries trigger work, and each matching
    /// entry calls OnUpdatePanel once, so a list holding both types refreshes the shared view
    /// twice; the two bool items are not read.
    /// </summary>
    public void UpdatePanel(List<Tuple<NewActivityManager.ActivityType, bool,bool>> activityList)
    {
        for (int i = 0; i < activityList.Count; i++)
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
    /// Every block checks btnList.Count before indexing, then either shows the button or hides both
    /// button and view; most hiding branches also disable the tab's once-state so a hidden tab
    /// leaves no lit hint. Showing a button never reactivates its view, because the toggle controls
    /// the view.
    /// </summary>
    private void HideAct()
    {
        //--- 合服有礼
        if(btnList.Count>BTN_HE_HU_YOU_LI_INDEX)
        {
            // For the merge activity a missing response hides the tab without touching its red
            // point, state 1 shows it, and any other state hides it and disables the red point.
            if (NewActivityManager.instance.nMergeExpResp == null)
            {
                btnList[BTN_HE_HU_YOU_LI_INDEX].gameObject.SetActive(false);
                viewList[BTN_HE_HU_YOU_LI_INDEX].SetActive(false);
            }
            else if (NewActivityManager.instance.nMergeExpResp.state == 1)
            {
                btnList[BTN_HE_HU_YOU_LI_INDEX].gameObject.SetActive(true);
            }
            else
            {
                RedPointManager.instance.DisableOnceState(btnList[BTN_HE_HU_YOU_LI_INDEX].hint.id);
                btnList[BTN_HE_HU_YOU_LI_INDEX].gameObject.SetActive(false);
                viewList[BTN_HE_HU_YOU_LI_INDEX].SetActive(false);
            }
        }

        
      
       
        if(btnList.Count>BTN_WAN_ZHE_ZHENG_BA_INDEX)
        {
            // The tab is shown whenever a time-activity response exists for id 1001, whatever its
            // status.
            if (NewActivityManager.instance.GetAllTimeActivityResp(1001) == null)
            {
                btnList[BTN_WAN_ZHE_ZHENG_BA_INDEX].gameObject.SetActive(false);
                viewList[BTN_WAN_ZHE_ZHENG_BA_INDEX].SetActive(false);
                RedPointManager.instance.DisableOnceState(btnList[BTN_WAN_ZHE_ZHENG_BA_INDEX].hint.id);
            }
            else
            {
                btnList[BTN_WAN_ZHE_ZHENG_BA_INDEX].gameObject.SetActive(true);
            }

        }


        //--大转盘
        if(btnList.Count>BTN_BIG_WHEEL_INDEX)
        {
            if (RewardManager.instance.nNewBigWheelResp == null)
            {
                btnList[BTN_BIG_WHEEL_INDEX].gameObject.SetActive(false);
                viewList[BTN_BIG_WHEEL_INDEX].SetActive(false);
                RedPointManager.instance.DisableOnceState(btnList[BTN_BIG_WHEEL_INDEX].hint.id);
            }
            else
            {
                btnList[BTN_BIG_WHEEL_INDEX].gameObject.SetActive(true);
            }
        }


        //--喂食活动
        if(btnList.Count>BTN_FEED_ACT_INDEX)
        {
            if (!FeedBackActivityLogic.IsHaveFeekBackAct())
            {
                btnList[BTN_FEED_ACT_INDEX].gameObject.SetActive(false);
                viewList[BTN_FEED_ACT_INDEX].SetActive(false);
                RedPointManager.instance.DisableOnceState(btnList[BTN_FEED_ACT_INDEX].hint.id);
            }
            else
            {
                btnList[BTN_FEED_ACT_INDEX].gameObject.SetActive(true);
            }
        }

        //--累计充值返利
        if(btnList.Count>BTN_ACCUMULATIVE_RECHARGE_INDEX)
        {
            // Key 2 in accumulativeActRespDic drives this tab: a missing entry or status 0 hides
            // it, any other status shows it.
            if (NewActivityManager.instance.accumulativeActRespDic.ContainsKey(2))
            {
                if (NewActivityManager.instance.accumulativeActRespDic[2].status != 0)
                {
                    btnList[BTN_ACCUMULATIVE_RECHARGE_INDEX].gameObject.SetActive(true);
                }
                else
                {
                    btnList[BTN_ACCUMULATIVE_RECHARGE_INDEX].gameObject.SetActive(false);
                    viewList[BTN_ACCUMULATIVE_RECHARGE_INDEX].SetActive(false);
                    RedPointManager.instance.DisableOnceState(btnList[BTN_ACCUMULATIVE_RECHARGE_INDEX].hint.id);
                }
            }
            else
            {
                btnList[BTN_ACCUMULATIVE_RECHARGE_INDEX].gameObject.SetActive(false);
                viewList[BTN_ACCUMULATIVE_RECHARGE_INDEX].SetActive(false);
                RedPointManager.instance.DisableOnceState(btnList[BTN_ACCUMULATIVE_RECHARGE_INDEX].hint.id);
            }
        }


        //--累计消费返利
        if(btnList.Count>BTN_ACCUMULATIVE_CONSUME_INDEX)
        {
            // Same rule as the recharge tab above, but for key 3.
            if (NewActivityManager.instance.accumulativeActRespDic.ContainsKey(3))
            {
                if (NewActivityManager.instance.accumulativeActRespDic[3].status != 0)
                {
                    btnList[BTN_ACCUMULATIVE_CONSUME_INDEX].gameObject.SetActive(true);
                }
                else
                {
                    btnList[BTN_ACCUMULATIVE_CONSUME_INDEX].gameObject.SetActive(false);
                    viewList[BTN_ACCUMULATIVE_CONSUME_INDEX].SetActive(false);
                    RedPointManager.instance.DisableOnceState(btnList[BTN_ACCUMULATIVE_CONSUME_INDEX].hint.id);
                }
            }
            else
            {
                btnList[BTN_ACCUMULATIVE_CONSUME_INDEX].gameObject.SetActive(false);
                viewList[BTN_ACCUMULATIVE_CONSUME_INDEX].SetActive(false);
                RedPointManager.instance.DisableOnceState(btnList[BTN_ACCUMULATIVE_CONSUME_INDEX].hint.id);
            }
        }


        //--- 节日活动
        if(btnList.Count>BTN_FESTIVAL_INDEX)
        {
            if (!HolidayActivityLogic.isFestivalActIsHave())
            {
                btnList[BTN_FESTIVAL_INDEX].gameObject.SetActive(false);
                viewList[BTN_FESTIVAL_INDEX].SetActive(false);
                RedPointManager.instance.DisableOnceState(btnList[BTN_FESTIVAL_INDEX].hint.id);
            }
            else
            {
                btnList[BTN_FESTIVAL_INDEX].gameObject.SetActive(true);
            }
        }

        //--- 神甲培养
        timeActivityPanelShow(5, 10, BTN_GOD_ARMOR_INDEX);
        //--- 神甲排行
        timeActivityPanelShow(5, 9, BTN_GOD_ARMOR_RANK_INDEX);
        //--- 神兵培养
        timeActivityPanelShow(6, 12, BTN_GOD_WEAPON_INDEX);
        //--- 神兵排行
        timeActivityPanelShow(6, 11, BTN_GOD_WEAPON_RANK_INDEX);
        //--- 兽魂培养
        timeActivityPanelShow(7, 14, BTN_MOUNT_SOUL_INDEX);
        //--- 兽魂排行
        timeActivityPanelShow(7, 13, BTN_MOUNT_SOUL_RANK_INDEX);


        // Visibility follows SingleRechargeLogic alone; the hide branch also disables the red
        // point.
        if(btnList.Count>BTN_SINGLE_RECHARGE_INDEX)
        {
            if(!SingleRechargeLogic.isSingleRechargeIsHave())
            {
                btnList[BTN_SINGLE_RECHARGE_INDEX].gameObject.SetActive(false);
                viewList[BTN_SINGLE_RECHARGE_INDEX].SetActive(false);
                RedPointManager.instance.DisableOnceState(btnList[BTN_SINGLE_RECHARGE_INDEX].hint.id);
            }
            else
            {
                btnList[BTN_SINGLE_RECHARGE_INDEX].gameObject.SetActive(true);
            }
        }

        //--- 砸蛋
        timeActivityPanelShow(8, 15, BTN_BREAK_EGG_INDEX);
        //--- 全名乐购
        showPeopleBuy(BTN_PEOPLE_BUY_INDEX);
        //--- 宝珠升级
        timeActivityPanelShow(10, 17, BTN_STONE_INDEX);

        //--- 坐骑基金
        timeActivityPanelShow(13, 20, BTN_FUND_MOUNT);
        //--- 翅膀基金
        timeActivityPanelShow(12, 19, BTN_FUND_WING);
        //--- 招财猫
        timeActivityPanelShow(14, 22, BTN_MANEKI_NEKO);
        //--- 千钻转盘
        timeActivityPanelShow(14, 21, BTN_QIANZUAN_WHEEL);

        //--- 每日基金
        if(btnList.Count>BTN_FUND_DAILY)
        {
            // The daily fund tab is shown only while FundManager holds a FundDayRecharge object.
            if (FundManager.instance.FundDayRecharge == null)
            {
                btnList[BTN_FUND_DAILY].gameObject.SetActive(false);
                viewList[BTN_FUND_DAILY].SetActive(false);
                RedPointManager.instance.DisableOnceState(btnList[BTN_FUND_DAILY].hint.id);
            }
            else
            {
                btnList[BTN_FUND_DAILY].gameObject.SetActive(true);
            }
        }

        // The button's active state is set straight from the flag, and the view is hidden only
        // when the flag is false.
        if(btnList.Count>BTN_DAILY_FIRST_RECHARGE)
        {
            btnList[BTN_DAILY_FIRST_RECHARGE].gameObject.SetActive(NewActivityManager.instance.IsDailyFristRecharge);
            if(!NewActivityManager.instance.IsDailyFristRecharge)
                viewList[BTN_DAILY_FIRST_RECHARGE].SetActive(false);
        }
    }
    /// <summary>
    /// Returns true on the first source that reports an open activity and false only when none
    /// does; unlike HideAct, accumulative entries count here only with status exactly 1.
    /// </summary>
    public static bool CheckFestivalFunctionHaveOpen()
    {
        if (NewActivityManager.instance.nMergeExpResp != null && NewActivityManager.instance.nMergeExpResp.state == 1)
		{
			return true;
		}
		if (NewActivityManager.instance.GetAllTimeActivityResp(1001) != null)
		{
			return true;
		}
        if (RewardManager.instance.nNewBigWheelResp != null)
        {
            return true;
        }
        if (FeedBackActivityLogic.IsHaveFeekBackAct())
        {
            return true;
        }
        if (NewActivityManager.instance.accumulativeActRespDic.ContainsKey(2) && NewActivityManager.instance.accumulativeActRespDic[2].status == 1)
        {
            return true;
        }
        if (NewActivityManager.instance.accumulativeActRespDic.ContainsKey(3) && NewActivityManager.instance.accumulativeActRespDic[3].status == 1)
        {
            return true;
        }
        if (HolidayActivityLogic.isFestivalActIsHave())
        {
            return true;
        }
        if (FestivalActivityLogic.timeActivityIsProcess(5, 10))
        {
            return true;
        }
        if (FestivalActivityLogic.timeActivityIsProcess(5, 9))
        {
            return true;
        }
        if (FestivalActivityLogic.timeActivityIsProcess(6, 12))
        {
            return true;
        }
        if (FestivalActivityLogic.timeActivityIsProcess(6, 11))
        {
            return true;
        }
        if (FestivalActivityLogic.timeActivityIsProcess(7, 14))
        {
            return true;
        }
        if (FestivalActivityLogic.timeActivityIsProcess(7, 13))
        {
            return true;
        }
        if (SingleRechargeLogic.isSingleRechargeIsHave())
        {
            return true;
        }
        if (FestivalActivityLogic.timeActivityIsProcess(8, 15))
        {
            return true;
        }
        if (FestivalActivityLogic.timeActivityIsProcess(10, 17))
        {
            return true;
        }
        if (FestivalActivityLogic.timeActivityIsProcess(13, 20))
        {
            return true;
        }
        if (FestivalActivityLogic.timeActivityIsProcess(12, 19))
        {
            return true;
        }
        // The same type and sub-type pair that showPeopleBuy passes to timeActivityPanelShow.
        if (FestivalActivityLogic.timeActivityIsProcess(9, 16))
        {
            return true;
        }
        // A non-null cumulative daily recharge object in FundManager also counts as open.
        if (FundManager.instance.CumulativeDayRecharge != null)
        {
            return true;
        }
        if (FundManager.instance.FundDayRecharge != null)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Wraps timeActivityPanelShow with the fixed pair 9 and 16 for the given button index.
    /// </summary>
    private void showPeopleBuy(int index)
    {
        timeActivityPanelShow(9, 16, index);
    }
    /// <summary>
    /// Shows the button at index when FestivalActivityLogic reports the type and sub-type pair in
    /// process; otherwise hides button and view and disables the hint's once-state.
    /// </summary>
    private void timeActivityPanelShow(int type,int subType,int index)
    {
        if(btnList.Count>index)
        {
            if(!FestivalActivityLogic.timeActivityIsProcess(type,subType))
            {
                btnList[index].gameObject.SetActive(false);
                viewList[index].SetActive(false);
                RedPointManager.instance.DisableOnceState(btnList[index].hint.id);
            }
            else
            {
                btnList[index].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Looks the activity up by id through timeActivityIsProcess; unlike the overload above it does
    /// not disable the red point when hiding.
    /// </summary>
    private void timeActivityPanelShow(int actId,int index)
    {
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
    /// funType must parse as an integer or int.Parse throws; only the upper bound is checked, so
    /// the value must also be zero or more.
    /// </summary>
    public override void _FunPanel(string funType)
    {
        int index = int.Parse(funType);
        if (index < btnList.Count)
        {
            // Turning the toggle on selects the tab, and UIToggledObjects then activates the view
            // linked in ContentInit.
            btnList[index].GetComponent<UIToggle>().value = true;
        }


        // Visibility is recomputed after selection, so a selected tab whose activity is not
        // running is hidden again along with its view.
        HideAct();
        // The grid re-lays out after visibility changes, and the scroll view is reset to its
        // start.
        btnGrid.Reposition();
        nScrollView.ResetPosition();
        UpdateAllShine();
        UpdateChildRedPoint();

        // Clears the red point of the tab just opened, with the same bounds check used for clicks.
        _OnClickDailyRedPoint(index);
    }

    /// <summary>
    /// Example: _SetInitOpenIndex(0) searches for the first button that is active in the hierarchy
    /// and toggled on; if none matches, _initOpenIndex keeps the passed value, 0 here or -1 for -1.
    /// </summary>
    private void _SetInitOpenIndex(int index)
    {
        _initOpenIndex = index;
        if (_initOpenIndex <= 0)//没设置就找第一个打开的
        {
            int foundIndex = btnList.FindIndex((it) => 
            {
                bool boolTrue = true;
                // activeInHierarchy requires the button and all its parents to be active, so tabs
                // hidden by HideAct are never picked.
                return it.gameObject.activeInHierarchy && it.GetComponent<UIToggle>().value == boolTrue;
            });
            if (foundIndex >= 0)
            {
                _initOpenIndex = foundIndex;
            }
        }
    }

    /// <summary>
    /// Five responses are checked; each counts only when it is non-null and its status is neither 0
    /// nor 5, and the result is true if any one counts.
    /// </summary>
    private bool GuildActIsHave()
    {
        NetProtocol.TimeActivityInfoResp resp4 = NewActivityManager.instance.GetAllTimeActivityResp(4);
        bool GANQIAN = false;
        if (resp4 != null)
        {
            if (resp4.time_act_info.status != 0 && resp4.time_act_info.status != 5)
            {
                GANQIAN = true;
            }
        }

        NetProtocol.TimeActivityInfoResp resp6 = NewActivityManager.instance.GetAllTimeActivityResp(6);
        bool DANWEI = false;
        if (resp6 != null)
        {
            if (resp6.time_act_info.status != 0 && resp6.time_act_info.status != 5)
            {
                DANWEI = true;
            }
        }

        //新增个宗会战
        NetProtocol.GuildPkActivityInfoResp resp8=NewActivityManager.instance.nGuildPkInfoResp;
        bool ZONGHUIZHAN=false;
        if(resp8!=null)
        {
            if(resp8.guild_pk_activity_info.status!=0
                &&resp8.guild_pk_activity_info.status!=5)
            {
                ZONGHUIZHAN=true;
            }
        }

        //新增3v3
        NetProtocol.TeamworkActResp resp9 = NewActivityManager.instance.nTeamworkActResp;
        bool team3v3 = false;
        if (resp9 != null)
        {
            if (resp9.time_act_info.status != 0
                && resp9.time_act_info.status != 5)
            {
                team3v3 = true;
            }
        }

        //新增联盟登神榜
        NetProtocol.TimeActivityGuildPowerRankInfoResp resp10 = NewActivityManager.instance.nGuildPowerActResp;
        bool leagueZhanLi = false;
        if (resp10 != null)
        {
            if (resp10.time_act_info.status != 0
                && resp10.time_act_info.status != 5)
            {
                leagueZhanLi = true;
            }
        }
        return GANQIAN || DANWEI|| ZONGHUIZHAN||team3v3|| leagueZhanLi;
    }

    /// <summary>
    /// Fetches the response for actId and hands it, null included, to the FestivalActivityLogic
    /// overload that takes a response.
    /// </summary>
    private bool timeActivityIsProcess(int actId)
    {
        NetProtocol.TimeActivityInfoResp resp = NewActivityManager.instance.GetAllTimeActivityResp(actId);
        return FestivalActivityLogic.timeActivityIsProcess(resp);
    }

    /// <summary>
    /// True only when the response for id 14 exists and its status is 2 or 3.
    /// </summary>
    private bool isBreakEggGoing()
    {
        NetProtocol.TimeActivityInfoResp resp = NewActivityManager.instance.GetAllTimeActivityResp(14);
        return resp != null && (resp.time_act_info.status == 2
                                || resp.time_act_info.status == 3);
    }
    /// <summary>
    /// template.type picks the dictionary (0 for FundViewTemplate, 1 for FundViewTemplate2) and
    /// template.subType picks the view, e.g. type 0 with subType 2 reaches the view built for index
    /// 5; other types and unregistered sub-types are ignored.
    /// </summary>
    public void updateFund(FundTemplate template)
    {
        switch(template.type)
        {
            case 0:
                FundViewTemplate fundTemplate = null;
                if(fundPermentTemplateList.ContainsKey(template.subType))
                {
                    fundTemplate = fundPermentTemplateList[template.subType];
                }
                if(fundTemplate!=null)
                {
                    fundTemplate.setInfo(template);
                }
                break;
            case 1:
                FundViewTemplate2 fundTemplate2 = null;
                if(fundTemporyTemplateList.ContainsKey(template.subType))
                {
                    fundTemplate2 = fundTemporyTemplateList[template.subType];
                }
                if(fundTemplate2!=null)
                {
                    fundTemplate2.setInfo(template);
                }
                break;
        }
    }
}
