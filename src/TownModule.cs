/*
 * Runs the map-loading step of entering a scene. It stores the enter response, loads the map's
 * small texture bundle from its version entry, registers the town proxy, mediator and command, and
 * picks the main UI style. As a tick object, Update builds the map once the path grid is ready,
 * pushes loading progress and raises the EnterScene state event on completion. A failed load is
 * retried once under a changed version before a restart back to login is offered. _Dispose removes
 * the tick and the registrations.
 */
using System;
using UnityEngine;
using PrireLin.Managers;
using PrireLin.Loader;
using PrireLin.Managers.Helper;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Interfaces;
using PrireLin;
using Config;

public class TownModuleParam
{
    /// <summary>
    /// The server answer for the map entered; it is kept here and can be replaced through
    /// UpdateMapInfo.
    /// </summary>
    public NetProtocol.MapEnterResp mapEnterResp;
    /// <summary>
    /// Selects the loading bar range: 0.7 to 0.95 when true, 0.6 to 0.95 otherwise.
    /// </summary>
    public bool isFirst = false;
}

public class TownModule : BaseModule, ITickObject
{
    public static AssetsLoader loader = null;
    LoadingData data = new LoadingData();
    //进入场景加载时间记录
    public static long EnterSceneTime = 0;
    int delayCount = 0;
    ITickObject tickObject;

    VersionVO versionVO;

    /// <summary>
    /// Static, so GetMapLineName and UpdateMapInfo can reach the parameter of the last started
    /// module.
    /// </summary>
    static TownModuleParam townModuleParam;

    MapCreator mapCreator = null;
    public TownModule()
        : base("Map")
    {
    }

    long lastLoaderProgressChangeTime = 0;
    float lastLoaderProgress = 0;

    int reloadCount = 0;
    bool hasCreateMap = false;

    protected override void _Start()
    {
        // A zoom setting of 0 gives 0.738 and 1 gives 0.538, so a higher value moves the camera
        // in.
        Camera.main.orthographicSize = (1 - SettingManager.instance.soundData.ZoomValue) * 0.2f + 0.538f;
        // _data must be a TownModuleParam, or the cast throws.
        townModuleParam = (TownModuleParam)_data;
        bool isFirstFlag = townModuleParam.isFirst;
        PlayerHurtAction.curHurtCount = 0;
        LoadingData ld = new LoadingData();

        if (!isFirstFlag)
        {
            ld.fadeIn = true;
            ld.loadingValue = 0.6f;
            Facade.Instance.SendNotification("LOADING_START_LOAD", ld);
            startLoad(isFirstFlag);            
        }
        else
        {
            ld.loadingValue = 0.7f;
            Facade.Instance.SendNotification("LOADING_START_LOAD", ld);
            startLoad(isFirstFlag);
        }
    }

    void startLoad(bool isFirstFlag)
    {
        string mapId = MapSceneManager.instance.getCurMapInfo().resId.ToString();

        string key = "map_" + mapId + "_small";
        // A map without a version entry reports the error, shows the disconnect panel and returns
        // before anything is registered or loaded.
        if (VersionManager.instance.versionConfig.ContainsKey(key))
        {
            versionVO = VersionManager.instance.versionConfig[key];
        }
        else
        {
            HttpUtil.ReportError("NoMap texture asset version" + mapId);
            EventManager.instance.DispatchEvent(SocketManager.instance, "DISCONNECT_SHOW_PANEL", ClosePanel.CloseType.VersionConfig);
            return;
        }

        versionVO.isAssetsBundle = true;
        EventManager.instance.DispatchEvent(EventManager.instance, "INIT_MAP_GRID");

        facade.RegisterProxy(new TownProxy());
        facade.RegisterMediator(new TownMediator());
        facade.RegisterCommand(TownCommand.NAME, typeof(TownCommand));

        // tickObject must be set before StartLoadMapAsset, which adds it to the engine tick.
        tickObject = this;
        StartLoadMapAsset();

        if (MapSceneManager.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_ARENA)//竞技场专用主界面
        {
            Facade.Instance.SendNotification(TownNotes.TOWN_SET_MAIN_UI_STYPE, TownUI.MainUIStyle.ArenaStyle);
        }
        else if(MapSceneManager.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_UNDERGROUND_PALACE)
        {
            Facade.Instance.SendNotification(TownNotes.TOWN_SET_MAIN_UI_STYPE, TownUI.MainUIStyle.Style0);
        }
        else
        {
            //设置主界面类型
            Facade.Instance.SendNotification(TownNotes.TOWN_SET_MAIN_UI_STYPE, (TownUI.MainUIStyle)MapSceneManager.instance.getCurMapInfo().viewType);
        }
    }

