/*
 * Runs the startup sequence from SDK initialization to the account login state. OnInit either
 * shows the loading screen at once, whose completion raises CHECK_CONNECTION, or first moves to a
 * module passed in, handing it the action to run. CHECK_CONNECTION raises SDK_INIT when the device
 * is connected, or else shows a restart panel that re-enters this state. SDK_INIT polls the SDK
 * each frame through a coroutine and then raises SDK_INIT_EX, which moves to AccountState.
 * checkVersion fetches a resource version over HTTP and resumes at SDK_INIT once VersionManager
 * finishes preparing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
/// <summary>
/// SDK初始化   跳转到登陆界面
/// </summary>
public class SdkState : State
{


    /// <summary>
    /// 手机SDK初始化
    /// </summary>
    public const string SDK_INIT = "SDK_INIT";

    /// <summary>
    /// SDK初始化完成 第一个参数为是否showview
    /// </summary>
    public const string SDK_INIT_EX = "SDK_INIT_EX";

    /// <summary>
    /// 显示登陆界面
    /// </summary>
    public const string SDK_SHOW_LOGIN = "SDK_SHOW_LOGIN";

    /// <summary>
    /// 检查网络是否连接
    /// </summary>
    public const string CHECK_CONNECTION = "CHECK_CONNECTION";

    /// <summary>
    /// 检查资源版本
    /// </summary>
    public const string CHECK_VERSION = "CHECK_VERSION";
	
    public SdkState()
    {
    }
    /// <summary>
    /// VersionManager is cleared on every entry, including restarts from the error panels.
    /// </summary>
    protected override void OnInit(params object[] eventParams)
    {
        VersionManager.instance.clear();
        // Default continuation: it starts the loading screen, and the screen's completion raises
        // CHECK_CONNECTION.
        Action waitingDoneAction = () =>
        {
            LoadingData loadData = new LoadingData();
            loadData.isHidden = false;
            loadData.isShowDesc = true;
            loadData.bgHidden = true;
            loadData.onComplete = () => { TriggerEvent(CHECK_CONNECTION); };
            loadData.desc = String.Empty;
            PureMVC.Patterns.Facade.Instance.SendNotification(JZUINotification.LOADING_START_LOAD, loadData);
        };

        // With no parameters, loading starts immediately. Otherwise the first parameter is read as
        // a module Type, and an optional second parameter replaces the default action. In that
        // case the caller's action decides whether CHECK_CONNECTION ever runs. A null first
        // parameter does nothing at all.
        switch (eventParams.Length)
        {
            case 0:
                waitingDoneAction();
                break;
            default:
                if (eventParams[0] != null)
                {
                    Type module = eventParams[0] as Type;
                    if (eventParams.Length >= 2 && eventParams[1] != null)
                    {
                        waitingDoneAction = eventParams[1] as Action;
                    }
                    // The action is handed to GotoModule rather than run here.
                    ModuleManager.instance.GotoModule(module, null, waitingDoneAction);
                }
                break;
        }
    }

 

    /// <summary>
    /// Always returns null, so state changes from here go through ChangeState or StateMachine.Init
    /// directly, never through an event result.
    /// </summary>
    protected override IEventResult OnEvent(string eventName, params object[] eventParams)
    {
        switch (eventName)
        {
            case SDK_INIT:
                // The coroutine runs only if a MonoBehaviour has been attached to the
                // StateMachine; otherwise it is silently dropped and SDK_INIT_EX never fires.
                StartCoroutine(CheckComplete());
                break;

            case SDK_INIT_EX:
                // A missing parameter or false proceeds to account login; true does nothing.
                // CheckComplete raises this event with no parameters, so that path always
                // proceeds.
                if (eventParams.Length == 0 || (bool)eventParams[0] == false)
                {
                    LoadingData loadData = new LoadingData();
                    loadData.loadingValue = 0.1f;
                    loadData.desc = "SDK初始化";
                    loadData.isShowDesc = true;
                    loadData.bgHidden = true;
                    PureMVC.Patterns.Facade.Instance.SendNotification(JZUINotification.LOADING_UPDATE_LOAD_STATIC, loadData);
                    // The bar shows 0.1 before the state changes to AccountState.
                    ChangeState<AccountState>();
                }
                break;

            case CHECK_CONNECTION:
		        {
		            LoadingData loadData = new LoadingData();
		            // The bar starts at 0.05 for the connection check.
		            loadData.loadingValue = 0.05f;
		            loadData.desc = "检查网络连接";
		            loadData.isShowDesc = true;
		            loadData.bgHidden = true;
		            PureMVC.Patterns.Facade.Instance.SendNotification(JZUINotification.LOADING_UPDATE_LOAD_STATIC, loadData);
		            JZLog.Log("SdkState isConnected = " + ManagerTemplate<SDKManager>.instance.SDKWifi.IsConnected);
		            if (ManagerTemplate<SDKManager>.instance.SDKWifi.IsConnected)
		            {
                        TriggerEvent(SDK_INIT);
		            }
		            else
		            {
		                // Confirming the panel closes it and restarts this state from scratch;
		                // with no parameters, OnInit shows the loading screen again and repeats
		                // the check.
		                Action<ClosePanel> okAction = e =>
		                {
		                    e.Close();
                            StateMachine.Instance.Init<SdkState>();
		                };
		                EventManager.instance.DispatchEvent(SocketManager.instance, EventConstants.DISCONNECT_SHOW_PANEL, new object[] { ClosePanel.CloseType.RestartTips, "网络连接异常", okAction });
		            }
		        }
                break;
        }
        return null;
    }

    

    /// <summary>
    /// Sends game, platform, client version and server area id as query parameters. On failure, a
    /// restart panel clears VersionManager and re-enters this state.
    /// </summary>
    private void checkVersion()
    {
        string url = ManagerTemplate<ConfigManager>.instance.GetCheckVersionUrl();
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("game", ManagerTemplate<ConfigManager>.instance.GetGame());
        param.Add("plat", ManagerTemplate<ConfigManager>.instance.GetPlatform());
        param.Add("clientVersion", ManagerTemplate<ConfigManager>.instance.GetClientVersion());
        param.Add("groupId", ManagerTemplate<ConfigManager>.instance.GetServerAreaID().ToString());
        HttpUtil.httpGet(url, param, new Action<string>(version =>
        {
            string oldVersion = PlayerPrefs.GetString("resourceVersion");
            bool needUpdate = false;
            if (!string.IsNullOrEmpty(oldVersion) && oldVersion != version.ToString())
            {
                needUpdate = true;
            }
            else
            {
                needUpdate = true;
            }

            if (needUpdate)
            {
                // Listeners are added before VersionManager.Init so completion or failure raised
                // during Init is still caught.
                EventManager.instance.AddEventListener(VersionManager.instance, EventConstants.VERSION_PREPARE_COMPLETE, _OnVersionPrepareComplete);
                EventManager.instance.AddEventListener(VersionManager.instance, EventConstants.VERSION_UPDATE_RESOURCE_FAIL, _OnVersionUpdateFail);
                VersionManager.instance.Init(version);
            }
            else
            {
                 TriggerEvent(SDK_INIT);
            }
        }), new Action(() =>
        {
            Action<ClosePanel> okAction = e =>
             {
                 e.Close();
                 VersionManager.instance.clear();
                 StateMachine.Instance.Init<SdkState>();
             };
            EventManager.instance.DispatchEvent(SocketManager.instance, EventConstants.DISCONNECT_SHOW_PANEL, new object[] { ClosePanel.CloseType.RestartTips, "获取资源失败", okAction });
        }));
    }

    /// <summary>
    /// After a failure the prepare-complete listener is dropped, so a later completion cannot raise
    /// SDK_INIT.
    /// </summary>
    void _OnVersionUpdateFail(params object[] args)
    {
        EventManager.instance.RemoveEventListener(VersionManager.instance, EventConstants.VERSION_PREPARE_COMPLETE, _OnVersionPrepareComplete);
    }
    /// <summary>
    /// One-shot handler: it unregisters itself before continuing to SDK_INIT.
    /// </summary>
    void _OnVersionPrepareComplete(params object[] args)
    {
        EventManager.instance.RemoveEventListener(VersionManager.instance, EventConstants.VERSION_PREPARE_COMPLETE, _OnVersionPrepareComplete);
        TriggerEvent(SDK_INIT);
    }

    /// <summary>
    /// Waits one frame, then checks the SDK flag once per frame; in a Unity coroutine any
    /// non-instruction yield value, such as 0 or 1, just waits a frame.
    /// </summary>
    IEnumerator CheckComplete()
    {
        yield return 0;
        while (!ManagerTemplate<SDKManager>.instance.isSdkInitComplete)
        {
            yield return 1;
        }
        TriggerEvent(SDK_INIT_EX);
    }

    /// <summary>
    /// Drops the version listener in case the state is left while a check is still pending.
    /// </summary>
    protected override void OnDispose()
    {
        EventManager.instance.RemoveEventListener(VersionManager.instance, EventConstants.VERSION_PREPARE_COMPLETE, _OnVersionPrepareComplete);
    }

    /// <summary>
    /// One-shot login handler: it stops the SDK wait, unregisters itself and marks the game as
    /// begun. If args[0] is not an SDKLoginInfo, AccountState receives a null request.
    /// </summary>
    private void _OnSdkLoginComplete(params object[] args)
    {
        ManagerTemplate<SDKManager>.instance.StopWaiting();
        EventManager.instance.RemoveEventListener(EventManager.instance, SDKManager.LOGIN_COMPLETE, _OnSdkLoginComplete);
        GameConfig.nIsGameBegin = true;
        SDKManager.SDKLoginInfo loginInfo = (args[0] as SDKManager.SDKLoginInfo);
        NetProtocol.CenterAccountLoginReq accountLoginReq = null;
        if (loginInfo != null)
        {
            accountLoginReq = new NetProtocol.CenterAccountLoginReq();
            accountLoginReq.account_name = loginInfo.userName;
            accountLoginReq.password = loginInfo.passWord;
            accountLoginReq.login_key = loginInfo.loginKey;
            accountLoginReq.platform = ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform");
			// For these four platform values the SDK password is also kept on SDKManager.
			if(accountLoginReq.platform == "lj" || accountLoginReq.platform == "lj_jy" || accountLoginReq.platform == "one" || accountLoginReq.platform == "yijie")
            {
                ManagerTemplate<SDKManager>.instance.passwordLj = loginInfo.passWord;
            }
            accountLoginReq.agent_id = loginInfo.agentID;
            SettingManager.instance.accountData.LocalAccount = loginInfo.userName;
        }
        HttpUtil.MarkLoginProgress("SDKLoginSuc");
        this.ChangeState<AccountState>(accountLoginReq);
    }

  

}
