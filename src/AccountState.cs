/*
 * Drives the account login as a state-machine state: protocol setup, DNS lookup of the configured
 * account server, socket connection, loading the login module and server list, the platform
 * greeting, SDK login and the central account login request. Each step ends by triggering the next
 * named event, which OnEvent handles, while socket, SDK and protocol callbacks re-enter the flow
 * asynchronously. The req field holds the last login request and decides whether a socket close
 * reconnects or shows a restart panel. IsSwitchAccount skips loading-bar updates and the greeting,
 * and gameSwitchAccountInfo replaces the SDK login at FinishLogin. DNS, connection and login
 * failures show a restart panel whose button re-initialises SdkState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PrireLin;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 账号登录状态机流程控制
/// </summary>
public class AccountState : State
{

    public const string PROTOCOL_INIT = "PROTOCOL_INIT";//初始化协议
    public const string CONNECT_SERVER = "CONNECT_SERVER"; //连接服务器
    public const string CONNECT_SERVER_EX = "CONNECT_SERVER_EX";
    public const string CenterAccountLogin = "CenterAccountLogin";//中央账号登录
    public const string VersionInit = "VersionInit";//检查版本
    public const string GetServerList = "GetServerList"; //获得服务器列表
    public const string GetResourceSuc = "GetResourceSuc";// 获取资源成功
    public const string FinishLogin = "FinishLogin";//结束登录
    public const string VersionUpdate = "VersionUpdate";//版本更新
    public const string ShowPlatformNotice = "ShowPlatformNotice";//显示平台公告

    /// <summary>
    /// Last login request sent or built; non-null means a login was attempted, which makes
    /// _OnSocketClose reconnect instead of showing the restart panel.
    /// </summary>
    private NetProtocol.CenterAccountLoginReq req;
    //------- 参数
    private string platformNotice;
    /// <summary>
    /// True only when OnInit got a first parameter of true; then loading-bar updates and the
    /// platform greeting are skipped.
    /// </summary>
    private bool IsSwitchAccount = false;
    /// <summary>
    /// Filled by _OnGameSwitchAccount and used once by FinishLogin, which clears it after sending
    /// the login.
    /// </summary>
    private SDKManager.SDKLoginInfo gameSwitchAccountInfo = null; // 切换账户时的数据

    private bool isVersionInited = false; //是否初始化过资源版本
    /// <summary>
    /// Makes PROTOCOL_INIT set up ProtocolManager and ErrorLogManager only once per instance of
    /// this state, even when that event fires again.
    /// </summary>
    private bool isProtocolInited = false;
    private bool hasSettingInitd = false;

    /// <summary>
    /// With no parameters this is a fresh login and the bar starts at 0.1. Otherwise the first
    /// parameter must be a boxed bool, or the cast throws.
    /// </summary>
    protected override void OnInit(object[] eventParams)
    {
        Manager.SystemClear();
        if (eventParams == null || eventParams.Length == 0)
        {
            LoadingData loadingData = new LoadingData();
            loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 0.1f, "初始化协议");
            this.IsSwitchAccount = false;
        }
        else
        {
            this.IsSwitchAccount = (bool)eventParams[0];
        }

		// The coroutine delays PROTOCOL_INIT, so the socket manager and the listeners below are
		// ready before the first step runs.
		StartCoroutine(Init2());

        SocketManager.instance.Init();
        RegisterEvent();
    }

	/// <summary>
	/// Waits one frame and then half a second before starting the protocol step.
	/// </summary>
	IEnumerator Init2()
	{
		yield return null;
		yield return new WaitForSeconds(0.5f);
		TriggerEvent(PROTOCOL_INIT);
	}

    protected override void OnDispose()
    {
        RemoveEvent();
    }

    private void RegisterEvent()
    {
        EventManager.instance.AddEventListener(SocketManager.instance, SocketManager.SOCKET_CONNECT, _OnConnectAccountServer);
        EventManager.instance.AddEventListener(SocketManager.instance, SocketManager.SOCKET_CLOSE, _OnSocketClose);
        EventManager.instance.AddEventListener(EventManager.instance, SDKManager.LOGIN_COMPLETE, _OnSdkLoginComplete);
        EventManager.instance.AddEventListener(EventManager.instance, SDKManager.GAME_SWITCH_ACCOUNT, _OnGameSwitchAccount);
    }

    /// <summary>
    /// Also drops the CenterLogout listener, which RegisterEvent never adds, so callers that resume
    /// the flow must add it back, as _OnSocketClose does.
    /// </summary>
    private void RemoveEvent()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, SDKManager.LOGIN_COMPLETE, _OnSdkLoginComplete);
        EventManager.instance.RemoveEventListener(SocketManager.instance, SocketManager.SOCKET_CLOSE, _OnSocketClose);
        EventManager.instance.RemoveEventListener(SocketManager.instance, SocketManager.SOCKET_CONNECT, _OnConnectAccountServer);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.CenterLogout, _onLogOut);
        EventManager.instance.RemoveEventListener(EventManager.instance, SDKManager.GAME_SWITCH_ACCOUNT, _OnGameSwitchAccount);
    }

    /// <summary>
    /// A close after a login request existed counts as a dropped connection: listeners are reset
    /// and the flow restarts at CONNECT_SERVER, skipping protocol setup.
    /// </summary>
    private void _OnSocketClose(params object[] args)
    {
        if (req != null)
        {
            // Removing before registering avoids doubled handlers, and it restores SOCKET_CONNECT,
            // which _OnConnectAccountServer removed, so the reconnect can finish.
            RemoveEvent();
            RegisterEvent();
            ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.CenterLogout, _onLogOut);
            TriggerEvent(CONNECT_SERVER);
			return;
        }

		// Before any login request, a close means the account server was not reached.
		RemoveEvent();
		Action<ClosePanel> act = delegate(ClosePanel e)
		{
		    e.Close();
		    StateMachine.Instance.Init<SdkState>();
		};
        EventManager.instance.DispatchEvent(SocketManager.instance, SocketManager.DISCONNECT_SHOW_PANEL, ClosePanel.CloseType.RestartTips, "帐号服连接失败，点击后重试" ,act);
    }

    /// <summary>
    /// Removes itself first, so a later connect re-enters only through the listener that
    /// RegisterEvent adds again.
    /// </summary>
    private void _OnConnectAccountServer(params object[] args)
    {
        EventManager.instance.RemoveEventListener(SocketManager.instance, SocketManager.SOCKET_CONNECT, _OnConnectAccountServer);
        LoadingData loadingData = null;
        if (!IsSwitchAccount)
        {
            loadingData = new LoadingData();
            loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 0.55f, "连接账号服成功");
        }
        // The callback runs once the login module is loaded; inside it, loadingData is non-null
        // only when IsSwitchAccount is false, which the same checks guard.
        ModuleManager.instance.GotoModule(typeof(AccountLoginModule), null, delegate()
        {
            if (hasSettingInitd == false)
            {
                hasSettingInitd = true;
            }

            if (!IsSwitchAccount)
            {
                loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 0.6f, "获取服务器资源");
            }

            TriggerEvent(GetServerList);

            if (!IsSwitchAccount)
            {
                StartCoroutine(LoadText());
            }
        });
		
	}

    private IEnumerator ProtocolInit()
    {
        yield return null;
    }

    /// <summary>
    /// Each case does one step and returns null, and most start the next step by TriggerEvent or an
    /// asynchronous callback. A fresh login moves the bar through 0.1, 0.25, 0.35, 0.4, 0.5, 0.55,
    /// 0.6, 0.7 and 1.0.
    /// </summary>
    protected override IEventResult OnEvent(string eventName, object[] eventParams)
    {
        switch (eventName)
        {
            case PROTOCOL_INIT:
                if (isProtocolInited == false)
                {
                    ProtocolManager.instance.Init(Assembly.GetExecutingAssembly());
                    ErrorLogManager.instance.Init();
                    isProtocolInited = true;
                }
                if (!IsSwitchAccount)
                {
                    LoadingData loadingData = new LoadingData();
                    loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 0.25f, "初始化协议成功");
                }
                // Closes any open socket so the connect that follows starts from a closed
                // connection.
                SocketManager.instance.Close(false);
                // The logout listener stays until RemoveEvent.
                ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.CenterLogout, _onLogOut);
                TriggerEvent(CONNECT_SERVER);
                return null;
            case CONNECT_SERVER:
                if (!IsSwitchAccount)
                {
                    LoadingData loadingData = new LoadingData();
                    loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 0.35f, "解析DNS");
                }
                // The host name comes from the Server section of the config; DnsComplete reads the
                // port separately.
                string serverName = ManagerTemplate<ConfigManager>.instance.GetValue("Server", "ServerName");
                JZLog.Log("获取主机:" + serverName);
                // Resolution is asynchronous, and the flow continues in DnsComplete.
                NetUtil.GetIPByDns(serverName, DnsComplete);

                HttpUtil.markFirstLogin("first_dns");
                return null;
            case CONNECT_SERVER_EX:
                // Parameters are host then port, in the order DnsComplete passes them; other types
                // make the casts throw.
                string serverNameEx = (string)eventParams[0];
                int serverPortEx = (int)eventParams[1];
                JZLog.Log("连接:" + serverNameEx + "," + serverPortEx);
                if (!IsSwitchAccount)
                {
                    LoadingData loadingData = new LoadingData();
                    loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 0.5f, "连接帐号服");
                }
                // Success arrives as SOCKET_CONNECT in _OnConnectAccountServer, failure as
                // SOCKET_CLOSE in _OnSocketClose.
                SocketManager.instance.Connect(serverNameEx, serverPortEx);

                HttpUtil.markFirstLogin("first_connect_account_server");
                return null;
            case GetServerList:
                ServerInfoManager.instance.Init();
                return null;
            case GetResourceSuc:
                // A fresh login sets the bar to 0.7 and then 1.0 and sends the greeting request,
                // whose reply reaches _OnGetGameNotice. An account switch skips the greeting and
                // finishes at once.
                if (!IsSwitchAccount)
                {
                    LoadingData loadingData = new LoadingData();
                    loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 0.7f, "获取服务器资源成功");
                    loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 1.0f, "资源版本初始化");
                    ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.PlatformGreeting, _OnGetGameNotice);
                    NetProtocol.PlatformGreetingReq greetingReq = new PlatformGreetingReq();
                    greetingReq.platform = ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform");
                    ProtocolManager.instance.SendMessage((int)ProtocolEnum.PlatformGreeting, greetingReq);
                }
                else
                {
                    TriggerEvent(FinishLogin);
                }
                return null;
            case VersionUpdate:
                ((INotifier)Facade.Instance).SendNotification("LOADING_CLOSE_LOAD");
                VersionUpdateParam versionParam = new VersionUpdateParam();
                versionParam.serverInfo = eventParams[0] as NetProtocol.ServerInfo;
                // When the update screen finishes, this re-enters through the state machine at
                // GetResourceSuc.
                versionParam.backAction = delegate(VersionUpdateParam param)
                {
                    StateMachine.Instance.Event(GetResourceSuc);
                };
                ((INotifier)Facade.Instance).SendNotification(AccountLoginNotes.ACCOUNTLOGIN_NEED_VERSION_UP, versionParam);
                return null;
            case CenterAccountLogin:
                LoadingData loginLoadingData = new LoadingData();
                NetProtocol.CenterAccountLoginReq loginReq = eventParams[0] as NetProtocol.CenterAccountLoginReq;
                // Stored so a later socket close reconnects. The reply listener is added before
                // the send so the reply is not missed.
                this.req = loginReq;
                ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.CenterAccountLoginResp, _OnGetCenterAccountLoginResp);
                ProtocolManager.instance.SendMessage((int)ProtocolEnum.CenterAccountLoginReq, loginReq);
                return null;
            case VersionInit:
                return null;
            case FinishLogin:
                // Without switch data the SDK login path runs; with it, a request is built from
                // that data and sent directly.
                if (gameSwitchAccountInfo == null)
                {
                    OnLastStep();
                }
                else
                {
                    //游戏内切换账户
                    req = new NetProtocol.CenterAccountLoginReq();
                    req.account_name = gameSwitchAccountInfo.userName;
                    req.password = gameSwitchAccountInfo.passWord;
                    req.login_key = gameSwitchAccountInfo.loginKey;
                    req.platform = ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform");
                    // For these four platform codes the password is also kept on SDKManager, as in
                    // _OnSdkLoginComplete.
                    if (req.platform == "lj" || req.platform == "lj_jy" || req.platform == "one" || req.platform == "yijie")
                    {
                        ManagerTemplate<SDKManager>.instance.passwordLj = gameSwitchAccountInfo.passWord;
                    }
                    req.agent_id = gameSwitchAccountInfo.agentID;
                    SettingManager.instance.accountData.LocalAccount = gameSwitchAccountInfo.userName;
                    TriggerEvent(CenterAccountLogin, req);
                    // Cleared after sending, so a later FinishLogin falls back to the SDK path.
                    gameSwitchAccountInfo = null;
                }
                return null;
            case ShowPlatformNotice:
                // Sends the notice received so far, which is null if the greeting reply has not
                // arrived.
                string notice = platformNotice;
                ((INotifier)Facade.Instance).SendNotification(AccountLoginNotes.ACCOUNTLOGIN_SHOW_PLATFORM_NOTICE, notice);
                return null;
        }
        JZLog.LogError("no event:" + eventName + ",self:" + GetType().Name);
        return null;
    }

    /// <summary>
    /// A CenterLogout message from the server ends the flow: all listeners go and the restart panel
    /// appears.
    /// </summary>
    private void _onLogOut(params object[] args)
    {
        RemoveEvent();
        Action<ClosePanel> act = delegate(ClosePanel e)
        {
            e.Close();
            StateMachine.Instance.Init<SdkState>();
        };
        EventManager.instance.DispatchEvent(SocketManager.instance, SocketManager.DISCONNECT_SHOW_PANEL, ClosePanel.CloseType.RestartTips, "连接超时",act);
    }

    /// <summary>
    /// After one frame plus three seconds, if versions are still not prepared, it stops waiting for
    /// VERSION_PREPARE_COMPLETE and shows the restart panel.
    /// </summary>
    private IEnumerator CheckVersion()
    {
        yield return 0;
        yield return new WaitForSeconds(3.0f);
        if (!VersionManager.instance.IsVersionPrepared)
        {
            EventManager.instance.RemoveEventListener(VersionManager.instance, VersionManager.VERSION_PREPARE_COMPLETE, _OnVersionPrepareComplete);
            Action<ClosePanel> act = delegate(ClosePanel e)
            {
                e.Close();
                StateMachine.Instance.Init<SdkState>();
            };
            EventManager.instance.DispatchEvent(SocketManager.instance, SocketManager.DISCONNECT_SHOW_PANEL, ClosePanel.CloseType.RestartTips, "获取资源失败",act);
        }
    }

    /// <summary>
    /// A flag of 1 means the lookup failed; any other value means host holds the resolved address.
    /// </summary>
    private void DnsComplete(int flag, string host)
    {
        LoadingData loadingData = new LoadingData();
        if (flag == 1)
        {
            loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 0.4f, "解析DNS失败");
			Action<ClosePanel> act = delegate(ClosePanel e)
			{
			    e.Close();
			    StateMachine.Instance.Init<SdkState>();
			};
            EventManager.instance.DispatchEvent(SocketManager.instance, SocketManager.DISCONNECT_SHOW_PANEL, ClosePanel.CloseType.RestartTips, "解析DNS失败" ,act);
        }
        else 
        {
            if (!IsSwitchAccount)
            {
                loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 0.4f, "解析DNS成功", delegate()
                {
                    // On a fresh login the connect waits until the 0.4 progress update calls back.
                    // The configured port must be an integer, or int.Parse throws.
                    TriggerEvent(CONNECT_SERVER_EX, host, int.Parse(ManagerTemplate<ConfigManager>.instance.GetValue("Server", "ServerPort")));
                });
            }
            else
            {
                TriggerEvent(CONNECT_SERVER_EX, host, int.Parse(ManagerTemplate<ConfigManager>.instance.GetValue("Server", "ServerPort")));
            }
        }
    }

    private void _OnGetGameNotice(params object[] args)
    {
        // One-shot listener; args[1] carries the reply.
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.PlatformGreeting, _OnGetGameNotice);
        PlatformGreetingResp resp = args[1] as PlatformGreetingResp;
		// The loading close goes out even when the reply is not a PlatformGreetingResp, leaving
		// the notice unchanged.
		if (resp != null)
		{
			platformNotice = resp.greeting;
			GameConfig.PLATFORM_NOTICE = platformNotice;
		}
		((INotifier)Facade.Instance).SendNotification("ACCOUNT_LOADING_CLOSE");
    }

    /// <summary>
    /// A result of 0 is success, and any other value shows the restart panel; the reply must not be
    /// null, since result is read directly.
    /// </summary>
    private void _OnGetCenterAccountLoginResp(params object[] args)
    {
        LoadingData loadingData = new LoadingData();
        NetProtocol.CenterAccountLoginResp resp = args[1] as NetProtocol.CenterAccountLoginResp;
        if (resp.result == 0)
        {
            ServerInfoManager.instance.accountLoginInfo = resp;
            ServerInfoManager.instance.platformnotice = resp.greeting;
            ServerInfoManager.instance.accountLoginInfo.ticket = resp.ticket;
            PlayerManager.accname = resp.account;
            SDKInterface<SDK>.Instance.OpenFloatWindow();
            SettingManager.instance.tempAccountName = resp.account;
            // Login moves on to PreGameState with the ShowSelectServer argument. The notify
            // request is started on the engine object, not on this state.
            ChangeState<PreGameState>("ShowSelectServer");
            ZALMERIOBaseEngine.instance.StartCoroutine(NolifyMS(resp));
        }
        else
        {
			Action<ClosePanel> act = delegate(ClosePanel e)
			{
			    e.Close();
			    StateMachine.Instance.Init<SdkState>();
			};
            EventManager.instance.DispatchEvent(SocketManager.instance, SocketManager.DISCONNECT_SHOW_PANEL, ClosePanel.CloseType.RestartTips, "登录帐号服失败" ,act);
        }
    }

    /// <summary>
    /// Appends a query of escaped user, platform, a fixed game code, device model and device id to
    /// the configured URL, sends it, and only logs an error.
    /// </summary>
    private IEnumerator NolifyMS(NetProtocol.CenterAccountLoginResp resp)
    {
        string url = ManagerTemplate<ConfigManager>.instance.GetValue("NolifyInfo", "Url");
		string urlParma = string.Empty;
		urlParma += "?user=" + WWW.EscapeURL(resp.account, System.Text.Encoding.UTF8);
		urlParma += "&plat=" + WWW.EscapeURL(ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform"), System.Text.Encoding.UTF8);
        urlParma += "&game=bz";
		urlParma += "&phoneType=" + WWW.EscapeURL(ManagerTemplate<SDKManager>.instance.SDKAppState.GetDeviceModule(), System.Text.Encoding.UTF8);
        urlParma += "&phoneSign=" + WWW.EscapeURL(ManagerTemplate<SDKManager>.instance.SDKAppState.GetDeviceID(), System.Text.Encoding.UTF8);

        url += urlParma; 
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            JZLog.LogError(www.error);
        }
    }

    private void _OnVersionPrepareComplete(params object[] args)
    {
        LoadingData loadingData = new LoadingData();
        loadingData.loadingAndNotify(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, 0.6f, "获取服务器版本成功");
        EventManager.instance.RemoveEventListener(VersionManager.instance, VersionManager.VERSION_PREPARE_COMPLETE, _OnVersionPrepareComplete);
        TriggerEvent(FinishLogin);
    }

    /// <summary>
    /// Waits two frames, then adds the ot text resource to OTManager; a TextAsset named ot must
    /// exist under Resources, or reading text throws.
    /// </summary>
    private IEnumerator LoadText()
    {
        yield return null;
        yield return 0;
        OTManager.instance.AddOT((Resources.Load("ot") as TextAsset).text);
    }

    /// <summary>
    /// Used for the test iOS type: skips the SDK and sends the local-login notification directly.
    /// </summary>
    private void loginWinOrEditor()
    {
        ManagerTemplate<SDKManager>.instance.StopWaiting();
        GameConfig.nIsGameBegin = true;
        SettingManager.instance.Init();
        showServerSelectList();
    }



    private void OnLastStep()
    {
        // ZALMERIOBaseEngine.instance must be an Engine, or the as-cast gives null and the call
        // throws.
        IOSType iosType = (ZALMERIOBaseEngine.instance as Engine).getIosType();
        if (iosType == IOSType.test)
        {
            loginWinOrEditor();
        }
        else
        {
            // GetLoginInfo answers through LOGIN_COMPLETE, which _OnSdkLoginComplete handles.
            EventManager.instance.AddEventListener(EventManager.instance, SDKManager.LOGIN_COMPLETE, _OnSdkLoginComplete);
            ManagerTemplate<SDKManager>.instance.GetLoginInfo();
        }
    }

    private void showServerSelectList()
    {
        ((INotifier)Facade.Instance).SendNotification(AccountLoginNotes.ACCOUNTLOGIN_LOCAL_LOGIN);
    }

    /// <summary>
    /// Only stores the switch data and prepares settings; the login itself is sent when FinishLogin
    /// runs.
    /// </summary>
    private void _OnGameSwitchAccount(params object[] args)//游戏内切换帐户
    {
        ManagerTemplate<SDKManager>.instance.StopWaiting();
        GameConfig.nIsGameBegin = true;
        gameSwitchAccountInfo = args[0] as SDKManager.SDKLoginInfo;
        SettingManager.instance.Init();
        BuglyAgent.EnableExceptionHandler();
    }

    /// <summary>
    /// Unsubscribes first. When loginInfo is null, req keeps its previous value, so
    /// CenterAccountLogin gets the earlier request or null.
    /// </summary>
    private void _OnSdkLoginComplete(params object[] args)
    {
        ManagerTemplate<SDKManager>.instance.StopWaiting();

        EventManager.instance.RemoveEventListener(EventManager.instance, SDKManager.LOGIN_COMPLETE, _OnSdkLoginComplete);

        GameConfig.nIsGameBegin = true;
        SDKManager.SDKLoginInfo loginInfo = args[0] as SDKManager.SDKLoginInfo;
        SettingManager.instance.Init();
        if (loginInfo != null)
        {
            req = new NetProtocol.CenterAccountLoginReq();
            req.account_name = loginInfo.userName;
            req.password = loginInfo.passWord;
            req.login_key = loginInfo.loginKey;
            req.platform = ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform");
            if (req.platform == "lj" || req.platform == "lj_jy" || req.platform == "one" || req.platform == "yijie")
            {
                ManagerTemplate<SDKManager>.instance.passwordLj = loginInfo.passWord;
            }
            req.agent_id = loginInfo.agentID;
            SettingManager.instance.accountData.LocalAccount = loginInfo.userName;
        }
        BuglyAgent.EnableExceptionHandler();
        HttpUtil.MarkLoginProgress("SDKLoginSuc");
        TriggerEvent(CenterAccountLogin, req);
    }
}