    void StartLoadMapAsset()
    {
        lastLoaderProgressChangeTime = TimeManager.instance.CurLocalTimeSec();
        lastLoaderProgress = 0;
        // Success needs no work here, since Update polls for the path grid; failure goes to
        // ReloadMapAsset.
        loader = AssetsLoader.Load(versionVO, delegate(AssetsLoader ld)
        {
            //地图加载成功回调
        },
        delegate(AssetsLoader ld)
        {
            ReloadMapAsset();
        }, false);
        ZALMERIOBaseEngine.AddTickObject(tickObject);
    }

    void ReloadMapAsset()
    {
        float t = UnityEngine.Random.value;
        // Adds 0 to 99 to the version number before the retry.
        versionVO.version = versionVO.version + (int)(t * 100);
        AssetsLoader.Load(versionVO, delegate(AssetsLoader ld)
        {
            //地图加载成功回调
        },
        delegate(AssetsLoader ld)
        {
            // A second failure ends the attempt. The entry is marked for update, the loader is
            // freed and ticking stops. A restart panel is then shown, and its callback closes it
            // and sends the state machine back to PreGameState.
            if(townModuleParam.isFirst)
            {
                HttpUtil.MarkLoginProgress("Load_New_Map_Error", versionVO.id.ToString() + "   error:  " + loader.GetLoaderError());
            }
            versionVO.shouldUpdate = true;
            //地图加载失败
            HttpUtil.ReportError("Load_New_Map_Error  res id: " + versionVO.id.ToString() + "   error:  " + loader.GetLoaderError());
            AssetsLoader.Unload(ld.id, true);
            ZALMERIOBaseEngine.RemoveTickObject(tickObject);
            Action<ClosePanel> callback = (e) => { e.Close(); StateMachine.Instance.Init<PreGameState>("BackToLogin2", 0.1f); };
            EventManager.instance.DispatchEvent(SocketManager.instance, "DISCONNECT_SHOW_PANEL", ClosePanel.CloseType.RestartTips, "加载场景失败", callback);
        }, false);
    }
    public void Update()
    {
        // The map is built once, on the first tick after the path grid exists.
        if (!hasCreateMap && MapSceneManager.PathGrid != null)
        {
            mapCreator = MapSceneManager.instance.GetMapCreator();
            mapCreator.CreateMap(townModuleParam.mapEnterResp);
            hasCreateMap = true;
        }

        if (mapCreator != null)
        {
            float mapCreateProcess = mapCreator.createMapProcess();
            // Maps creation progress into the loading bar: at half done, a non-first entry shows
            // 0.6 + 0.35 × 0.5 = 0.775.
            if (!townModuleParam.isFirst)
                data.loadingValue = 0.6f + 0.35f * mapCreateProcess;
            else
                data.loadingValue = 0.7f + 0.25f * mapCreateProcess;
            Facade.Instance.SendNotification("LOADING_UPDATE_LOAD_STATIC", data);
            if (mapCreateProcess >= 1)
            {
                Config.SceneTemplate sd = MapSceneManager.instance.getCurMapInfo();
                // Without current map info the module keeps ticking and tries this again on the
                // next tick.
                if (sd != null)
                {
                    ZALMERIOBaseEngine.RemoveTickObject(this);
                    data.loadingValue = 0.95f;
                    Facade.Instance.SendNotification("LOADING_UPDATE_LOAD_STATIC", data);
                    StateMachine.Instance.Event("EnterScene");
                    // The entry time comes from the server clock.
                    EnterSceneTime = TimeManager.instance.CurServerTimeSec();
                }
            }

        }
    }

    protected override void _Dispose()
    {
        ZALMERIOBaseEngine.RemoveTickObject(this);
        facade.RemoveProxy(TownProxy.NAME);
        facade.RemoveMediator(TownMediator.NAME);
        facade.RemoveCommand(TownCommand.NAME);
    }


    public static int GetMapLineName()
    {
        if (townModuleParam == null || townModuleParam.mapEnterResp == null)
        {
            return 0;
        }
        if (MapSceneManager.instance.getCurMapInfo().sceneType != 8)
        {
            return 0;
        }
        return townModuleParam.mapEnterResp.line + 1;
    }
    public static void UpdateMapInfo(NetProtocol.MapEnterResp mapEnterResp)
    {
        // Requires _Start to have stored the parameter first; before that, townModuleParam is
        // null.
        townModuleParam.mapEnterResp = mapEnterResp;
    }
}
