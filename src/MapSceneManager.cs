/*
 * Keeps the client-side state of the current map scene and answers map queries against the scene,
 * mask, resource, transfer, collection and constant tables that OnInit loads once. Server sync
 * messages put nearby players into a queue, EnterPlayerDict. Update, which does nothing until the
 * first SCENE_ENTERED sets isSceneLoaded, turns at most one queued player per call into an avatar
 * and records it in normaPlayerInfo. The other protocol handlers update a player's avatar when it
 * exists, and otherwise patch the queued PlayerInfo so the avatar starts from current data. The
 * query side resolves the scene template and collision mask for the static curMapID, picks monster
 * or collection areas for the hero to walk to, and filters path-grid cells against blocked nodes.
 * reset clears the queues and the loaded flag, resetScene resets this and many sibling managers,
 * and OnDispose removes every listener that OnInit and InitProtoListen added.
 */
using System.Collections.Generic;
using PrireLin.Interfaces;
using UnityEngine;
using Config;
using SimpleAI.Navigation;
using System;
using PrireLin.Managers;
using System.Linq;


using NetProtocol;



/// <summary>
/// Registers itself with the engine as a tick object when SCENE_PREPARED arrives, and OnDispose
/// removes it again.
/// </summary>
public class MapSceneManager : ManagerTemplate<MapSceneManager>,ITickObject
{
    /// <summary>Scene types (SceneTemplate.sceneType) by use: main city, mine (12), arena (15), world boss (9), the 1001-1003 dungeons, binding (16).</summary>
    public enum MapType { Main = (int)SceneTemplate.SceneType.MAIN_CITY, Mine = 12, Arena = 15, Worldboss = 9, Dungeon1 = 1001, Dungeon2 = 1002, Dungeon3 = 1003, Binding = 16 }
    /// <summary>Scene types compared with SceneTemplate.sceneType as numbers: PK is the PK-king scene.</summary>
    public static class SceneType { public const int PK = (int)SceneTemplate.SceneType.KING_PVP; }
    /// <summary>
    /// One NPC of a scene: its template from NpcManager paired with its placement entry from the
    /// scene template, as built by getSceneNPClist.
    /// </summary>
    public class NPCMapInfo
    {
        public NpcTemplate cfg ;
        public NpcPosition position ;
    }
    #region fly kicks config open key


    /// <summary>
    /// These keys index _flyKicksConfigs, which is parsed from the constant table's
    /// flyKicksVipAndCd entries. They are also the cases of FlyKicksFaultTolerant, which supplies
    /// 0, 4 and 5 when the table cannot be used.
    /// </summary>
    public const string FLYKICKS_OPEN_STATE = "openstate";
    public const string FLYKICKS_VIP = "vip";
    public const string FLYKICKS_CD = "time";


    #endregion
    #region fields
    #region 地图数据信息
    /// <summary>
    /// 当前所在地图的id
    /// </summary>
    public static long curMapID = 0;

    /// <summary>
    /// 当前地图碰撞点信息
    /// </summary>
    private MapMaskBase curMapMaskInfo;

    /// <summary>
    /// 主城地图id
    /// </summary>
    private long mainCityId;

    /// <summary>
    /// 地图信息数据表
    /// </summary>
    private SceneTbl mapInfotpl;

    /// <summary>
    /// 传送点信息数据表
    /// </summary>
    private TransferTbl mapTransformtpl;

    /// <summary>
    /// 地图资源数据表
    /// </summary>
    private MapResourceInfoTbl mapResourceInfotpl;

    /// <summary>
    /// Scene function rows, searched by type in getSceneFuncCfg.
    /// </summary>
    private CfgSceneFuncTbl sceneFunctiontpl;

    /// <summary>
    /// 采矿数据表
    /// </summary>
    private CollectDataTbl nCollectDataTbl;
    /// <summary>
    /// 场景采集物刷新配置数据表
    /// </summary>
    private DataSceneCollectRefreshTbl dataSceneCollectRefreshTbl;

    /// <summary>
    /// 常量数据表
    /// </summary>
    private DataConstant _constantData;

    /// <summary>
    /// Lazy cache of the collection refresh rows, filled on first use by CollectRefreshDataTpls.
    /// </summary>
    private List<CfgCollectRefresh> _collectRefreshDataTpls;

    #endregion
    #region 地图碰撞信息
    /// <summary>
    /// 地图碰撞信息数据表
    /// </summary>
    private MapMaskInfoTpl mapMaskInfotpl;

    public int fullSkillEffectCount = 0;
    /// <summary>
    /// Live count of skill effects. It is written through SkillEffectCount, which clamps it at
    /// zero, set back to 0 by the first SCENE_ENTERED after a reset, and compared with 30 by
    /// isMaxSkillEffect.
    /// </summary>
    private int skillEffectCount = 0;

    /// <summary>
    /// 最大技能粒子效果数量
    /// </summary>
    private int maxSkillEffectCount = 15;
    /// <summary>
    /// Set true by the first SCENE_ENTERED and false by reset. Update does nothing while it is
    /// false, and OnSeneEntered fires the prepared and inited events only when it flips.
    /// </summary>
    private bool isSceneLoaded = false;
    public bool isLoadingScene = false;
    /// <summary>
    /// Update creates a queued player only when its counter reaches this value. With 1, the counter
    /// goes from 0 to 1 on each call, so every call that gets that far may create one player.
    /// </summary>
    private int renderPlayerFram = 1;
    // 是否正在切换场景
    private bool isChangingScene = true;

