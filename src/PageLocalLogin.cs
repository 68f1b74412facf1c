/*
 * Local login page: the enter button hides the page and dispatches SDK LOGIN_COMPLETE, with the
 * typed account name and password as login info. UpdatePageLocalLogin pre-fills both fields from
 * stored account data.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;

public class PageLocalLogin : MonoBehaviour {

	public UIInput inputAccountName;
	public UIInput inputAccountPW;
	public UIButton btnEnterCenterServer;

	// Use this for initialization
	void Start () {

		Pool.GetComponent<UIEventListener> (btnEnterCenterServer).onClick = OnClickbtnEnterCenterServer;
	}

	void OnClickbtnEnterCenterServer(GameObject go)
	{
		gameObject.SetActive (false);

		NetProtocol.CenterAccountLoginReq request = new NetProtocol.CenterAccountLoginReq ();
		request.account_name = inputAccountName.value;
		request.password = inputAccountPW.value;
		request.login_key = string.Empty;
		request.platform = ManagerTemplate<ConfigManager>.instance.GetValue ("SDK", "Platform");
		request.agent_id = string.Empty;

		SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo ();
		loginInfo.userName = inputAccountName.value;
		loginInfo.passWord = inputAccountPW.value;
		loginInfo.loginKey = string.Empty;
		loginInfo.agentID = string.Empty;

		EventManager.instance.DispatchEvent (EventManager.instance, SDKManager.LOGIN_COMPLETE, loginInfo);
	}

	/// <summary>
	/// Accepts 4 to 12 characters, each an ASCII letter, a digit, or one of @, _ and -. The outer
	/// range is '1' to '9', so '0' is let through by the switch instead. Example: "ab_0" passes,
	/// and "ab c" fails on the space.
	/// </summary>
	bool isMatchRule(string name)
	{
		if (name.Length < 4 || name.Length > 12)
			return false;

		for (int i=0; i<name.Length; i++) {
			char c = name[i];
			if (c < 49 || c > 57) {
				if(c < 97 || c > 122) {
					if (c < 65 || c > 90) {
						switch(c) {
						case '@':continue;
						case '_':continue;
						case '-':continue;
						case '0':continue;
						default: return false;
						}
					}
				}
			}
		}
		return true;
	}

	public void UpdatePageLocalLogin()
	{
		// The fields are filled only when a local account name is stored.
		if (SettingManager.instance.accountData.LocalAccount != string.Empty) {
			inputAccountName.value = SettingManager.instance.accountData.LocalAccount;
			inputAccountPW.value = SettingManager.instance.accountData.LocalPW;		
		}
	}
}
