/*
 * Base class for UI panels that drives each open through the State sequence. Unity's Awake, Start,
 * OnEnable, OnDisable and OnDestroy are wrapped in try/catch and forward to protected underscore
 * hooks, and any exception is logged with the transform path. Start marks the panel as started and
 * first-initialized, then PreInit runs the open: PopPanelStart disables touch and calls _Init,
 * PopPanelRuning grows scale and alpha to 1, and PopPanelEnd restores touch and calls _FirstInit
 * once, then _Opened, the pending function, _RefreshPanel and the newbie guide. Each later
 * OnEnable repeats this open. FunPanel stores a function string that runs, deferred, only once the
 * panel reaches PopEnd.
 */
using UnityEngine;
using System.Collections;

public class Panel : Recycler
{
    /// <summary>
    /// The states advance None, Start, PopStart, Poping, PopEnd; RunFunType acts only at PopEnd,
    /// and PreInit proceeds only from Start or PopEnd.
    /// </summary>
    public enum State
    {
        None = 0,
        Start,      //开始
        PopStart,   //弹出时候数据准备开始
        Poping,     //弹出的过渡过程中
        PopEnd,     //弹出结束数据准备结束
    }

    /// <summary>
    /// 子面板类型及面板互斥关系
    /// </summary>
    public enum SUBTYPE
    {
        SUB_NOT = 0,    //他类面板

        SUB_COM = 1,    //毫无关系
        SUB_COM1 = 2,   //毫无关系
        SUB_COM2 = 3,   //毫无关系

        SUB_FITED = 4,  //主子关系 SubOrdinate

        SUB_NUM = 5,
    }

    public enum TYPEEX
    {
        TE_NOT = 0,

        TE_CLOSE = 1,//窗口关闭
        TE_JOYEX = 2,//摇杆关闭
        TE_NUM = 3,
        TE_COM = 4,//限时活动NoticeUI
    }
    public bool isPopup = false;
    public bool autoDo = false;
    /// <summary>
    /// This wraps the public autoDo field, so the inspector value and Set/GetIsAutoDoTask share one
    /// store.
    /// </summary>
    private bool mIsAutoDoTask { get { return autoDo; } set { autoDo = value; } }
    private bool mIsPopPanel { get { return false; } set { isPopup = value; } }

    #region 变量
    public bool nClearDelete = true;//Clear  时候是否删除
    public SUBTYPE SubType = SUBTYPE.SUB_COM;
    public TYPEEX typeEx = TYPEEX.TE_CLOSE;
    private string mSubOrdinateName = string.Empty;
    private string mFitUIName = string.Empty;
    private string mParentName = string.Empty;

    private UIWidget mWidget = null;
    private UIPanel mPanel = null;
    private GameObject mMaskGo = null;
    private State mState = State.None;
    private bool mPoolRecycle = false;
    private string mCurUIName = null;
    private string mFunType = string.Empty;
    private CloseParam mCloseParam = null;

    /// <summary>
    /// mAutoWaitTime is the delay before each _AutoDo call; mPopStep is the first scale increment
    /// of the pop animation, and each later increment is half of it larger.
    /// </summary>
    private float mAutoWaitTime = 10.0f;// 秒数
    private float mPopStep = 0.1f;      // 动画

    /// <summary>
    /// Set in Start and cleared in PopPanelEnd just before _FirstInit, so _FirstInit runs once per
    /// component even though PopPanelEnd runs on every re-enable.
    /// </summary>
    private bool mIsFirstInit = false;  // 用于区分FirstInit = _FirstInit
    public bool deepCleanTexture = false;
    #endregion

    #region 获取与设置
    public void SetState(State value) { mState = value; }
    public State GetState() { return mState; }

    public void SetSubOrdinateName(string value) { mSubOrdinateName = value; }
    public string GetSubOrdinateName() { return mSubOrdinateName; }

    public void SetFitUIName(string value) { mFitUIName = value; }
    public string GetFitUIName() { return mFitUIName; }

    public bool IsFitUIName(string name)
    {
        // A null or empty name never matches, even while mFitUIName is still empty.
        if (string.IsNullOrEmpty(name))
            return false;

        if (mFitUIName == name)
            return true;

        return false;
    }

    public void SetParentName(string value) { mParentName = value; }
    public string GetParentName() { return mParentName; }

    public void SetPoolRecycle(bool value) { mPoolRecycle = value; }
    public bool GetPoolRecycle() { return mPoolRecycle; }

