/*
 * Runs the game-server connection and login as events on a state. ConnectGameServer resolves the
 * server host by DNS, and DnsComplete passes the address to ConnectGameServerEx, which opens the
 * socket and listens for connect, close and error. A connect triggers ReConnect (quick enter) or
 * LoginGameServer (account login). _OnAccountLogined either enters the newest role or opens
 * LoginModule. Enter, create and quick-enter replies all reach _OnEnterComp, whose codes lead to
 * LoginComplete: data load, manager setup, a player-info request and, on GetPlayerInfoSuc,
 * SceneState. The connection fields carry one attempt across these callbacks, and
 * ReleaseSocketEvent resets them.
 */
using System;
using PrireLin;
using PrireLin.Managers;
using PrireLin.Net;
using PrireLin.Util;
using Object = UnityEngine.Object;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GameState : State
{
    // Events
    public const string ConnectGameServer = "ConnectGameServer";
    /// <summary>
    /// Internal step raised by DnsComplete with the resolved host and lastInfo's port; unlike
    /// ConnectGameServer it has no isConnecting check.
    /// </summary>
    public const string ConnectGameServerEx = "ConnectGameServerEx";
    public const string LoginGameServer = "LoginGameServer";
    public const string LoginComplete = "LoginComplete";
    public const string LoginEnter = "LoginEnter";
    public const string CreateRole = "CreateRole";
    public const string ReConnect = "ReConnect";
    public const string GetPlayerInfoSuc = "GetPlayerInfoSuc";
    public const string SwitchAccount = "SwitchAccount";


    /// <summary>
    /// LoginGameServer replaces these SDK platform values with SDKManager's LjPlat before sending
    /// the account login request.
    /// </summary>
    public const string SpecialPlatform_LJ = "lj";
    public const string SpecialPlatform_ONE = "one";
    public const string SpecialPlatform_YIJIE = "yijie";
    public const string SpecialPlatform_LJ_JY = "lj_jy";

    /// <summary>
    /// Set from the optional second ConnectGameServer argument, and Normal when it is absent.
    /// Reconnect makes a connect trigger ReConnect instead of LoginGameServer. Quick makes a
    /// successful login enter the newest role at once. The value also picks the branch in
    /// _OnSocketClose.
    /// </summary>
    public enum ConnectGameServerType
    {
        Normal,
        Quick,
        Reconnect,
    }

    /// <summary>
    /// Most recently logged-in role, chosen from the role list on a Quick connect; it is reset
    /// before each choice, so no role is kept from an earlier login.
    /// </summary>
    private NetProtocol.RoleSnapshot lastRole;

    private ConnectGameServerType connectGameServerType;
    /// <summary>
    /// Server from the last ConnectGameServer event. Its ip is resolved and its port connected, its
    /// resource_version drives data loading, and it becomes PlayerManager's playerServerInfo in
    /// LoginComplete.
    /// </summary>
    private NetProtocol.ServerInfo lastInfo;

    /// <summary>
    /// Set while a DNS lookup or connect is pending, so a second ConnectGameServer is ignored. It
    /// is cleared on connect, DNS failure and by ReleaseSocketEvent.
    /// </summary>
    bool isConnecting;
    /// <summary>
    /// Marks a finished connect, so _OnSocketClose can tell a dropped session from a connect that
    /// never succeeded.
    /// </summary>
    bool isConnected;

    protected override void OnInit(object[] eventParams)
    {
    }

    /// <summary>
    /// Removes the socket listeners and the account-login response listener. The ACCOUNT_ENTER_RESP
    /// listener is removed by _OnEnterComp when that reply arrives.
    /// </summary>
    protected override void OnDispose()
    {
        ReleaseSocketEvent();
        ProtocolManager.instance.RemoveProtocolListent((int)MsgCode.ACCOUNT_LOGIN_RESP, _OnAccountLogined);
    }

    protected override IEventResult OnEvent(string eventName, object[] eventParams)
    {
        switch (eventName)
        {
            case ConnectGameServer:
                {
                    if (isConnecting)
                    {
                        return null;
                    }

                    isConnecting = true;

                    // eventParams[0] must be a ServerInfo; any other type leaves lastInfo null,
                    // and the ip read below then throws.
                    lastInfo = eventParams[0] as NetProtocol.ServerInfo;
                    if (eventParams.Length == 1)
                    {
                        connectGameServerType = ConnectGameServerType.Normal;
                    }
                    else
                    {
                        // The cast unboxes to int, which accepts a boxed int or a boxed
                        // ConnectGameServerType such as the one PreGameState's Reconnect passes.
                        connectGameServerType = (ConnectGameServerType)(int)eventParams[1];
                    }

                    JZLog.Log("获取游戏服主机:" + lastInfo.ip);
                    // The lookup finishes in DnsComplete. The chosen server is saved to the
                    // account data straight away, so it is kept even if DNS or the connect fails.
                    NetUtil.GetIPByDns(lastInfo.ip, DnsComplete);

                    SettingManager.instance.accountData.loginServer(lastInfo);
                    SettingManager.instance.SaveLastAccount();
                }
                break;

            case ConnectGameServerEx:
                {
                    string host = (string)eventParams[0];
                    int port = (int)eventParams[1];
                    JZLog.Log("连接游戏服:" + host +":"+port);
                    SocketManager.instance.Connect(host, port);

                    // The listeners are added after Connect is called. _OnConnectSocket removes
                    // the connect listener once it fires, and ReleaseSocketEvent removes all
                    // three.
                    EventManager.instance.AddEventListener(SocketManager.instance, SocketManager.SOCKET_CONNECT, _OnConnectSocket);
                    EventManager.instance.AddEventListener(SocketManager.instance, SocketManager.SOCKET_CLOSE, _OnSocketClose);
                    EventManager.instance.AddEventListener(SocketManager.instance, SocketManager.SOCKET_ERROR, _OnSocketError);
                }
                break;

            case LoginGameServer:
                {
                    NetProtocol.AccountLoginReq accountLoginReq = new NetProtocol.AccountLoginReq();
                    accountLoginReq.account_name = ServerInfoManager.instance.accountLoginInfo.account;
                    accountLoginReq.login_type = (int)NetConst.LoginType.SDK;
                    accountLoginReq.platform = ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform");
					// These four platform values are replaced by LjPlat. The iOS check below runs
					// after it, so on an iOS type other than none or test the iOS string wins over
					// both.
					if(accountLoginReq.platform == SpecialPlatform_LJ || 
                       accountLoginReq.platform == SpecialPlatform_LJ_JY ||
                       accountLoginReq.platform == SpecialPlatform_ONE ||
                       accountLoginReq.platform == SpecialPlatform_YIJIE)
					{
						Debug.Log("2.accountLoginReq.platform:"+accountLoginReq.platform);
						Debug.Log("2.SDKManager.instance.LjPlat:"+ManagerTemplate<SDKManager>.instance.LjPlat);
					    accountLoginReq.platform = ManagerTemplate<SDKManager>.instance.LjPlat;
						Debug.Log("3.accountLoginReq.platform:"+accountLoginReq.platform);
						Debug.Log("3.SDKManager.instance.LjPlat:"+ManagerTemplate<SDKManager>.instance.LjPlat);
					}

                    Engine engine = (Engine)ZALMERIOBaseEngine.instance;
					if(engine.getIosType() != IOSType.none && engine.getIosType() != IOSType.test)
					{
						accountLoginReq.platform = engine.getIosTypeStr();
					}
                    accountLoginReq.agent_id = ManagerTemplate<ConfigManager>.instance.GetValue("Agent", "AgentID");
                    accountLoginReq.ticket = ServerInfoManager.instance.accountLoginInfo.ticket;
                    // server_no comes from the saved account data, not from lastInfo.
                    accountLoginReq.server_no = SettingManager.instance.accountData.lastServerInfo.server_id;
                    ProtocolManager.instance.SendMessage((int)MsgCode.ACCOUNT_LOGIN_REQ, accountLoginReq);
                    // The response listener is registered after the send; adding it again is
                    // ignored, and it is removed in OnDispose.
                    ProtocolManager.instance.AddProtocolListent((int)MsgCode.ACCOUNT_LOGIN_RESP, _OnAccountLogined);
                }
                break;

            case LoginEnter:
                {
                    var loadingData = new LoadingData();
                    loadingData.desc = "登录角色";
                    loadingData.fadeIn = true;
                    loadingData.bgHidden = false;
                    // The enter request is sent only after the loading screen reports completion,
                    // and the response listener is added before the send. eventParams[0] must be
                    // an AccountEnterReq, and its device field is overwritten with the current
                    // device ID.
                    loadingData.onComplete = () =>
                    {
                        ProtocolManager.instance.AddProtocolListent((int)MsgCode.ACCOUNT_ENTER_RESP, _OnEnterComp);
                        NetProtocol.AccountEnterReq accountEnterReq = eventParams[0] as NetProtocol.AccountEnterReq;
                        accountEnterReq.device = ManagerTemplate<SDKManager>.instance.GetDeviceID();
                        SocketManager.instance.SendMessage((int)MsgCode.ACCOUNT_ENTER_REQ, accountEnterReq);
                    };
                    Facade.Instance.SendNotification(LoadingDataboard.START_LOADING, loadingData);
                }
                break;

            case LoginComplete:
                {
                    // One LoadingData object is reused: it starts loading at 0.05 and is then
                    // updated to 0.1 once data loading has begun.
                    var loadingData = new LoadingData();
                    loadingData.desc = "登录角色成功";
                    loadingData.loadingValue = 0.05f;
                    Facade.Instance.SendNotification(LoadingDataboard.START_LOADING, loadingData);

                    EventManager.instance.DispatchEvent(EventManager.instance, "GAME_LOGINED");

                    loadingData.desc = "数据初始化";
                    loadingData.loadingValue = 0.1f;
                    // Both callbacks are set before Init and StartDataLoad. Success continues in
                    // InitGameManagers and failure in OnLoadDataError.
                    ManagerTemplate<DataManager>.instance.LoadDataComplete = InitGameManagers;
					ManagerTemplate<DataManager>.instance.LoadDataError = OnLoadDataError;
                    ManagerTemplate<DataManager>.instance.Init();
                    ManagerTemplate<DataManager>.instance.StartDataLoad(lastInfo.resource_version);
                    Facade.Instance.SendNotification(LoadingDataboard.UPDATE_VALUE_STATIC, loadingData);

                    ManagerTemplate<PlayerManager>.instance.playerServerInfo = lastInfo;
                }
                break;

            case CreateRole:
				{
					NetProtocol.AccountCreateRoleReq accountCreateRoleReq = eventParams[0] as NetProtocol.AccountCreateRoleReq;
					accountCreateRoleReq.device = ManagerTemplate<SDKManager>.instance.GetDeviceID();
                    // The flag is set before the request goes out. The reply comes back as
                    // ACCOUNT_ENTER_RESP and is handled by _OnEnterComp like any other enter.
                    ManagerTemplate<PlayerManager>.instance.isCreateingRole = true;
					ProtocolManager.instance.SendMessage((int)MsgCode.ACCOUNT_CREATE_ROLE_REQ, accountCreateRoleReq);
                    ProtocolManager.instance.AddProtocolListent((int)MsgCode.ACCOUNT_ENTER_RESP, _OnEnterComp);
                }
                break;

            case ReConnect:
                {
                    var loadingData = new LoadingData();
                    // Sends on the socket opened by a Reconnect-type connect. It uses the locally
                    // stored quick-login role and account name, plus the QuickLoginKey saved by
                    // _OnEnterComp from the previous enter reply.
                    loadingData.loadingValue = 1;
                    Facade.Instance.SendNotification(LoadingDataboard.UPDATE_VALUE_STATIC, loadingData);

                    NetProtocol.AccountQuickEnterReq accountQuickEnterReq = new NetProtocol.AccountQuickEnterReq();
                    LocalDataManager localDataManager = SettingManager.instance.localDataManger;
                    accountQuickEnterReq.user_id = localDataManager.localdata.quicklogindata.role.user_id;
                    accountQuickEnterReq.account_name = localDataManager.localdata.quicklogindata.accountname;
                    accountQuickEnterReq.platform = ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform");
                    accountQuickEnterReq.agent_id = ManagerTemplate<ConfigManager>.instance.GetValue("Agent", "AgentID");
                    accountQuickEnterReq.quick_login_key = SettingManager.instance.accountData.QuickLoginKey;
                    SocketManager.instance.SendMessage((int)MsgCode.ACCOUNT_QUICK_ENTER_REQ, accountQuickEnterReq);
                    ProtocolManager.instance.AddProtocolListent((int)MsgCode.ACCOUNT_ENTER_RESP, _OnEnterComp);
                }
                break;

            case GetPlayerInfoSuc:
                {
                    var loadingData = new LoadingData();
                    loadingData.loadingValue = 0.6f;
                    loadingData.desc = "获取玩家信息成功";
                    Facade.Instance.SendNotification(LoadingDataboard.UPDATE_VALUE_STATIC, loadingData);

                    // Runs after player info has arrived: it submits the role with the
                    // enter-server type, then changes to SceneState.
                    ManagerTemplate<PlayerManager>.instance.submitRoleRole(Platform.SUBMITTYPE_ENTERSERVER);

                    ChangeState<SceneState>(true);	


                }
                break;



            case SwitchAccount:
                ChangeState<AccountState>(false);
                break;

            default:
                JZLog.LogError("no event:" + eventName + ",self:" + GetType().Name);
                break;
        }

        return null;
    }

	/// <summary>
	/// Shows a restart-tips panel. Closing it re-initialises the state machine in PreGameState with
	/// BackToLogin after 0.1, which clears the managers and returns a GameState result.
	/// </summary>
	void OnLoadDataError()
	{
		Action<ClosePanel> closePopCallback = (e) =>
		{
			e.Close();
		    StateMachine.Instance.Init<PreGameState>(PreGameState.BackToLogin, 0.1f);
		};
        EventManager.instance.DispatchEvent(SocketManager.instance,SocketManager.DISCONNECT_SHOW_PANEL, ClosePanel.CloseType.RestartTips,"数据初始化失败", closePopCallback);
	}

    private void DnsComplete(int flag, string host)
    {
        // A flag of 1 means DNS failed; the panel only closes and nothing retries, and isConnecting
        // is cleared so a later ConnectGameServer event can try again.
        if (flag == 1)
        {
            isConnecting = false;
            Action<ClosePanel> closePopCallback = (e) =>
            {
                e.Close();
            };

            EventManager.instance.DispatchEvent(SocketManager.instance,SocketManager.DISCONNECT_SHOW_PANEL, ClosePanel.CloseType.RestartTips,"DNS解析失败", closePopCallback);
        }
        else
        {
            // Any flag other than 1 counts as success; the resolved host is paired with lastInfo's
            // port.
            TriggerEvent(ConnectGameServerEx, host, lastInfo.port);
        }
    }

    /// <summary>
    /// Called on socket close, socket error and dispose. Clearing both flags lets a new
    /// ConnectGameServer through.
    /// </summary>
    void ReleaseSocketEvent()
    {
        isConnecting = false;
        isConnected = false;

        EventManager.instance.RemoveEventListener(SocketManager.instance, SocketManager.SOCKET_CONNECT, _OnConnectSocket);
        EventManager.instance.RemoveEventListener(SocketManager.instance, SocketManager.SOCKET_CLOSE, _OnSocketClose);
        EventManager.instance.RemoveEventListener(SocketManager.instance, SocketManager.SOCKET_ERROR, _OnSocketError);
    }

    /// <summary>
    /// Only the connect listener is removed; the close and error listeners stay for the life of the
    /// connection.
    /// </summary>
    void _OnConnectSocket(params object[] args)
    {
        isConnecting = false;
        isConnected = true;
        EventManager.instance.RemoveEventListener(SocketManager.instance, SocketManager.SOCKET_CONNECT, _OnConnectSocket);

        if (connectGameServerType == ConnectGameServerType.Reconnect)
        {
            TriggerEvent(ReConnect);
        }
        else
        {
            TriggerEvent(LoginGameServer);
        }

    }

    void _OnSocketClose(params object[] args)
    {
        // The flag is read before ReleaseSocketEvent clears it. Reconnect always returns to the
        // account login module and shows the server list after 1. Normal does the same only if the
        // connection had been made; otherwise it shows the change-server panel. Quick and any
        // other value always show that panel.
        bool isLastConnected = isConnected;

        ReleaseSocketEvent();

        switch (connectGameServerType)
        {
            case ConnectGameServerType.Reconnect:
                {
                    ModuleManager.instance.GotoModule(typeof(AccountLoginModule));
                    StateMachine.Instance.Init<PreGameState>(PreGameState.ShowSelectServer, 1.0f);
                }
                break;

            case ConnectGameServerType.Normal:
                {
                    if (isLastConnected)
                    {
                        ModuleManager.instance.GotoModule(typeof(AccountLoginModule));
                        StateMachine.Instance.Init<PreGameState>(PreGameState.ShowSelectServer, 1.0f);
                    }
                    else
                    {
                        EventManager.instance.DispatchEvent(SocketManager.instance,SocketManager.DISCONNECT_SHOW_PANEL, ClosePanel.CloseType.ChangeGameServer);
                    }
                }
                break;

            case ConnectGameServerType.Quick:
            default:
                {
                    EventManager.instance.DispatchEvent(SocketManager.instance,SocketManager.DISCONNECT_SHOW_PANEL, ClosePanel.CloseType.ChangeGameServer);
                }
                break;
        }
    }

    /// <summary>
    /// Only resets the flags and listeners; no panel is shown here.
    /// </summary>
    void _OnSocketError(params object[] args)
    {
        ReleaseSocketEvent();
    }

    void _OnAccountLogined(params object[] args)
    {
        NetProtocol.AccountLoginResp accountLoginResp = args[1] as NetProtocol.AccountLoginResp;
        // Every result other than SUCCESS shows the full-server panel, whatever the actual code.
        if (accountLoginResp.result != (int)NetProtocol.ErrorCode.SUCCESS)
        {
            EventManager.instance.DispatchEvent(SocketManager.instance,SocketManager.DISCONNECT_SHOW_PANEL, ClosePanel.CloseType.FullServer);
        }
        else
        {
            ManagerTemplate<TimeManager>.instance.ServerStartTime = accountLoginResp.server_start;
            ManagerTemplate<TimeManager>.instance.MergeServerTime = accountLoginResp.merge_time;

            // On a Quick connect the role with the greatest last_login_time is entered, and a tie
            // keeps the earlier entry. Example: times 100, 300, 300 pick the second role. With an
            // empty role_list, lastRole stays null and the flow falls through to LoginModule, as
            // on a Normal connect.
            if (connectGameServerType == ConnectGameServerType.Quick)
            {
                lastRole = null;
                for (int i = 0; i < accountLoginResp.role_list.Length; i++)
                {
                    if (lastRole == null)
                    {
                        lastRole = accountLoginResp.role_list[i];
                    }
                    else if (lastRole.last_login_time < accountLoginResp.role_list[i].last_login_time)
                    {
                        lastRole = accountLoginResp.role_list[i];
                    }
                }

                if (lastRole != null)
                {
                    NetProtocol.AccountEnterReq accountEnterReq = new NetProtocol.AccountEnterReq();
                    accountEnterReq.user_id = lastRole.user_id;
                    accountEnterReq.device = ManagerTemplate<SDKManager>.instance.GetDeviceID();
                    TriggerEvent(LoginEnter, accountEnterReq);
                    return;
                }
            }
            // Opens LoginModule after the fade, passing the whole login response.
            AutoFade.FadeInFadeOut(() =>
            {
                ModuleManager.instance.GotoModule(typeof(LoginModule), accountLoginResp);
            });
        }
    }

    private void _OnEnterComp(params object[] args)
    {
        // The listener removes itself first, so each enter, create-role or quick-enter reply is
        // handled once.
        ProtocolManager.instance.RemoveProtocolListent((int)MsgCode.ACCOUNT_ENTER_RESP, _OnEnterComp);

        var accountEnterResp = args[1] as NetProtocol.AccountEnterResp;
        // The code is broadcast before branching, and the quick-login key is stored for every
        // result, failures included.
        Facade.Instance.SendNotification(LoginDataBoard.ACCOUNT_ENTER_COMP, accountEnterResp.code);

        SettingManager.instance.accountData.QuickLoginKey = accountEnterResp.quick_login_key;
        // The listed failures return to the login view. NO_ROLE and ROLE_RIGHT go straight to
        // LoginComplete. NEW_ROLE fades out and dispatches CREAT_ROLE_SUC first. Codes not listed
        // do nothing further here.
        switch (accountEnterResp.code)
        {
            case (int)NetProtocol.ErrorCode.PLATFORM_INVALID:
            case (int)NetProtocol.ErrorCode.AGENT_INVALID:
            case (int)NetProtocol.ErrorCode.LOGIN_FAILED:
            case (int)NetProtocol.ErrorCode.IN_UPDATING:
            case (int)NetProtocol.ErrorCode.BLACK_VERSION:
            case (int)NetProtocol.ErrorCode.MAINTENANCE:
                Facade.Instance.SendNotification(LoginDataBoard.SHOW_LOGIN_VIEW);
                break;

            case (int)NetProtocol.ErrorCode.NO_ROLE:
                TriggerEvent(LoginComplete);
                break;

            case (int)NetProtocol.ErrorCode.ROLE_RIGHT:
                TriggerEvent(LoginComplete);
                break;

            case (int)NetProtocol.ErrorCode.NEW_ROLE:
                AutoFade.FadeOut(() =>
                {
                    EventManager.instance.DispatchEvent(EventManager.instance,EventConst.CREAT_ROLE_SUC);
                    TriggerEvent(LoginComplete);
                });
                break;
        }
    }


    /// <summary>
    /// Runs once data loading finishes. Each step waits for the previous callback: config data,
    /// then game managers, then additional modules. Last, it sets loading to 0.65 and requests
    /// player info.
    /// </summary>
    void InitGameManagers()
    {
        	ConfigDataManage.getInstance().init ();

        ManagerTemplate<DataManager>.instance.InitGameManager(() =>
        {
            ModuleManager.instance.InitAdditionalModule(() =>
            {
                var loadingData = new LoadingData();
                loadingData.desc = "数据初始化成功";
                loadingData.loadingValue = 0.65f;
                Facade.Instance.SendNotification(LoadingDataboard.UPDATE_VALUE_STATIC, loadingData);
                ManagerTemplate<PlayerManager>.instance.getPlayerInfo();
            });
        });
    }
}
