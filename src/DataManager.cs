/*
 * Runs the start-up loading sequence. It prepares the resource version and loads any required
 * assets, then loads the "TBL" asset bundle. Registered config entries are then read from that
 * bundle, and finally a queue of manager Init calls is drained. StartDataLoad starts the version
 * step, with a 60-second watchdog coroutine that retries it. UpdateAsset loads the bundle and
 * registers this object for per-frame Update calls. Update reports loading progress in three bands
 * and, once every counted config entry has arrived, runs the queued Init delegates a few at a time
 * before calling the completion callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using PrireLin.Managers;
using PrireLin.Loader;
using PrireLin;


public class DataManager : ManagerTemplate<DataManager>, ITickObject
{
	/// <summary>
	/// Kept so that a watchdog retry can restart the load with the same version string.
	/// </summary>
	string curResVersion = string.Empty;
	int CodeVersion = 1422551934;

	public Action LoadDataComplete;
	public Action LoadDataError;

	AssetsLoader loader;
	/// <summary>
	/// Set only by the TBL load's success callback and cleared on its failure; Update uses it to
	/// tell the bundle download phase from the config phase.
	/// </summary>
	bool isLoadComplete = false;

    /// <summary>
    /// Queue of Init delegates filled by InitGameManager and drained from the front by Update, so
    /// managers initialise in insertion order.
    /// </summary>
    List<Action> ManagerList = new List<Action>();
    /// <summary>
    /// Size of ManagerList when it was filled, used as the denominator of the init-phase progress.
    /// </summary>
    int listCount = 0;

    /// <summary>
    /// Consecutive watchdog failures; it is reset to zero when the restart panel is shown and again
    /// in OnDispose.
    /// </summary>
    int reGetCount = 0;
    public bool noclip = false;
    
    /// <summary>
    /// Each call registers the version listener and starts a fresh watchdog coroutine, so a retry
    /// from CheckVersion begins a new 60-second wait.
    /// </summary>
    public void StartDataLoad(string resVersion)
    {
        curResVersion = resVersion;
        EventManager.instance.AddEventListener(VersionManager.instance, "VERSION_PREPARE_COMPLETE", _OnVersionPrepareComplete);
        VersionManager.instance.Init(resVersion);
        ZALMERIOBaseEngine.instance.StartCoroutine(CheckVersion());
    }

    /// <summary>
    /// Watchdog for the version check. After 60 seconds without a prepared version (and no finished
    /// load: a relogin clears the version before the next load starts) it retries, and
    /// on the third consecutive failure it resets the counter and shows a restart panel.
    /// </summary>
    IEnumerator CheckVersion()
    {
        // Waits one frame before the 60-second timer starts.
        yield return 0;
        yield return new WaitForSeconds(60);
        if (!VersionManager.instance.IsVersionPrepared && !isLoadComplete)
        {
            // The listener is removed before either branch: the retry path re-adds it through
            // StartDataLoad, and the give-up path leaves it off.
            EventManager.instance.RemoveEventListener(VersionManager.instance, "VERSION_PREPARE_COMPLETE", _OnVersionPrepareComplete);
            reGetCount++;
            if (reGetCount > 2)
            {
                reGetCount = 0;
                HttpUtil.MarkLoginProgress("DataManager_VersionManager_Fail", string.Empty);

                // Panel callback: closes the panel, returns to the account login module and, once
                // that switch completes, re-initialises the state machine in SdkState.
                Action<ClosePanel> action = (ClosePanel e) =>
                {
                    e.Close();
                    ModuleManager.instance.GotoModule(typeof (AccountLoginModule), null, () =>
                    {
                        StateMachine.Instance.Init<SdkState>();
                    });
                };

                EventManager.instance.DispatchEvent(SocketManager.instance, "DISCONNECT_SHOW_PANEL", ClosePanel.CloseType.RestartTips, "获取资源失败", action);
            }
            else
            {
                StartDataLoad(curResVersion);
                HttpUtil.MarkLoginProgress("VersionManager_get_version.txt_Fail_try_reget :" + reGetCount, string.Empty);
            }   
        }
    }

    /// <summary>
    /// One-shot handler: it unsubscribes itself first, then loads any assets the version step
    /// reports as required before moving on to UpdateAsset.
    /// </summary>
    private void _OnVersionPrepareComplete(params object[] args)
    {
        EventManager.instance.RemoveEventListener(VersionManager.instance, "VERSION_PREPARE_COMPLETE", _OnVersionPrepareComplete);
        HttpUtil.MarkLoginProgress("Current Sript Code Version:    " + DataManager.instance.CodeVersion, string.Empty);      
        var requireAssets = VersionManager.instance.GetRequiredAssets();
        if (requireAssets.Count > 0)
        {
            AssetsLoader.Loads(requireAssets, () => UpdateAsset());
        }
        else
        {
            UpdateAsset();
        }
    }

    /// <summary>
    /// Loads the "TBL" config bundle, forcing isAssetsBundle on its version entry. Any cached copy
    /// is unloaded first, so a repeated call always loads it again. On failure the callback reports
    /// the error, stops ticking, unloads the bundle, clears loader and raises LoadDataError.
    /// Registering as a tick object at the end is what makes Update run and report progress.
    /// </summary>
    public void UpdateAsset()
    {
        var tblVersionVO = VersionManager.instance.GetVersionConfig("TBL");
        tblVersionVO.isAssetsBundle = true;
        if (AssetsLoader.Get(tblVersionVO.id) != null) AssetsLoader.Unload(tblVersionVO.id);
        loader = AssetsLoader.Load(tblVersionVO, ld =>
        {
            isLoadComplete = true;
            if (LoadDataComplete != null) LoadDataComplete();
        }, ld =>
        {
            DaltaVo.LogError("===" + loader.GetLoaderError());
            HttpUtil.MarkLoginProgress("DataManager_Load_TBL_ERROR", tblVersionVO.url + "  loaderError: " + loader.GetLoaderError());
            HttpUtil.ReportError("DataManager_Load_TBL_ERROR : " + tblVersionVO.url + "  loaderError: " + loader.GetLoaderError());
            ZALMERIOBaseEngine.RemoveTickObject(DataManager.instance);
            AssetsLoader.Unload(ld.id);
            loader = null;
            isLoadComplete = false;
            if (LoadDataError != null) LoadDataError();
        });
        HttpUtil.markFirstLogin("first_loading_resource");
        if (!PlayerPrefs.HasKey(ConstValue.FIRST_LOGIN_STAT))
        {
            PlayerPrefs.SetString(ConstValue.FIRST_LOGIN_STAT, string.Empty);
        }
        ZALMERIOBaseEngine.AddTickObject(DataManager.instance);
    }

    int hasLoadDataCount = 0;
    int loadDataTotal = 0;
    /// <summary>
    /// Progress bands: bundle download 0.10–0.15, config entries 0.15–0.50, manager Init calls
    /// 0.50–0.60. With 7 of 10 config entries loaded the value is 0.15 + 0.35 × 0.7 = 0.395.
    /// Nothing is reported while loader is null and no config entries have been counted.
    /// </summary>
    public void Update()
    {
        LoadingData vo = new LoadingData();

        if (!isLoadComplete && loader != null)
        {
            // loader.GetProgress() is scaled into the 0.10–0.15 band, e.g. 0.5 gives 0.125.
            vo.loadingValue = 0.1f + 0.05f * loader.GetProgress();
            Facade.Instance.SendNotification("LOADING_UPDATE_LOAD_STATIC", vo);
        }
        else
        {
            if (loadDataTotal != 0)
            {
                // Init calls start only once every counted config entry has been delivered. If
                // ManagerList is empty at that point, the loop is skipped and the completion step
                // runs at once.
                if (loadDataTotal <= hasLoadDataCount)
                {
                    try
                    {
						//时间判断
						var startTime = TimeManager.instance.CurServerTime();
						while(ManagerList.Count>0)
                        {
                            // The delegate runs before it is removed. An exception therefore
                            // leaves it at the head of the list, and the next tick calls it again
                            // after the catch logs the error.
                            ManagerList[0]();
                            ManagerList.RemoveAt(0);
                            vo = new LoadingData();
                            // Fraction of Init calls done so far; for example, with listCount 60
                            // and 45 still queued, the value is 0.5 + 0.1 × 15/60 = 0.525.
                            vo.loadingValue = 0.5f + 0.1f * ((listCount - ManagerList.Count) * 1f / listCount);
                            Facade.Instance.SendNotification("LOADING_UPDATE_LOAD_STATIC", vo);
							var pauseTime = TimeManager.instance.CurServerTime();
							// Once 20 units of server time have passed since this tick began, the
							// loop stops and the rest of the queue waits for later ticks.
							if(pauseTime-startTime>=20)
							{
								break;
							}
                        }
                        // The tick is removed and configDataLoadComplete is called only after the
                        // queue is fully drained.
                        if (ManagerList.Count <= 0)
                        {
                            ZALMERIOBaseEngine.RemoveTickObject(DataManager.instance);
                            if (configDataLoadComplete != null) configDataLoadComplete();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("==================error:" + e.Message + "\n" + e.StackTrace);
                    }
                }
                else
                {
                    vo.loadingValue = 0.15f + 0.35f * ((float)hasLoadDataCount / (float)loadDataTotal);
                    Facade.Instance.SendNotification("LOADING_UPDATE_LOAD_STATIC", vo);
                }
                
            }
        }

    }

    /// <summary>
    /// Fills the Init queue that Update drains and stores onComplete as the callback for the end of
    /// that drain. The order of the Add calls is the order in which the managers are initialised.
    /// </summary>
    public void InitGameManager(Action onComplete)
    {
        ManagerList.Add(UIManager.instance.Init);
        ManagerList.Add(AniResManager.instance.Init);
        ManagerList.Add(RedPointManager.instance.Init);
        ManagerList.Add(MapSceneManager.instance.Init);
        ManagerList.Add(PlayerManager.instance.Init);
        ManagerList.Add(TaskManager.instance.Init);
        ManagerList.Add(PlayerInputManager.instance.Init);
        ManagerList.Add(PackageLoaderManager.instance.Init);
        ManagerList.Add(ItemManager.instance.Init);
        ManagerList.Add(SkillManager.instance.Init);
        ManagerList.Add(TipsManager.instance.Init);
        ManagerList.Add(TimeManager.instance.Init);
        ManagerList.Add(PathGuideManager.instance.Init);
        ManagerList.Add(MapAvatarManager.instance.Init);
        ManagerList.Add(MonsterManager.instance.Init);
        ManagerList.Add(MapFlagManager.instance.Init);
        ManagerList.Add(MapBuffItemManager.instance.Init);
        ManagerList.Add(MapItemManager.instance.Init);
        ManagerList.Add(MapChestManager.instance.Init);
        ManagerList.Add(FightManager.instance.Init);
        ManagerList.Add(PetManager.instance.Init);
        ManagerList.Add(GuildManager.instance.Init);
		ManagerList.Add(RewardManager.instance.Init);
        ManagerList.Add(NewbieGuideManager.instance.Init);
        ManagerList.Add(PartyManager.instance.Init);
        ManagerList.Add(PKModeManager.instance.Init);
        ManagerList.Add(CraftManager.instance.Init);
        ManagerList.Add(MailManager.instance.Init);
        ManagerList.Add(NpcManager.instance.Init);
        ManagerList.Add(BillboardManager.instance.Init);
        ManagerList.Add(CampWarManager.instance.Init);
        ManagerList.Add(SocialManager.instance.Init);
        ManagerList.Add(ShopManager.instance.Init);
        ManagerList.Add(DungeonsManager.instance.Init);
        ManagerList.Add(InstantMessageManager.instance.Init);
        ManagerList.Add(WingManager.instance.Init);
        ManagerList.Add(MountManager.instance.Init);
        ManagerList.Add(AuctionManager.instance.Init);
        ManagerList.Add(SellManager.instance.Init);
        ManagerList.Add(MallManager.instance.Init);
        ManagerList.Add(LuckyManager.instance.Init);
        ManagerList.Add(MedalManager.instance.Init);
        ManagerList.Add(RechargeManager.instance.Init);
        ManagerList.Add(VipManager.instance.Init);
        ManagerList.Add(GiftManager.instance.Init);
        ManagerList.Add(SpecialManager.instance.Init);
        ManagerList.Add(ArenaManager.instance.Init);
        ManagerList.Add(ActivityManager.instance.Init);
        ManagerList.Add(DailyLoginGiftManager.instance.Init);
        ManagerList.Add(LoginAwardManager.instance.Init);
		ManagerList.Add(NewActivityManager.instance.Init);
		ManagerList.Add(DesignManager.instance.Init);
		ManagerList.Add(CrossServiceBattleManager.instance.Init);//跨服战场
		ManagerList.Add(TransactionManager.instance.Init);//摆摊交易
		ManagerList.Add(CardManager.instance.Init);//卡牌系统
		ManagerList.Add(LuckyRewardManager.instance.Init);
		ManagerList.Add(FundManager.instance.Init);
		ManagerList.Add(AchievementManager.instance.Init);
		ManagerList.Add(HolidayActivityManager.instance.Init);
		ManagerList.Add(DukeManager.instance.Init);
		ManagerList.Add(EscortManager.instance.Init);
		ManagerList.Add(LevelBuyManager.instance.Init);
		configDataLoadComplete = onComplete;
        listCount = ManagerList.Count;
    }


    /// <summary>
    /// 同步获取静态文件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <returns></returns>
    public T getDataSync<T>(string name) where T : UnityEngine.Object
    {
        // Needs UpdateAsset to have assigned loader first. A missing asset is logged and returned
        // as null.
        var obj = loader.GetAsset(name, typeof(T));
        if (obj == null)
        {
            DaltaVo.LogError(name + ":--------sync Get config Data----error--  ");
        }
        return (T)obj;
    }

    /// <summary>
    /// The total is raised right away, but the loaded count rises only when the asset arrives
    /// non-null, so Update holds the Init phase until every request has succeeded. A null result
    /// throws inside the load callback.
    /// </summary>
    public void GetDataAsync<T>(string name, Action<T> action = null) where T : UnityEngine.Object
    {
        loadDataTotal ++;
        loader.GetObjectAsync(name, go =>
        {
            if (go != null)
            {
                if (action != null) action((T)go);
                hasLoadDataCount++;
            }
            else
            {
                Debug.LogError(name + ":--------GetData----error--  ");
                throw new Exception("============ get config data error---:" + name);
            }
        });
    }
    private Dictionary<string,Action<UnityEngine.Object>> configDataAsyncDic = new Dictionary<string, Action<UnityEngine.Object>>();
    private List<string> configDataResName = new List<string>();
    /// <summary>
    /// Queues a request for startLoadConfigDataAsync; a name already queued makes Dictionary.Add
    /// throw.
    /// </summary>
    public void GetDataAsync(string name, Action<UnityEngine.Object> action = null)
    {
        loadDataTotal++;
        configDataResName.Add(name);
        configDataAsyncDic.Add(name, action);
    }

    /// <summary>
    /// Issues one async load per queued name, then clears the queue. Clearing after the loop keeps
    /// the dictionary unchanged while it is enumerated.
    /// </summary>
    public void startLoadConfigDataAsync()
    {
        foreach (var item in configDataAsyncDic)
        {
            // Copies the entry into a loop-local variable before the lambda captures it.
            var current = item;
            loader.GetObjectAsync(current.Key, go =>
            {
                if (go != null)
                {
                    System.Action<UnityEngine.Object> callBack = current.Value;
                    if (callBack != null) callBack(go);
                    hasLoadDataCount++;
                }
                else
                {
                    Debug.LogError(current.Key + ":--------GetData----error--  ");
                    throw new Exception("============ get config data error---:" + current.Key);
                }
            });
        }
        configDataAsyncDic.Clear();
        configDataResName.Clear();
    }

    Dictionary<string, Action<UnityEngine.Object>> configDataDic = new Dictionary<string, Action<UnityEngine.Object>>();
    /// <summary>
    /// Queues a name for the coroutine loadConfigData. A duplicate name throws, and each call adds
    /// one to the total that Update waits for.
    /// </summary>
    public void GetData(string name, Action<UnityEngine.Object> action)
    {

        configDataDic.Add(name, action);
        loadDataTotal ++;
    }
    #region load static step
    public void startLoadConfigData()
    {
        ZALMERIOBaseEngine.instance.StartCoroutine(loadConfigData());
    }

    /// <summary>
    /// Same counting rule as GetDataAsync&lt;T&gt;: only a non-null result counts toward
    /// hasLoadDataCount.
    /// </summary>
    void loadObjectAsync(string name, Action<UnityEngine.Object> action)
    {
        loader.GetObjectAsync(name, go =>
        {
            if (go != null)
            {
                if (action != null) action(go);
                hasLoadDataCount++;
            }
            else
            {
                Debug.LogError(name + ":--------GetData----error--  ");
                throw new Exception("============ get config data error---:" + name);
            }
        });
    }

    /// <summary>
    /// Reads each queued entry from the bundle and passes it to its callback. The work is spread
    /// across frames whenever 15 units of server time pass within one batch.
    /// </summary>
    IEnumerator loadConfigData()
    {
        long time = 0;
        int loadAsyncCount = 0;

        // Resets the delivered count that Update compares against loadDataTotal; loadDataTotal
        // itself is left as is.
        hasLoadDataCount = 0;
        foreach (var item in configDataDic)
        {

            if (time == 0) time = TimeManager.instance.CurServerTime();

            // The entry is counted as delivered even when GetAsset returns null.
            var obj = loader.GetAsset(item.Key, typeof(UnityEngine.Object));     
            if (item.Value != null) item.Value(obj);
            hasLoadDataCount++;
            long curTime = TimeManager.instance.CurServerTime();
            var setTime = curTime - time;
            if (curTime - time >= 15)
            {
                // Setting time to 0 makes the next entry start a new timing window after the
                // one-frame yield.
                time = 0;
                yield return 1;
            }
        }
        configDataDic.Clear();
    }
    #endregion

    protected override void OnInit()
    {

    }
    /// <summary>
    /// Resets the counters that drive Update's progress bands; the queued lists and callbacks are
    /// left as they are.
    /// </summary>
    protected override void OnDispose()
    {
		reGetCount = 0;
        // The bundle is unloaded only when a loader exists.
        if (loader != null) AssetsLoader.Unload(loader.versionVO.id);
        hasLoadDataCount = 0;
        loadDataTotal = 0;
        listCount = 0;
    }

    private Action configDataLoadComplete;
    public bool canInitManage = false;

    private long total = 0;


}