    public void SetFunType(string value) { mFunType = value; }

    public string GetFunType()
    {
        return mFunType;
    }
    public void SetCurUIName(string value) { mCurUIName = value; }
    public string GetCurUIName() { return mCurUIName; }
    public void SetCloseParam(CloseParam value) { mCloseParam = value; }
    public CloseParam GetCloseParam() { return mCloseParam; }

    public void SetIsAutoDoTask(bool value) { mIsAutoDoTask = value; }
    public bool GetIsAutoDoTask() { return mIsAutoDoTask; }

    protected void ReRunAutoTask()
    {
        // Coroutines cannot start on an inactive object. The stop comes first so that only one
        // RunAutoTask loop exists, and the string form is needed for StopCoroutine to find it.
        if (gameObject.activeInHierarchy == false)
            return;
        StopCoroutine("RunAutoTask");
        StartCoroutine("RunAutoTask");  // 默认10秒
    }

    public void SetWidget(UIWidget value) { mWidget = value; }
    public UIWidget GetWidget() { return mWidget; }
    public UIPanel GetPanel()
    {
        // Cached on first use; if there is no UIPanel it stays null and SetPanelAlpha does
        // nothing.
        if (mPanel == null)
            mPanel = gameObject.GetComponent<UIPanel>();
        return mPanel;
    }

    public void SetIsPopPanel(bool value) { mIsPopPanel = value; }
    public bool GetIsPopPanel() { return mIsPopPanel; }

    // 刷新界面的部分
    public void UpdatePart<T>(params object[] args) where T : UnityEngine.Component
    {
        // The first matching child component gets the arguments only if it implements
        // IViewDataUpdate; otherwise the call does nothing.
        IViewDataUpdate view = gameObject.GetComponentInChildren<T>() as IViewDataUpdate;
        if (view == null)
            return;
        view.UpdateData(args);
    }

    /// <summary>
    /// 检测这个面板是否有某个part面板
    /// </summary>
    public bool HasComponentInChildren<T>(bool includeInactive = false) where T : UnityEngine.Component
    {
        T[] uiComponents = gameObject.GetComponentsInChildren<T>(true);  // true: 也包括inactive的物体

        if (uiComponents == null || uiComponents.Length == 0)
            return false;

        return true;
    }

    /// <summary>
    /// 执行面板上func的入口
    /// </summary>
    public void FunPanel(string funType)
    {
        // A second call before the panel is open replaces the pending function, so only the last
        // one runs.
        SetFunType(funType);
        RunFunType(); //如果面板已经完全打开 立刻执行Func。如果面板还没打开 不触发，等打开后再执行
    }

    public void SetIsFirstInit(bool value) { mIsFirstInit = value; }
    public bool GetIsFirstInit() { return mIsFirstInit; }

    #endregion

    #region 继承相关
    protected virtual void _Awake() { }     // Awake可以替换为_Awake
    protected virtual void _Start() { }     // Start可以替换为_Start
    protected virtual void _OnEnable() { }  // _OnEnable
    protected virtual void _OnDisable() { } // _OnDisable
    protected virtual void _OnDestroy() { } // _OnDestory可替换为_OnDestroy

    protected virtual void _FirstInit() { }     // 替换PopPanelEnd中的FirstInit
    protected virtual void _Init() { }          // 替换弹出动画最开始时候的Init
    protected virtual void _Opened() { }        // 替换PopPanelEnd中的Inited
    protected virtual void _AutoDo() { }        // 实现定时任务

    /// <summary>
    /// 替换PopPanelEnd中的RefreshPanel
    /// UpdatePanel统一使用UpdateData(int evenId)
    /// </summary>
    public virtual void UpdateData(int evenId) { }

    /// <summary>
    /// 执行面板上func的入口, 如果是异步加载，会在面板该load出来后，再执行func
    /// / 或者该在Unity上已经有的面板再执行这个入口函数
    /// </summary>
    /// <param name="funType">功能类型</param>
    public virtual void _FunPanel(string funType) { }

    /// <summary>
    /// 新需求：刷新面板，自动适配UI
    /// </summary>
    public virtual void _RefreshPanel() { }
    
    #endregion

    #region 生命周期
    void Awake()
    {
        try
        {
            // A subclass exception is logged with the transform path instead of propagating to
            // Unity.
            _Awake();
        }
        catch (System.Exception ex)
        {
            JZLog.LogError("Panel Awake Exception, Exception Detail : " + ex.ToString());
            PrintPath(transform);
        }
    }