    /// <summary>
    /// Loads the config tables before any listener is added, so handlers that reach getCurMapInfo
    /// or getMapMaskInfo find the tables set.
    /// </summary>
    protected override void OnInit()
    {
        SetDisposeOrder(102);
        InitTPLInfo();
        InitProtoListen();

        // OnSeneEntered dispatches SCENE_PREPARED itself, and this manager listens for that event
        // on the next line as well.
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "SCENE_ENTERED", OnSeneEntered);
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "SCENE_PREPARED", OnSenePrepared);
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "INIT_MAP_GRID", InitMapGrid);
    }

    /// <summary>
    /// Undoes OnInit: every protocol listener added in InitProtoListen and each of the three event
    /// listeners is removed, and the manager leaves the engine tick.
    /// </summary>
    protected override void OnDispose()
    {
        // PlayerLayer looks the layer up by name when nothing is cached, so it can be null once
        // the scene is gone; the check guards the GetComponent call.
        if (PlayerLayer != null)
            UnityEngine.Object.Destroy(PlayerLayer.GetComponent<YPositionSort>());

        PrireLin.ZALMERIOBaseEngine.RemoveTickObject(this);

        reset();
        // IsChangingScene reports true again until someone calls SetChangingScene(false).
        isChangingScene = true;

        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)PB_PROTOCOL.UpdatePlayerStateCId, _OnUpdatePlayerState);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)PB_PROTOCOL.MapPlayerSynCId, _OnPlayerSyn);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)PB_PROTOCOL.MapPlayerWalkCId, _OnPlayerMove);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)PB_PROTOCOL.MapPlayerStoneChangeRespCId, _OnPlayerStoneChangeResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)PB_PROTOCOL.MapOutlookChangeRespCId, _OnPlayerOutlookChange);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)PB_PROTOCOL.MapObjRegainHpRespCId, _OnUpdatePlayerHP);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)PB_PROTOCOL.MapObjAddEffectRespCId, _OnAddPlayerBuff);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)PB_PROTOCOL.MapObjDelEffectRespCId, _OnRemovePlayerBuff);

        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "SCENE_ENTERED", OnSeneEntered);
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "INIT_MAP_GRID", InitMapGrid);
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "SCENE_PREPARED", OnSenePrepared);

        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)PB_PROTOCOL.MapPlayerPkHonorChangeRespCId, MapPlayerPkHonorChange);

        if (toAutoAttackAction != null)
        {
            PrireLin.ZALMERIOBaseEngine.RemoveTickObject(toAutoAttackAction);
        }
    }

    /// <summary>
    /// Sets the visible-player limit from the cached scene template, using 20 when none is cached.
    /// It then joins the engine tick and moves the camera to the hero. curMapInfo is the field that
    /// only getCurMapInfo refreshes, so this reads the scene that was last resolved.
    /// </summary>
    void OnSenePrepared(params object[] args)
    {
        if (curMapInfo != null)
        {
            MaxLimitPlayerCount = curMapInfo.viewPlayerCount;
        }
        else
        {
            MaxLimitPlayerCount = 20;
        }
        PrireLin.ZALMERIOBaseEngine.AddTickObject(this);

        //场景准备好的时候设置地图镜头位置到英雄所在位置
        GetMapCreator().RestCamera();
    }
    #endregion
    #endregion

    #region properties

    /// <summary>
    /// A value of 0 means not computed yet. When the table holds no main-city scene, getMainCityId
    /// returns 0 again, so the lookup repeats on every read.
    /// </summary>
    public long MainCityId
    {
        get
        {
            if (mainCityId == 0)
            {
                mainCityId = getMainCityId();
            }
            return mainCityId;
        }
    }

    /// <summary>
    /// Requires curMapID to be present in the scene table, because getCurMapInfo returns null
    /// otherwise and the field read needs a template.
    /// </summary>
    public int CurPickUpType
    {
        get
        {
            SceneTemplate curScene = getCurMapInfo();
            return curScene.pickUpType;
        } 
    }

    /// <summary>
    /// On the first call, each constant-table string is parsed as a brace-wrapped key#value pair.
    /// For example, "{vip#4}" loses its braces, splits into "vip" and "4", and stores 4 under
    /// "vip". After that, lookups use the dictionary, and names that are not present get the
    /// fallback value.
    /// </summary>
    public int GetFlyKicksConfigByName(string name)
    {
        // Parsing runs only while the dictionary is empty. If the config list is empty, the loop
        // adds nothing, so every call runs it again and ends in the fallback. If parsing fails
        // partway, the pairs already stored keep the dictionary non-empty, so the list is never
        // parsed again.
        if (_flyKicksConfigs.Count <= 0)
        {
            List<string> configList = _constantData.flyKicksVipAndCd;
            try
            {
                for (int i = 0; i < configList.Count; i++)
                {
                    // The stripped strings are written back into the constant table's list, so the
                    // braces are gone for any later reader of that list.
                    configList[i] = configList[i].Replace("{", string.Empty);
                    configList[i] = configList[i].Replace("}", string.Empty);
                    string[] configVec = configList[i].Split('#');
                    // A string without '#' or with a non-numeric value throws, and the catch below
                    // handles it. When a key repeats, the later entry overwrites the earlier one.
                    _flyKicksConfigs[configVec[0]] = int.Parse(configVec[1]);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("config data error,data table :constant,data name :flyKicksVipAndCd");
                return FlyKicksFaultTolerant(name);
            }
        }
        if(!_flyKicksConfigs.ContainsKey(name))
            return FlyKicksFaultTolerant(name);

        return _flyKicksConfigs[name];
    }

    /// <summary>
    /// True when sceneId appears anywhere in the constant table's canFlySceneId list.
    /// </summary>
    public bool SceneCanFly(int sceneId)
    {
        return _constantData.canFlySceneId.FindIndex((e) => { return e == sceneId; }) != -1;
    }

    /// <summary>
    /// Default values for the three known keys (open state 0, VIP 4, cooldown 5); any other name
    /// gets 0.
    /// </summary>
    private int FlyKicksFaultTolerant(string name)
    {

        switch (name)
        {
            case FLYKICKS_OPEN_STATE:
                return 0;
            case FLYKICKS_VIP:
                return 4;
            case FLYKICKS_CD:
                return 5;
            default:
                return 0;
        }
    }
    #region 碰撞信息

    /// <summary>
    /// 最大技能粒子效果数量
    /// </summary>
    public int MaxSkillEffectCount
    {
        get
        {
            return maxSkillEffectCount;
        }
    }
    /// <summary>
    ///当前技能粒子效果数量
    /// </summary>
    public int SkillEffectCount
    {
        get
        {
            return skillEffectCount;
        }
        set
        {
            // A negative value is stored as 0, so a decrement on a counter that is already 0
            // leaves it at 0.
            skillEffectCount = value;
            skillEffectCount = skillEffectCount <= 0 ? 0 : skillEffectCount;
        }
    }
    #endregion


    /// <summary>
    /// Returns null while the refresh table is missing. The collection lookups call FindAll on this
    /// result, so they need the table to be loaded.
    /// </summary>
    private List<CfgCollectRefresh> CollectRefreshDataTpls
    {
        get
        {
            if (_collectRefreshDataTpls == null && dataSceneCollectRefreshTbl != null)
            {
                _collectRefreshDataTpls = dataSceneCollectRefreshTbl.data;
            }
            return _collectRefreshDataTpls;
        }
    }



    /// <summary>
    /// Copies the monster's lt and rd corners into a fresh Config.Range, converts it to a grid Rect
    /// with PathGuideManager, and picks a random unblocked cell in the monster's own scene. The
    /// monster lookup must succeed, because monData is used without a check.
    /// </summary>
    public Vector2 GetSceneMonPosByMonsterId(int monsterId)
    {
        MonData monData = ManagerTemplate<MonsterManager>.instance.getMonsterByMonID(monsterId);
        Config.Range worldRange;
        var wRange = new Config.Range();
        wRange.lt = monData.range.lt;
        wRange.rd = monData.range.rd;
        worldRange = wRange;
        var rect = PathGuideManager.GetRectByRange(worldRange);
        return GetRandomSafePointByRect(rect, monData.sceneId);
    }

    /// <summary>
    /// Returns Vector2.zero both when the rect yields no grid cells and when every cell is blocked,
    /// so callers cannot tell that result apart from a real cell at (0,0).
    /// </summary>
    public Vector2 GetRandomSafePointByRect(Rect rect, int sceneId)
    {
        var pointList = PathGrid.GetAllPosByRect(rect);
        if (pointList == null || pointList.Count <= 0)
        {
            return Vector2.zero;
        }

        // The list is walked from the end so that RemoveAt does not shift the entries still to be
        // checked.
        for (int i = pointList.Count - 1; i >= 0; i--)
        {
            if (checkSceneNodeIsBlock(sceneId, pointList[i]))
            {
                pointList.RemoveAt(i);
            }
        }
        if (pointList.Count <= 0)
        {
            return Vector2.zero;
        }
        // The integer overload of UnityEngine.Random.Range excludes its maximum, so the index
        // always lies between 0 and Count-1.
        var index = UnityEngine.Random.Range(0, pointList.Count);
        return pointList[index];
    }

    /// <summary>
    /// Returns every unblocked cell of the rect except ignorePoint, in the order the grid produced
    /// them; no random choice is made here. It returns null when the grid gives no cells, but an
    /// empty list when all cells are filtered out.
    /// </summary>
    public List<Vector2> GetRandomSafePosByRect(Rect rect, int sceneId, Vector2 ignorePoint)
    {
        var pointList = PathGrid.GetAllPosByRect(rect);
        if (pointList == null || pointList.Count <= 0)
        {
            return null;
        }

        for (int i = pointList.Count - 1; i >= 0; i--)
        {
            if (checkSceneNodeIsBlock(sceneId, pointList[i]) || pointList[i] == ignorePoint)
            {
                pointList.RemoveAt(i);
            }
        }

        return pointList;
    }

    #region 地图碰撞信息
    /// <summary>
    /// Starts true, is set true again on dispose, and is changed otherwise only through
    /// SetChangingScene.
    /// </summary>
    public static bool IsChangingScene
    {
        get { return instance.isChangingScene; }
    }

    public static void SetChangingScene(bool state)
    {
        instance.isChangingScene = state;
    }

    public static bool IsSceneLoaded
    {
        get
        {
            return ManagerTemplate<MapSceneManager>.instance.isSceneLoaded;
        }
    }

    // 玩家层
    private GameObject pLayer;
    /// <summary>
    /// Found by name and cached. Unity's == null is also true for a destroyed object, so after a
    /// scene change the next read searches again.
    /// </summary>
    public GameObject PlayerLayer
    {
        get
        {
            if (pLayer == null)
            {
                pLayer = GameObject.Find(ResConfig.PLAYER_LAYER);
            }
            return pLayer;
        }
    }

    // 寻路网格
    private IPathTerrain pathGrid;
    /// <summary>
    /// Static pass-through to the instance's grid, which is assigned from outside. The random-point
    /// helpers, InSight, the collection position list and the respawn handler all read it.
    /// </summary>
    public static IPathTerrain PathGrid
    {
        get
        {
            return instance.pathGrid;
        }
        set
        {
            instance.pathGrid = value;
        }
    }

    // 隔离网格
    private GameObject pathGridObj;
    private ObstacleGridComponent blockGridComponent;
    /// <summary>
    /// Caches the grid GameObject but calls GetComponent again on every read while that object
    /// exists. If the object cannot be found, the component cached earlier is returned.
    /// MapGridComponent shares pathGridObj.
    /// </summary>
    public static ObstacleGridComponent BlockGridComponent
    {
        get
        {
            if (instance.pathGridObj == null)
            {
                instance.pathGridObj = GameObject.Find(ResConfig.PATH_GRID_PATH);
            }

            if (instance.pathGridObj != null)
            {
                instance.blockGridComponent = instance.pathGridObj.GetComponent<ObstacleGridComponent>();
            }

            return instance.blockGridComponent;
        }
    }

    private PathGridComponent mapGridComponent = null;
    /// <summary>
    /// Also assigns mapGridComponent, which checkSceneNodeIsBlock reads directly for the current
    /// map. That check therefore depends on this getter having run at least once.
    /// </summary>
    public static PathGridComponent MapGridComponent
    {
        get
        {
            if (instance.pathGridObj == null)
            {
                instance.pathGridObj = GameObject.Find(ResConfig.PATH_GRID_PATH);
            }

            if (instance.pathGridObj != null)
            {
                instance.mapGridComponent = instance.pathGridObj.GetComponent<PathGridComponent>();
            }

            return instance.mapGridComponent;
        }
    }

    // 地图背景层
    private MapCreator MapBG = null;
    /// <summary>
    /// Returns null while no object with the map path exists. reset checks for that, and
    /// OnSenePrepared calls RestCamera on the result.
    /// </summary>
    public MapCreator GetMapCreator()
    {
        if (MapBG == null)
        {
            var mapGObj = GameObject.Find(ResConfig.MAP_PATH);
            if (mapGObj != null)
            {
                MapBG = mapGObj.GetComponent<MapCreator>();
            }
        }

        return MapBG;
    }

    // 技能效果层
    private GameObject skillEffectLayer = null;
    /// <summary>
    /// Found by name and cached like PlayerLayer.
    /// </summary>
    public GameObject SkillEffectLayer
    {
        get
        {
            if (skillEffectLayer == null)
            {
                skillEffectLayer = GameObject.Find(ResConfig.PATH_SKILL_LAYER);
            }
            return skillEffectLayer;
        }
    }

    #endregion
    #endregion

    #region methods
    /// <summary>
    /// Runs the guide hints, then may turn one queued player into an avatar. Creation stops when
    /// the queue is empty, when the rendered count has reached the auto-attack setting's
    /// PlayerCountValue, or while the frame counter is below renderPlayerFram.
    /// </summary>
    public void Update()
    {
        if (!isSceneLoaded)
            return;

        // The current scene must resolve to a template. Scene types 11 and 4 enable the
        // select-target hint once at least two players are rendered.
        var mapType = getCurMapInfo().sceneType;
        if (mapType == 11 || mapType == 4)
        {
            if (normaPlayerInfo.Count >= 2)
            {
                UpdateSelectTargetGuideHint();
            }
            
        }
        // More than 15 rendered players triggers the performance hint, which fires at most once
        // (see UpdatePerformenUpGuideHint).
        if (normaPlayerInfo.Count > 15)
        {
            UpdatePerformenUpGuideHint();
        }

        if (EnterPlayerDict.Count == 0)
            return;

        // Once this cap is reached, queued players stay queued until some rendered ones are
        // recycled or a caller uses CreateATKPlayer.
        if (normaPlayerInfo.Count >= SettingManager.instance.autoAtkData.PlayerCountValue)
            return;

        if(++renderPlayerIndex < renderPlayerFram)
            return;

        renderPlayerIndex = 0;

        PlayerInfo curInitPlayerInfo = null;
        // The window is counted in grid cells: fewer than 15 columns and fewer than 10 rows from
        // the hero. minDis starts at 1000, so the first entry inside the window always qualifies.
        float minDis = 1000f;
        float deltaX = 0;
        float deltaY = 0;
        // The loop stops at the first entry that passes the guild and team masks and lies inside
        // the spawn window. deltaX and deltaY therefore belong to that player.
        foreach (var p in EnterPlayerDict.Values)
        {
            ++everyRenderPlayerNum;
            // Guild mates are skipped only when the hero is in a guild and the guild mask setting
            // is 1. The team check below follows the same rule for team mates.
            if (PlayerManager.me.guild_id > 0 && SettingManager.instance.autoAtkData.IsMaskGuild == 1 && p.guild_id == PlayerManager.me.guild_id)
            {
                continue;
            }

            if (PlayerManager.me.team_id > 0 && SettingManager.instance.autoAtkData.IsMaskTeam == 1 && p.team_id == PlayerManager.me.team_id)
            {
                continue;
            }
            deltaX = Mathf.Abs(p.pos_x - PlayerManager.heroVO.curGridPos.x);
            deltaY = Mathf.Abs(p.pos_y - PlayerManager.heroVO.curGridPos.y);
            // Manhattan distance in cells. For example, a player at (10,4) with the hero at (4,1)
            // gives deltaX 6, deltaY 3 and dis 9, which lies inside the window.
            var dis = deltaX + deltaY;
            if (dis < minDis && deltaX < 15 && deltaY < 10)
            {
                minDis = dis;
                curInitPlayerInfo = p;
            }
            if (curInitPlayerInfo == p)
                break;
        }

        everyRenderPlayerNum = 0;

        if (curInitPlayerInfo == null) return;

        // The entry leaves the queue before CreatePlayer, whether that call builds a new avatar or
        // refreshes an existing one.
        if (deltaX < 15 && deltaY < 10)
        {
            EnterPlayerDict.Remove(curInitPlayerInfo.id);
            CreatePlayer(curInitPlayerInfo);
        }
    }

    /// <summary>
    /// Fires once. The hint is skipped when the stored id is 0 or already the tip id. Otherwise the
    /// id becomes either the tip id or 0, when IsHIddleAround is true, and both values stop later
    /// calls here.
    /// </summary>
    void UpdatePerformenUpGuideHint()
    {
        var state = SettingManager.instance.uisettingData.PerformanceUpShowingId;
        if (state == 0)
            return;

        if (state == TipsManager.GuidePerformenUpTipsId)
            return;

        SettingManager.instance.uisettingData.PerformanceUpShowingId = PlayerManager.instance.IsHIddleAround ? 0 : TipsManager.GuidePerformenUpTipsId;

        EventManager.instance.DispatchEvent(SettingManager.instance, "GUIDE_HINT_EVENT", TownUI.GuideType.PerformanceUp);
    }

    /// <summary>
    /// Runs only while the stored id is negative. It counts rendered players outside the hero's
    /// guild and team, stopping at two. The guild and team mask settings that Update checks are not
    /// consulted here.
    /// </summary>
    void UpdateSelectTargetGuideHint()
    {
        var state = SettingManager.instance.uisettingData.SelectTargetHintShowingId;
        if (state >= 0)
            return;

        int count = 0;
        foreach (var p in normaPlayerInfo.Values)
        {
            if (PlayerManager.me.guild_id > 0 && p.playerInfo.guild_id == PlayerManager.me.guild_id)
            {
                continue;
            }

            if (PlayerManager.me.team_id > 0 && p.playerInfo.team_id == PlayerManager.me.team_id)
            {
                continue;
            }
            count++;
            if (count >= 2)
                break;
        }

        if (count < 2)
        {
            return;
        }

        // Storing the tip id before dispatching is what stops the hint from being sent again, as
        // long as that id is not negative.
        SettingManager.instance.uisettingData.SelectTargetHintShowingId = TipsManager.GuideSelectTargetTipsIdOne;

        EventManager.instance.DispatchEvent(SettingManager.instance, "GUIDE_HINT_EVENT", TownUI.GuideType.SelectTarget);
    }
    
    /// <summary>
    /// 创建玩家
    /// </summary>
    /// <param name="curInitPlayerInfo"></param>
    private void CreatePlayer(PlayerInfo curInitPlayerInfo)
    {
        // If an avatar for this id is already registered and has both its VO and its view, it is
        // re-initialised from the new info and keeps its map entry. If it lacks either, it is
        // taken out of normaPlayerInfo and recycled, and a fresh avatar is built. If there is no
        // avatar at all, one is built and registered with MapAvatarManager.
        var avatarData =getAvatarData(curInitPlayerInfo.id);
        bool isCreate = true;
        //如果场景中已经存在，只需要重置数据
        if (avatarData != null)
        {
            if (avatarData.PlayerVO != null && avatarData.PlayerView != null)
            {
                avatarData.PlayerVO.InitData(curInitPlayerInfo);
                avatarData.PlayerVO.RefreshOutlook();
                isCreate = false;
            }
            else
            {
                if(normaPlayerInfo.ContainsKey(curInitPlayerInfo.id))
                {
                    normaPlayerInfo.Remove(curInitPlayerInfo.id);
                }

                // A failure while recycling is logged instead of thrown, so the replacement avatar
                // below is still created.
                try
                {
                    ManagerTemplate<MapAvatarManager>.instance.RecycleAvatar(avatarData,false);
                }
                catch (System.Exception ex)
                {

                    JZLog.LogError(ex, string.Empty);
                }
            }
        }
        if (isCreate)
        {
            avatarData = createPlayer(curInitPlayerInfo);
            ManagerTemplate<MapAvatarManager>.instance.addAvatarData(avatarData);
        }
        // In the reuse path the id is usually already mapped. The check avoids the exception that
        // Dictionary.Add throws on a duplicate key.
        if (!normaPlayerInfo.ContainsKey(curInitPlayerInfo.id))
        {
            normaPlayerInfo.Add(curInitPlayerInfo.id, avatarData.PlayerVO);
        }
    }

    /// <summary>
    /// Creates a queued player at once, without the distance window, the player cap or the frame
    /// counter that Update applies. Ids not in the queue are ignored.
    /// </summary>
    public void CreateATKPlayer(long playerId)
    {
        if (EnterPlayerDict.ContainsKey(playerId))
        {
            var enterPlayerInfo = EnterPlayerDict[playerId];
            EnterPlayerDict.Remove(playerId);
            CreatePlayer(enterPlayerInfo);
        }
    }

    /// <summary>
    /// 玩家进入地图
    /// </summary>
    /// <param name="args"></param>
    void OnSeneEntered(params object[] args)
    {
        // The auto-attack check runs on every SCENE_ENTERED. The prepared and inited events fire
        // only on the first entry after a reset, because isSceneLoaded is set before they are
        // dispatched.
        staticToAutoAttack();
        if (!isSceneLoaded)
        {
            ManagerTemplate<MapSceneManager>.instance.SkillEffectCount = 0;
            isSceneLoaded = true;
            PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, "SCENE_PREPARED");
            PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, "SCENE_INITED");
        }
    }

    void InitMapGrid(params object[] args)
    {
    }
    #region 网络回调
    /// <summary>
    /// Handlers read the response message from args[1]. Only _OnPlayerSyn and _OnUpdatePlayerHP
    /// also compare the result code in args[0] with HintResultCode.SUCCESS.
    /// </summary>
    private void InitProtoListen()
    {
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)PB_PROTOCOL.UpdatePlayerStateCId, _OnUpdatePlayerState);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)PB_PROTOCOL.MapPlayerSynCId, _OnPlayerSyn);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)PB_PROTOCOL.MapPlayerWalkCId, _OnPlayerMove);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)PB_PROTOCOL.MapPlayerStoneChangeRespCId, _OnPlayerStoneChangeResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)PB_PROTOCOL.MapOutlookChangeRespCId, _OnPlayerOutlookChange);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)PB_PROTOCOL.MapObjRegainHpRespCId, _OnUpdatePlayerHP);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)PB_PROTOCOL.MapObjAddEffectRespCId, _OnAddPlayerBuff);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)PB_PROTOCOL.MapObjDelEffectRespCId, _OnRemovePlayerBuff);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)PB_PROTOCOL.MapPlayerPkHonorChangeRespCId, MapPlayerPkHonorChange);

    }
    #endregion
    /// <summary>
    /// Each table is read once here. Apart from getMapInfo and getMaxOutdoorMapInfo, which check
    /// mapInfotpl for null, later lookups use these fields without checks.
    /// </summary>
    private void InitTPLInfo()
    {
        mapMaskInfotpl = ConfigDataManage.getInstance().MapMaskInfoTpl;
        mapResourceInfotpl = ConfigDataManage.getInstance().MapResourceInfoTbl;
        mapInfotpl = ConfigDataManage.getInstance().SceneTbl;
        mapTransformtpl = ConfigDataManage.getInstance().TransferTbl;
        sceneFunctiontpl = ConfigDataManage.getInstance().CfgSceneFuncTbl;
        nCollectDataTbl = ConfigDataManage.getInstance().CollectDataTbl;
        dataSceneCollectRefreshTbl = ConfigDataManage.getInstance().DataSceneCollectRefreshTbl;
        _constantData = ConfigDataManage.getInstance().DataContant;
    }

    /// <summary>
    /// The hero's PK honor, updated only by honor messages received while in the king PK scene.
    /// </summary>
    public short myHonorNumber
    {
        get { return this.pkHonorNumber; }
    }

    /// <summary>
    /// Ignored outside the king PK scene. Inside it, only a queued player's pk_honor and the hero's
    /// own number are updated; avatars that are already rendered are not touched here.
    /// </summary>
    private void MapPlayerPkHonorChange(params object[] args)
    {
        MapPlayerPkHonorChangeResp resp = args[1] as MapPlayerPkHonorChangeResp;
        if (IsInKingPKScene)
        {
            if (EnterPlayerDict.ContainsKey(resp.player_id))
            {
                EnterPlayerDict[resp.player_id].pk_honor = resp.number;
            }
            if (resp.player_id == PlayerManager.me.id)
            {
                pkHonorNumber = resp.number;
            }
        }
    }

    /// <summary>
    /// Effects on the hero are skipped. For a rendered avatar, each incoming effect becomes a buff
    /// record keyed by its effect id, with its Buffcfg looked up by config id, and the effect is
    /// shown. The buff view is then refreshed once for the whole message.
    /// </summary>
    private void _OnAddPlayerBuff(params object[] args)
    {
        MapObjAddEffectResp resp = (MapObjAddEffectResp)args[1];
        ObjEffectInfo effects = resp.effects;
        if (ManagerTemplate<PlayerManager>.instance.isMe(effects.obj_id, (PlayerData.PlayerType)effects.obj_type))
        {
            return;
        }

        var data = getAvatarData(effects.obj_id, (PlayerData.PlayerType)effects.obj_type);
        if (data != null)
        {
            foreach (EffectInfo info in effects.effect_infos)
            {
                PlayerBuffInfo buffInfo = new PlayerBuffInfo();
                buffInfo.buffid = info.effect_id;
                buffInfo.buffcid = info.effect_cid;

                Buffcfg bcfg = ManagerTemplate<PlayerManager>.instance.GetBuffCfg(buffInfo.buffcid);
                data.PlayerVO.buffVO.addBuff(buffInfo.buffid, buffInfo, bcfg);

                ManagerTemplate<MapBuffItemManager>.instance.ShowBuffEffect(data, bcfg, buffInfo);
            }
            data.PlayerView.UpdateBuffViewEffect();
        }
        else if (EnterPlayerDict.ContainsKey(effects.obj_id))
        {
            var playerInfo = EnterPlayerDict[effects.obj_id];
            if (playerInfo != null)
            {
                // For a queued player, only incoming effects whose id is not already held are
                // added. The previously held effects are kept.
                List<EffectInfo> effectsResult = new List<EffectInfo>(playerInfo.effects);
                // For example, held effect ids {1,2} and incoming ids {2,3} give {1,2,3}.
                foreach (EffectInfo info in effects.effect_infos)
                {
                    bool had = false;
                    foreach (EffectInfo old in playerInfo.effects)
                    {
                        if (info.effect_id == old.effect_id)
                        {
                            had = true;
                        }
                    }
                    if (!had)
                    {
                        effectsResult.Add(info);
                    }
                }
                playerInfo.effects = effectsResult.ToArray();
            }
        }
    }

    /// <summary>
    /// For a rendered avatar, each listed id is removed from its buffs and the view is refreshed
    /// once. For a queued player, each id removes at most one held effect, and ids that are not
    /// held are ignored. For example, held {1,2,3} and removing {2,5} leave {1,3}.
    /// </summary>
    private void _OnRemovePlayerBuff(params object[] args)
    {
        MapObjDelEffectResp resp = (MapObjDelEffectResp)args[1];
        var data = getAvatarData(resp.obj_id, (PlayerData.PlayerType)resp.obj_type);
        if (data != null)
        {
            foreach (long effectId in resp.effect_ids)
            {
                data.PlayerVO.buffVO.removeBuff(effectId);
            }
            data.PlayerView.UpdateBuffViewEffect();
        }
        else if (EnterPlayerDict.ContainsKey(resp.obj_id))
        {
            var playerInfo = EnterPlayerDict[resp.obj_id];
            if (playerInfo != null)
            {
                List<EffectInfo> effectsResult = new List<EffectInfo>(playerInfo.effects);
                foreach (long effectId in resp.effect_ids)
                {
                    foreach (EffectInfo old in playerInfo.effects)
                    {
                        if (effectId == old.effect_id)
                        {
                            // The removal is made on the copy while the loop walks the original
                            // array, so changing the collection does not disturb the enumeration;
                            // break stops after the first match.
                            effectsResult.Remove(old);
                            break;
                        }
                    }
                }
                playerInfo.effects = effectsResult.ToArray();
            }
        }
    }

    /// <summary>
    /// 收到对象的血量回复消息
    /// </summary>
    /// <param name="args"></param>
    private void _OnUpdatePlayerHP(params object[] args)
    {
        // Failed results are dropped. For a rendered avatar, current and max HP are overwritten.
        // The gain is the new HP minus the old: for example, 80 to 100 gives 20, and only a
        // positive gain on the hero shows a green number popup.
        int result = (int)args[0];
        if (result != (int)HintResultCode.SUCCESS) return;

        MapObjRegainHpResp resp = (MapObjRegainHpResp)args[1];

        var data = getAvatarData(resp.obj_id, (PlayerData.PlayerType)resp.obj_type);
        if (data != null)
        {
            PlayerVO playerVO = data.PlayerVO;
            int changeHP = resp.obj_cur_hp - playerVO.curHP;
            playerVO.curHP = resp.obj_cur_hp;
            playerVO.maxHP = resp.obj_max_hp;
            data.PlayerView.UpdateBlood(false);
            if (changeHP > 0 && ManagerTemplate<PlayerManager>.instance.isMe(playerVO))
            {
                PrireLin.ZALMERIOBaseEngine.AddTickObject(new NumberPopupEffectAction(data, changeHP, NumberPopView.ColorType.green));
            }
        }
        else if (resp.obj_type == (int)PlayerData.PlayerType.Player)
        {
            // Only player objects are kept for the queue; HP messages for other object types
            // without an avatar are dropped.
            if (EnterPlayerDict.ContainsKey(resp.obj_id))
            {
                var playerInfo = EnterPlayerDict[resp.obj_id];
                if (playerInfo != null)
                {
                    playerInfo.hp = resp.obj_cur_hp;
                    playerInfo.hp_lim = resp.obj_max_hp;
                }
            }
        }
    }

    /// <summary>
    /// 收到视野内的玩家状态状态
    /// </summary>
    /// <param name="args"></param>
    private void _OnPlayerSyn(params object[] args)
    {
        // Entering players are upserted into both EnterPlayerDict and CloseToPlayer, so the newest
        // info wins; the hero's own id is skipped. Leaving players are removed from both, and
        // their avatars are recycled and dropped from normaPlayerInfo.
        int result = (int)args[0];
        if (result != (int)HintResultCode.SUCCESS)
        {
            ErrorLogManager.instance.SendErrorLog("MapSceneManager _OnPlayerSys Error");
            return;
        }

        MapPlayerSynResp resp = (MapPlayerSynResp)args[1];

        if (resp.player_enter_infos.Length > 0)
        {
            foreach (PlayerInfo curInitPlayerInfo in resp.player_enter_infos)
            {
                if (PlayerManager.me.id == curInitPlayerInfo.id)
                {
                    continue;
                }
                // A player who is already rendered is queued again too. When Update or
                // CreateATKPlayer picks that entry, CreatePlayer finds the existing avatar and
                // re-initialises it from this info.
                if (!EnterPlayerDict.ContainsKey(curInitPlayerInfo.id))
                {
                    EnterPlayerDict.Add(curInitPlayerInfo.id, curInitPlayerInfo);
                }
                else
                {
                    EnterPlayerDict[curInitPlayerInfo.id] = curInitPlayerInfo;
                }

                if (!CloseToPlayer.ContainsKey(curInitPlayerInfo.id))
                {
                    CloseToPlayer.Add(curInitPlayerInfo.id, curInitPlayerInfo);
                }
                else
                {
                    CloseToPlayer[curInitPlayerInfo.id] = curInitPlayerInfo;
                }
            }
        }
        // Departures are handled after arrivals, so an id listed in both parts of one message ends
        // up removed.
        if (resp.del_player_ids.Length > 0)
        {
            foreach (long playerId in resp.del_player_ids)
            {
                if (EnterPlayerDict.ContainsKey(playerId))
                {
                    EnterPlayerDict.Remove(playerId);
                }
                if (CloseToPlayer.ContainsKey(playerId))
                {
                    CloseToPlayer.Remove(playerId);
                }
                var data = getAvatarData(playerId, PlayerData.PlayerType.Player);
                if (data != null)
                {
                    // The hero's avatar is never recycled here; such a request is only reported
                    // through the error log.
                    if (data.AvatarID != PlayerManager.me.id)
                    {
                        ManagerTemplate<MapAvatarManager>.instance.RecycleAvatar(data,false);
                        if(normaPlayerInfo.ContainsKey(playerId))
                        {
                            normaPlayerInfo.Remove(playerId);
                        }
                    }
                    else
                    {
                        ErrorLogManager.instance.SendErrorLog("MapSceneManager Try to destory Hero Error");
                    }
                }
            }
        }
    }

    /// <summary>
    /// 创建玩家动画控制器的方法
    /// </summary>
    private MapAvatarData createPlayer(PlayerInfo info)
    {
        // The object name is the id followed by the enum name, so id 42 gives "42Player". The
        // avatar comes from the pool under the same enum-name key.
        string name = info.id.ToString() + PlayerData.PlayerType.Player.ToString();

        GameObject avatar = Pool.Get(PlayerData.PlayerType.Player.ToString(), ResConfig.MAP_PLAYER_VIEW, null);
        // The pooled object is left inactive here. CreatePlayer registers the returned data with
        // MapAvatarManager, and this method does not activate it.
        avatar.SetActive(false);
        avatar.name = name;
        PlayerVO playerVo = avatar.GetComponent<PlayerVO>();
        playerVo.InitData(info);

        MapAvatarData avatarData = MapAvatarData.CreateAvatarData(playerVo, avatar, false);

        return avatarData;
    }

    /// <summary>
    /// 接收玩家的移动
    /// </summary>
    /// <param name="args"></param>
    private void _OnPlayerMove(params object[] args)
    {
        // Messages about the hero are ignored, and so are messages in Stop mode, for rendered and
        // queued players alike. A rendered avatar gets a target cell, direction and step time from
        // its infoSpeed. A queued player only has its cell and direction overwritten, so it is
        // created at its last reported spot.
        MapPlayerWalkResp resp = (MapPlayerWalkResp)args[1];
        if (ManagerTemplate<PlayerManager>.instance.isMe(resp.player_id, PlayerData.PlayerType.Player))
        {
            return;
        }
        if (resp.mode != (int)PlayerData.MoveType.Stop)
        {
            var data = getAvatarData(resp.player_id, PlayerData.PlayerType.Player);
            if (data != null)
            {
                PlayerVO playerVo = data.PlayerVO;
                playerVo.toGridPos = new Vector2(resp.pos_x, resp.pos_y);
                playerVo.synDirection = resp.dir;
                playerVo.toGridTime = playerVo.infoSpeed;
                playerVo.IsMoveStop = resp.mode;


            }
            else if (EnterPlayerDict.ContainsKey(resp.player_id))
            {
                var playerInfo = EnterPlayerDict[resp.player_id];
                if (playerInfo != null)
                {
                    playerInfo.pos_x = resp.pos_x;
                    playerInfo.pos_y = resp.pos_y;
                    playerInfo.dir = resp.dir;
                }
            }
        }
    }

    /// <summary>
    /// 接收玩家状态更新
    /// </summary>
    /// <param name="p"></param>
    private void _OnUpdatePlayerState(params object[] p)
    {
        // Only player objects are handled. Dead sets HP to 0. Alive with a respawn behaviour
        // (reborn at origin or nearest safe point) restores HP, snaps the avatar to the reported
        // cell and replays the revive. When the avatar is the hero, the hero view is moved too and
        // fight state is reset.
        MapRefreshObjResp resp = (MapRefreshObjResp)p[1];
        if (resp.obj_type == (int)PlayerData.PlayerType.Player)
        {
            var data = getAvatarData(resp.obj_id, (PlayerData.PlayerType)resp.obj_type);
            if (data != null)
            {
                if (resp.status == (int)PlayerData.PlayerState.Dead)
                {
                    if (data.PlayerView.playerVO != null)
                    {
                        data.PlayerView.playerVO.curHP = 0;
                    }
                }
                else if (resp.status == (int)PlayerData.PlayerState.Alive)
                {

                    // HOME and SAFE for the hero raise REALIVE here, whether or not the respawn
                    // branch below also runs.
                    if (resp.obj_id == PlayerManager.me.id && (resp.behaviour == (int)MapRefreshObjResp.BEHAVIOURS.HOME
                        || resp.behaviour == (int)MapRefreshObjResp.BEHAVIOURS.SAFE))
                    {
                        EventManager.instance.DispatchEvent(EventManager.instance, "REALIVE");
                    }

                    if (resp.behaviour == (int)MapRefreshObjResp.BEHAVIOURS.REBORN_AT_ORIGIN_POSITION
                        || resp.behaviour == (int)MapRefreshObjResp.BEHAVIOURS.NEAREST_SAFE_POINT)
                    {
                        data.PlayerVO.curHP = resp.cur_hp;
                        data.PlayerVO.maxHP = resp.max_hp;
                        // Grid cell to world position through the path grid, so PathGrid must be
                        // set before any respawn message arrives.
                        var pos = PathGrid.GetPathNodePos(resp.pos_x, resp.pos_y);
                        data.AvatarView.transform.position = pos;

                        data.PlayerVO.curGridPos = new Vector2(resp.pos_x, resp.pos_y);
                        // Setting the target cell equal to the current cell leaves no distance
                        // between them after the snap.
                        data.PlayerVO.toGridPos = data.PlayerVO.curGridPos;

                        data.PlayerView.Realive();
                        if (resp.obj_id == PlayerManager.me.id)
                        {
                            PlayerManager.instance.avatarData.PlayerView.transform.position = pos;
                            PrireLin.ZALMERIOBaseEngine.AddTickObject(new PlayerBodyUEffectAction(data.PlayerView.UEffectLayer, PlayerBodyUEffectAction.EffectType.Revive));
                            FightManager.instance.Reset();
                            EventManager.instance.DispatchEvent(EventManager.instance, "SafePointRealive");
                            if (resp.behaviour == (int)MapRefreshObjResp.BEHAVIOURS.HOME)
                            {
                                GetMapCreator().RestCamera();
                            }
                        }
                    }
                    // This runs for every Alive update, not only the respawn behaviours. A missing
                    // PlayerMoveController is added on demand before its final position state is
                    // set.
                    var controller = data.AvatarView.GetComponent<PlayerMoveController>();

                    if (controller == null)
                    {
                        controller = data.AvatarView.AddComponent<PlayerMoveController>();
                    }
                    controller.SetFinalPositionState();
                }
            }
            else if (EnterPlayerDict.ContainsKey(resp.obj_id))
            {
                // For a queued player only HP and position are kept: Dead sets hp to 0, and a
                // respawn behaviour copies HP, max HP and the cell.
                var playerInfo = EnterPlayerDict[resp.obj_id];
                if (playerInfo != null)
                {
                    if (resp.status == (int)PlayerData.PlayerState.Dead)
                    {
                        playerInfo.hp = 0;
                    }
                    else if (resp.status == (int)PlayerData.PlayerState.Alive)
                    {
                        if (resp.behaviour == (int)MapRefreshObjResp.BEHAVIOURS.REBORN_AT_ORIGIN_POSITION || resp.behaviour == (int)MapRefreshObjResp.BEHAVIOURS.NEAREST_SAFE_POINT)
                        {
                            playerInfo.hp = resp.cur_hp;
                            playerInfo.hp_lim = resp.max_hp;
                            playerInfo.pos_x = resp.pos_x;
                            playerInfo.pos_y = resp.pos_y;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// 接收玩家形象更新消息
    /// </summary>
    /// <param name="args"></param>
    private void _OnPlayerOutlookChange(params object[] args)
    {
        // For a rendered player, each outlook property is applied and then EQUIP_CHANGE and
        // ROLE_OUTLOOK_UPDATE go out, for any player, not only the hero. For a queued player, the
        // property lists are merged by property_id.
        MapOutlookChangeResp resp = (MapOutlookChangeResp)args[1];

        var data = getAvatarData(resp.player_id);
        if (data != null)
        {
            foreach (OutlookPopertyList outoolk in resp.outlook_property)
            {
                //更换装备、时装、坐骑、翅膀等玩家的外形属性
                data.PlayerVO.UpdateOutlookData(outoolk);
            }
            PureMVC.Patterns.Facade.Instance.SendNotification("EQUIP_CHANGE");
            EventManager.instance.DispatchEvent(instance, "ROLE_OUTLOOK_UPDATE");
        }
        else if (EnterPlayerDict.ContainsKey(resp.player_id))
        {
            var playerInfo = EnterPlayerDict[resp.player_id];
            if (playerInfo != null)
            {
                List<OutlookPopertyList> oopls = new List<OutlookPopertyList>(playerInfo.outlook_property);
                foreach (OutlookPopertyList outoolk in resp.outlook_property)
                {
                    // A held entry with the same property_id gets the incoming cfg_id, fashion_id
                    // and extra_data assigned. An incoming id with no match is appended, so held
                    // ids {1} plus incoming {1,2} leave two entries.
                    bool founded = false;
                    for (int i = 0; i < oopls.Count; i++)
                    {
                        OutlookPopertyList resOutlook = oopls[i];
                        if (resOutlook.property_id == outoolk.property_id)
                        {
                            resOutlook.cfg_id = outoolk.cfg_id;
                            resOutlook.fashion_id = outoolk.fashion_id;
                            resOutlook.extra_data = outoolk.extra_data;
                            founded = true;
                            break;
                        }
                    }

                    if (!founded)
                    {
                        oopls.Add(outoolk);
                    }
                }

                playerInfo.outlook_property = oopls.ToArray();
            }
        }
    }

    /// <summary>
    /// Updates the mine or stone count on the avatar, or on the queued info when no avatar exists.
    /// </summary>
    private void _OnPlayerStoneChangeResp(params object[] args)
    {
        MapPlayerStoneChangeResp resp = (MapPlayerStoneChangeResp)args[1];

        var data = getAvatarData(resp.player_id);
        if (data != null)
        {
            data.PlayerVO.UpdateMine(resp.number);
        }
        else if(EnterPlayerDict.ContainsKey(resp.player_id))
        {
            var playerInfo = EnterPlayerDict[resp.player_id];
            if (playerInfo != null)
            {
                playerInfo.mine = resp.number;
            }
        }
    }
    /// <summary>
    /// The auto-attack action is taken off the tick and nulled first, so that staticToAutoAttack
    /// can create a new one later. The hero's avatar must still exist, because its view's tween is
    /// stopped near the end.
    /// </summary>
    public void resetScene()
    {
        if (toAutoAttackAction != null)
        {
            PrireLin.ZALMERIOBaseEngine.RemoveTickObject(toAutoAttackAction);
            toAutoAttackAction = null;
        }
        FightManager.instance.cleanCurTarget();
        ManagerTemplate<MapAvatarManager>.instance.reset(false);
        ManagerTemplate<MapSceneManager>.instance.reset();
        ManagerTemplate<MapFlagManager>.instance.reset();
        ManagerTemplate<MapItemManager>.instance.reset();
        ManagerTemplate<MapBuffItemManager>.instance.reset();
        ManagerTemplate<MonsterManager>.instance.reset();
        ManagerTemplate<PetManager>.instance.reset();
        ManagerTemplate<MapChestManager>.instance.reset();
        ManagerTemplate<NpcManager>.instance.reset();
        ManagerTemplate<PlayerManager>.instance.reset();
        FightManager.CleanAutoATKState();
        ManagerTemplate<PlayerInputManager>.instance.DestroyTargetSeeker();
        PartyManager.instance.CancelFullMenberCd();
        iTweenExtensions.StopMove(PlayerManager.instance.avatarData.AvatarView);
        TaskManager.instance.ClearTaskDelay();
    }
    //释放拥有的资源
    public void reset()
    {
        // Clears the map view, both player queues, the loaded flag and the monster-area memory.
        // CloseToPlayer, the cached scene and mask templates and the tick registration are left as
        // they are. Update stays idle until the next SCENE_ENTERED.
        if (GetMapCreator() != null)
        {
            GetMapCreator().Reset();
        }
        normaPlayerInfo.Clear();
        EnterPlayerDict.Clear();
        isSceneLoaded = false;
        lastMonsterId = 0;
        lastMonRange = null;
        lastIndex = 0;
    }
    #region 地图数据信息
    /// <summary>
    /// 获取地图碰撞分布图片
    /// </summary>
    /// <returns></returns>
    public static MapMaskBase MapData
    {
        // Resolves through getCurMapMaskInfo, so it follows curMapID and may be null when the mask
        // cannot be built.
        get
        {
            var mapMask = ManagerTemplate<MapSceneManager>.instance.getCurMapMaskInfo();
            return mapMask;
        }
    }

    /// <summary>
    /// Size of one path-grid cell in world units: the current map resource's cellSize.
    /// </summary>
    public static int GridWidth
    {
        // Requires a resource row for the current mask id, because Find returns null otherwise.
        get
        {
            return instance.mapResourceInfotpl.data.Find(e => e.maskId == MapData.maskID).cellSize;
        }
    }

    /// <summary>
    /// 获取当前场景怪物矩形区域
    /// </summary>
    /// <param name="monsterID"></param>
    /// <returns></returns>
    public Rect getCurMapMonsterRect(int monsterID,bool isNearest = false)
    {
        // The Rect takes x from lt and y from rd, with absolute widths. For example, lt (10,30)
        // and rd (20,15) give Rect(10,15,10,15). If the hero already stands inside the nearest
        // area and no target is around, GetMonsterRange runs NearestRange again, and that skips
        // the area just chosen, so a different area is returned.
        List<MonData> MonDataList = ManagerTemplate<MonsterManager>.instance.getMonstersByMonID(monsterID);
        MonRange rangeData = NearestRange(MonDataList);
        Rect curRect = new Rect(rangeData.lt.x, rangeData.rd.y, Mathf.Abs(rangeData.lt.x - rangeData.rd.x), Mathf.Abs(rangeData.lt.y - rangeData.rd.y));
        if (curRect.Contains(PlayerManager.PlayerVO.curGridPos) && FightManager.instance.FindTargetAround() == null)
        {
            rangeData = GetMonsterRange(monsterID);
            curRect = new Rect(rangeData.lt.x, rangeData.rd.y, Mathf.Abs(rangeData.lt.x - rangeData.rd.x), Mathf.Abs(rangeData.lt.y - rangeData.rd.y));
        }

        return curRect;
    }

    /// <summary>
    /// For the monster id that was used last, the remembered area is kept while FightManager finds
    /// a target around the hero. Otherwise the nearest area other than the remembered one is
    /// picked.
    /// </summary>
    public MonRange GetMonsterRange(int monsterID)
    {
        List<MonData> MonDataList = ManagerTemplate<MonsterManager>.instance.getMonstersByMonID(monsterID);
        MonRange monRange = null;
        if (lastMonsterId == monsterID && lastMonRange != null)
        {
            monRange = lastMonRange;

            if (FightManager.instance.FindTargetAround() == null)
                monRange = NearestRange(MonDataList);
        }
        else
        {
            monRange = NearestRange(MonDataList);
        }
        return monRange;
    }

    /// <summary>
    /// 获取怪物队列随机区域
    /// </summary>
    /// <param name="monsters"></param>
    /// <returns></returns>
    public MonRange RandomMonsterRange(List<MonData> monsters)
    {
        // Picks an area different from the one picked last time. For example, with three areas,
        // lastIndex 0 and a draw of 0, lastIndex becomes 1; with lastIndex 1 and a draw of 1, it
        // becomes 2. Any other draw is used as drawn. System.Random.Next excludes its upper bound,
        // so a draw lies between 0 and Count-2. With a single monster, its range is returned and
        // lastMonsterId is not updated.
        if (monsters == null || monsters.Count <= 0)
        {
            JZLog.LogError("查询随机怪物不合法", string.Empty);
            return new MonRange();
        }

        lastMonRange = monsters[0].range;
        if (monsters.Count > 1)
        {
            System.Random ro = new System.Random();

            int index = ro.Next(0, monsters.Count - 1);

            if (index == lastIndex)
            {
                if (lastIndex == monsters.Count - 1)
                {
                    lastIndex--;
                }
                else if (lastIndex == 0)
                {
                    lastIndex = 1;
                }
                else
                {
                    lastIndex = index + 1;
                }
            }
            else
            {
                lastIndex = index;
            }
            lastMonRange = monsters[lastIndex].range;
            lastMonsterId = monsters[lastIndex].monid;
        }
        return lastMonRange;
    }

    /// <summary>
    /// 获取最近的区域
    /// </summary>
    /// <param name="monsters"></param>
    /// <returns></returns>
    public MonRange NearestRange(List<MonData> monsters)
    {

        // An empty or null list is logged and yields a new MonRange.
        if(monsters == null || monsters.Count <= 0)
        {
            JZLog.LogError("查询最近区域不合法",string.Empty);
            return new MonRange();
        }

        // Picks the area whose centre is closest to the hero, skipping the area remembered in
        // lastMonRange (compared with ==) as long as there is more than one. For example, with
        // centres at distances 5 (the remembered one), 8 and 12, the result is the 8 area. The
        // choice is stored as the new lastMonRange.
        MonRange monRange = monsters[0].range;
        lastMonsterId = monsters[0].monid;
        if (monsters.Count > 1)
        {
            if (lastMonRange == monRange)
                monRange = monsters[1].range;

            var heroPos = PlayerManager.heroVO.curGridPos;

            for (var i = 1; i < monsters.Count; i++)
            {
                if (lastMonRange == monsters[i].range)
                    continue;

                var dis = Vector2.Distance(heroPos, _centerPos(monRange.lt, monRange.rd));
                var tmpDis = Vector2.Distance(heroPos, _centerPos(monsters[i].range.lt, monsters[i].range.rd));
                if (tmpDis < dis)
                {
                    monRange = monsters[i].range;
                    lastMonsterId = monsters[i].monid;
                    dis = tmpDis;
                }
            }
        }
        lastMonRange = monRange;
        return monRange;
    }

    /// <summary>
    /// A plain nearest-centre search over collection refresh entries, with no memory of earlier
    /// picks.
    /// </summary>
    private MonRange _NearestRange(List<CfgCollectRefresh> monsters)
    {
        if (monsters == null || monsters.Count <= 0)
        {
            JZLog.LogError("查询最近区域不合法", string.Empty);
            return new MonRange();
        }

        MonRange monRange = monsters[0].position;
        if (monsters.Count > 1)
        {
            var heroPos = PlayerManager.heroVO.curGridPos;
            var dis = Vector2.Distance(heroPos, _centerPos(monRange.lt, monRange.rd));
            for (var i = 1; i < monsters.Count; i++)
            {
                var tmpDis = Vector2.Distance(heroPos, _centerPos(monsters[i].position.lt, monsters[i].position.rd));
                if (tmpDis < dis)
                {
                    monRange = monsters[i].position;
                    dis = tmpDis;
                }
            }
        }
        return monRange;
    }


    /// <summary>
    /// Midpoint of the two corners: (10,30) and (20,15) give (15,22.5).
    /// </summary>
    Vector2 _centerPos(Position posLeftTop, Position posRightBottom)
    {
        return new Vector2((posLeftTop.x + posRightBottom.x) / 2f, (posLeftTop.y + posRightBottom.y) / 2f);
    }

    /// <summary>
    /// 获取采集物矩形区域
    /// </summary>
    /// <param name="collectionId"></param>
    /// <returns></returns>
    public Rect getCurMapCollectionRect(int collectionId)
    {
        // Considers every refresh row for this collection id and builds the Rect from the nearest
        // one, using the same corner formula as GetRangeRect.
        List<CfgCollectRefresh> MonDataList = CollectRefreshDataTpls.FindAll(it => it.collectId == collectionId);
        MonRange rangeData = _NearestRange(MonDataList);
        Rect curRect = new Rect(rangeData.lt.x, rangeData.rd.y, Mathf.Abs(rangeData.lt.x - rangeData.rd.x), Mathf.Abs(rangeData.lt.y - rangeData.rd.y));
        return curRect;
    }

    /// <summary>
    /// 获取采集物点列表
    /// </summary>
    /// <param name="collectionId"></param>
    /// <returns></returns>
    public List<Vector2> getCurMapCollectionPosList(int collectionId)
    {
        // Uses the area's explicit position list when it has any entries. Otherwise it returns
        // every grid cell of the area's rect, blocked cells included.
        List<CfgCollectRefresh> MonDataList = CollectRefreshDataTpls.FindAll(it => it.collectId == collectionId);
        MonRange rangeData = _NearestRange(MonDataList);
        List<Vector2> list = new List<Vector2>();
        if (rangeData.poslist.Count > 0)
        {
            for (int i = 0; i < rangeData.poslist.Count; i++)
            {
                list.Add(new Vector2(rangeData.poslist[i].x, rangeData.poslist[i].y));
            }
            return list;
        }
        Rect curRect = new Rect(rangeData.lt.x, rangeData.rd.y, Mathf.Abs(rangeData.lt.x - rangeData.rd.x), Mathf.Abs(rangeData.lt.y - rangeData.rd.y));
        return PathGrid.GetAllPosByRect(curRect); ;
    }

    /// <summary>
    /// x comes from lt, y from rd, and width and height are the absolute corner differences: lt
    /// (10,30) and rd (20,15) give Rect(10,15,10,15).
    /// </summary>
    public Rect GetRangeRect(MonRange range)
    {
        return new Rect(range.lt.x, range.rd.y, Mathf.Abs(range.lt.x - range.rd.x), Mathf.Abs(range.lt.y - range.rd.y));
    }

    /// <summary>
    /// 根据掉落物品id
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public Rect getCurMapDropItemRect(int itemID)
    {
        MonData monsterData = GetDropItemMonster(itemID, curMapID);
        Rect curRect = new Rect(monsterData.range.lt.x, monsterData.range.rd.y, Mathf.Abs(monsterData.range.lt.x - monsterData.range.rd.x), Mathf.Abs(monsterData.range.lt.y - monsterData.range.rd.y));
        return curRect;
    }

    /// <summary>
    /// 根据掉落物品id
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public MonData GetDropItemMonster(int itemID, long sceneID)
    {
        MonData monsterData = null;
        return monsterData;
    }

    public MonData GetSceneMonsterInfo(long monsterID, long sceneID)
    {
        return ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(monsterID);
    }

    /// <summary>
    /// Returns the first row with this type, or null.
    /// </summary>
    public CfgSceneFunc getSceneFuncCfg(int type)
    {

        return sceneFunctiontpl.data.Find(e => e.type == type);

    }

    /// <summary>
    /// 获取当前场景地图碰撞信息
    /// </summary>
    /// <returns></returns>
    public MapMaskBase getCurMapMaskInfo()
    {
        // The cached mask is reused only while its id matches the current scene's maskId; a scene
        // change with another mask reloads it. A null result leaves the cache empty, so the next
        // call tries again.
        if (curMapMaskInfo == null)
        {
            curMapMaskInfo = getMapMaskInfo(curMapID);
        }
        else if (getCurMapInfo().maskId != curMapMaskInfo.id)
        {
            curMapMaskInfo = getMapMaskInfo(curMapID);
        }
        return curMapMaskInfo;
    }

    /// <summary>
    /// Requires sceneID to be in the scene table, because Find returns null otherwise.
    /// </summary>
    public string GetSceneName(int sceneID)
    {
        return mapInfotpl.data.Find(e => e.sceneId == sceneID).sceneName;
    }

    /// <summary>
    /// 根据地图矩形碰撞图片id获取地图信息
    /// </summary>
    /// <param name="mapid"></param>
    /// <returns></returns>
    public MapMaskBase getMapMaskInfo(long mapid)
    {
        // Goes from scene template to mask template to resource row, all matched by the scene's
        // maskId, and gives null with a log line when any link is missing. The image grid counts
        // and sizes are then written onto the mask entry held by mapMaskInfotpl, so every later
        // lookup of that mask sees them.
        SceneTemplate mapInfo = getMapInfo(mapid);
        if (mapInfo == null)
        {
            JZLog.LogError("------------>lost SceneTemplate: mapid= " + mapid,string.Empty);
            return null;
        }

        MapMaskBase mapData = mapMaskInfotpl.tpls.Find(e => e.maskID == mapInfo.maskId);
        if (mapData == null)
        {
            JZLog.LogError("------------>lost MapMaskBase: maskId= " + mapInfo.maskId, string.Empty);
            return null;
        }

        MapResourceInfo resData = mapResourceInfotpl.data.Find(e => e.maskId == mapInfo.maskId);
        if (resData == null)
        {
            JZLog.LogError("------------>lost MapMaskBase: resId= " + mapInfo.resId, string.Empty);
            return null;
        }

        mapData.imgColumnNum = resData.imgColumnNum;
        mapData.imgRowNum = resData.imgRowNum;
        mapData.width = resData.width;
        mapData.height = resData.height;
        mapData.smallHeight = resData.smallHeight;
        mapData.smallWidth = resData.smallWidth;

        return mapData;
    }

    /// <summary>
    /// 根据地图id获取地图信息
    /// </summary>
    /// <param name="mapid"></param>
    /// <returns></returns>
    public SceneTemplate getMapInfo(long mapid)
    {
        // Null when the table is not loaded or the id is not present.
        if (mapInfotpl == null) return null;
        return mapInfotpl.data.Find(e => e.sceneId == mapid);
    }
    /// <summary>
    /// 获取满足进入条件的最后一个野外地图信息
    /// </summary>
    /// <returns></returns>
    public SceneTemplate getMaxOutdoorMapInfo()
    {
        // Walks the table from the end and returns the first outdoor scene whose level, power and
        // cross-PVP entry conditions all pass. Other condition types are ignored. When one type
        // appears more than once, the last such condition decides, because each one overwrites its
        // flag.
        if (mapInfotpl == null) return null;
        for(int i=mapInfotpl.data.Count-1;i>=0;i--)
        {
            SceneTemplate template = mapInfotpl.data[i];
            if(template.sceneType == (int)SceneTemplate.SceneType.OUTDOOR)
            {
                bool levelIsOk = true;
                bool powerIsOk = true;
                bool innerIsOk = true;
                for (int j = 0; j < template.enterCond.Count; j++)
                {
                    switch (template.enterCond[j].conditionType)
                    {
                        case (int)SceneCondition.ConditionType.LEVEL:
                            levelIsOk = ManagerTemplate<PlayerManager>.instance.isLevelEnough(template.enterCond[j].conditionParam);
                            break;
                        case (int)SceneCondition.ConditionType.POWER:
                            powerIsOk = ManagerTemplate<PlayerManager>.instance.isPowerEnough(template.enterCond[j].conditionParam);
                            break;
                        case (int)SceneCondition.ConditionType.CROSSPVP:
                            innerIsOk = ManagerTemplate<PlayerManager>.instance.isInnerLevelEnough(template.enterCond[j].conditionParam);
                            break;
                    }
                }
                if (levelIsOk && powerIsOk && innerIsOk)
                {
                    return template;
                }
            }

        }
        return null;
    }
    /// <summary>
    /// 获取主城地图ID
    /// </summary>
    /// <returns></returns>
    long getMainCityId()
    {
        // The first main-city scene in table order; 0 when there is none.
        long mainCityId = 0;

        var info = mapInfotpl.data.Find(e => e.sceneType == (int)SceneTemplate.SceneType.MAIN_CITY);
        if (info != null)
        {
            mainCityId = info.sceneId;
        }
        return mainCityId;
    }

    /// <summary>
    /// Unknown scene ids count as not peaceful.
    /// </summary>
    public bool isPeaceScene(long mapid)
    {
        var mapInfo = getMapInfo(mapid);
        return mapInfo != null && mapInfo.pkType == ConfigGroup.PK_TYPE_FORBID;
    }

    /// <summary>
    /// True only in main-city, NONE or outdoor scenes; false when the current scene does not
    /// resolve.
    /// </summary>
    public bool CanShowBtnCall()
    {
        SceneTemplate curTemplate = getCurMapInfo();
        if(curTemplate != null)
        {
            switch(curTemplate.sceneType)
            {
                case (int)SceneTemplate.SceneType.MAIN_CITY:
                case (int)SceneTemplate.SceneType.NONE:
                case (int)SceneTemplate.SceneType.OUTDOOR:
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取当前所在地图信息
    /// </summary>
    /// <returns></returns>
    public SceneTemplate getCurMapInfo()
    {
        // curMapID is static and is changed outside this method. The cached template is reused
        // while its sceneId matches, and looked up again otherwise. If the id is not in the table,
        // null is cached and every call looks it up again.
        if(curMapInfo != null)
        {
            if (curMapInfo.sceneId == curMapID)
                return curMapInfo;

            curMapInfo = getMapInfo(curMapID);
            return curMapInfo;
        }
        curMapInfo = getMapInfo(curMapID);
        return curMapInfo;
    }

    /// <summary>
    /// 获取NPC的坐标点
    /// </summary>
    /// <returns></returns>
    public NpcPosition getCurMapNpcPos(int npcID)
    {
        // The current scene must resolve. The result is the first placement entry with this NPC
        // doc id, or null.
        return getMapInfo(MapSceneManager.curMapID).npc.Find(e => e.npcDocId == npcID);
    }

    /// <summary>
    /// 获取传送点矩形
    /// </summary>
    /// <param name="transferID"></param>
    /// <returns></returns>
    public Rect getCurMapTransferRect(int transferID)
    {
        // Searches only transfers that have a destination, as returned by getCurTransformInfo. The
        // transfer id must be among them, because Find returns null otherwise.
        Config.Range transferPos = ManagerTemplate<MapSceneManager>.instance.getCurTransformInfo().Find(e => e.transferId == transferID).currentRange;
        return new Rect(transferPos.lt.x, transferPos.rd.y, Mathf.Abs(transferPos.lt.x - transferPos.rd.x), Mathf.Abs(transferPos.lt.y - transferPos.rd.y));
    }

    /// <summary>
    /// 获取当前场景传送点
    /// </summary>
    /// <returns></returns>
    public List<TransferTemplate> getCurTransformInfo()
    {
        // Maps the current scene's elem ids to transfer templates and keeps those whose
        // destination sceneId is non-zero. Each id must have a template, because its destination
        // is read without a check.
        List<int> indexs = getMapInfo(curMapID).elem;
        List<TransferTemplate> transfers = new List<TransferTemplate>();
        for (int i = 0; i < indexs.Count; i++)
        {
            TransferTemplate tempTransform = getMapTransformInfo(indexs[i]);
            TransferDest destination = tempTransform.destination;
            if (destination.sceneId != 0)
            {
                transfers.Add(tempTransform);
            }
        }

        return transfers;
    }

    /// <summary>
    /// 获取传送点信息
    /// </summary>
    /// <param name="transferId"></param>
    /// <returns></returns>
    public TransferTemplate getMapTransformInfo(long transferId)
    {
        return mapTransformtpl.data.Find(e => e.transferId == transferId);
    }

    /// <summary>
    /// 获取当前场景怪物矩形区域
    /// </summary>
    /// <param name="monsterID"></param>
    /// <returns></returns>
    public List<MonData> getCurMapMonsterRectInfoList(int monsterID = 0)
    {
        return ManagerTemplate<MonsterManager>.instance.getMonstersByIndex(monsterID);
    }

    /// <summary>
    /// 根据当前场景怪物波数获取怪物矩形区域
    ///用于波数刷怪
    /// </summary>
    /// <param name="wave"></param>
    /// <returns></returns>
    public MonData getCurMapFirstMonsterByWave(int wave)
    {
        return ManagerTemplate<MonsterManager>.instance.getMapFirstMonsterByWave(curMapID, wave);
    }

    /// <summary>
    /// 获取场景怪物列表
    /// </summary>
    /// <param name="sceneid"></param>
    /// <returns></returns>
    public List<MonData> getSceneMonList(long sceneid)
    {
        // If FightManager's current monster index resolves to a monster, only that monster is
        // returned. Otherwise every monster whose sceneId matches sceneid is returned.
        var list = new List<MonData>();
        var monsterID = ManagerTemplate<FightManager>.instance.GetCurSceneMonIndex(false);
        MonData monInfo = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(monsterID);
        if (monInfo != null)
        {
            list.Add(monInfo);
            return list;
        }

        foreach (var mon in ManagerTemplate<MonsterManager>.instance.allMonsterData)
        {
            if (mon.sceneId == sceneid)
            {
                list.Add(mon);
            }
        }
        return list;
    }

    /// <summary>
    /// 获取场景NPC列表
    /// </summary>
    /// <param name="sceneid"></param>
    /// <returns></returns>
    public List<NPCMapInfo> getSceneNPClist(long sceneid)
    {
        // The scene must exist. NPCs with no template are still listed, with a null cfg.
        var list = new List<NPCMapInfo>();
        List<NpcPosition> respos = getMapInfo(sceneid).npc;

        foreach (var pos in respos)
        {
            NPCMapInfo info = new NPCMapInfo();
            NpcTemplate npcinfo = ManagerTemplate<NpcManager>.instance.getNpcData(pos.npcDocId);
            info.cfg = npcinfo;
            info.position = pos;
            list.Add(info);
        }

        return list;
    }

    /// <summary>
    /// 获取头像信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public MapAvatarData getAvatarData(long id)
    {
        // Shorthand for a Player-type lookup in MapAvatarManager.
        return ManagerTemplate<MapAvatarManager>.instance.getAvatarData(id, PlayerData.PlayerType.Player);
    }

    /// <summary>
    /// 获取头像信息
    /// </summary>
    /// <param name="playerid"></param>
    /// <returns></returns>
    public MapAvatarData getAvatarData(long playerid, PlayerData.PlayerType playerType)
    {
        return ManagerTemplate<MapAvatarManager>.instance.getAvatarData(playerid, playerType);
    }

    /// <summary>
    /// update roles name text，PVP模式下，怪物也会有一个黄名作为区分
    /// </summary>
    public void UpdatePlayersName()
    {
        // Entries without a player view are skipped.
        var list = ManagerTemplate<MapAvatarManager>.instance.getScenePlayers(true);
        foreach (var data in list)
        {
            if(data !=null && data.PlayerView != null)
            {
                data.PlayerView.UpdatePlayerName();
            }
        }
    }
    #endregion //地图数据信息


    /// <summary>
    /// This and the scene predicates below read getCurMapInfo without a null check, so the current
    /// scene must resolve.
    /// </summary>
    public static bool IsInGuildManorScene
    {
        get
        {
            return instance.getCurMapInfo().sceneType == (int)SceneTemplate.SceneType.GUILDMANOR;
        }
    }
    /// <summary>
    /// Both bounds are inclusive.
    /// </summary>
    public static bool IsInSingleDungeon
    {
        get { return (instance.getCurMapInfo().sceneType >= (int)SceneTemplate.SceneType.SINGLE_MIN) && (instance.getCurMapInfo().sceneType <= (int)SceneTemplate.SceneType.SINGLE_MAX); }
    }

    public static bool IsInCrossFightScene
    {
        get { return (instance.getCurMapInfo().sceneType == (int)SceneTemplate.SceneType.CLASS_PVP); }
    }

    public static bool IsInKingPKScene
    {
        get { return instance.getCurMapInfo().sceneType == (int)SceneTemplate.SceneType.KING_PVP; }
    }

    /// <summary>
    /// Covers two scene types, CAMP_PVP and GUJI_PVP.
    /// </summary>
    public static bool IsInCampWarScene
    {
        get
        {
            return (instance.getCurMapInfo().sceneType == (int)SceneTemplate.SceneType.CAMP_PVP)
                || (instance.getCurMapInfo().sceneType == (int)SceneTemplate.SceneType.GUJI_PVP);
        }
    }

    /// <summary>
    /// Returns the first collect row with this id, or null.
    /// </summary>
    public Config.Collect GetCollect(int id)
    {
        return nCollectDataTbl.data.Find(e => e.id == id);
    }

    public bool InSight(Vector3 worldPosition, int distance)
    {
        // The world position is snapped to its grid cell, and the distance is the larger of the
        // column and row gaps. For example, a cell at (12,5) with the hero at (10,9) gives
        // max(2,4) = 4, which is in sight for a distance of 4 or more.
        int index = PathGrid.GetCellIndex(worldPosition);
        Vector2 destPos = PathGrid.GetNode(index);
        var deltaDis = destPos - PlayerManager.heroVO.curGridPos;
        int dis = (int)Mathf.Max(Mathf.Abs(deltaDis.x),Mathf.Abs(deltaDis.y));
        if(dis > distance)
            return false;
        return true;
    }

    /// <summary>
    /// True once the counter kept through SkillEffectCount reaches 30.
    /// </summary>
    public bool isMaxSkillEffect()
    {
        return skillEffectCount >= 30;
    }

    public void staticToAutoAttack()
    {
        // At most one action is created while the field holds one; resetScene clears the field so
        // that a later call can create another.
        if (checkToAutoAttack())
        {
            if (toAutoAttackAction == null)
            {
                toAutoAttackAction = new StaticToAutoAttackAction();
                PrireLin.ZALMERIOBaseEngine.AddTickObject(toAutoAttackAction);
            }
        }
    }

    public bool checkToAutoAttack()
    {
        // Auto attack applies when the current scene has a non-zero autoAttackType, the hero
        // exists, and the hero's level is at most the scene's toAutoAttackLv.
        SceneTemplate config = getCurMapInfo();
        if ((null != config) && config.autoAttackType != 0 && null != PlayerManager.me && PlayerManager.me.lv <= config.toAutoAttackLv)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 判断场景中指定格子是否为阻挡点
    /// </summary>
    /// <param name="mapId"></param>
    /// <param name="column"></param>
    /// <param name="row"></param>
    /// <returns></returns>
    public bool checkSceneNodeIsBlock(long mapId, int column, int row)
    {
        // The current map asks the live path grid. Other maps read the mask array row by row, so
        // with 100 columns, column 7 in row 3 is index 307. An index past the array counts as
        // blocked, while a missing mask counts as not blocked.
        bool isBlock = false;
        if (mapId == curMapID)
        {
            isBlock = mapGridComponent.PathGrid.IsNodeBlocked(new Vector2(column, row));
        }
        else
        {
            MapMaskBase mapMask = getMapMaskInfo(mapId);
            if (mapMask != null && mapMask.mask != null)
            {
                int index = mapMask.column * row + column;
                if (mapMask.mask.Length > index)
                {
                    isBlock = mapMask.mask[index] != 0;
                }
                else
                {
                    isBlock = true;
                }
            }
        }
        return isBlock;
    }

    /// <summary>
    /// Float coordinates are truncated toward zero by the int casts.
    /// </summary>
    public bool checkSceneNodeIsBlock(long mapId, Vector2 position)
    {
        return checkSceneNodeIsBlock(mapId, (int)position.x, (int)position.y);
    }

    #region 数据
    /// <summary>
    /// 用于判断当前人数
    /// </summary>
    private int everyRenderPlayerNum = 0;
    /// <summary>
    /// Frame counter compared with renderPlayerFram in Update and set back to 0 when a creation
    /// attempt runs.
    /// </summary>
    private int renderPlayerIndex = 0;
    
    /// <summary>
    /// Backing value for myHonorNumber, written by MapPlayerPkHonorChange.
    /// </summary>
    private short pkHonorNumber = 0;

    /// <summary>
    /// 用于存储玩家头像信息缓存，优化使用
    /// </summary>
    private Dictionary<long, PlayerVO> normaPlayerInfo = new Dictionary<long, PlayerVO>();

    /// <summary>
    /// 进入视野的玩家信息
    /// </summary>
    private Dictionary<long, PlayerInfo> EnterPlayerDict = new Dictionary<long, PlayerInfo>();

    /// <summary>
    /// Mirrors the sync message's enter and leave lists, the same way EnterPlayerDict does. Update
    /// does not take entries out of it, and reset does not clear it.
    /// </summary>
    public Dictionary<long, PlayerInfo> CloseToPlayer = new Dictionary<long, PlayerInfo>();


    /// <summary>
    /// Filled on the first GetFlyKicksConfigByName call; while it stays empty, each call tries to
    /// parse again.
    /// </summary>
    private Dictionary<string,int> _flyKicksConfigs = new Dictionary<string, int>();


    /// <summary>
    /// lastMonsterId, lastMonRange and lastIndex remember the last monster area that NearestRange,
    /// RandomMonsterRange and GetMonsterRange chose, so the next pick can avoid or reuse it; reset
    /// clears all three.
    /// </summary>
    private int lastMonsterId = 0;
    private Config.MonRange lastMonRange;
    private int lastIndex = 0;


    /// <summary>
    /// 当前场景数据
    /// </summary>
    private SceneTemplate curMapInfo;

    /// <summary>
    /// Set from the scene's viewPlayerCount on each SCENE_PREPARED, or to 20 when no scene template
    /// is cached.
    /// </summary>
    public static int MaxLimitPlayerCount = 20;

    #endregion

    #region 寻路层相关缓存信息

    /// <summary>
    /// The single auto-attack tick action. staticToAutoAttack creates it, resetScene removes and
    /// nulls it, and OnDispose only takes it off the tick.
    /// </summary>
    private StaticToAutoAttackAction toAutoAttackAction;

    #endregion
    /// <summary>
    /// 地图移动状态
    /// </summary>
    public enum WalkType
    {
        /// <summary>
        /// 原地不动
        /// </summary>
        MOVE_MOTHOD_STOP = 0,
        /// <summary>
        /// 向前走
        /// </summary>
        MOVE_MOTHOD_FORWARD = 1,
        /// <summary>
        /// 击飞移动
        /// </summary>
        MOVE_MOTHOD_SKILL_FLY = 2,
        /// <summary>
        /// 瞬间移动
        /// </summary>
        MOVE_MOTHOD_MOMENT = 3,
        /// <summary>
        /// 拉回移动
        /// </summary>
        MOVE_MOTHOD_RUN_BACK = 4
    }
    #endregion //methods
}
