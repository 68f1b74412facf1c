/*
 * Starts up the game client as the engine component. Start calls Init, which initialises config,
 * events, the SDK manager and the state machine in a fixed order. It then applies system and
 * engine settings that read the loaded config, adds helper components, and loads the back plane a
 * frame later. The class also exposes the channel identity used by the SDK helpers (getIosTypeStr,
 * getIosType). It shows a lazily created close panel whenever SocketManager raises
 * DISCONNECT_SHOW_PANEL, and on quit it flags the engine as quitting and closes the socket.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrireLin;
using PrireLin.Log;
using PrireLin.Managers;
using UnityEngine;
public class Engine : ZALMERIOBaseEngine
{
	public bool isLogSave;
	public bool IsDebug;
	public bool IsFPS;
	public bool isIgnoreMemory;
	public bool isNeedSdk = true;
	public ServerInfoType serverInfoType = ServerInfoType.ZALMERIO_INNER;
	public IOSType iosType;

	private bool isFirstLoadingLogin = false;
	public bool IsFirstLoadingLogin {
		get { return this.isFirstLoadingLogin; }
		set { this.isFirstLoadingLogin = value; }
	}

	private string ResConfigVersion = string.Empty;

	private GameObject nBackObject;

	private ClosePanel _CPanel = null;
	/// <summary>
	/// Loaded from Resources and instantiated on first access, parented under the engine and left
	/// inactive until OnDisconnectShowPanel shows it; later reads return the same instance.
	/// </summary>
	public ClosePanel CPanel {
		get {
			if (_CPanel == null) {
				GameObject roo = Resources.Load ("UI/Prefab/ClosePanel/ClosePanel") as GameObject;
				GameObject go = UnityEngine.Object.Instantiate (roo);
				go.transform.parent = this.gameObject.transform;
				_CPanel = go.GetComponent<ClosePanel> ();
				go.SetActive (false);
			}
			return _CPanel;
		}
	}

	/// <summary>
	/// Maps iosType to the agent id sent with login. xy gives "xy", g1 gives "one_91" and ts gives
	/// "one_itools"; any other value becomes "one_" plus the enum name, so ip gives "one_ip".
	/// </summary>
	public string getIosTypeStr() {
		if (this.iosType == IOSType.xy) 
		{
			return "xy";
		}
		else
		{
			string typeStr = this.iosType.ToString();
			if (this.iosType == IOSType.g1) {
				typeStr = "91";
			} else if (this.iosType == IOSType.ts) {
				typeStr = "itools";
			}

			return "one_" + typeStr;
		}
	}

	public IOSType getIosType() {
		return this.iosType;
	}

	public ServerInfoType getServerInfoType() {
		return this.serverInfoType;
	}

	public void Init() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep; //屏幕常亮

		VersionManager.OrignalVersion = this.ResConfigVersion;

		ProfileTime.Begin("Init");
		// ConfigManager is initialised first because EngineConfigSetting and the SDK helpers later
		// read the resource URL, resource version and pay settings from it.
		ManagerTemplate<ConfigManager>.instance.Init();
		//设置日志的远程报错方式
		JZLog.RemoteLogAction = HttpUtil.ReportError;
		PureMVC.Patterns.Facade.Instance.RegisterMediator(new LoadingMediator());
		ProfileTime.End("ConfigManager.instance.Init", "Init");

		//事件管理器初始化
		EventManager.instance.Init();
		ProfileTime.End("EventManager.instance.Init", "Init");
		//SDK管理器初始化
		ManagerTemplate<SDKManager>.instance.Init();
		ProfileTime.End("SDKManager.instance.Init", "Init");
		
		//StateManage初始化
		this.InitStateMachine();
		ProfileTime.End("InitStateMachine", "Init");

		// SynInit runs after the state machine has entered SdkState. It registers the disconnect
		// listener and adds the loader, logging and watcher components to the engine object.
		this.SynInit();

		//处理关闭窗口
		StartCoroutine(this.InitClosePanel());
	}
	
	private void SynInit() {
		HttpUtil.markFirstLogin ("first_game_start", string.Empty);
		HttpUtil.MarkLoginProgress ("GameStart", string.Empty);

		//设置系统配置
		this.SystemConfigSetting();
		//设置游戏引擎配置
		this.EngineConfigSetting();
		//设置模块相关
		PrireLin.Managers.ModuleManager.instance.canGotoSameModule = true;


		//注册关闭socket弹出窗口的消息
		this.RegisterCloseMessage();
		//音效管理器初始化
		MusicManager.instance.Init();
		MicroInputManager.instance.CanMicroInput();
		this.gameObject.AddComponent<ResourceLoadPool>();
		this.gameObject.AddComponent<DefenseVirus>();
		this.gameObject.AddComponent<PrireLin.Log.RemoteLogger>();
		this.gameObject.AddComponent<MemoryWathcher>();
		this.gameObject.AddComponent<AssetsLoaderQueue>();
	}

	public void RegisterCloseMessage() {
		// Listens on SocketManager for DISCONNECT_SHOW_PANEL; UnRegisterCloseMessage must pass the
		// same source, event name and handler to remove the listener.
		EventManager.instance.AddEventListener(SocketManager.instance, "DISCONNECT_SHOW_PANEL", this.OnDisconnectShowPanel);
	}

	public void UnRegisterCloseMessage()
	{
		EventManager.instance.RemoveEventListener(SocketManager.instance, "DISCONNECT_SHOW_PANEL", this.OnDisconnectShowPanel);	
	}

	protected void Awake()
	{
		base.Awake ();
	}

	private void Start()
	{
		this.Init();
	}

	IEnumerator InitClosePanel()
	{
		// Waits one frame before loading; each later yield of a plain object also just waits one
		// frame in a Unity coroutine.
		yield return 0;
		ProfileTime.Begin ("InitClosePanel");
		// The null check stops a second run from creating another back plane.
		if (this.nBackObject == null) {
			GameObject roo = Resources.Load ("UI/Prefab/ClosePanel/BackPlane") as GameObject;
			yield return roo;
			nBackObject = UnityEngine.Object.Instantiate (roo);
			yield return nBackObject;
			nBackObject.transform.parent = this.gameObject.transform;
		}
		ProfileTime.End ("InitClosePanel", "InitClosePanel");
	}

	private void InitStateMachine()
	{
		//初始化模块管理器，并设置缺省模块
		ModuleManager.instance.GotoModule(typeof(AccountLoginModule), null, null, null);
		
		//注册StateManage
		StateMachine.Instance.Attach(this);

		//注册状态
		StateMachine.Instance.Register<SdkState>();
		StateMachine.Instance.Register<AccountState>();
		StateMachine.Instance.Register<GameState>();
		StateMachine.Instance.Register<SceneState>();
		StateMachine.Instance.Register<PreGameState>();
		StateMachine.Instance.Register<LoopState>();
		// All states are registered before Init<SdkState>, which makes SdkState the starting
		// state; the login failure handlers also restart from it.
		StateMachine.Instance.Init<SdkState>();
	}
	
	/// <summary>
	/// 系统配置设置
	/// </summary>
	private void SystemConfigSetting()
	{
        //设置帧率
        Application.targetFrameRate = GameConfig.FRAME_RATE;

        Screen.sleepTimeout = SleepTimeout.NeverSleep; //屏幕常亮

		Input.simulateMouseWithTouches = true;

		//当前版本暂不支持垂直同步,需要手动关闭，从2012开始V-SYNC是开启的
		QualitySettings.vSyncCount = 0;
	}

	/// <summary>
	/// 设置游戏引擎配置
	/// </summary>
	private void EngineConfigSetting ()
	{
		//设置游戏引擎是否调试 
		ZALMERIOBaseEngine.IS_DEBUG = IsDebug;

		// Debug mode raises the logger level to 3; otherwise the level is left unchanged.
		if (IsDebug) 
		{
			PrireLin.Log.Logger.LOG_LEVEL = 3;
		}

		//设置加载资源相关的
		ZALMERIOBaseEngine.HOST = ManagerTemplate<ConfigManager>.instance.GetResURL();
		ZALMERIOBaseEngine.DATA_PATH = GameConfig.DATA_PATH;
		ZALMERIOBaseEngine.CACHE_ASSETS_PATH = GameConfig.CACHE_ASSETS_PATH;
		// RES_PATH takes the form res/<resource version>/<GameConfig.ASSET_PATH_PREFIX>/, with the
		// version read from the already loaded config.
		ZALMERIOBaseEngine.RES_PATH = "res/" + ManagerTemplate<ConfigManager>.instance.GetResVersion () + "/" + GameConfig.ASSET_PATH_PREFIX + "/";

		// An FPS component is added only when IsFPS is set.
		if (!IsFPS) 
		{
		} 
		else {
			this.gameObject.AddComponent<FPS>();
		}

	}
	public void OnDisconnectShowPanel(params object[] args) {
		ManagerTemplate<UIManager>.instance.CloseUIPanel (string.Empty, true);
		// When a UI layer exists, the panel is moved under it and placed 0.01 lower on z than the
		// layer's position; without one, it stays under the engine object.
		if (Scene.Instance.uiLayer != null) {
			CPanel.transform.parent = Scene.Instance.uiLayer.transform;

			Vector3 viewPort = Scene.Instance.uiLayer.gameObject.transform.position;

			viewPort.z -= 0.01f;
			CPanel.transform.position =  viewPort;

		}
		//无论如何都要scale成1，因为ui可能在预制体实例化的时候scale不是1
		CPanel.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

		CPanel.gameObject.SetActive(true);
		// The argument count picks the setInfo overload: 2 gives (int, string), 3 adds an
		// Action<ClosePanel>, and anything else passes only args[0]. args[0] must be an int: with
		// no arguments the default case throws on args[0], and wrong types throw on the casts.
		switch (args.Length) {
		case 2: CPanel.setInfo((int)args[0], (string)args[1]); break;
		case 3: CPanel.setInfo((int)args[0], (string)args[1], (System.Action<ClosePanel>)args[2]); break;
		default: CPanel.setInfo((int)args[0]); break;
		}
		//关闭连接,currentDay设置回-1
		ManagerTemplate<DailyLoginGiftManager>.instance.currentLoginDay = -1;


	}
	
	void OnApplicationQuit()
	{
		// The quitting flag is raised before the socket is closed, so it is already set while
		// Close runs.
		ZALMERIOBaseEngine.isQuitting = true;
		SocketManager.instance.Close(true);
	}
}