    //Start是在第一个Update前调用的，而Awake是加载时预先分配的，此时其他对象可能较少，所有启动检查操作最好再Start中实现。
    void Start()
    {
        try
        {
            // Anchors get the shared UI camera before the first open, so their layout uses it.
            InitAnchorCamera();
            SetState(State.Start);
            // This must be set before PreInit so that PopPanelEnd's first-init check sees it
            // during the first open.
            SetIsFirstInit(true);
            PreInit();
            _Start();
        }
        catch (System.Exception ex)
        {
            JZLog.LogError("Panel Start Exception, Exception Detail : " + ex.ToString());
            PrintPath(transform);
        }
    }

    void OnEnable()
    {
        try
        {
            // Disabling an object stops its coroutines, so the auto task is restarted on each
            // enable.
            ReRunAutoTask();
            PreInit();
            _OnEnable();
        }
        catch (System.Exception ex)
        {
            JZLog.LogError("Panel Enable Exception, Exception Detail : " + ex.ToString());
            PrintPath(transform);
        }
    }

    void OnDisable()
    {
        try
        {
            // Forcing PopEnd lets the next OnEnable's PreInit, which accepts only Start or PopEnd,
            // reopen a panel that was hidden mid-animation.
            if (GetState() == State.PopStart || GetState() == State.Poping) // 弹出过程中退出则弹出结束
                SetState(State.PopEnd);
            CleanTexture();
            _OnDisable();
        }
        catch (System.Exception ex)
        {
            JZLog.LogError("Panel Enable Exception, Exception Detail : " + ex.ToString());
            PrintPath(transform);
        }
    }

    void OnDestroy()
    {
        try
        {
            _OnDestroy();
        }
        catch (System.Exception ex)
        {
            JZLog.LogError("Panel Destory Exception, Exception Detail : " + ex.ToString());
            PrintPath(transform);
        }
    }

    //获取包含自己的所有父级的transform结构
    private void PrintPath(Transform go)
    {
        string path = string.Empty;
        while (go != null)
        {
            // The path is built root-first: Root, then Canvas, then Shop gives
            // "Root/Canvas/Shop/".
            path = go.name + "/" + path;
            go = go.parent;
        }
        JZLog.LogError("Transform path is [" + path + "]");
    }

    void FixedUpdate()
    {
        // Only Start moves State out of None, so reaching this means Start never got that far; the
        // error repeats every physics step.
        if (GetState() == State.None)
        {
            JZLog.LogError("You can not call Awake/Start/OnEnable/OnDisable/OnDestroy when your script inherit Panel.cs , use protected void _Awake/_Start/_OnEnable/_OnDisable/_OnDestroy replace!!! Transforn is [" + name + "]");
            return;
        }
    }
    #endregion

    #region 教程
    //主要用于教程
    void RunGuide()
    {
        string gName = gameObject.name;

        // Only the part after the last slash is the guide key: "UI/ShopPanel" becomes "ShopPanel".
        int pos = gName.LastIndexOf("/");
        if (pos != -1)
        {
            gName = gName.Substring(pos + 1);
        }
        ManagerTemplate<NewbieGuideManager>.instance.BeginNewbieGuide(gName, gameObject);
    }
    #endregion

