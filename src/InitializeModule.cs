/*
 * First module of startup: once the account-server socket connects it initialises server info and
 * the SDK, waits for the SDK login, turns the login info into a CenterAccountLoginReq and hands
 * that to AccountLoginModule. Each handler removes its own listener, so each step runs once per
 * registration.
 */
using PrireLin.Managers;
using PrireLin.Managers.Helper;
using NetProtocol;
using UnityEngine;

public class InitializeModule : BaseModule
{
    /// <summary>
    /// Stays null until an SDK login result arrives, and is passed on to AccountLoginModule as it
    /// is.
    /// </summary>
    CenterAccountLoginReq SDKAccountLoginData;

	public InitializeModule(): base("")
	{
		
	}
	
	protected override void _Start()
	{
		ConnectAccountServer();
	}

    public void ConnectAccountServer()
    {
    }
	
	private void	_OnConnectAccountServer(params object[] args)
	{
        JZLog.LogError(@"-------------_OnConnectAccountServer-------------");
		EventManager.instance.RemoveEventListener(SocketManager.instance, "SOCKET_CONNECT", _OnConnectAccountServer);
        ServerInfoManager.instance.Init();
        SDKManager sdkManger = ManagerTemplate<SDKManager>.instance;
        sdkManger.Init();
        EventManager.instance.AddEventListener(EventManager.instance, SDKManager.LOGIN_COMPLETE, _OnSdkLoginComplete);
        sdkManger.GetLoginInfo();
	}
    
    private void _OnSdkLoginComplete(params object[] args)
    {
        JZLog.LogError(@"-------------_OnSdkLoginComplete-------------");
		EventManager.instance.RemoveEventListener(EventManager.instance, SDKManager.LOGIN_COMPLETE, _OnSdkLoginComplete);
        GameConfig.nIsGameBegin = true;
        // Only an SDKManager.SDKLoginInfo in args[0] fills the request; anything else leaves
        // SDKAccountLoginData as it was.
        SDKManager.SDKLoginInfo login = args[0] as SDKManager.SDKLoginInfo;
        if (login != null)
        {
            SDKAccountLoginData = new CenterAccountLoginReq();
            SDKAccountLoginData.account_name = login.userName;
            SDKAccountLoginData.password = login.userName;
            SDKAccountLoginData.login_key = login.loginKey;
            SDKAccountLoginData.platform = ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform");
            SDKAccountLoginData.agent_id = login.agentID;
            SettingManager.instance.accountData.LocalAccount = login.userName;
        }
        // Moves on to account login only when the module's _data is true.
        if ((bool)_data)
        {
            GotoAccountLoginModule();
        }
    }

	private void	_OnVersionPrepareComplete(params object[] args)
	{
		// Loads the "ot" text asset from Resources into OTManager before moving on.
		OTManager.instance.AddOT((Resources.Load("ot") as TextAsset).text);
        GotoAccountLoginModule();
	}

    private void GotoAccountLoginModule()
    {
        ModuleManager.instance.GotoModule(typeof(AccountLoginModule), SDKAccountLoginData);
    }
	
	protected override void _Dispose()
	{
		
	}
}
