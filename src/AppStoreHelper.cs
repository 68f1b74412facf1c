/*
 * Connects the game to iOS App Store payment and platform login. One instance is kept across scene
 * loads. It forwards pay calls to the IosManager singleton, skips them in the macOS editor, and
 * blocks repeat purchases for 10 seconds using mBuyTime. Login runs through Unity's
 * Social.localUser.Authenticate: success dispatches SDKManager.LOGIN_COMPLETE, and failure is
 * routed through SendMessage into OnMessage, which resets the state machine. InitSdk comes first;
 * it hands this GameObject's name and the configured pay URL to the native pay init, then starts a
 * login.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using PrireLin;
using PrireLin.Managers;

/// <summary>
/// ios 原生 pay sdk 调用的 脚本 
/// </summary>
public class AppStoreHelper : MonoBehaviour
{
    private static AppStoreHelper _instance;
    public static AppStoreHelper instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// The first instance becomes the shared one and survives scene loads. Any later instance
    /// destroys this component, so instance keeps pointing at the first.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this);
        }
    }

    void Start()
    {
    }

    private void _Init()
    {
        // Native pay init is skipped only in the macOS editor. The GameObject name is passed as
        // the callback object name, and the URL comes from the PayIos/Url config entry, so
        // ConfigManager must already be initialised.
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            Debug.Log("地址+" + ManagerTemplate<ConfigManager>.instance.GetValue("PayIos", "Url"));

            _InitAppStorePay(gameObject.name, ManagerTemplate<ConfigManager>.instance.GetValue("PayIos", "Url"));
        }
    }
    bool isInit = false;
    /// <summary>
    /// 苹果sdk 集成
    /// </summary>
    public void InitSdk()
    {
        // Native init runs once per instance, but QuickLogin runs on every call, so calling
        // InitSdk again only re-authenticates.
        if (!isInit)
        {
            _Init();

        }
        isInit = true;
        QuickLogin();
    }

    /// <summary>
    /// 10秒进行按钮点击
    /// </summary>
    long mBuyTime = 0;
    /// <summary>
    /// Stores timeDp as the start of the purchase lock and toggles the waiting sprite on the
    /// recharge panel if that panel is open. Calling with false and the default 0 clears the lock,
    /// so the next purchase is accepted at once.
    /// </summary>
    void SetReChargeWaite(bool isShow, long timeDp=0)
    {
        mBuyTime = timeDp;
        RechargeView a = (RechargeView)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Recharge/RechargePanel");
        if (a != null)
        {
            a.SetWaiteSpr(isShow);
        }
    }
    public void StartBuyProduct(string serverId, string orderId, string exInfo, string productId)
    {
        long currtime = ManagerTemplate<TimeManager>.instance.CurLocalTimeSec();
        // A purchase goes through only when more than 10 seconds have passed since mBuyTime. For
        // example, a buy at 1000 sets mBuyTime to 1000; a click at 1005 (5 is not above 10) shows
        // the tip and returns, and a click at 1011 proceeds. A success or failure callback resets
        // mBuyTime to 0 and ends the lock sooner.
        if ((currtime - mBuyTime) > 10)
        {
            SetReChargeWaite(true, currtime);
        }
        else
        {
            TipsManager.ShowTip("购买请求已发送,请勿重复点击");
            return;
        }

        // The lock is set before this check, so in the macOS editor a click still starts the
        // 10-second window even though nothing is sent.
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _StartBuyProduct(serverId, orderId, exInfo, productId);
        }
    }

    // ios login part:
    public void QuickLogin()
    {
        Debug.Log("--------------- quick login -------------");
        // Authentication is asynchronous; the result arrives in _HandleAuthenticated.
        Social.localUser.Authenticate(_HandleAuthenticated);
    }
    private void _HandleAuthenticated(bool success)
    {
        // Cleared first so that after a failed attempt GetUserInfo returns an empty string instead
        // of the previous user's data.
        _userInfo = string.Empty;
        Debug.Log("--------- login static ----------------: " + success);
        if (success)
        {
            Debug.Log("-------------- login success --------");
            Debug.Log("authenticated :" + Social.localUser.authenticated + "\n          id :" + Social.localUser.id + "\n   user name :" + Social.localUser.userName + "\n    underage :" + Social.localUser.underage + "\n       state :" + Social.localUser.state);
            // _userInfo becomes a query-style string
            // (type=...&id=...&userName=...&password=...&token=...) built from the platform id and
            // name plus the fixed values passed here.
            _userInfo = _CreateUserInfo("type", Social.localUser.id, Social.localUser.userName, "pw", "123");
            // data.userName is filled from the platform user id, data.loginKey from the display
            // name, and agentID from Engine.getIosTypeStr(), so ZALMERIOBaseEngine.instance must
            // be an Engine.
            SDKManager.SDKLoginInfo data = new SDKManager.SDKLoginInfo();
            data.userName = Social.localUser.id;
            data.loginKey = Social.localUser.userName;
            data.agentID = (ZALMERIOBaseEngine.instance as Engine).getIosTypeStr();
            Debug.Log("token" + data.loginKey);
            Debug.Log("id" + data.userName);
            EventManager.instance.DispatchEvent(EventManager.instance, SDKManager.LOGIN_COMPLETE, data);
        }
        else
        {
            // SendMessage calls OnMessage on every component of this GameObject, this one
            // included, so a local failure shares the handling used for incoming messages.
            SendMessage("OnMessage", MSG_LOGIN_FAIL);
        }
    }

    private string _CreateUserInfo(string type, string userId, string userName, string password, string token)
    {
        string result = string.Empty;
        result =
            "type=" + type +
            "&id=" + userId +
            "&userName=" + userName +
            "&password=" + password +
            "&token=" + token;

        return result;
    }

    private string _userInfo = string.Empty;
    /// <summary>
    /// 得到用户的相关信息
    /// </summary>
    /// <returns></returns>
    public string GetUserInfo()
    {
        Debug.Log("------------------------- app Store Helper userInfo : " + _userInfo);
        return _userInfo;
    }

    public void ResetPayCallBackUrl(string callBackUrl)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _ResetPayCallBackUrl(callBackUrl);
        }
    }

    private static string MSG_LOGIN_SUCCESS = "loginSuccess";
    private static string MSG_LOGIN_FAIL = "loginFail";    
    /// <summary>
    /// Only MSG_LOGIN_FAIL has an effect; other messages are just logged. From the SDK, account or
    /// game state the machine restarts at SdkState; from any other state it goes to PreGameState
    /// and raises Relogin one second later.
    /// </summary>
    public void OnMessage(string info)
    {
        Debug.Log("my info " + info);
        if (info == MSG_LOGIN_FAIL)
        {
            if (StateMachine.Instance.IsCurrentState<SdkState>()
                || StateMachine.Instance.IsCurrentState<AccountState>()
                || StateMachine.Instance.IsCurrentState<GameState>()
                )
            {
                StateMachine.Instance.Init<SdkState>();
            }
            else
            {
                StateMachine.Instance.Init<PreGameState>();
                StateMachine.Instance.DelayEvent(1.0f, "Relogin");
            }
        }
    }

    /// <summary>
    /// Both purchase results clear the 10-second lock and hide the waiting sprite.
    /// </summary>
    void BuyProductSuccess(string productInfo)
    {
        Debug.Log("--------------buy success ---------" + productInfo);
        SetReChargeWaite(false);
    }

    void BuyProudctFailed(string productInfo)
    {
        Debug.Log("------------ buy failed ----------" + productInfo);
        SetReChargeWaite(false);
    }

    void DebugUnityMessage(string logMessage)
    {
        Debug.Log("----------------Debug : " + logMessage + "-------------------");
    }

        /// <summary>
    /// 定制跟新
    /// </summary>
    /// <param name="url"></param>
    public void UpdateApp(string url)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _UpdateApp(url);
        }
    }

    /// <summary>
    /// These public underscore methods forward straight to the IosManager singleton, without the
    /// editor check that the public wrappers above apply.
    /// </summary>
    public void _BuyProduct(string productId)
    {
        IosManager.instance._BuyProductEx(productId);
    }

    public void _InitAppStorePay(string callBackObjectName, string payCallbackUrl)
    {
        IosManager.instance._InitAppStorePayEx(callBackObjectName, payCallbackUrl);
    }

    public void _ResetPayCallBackUrl(string callBackUrl)
    {
        IosManager.instance._ResetPayCallBackUrlEx(callBackUrl);
    }

    public void _StartBuyProduct(string serverId, string orderId, string exInfo, string productId)
    {
        IosManager.instance._StartBuyProductEx(serverId, orderId, exInfo, productId);
    }

    public void _UpdateApp(string url)
    {
        IosManager.instance._UpdateAppEx(url);
    }

}
