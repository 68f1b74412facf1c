/*
 * Keeps the open UI panels in the ActivityUI map, keyed by prefab path, and handles opening,
 * closing, queueing and positioning them, plus small pooled widgets created from a type-to-path
 * table. ShowUIPanel runs a series of scene, function and lock checks, then goes through the
 * level-panel gate, optionally closes other panels, and calls the recursive _showUIPanel. Closing
 * only marks entries in ActivetyDel; ResetActivety removes them later, so loops over ActivityUI
 * never change the map while it is being walked. After each open or close, resetUI lays out the
 * remaining panels, switches the joystick, and shows at most one panel from the delayed queue.
 * Event and protocol listeners are added in OnInit and removed in OnDispose. The same manager also
 * groups the function config tables for the "More" menu and reads function-unlock state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class UIManager : ManagerTemplate<UIManager>
{
    /// <summary>
    /// Panels waiting to open until no panel is shown. ShowDeleyUIPanel adds to it and resetUI
    /// takes entries from the front, one per call.
    /// </summary>
    private List<UIMYDATA> mDeleyUIMyData;


    /// <summary>
    /// Level panels waiting to be shown, kept sorted ascending by _panellevel, so the lowest level
    /// is shown first.
    /// </summary>
    private List<LevelPanelClass> mLevelPanelList;

    /// <summary>
    /// The level panel currently on screen, or null. When a panel with this name closes,
    /// WhenCloseShowLevelPanel moves to the next queued entry.
    /// </summary>
    private LevelPanelClass mIsShowLevelPanel;
	/// <summary>
	/// True when no level panel is on screen, so CanShowLevelPanel may show a new one. It is set
	/// false when one is shown and true again when it closes.
	/// </summary>
	private bool isShowLevelPanelFinish;
	/// <summary>
	/// Re-entry guard: resetUI sets it while it opens a delayed panel, because that ShowUIPanel
	/// call runs resetUI again.
	/// </summary>
	private bool isDeleyUIWindows;

    /// <summary>
    /// Prefab paths that may still be opened when the current scene type is 10. ShowUIPanel refuses
    /// every other path there.
    /// </summary>
    private List<string> nCrossBattleWinName;

	/// <summary>
	/// Cached on the first ShowDungeonEnterPanel call and reused on later calls.
	/// </summary>
	private DungeonEnterPanel dungeonEnterPanel;

    /// <summary>
    /// Holds the ShowUIPanel arguments of a delayed panel so that resetUI can replay them later.
    /// Fields match ShowUIPanel parameters except that _funEx is passed as panelParam.
    /// </summary>
    public class UIMYDATA
    {
        public string _name;
        public bool _isCloseOther;
        public string _funEx;
        public int _openEx;
        public CloseParam _closeParam;

        public UIMYDATA(string name, bool isCloseOther = true, string funEx = "", int openEx = 0, CloseParam closeParam = null)
        {
            this._name = name;
            this._isCloseOther = isCloseOther;
            this._funEx = funEx;
            this._openEx = openEx;
            this._closeParam = closeParam;
        }
    }

    /// <summary>
    /// Creates every collection up front so that handlers running before OnInit never meet a null
    /// list or map. These five paths are the panels that isHasPanelEx ignores.
    /// </summary>
    public UIManager()
    {
        mDeleyUIMyData = new List<UIMYDATA>();
		
		mLevelPanelList = new List<LevelPanelClass>();
		isShowLevelPanelFinish = true;

        nCrossBattleWinName = new List<string>();

        mCreateWindowsList = new Dictionary<string, string>();

        mOTPlaneList = new Dictionary<string, string>();
		ActivityUI = new Dictionary<string, GameObject>();
		
        LoadPrefabUI = new List<string>();
		mCurUIName = string.Empty;
		ActivetyDel = new List<string>();
		activeTipsList = new List<Tips>();
		LockUIPlaneName = string.Empty;
        IsEntable = true;
		partyCall = new Dictionary<long, GameObject>();

        mValueChinaDic = new Dictionary<string, string>();

        mNewNoramlTips = new List<NewNormalTips>();

        List<string> list = new List<string>();
        list.Add("UI/Prefab/MainPanel/MoneyPanel");
        list.Add("UI/Prefab/Map/DropsPanel");
        list.Add("UI/Prefab/Backpack/BetterEquipPanel");
        list.Add("UI/Prefab/Backpack/UseItemPanel");
        list.Add("UI/Prefab/Backpack/GetItemPanel");
        taskMissPanelName = list;

		curActivityUINames = new List<string>();

        functiongrouplist = new List<FunctionGroup>();

        funcUnitDataList = new List<FunctionUnitData>();

        functionUnitList_all = new List<FunctionUnit>();
    }

	/// <summary>
	/// The two function tables must be set before ClassifyFunction, which reads both. InitReginStr
	/// fills the path tables and the text map that the create and show methods use.
	/// </summary>
	protected override void OnInit ()
	{
        _ftpl = ConfigDataManage.getInstance().FuncCfgTbl;
        _fitpl = ConfigDataManage.getInstance().FuncIndexCfgTbl;

        ClassifyFunction();

        InitReginStr();
        _foatpl = ConfigDataManage.getInstance().FunctionOpenAfterConfigTbl;


#region 观察生命周期的事件监听
        // Each listener added here has a matching RemoveEventListener in OnDispose, so adding one
        // here needs a removal there too.
        EventManager.instance.AddEventListener(EventManager.instance, "UI_SHOW_PLANE", _OnShowPanel);

        EventManager.instance.AddEventListener(EventManager.instance, "UI_CLOSE_PLANE", _OnClosePanel);

        EventManager.instance.AddEventListener(EventManager.instance, "TOUCHCLOSE", _CloseExPanel);

        EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_UI", _OnTouchUI);

        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", CloseUIScene);

        EventManager.instance.AddEventListener(SocketManager.instance, "SOCKET_CLOSE", _OnSocketClose);

        ProtocolManager.instance.AddProtocolListent(CommandCode.ACCOUNT_LOGOUT_RESP, _OnCloseGame);


        EventManager.instance.AddEventListener(ManagerTemplate<RewardManager>.instance, "VITALITY_SHOW_RED", _ShineDaily);

        EventManager.instance.AddEventListener(PlayerManager.instance, "PLAYER_LEVEL_UP", NextFunction);
#endregion
    }

	/// <summary>
	/// Clear runs first and resets the per-session state. The listener removals then undo each
	/// registration made in OnInit.
	/// </summary>
	protected override void OnDispose ()
	{
		Clear ();

        #region 观察生命周期的事件监听		
        EventManager.instance.RemoveEventListener(EventManager.instance, "UI_SHOW_PLANE", _OnShowPanel);

        EventManager.instance.RemoveEventListener(EventManager.instance, "UI_CLOSE_PLANE", _OnClosePanel);

        EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCHCLOSE", _CloseExPanel);

		EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", CloseUIScene);

        EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_UI", _OnTouchUI);

        EventManager.instance.RemoveEventListener(SocketManager.instance, "SOCKET_CLOSE", _OnSocketClose);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.ACCOUNT_LOGOUT_RESP, _OnCloseGame);

        // 今日活跃
        EventManager.instance.RemoveEventListener(ManagerTemplate<RewardManager>.instance, "VITALITY_SHOW_RED", _ShineDaily);

        EventManager.instance.RemoveEventListener(PlayerManager.instance, "PLAYER_LEVEL_UP", NextFunction);
        #endregion
	}


    /// <summary>
    /// Sets mIsInitPrefber ahead of time, so the next SCENE_ENTERED event does not make
    /// CloseUIScene close the listed windows.
    /// </summary>
    public void LoadEnterScene(params object[] args)
    {
        NewbieGuideManager.instance.nIsGoto = true;
        mIsInitPrefber = true;
    }

    /// <summary>
    /// Shows the daily red dot when the reward manager reports pending daily tasks or the task
    /// manager reports a red point. It does nothing before the main menu has been registered
    /// through GetMainUI.
    /// </summary>
    private void _ShineDaily(params object[] args)
    {
        if (this.mainMenuUI == null)
        {
            return;
        }
        if (ManagerTemplate<RewardManager>.instance.DailyTaskReds > 0
            || ManagerTemplate<TaskManager>.instance.IsShowRedPoint()
            || ManagerTemplate<TaskManager>.instance.IsHaveBangHuiRed())
        {
            this.mainMenuUI.nShineDaily.SetActive(true);
        }
        else
        {
            this.mainMenuUI.nShineDaily.SetActive(false);
        }
    }

    /// <summary>
    /// Runs at most once per mIsInitPrefber reset. On the first SCENE_ENTERED it closes every
    /// prefab path registered by addWindowsName. Only the keys of mCreateWindowsList are used here.
    /// </summary>
    private void CloseUIScene(params object[] args)
    {
        if (mIsInitPrefber == true)
            return;


        NewbieGuideManager.instance.nIsGoto = true;

        mIsInitPrefber = true;
        foreach (KeyValuePair<string, string> data in this.mCreateWindowsList)
        {
            UIManager.instance.CloseUIPanel(data.Key, true);
        }
    }
    #region 通过其他类名查找对应UI名
    /// <summary>
    /// Set once the enter-scene window cleanup has run or been skipped. Nothing in this class sets
    /// it back to false.
    /// </summary>
    private bool mIsInitPrefber;
    /// <summary>
    /// Map from prefab path to a parameter string, filled by addWindowsName. CloseUIScene closes
    /// each key.
    /// </summary>
    private Dictionary<string, string> mCreateWindowsList;
    private void addWindowsName(string name, string uiName)
    {
        mCreateWindowsList[name] = uiName;
    }
    #endregion

#region 实例化管理类

    /// <summary>
    /// Keys for pooled widgets. addOTPlane links each name to a prefab path. OT_NONE means "no
    /// type" and makes CreateUIView depend on the explicit path.
    /// </summary>
    public enum ObjectType : int
    {
        OT_TISHI,
        OT_FLYITEM,
        OT_ITEM,
        OT_CURRENCYOPTION,
        OT_UPDOWN,
        OT_PANEL,
        OT_PANEL2,
        OT_DIALOG,
        OT_TASKAWARDITEM,
        OT_ITEM2,
        OT_MONEYTOOL,
        OT_FLYITEM_SCALE,
        OT_TIPS,
		OT_INPUTDIALOG,
        OT_NONE,
    }

    public TownUI MainMenuUI
    {
        get
        {
            return mainMenuUI;
        }
    }

    /// <summary>
    /// Map from an ObjectType name, and optionally a component class name, to a prefab path, used
    /// by DoCreateUIView.
    /// </summary>
    private Dictionary<string, string> mOTPlaneList;
    /// <summary>
    /// Open panels, keyed by prefab path. A closed panel stays here until ResetActivety removes the
    /// names listed in ActivetyDel.
    /// </summary>
    private Dictionary<string, GameObject> ActivityUI;

    /// <summary>
    /// Panels preloaded by UIPrefabLoad into the cache layer and not yet closed or reopened.
    /// </summary>
    private List<string> LoadPrefabUI;

    /// <summary>
    /// Names closed but not yet removed from ActivityUI. Deferring removal keeps foreach loops over
    /// ActivityUI valid while panels close.
    /// </summary>
    public List<string> ActivetyDel;

    public List<Tips> activeTipsList;

    public bool DungeonGuildbz;
    public bool DungeonBossbz;

    public EasyJoystick JoyStick;

    /// <summary>
    /// Name of the panel being opened. _closeUIPanel checks it so that panels fitting this name
    /// survive an automatic close. CloseUIPanel empties it.
    /// </summary>
    private string mCurUIName;
    /// <summary>
    /// When not empty, only panels that the locked panel's IsFitUIName accepts may open. Closing
    /// that panel clears the lock.
    /// </summary>
    private string LockUIPlaneName;
    /// <summary>
    /// When false, ShowUIPanel and CloseUIPanel with a non-empty name both do nothing.
    /// </summary>
    public bool IsEntable;
    public Dictionary<long, GameObject> partyCall;


    /// <summary>
    /// Registers the path under the enum name, and also under the class name when objType is given,
    /// so CreateUIView&lt;T&gt; finds it. For example, OT_ITEM and "CommonItemSlot" both map to the
    /// item slot prefab.
    /// </summary>
    private void addOTPlane(ObjectType ot, string uiPath, Type objType = null)
    {
        mOTPlaneList[ot.ToString()] = uiPath;
        if (objType != null)
        {
            mOTPlaneList[objType.Name] = uiPath;
        }
    }
    /// <summary>
    /// Looks up the prefab by the class name of T. This only works for types registered with an
    /// objType in addOTPlane.
    /// </summary>
    public UIViewBase CreateUIView<T>(GameObject parent = null)
    {
        return DoCreateUIView(typeof(T).Name, parent);
    }
    /// <summary>
    /// OT_NONE passes a null type, so the caller must give a path, or DoCreateUIView logs "NoType"
    /// and returns null.
    /// </summary>
    public UIViewBase CreateUIView(ObjectType ot, GameObject parent = null, string path = "")
    {
        string type = null;
        if (ot != ObjectType.OT_NONE)
        {
            type = ot.ToString();
        }
        return DoCreateUIView(type, parent, path);
    }
    /// <summary>
    /// Takes an instance of the prefab from Pool under the given parent, or under the scene UI
    /// layer when no parent is given, and returns its UIViewBase component. A non-blank path takes
    /// priority over the type lookup.
    /// </summary>
    private UIViewBase DoCreateUIView(string ot, GameObject parent = null, string path = "")
    {
        // Fills the tables on demand when a widget is needed before OnInit has run.
        if (mOTPlaneList.Count == 0)
        {
            InitReginStr();
        }
        Transform finalParent = null;
        if (parent == null)
        {
            finalParent = Scene.Instance.uiLayer;
        }
        else
        {
            finalParent = parent.transform;
        }
        string nPath;
        if (path.Trim().Length != 0)
        {
            nPath = path;
        }
        else
        {
            if (ot == null)
            {
                JZLog.LogError("NoType");
                return null;
            }

            if (!mOTPlaneList.ContainsKey(ot))
            {
                JZLog.LogError("No ObjectType:" + ot);
                return null;
            }
            nPath = mOTPlaneList[ot];
        }
        // The returned component is null when the prefab has no UIViewBase. Callers that cast with
        // "as" then receive null.
        GameObject nObj = Pool.Get(nPath, finalParent.transform);

        return nObj.GetComponent<UIViewBase>();
    }

	/// <summary>
	/// Resets session state: open panels, delayed queue, tips, lock, joystick and party objects.
	/// The text map is emptied as well, so getValueToChina returns its key until InitReginStr runs
	/// again.
	/// </summary>
	public void Clear()
	{
		mCurrentTouchedObject = null;
		mainMenuUI = null;
		ActivityUI.Clear();
		ActivetyDel.Clear();

		isDeleyUIWindows = false;
		mDeleyUIMyData.Clear();
		nHasCommonWin = false;
		mCurUIName = string.Empty;
		
		activeTipsList.Clear();
		LockUIPlaneName = string.Empty;
        IsEntable = true;
		JoyStick = null;
		partyCall.Clear();

        mValueChinaDic.Clear();
	}

    private TownUI mainMenuUI;
    public void GetMainUI(TownUI ui)
    {
        mainMenuUI = ui;
    }

    /// <summary>
    /// 关闭Tips
    /// </summary>
    public void CloseTips()
    {
        // Destroys every tip created through CreateTips. ShowUIPanel calls this for each panel
        // except MoneyPanel.
        for (int i = 0; i < mNewNoramlTips.Count; i++)
        {
            GameObject.Destroy(mNewNoramlTips[i].gameObject);
        }
        mNewNoramlTips.Clear();
    }
    /// <summary>
    /// Tips created through CreateTips, kept so CloseTips can destroy them together.
    /// </summary>
    private List<NewNormalTips> mNewNoramlTips;
    /// <summary>
    /// Adds the new tip to the tracked list before returning it. If the prefab has no NewNormalTips
    /// component, a null entry is added.
    /// </summary>
    public NewNormalTips CreateTips()
    {
        NewNormalTips nTips = CreateUIView(UIManager.ObjectType.OT_TIPS) as NewNormalTips;
        mNewNoramlTips.Add(nTips);
        return nTips;
    }

    /// <summary>
    /// Display text for currency and attribute keys, filled by addStr in InitReginStr.
    /// </summary>
    private Dictionary<string, string> mValueChinaDic;
    /// <summary>
    /// Returns the registered text for a key, or the key itself when none is registered. For
    /// example, "exp" returns its mapped text, while "foo" returns "foo".
    /// </summary>
    public string getValueToChina(string valueType)
    {
        if (mValueChinaDic.ContainsKey(valueType))
        {
            return mValueChinaDic[valueType];
        }
        return valueType;
    }

    /// <summary>
    /// Ignores duplicates, so InitReginStr can run again (lazily from DoCreateUIView) without
    /// growing the list.
    /// </summary>
    private void addCrossWinName(string name)
    {
        if (!nCrossBattleWinName.Contains(name))
        {
            nCrossBattleWinName.Add(name);
        }
    }

    // 初始化文字
    private void InitReginStr()
    {

        #region 跨服系统面板
        // These paths are the only panels ShowUIPanel allows in scene type 10.
        addCrossWinName("UI/Prefab/Dungeons/CrossBattleScene");
        addCrossWinName("UI/Prefab/Chat/ChatPanel");
        addCrossWinName("UI/Prefab/Dungeons/CrossChestPanel");
        addCrossWinName("UI/Prefab/Dungeons/CrossNpPanel");
        addCrossWinName("UI/Prefab/Npc/NpcPanel");
        addCrossWinName("UI/Prefab/Specia/SpecialPanel");

        addCrossWinName("UI/Prefab/MapNavi/MapNaviPanel");
        addCrossWinName("UI/Prefab/CampWar/CampWarQuitPanel");
        #endregion

        #region 属性对应文字描写
        addStr("coin", "金币");
        addStr("bind_coin", "绑金");
        addStr("gold", "钻石");
        addStr("bind_gold", "绑定钻石");
        addStr("dnf", "点卷");
        addStr("exp", "经验");
        addStr("cultivation", "修为");
        addStr("wakan_value", "灵力值");
        addStr("donate", "帮贡");
        addStr("sta", "体力");
        addStr("god_armor", "神甲");
        #endregion
        // 初始化
        #region 对应预设物体
        addOTPlane(ObjectType.OT_TISHI, "UI/Prefab/Dungeons/TiShiView");
        // Every ObjectType except OT_NONE gets a path here. A missing entry makes DoCreateUIView
        // log "No ObjectType" and return null.
        addOTPlane(ObjectType.OT_FLYITEM, "UI/Prefab/Common/FlyItemFu");
        addOTPlane(ObjectType.OT_FLYITEM_SCALE, "UI/Prefab/Common/FlyItemSunny");
        addOTPlane(ObjectType.OT_TIPS, "UI/Prefab/BackPack/NewNoramlTips");
        addOTPlane(ObjectType.OT_ITEM, "UI/Prefab/Backpack/commonItemSlot", typeof(CommonItemSlot));
        addOTPlane(ObjectType.OT_CURRENCYOPTION, "UI/Prefab/Mall/Currency", typeof(CurrencyOption));
        addOTPlane(ObjectType.OT_UPDOWN, "UI/Prefab/Common4/PageGroup");
        addOTPlane(ObjectType.OT_DIALOG, "UI/Prefab/Mall/DialogBG");
        addOTPlane(ObjectType.OT_PANEL, "UI/Prefab/Mall/PanelBG");
        addOTPlane(ObjectType.OT_PANEL2, "UI/Prefab/Mall/PanelBG2");
        addOTPlane(ObjectType.OT_TASKAWARDITEM, "UI/Prefab/Task/AwardItem");
        addOTPlane(ObjectType.OT_ITEM2, "UI/Prefab/Backpack/CSlot_Temp2");
        addOTPlane(ObjectType.OT_MONEYTOOL, "UI/Prefab/Common/MoneyTool");
		addOTPlane(ObjectType.OT_INPUTDIALOG, "UI/Prefab/Common/inputDialog");
        #endregion
        // 从预设物体对应到管理该预设的类


        #region 原始物体对应预制物体	
        addWindowsName("UI/Prefab/Craft/CraftPanel2", "2");
		#region 开服活动窗口

		// The second argument is a parameter string per path. Only the keys are read in this
		// class, by CloseUIScene.
		addWindowsName("UI/Prefab/ExcitingAct/OpenServiceComPanel", "0");
		#endregion

        #region 日常活动
		addWindowsName("UI/Prefab/DailyActivity/DailyActivityPanel", "null");
        #endregion

        #region 背包
		addWindowsName("UI/Prefab/BackPack/BackPackPanel", "null");
        #endregion

		#region 副本

		addWindowsName("UI/Prefab/Dungeons/DungeonsPanel", "1#1");
		#endregion

        #region More功能
        //主界面更多
        addWindowsName("UI/Prefab/MainPanel/MoreFunctionPanel", "null");

        #endregion
        #endregion
    }
    /// <summary>
    /// Later calls with the same key overwrite the earlier text.
    /// </summary>
    private void addStr(string valueType, string China)
    {
        mValueChinaDic[valueType] = China;
    }
    /// <summary>
    /// 克隆ItemSlot,每次创建都new一个新的
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public CommonItemSlot createItemSlot(GameObject obj, ObjectType type = ObjectType.OT_ITEM)
    {
        // Creates the slot as a sibling of obj, under obj's parent, at obj's local position, so
        // obj serves as a placement marker.
        CommonItemSlot val = CreateUIView(ObjectType.OT_ITEM, obj.transform.parent.gameObject) as CommonItemSlot;
        val.gameObject.transform.localPosition = obj.transform.localPosition;
        return val;
    }

    /// <summary>
    /// Takes the border from Pool and resets its scale and position, so it sits at its parent's
    /// origin with no leftover transform.
    /// </summary>
    public GameObject CreateItemSlotangleBorder(GameObject parent)
    {
        GameObject go = Pool.Get("UI/Prefab/Backpack/ItemSlotangleBorder", parent.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;


        return go;
    }

    public FlyItem createFlyItem()
    {
        return CreateUIView(ObjectType.OT_FLYITEM) as FlyItem;
    }
    public FlyItem createFlyItemScale()
    {
        return CreateUIView(ObjectType.OT_FLYITEM_SCALE) as FlyItem;
    }

    #endregion

    #region 实例化窗口
    /// <summary>
    /// True while the path is a key in ActivityUI. This includes panels already closed but not yet
    /// removed by ResetActivety.
    /// </summary>
    public bool isPanelShow(string name)
    {
        if (ActivityUI.ContainsKey(name))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Removes the entry directly, without destroying the object or updating the layout.
    /// </summary>
    public void removePanel(string name)
    {
        if (ActivityUI.ContainsKey(name))
        {
            ActivityUI.Remove(name);
        }
    }

    /// <summary>
    /// Builds a debug string of every key in ActivityUI, each prefixed with "--".
    /// </summary>
    public string getCurPlanes()
    {
        string st = "当前面板: ";
        foreach (KeyValuePair<string, GameObject> data in ActivityUI)
        {
            st += "--" + data.Key;
        }
        return st;
    }

    /// <summary>
    /// 克隆列表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="cloneTemp"></param>
    /// <param name="starPos"></param>
    /// <param name="nextPos"></param>
    /// <param name="xNum"></param>
    /// <param name="yNum"></param>
    /// <param name="nList"></param>
    /// <returns></returns>
    public List<T> getCloneList<T>(T cloneTemp, GameObject starPos, Vector3 nextPos, int xNum = 1, int yNum = 1, List<T> nList = null) where T : Component
    {
        // Builds a yNum by xNum grid of clones next to cloneTemp, offset from starPos by
        // (j*nextPos.x, i*nextPos.y). Only newly made clones are returned.
        List<T> returnList = new List<T>();
        int addNum = 0;
        for (int i = 0; i < yNum; i++)
        {
            for (int j = 0; j < xNum; j++)
            {
                // The first nList.Count grid cells are skipped, so cells already filled are kept.
                // Example: xNum 3, yNum 2 and 4 existing items create only cells (row 1, col 1)
                // and (row 1, col 2), and both are added to nList too.
                if (nList != null && nList.Count > addNum++)
                {
                    continue;
                }

                Vector3 pos = starPos.transform.localPosition;
                pos.x += j * nextPos.x;
                pos.y += i * nextPos.y;
                GameObject clone = GameObject.Instantiate(cloneTemp.gameObject);
                T cT = clone.GetComponent<T>();
                clone.transform.parent = cloneTemp.gameObject.transform.parent;
                clone.transform.localScale = cloneTemp.gameObject.transform.localScale;
                clone.transform.localPosition = pos;
                returnList.Add(cT);

                if (nList != null)
                {
                    nList.Add(cT);
                }
            }
        }
        return returnList;
    }

    /// <summary>
    /// 判断当前界面是否显示
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    public bool isPanelShow(GameObject go)
    {
        // Matches by object reference against each open panel, with a linear scan over ActivityUI.
        if (go == null)
        {
            return false;
        }
        foreach (KeyValuePair<string, GameObject> data in ActivityUI)
        {
            if (data.Value.gameObject == go)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns null when the name is not open. It also returns null when the object has no Panel
    /// component.
    /// </summary>
    public Panel getPanel(string name)
    {
        if (ActivityUI.ContainsKey(name))
        {
            return ActivityUI[name].GetComponent<Panel>();
        }
        return null;
    }

    // 能否显示等级界面
    private bool CanShowLevelPanel(string name, bool isCloseOther = true, string funEx = "", int openEx = 0, CloseParam closeParam = null, int panellevel = 100)
    {
        // A level of 100, ShowUIPanel's default depth, means an ordinary panel and is always
        // allowed. Any other level goes through the single-slot level queue below.
        if (panellevel != 100)
        {
            // A name already waiting in the queue is not added again, and the call returns false.
            int nStart = mLevelPanelList.FindIndex(e => e._name == name);
            if (nStart == -1)
            {
                LevelPanelClass nLevelName = new LevelPanelClass();
                nLevelName._name = name;
                nLevelName._isCloseOther = isCloseOther;
                nLevelName._funEx = funEx;
                nLevelName._openEx = openEx;
                nLevelName._closeParam = closeParam;
                nLevelName._panellevel = panellevel;
                mLevelPanelList.Add(nLevelName);

                // OrderBy keeps the insertion order among equal levels. So queued levels 5, 3, 5
                // come out as 3 first, then the two 5s in the order they were added.
                mLevelPanelList = mLevelPanelList.OrderBy(e => e._panellevel).ToList();

                // While the newbie guide is showing, or the main menu's function-open sequence is
                // unfinished, the panel stays queued. WhenCloseShowLevelPanel or
                // IsHasLevelPanelToShow can show it later.
                if (NewbieGuideManager.instance.nIsShow)
                {
                    return false;
                }
                if (UIManager.instance.MainMenuUI != null && !UIManager.instance.MainMenuUI.funcOpenCon.isAllFunOpenFinish)
                {
                    return false;
                }
                // Only one level panel is shown at a time. The panel being shown is the one just
                // added, so that entry is taken out of the queue and any others stay waiting.
                if (isShowLevelPanelFinish == true)
                {
                    mIsShowLevelPanel = nLevelName;
                    mLevelPanelList.Remove(nLevelName);
                    isShowLevelPanelFinish = false;
                    return true;
                }
                return false;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true when no map info is loaded. In an arena scene only DungeonScenePlane passes.
    /// Elsewhere, a scene-sensitive request fails only inside the 1000 to 2000 scene-type range.
    /// </summary>
    private bool _CheckSceneSensitive(string name, bool isSceneSensitive = false)
    {
        Config.SceneTemplate nTemplate = MapSceneManager.instance.getCurMapInfo();
        if (nTemplate != null)
        {
            int nSceneType = MapSceneManager.instance.getCurMapInfo().sceneType;
            if (nSceneType == ConfigGroup.SCENE_TYPE_ARENA && name != "UI/Prefab/Dungeons/DungeonScenePlane") return false;
            return !isSceneSensitive || !_IsInSensitiveScene();
        }

        return true;
    }

    private bool _IsInSensitiveScene()
    {
        if (MapSceneManager.instance.getCurMapInfo() != null)
        {
            int nSceneType = MapSceneManager.instance.getCurMapInfo().sceneType;
            // The range check includes both ends, so scene types 1000 and 2000 both count as
            // sensitive, while 999 does not.
            if (nSceneType >= 1000 && nSceneType <= 2000)
            {
                return true;
            }
        }
        return false;
    }

    private string ReplaceUIPrefabName(string name)
    {
        if (name == "UI/Prefab/Task/NewTaskPanel")
        {
            name = "UI/Prefab/Task/NewTaskPanel";
        }
        return name;
    }

    /// <summary>
    /// Guild panels need the player to be in a guild (guild_id other than 0). Otherwise a tip is
    /// shown and the open is refused.
    /// </summary>
    private bool FunctionCheck(string panelName)
    {
        switch (panelName)
        {
            case "UI/Prefab/Guild/GuildPanel":
            case "UI/Prefab/Guild/GuildActivityPanel":
                {
                    if (PlayerManager.me.guild_id == 0)
                    {
                        TipsManager.ShowTip("该功能未开启");
                        return false;
                    }
                    break;
                }
        }
        return true;
    }

    /// <summary>
    /// In a team boss scene the party and floor panels are refused with a tip. Every other scene
    /// type and panel passes.
    /// </summary>
    private bool SceneCheck(string panelName)
    {
        Config.SceneTemplate mapInfo = MapSceneManager.instance.getCurMapInfo();
        if (mapInfo != null)
        {
            int nSceneType = mapInfo.sceneType;
            switch (nSceneType)
            {
                case ConfigGroup.SCENE_TYPE_TEAM_BOSS: // 在副本场景中不能对队伍UI进行操作
                    {
                        if (panelName == "UI/Prefab/Party/PartyPanel"
                            ||panelName == "UI/Prefab/Party/PartyInvitePanel"
                            || panelName == "UI/Prefab/Dungeons/FloorPanel")
                        {
                            TipsManager.ShowTip("您已进入组队副本,期间无法进行队伍或副本相关操作");
                            return false;
                        }
                        break;
                    }
            }
        }
        return true;
    }

    /// <summary>
    /// Runs the scene check before the function check, so at most one refusal tip is shown.
    /// </summary>
    private bool SpecialHandle(string panelName)
    {
        if (false == SceneCheck(panelName))
        {
            return false;            
        }
        if (false == FunctionCheck(panelName))
        {
            return false;            
        }
        return true;
    }

    /// <summary>
    /// Forces isCloseOther to false for these panels, so opening them leaves the panels under them
    /// open.
    /// </summary>
    private void SpecialHandleTwo(string panelName, ref bool isCloseOther)
    {
        switch (panelName)
        {
            // 星运祝福不隐藏底层UI
            case "UI/Prefab/LuckyReward/LaoHuJi":
                isCloseOther = false;
                break;

            case "UI/Prefab/Common/TipsPanel":
                isCloseOther = false;
                break;
        }
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    /// <param name="name">面板预制名称</param>
    /// <param name="isCloseOther"></param>
    public GameObject ShowUIPanel(string name, bool isCloseOther = true, string panelParam = "", int openEx = 0, CloseParam closeParam = null, int depth = 100, bool isSceneSensitive  = false)
    {
        // While a scene loads, only the two close or back panels may open. Every other request
        // returns null and is not queued.
        if (MapSceneManager.instance.isLoadingScene == true && name != "UI/Prefab/ClosePanel/ClosePanel" && name != "UI/Prefab/ClosePanel/BackPlane")
        {
            return null;
        }

        if (false == SpecialHandle(name))
        {
            return null;
        }

        SpecialHandleTwo(name, ref isCloseOther);

        name = ReplaceUIPrefabName(name);


        if (_CheckSceneSensitive(name, isSceneSensitive) == false)
        {
            return null;
        }

        if (name == "UI/Prefab/DailyActivity/DailyEscort")
        {
            bool isbz=PlayerManager.instance.CheckOwnFunction(99);
            if (isbz == false)
            {
                TipsManager.ShowTip(5309);
                return null;
            }
        }

        // Scene type 10 allows only the paths registered through addCrossWinName.
        if (MapSceneManager.instance.getCurMapInfo() != null && MapSceneManager.instance.getCurMapInfo().sceneType == 10 && nCrossBattleWinName.Contains(name) == false)
        {
            TipsManager.ShowTip("跨服战无法使用此功能");
            return null;
        }


        // If this panel was preloaded by UIPrefabLoad, the cached instance is closed first and its
        // LoadPrefabUI entry removed. The rest of the method then opens the panel through the
        // normal path.
        for (int i = 0, max = LoadPrefabUI.Count; i < max; i++)
        {
            if (LoadPrefabUI[i] == name)
            {
                GameObject go1 = ActivityUI[name];

                if (go1 != null)
                {
                    Vector3 orgRedy = go1.transform.localPosition;

                    CloseUIPanel(name, true);

                    go1.transform.localPosition = orgRedy;
                }
                LoadPrefabUI.RemoveAt(i);
                break;
            }
        }

		// Ordinary depth-100 requests always pass. A request with another depth passes only when
		// it takes the free level-panel slot, and otherwise it stays queued and null is returned.
		if (CanShowLevelPanel(name, isCloseOther, panelParam, openEx, closeParam, depth) == true)
		{

            if ("UI/Prefab/Dungeons/FloorPanel" == name || "UI/Prefab/Dungeons/DungeonsPanel" == name)
            {
                if (MapSceneManager.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_DUNGEON_CHONGLOU ||
                    MapSceneManager.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_DUNGEON_BOSS ||
                    MapSceneManager.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_DUNGEON_MAINLINE)
                {
                    TipsManager.ShowTip(3812);
                    return null;
                }
            }


			// A locked function shows the open hint from its config. With no config, tip 3523 is
			// shown for openEx 21 only.
			if (PlayerManager.instance.isOpenUI(openEx) == false)
			{
				Config.FuncCfg nCfg = GetFuncCfgWithOpenIndex(openEx);
				if (nCfg != null)
				{
					TipsManager.ShowTip(nCfg.openHint);
				}
                else if (openEx == 21)
                {
                    TipsManager.ShowTip(3523);
                }
				return null;
			}
            if (name == string.Empty || name == null)
            {
                return null;
            }
            if (IsEntable == false)
            {
                return null;
            }
            if (null != JoyStick)
            {
                JoyStick.ManualActiveJoystick(false);
            }
			// Refused while a lock panel is open that does not accept this name.
			if (isCanOpenPanel (name) == false)
			{
				return null;
			}
			
			// Set before UpdateUIPanel so that _closeUIPanel keeps panels that fit this name
			// during the close-others sweep.
			mCurUIName = name;

			if (isCloseOther) {
				UpdateUIPanel ();
			}
			GameObject go;
			// The instance added here is the same one that _showUIPanel finds in ActivityUI and
			// sets up.
			if (ActivityUI.ContainsKey (name)) {
				go = ActivityUI [name];
			} else {
				go = Pool.GetPanel (name, Scene.Instance.uiLayer);

				if (go != null) {
					ActivityUI.Add (name, go); 
				}
			}
            if (name != "UI/Prefab/MainPanel/MoneyPanel")
            {
                CloseTips();
            }
            // The first element is the requested panel and the rest are its subordinate panels, so
            // goList[0] is what callers receive.
            List<GameObject> goList = _showUIPanel(name, string.Empty, panelParam, closeParam);
            resetUI();
            if (goList.Count > 0)
            {
                return goList[0];
            }
            return null;
		}
        return null;
    }

    /// <summary>
    /// Opens the enter panel without closing other panels, then passes the dungeon data and
    /// callbacks to its Show method.
    /// </summary>
    public void ShowDungeonEnterPanel(string dungeonName, int timeSeconds, List<int> rewardsGoodsIdList, Action callback, int costGoodsId = 0, int costGoodsNum = 0, bool sweep = false, string sweepCondition = "", Action sweepCallback = null)
    {
        if (null == dungeonEnterPanel)
        {
            // The panel is cached after the first open. ShowUIPanel can return null, in which case
            // nothing is shown; the cached reference is not cleared when the panel is closed.
            GameObject enterPanelGo = ShowUIPanel("UI/Prefab/Dungeons/DungeonEnterPanel", false);
            if (enterPanelGo == null)
            {
                return;
            }
            dungeonEnterPanel = enterPanelGo.GetComponent<DungeonEnterPanel>();
        }
        dungeonEnterPanel.Show(dungeonName, timeSeconds, rewardsGoodsIdList, callback, costGoodsId, costGoodsNum, sweep, sweepCondition, sweepCallback);
    }
    
    
    /// <summary>
    /// Opens each listed panel scene-sensitively without closing others, then moves it to the cache
    /// layer at the same local position and records it in LoadPrefabUI.
    /// </summary>
    public void UIPrefabLoad(List<string> mList)
    {
        Action<string> ShowLoadPanel = (name) => {

            GameObject go = UIManager.instance.ShowUIPanel(name, false, string.Empty, 0, null, 100, true);
            if (go != null)
            {
                Vector3 nGoPos = go.transform.localPosition;
                go.transform.parent = Scene.Instance.uiCacheLayer;
                go.transform.localPosition = nGoPos;
                LoadPrefabUI.Add(name);

            }
        };
        
        for (int i = 0; i < mList.Count; i++)
        {
            ShowLoadPanel(mList[i]);
        }

        // The delay argument is 1.5 divided by the current frame time, plus 10. At a frame time of
        // about 0.0333 that gives 45 + 10 = 55. When it fires, every panel still listed is closed
        // and the list emptied.
        DelayCallManager.Instance().AddDelay(delegate(object msgArg)
        {
            for (int i = 0; i < LoadPrefabUI.Count; i++)
            {
                CloseUIPanel(LoadPrefabUI[i], true);
            }
            LoadPrefabUI.Clear();
        },
        null, (int)(1.5f / Time.deltaTime + 10));
    }


	/// <summary>
	/// 判断当前页面是否已经是打开的了
	/// </summary>
	/// <returns><c>true</c> if this instance is can open panel the specified name; otherwise, <c>false</c>.</returns>
	/// <param name="name">Name.</param>
	private bool isCanOpenPanel(string name)
    {
        // No lock set means any panel may open. A lock whose panel is not in ActivityUI also
        // allows any panel.
        if (LockUIPlaneName==string.Empty) {
            return true;
        }

        if (ActivityUI.ContainsKey(LockUIPlaneName))
        {
            GameObject go1 = ActivityUI[LockUIPlaneName];
            Panel p = go1.GetComponent<Panel>();
			if (p.IsFitUIName(name)){ 
                return true;
            }
            return false;
        }
        return true;
    }
	
	/// <summary>
	/// Pass string.Empty to remove the lock. _closeUIPanel also clears it when the locked panel
	/// closes.
	/// </summary>
	public void SetLockPlaneName(string name){
		LockUIPlaneName = name;
	}
	
	private GameObject mLogPlane = null;
	/// <summary>
	/// Each call toggles the log panel: the first opens it, the next recycles it to the pool.
	/// </summary>
	public void OpenTheLogPlane(){
		if(mLogPlane == null){
			mLogPlane = Pool.GetPanel ("UI/Prefab/MyLog/MyLog", Scene.Instance.uiLayer);
		}else{
			Pool.Recycle(mLogPlane, true);
			mLogPlane = null;
		}
	}

	/// <summary>
	/// With the default argument this turns the joystick off and disables the virtual joystick.
	/// Passing true only sets isActivated.
	/// </summary>
	public void SetJoystackFalse(bool isAvailable = false)
	{
		if(null!=JoyStick)
		{
            JoyStick.isActivated = isAvailable;
            if (false == isAvailable)
            {
                JoyStick.DisableVirtualJoystick();
            }
		}
	}
	
    /// <summary>
    /// Opens a panel and, recursively, the subordinate chain named by each Panel's
    /// GetSubOrdinateName. The recursion stops at an empty name. It returns the objects in that
    /// order, parent first.
    /// </summary>
    private List<GameObject> _showUIPanel(string name, string parentName = "", string funcEx = "", CloseParam closeParam = null)
    {
        List<GameObject> goList = new List<GameObject>();
        if (name == string.Empty)
        {
            return goList;
        }
        
        GameObject go;
        
        
        // 显示界面
        if (ActivityUI.ContainsKey(name))
        {
            go = ActivityUI[name];
        }
        else
        {

            go = Pool.GetPanel(name, Scene.Instance.uiLayer);
           
            if (go != null)
            {			
                ActivityUI.Add(name, go);
            }
        }
        
        if (go == null)
        {
            JZLog.LogError("Init UI Fail,Name:" + name + ",parentName:" + parentName);
            return goList;
        }
		goList.Add(go);
        
        Panel p = go.GetComponent<Panel>();
        // A prefab without a Panel gets an empty one added and an error logged. It is returned
        // without setup or subordinates.
        if (p == null)
        {
            p = go.AddComponent<Panel>();
            JZLog.LogError("***************窗口类请继承Panel*************");
            return goList;
        }
        p.SetCloseParam(closeParam);
        p.SetCurUIName(name);
        p.SetFunType(funcEx);
        // The strings "null" and "none", as well as an empty string, skip FunPanel. Only other
        // values call it.
        if (funcEx.Length != 0 && funcEx != "null" && funcEx != "none")
        {
            p.FunPanel(funcEx);
        }
        // A subordinate panel (SUB_COM) records which panel opened it.
        if (p.SubType == Panel.SUBTYPE.SUB_COM)
        {
            p.SetParentName(parentName);
        }
        // 显示子界面
        List<GameObject> goListTemp = _showUIPanel(p.GetSubOrdinateName(),name);
        // A subordinate with an empty name returns an empty list, which ends the chain.
        for (int i = 0; i < goListTemp.Count; i++)
        {
            goList.Add(goListTemp[i]);
        }
        
        return goList;
    }
    
    /// <summary>
    /// 重定位位置
    /// </summary>
    private void resetUI()
    {
        // Removes pending deletions first, so the layout below counts only panels that are really
        // open.
        ResetActivety();
        List<string> listName = new List<string>();
        // 不在小窗口内
        bool isNotInTheSmallPlane = false;
        // commonNum counts TE_COM panels. isNotInTheSmallPlane becomes true if any open panel is
        // not TE_COM. SUB_FITED panels are left out of the layout list.
        int commonNum = 0;
        foreach (KeyValuePair<string, GameObject> data in ActivityUI)
        {
            GameObject go = ActivityUI[data.Key];
            if (go == null)
            {
                continue;
            }
            Panel p = go.GetComponent<Panel>();
            if (p == null)
            {
                continue;
            }
            if (p.typeEx != Panel.TYPEEX.TE_COM)
            {
                isNotInTheSmallPlane = true;
            }
            else if (p.typeEx == Panel.TYPEEX.TE_COM)
            {
                commonNum += 1;
            }
            if (p.SubType != Panel.SUBTYPE.SUB_FITED)
            {
                listName.Add(data.Key);
            }
        }
		
		// 关闭摇杆
		if(null != JoyStick)
		{
			JoyStick.ManualActiveJoystick(false);
		}
		
        // One panel is centered at the origin. Two panels are placed side by side. Layouts with
        // three or more panels are left unchanged.
        if (listName.Count == 1)
        {
            setPosUI(ActivityUI[listName[0]], new Vector2(0, 0));
        }
        else if (listName.Count == 2)
        {
            Panel p1 = getPanel(listName[0]);
            Panel p2 = getPanel(listName[1]);
            Vector2 pos1 = new Vector2(0, 0);
            Vector2 pos2 = new Vector2(0, 0);
            UIWidget widget = p1.GetWidget();
            UIWidget widget1 = p2.GetWidget();
            if (widget != null && widget1 != null)
            {
                // Each panel is placed half its widget width from the centre, then shifted back by
                // how far a widget exceeds half the screen width. Example with screen width 1280
                // and widths 800 and 600: oldn1 = 160 and oldn2 = -40, so pos1 goes from -400 to
                // -240 and pos2 from 300 to 460.
                float oldn1 = widget.width - Screen.width / 2f;
                pos1.x = -widget.width / 2f;
                
                float oldn2 = widget1.width - Screen.width / 2f;
                pos2.x = widget1.width / 2f;
				
                if (oldn1 > 0)
                {
                    pos2.x += oldn1;
                    pos1.x += oldn1;
                }
				
                if (oldn2 > 0)
                {
                    pos2.x -= oldn2;
                    pos1.x -= oldn2;
                }
				
                setPosUI(ActivityUI[listName[0]], pos1);
                setPosUI(ActivityUI[listName[1]], pos2);
            }
            else
            {
                // Without widgets, both panels fall back to ReposUI, whose Left and Right cases
                // both use the origin.
                ReposUI(ActivityUI[listName[0]], UIPos.Left);
                ReposUI(ActivityUI[listName[1]], UIPos.Right);
            }
        }
        else if (listName.Count == 0 && !isNotInTheSmallPlane)
        {
			// 开启摇杆
			if(null != JoyStick)
			{
				JoyStick.ManualActiveJoystick(true);
			}
            nHasCommonWin = false;
		}
		
		// The joystick comes back when every open panel is TE_COM or no panel is open. Otherwise
		// the joystick stays off, as switched above.
		if(false==isNotInTheSmallPlane || commonNum==ActivityUI.Count)
		{
			// 开启摇杆
			if(null != JoyStick)
			{
				JoyStick.ManualActiveJoystick(true);
			}
            nHasCommonWin = false;
		}

		// Opens only the oldest delayed panel, and only once ActivityUI is empty. Opening it runs
		// resetUI again, which the isDeleyUIWindows flag stops from taking a second entry.
		if(!isHasPanel(true) && mDeleyUIMyData.Count>0 && isDeleyUIWindows == false)
		{
            isDeleyUIWindows = true;
			UIMYDATA nmData = mDeleyUIMyData[0];
			mDeleyUIMyData.RemoveAt(0);
			ShowUIPanel(nmData._name, nmData._isCloseOther, nmData._funEx, nmData._openEx, nmData._closeParam );
            isDeleyUIWindows = false;

		}
    }
	
	/// <summary>
	/// Queues the request while any panel, including a scene panel, is open. Otherwise it opens at
	/// once. Queued entries are shown in order, one each time resetUI finds ActivityUI empty.
	/// </summary>
	public void ShowDeleyUIPanel( string name, bool isCloseOther = true, string funEx = "", int openEx = 0 , CloseParam closeParam = null ){
		if(isHasPanel(true))
		{
			mDeleyUIMyData.Add( new UIMYDATA(name, isCloseOther, funEx, openEx, closeParam) );
		}
		else{
			ShowUIPanel(name, isCloseOther, funEx, openEx, closeParam);
		}
	}
    
    
    /// <summary>
    /// 更新面板
    /// </summary>
    public void UpdateUIPanel()
    {
        // _closeUIPanel only marks names in ActivetyDel, so the map is not changed during this
        // loop. Panels it skips (fitted or fitting mCurUIName) stay open.
        foreach (KeyValuePair<string, GameObject> data in ActivityUI)
        {
            _closeUIPanel(data.Key, true);
        }
        ResetActivety();
        resetUI();
    }
    
    /// <summary>
    /// 重置集合
    /// </summary>
    private void ResetActivety()
    {
        // Removing here, outside any loop over ActivityUI, is what makes the deferred deletion in
        // _closeUIPanel safe to iterate.
        for (int i = 0; i < ActivetyDel.Count; i++)
        {
            ActivityUI.Remove(ActivetyDel[i]);
        }
        ActivetyDel.Clear();
    }
    
    //是否仍有面板
    private bool nHasCommonWin = false;
	/// <summary>
	/// Panels that do not count as "open" for isHasPanelEx. They are filled in the constructor.
	/// </summary>
	private List<string> taskMissPanelName;
	private List<string> curActivityUINames;
    /// <summary>
    /// Returns false with no map info, or in scene type 8 while DungeonScenePlane is open.
    /// Otherwise it is true if any open panel is outside taskMissPanelName.
    /// </summary>
    public bool isHasPanelEx()
    {
        if (MapSceneManager.instance.getCurMapInfo() == null)
        {
            return false;
        }
        if (MapSceneManager.instance.getCurMapInfo().sceneType == 8 && ActivityUI.ContainsKey("UI/Prefab/Dungeons/DungeonScenePlane"))
        {
            return false;
        }
     
        bool nEx = false;      
		
		// Copies the keys into a list and checks each name against taskMissPanelName, stopping at
		// the first name not in that list.
		curActivityUINames = ActivityUI.Keys.ToList ();
		for (int i = 0; i < curActivityUINames.Count; i++) 
		{
			if( !taskMissPanelName.Contains(curActivityUINames[i]) )
			{
				nEx = true;
				break;
			}
		}
        
        return nEx;
    }
    
    
    /// <summary>
    /// With true, this reports whether ActivityUI has any entry. With false, it returns the
    /// nHasCommonWin flag, which resetUI sets to false.
    /// </summary>
    public bool isHasPanel(bool includeScenePanel = false)
    {
        if (includeScenePanel)
        {
            return ActivityUI.Count > 0 ? true : false;
        }
        return nHasCommonWin;
    }
    
    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="p"></param>
    public void CloseUIPanel(Panel p, bool ifReturn = true)
    {
        // The panel must have been opened through _showUIPanel, which sets its current UI name.
        // Otherwise the close is refused and logged.
        if (p == null)
        {
                JZLog.LogError("Xproject: CloseUIPanel Fail not Found!!!!");
                return ;
        }
        if (string.IsNullOrEmpty(p.GetCurUIName()))
        {
            JZLog.LogError("Xproject: Open Panel not Use UIManager, Can not Close it by UImanager");
            JZLog.LogError("Xproject: CloseUIPanel Fail p.GetCurUIName() IsNullOrEmpty!!!!!!!!");
            return;
        }
        CloseUIPanel(p.GetCurUIName(), ifReturn);
    }

	// 在关闭面板时检测是否有等级面板
	private void WhenCloseShowLevelPanel(string name){
		// Only the close of the current level panel advances the queue. The next entry is shown
		// with its own level, and because the slot is free again, CanShowLevelPanel re-queues it
		// and takes it at once.
		if (mIsShowLevelPanel != null && name == mIsShowLevelPanel._name) 
		{
			isShowLevelPanelFinish = true;
			if(mLevelPanelList.Count > 0)
			{
				mIsShowLevelPanel = mLevelPanelList[0];
				mLevelPanelList.RemoveAt(0);
				ShowUIPanel(mIsShowLevelPanel._name, mIsShowLevelPanel._isCloseOther, mIsShowLevelPanel._funEx, mIsShowLevelPanel._openEx, mIsShowLevelPanel._closeParam, mIsShowLevelPanel._panellevel);
			}
		}
	}

	// 如果LevelPanelList中有存货，就显示出来
	public void IsHasLevelPanelToShow(){
		// Shows the head of the queue unless that panel is already open. In that case the entry
		// stays queued and the slot state is unchanged. An empty queue just marks the slot free.
		if (mLevelPanelList.Count > 0) 
		{
			if(false == isPanelShow(mLevelPanelList[0]._name))
			{
				mIsShowLevelPanel = mLevelPanelList[0];
				isShowLevelPanelFinish = true;
				mLevelPanelList.RemoveAt(0);
				ShowUIPanel(mIsShowLevelPanel._name, mIsShowLevelPanel._isCloseOther, mIsShowLevelPanel._funEx, mIsShowLevelPanel._openEx, mIsShowLevelPanel._closeParam, mIsShowLevelPanel._panellevel);
			}
		}
		else {
			isShowLevelPanelFinish = true;
		}
	}

    /// <summary>
    /// An empty name closes everything through UpdateUIPanel and skips the close action and the
    /// level-panel check.
    /// </summary>
    public void CloseUIPanel(string name = "", bool ifReturn = true)
    {
        name = ReplaceUIPrefabName(name);

        if (name == string.Empty)
        {
            UpdateUIPanel();
            return;
        }
        if (IsEntable == false)
        {
            return;
        }

        // Clearing the current name means this explicit close is not blocked by the IsFitUIName
        // check in _closeUIPanel.
        mCurUIName = string.Empty;
        // Order matters. The panel is closed and the layout updated before ProcessCloseAction,
        // which may open a return panel. The level queue moves on last.
        CloseParam closeParam = _closeUIPanel(name);
        resetUI();
        ProcessCloseAction(closeParam, ifReturn);
		WhenCloseShowLevelPanel (name);
    }
    
	/// <summary>
	/// Marks a panel closed (destroyed and added to ActivetyDel) and returns the CloseParam it was
	/// opened with. With isAuto, fitted panels and panels fitting mCurUIName are kept and null is
	/// returned.
	/// </summary>
	private CloseParam _closeUIPanel(string name, bool isAuto = false)
	{
		CloseParam ret = null;
		if(name == string.Empty)
		{
			return ret;
		}
		// A name already pending deletion is ignored, so closing the same panel twice in one pass
		// returns null the second time.
		if (ActivityUI.ContainsKey (name) && !ActivetyDel.Contains(name)) 
		{
			GameObject go = ActivityUI [name];
			
			// A destroyed object still listed is marked for removal and reported through the error
			// log.
			if (go == null) 
			{
                ErrorLogManager.instance.SendErrorLog("_closeUIPanel Error!!!!!!!!!!!!!!!!!!!: " + name);
				ActivetyDel.Add (name);
				return ret;
			}
			
			Panel p = go.GetComponent<Panel> ();
			if (p == null) 
			{
				return ret;
			}
			
			if (p.SubType == Panel.SUBTYPE.SUB_FITED || (p.IsFitUIName(mCurUIName) && mCurUIName != string.Empty))
			{				
				if (isAuto) 
				{
					return null;
				}
			}
			// The close parameter and subordinate name are read before Destroy, because the Panel
			// component belongs to the object being destroyed.
			ret = p.GetCloseParam();
			string subOrdinateName= p.GetSubOrdinateName(); 
			GameObject.Destroy(go);
			ActivetyDel.Add (name);
			
			if (name == LockUIPlaneName) 
			{
				LockUIPlaneName = string.Empty;
			}			
			// Subordinates are closed with isAuto, so a subordinate that fits the current panel
			// name stays open.
			if(p.SubType != Panel.SUBTYPE.SUB_FITED)
			{
				_closeUIPanel(subOrdinateName, true);
			}
			return ret;
		}
		return null;
	}

    /// <summary>
    /// A callback takes priority. Without one, the named panel is reopened only when ifReturn is
    /// true. For example, a CloseParam with name X and no callback reopens X with its funEx.
    /// </summary>
    private void ProcessCloseAction(CloseParam closeParam, bool ifReturn = true)
    {
        if (closeParam == null)
        {
            return;
        }
        if (closeParam.callback != null)
        {
            closeParam.callback(closeParam.callbackExParams);
        }
        else
        {
            if (closeParam.name != null)
            {
                if (ifReturn)
                {
                    UIManager.instance.ShowUIPanel(closeParam.name, true, closeParam.funEx);
                }
            }
        }
    }
    
    /// <summary>
    /// 清除全部提示
    /// </summary>
    public void RemoveAllTips()
    {
        // The list is copied and replaced before anything is destroyed, so the loop walks a fixed
        // snapshot. Any exception is logged rather than thrown.
        try
        {
            List<Tips> nTipsList = new List<Tips>(activeTipsList);
            activeTipsList = new List<Tips>();

            foreach (Tips t in nTipsList)
            {
                if (t != null && t.gameObject != null)
                    UnityEngine.GameObject.Destroy(t.gameObject);
            }
        }
        catch (Exception e)
        {
            JZLog.Log(e);
        }
    }




    #region More界面 功能解锁
    /// <summary>
    /// One group per FuncIndexCfg row, built by ClassifyFunction in table order.
    /// </summary>
    private List<FunctionGroup> functiongrouplist;
    public List<FunctionUnitData> funcUnitDataList;
    public List<FunctionUnit> functionUnitList_all;

    private FuncCfgTbl _ftpl;
    private FuncIndexCfgTbl _fitpl;

    public List<FunctionGroup> FunctionGroupList
    {
        get
        {
            return functiongrouplist;
        }
    }

    /// <summary>
    /// 功能分类
    /// </summary>
    private void ClassifyFunction()
    {
        // Each index row becomes a group holding every FuncCfg whose typeIndex equals the row id.
        // A row with no matches gets an empty list. A FuncCfg whose typeIndex matches no row is in
        // no group.
        List<FuncIndexCfg> nData = _fitpl.data;
        List<FuncIndexCfg>.Enumerator nIt = nData.GetEnumerator();

        while (nIt.MoveNext())
        {
            FuncIndexCfg nFICFG = nIt.Current;
            List<FuncCfg> nList = _ftpl.data.FindAll(e => e.typeIndex == nFICFG.id);
            FunctionGroup fg = new FunctionGroup();
            fg.location = nFICFG.buildLocation;
            fg.ficfg = nFICFG;
            fg.functionlist = nList;

            functiongrouplist.Add(fg);

        }
    }

    //红点整合计算
    public int CalMoreFunctionHint() 
    {
        // Counts active function units at build location 7 whose hint number is positive. Each
        // unit adds at most 1, however large its hint.
        int resultNum = 0;

        foreach (var item in functionUnitList_all)
        {
            if (item != null && item.gameObject != null && item.gameObject.activeSelf)
            {
                if (item.FUData.ficfg.buildLocation == 7)
                {
                    if (item.CalHintNum(item.fcfg) > 0)
                    {
                        resultNum += 1;
                    }
                }
            }
        }
        return resultNum;
    }

    /// <summary>
    /// Refreshes hints of active units. The unit with openIndex 41 is checked again whatever its
    /// active state. The first-recharge unit's visibility is updated last.
    /// </summary>
    public void UpdateAllFunctionHint()
    {
        foreach (var item in functionUnitList_all)
        {
            if (item != null && item.gameObject != null && item.gameObject.activeSelf)
            {
                item.CheckHint();
            }
        }
        int index = functionUnitList_all.FindIndex(e => e.fcfg.openIndex == 41);
        if (index != -1)
        {
            functionUnitList_all[index].CheckHint();
        }
        _CheckFirstRechargeFunctionUnitShow();
    }
    /// <summary>
    /// Shows or hides the openIndex 37 unit according to the gift manager. Nothing happens if no
    /// such unit exists.
    /// </summary>
    public void _CheckFirstRechargeFunctionUnitShow()
    {
       int index = functionUnitList_all.FindIndex(it => it.fcfg.openIndex == 37);
       if (index != -1)
       {
           functionUnitList_all[index].gameObject.SetActive(ManagerTemplate<GiftManager>.instance.CanShowFirstRechargeFunction());
       }
    }
    /// <summary>
    /// Returns the first index row with this id, or null.
    /// </summary>
    public FuncIndexCfg GetFuncIndexCfg(int id)
    {
        return _fitpl.data.Find(e => e.id == id);
    }

    // 根据openindex 查找相应Cfg
    public FuncCfg GetFuncCfgWithOpenIndex(int openindex)
    {
        // Returns the first function config with this openIndex, or null. ShowUIPanel uses it for
        // the locked-function hint.
        return _ftpl.data.Find(e => e.openIndex == openindex);
    }

    //获取将要开启的Index
    FunctionOpenAfterConfigTbl _foatpl;
    /// <summary>
    /// Scans the table in its stored order and skips rows with fmId 0. The first row above the
    /// player's level is the "next" one. The last row at exactly the player's level is the
    /// "current" one.
    /// </summary>
    public FunctionOpenAfterConfig GetWillFuncCfg(int lv)
    {
        List<FunctionOpenAfterConfig> nData = _foatpl.data;
        int  nLevelFunction = 0;
        int nNextLevelFunction = 0;

        FunctionOpenAfterConfig nLevelFoaecfg = null;
        FunctionOpenAfterConfig nNextLevelFoaecfg = null;
        for (int i = 0; i < nData.Count; i++)
        {
            if (nData[i].fmId == 0)
            {
                continue;
            }
            if (nData[i].lv > PlayerManager.me.lv)
            {
                if (nNextLevelFunction == 0 && nData[i].fmId != 0)
                {
                    nNextLevelFunction = nData[i].fmId ;
                    nNextLevelFoaecfg = nData[i];
                }
            }
            else if(nData[i].lv == PlayerManager.me.lv && (nData[i].fmId != 0))
            {
                nLevelFoaecfg = nData[i];
                nLevelFunction = nData[i].fmId ;
            }    
        }

        // The current-level function is returned while the player does not own it. Otherwise the
        // next one is returned. Example at level 20 with rows (20, 5), (25, 7): function 5 unowned
        // gives the level-20 row, owned gives the level-25 row.
        if (nLevelFunction != 0 && !PlayerManager.instance.CheckOwnFunction(nLevelFunction))
        {
            return nLevelFoaecfg;
        }
        if (nNextLevelFunction != 0)
        {
            return nNextLevelFoaecfg;
        }
        return null;

    }
    /// <summary>
    /// Only openIndex 37 and 118 can be hidden here, each according to its own manager's check.
    /// Every other index returns false.
    /// </summary>
    public bool NeedHideInSpecial(int openindex)
    {
        bool nHide = false; //没有特定需求的功能项默认返回false;
        if (openindex == 37)//首充
        {
            if (ManagerTemplate<GiftManager>.instance.CanOpenFirstRechargePanel())
            {
                nHide = false;//假如能打开首充窗口 不隐藏 
            }
            else
            {//否则隐藏
                nHide = true;
            }
               
        }

        if (openindex == 118)
        {
            nHide = !ManagerTemplate<FundManager>.instance.DailyRechargeFunctionShow();
        }
        return nHide;
    }
    /// <summary>
    /// A config with openIndex 0 is always available. Otherwise the player's panel entry must exist
    /// with status 1. Status 2, any other status, no entry, or a null config gives false.
    /// </summary>
    public bool IsFunctionAvaliable(Config.FuncCfg fcfg)
    { 
        bool ret = false;
        if (fcfg != null)
        {
            if (fcfg.openIndex != 0)
            {
                List<PanelId> nPanelList = PlayerManager.instance.OwnPanelList;

                int nSBI = nPanelList.FindIndex(e => e.id == fcfg.openIndex);

                if (nSBI != -1)
                {
                    switch (nPanelList[nSBI].status)
                    {
                        case 1:
                            ret = true;
                            break;
                        case 2:
                            ret = false;
                            break;
                    }
                }
            }
            else
            {
                ret = true;
            }
           
        }
        return ret;
    }

    //判断开没开功能 （等级）
    //（功能开关表）
    public bool IsFunctionExist(Config.FuncCfg fcfg)
    {
        // A null config gives false. Otherwise it checks only whether an entry exists, whatever
        // its status.
        if (fcfg != null)
        {
            return IsFunctionExistById(fcfg.openIndex);
        }
        return false;
    }

    /// <summary>
    /// openIndex 0 returns false here, unlike IsFunctionAvaliable, which treats 0 as available.
    /// </summary>
    public bool IsFunctionExistById(int openIndex)
    {
        bool ret = false;
        if (openIndex != 0)
        {
            List<PanelId> nPanelList = PlayerManager.instance.OwnPanelList;

            int nSBI = nPanelList.FindIndex(e => e.id == openIndex);

            if (nSBI != -1)
            {
                ret = true;
            }
        }
        return ret;
    }

    #endregion 
    #region 网络断开显示连接界面

    /// <summary>
    /// Reacts only while the loaded level is "Map". The disconnect panel is then requested through
    /// OnSocketClose.
    /// </summary>
    private void _OnSocketClose(params object[] args)
    {
        
        // 选人界面中已经在JZSocket 中处理，后续没有接受到协议，显示重新登录提示
        if (Application.loadedLevelName == "Map")
        {
            OnSocketClose();
        }
    }
	#endregion

	#region 记录当前被点击的物体
	private TouchedObject mCurrentTouchedObject;

	/// <summary>
	/// A null first argument leaves the stored object unchanged. A non-TouchedObject argument
	/// stores null through the "as" cast.
	/// </summary>
	private void _OnTouchUI(params object[] args){
		if(args[0]!=null)
        {
			TouchedObject tg = args[0] as TouchedObject;	
			mCurrentTouchedObject=tg;
		}
	}
    // 返回点击物体
    public TouchedObject GetCurrentTouchObj()
    {
        return mCurrentTouchedObject;
	}
	#endregion
	
    #region 弹出关闭游戏窗口
	/// <summary>
	/// Raises DISCONNECT_SHOW_PANEL on the socket manager with the reason code, for a listener to
	/// show the panel.
	/// </summary>
	private void ShowClosePanel(int reason)
	{
        // 发送通知显示连接断开，重新登录界面
        EventManager.instance.DispatchEvent(SocketManager.instance, "DISCONNECT_SHOW_PANEL", reason);
	}
	
	/// <summary>
	/// The logout response is expected as the second argument of the protocol callback.
	/// </summary>
	private void _OnCloseGame (params object[] args)
	{
        AccountLogoutResp retData = args[1] as AccountLogoutResp;
		ShowClosePanel (retData.reason);
	}
	
	/// <summary>
	/// Uses reason 98 for a socket drop, as opposed to the server-sent reason from a logout
	/// response.
	/// </summary>
	public void OnSocketClose()
	{
		ShowClosePanel (98);
	}
	#endregion
	
	#region 关闭点击触发的界面
	/// <summary>
	/// Closes every TE_CLOSE panel with isAuto set, so fitted panels are kept. Entries are removed
	/// after the loop, then the layout is refreshed.
	/// </summary>
	private void _CloseExPanel (params object[] args)
	{
		foreach(KeyValuePair<string, GameObject> data in ActivityUI)
		{
			GameObject go = data.Value;
			Panel p = go.GetComponent<Panel>();
			if (p != null) 
			{
				if(p.typeEx == Panel.TYPEEX.TE_CLOSE)
				{
					_closeUIPanel(data.Key, true);
				}
			}
		}
		ResetActivety();
		resetUI ();
	}
	#endregion

    #region 等级变化需要弹出功能提示界面

    /// <summary>
    /// 首次 和 升级后重新显示
    /// </summary>
    /// <param name="args"></param>
    public void NextFunction(params object[] args)
    {
        // Needs the main menu and its player info group. Below the configured pre-open level, or
        // when no upcoming function is found, the next-function display is hidden.
        if (this.mainMenuUI == null || this.mainMenuUI.playerInfoMenuGroup == null)
        {
            return;
        }

        if (ConfigDataManage.getInstance().DataContant.preOpenFunctionLv <= PlayerManager.me.lv)
        {
            var nFunCfg = this.GetWillFuncCfg(PlayerManager.me.lv);
            if (nFunCfg != null)
            {
                if (nFunCfg.fmId > 0)
                {
                    this.mainMenuUI.playerInfoMenuGroup.nextOpenFunShow(nFunCfg.fmId);
                }
            }
            else
            {
                this.mainMenuUI.playerInfoMenuGroup.nextOpenFunShow(0, false);
            }
        }
        else
        {
            this.mainMenuUI.playerInfoMenuGroup.nextOpenFunShow(0, false);
        }
    }
    #endregion

    #region 从界面管理器中保存的事件
    /// <summary>
    /// Opens the panel named in the first argument with all ShowUIPanel defaults: close others,
    /// depth 100, not scene-sensitive.
    /// </summary>
    private void _OnShowPanel(params object[] args)
    {
        string nOpenName = args[0] as string;
        ManagerTemplate<UIManager>.instance.ShowUIPanel(nOpenName);
    }

    /// <summary>
    /// Closes with ifReturn true, so a return panel stored in the CloseParam is reopened.
    /// </summary>
    private void _OnClosePanel(params object[] args)
    {
        string nOpenName = args[0] as string;
        CloseUIPanel(nOpenName, true);
    }
    #endregion
	
    #region 界面调整位置方法
    /// <summary>
    /// 通过直接指定坐标调整界面左右
    /// </summary>
    /// <param name="ui"></param>
    /// <param name="pos"></param>
    public void setPosUI(GameObject ui, Vector2 pos)
    {
        // Sets only x and y and keeps the current z.
        ui.transform.localPosition = new Vector3(pos.x, pos.y, ui.transform.localPosition.z);
    }

    /// <summary>
    /// Placement choices for ReposUI. None matches no case and leaves the object where it is.
    /// </summary>
    public enum UIPos
    {
        None = 0,
        Right = 1,
        Middle = 2,
		Middle1 = 3,
		Middle2 = 4,
        Left = 5,
    }

    /// <summary>
    /// Left, Middle and Right all go to the origin. Middle1 goes to (-100, 50) and Middle2 to (0,
    /// 50). z is kept in every case.
    /// </summary>
    public void ReposUI(GameObject ui, UIPos pos)
    {
        switch (pos)
        {
            case UIPos.Left:
                ui.transform.localPosition = new Vector3(0, 0, ui.transform.localPosition.z);
                break;
			case UIPos.Middle1:
				ui.transform.localPosition = new Vector3(-100, 50, ui.transform.localPosition.z);
				break;
			case UIPos.Middle2:
				ui.transform.localPosition = new Vector3(0, 50, ui.transform.localPosition.z);
				break;
            case UIPos.Middle:
                ui.transform.localPosition = new Vector3(0, 0, ui.transform.localPosition.z);
                break;
            case UIPos.Right:
                ui.transform.localPosition = new Vector3(0, 0, ui.transform.localPosition.z);
                break;
        }
    }
    /// <summary>
    /// Offsets a tip away from the screen centre by quadrant, using half the screen width for x and
    /// half the screen height for y. Example on 1280x720: (200, 100) is lower-left and becomes
    /// (300, 300, z).
    /// </summary>
    public Vector3 CalTipsPos(Vector3 currentpos)
    { 
        float hwidth =  0.5f *  Screen.height ;
        float vwidget = 0.5f * Screen.width;
        float delayx = 100f;
         Vector3 returnpos =new Vector3();
        if (currentpos.x < vwidget && currentpos.y < hwidth)
        {
           returnpos = currentpos + new Vector3(delayx,2 * delayx, 0.0f);  
        }
        else if (currentpos.x > vwidget && currentpos.y < hwidth)
        {
            returnpos = currentpos + new Vector3(-delayx, delayx, 0.0f);
        }
        else if (currentpos.x > vwidget && currentpos.y > hwidth)
        {
            returnpos = currentpos + new Vector3(-delayx, delayx, 0.0f);
        }
        else if (currentpos.x < vwidget && currentpos.y > hwidth)
        {
            returnpos = currentpos + new Vector3(delayx, delayx, 0.0f);
        }


        // A point lying exactly on either midline matches no branch, so the zero vector is
        // returned.
        return returnpos;
    }
	#endregion

}
#endregion
