/*
 * Loads the player's map module and enters the map on the server while driving the loading bar.
 * OnInit always raises LoadScene, which builds a MapEnterResp from the player's current scene and
 * position and switches to TownModule. On first entry, module progress is reported between 0.65
 * and 0.70. The EnterScene event listens for MapEnter_nty and sends MapEnter_req. The notify
 * stores the server response and pushes the bar to 1 with completion callbacks. LoadingOnComplete
 * applies the response, dispatches scene-entered events, starts scene music, and sends a revive
 * request if the player is dead.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;
using NetProtocol;

/// <summary>
/// 进入场景入口
/// </summary>
public class SceneState : State
{
    /// <summary>
    /// 进入场景
    /// </summary>
    public const string EnterScene = "EnterScene";
    
    /// <summary>
    /// 加载地图
    /// </summary>
    public const string LoadScene = "LoadScene";
    

    //进入过游戏
    private bool isFirstInited = false;
    //私有变量-是否加载可复用
    private bool isLoadPrefabUI = false;
    //locality saves mapEnterResp
    MapEnterResp mapEnterResp;

    public SceneState()
    {
    }
    /// <summary>
    /// Called with any parameters, the call counts as a fresh entry: first-entry tracking resets
    /// and extra modules load. The first parameter must be a boxed bool, or the unboxing cast
    /// throws. Called without parameters, use_town stays false. Both branches raise LoadScene with
    /// direction 0 and isFirst equal to use_town.
    /// </summary>
    protected override void OnInit(params object[] eventParams)
    {
        bool use_town = false;
        if (eventParams.Length!=0)
        {

            isFirstInited = false;
            ModuleManager.instance.InitAdditionalModule();
            use_town = (bool)eventParams[0];
            
        }

        if (use_town)
        {
            LoadingData loadData = new LoadingData();
            loadData.loadingValue = 0.65f;
            loadData.desc = "加载功能模块成功";
            // Sets the bar to 0.65 before module loading adds up to 0.05 on top.
            Facade.Instance.SendNotification(JZUINotification.LOADING_UPDATE_LOAD_STATIC, loadData);


            // The conditional always yields true inside this branch.
            TriggerEvent(LoadScene, new object[] { PlayerManager.me.scene_id, (short)0, use_town ? true : false });
        }
        else
        {
            TriggerEvent(LoadScene, new object[] { PlayerManager.me.scene_id, (short)0, false });
        }


    }


    /// <summary>
    /// Removes the listener added by EnterScene, so a notify arriving after the state is gone does
    /// not reach it.
    /// </summary>
    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent((short)ProtoId.MapEnter_nty, _OnEnterRoomComplete);
    }

    /// <summary>
    /// LoadScene expects a boxed long scene id, a boxed short direction and a boxed bool isFirst.
    /// Each is unboxed with an exact-type cast, so for example an int passed as the id throws
    /// InvalidCastException.
    /// </summary>
    protected override IEventResult OnEvent(string eventName, params object[] eventParams)
    {
        switch (eventName)
        {
            case LoadScene:
            {
                // The old response is cleared so a previous map's data is not applied if this
                // load's notify fails.
                mapEnterResp = null;
                // Stays true until LoadingOnComplete resets it.
                ManagerTemplate<MapSceneManager>.instance.isLoadingScene = true;
                MapSceneManager.curMapID = (long)eventParams[0];
                MapEnterResp enterResp = new MapEnterResp();
                enterResp.scene_id = MapSceneManager.curMapID;
                // The local response is seeded from the player's current coordinates, not from the
                // server.
                enterResp.pos_x = PlayerManager.me.x;
                enterResp.pos_y = PlayerManager.me.y;
                enterResp.direction = (short)eventParams[1];
                TownModuleParam param = new TownModuleParam();
                param.isFirst = (bool)eventParams[2];
                param.mapEnterResp = enterResp;
                //清空寻路信息
                ManagerTemplate<PlayerManager>.instance.CancelMove();

                MusicManager.instance.StopMusic("ride_walk");
                MusicManager.instance.StopMusic("walk");
                // Progress maps onto 0.65 + 0.05 × progress, so progress 0.5 shows 0.675. The bar
                // is only updated on first entry.
                ModuleManager.instance.GotoModule(typeof(TownModule), param,
                null, (e) =>
                {
                    if (param.isFirst)
                    {
                        LoadingData loadData = new LoadingData();
                        loadData.loadingValue = 0.65f + 0.05f * e.progress;
                        loadData.desc = "加载场景模块";
                        loadData.isHidden = true;
                        Facade.Instance.SendNotification(JZUINotification.LOADING_UPDATE_LOAD_STATIC, loadData);
                    }
                }

                );
                ManagerTemplate<UIManager>.instance.SetJoystackFalse();
            }
            // Returning null tells StateMachine.Event the event was handled without a state
            // change.
            return null;

            //进入房间
            case EnterScene:
            {
                // The listener is registered before the request is sent, so a fast reply is not
                // missed.
                ProtocolManager.instance.AddProtocolListent((int)ProtoId.MapEnter_nty, _OnEnterRoomComplete);
                MapEnterReq req = new MapEnterReq();



                // A device-id failure is only logged; the request is still sent without a device
                // value.
                try
                {
                    req.device = ManagerTemplate<SDKManager>.instance.GetDeviceID();
                }
                catch (System.Exception ex)
                {
                    JZLog.Log("error 1 " + ex.StackTrace);
                }

                ProtocolManager.instance.SendMessage((short)ProtoId.MapEnter_req, req);
            }
            return null;

        }
        // Unknown events are logged as errors and treated as handled.
        JZLog.LogError("no event:" + eventName + ",self:" + this.GetType().Name);
        return null;
    }

    /// <summary>
    /// args[1] is taken as the server's MapEnterResp. Another type gives null through the as-cast,
    /// and a short args array is caught and logged. Either way the bar still goes to 1 with both
    /// callbacks attached.
    /// </summary>
    void _OnEnterRoomComplete(params object[] args)
    {

        
        try
        {
        	mapEnterResp = args[1] as MapEnterResp;
        }
        catch (System.Exception e)
        {
            string error = "change scene protocol resp error " + e.Message + "\n" + e.StackTrace;
            JZLog.LogError(error);
            JZLog.RemoteLogAction(error);
        }

        LoadingData loadData = new LoadingData();
        loadData.loadingValue = 1;
        loadData.onComplete = LoadingOnComplete;
        loadData.fadeEnd = LoadingFadeEnd;
        Facade.Instance.SendNotification(JZUINotification.LOADING_UPDATE_LOAD_STATIC, loadData);

        if (TaskShortcutInfo.Instance())
        {
            TaskShortcutInfo.Instance().UpdateTreasureInfo();
        }
    }
    
    /// <summary>
    /// Runs after the loading screen fades. It shows the treasure map if that button was used, and
    /// plays the PK delivery animation on battle-outside-city maps.
    /// </summary>
    void LoadingFadeEnd()
    {
        if (ManagerTemplate<NewActivityManager>.instance.isOnClickBtnTreasure)
        {
            ManagerTemplate<NewActivityManager>.instance.CheckShowTreasureMap();
        }
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == (int)SceneType.BATTLE_OUTSIDE_CITY)
        {
            Facade.Instance.SendNotification(JZUINotification.SHOW_PLAYER_ANIMATION_TIPS, "Animation/Effect/PK_delivery_effects/PK_delivery_animation");
        }
    }

    /// <summary>
    /// Each step inside the try is guarded together, so an exception skips the rest of the block,
    /// including setting isFirstInited. That leaves the first-entry events to run again on the next
    /// completion. Music, revive and LOADING_END_LOAD below still run in every case.
    /// </summary>
    void LoadingOnComplete()
    {
        try
        {
            ManagerTemplate<SDKManager>.instance.UploadGpsLocation();
            //停止加载       
            ManagerTemplate<MapSceneManager>.instance.isLoadingScene = false;

            ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();
            // Only a real server response updates map info; a failed or malformed notify leaves it
            // unchanged.
            if (mapEnterResp != null)
            {
                TownModule.UpdateMapInfo(mapEnterResp);
            }
            EventManager.instance.DispatchEvent(EventManager.instance, JZEvent.SCENE_ENTERED);
            // FIRST_ENTER_MAP and the SCENE_ENTERED progress mark fire once per fresh entry, until
            // OnInit resets the flag.
            if (!isFirstInited)
            {
                HttpUtil.MarkLoginProgress("SCENE_ENTERED");

                EventManager.instance.DispatchEvent(EventManager.instance, EventConstants.FIRST_ENTER_MAP);

                LoadingView.needRunAni = true;
            }
            isFirstInited = true;

        }
        catch (System.Exception e)
        {
            string error = "change scene complate " + e.Message + "\n" + e.StackTrace;
            JZLog.LogError(error);
            JZLog.RemoteLogAction(error);
        }

        // Set on every successful completion, so the EnterMap progress mark with the map's
        // resource id is sent on each map change, not just the first.
        if (isFirstInited)
        {
            HttpUtil.MarkLoginProgress("EnterMap", ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().resId.ToString());
        }
        PreLoadedUI();
        ManagerTemplate<UIManager>.instance.SetJoystackFalse(true);

        MusicManager.instance.PlaySceneMusic();

        //自动复活
        if (PlayerManager.me != null && PlayerManager.me.hp <= 0 )
        {
            // A player with hp at or below 0 after loading is revived automatically with the
            // ChengZhen relive type.
            PlayerReliveReq req = new PlayerReliveReq();
            req.relive_type = (int)ReliveType.ChengZhen;
            ProtocolManager.instance.SendMessage((short)ProtoId.Relive_req, req);
        }
        // Signals the loading screen to end once all entry steps above have run.
        Facade.Instance.SendNotification(JZUINotification.LOADING_END_LOAD, true);
    }

    #region 私有方法
    /// <summary>
    /// 私有方法 - 预加载频繁使用的UI 根据情况使用
    /// </summary>
    void PreLoadedUI()
    {
        // Only the flag is kept here: the first call sets it, and later calls return at once.
        if(isLoadPrefabUI)
        {
            return;
        }

        isLoadPrefabUI = true;
    }
    #endregion
}
