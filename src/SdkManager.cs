/*
 * Creates the platform SDK component and several helper SDK components on the engine's GameObject,
 * then forwards game calls such as login, role upload, payment, image upload and exit to them.
 * OnInit reads the SDK class name from configuration and adds that component. Only when it was
 * created does it call Init and then InitAdditionalSDK, and the other methods assume that
 * succeeded. Device id and name are stored here after being set from outside, with Android asking
 * SDKAppState first. The order id is held here and is set by OnOrderIDResp.
 */
using System;
using PrireLin;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class SDKManager : ManagerTemplate<SDKManager>
{
    /// <summary>
    /// Holds the login fields; each one starts as an empty string rather than null.
    /// </summary>
    public class SDKLoginInfo
    {
        public string userName = string.Empty;
        public string passWord = string.Empty;
        public string loginKey = string.Empty;
        public string agentID = string.Empty;
    }

    /// <summary>
    /// Payload handed unchanged to the active SDK's SubmitRoleData.
    /// </summary>
    public class RoleData
    {
        public string roleID;                   //角色ID
        public string roleName;                 //角色名
        public string roleLevel;                //角色等级
        public string zoneID;                   //区服ID

        public string zoneName;                 //区服名

        public string type;                     //角色创建和升级类型（start表示创建，up表示更新）
        public int career;                      //职业id

        public byte gender;                     //性别 男1 女0
        public int power;                       //角色战斗力

        public int vip;                         //vip等级
        public long guild_id;                   //公会id

        public string guild_name;               //公会名
        public int guild_pos;                   //公会职务
        public long create_time;                //账号创建时间

        public int gold;                        //账户金额
    };


    /// <summary>
    /// Event name strings; they are static but not readonly, so other code can reassign them.
    /// </summary>
    public static string LOGIN_COMPLETE = "sdk_login_complete";
    public static string PAY_SDK_COMPLETE = "sdk_pay_complete";
    public static string UPLOAD_IMAGE_COMPLETE = "sdk_image_upload_complete";
    public static string GAME_SWITCH_ACCOUNT = "GAME_SWITCH_ACCOUNT";

    private SDK _sdk;
    private SDKWifi _sdkWifi;
    private SDKImageUpload _sdkImageUpload;
    private SDKGpsLocation _sdkGpsLocation;
    private SdkMemoryWather _sdkMemory;


    private string _deviceId = string.Empty;
    private string _deviceName = string.Empty;

    /// <summary>
    /// Returned unchanged by LjPlat; starts empty.
    /// </summary>
    public string passwordLj = "";

    public SDK CurSdk
    {
        get { return _sdk; }
    }

    public SDKWifi SDKWifi
    {
        get { return _sdkWifi; }
    }

    /// <summary>
    /// Adds and initialises the update component on the first call only, then reuses it. engine
    /// must be set first; OnInit sets it before InitAdditionalSDK calls this.
    /// </summary>
    public void UpdateAPK(string url, string md5)
    {
        if (_sdkUpdateAPK == null)
        {
            _sdkUpdateAPK = engine.AddComponent<SDKUpdateAPK>();
            _sdkUpdateAPK.Init();
        }
        _sdkUpdateAPK.UpdateAPK(url, md5);
    }
    private long orderID = 0;
    //平台密码
    public string LjPlat
    {
        get { return passwordLj; }
    }


    private SDKJPush _sdkJush;          //推送
    private SDKAppState _sdkAppState;	//跟平台交互使用
    private GameObject engine = null;   //实例化sdk的对象
    private SDKUpdateAPK _sdkUpdateAPK;// 强制更新APK sdk

    public SDKAppState SDKAppState
    {
        get { return _sdkAppState; }
    }

    public long OrderID
    {
        get
        {
            return orderID;
        }
        set
        {
            orderID = value;
        }
    }

    //表示平台的SDK是否初始化完毕
    public bool isSdkInitComplete = false;

    protected override void OnInit()
    {
        // The concrete SDK type comes from the SDK/Class config entry and is added by name, so
        // that entry must name a component type.
        String sdkClass = ManagerTemplate<ConfigManager>.
            instance.GetValue("SDK", "Class");
        engine = ZALMERIOBaseEngine.instance.gameObject;
        _sdk = (SDK)engine.AddComponent(sdkClass);
        // If the component could not be added, the failure is logged and neither the SDK nor the
        // extra components are initialised.
        if (_sdk == null)
        {
            DaltaVo.LogError("Create " + sdkClass + " fail");
            return;
        }
        _sdk.Init();
        InitAdditionalSDK();
    }

    private void OnOrderIDResp(params object[] args)
    {
        // Takes the order id from the PlayerOrderIdResp in args[1].
        PlayerOrderIdResp orderIDResp = args[1] as PlayerOrderIdResp;
        OrderID = orderIDResp.order_id;
    }

    /// <summary>
    /// 初始化额外的sdk
    /// </summary>
    private void InitAdditionalSDK()
    {
        // All helper components are added first and initialised afterwards; the GPS and memory
        // queries run only after their Init calls.
        _sdkJush = engine.AddComponent<SDKJPush>();
        _sdkAppState = engine.AddComponent<SDKAppState>();
        _sdkWifi = engine.AddComponent<SDKWifi>();
        _sdkImageUpload = engine.AddComponent<SDKImageUpload>();
        _sdkGpsLocation = engine.AddComponent<SDKGpsLocation>();
        _sdkMemory = engine.AddComponent<SdkMemoryWather>();

        _sdkWifi.Init();
        _sdkJush.Init();
        _sdkImageUpload.Init();
        _sdkGpsLocation.Init();
        _sdkMemory.Init();
        _sdkGpsLocation.GetGpsLocation();
        _sdkMemory.getMemory();
        //自动升级的插件
        UpdateAPK("http://cdn.gamestudio.example/apk/game_client_4_1.apk", "E57AE20203DB2B27D22BE11BEC13F4B6");
    }

    protected override void OnDispose()
    {
        // base.OnDispose runs first, then the SDK components are destroyed.
        base.OnDispose();
        GameObject.Destroy(_sdk);
        GameObject.Destroy(_sdkJush);
        GameObject.Destroy(_sdkAppState);
        GameObject.Destroy(_sdkWifi);
        GameObject.Destroy(_sdkImageUpload);
        GameObject.Destroy(_sdkMemory);
    }

    /// <summary>
    /// 打开登陆界面
    /// </summary>
    public void GetLoginInfo()
    {
        _sdk.OpenLoginWindow();
    }
    /// <summary>
    /// 上传角色信息
    /// </summary>
    /// <param name="roleData"></param>
    public void SubmitRoleData(RoleData roleData)
    {
        _sdk.SubmitRoleData(roleData);
    }

    //是否是快发SDK
    public bool IsKuaifaSDK()
    {
        // True only when the active SDK component is this concrete subclass; any other SDK gives
        // false.
        SdkKuaifa concreteSdk = _sdk as SdkKuaifa;
        if (null != concreteSdk)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Opens the user center_ kuaifa.
    /// </summary>
    public void OpenUserCenter_Kuaifa()
    {
        // Does nothing when the active SDK is another type.
        SdkKuaifa concreteSdk = _sdk as SdkKuaifa;
        if (null != concreteSdk)
        {
            concreteSdk.OpenUserCenter_Kuaifa();
        }
    }

    //支付
    public void Pay(ResponseRechargeOrderResp resp)
    {
        // Payment starts only for orders whose recharge_order.status is 1; any other status is
        // ignored without notice.
        if (resp.recharge_order.status == 1)
        {
            _sdk.RequestPay(_sdk.FillPayParam(resp));
        }

    }
    //获取agentid
    public string GetAgetnID()
    {
        return _sdk.GetAgentID();
    }

    public void getSurplusMemory()
    {
        _sdkMemory.getMemory();
    }

    //退出游戏
    public void Exit()
    {
        _sdk.Exit();
    }

    public void StopWaiting()
    {
        _sdk.StopActivityIndicator();
    }

    public void SetDeviceId(string systemDeviceUniqueIndentifier)
    {
        _deviceId = systemDeviceUniqueIndentifier;
    }

    public string GetDeviceID()
    {
        // On Android, a non-empty id from SDKAppState wins. Otherwise, and on every other
        // platform, the value last given to SetDeviceId is returned; it starts empty.
        if (Application.platform == RuntimePlatform.Android)
        {
            String deviceIDFromJava = this.SDKAppState.GetDeviceID();
            if (!string.IsNullOrEmpty(deviceIDFromJava))
            {
                return deviceIDFromJava;
            }
        }
        return _deviceId;
    }

    public void SetDeviceName(string DeviceName)
    {
        _deviceName = DeviceName;
    }

    public string GetDeviceName()
    {
        // Returns the value last given to SetDeviceName; it is empty until then.
        return _deviceName;
    }

    public string GetPackageName()
    {
        return this.SDKAppState.GetAppName();
    }

    public void UploadImage()
    {
        _sdkImageUpload.UploadImage();
    }

    public void UploadGpsLocation()
    {
        _sdkGpsLocation.UploadGpsLocation();
    }
}
