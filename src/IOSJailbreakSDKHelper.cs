/*
 * Handles login and payment through the jailbreak-channel SDKs selected by Engine.iosType. One
 * instance survives scene loads and forces landscape orientation. InitOneSDK sets the SDK's app id
 * and key and a per-channel config bundle, and adds Kingjoy for the ip channel. Login results
 * return as a key=value string in SetUserInfo, which dispatches SDKManager.LOGIN_COMPLETE, while
 * failure or logout messages in OnMessage reset the state machine. Every native call goes through
 * the IosManager singleton.
 */
using UnityEngine;
using PrireLin.Managers;

public class IOSJailbreakSDKHelper : MonoBehaviour 
{
    private static IOSJailbreakSDKHelper _instance;
    public static IOSJailbreakSDKHelper instance
    {
        get { return _instance; }
    }

    private static string MSG_LOGIN_SUCCESS = "loginSuccess";
    private static string MSG_LOGIN_FAIL = "loginFail";

    void Awake()
    {
        // Every instance sets the orientation, including a duplicate that then destroys itself.
        Screen.orientation = ScreenOrientation.LandscapeLeft;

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
    public string nVersion=string.Empty;
    public string nAppID = string.Empty;
    public string nAppKey =  string.Empty;
    public void InitOneSDK()
    {
        IOSType jbtype = (PrireLin.ZALMERIOBaseEngine.instance as Engine).getIosType();
        // For example, nAppID "100" with channel ip gives config_100_ip.bundle. nAppID, nAppKey
        // and nVersion are read from the public fields at the time of the call.
        string confileUrl = "config_" + nAppID + "_" + jbtype.ToString() + ".bundle";
        if (confileUrl != string.Empty)
        {
            Debug.Log("sdk init" + confileUrl + "appid" + nAppID);
            // The xy channel uses its own fixed id and key pair; every other channel uses nAppID
            // and nAppKey.
            if (jbtype == IOSType.xy)
            {
                _SetAppIdKey("YOUR_XY_APP_ID", "YOUR_XY_APP_KEY");
            }
            else
            {
                _SetAppIdKey(nAppID, nAppKey);
            }
            _Init(gameObject.name, confileUrl);
            
            // Kingjoy is initialised only for ip, after the main SDK init, with this GameObject's
            // name as the callback name.
            if (jbtype == IOSType.ip)
            {
                KingjoyInit("YOUR_KINGJOY_CU_KEY", "YOUR_KINGJOY_GAME_KEY", "YOUR_KINGJOY_CHANNEL_ID", nVersion, gameObject.name);
            }
        }
    }

    void initXunfeiSDK()
    {
    }

	void Start () 
    {
		
	}

    /// <summary>
    /// 越狱 第一步
    /// </summary>
    public void Login()
    {
        _Login();
    }

    private string _userInfo = string.Empty;
    public string GetUserInfo()
    {
        return _userInfo;
    }
    /// <summary>
    /// Returns the element right after the first element equal to key, or an empty string if there
    /// is none. The loop stops one short of the end so buf[i+1] stays in range, which means a key
    /// in the last slot counts as missing.
    /// </summary>
    private string getKeyToString(string[] buf,string key)
    {
        for(int i=0;i<buf.Length-1;i++)
        {
            if(buf[i]==key)
            {
                return buf[i+1];
            }
        }
        return string.Empty;
    }

    public void SetUserInfo(string userInfo)
    {
        Debug.Log("---------------------- set userInfo ---------------------------------------");
        _userInfo = userInfo;
        // Splitting on both '&' and '=' flattens the pairs into one array: "id=42&token=abc" gives
        // [id, 42, token, abc], so id yields 42 and token yields abc. A null userInfo throws here.
        string[] bufStr = userInfo.Split(new char[]{'&','='});
        SDKManager.SDKLoginInfo data = new SDKManager.SDKLoginInfo();
        data.userName =  getKeyToString(bufStr,"id");
        data.loginKey = getKeyToString(bufStr, "token");        
        data.agentID = (PrireLin.ZALMERIOBaseEngine.instance as Engine).getIosTypeStr();
        // Only whether a token is present is logged, not its value.
        Debug.Log("token" + (string.IsNullOrEmpty(data.loginKey) ? string.Empty : "***"));
        Debug.Log("id" + data.userName);
       
        EventManager.instance.DispatchEvent(EventManager.instance, SDKManager.LOGIN_COMPLETE, data);
    }
    public bool mIsShowLog = true;
    public void OnMessage(string info)
    {
        
        Debug.Log("my info " + info);
        // loginOut also turns off mIsShowLog, and then both messages follow the same path: a
        // restart at SdkState from the SDK, account or game state, otherwise PreGameState plus a
        // Relogin event one second later. Any other message is only logged.
        if (info == "loginFail" || info=="loginOut")
        {
            if(info=="loginOut") {
                mIsShowLog = false;
            }
            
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

    //增加修改数据能力接口
    public void Setting()
    {
        Debug.Log("---------------------- seting ------------------------------------------");
        _Setting();
    }

    /// <summary>
    /// 越狱内购
    /// </summary>
    /// <param name="buyInfo"></param>
    public void StartBuyProduct(string buyInfo)
    {
        // Nothing is sent in the macOS editor. Otherwise the whole string goes to the SDK
        // purchase, and its first three '&' parts go to KingjoyPay as price, product name and buy
        // info, so "6&Gems&A1" gives ("6", "Gems", "A1"). With fewer than three parts the Kingjoy
        // call is skipped.
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _StartBuyProduct(buyInfo);
            //金酷内购
            string[] bufInfo = buyInfo.Split(new char[] { '&' });

            if (bufInfo.Length >= 3)
            {
                KingjoyPay(bufInfo[0], bufInfo[1], bufInfo[2]);
            }

        }
    }

    /// <summary>
    /// Result callbacks only log; unlike AppStoreHelper, this class keeps no purchase lock to
    /// clear.
    /// </summary>
    public void BuyProductSuccess(string productInfo)
    {
        Debug.Log("--------------buy success ---------" + productInfo);
    }

    public void BuyProudctFailed(string productInfo)
    {
        Debug.Log("------------ buy failed ----------" + productInfo);
    }

    /// <summary>
    /// These private methods forward one-to-one to IosManager.instance.
    /// </summary>
    private void KingjoyInit(string cuKey, string gameKey, string channelID, string gameVersion, string callbackName)
    {
        IosManager.instance.KingjoyInitEx(cuKey, gameKey, channelID, gameVersion, callbackName);
    }

    private void KingjoyPay(string price, string productName, string buyInfo)
    {
        IosManager.instance.KingjoyPayEx(price, productName, buyInfo);
    }

    private void KingjoyStartLogin()
    {
        IosManager.instance.KingjoyStartLoginEx();
    }

    private void _Init(string callBackObjectName, string configFileName)
    {
        IosManager.instance._InitEx(callBackObjectName, configFileName);
    }

    private void _Login()
    {
        IosManager.instance._LoginEx();
    }

    private string _GetUserInfo()
    {
        return IosManager.instance._GetUserInfoEx();
    }

    private void _Setting()
    {
        IosManager.instance._SettingEx();
    }

    private void _StartBuyProduct(string buyInfo)
    {
        IosManager.instance._StartBuyProductEx(buyInfo);
    }

    private void _SetAppIdKey(string appId, string appKey)
    {
        IosManager.instance._SetAppIdKeyEx(appId, appKey);
    }
}
