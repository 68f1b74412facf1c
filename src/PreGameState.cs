/*
 * Handles the ways out of a running game: showing the server list, reconnecting, logging in again,
 * returning to login, switching account and choosing another role. OnInit takes an optional event
 * name and delay, so callers such as GameState can enter this state and fire an event at once or
 * later. Some events return an EventResult naming GameState or SdkState. Others change state
 * directly or leave the next step to a module callback.
 */
using System;
using PrireLin;
using PrireLin.Managers;
using PrireLin.Util;
using Object = UnityEngine.Object;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class PreGameState : State
{
    // Events
    public const string ShowSelectServer = "ShowSelectServer";
    public const string Reconnect = "Reconnect";
    public const string SelectRole = "SelectRole";
    public const string Relogin = "Relogin";
    public const string BackToLogin = "BackToLogin";
    public const string BackToLogin2 = "BackToLogin2";
    public const string SwitchAccount = "SwitchAccount";

    /// <summary>
    /// With one argument the event fires at once. With two, the second must be a boxed float delay.
    /// Example: Init&lt;PreGameState&gt;(BackToLogin, 0.1f) fires BackToLogin after 0.1.
    /// </summary>
    protected override void OnInit(params object[] eventParams)
    {
        if(eventParams.Length == 0)
        {
            return;
        }

        if (eventParams.Length == 1)
        {
            TriggerEvent((string)eventParams[0]);
            return;
        }

        var eventName = (string)eventParams[0];
        var delayTime = (float)eventParams[1];
        DelayTriggerEvent(delayTime, eventName);
    }

    protected override void OnDispose()
    {
        
    }

    protected override IEventResult OnEvent(string eventName, params object[] eventParams)
    {
        switch (eventName)
        {
            case ShowSelectServer:
                ServerInfoManager.instance.InitServerList();
                Facade.Instance.SendNotification("ACCOUNTLOGIN_PLAY_TITLE_ANI");
                HttpUtil.markFirstLogin("first_show_sever_list", "");
                break;

            case Reconnect:
                {
                    var loadingData = new LoadingData();
                    loadingData.loadingValue = 0;
                    Facade.Instance.SendNotification(LoadingDataboard.START_LOADING, loadingData);
                    // The server info is read before Manager.SystemClear. Once ReConnectModule is
                    // ready, a second loading pass closes the loading screen and sends
                    // ConnectGameServer with type Reconnect, which leads to GameState's quick
                    // enter.
                    var playerServerInfo = ManagerTemplate<PlayerManager>.instance.playerServerInfo;
                    Manager.SystemClear();
                    ModuleManager.instance.GotoModule(typeof(ReConnectModule), playerServerInfo, () =>
                    {
                        loadingData.loadingValue = 0;
                        loadingData.onComplete = () =>
                        {
                            Facade.Instance.SendNotification(LoadingDataboard.CLOSE_LOADING);
                            StateMachine.Instance.Event(GameState.ConnectGameServer, playerServerInfo, GameState.ConnectGameServerType.Reconnect);
                        };
                        Facade.Instance.SendNotification(LoadingDataboard.START_LOADING, loadingData);
                    });

                    return EventResult<GameState>.Create();
                }

            case BackToLogin:
                Facade.Instance.SendNotification(LoadingDataboard.CLOSE_LOADING, true);
                Manager.SystemClear();
                return EventResult<GameState>.Create();

            // Unlike BackToLogin, it switches module itself; in the callback it shows the server
            // list and initialises GameState directly, then returns null.
            case BackToLogin2:
                    var serverInfo = ManagerTemplate<PlayerManager>.instance.playerServerInfo;

                    Manager.SystemClear();

                    ModuleManager.instance.GotoModule(typeof(AccountLoginModule), serverInfo, () =>
                    {
                        TriggerEvent(ShowSelectServer);
                        StateMachine.Instance.Init<GameState>();
                    });

                return null;

            case SwitchAccount:
                {
                    Manager.SystemClear();
                    // The login scene is the default, and only an AccountLoginScene is treated as
                    // the account-login scene. The loading screen is shown only when the current
                    // scene is the login scene.
                    var sceneName = SceneConfig.SceneName.Login;
                    if (Scene.Instance is AccountLoginScene)
                    {
                        sceneName = SceneConfig.SceneName.AccountLogin;
                    }

                    if (sceneName == SceneConfig.SceneName.Login)
                    {
                        var loadingData = new LoadingData();
                        loadingData.isHidden = false;
                        loadingData.isShowDesc = true;
                        loadingData.bgHidden = true;
                        loadingData.desc = "";
                        Facade.Instance.SendNotification(LoadingDataboard.START_LOADING, loadingData);
                    }

                    ChangeState<AccountState>(false);
                }
                return null;

            case Relogin:
                {
                    var loadingData = new LoadingData();
                    loadingData.loadingValue = 0;
                    Facade.Instance.SendNotification(LoadingDataboard.START_LOADING, loadingData);
                    loadingData.loadingValue = 1;
                    Facade.Instance.SendNotification(LoadingDataboard.UPDATE_VALUE_STATIC, loadingData);
                    // The engine's close message is unregistered before the socket is closed and
                    // registered again after the managers are cleared. An optional eventParams[0]
                    // is passed with the module type to SdkState.
                    Engine engine = PrireLin.ZALMERIOBaseEngine.instance as Engine;

                    engine.UnRegisterCloseMessage();

                    SocketManager.instance.Close(true);
                    Manager.SystemClear();

                    engine.RegisterCloseMessage();
                    if(eventParams.Length == 0)
                    {
                        return EventResult<SdkState>.Create(typeof(AccountLoginModule));
                    }
                    return EventResult<SdkState>.Create(typeof(AccountLoginModule), eventParams[0]);
                }

            case SelectRole:
                {
                    var loadingData = new LoadingData();
                    loadingData.loadingValue = 0;
                    loadingData.fadeIn = true;
                    // The change-role request is sent only after the fade-out and the loading
                    // screen complete. The response listener is added before the send, and music
                    // switches to the login track.
                    loadingData.onComplete = () =>
                    {
                        loadingData.loadingValue = 1;
                        Facade.Instance.SendNotification(LoadingDataboard.UPDATE_VALUE_STATIC, loadingData);

                        Manager.SystemClear();
                        ProtocolManager.instance.AddProtocolListent((int)MsgCode.CHANGEROLE_RESP, OnChangeRoleResp);
                        SocketManager.instance.SendMessage((int)MsgCode.CHANGEROLE_REQ, null);
                        MusicManager.instance.StopMusic("");
                        MusicManager.instance.PlayMusic(ConstantData.NDYWORLD_MIC_BJ_DENGLU, 0.0f, 0.5f);
                    };
                    AutoFade.FadeOut(() =>
                    {
                        Facade.Instance.SendNotification(LoadingDataboard.START_LOADING, loadingData);
                    });
                    return null;
                }

            default:
                JZLog.LogError("no event:" + eventName + ",self:" + GetType().Name);
                break;
        }

        return null;
    }

    /// <summary>
    /// Fills the loading bar, changes to GameState and opens LoginModule with the change-role
    /// response, the same module an account login response opens.
    /// </summary>
    void OnChangeRoleResp(params object[] args)
    {
        var loadingData = new LoadingData();
        loadingData.loadingValue = 1;
        Facade.Instance.SendNotification(LoadingDataboard.UPDATE_VALUE_STATIC, loadingData);

        var accountEnterResp = args[1] as NetProtocol.ChangeRoleResp;

        ChangeState<GameState>();
        ModuleManager.instance.GotoModule(typeof(LoginModule), accountEnterResp);
    }
}
