/*
 * Shows the version-update page. ShowUpdateInfo must run first to store the VersionUpdateParam
 * that the buttons use. The update button opens an APK download link built from config values and
 * the server's version. The enter button closes the page and runs the param's callback, and it is
 * hidden when the server does not allow entering.
 */
using UnityEngine;
using PureMVC.Patterns;

public class PageCheckUpdate : MonoBehaviour {

	public GameObject updateComponent;
	public UIButton btnUpdateVersion;
	public UIButton btnEnterGame;
	public UILabel txtUpdateContent;
	public UIButton btnClose;

	VersionUpdateParam versionParam;

	float defalutUpdatePosition;

	// Use this for initialization
	void Start () {
		Pool.GetComponent<UIEventListener> (btnUpdateVersion).onClick = OnClickbtnUpdateVersion;
		Pool.GetComponent<UIEventListener> (btnEnterGame).onClick = OnClickbtnEnterGame;
		Pool.GetComponent<UIEventListener> (btnClose).onClick = OnClickBtnClose;
	}

	void OnClickBtnClose (GameObject go)
	{
		gameObject.SetActive (false);
	}

	void OnClickbtnEnterGame(GameObject go)
	{
		gameObject.SetActive (false);

		if (versionParam.backAction == null)
			return;
		versionParam.backAction (versionParam);
	}

	void OnClickbtnUpdateVersion(GameObject go)
	{
		updateComponent.SetActive (true);

		string packageName = ManagerTemplate<SDKManager>.instance.GetPackageName().Replace('.', '_');
		// Example: package "x.y", agent "7" and version "1.2.3" give "x_y_7_1_2_3.apk", which is
		// appended to the configured APK url plus "apk/".
		string apkname = packageName + "_" + ManagerTemplate<ConfigManager>.instance.GetValue("Agent", "AgentID") + "_"
			+ versionParam.serverInfo.version.Replace(".", "_") + ".apk";
		string downloadUrl = ManagerTemplate<ConfigManager>.instance.GetValue("APK", "Url") + "apk/" + apkname;
		JZLog.LogError (downloadUrl);
		Application.OpenURL (downloadUrl);
	}

	public void ShowUpdateInfo (VersionUpdateParam param)
	{
		versionParam = param;
		txtUpdateContent.text = versionParam.serverInfo.update_content;

		btnEnterGame.isEnabled = ServerInfoManager.instance.CanEnterGame(versionParam.serverInfo);

		// A stored 0 counts as not yet recorded, so the original x is captured on the first call.
		if (defalutUpdatePosition == 0f)
		{
			defalutUpdatePosition = btnUpdateVersion.transform.localPosition.x;
		}

		if (!btnEnterGame.isEnabled)
		{
			btnEnterGame.gameObject.SetActive (btnEnterGame.isEnabled);
			// Moving only while the button sits at its recorded x keeps repeated calls from
			// shifting it another 107 units each time.
			if (defalutUpdatePosition == btnUpdateVersion.transform.localPosition.x)
			{
				Vector3 position = btnUpdateVersion.transform.localPosition;
				btnUpdateVersion.transform.localPosition = new Vector2 (position.x + 107f, position.y);
			}
		}
	}
}