    #region 协程
    /* 如果用户需要定期处理一些事务，请overide _AutoDo函数 */
    IEnumerator RunAutoTask()
    {
        while(true)
        {
            // The wait comes first, so the first _AutoDo runs ten seconds after enable and then
            // every ten seconds while the panel stays active.
            yield return new WaitForSeconds(mAutoWaitTime);
            _AutoDo();
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region 内部操作
    void InitAnchorCamera()
    {
        // Inactive children are included so hidden anchors already use the camera when they are
        // shown.
        UIAnchor[] uiAnchors = GetComponentsInChildren<UIAnchor>(true);  // true: 也包括inactive的物体

        if (uiAnchors != null && uiAnchors.Length > 0)
        {
            for (int i = 0, imax = uiAnchors.Length; i < imax; ++i)
            {
                uiAnchors[i].uiCamera = Scene.Instance.uiCamera2D;
            }
        }
    }

    void PreInit()
    {
        // 在OnEnable会调用PreInit，而此时UI还没有Start，所以得在Start执行完后才执行
        if (GetState() != State.Start && GetState() != State.PopEnd)
            return;

        // The coroutine spreads the animation over frames; the other branch starts, force-finishes
        // and ends the open in a single call.
        if (GetIsPopPanel())
        {
            StartCoroutine(PopupPanel());
        }
        else
        {
            PopPanelStart();
            PopPanelRuning(0, true);
            PopPanelEnd();
        }
    }

    IEnumerator PopupPanel()
    {
        PopPanelStart();
        // Starting from scale 0, the steps 0.1, 0.15, 0.2, 0.25 and 0.3 take the scale to 0.1,
        // 0.25, 0.45, 0.7 and about 1.0, so the open lasts about five frames.
        float step = mPopStep;
        while (PopPanelRuning(step) == false)
        {
            yield return new WaitForEndOfFrame();
            step += mPopStep / 2;
        }

        yield return new WaitForEndOfFrame();
        // Two more frames pass at full size before the end hooks run.
        yield return new WaitForEndOfFrame();

        PopPanelEnd();
    }

    void SetPanelAlpha(float alpha)
    {
        if (GetPanel() == null)
            return;
        alpha = Mathf.Clamp01(alpha);
        GetPanel().alpha = alpha;
    }

    void SetPanelScale(float scale)
    {
        // Only x and y scale; z stays 1.
        scale = Mathf.Clamp01(scale);

        transform.localScale = new Vector3(scale, scale, 1.0f);
    }

    void PopPanelStart()
    {
        SetState(State.PopStart);
        // Touch input stays off from here until PopPanelEnd turns it back on.
        UIUtil.SetUICameraTouchEnable(false);
        _Init();

        if (GetIsPopPanel())
        {
            SetPanelAlpha(0.0f);
            SetPanelScale(0.0f);
        }
    }

    /// <summary>
    /// 弹窗过程中，由UI自己控制渐变界面及进度。
    /// 
    /// 返回值：true完成；flase未完成。
    /// </summary>
    bool PopPanelRuning(float stepValue, bool isForceFinish = false)
    {
        if (GetState() != State.Poping)
            SetState(State.Poping);
        if (isForceFinish)
        {
            SetPanelAlpha(1.0f);
            SetPanelScale(1.0f);
            SetState(State.PopEnd);
            return true;
        }

        // The current x scale serves as the progress value, so alpha and scale always advance
        // together.
        float alpha = gameObject.transform.localScale.x + stepValue; // 由于scale是Panel自己控制的，所以Panel操作自己的localScale
        if (alpha >= 1.0f)
        {
            SetPanelAlpha(1.0f);
            SetPanelScale(1.0f);
            SetState(State.PopEnd);
            return true;
        }
        SetPanelAlpha(alpha);
        SetPanelScale(alpha);
        return false;
    }

    void PopPanelEnd()
    {
        SetState(State.PopEnd);
        SetPanelAlpha(1.0f);
        SetPanelScale(1.0f);
        UIUtil.SetUICameraTouchEnable(true);
        // Every active child UIPanel, this one included, is reset to unit scale after the
        // animation.
        ReBuildChildPanelScale(GetPanel());

        // _FirstInit runs before _Opened and before the pending function, so content built there,
        // such as NavigationPanel's tabs, exists when _FunPanel runs.
        if (GetIsFirstInit())
        {
            SetIsFirstInit(false);
            _FirstInit();
        }
        _Opened();

        RunFunType();
        _RefreshPanel();

        RunGuide();
    }

    void ReBuildChildPanelScale(UIPanel panel)
    {
        if (panel == null)
            return;
        UIPanel[] uiPanels = GetComponentsInChildren<UIPanel>();
        if (uiPanels != null)
        {
            for (int i = 0, max = uiPanels.Length; i < max; i++)
            {
                uiPanels[i].transform.localScale = Vector3.one;
            }
        }
    }

    void RunFunType()
    {
        if (GetState() != State.PopEnd)
            return;
        // An empty funType means nothing is pending.
        if (string.IsNullOrEmpty(GetFunType()))
            return;

        // The function string is read when the delayed call runs and is cleared afterwards, so it
        // runs at most once per FunPanel.
        DelayCallManager.Instance().AddDelay(delegate
        {
            _FunPanel(GetFunType());
            SetFunType(string.Empty);
        });
    }

    void CleanTexture()
    {
        if (deepCleanTexture)
        {
        }
    }
    #endregion
}
