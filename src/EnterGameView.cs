/*
 * Drives the enter-game panel: it shows the selected server and the last role, and turns connect
 * and quick-login clicks into a login attempt. UpdatePlaceBegin must supply mServerInfo before any
 * login can start. OnLogin routes by server status either straight to DoLoginProcess or through an
 * IP allowance request, whose reply decides whether DoLoginProcess runs. DoLoginProcess either
 * fires the ConnectGameServer state event or asks for a version update, whose callback connects
 * later.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;
using PrireLin.Managers;
using System.IO;

public class EnterGameView : MonoBehaviour {
	
	public UIButton btnSwitchAccount;

	public UIButton btnSelectServer;
	
	public UIButton btnConnectServer;

	public UIButton btnCleanCacheData;
	public UILabel txtCleanCacheTip;

	public UIButton btnQuickLogin;

	public UILabel txtSelectServer;
	public UILabel txtLastChar;
	public UILabel txtLastAccout;

	public UIButton btnShowNotice;

	private NetProtocol.ServerInfo mServerInfo = null;

	public GameObject Login;
	
	/// <summary>
	/// Set on an accepted connect or quick-login click, and blocks further clicks until Update
	/// clears it or the panel is re-enabled.
	/// </summary>
	private bool IsClickedButton = false;
	private int delayIndex = 0;

	private int cleanCount = 0;	

	private long lastReqTime;
	private string lastReqIP;
	
	void Start()
	{
		btnCleanCacheData.gameObject.SetActive (false);
		
		Pool.GetComponent<UIEventListener> (btnSelectServer).onClick = ((go) => {
			OnClickbtnSelectServer(null);
		});
		
		Pool.GetComponent<UIEventListener> (btnConnectServer).onClick = ((go) => {
			// Only status values 1, 2, 3 and 6 let the connect button try to log in. Quick login
			// below skips this check and relies on OnLogin's own status tests.
			if (mServerInfo != null
			    && (mServerInfo.status == 2
			    || mServerInfo.status == 1
			    || mServerInfo.status == 3
			    || mServerInfo.status == 6))
			{
				if (!IsServerBusy() && !IsClickedButton)
				{
					IsClickedButton = true;
					OnLogin(false);
				}
			}
		});

		Pool.GetComponent<UIEventListener> (btnCleanCacheData).onClick = OnbtnCleanCacheData;
		
		Pool.GetComponent<UIEventListener> (btnQuickLogin).onClick = ((GameObject go) => {
			if (!IsServerBusy() && !IsClickedButton)
			{
				IsClickedButton = true;
				OnLogin(true);
			}
		});
		
		Pool.GetComponent<UIEventListener> (btnSwitchAccount).onClick = OnClickbtnSwitchAccount;
		
		
		Pool.GetComponent<UIEventListener> (btnShowNotice).onClick = ((go) => {
			Facade.Instance.SendNotification("ACCOUNTLOGIN_SHOW_PLATFORM_NOTICE", GameConfig.PLATFORM_NOTICE);
		});
	}

	bool IsServerBusy()
	{
		if (mServerInfo != null && mServerInfo.status == 7)
		{
			JZLog.LogError("AlertPanel has been modified, please use the one");
			return true;
		}
		return false;
	}

	void Update()
	{
		if (this.IsClickedButton)
		{
			// Post-increment compares the old value, so after a click the flag is cleared on the
			// 201st Update call, when the value read is 200.
			if (( delayIndex++) == 200)
			{
				this.delayIndex = 0;
				this.IsClickedButton = false;
			}
		}
	}
	
	/// <summary>
	/// Re-enabling resets the click lock, shows quick login and re-enables account switching, which
	/// OnClickbtnSwitchAccount disabled.
	/// </summary>
	void OnEnable () 
	{
		delayIndex = 0;
		IsClickedButton = false;
	   
		txtLastAccout.text = SettingManager.instance.tempAccountName;
		
		btnQuickLogin.gameObject.SetActive (true);
		
		btnSwitchAccount.isEnabled = true;
		
		Login.SetActive(false);
		
		// Paired with the removal in OnDisable, so the handler is registered once per enabled
		// period.
		EventManager.instance.AddEventListener(SocketManager.instance,"DISCONNECT_SHOW_PANEL", OnDisconnect, false, false);
	}

	void OnDisable()
	{
		EventManager.instance.RemoveEventListener(SocketManager.instance,"DISCONNECT_SHOW_PANEL", OnDisconnect);
	}

	void OnDisconnect(params object[] args)
	{
		btnQuickLogin.gameObject.SetActive(true);
		Login.SetActive (false);
	}

	void OnbtnCleanCacheData(GameObject go)
	{
		// The first click only shows a confirmation text. Every later click, until
		// UpdatePlaceBegin resets cleanCount, wipes PlayerPrefs, the cache and both data
		// directories and then re-initializes settings.
		if (cleanCount == 0)
		{
			txtCleanCacheTip.text = OTManager.Get ("clean_cache_data_comfirm");
		}
		else
		{
			PlayerPrefs.DeleteAll();
			Caching.CleanCache();
			
			if (Directory.Exists(Application.temporaryCachePath)) {
				Directory.Delete(Application.temporaryCachePath, true);
			}
			if (Directory.Exists(Application.persistentDataPath)) {
				Directory.Delete(Application.persistentDataPath, true);
			}
			
			SettingManager.instance.Init();
			txtCleanCacheTip.text = OTManager.Get ("clean_cache_data_suc");
		}
		cleanCount++;
	}

	void OnClickbtnSwitchAccount(GameObject go)
	{
		Facade.Instance.SendNotification("SWITCH_ACCOUNT");
		
		IOSType type = (PrireLin.ZALMERIOBaseEngine.instance as Engine).getIosType();

		if (type == IOSType.pp)
		{
			IOSJailbreakSDKHelper.instance.Setting();
		}
		else
		{
			StateMachine.Instance.Init<PreGameState>("SwitchAccount");
		}

		btnSwitchAccount.isEnabled = false;
	}	

	void OnLogin(bool isQuick)
	{
		if (mServerInfo == null)
			return;

		// Status 0 stops here. Statuses 4 and 5 need the allowance check first.
		if (mServerInfo.status == 0)
		{
			return;
		}
		
		isQuickDefault = isQuick;
		if (mServerInfo.status == 4 || mServerInfo.status == 5)
		{
			CheckAllowanceIP ();
		}
		else
		{
			DoLoginProcess ();
		}
	}

	void CheckAllowanceIP()
	{
		// Throttles the request: it is sent only when the server IP differs from the last one
		// asked about, or when more than 5 seconds have passed since then.
		if (lastReqIP != mServerInfo.ip || ManagerTemplate<TimeManager>.instance.CurLocalTimeSec () - lastReqTime > 5) 
		{
			lastReqIP = mServerInfo.ip;
			lastReqTime = ManagerTemplate<TimeManager>.instance.CurLocalTimeSec ();
			StartCoroutine(GET(ManagerTemplate<ConfigManager>.instance.GetLoginIPAllowanceCheckURL ()));
		}
	}
	
	private IEnumerator GET(string url)
	{
		
		WWW www = new WWW(url);
		yield return www;
		if (www.isDone)
		{
			// Only a body of exactly "true" continues the login. Otherwise a status-5 server gets
			// a closed-server panel with its formatted open time, and other statuses get no
			// response. mServerInfo is read after the wait, so it reflects the server selected
			// when the reply arrives.
			if(www.text == "true")
			{
				DoLoginProcess ();
			}
			else if(mServerInfo.status == 5)
			{
				(PrireLin.ZALMERIOBaseEngine.instance as Engine).OnDisconnectShowPanel(ClosePanel.CloseType.ServerWillOPen, "服务器将于" + ManagerTemplate<TimeManager>.instance.GetDateByFormat (mServerInfo.open_time, "MM-dd HH:mm:ss") + "开启");
			}
		}
	}
	
	/// <summary>
	/// The quick flag from OnLogin; DoLoginProcess connects with it as GameState's Quick type.
	/// </summary>
	bool isQuickDefault = false;
	
	//连接前要检查一下版本
	void DoLoginProcess()
	{
		// In both branches, the server is stored as the player's server at the end of this method.
		if (ServerInfoManager.instance.IsVersionMatch (mServerInfo)) 
		{
			GameState.ConnectGameServerType type = isQuickDefault ? GameState.ConnectGameServerType.Quick : GameState.ConnectGameServerType.Normal;
			StateMachine.Instance.Event("ConnectGameServer", mServerInfo, type);
			btnQuickLogin.gameObject.SetActive(false);

			Login.SetActive(true);
		} 
		else 
		{
			VersionUpdateParam vup = new VersionUpdateParam ();
			vup.serverInfo = mServerInfo;
			// The deferred connect passes no ConnectGameServerType, unlike the direct path above.
			vup.backAction = (VersionUpdateParam versionParam) => 
			                {
				StateMachine.Instance.Event("ConnectGameServer", versionParam.serverInfo);
			};
			Facade.Instance.SendNotification ("ACCOUNTLOGIN_NEED_VERSION_UP", vup);
		}

		ManagerTemplate<PlayerManager>.instance.playerServerInfo = mServerInfo;
	}
	
	void OnClickbtnSelectServer(GameObject go)
	{
		ServerInfoManager.instance.ShowServerList ();
	}

	public void UpdatePlaceBegin(NetProtocol.ServerInfo info)
	{
		// Selecting a server restarts the two-click confirmation for cache clearing.
		cleanCount = 0;
		txtCleanCacheTip.text = "清除缓存";

		//let SelectServerList not new ServerInfo
		if (mServerInfo != info)
		{
			mServerInfo = info;

			if(mServerInfo != null && ServerInfoManager.instance.IsInTestServerList(mServerInfo.server_id))
			{
				txtSelectServer.text = OTManager.instance.GetOT("COMMON_DISTRIBUTION", info.district) + info.server_name + OTManager.instance.GetOT("SERVER_STATUS_" + info.status.ToString());
			}
			else
			{
				txtSelectServer.text = ColorConst.colorStringA +  info.server_name +"[-]" + OTManager.instance.GetOT("SERVER_STATUS_" + info.status.ToString());
			}
		}

		if (SettingManager.instance.LastServerRole (info) != null) 
		{
			NetProtocol.RoleSnapshot role = SettingManager.instance.LastServerRole (info);
			// Example: level 30 gives "LV30", two spaces, the user name, two spaces, then the
			// career text looked up by key "career" plus the career value.
			txtLastChar.text = "LV"+ role.level + "  "
				+ role.user_name + "  "
					+ OTManager.instance.GetOT("career" + role.career);
		}
		else
		{
			txtLastChar.text = string.Empty;
		}

		txtLastAccout.text = SettingManager.instance.tempAccountName;
	}
}
