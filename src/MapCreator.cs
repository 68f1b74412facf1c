/*
 * Streams a tiled map around the player. A coroutine builds the grid, places the player, sets the
 * camera limits, queues the tiles the view needs and spawns transfer, fire and safe-point objects.
 * Tiles are numbered from 1, row by row (index = col + (row - 1) * imgColumnNum), and each run of
 * four consecutive indexes shares one sprite-collection atlas that is loaded on demand and
 * reference-counted. Each Update, once the player has moved far enough, the visible rectangle is
 * recomputed: new tiles go to a queue that is created nearest-first under a time budget, and tiles
 * no longer needed go to a recycle set drained a few per frame. Atlases whose reference lapses are
 * unloaded at most two per frame, and ResetScene returns every pooled object and unloads all
 * atlases before the next map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;
using NetProtocol;
using System.Linq;
using PrireLin.Managers.Helper;
using PrireLin.Loader;
using PrireLin.Managers;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;
public class MapCreator : MonoBehaviour {

	/// <summary>
	/// Holds the last pooled tile object fetched by CreatMapTile; it is overwritten on every tile
	/// creation.
	/// </summary>
	private GameObject MapTilePrefab;
	private GameObject playerCamera;
	private GameObject map;

    private const int refreshPart = 4;//视口可拉伸的部分
    private const int altasTileCount = 4; //一张精灵集图集标记的块数
    /// <summary>
    /// Fire objects created for the current map, kept so ResetScene can return them to the pool.
    /// </summary>
    private List<GameObject> mapFireViewList = new List<GameObject>();
    /// <summary>
    /// Safe-point objects created for the current map, recycled by ResetScene like the fire list.
    /// </summary>
    private List<GameObject> mapDiamondViewList = new List<GameObject>();
    
    /// <summary>
    /// Size of one tile in map-local units, set by CameraInit as map size divided by column or row
    /// count with integer division; static, so shared by every instance.
    /// </summary>
    public static int tiledWidth;
    public static int tiledHeight;

    /// <summary>
    /// Visible area in map units: the design resolution scaled by the camera's orthographicSize in
    /// CameraInit.
    /// </summary>
    private int viewScrennWidth;
    private int viewScrennHeight;
    /// <summary>
    /// Preload area, also scaled by orthographicSize; half of it is the offset GetViewEdgeIndexs
    /// probes on each side of the view centre.
    /// </summary>
    private int preViewWidth;
    private int preViewHeight;
    /// <summary>
    /// How far the view centre must move on an axis before isRefreshMap asks for a new tile
    /// rectangle; a quarter of the preload margin.
    /// </summary>
    private int XViewRefreshDistince;
    private int YViewRefreshDistince;
    /// <summary>
    /// View centre used at the last refresh; isRefreshMap measures movement against it.
    /// </summary>
    private Vector2 oldViewRectCenterPos = Vector2.zero;
    /// <summary>
    /// Player world position seen at the last refresh check; Vector3.zero marks an uninitialised
    /// map, and Update does nothing while it holds that value.
    /// </summary>
    private Vector3 lastUpdatePosition = Vector3.zero;
    
    private List<int> oldViewRectTiledIndexsList = new List<int>(); //存储视口包含Tile的图块索引

    private List<int> preSetTileMapIndexList = new List<int>();     //要预设渲染的图集集合
    private List<int> preRelieveTileMapIndexList = new List<int>();     //要预设渲染的图集集合
    private List<int> lastPlayerBoundary = new List<int>();         //玩家上一次的位置(视口边上图块索引)
    
    /// <summary>
    /// Row and column of a tile, both starting at 1, as produced by GetIndexRowAndCol.
    /// </summary>
    public struct rowAndCol
    {
        public int row;
        public int col;
    }

    /// <summary>
    /// Minimum and maximum of one axis, used for the camera's world-space clamp range.
    /// </summary>
    public struct RangeValue
    {
        public float minV;
        public float maxV;
    }

    private int blueprintWidth = 1280;      //:从策划处知道策划效果图的分辨率大小
    private int blueprintHeight = 800;
    /// <summary>
    /// Preload size in design pixels, scaled like the blueprint size.
    /// </summary>
    private int preLoadWidth = 1340;
    private int preLoadHeight = 780;
    
    /// <summary>
    /// Set only by createMapProcess once the preview has loaded and cleared by ResetScene; while
    /// false, movement never triggers a refresh, respawn-area tiles are not created, and
    /// GetViewRectTiledIndexs queues the whole rectangle instead of a difference.
    /// </summary>
    private bool mapIsInit = false;
    
    private int totalInitMapTileCount = 0;  //视口Tile图块总数
    private int everyFramTileRenderCount;
    private int everyFramCreateTileCount = 0;//每帧创建Tile的数量
    private int everyFramRecycleTileCount = 0; //每帧回收的Tile数量
    private string maskName;                //地图编号

    /// <summary>
    /// Passed to each AssetsLoaderRef as its unload delay.
    /// </summary>
    private int mapResUnloadInteverTime = 10;  //地图资源卸载延时时间
    private int everyFramClaenResCount = 2;    //每帧清理资源个数

    /// <summary>
    /// Tile indexes waiting to be recycled; GetViewRectTiledIndexs adds tiles that left the view
    /// and removes tiles that came back, and Update drains it a few per frame.
    /// </summary>
    private HashSet<int> delList = new HashSet<int>();          //回收的Tile集合
    /// <summary>
    /// Scratch list of indexes recycled this frame, since delList cannot be modified while it is
    /// being enumerated.
    /// </summary>
    private List<int> delIndexList = new List<int>();           //回收的Tile下标集合

    /// <summary>
    /// Atlas index to the bundle version entry loaded for it; used to find the running loader and
    /// to unload it.
    /// </summary>
    Dictionary<int, PrireLin.Managers.Helper.VersionVO> loaderMap = new Dictionary<int, PrireLin.Managers.Helper.VersionVO>();
    private Dictionary<int, tk2dSpriteCollectionData> tileObjects = new Dictionary<int, tk2dSpriteCollectionData>(); //地图图集预设集合

    private Dictionary<int, AssetsLoaderRef> tileRefCount = new Dictionary<int, AssetsLoaderRef>(); //地图图集资源引用计数

    private List<VersionVO> lastMapRes = new List<VersionVO>(); //切换地图记住上一个地图的资源引用，切换后延迟卸载

    /// <summary>
    /// Tile indexes around the respawn areas, filled by setRelieveMapTile and cleared in
    /// resetTileRes.
    /// </summary>
    private HashSet<int> relieveMapTileIndex = new HashSet<int>();
    /// <summary>
    /// Atlas indexes of those tiles, written alongside relieveMapTileIndex.
    /// </summary>
    private HashSet<int> relieveMapTileResId = new HashSet<int>();
    private int everyFramTileRenderTotalCount = 2;              //每帧渲染的Tile数量
    /// <summary>
    /// Time budget compared against differences of TimeManager.CurServerTime within one Update.
    /// </summary>
    private long everyFramRenderTileTime = 5;              //每帧渲染Tile的时间
    private long everyFramInitRenderTitleTime = 2;              //每帧渲染Tile的时间
    private int everyFramTileRecycleTotalCount = 5;             //每帧回收Tile数量

    /// <summary>
    /// Live tile views keyed by tile index; a key's presence stops duplicate creation and is the
    /// basis for the view difference.
    /// </summary>
    private Dictionary<int, MapTileView> dic_info_mapTiles = new Dictionary<int, MapTileView>();  //缓存的Tile对象

    private RangeValue horiPCRan_wp;        //摄像机在世界坐标系里的范围
    private RangeValue verPCRan_wp;

    private CameraFollow scri_CameraFollow;

    private RawImage m_preMap;

    /// <summary>
    /// Load progress: 0 after Reset, 1 once the preview texture is shown; read by createMapProcess.
    /// </summary>
    private float process = 0.0f;

    void Awake()
    {
        // The map root, main camera and preview image are found by path, so they must exist in the
        // scene before this component wakes.
        map = GameObject.Find(ResConfig.MAP_PATH);
        playerCamera = GameObject.Find(ResConfig.CAMERA_MAIN);
        scri_CameraFollow = playerCamera.GetComponent<CameraFollow>();

        m_preMap = GameObject.Find("/Map Root/PreMap").GetComponent <RawImage>();
    }

    public void Reset()
    {
        // Zeroing lastUpdatePosition makes Update return early until initMap sets it again.
        process = 0;
        lastUpdatePosition = Vector3.zero;
        ResetScene();
    }

    public void CreateMap(MapEnterResp data)
    {
        // The catch reports failures through HttpUtil and the log; steps after the coroutine's
        // first yield run on later frames, outside this try block.
        try
        {
            StartCoroutine(rsynCreateMap(data));
        }
        catch (Exception e)
        {
            HttpUtil.instance.ErrorReport("Map Init Error!!!!! : " + e.Message);
            DaltaVo.LogError("=========caeate map error:" + e.Message + "\n" + e.StackTrace, string.Empty);
        }
    }

    private System.Collections.IEnumerator rsynCreateMap(MapEnterResp data)
    {
        // The grid must exist first, because addMyPlayer converts the entry cell to a position
        // through PathGrid.
        MapSceneManager.MapGridComponent.InitMapGrid();
            
        // Each yield defers the next step to a later frame, spreading the setup cost.
        yield return 1;
           
        addMyPlayer(data);

        yield return 1;

        // Needs the player view placed by addMyPlayer, since the camera and the first tile
        // rectangle are centred on it.
        initMap();

        yield return 1;

        CreatTransform();

        CreatMapFire();

        CreatMapSafePoint();

        // Clearing the changing-scene flag last is what lets Update start streaming tiles.
        MapSceneManager.SetChangingScene(false);
    }
    
    
    private void addMyPlayer(MapEnterResp enterData)
    {
        GameObject prefab = ManagerTemplate<PlayerManager>.instance.playerView;
        
        GameObject layer = ManagerTemplate<MapSceneManager>.instance.PlayerLayer;

        NGUITools.AddChild(layer, prefab, false);
        // The player view is placed at the centre of the entry cell sent by the server.
        prefab.transform.position = MapSceneManager.PathGrid.GetCellCenter(enterData.pos_x, enterData.pos_y);
        PlayerVO vo = ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO;
        Vector2 gridPos = new Vector2(enterData.pos_x, enterData.pos_y);
        // Both the target and the current grid cell are set to the entry cell, so they match on
        // arrival.
        ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO.toGridPos = gridPos;
        vo.curGridPos = gridPos;
        ManagerTemplate<MapAvatarManager>.instance.addAvatarData(ManagerTemplate<PlayerManager>.instance.avatarData);
        // Init runs while isInitPlayer is false.
        if (!isInitPlayer)
        {
            ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView.Init();
        }
        prefab.SetActive(true);
        // Snaps the camera to the player so the later boundary test in initMap sees the final
        // camera position.
        scri_CameraFollow.ResetPosition(prefab.transform, false);

    }

    void Update()
    {
        // Nothing streams while a scene change is in progress, before initMap has run, or while
        // the hero or avatar data is missing.
        if (MapSceneManager.IsChangingScene)
        {
           return;
        }
      
        if (lastUpdatePosition == Vector3.zero)
        {
            return;
        }

        if (PlayerManager.heroVO == null)
        {
            return;
        }

        if (ManagerTemplate<PlayerManager>.instance.avatarData == null)
        {
            return;
        }

        // A refresh is only considered when the player actually moved since the last check and the
        // map has finished its first load.
        if (mapIsInit && ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView.transform.position != lastUpdatePosition)//??gent.stop不能当成本地的判断依据！！！
        {
           lastUpdatePosition = ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView.transform.position;
           Updating_Method();
        }


        // Recycles at most everyFramTileRecycleTotalCount tiles per frame; the break comes after
        // the counted tile, so with the limit of 5 exactly five go.
        if (delList.Count > 0)
        {
            foreach (int index in delList)
            {
                DeleteOldViewRectMap(index);
                delIndexList.Add(index);
                ++everyFramRecycleTileCount;
                if (everyFramRecycleTileCount >= everyFramTileRecycleTotalCount)
                {
                      break;
                }
            }
            // Processed keys are removed after the loop because the set cannot change while it is
            // being enumerated.
            everyFramRecycleTileCount = 0;
            for (int i = 0; i < delIndexList.Count; i++)
            {
                delList.Remove(delIndexList[i]);
            }
            delIndexList.Clear();
        }

        // One start time is shared by both creation loops, so time spent on the view queue also
        // counts against the respawn-area budget.
        long beginTime = ManagerTemplate<TimeManager>.instance.CurServerTime();
        if (preSetTileMapIndexList.Count > 0)
        {
            // Consumes from the end, where sortRenderIndexs placed the nearest tiles; one tile is
            // always created before the budget check, so at least one appears per frame.
            for (int i = preSetTileMapIndexList.Count - 1; i >= 0; i--)
            {
                CreatMapTile(preSetTileMapIndexList[i], i, true);
                preSetTileMapIndexList.RemoveAt(i);

                if (ManagerTemplate<TimeManager>.instance.CurServerTime() - beginTime >= everyFramRenderTileTime)
                {
                    break;
                }
            }
        }

        // Respawn-area tiles are created only after the first load, with a smaller budget measured
        // from the same start time.
        if (mapIsInit && preRelieveTileMapIndexList.Count > 0)
        {
            for (int i = preRelieveTileMapIndexList.Count - 1; i >= 0; i--)
            {
                CreatMapTile(preRelieveTileMapIndexList[i], i, true);
                preRelieveTileMapIndexList.RemoveAt(i);

                if (ManagerTemplate<TimeManager>.instance.CurServerTime() - beginTime >= everyFramInitRenderTitleTime)
                {
                    break;
                }
            }
        }

        everyFramCreateTileCount = 0;

        // Runs every frame, even when no tiles changed, so lapsed atlases keep being unloaded.
        this.cleanTileRes();
    }

    private void ResetScene()
    {
        // Every tile, fire, safe-point and transfer object goes back to the pool before the
        // tracking collections are cleared.
        foreach (var item in dic_info_mapTiles.Values)
        {
            item.recycle();
        }

        foreach(GameObject fire in mapFireViewList)
        {
            Pool.Recycle(fire);
        }

        foreach (GameObject fire in mapDiamondViewList)
        {
            Pool.Recycle(fire);
        }

        // Transfer objects are not kept in a list, so they are found as children of the map root.
        MapTransferView[] trans = map.GetComponentsInChildren<MapTransferView>();

        foreach (MapTransferView tran in trans)
        {
            Pool.Recycle(tran.gameObject);
        }
 
        oldViewRectTiledIndexsList.Clear();
        preRelieveTileMapIndexList.Clear();
        preSetTileMapIndexList.Clear();
        dic_info_mapTiles.Clear();
        mapFireViewList.Clear();
        mapDiamondViewList.Clear();
        // Unloads every atlas bundle at once instead of waiting for reference counts to lapse.
        this.resetTileRes();
        
        // With the flag cleared, the next map's first rectangle is queued in full rather than
        // diffed.
        mapIsInit = false;
        totalInitMapTileCount = 0; 
        everyFramCreateTileCount = 0; 
        everyFramRecycleTileCount = 0;

        delList.Clear();
        delIndexList.Clear();
        lastPlayerBoundary.Clear();
    }

    /// <summary>
    /// 重置图集资源引用记数、资源
    /// </summary>
    private void resetTileRes()
    {
        // Counts and cached collections are dropped before the loaders are unloaded; after this no
        // atlas is reused across maps.
        tileRefCount.Clear();
        tileObjects.Clear();

        relieveMapTileResId.Clear();
        relieveMapTileIndex.Clear();

        foreach (var item in loaderMap)
        {
            AssetsLoader.Unload(item.Value.id, true);
        }

        loaderMap.Clear();
    }

    /// <summary>
    /// 是否到达了边界点
    /// </summary>
    /// <returns></returns>
    private bool isBoundary()
    {
        bool isBoundary = false;

        // Exact float comparison: true only when the camera sits precisely on one of the clamp
        // limits CameraFollow holds, which happens when it has been pinned at a map edge.
        if (scri_CameraFollow.maxXAndY.x == playerCamera.transform.position.x ||
            playerCamera.transform.position.y == scri_CameraFollow.maxXAndY.y ||
            scri_CameraFollow.minXAndY.x == playerCamera.transform.position.x ||
            playerCamera.transform.position.y == scri_CameraFollow.minXAndY.y)
        {
            isBoundary = true;
        }

        return isBoundary;
    }

    private void InitPreMap()
    {
        // The preview starts fully transparent; it only becomes visible once its texture is
        // available.
        m_preMap.CrossFadeAlpha(0F, 0F, true);

        long mapResId = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().resId;
        string name = "map_" + mapResId + "_small";
        
        // If the texture is already cached it is used at once; otherwise LoadMiniMapComplated is
        // called when loading finishes.
        Texture texture = ManagerTemplate<AniResManager>.instance.GetTexture(name, name, LoadMiniMapComplated);

        if (null != texture)
        {
            m_preMap.texture = texture;
            m_preMap.CrossFadeAlpha(1F, 0.0F, true);
            process = 1;
        }

        Config.MapMaskBase map = ManagerTemplate<MapSceneManager>.instance.getCurMapMaskInfo();
        // The preview is sized from the map's mask dimensions; for example a width of 2720 gives
        // 2720 * 1.5 / 250 * 166 = 2709.12.
        float width = map.width * 1.5F / 250 * 166;
        float height = map.height * 1.5F / 250 * 167;

        m_preMap.rectTransform.sizeDelta = new Vector2(width, height);
    }

    /// <summary>
    /// Callback for the preview texture; it fetches the texture again without a further callback
    /// and marks progress complete.
    /// </summary>
    private void LoadMiniMapComplated()
    {
        long mapResId = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().resId;
        string name = "map_" + mapResId + "_small";

        Texture texture = ManagerTemplate<AniResManager>.instance.GetTexture(name, name, null);

        if (null != texture)
        {
            m_preMap.texture = texture;
            m_preMap.CrossFadeAlpha(1F, 0.0F, true);
            process = 1;
        }
    }

    private void initMap()
    {
        InitPreMap();

        // Camera limits must be set before the boundary test and the tile lookups below, which
        // depend on them.
        CameraInit();//先让摄象机设置后，得到玩家和地图边界的世界坐标系的数据
        this.maskName = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().resId.ToString();
        scri_CameraFollow.ResetPosition(ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView.transform, false);
        
        Vector2 curPos = Vector2.zero;
        // When the camera is pinned at an edge it is the camera position, not the player's, that
        // defines which tiles are visible.
        if(isBoundary() == true)
        {
            curPos = GetPlayerCameraMapPos(playerCamera.transform.position);
        }
        else
        {
            curPos = GetPlayerCameraMapPos(ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView.transform.position);
        }

        // Recording the player position here is what allows Update to start running its refresh
        // checks.
        lastUpdatePosition = ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView.transform.position;
        oldViewRectCenterPos = curPos;

        int curPosIndex = this.GetTiledIndex(curPos);//获得当前玩家所在那一块地图Tile的下标
        List<int> viewEdgeIndexs = this.GetViewEdgeIndexs(curPosIndex, curPos);//获取视口上下左右的图块预设索引

        // Besides returning the rectangle, this call replaces preSetTileMapIndexList with the
        // sorted tiles to create; since mapIsInit is still false, the whole rectangle is queued.
        oldViewRectTiledIndexsList = GetViewRectTiledIndexs(curPosIndex, viewEdgeIndexs);//获取当前显示视口区域包含的图块索引

        lastPlayerBoundary = viewEdgeIndexs;

        // Number of tiles queued for the first view.
        totalInitMapTileCount = preSetTileMapIndexList.Count;
    }

    /// <summary>
    /// Adds the tiles a camera would see around each respawn area to a separate creation queue,
    /// skipping tiles already in the current view. Once created they share the normal tile cache,
    /// so a later refresh that leaves them out queues them for recycling like any other tile.
    /// </summary>
    public void initRelieveMapTile()
    {
        getReliveMapTile();

        foreach (var index in relieveMapTileIndex)
        {
            if (!oldViewRectTiledIndexsList.Contains(index))
            {
                preRelieveTileMapIndexList.Add(index);
            }
        }
    }

    private void getReliveMapTile()
    {
        SceneTemplate curSceneInfo = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
        List<Config.Range> rList = curSceneInfo.releavePositions;
 
        bool isWar = false;
        // Battle-type scenes pick respawn areas by the current battle state; other scene types use
        // only the first configured area and log nothing if none exists.
        switch (curSceneInfo.sceneType)
        {
            case MapType.countryCrossBattle:
                if (ManagerTemplate<CrossServiceBattleManager>.instance.nBattleStateResp == null)
                {
                    isWar = false;
                }
                else
                {
                    isWar = ManagerTemplate<CrossServiceBattleManager>.instance.nBattleStateResp.is_open == 1 ? true : false;
                }
                setRelieveMapTileByScene(rList, isWar);
                break;
            case MapType.dungeonskmzh:
                bool isStarting = false;
                if (ManagerTemplate<DungeonsManager>.instance.pkSceneStageResp == null)
                {
                    isStarting = false;
                }
                else
                {
                    isStarting = ManagerTemplate<DungeonsManager>.instance.pkSceneStageResp.stage == 1 ? true : false;
                }
                setRelieveMapTileByScene(rList, isStarting);
                break;

            case MapType.guildManorWar:
                setRelieveMapTileByScene(rList, ManagerTemplate<GuildManager>.instance.IsManorWarStart);
                break;
            case MapType.campWar:
                setRelieveMapTileByScene(rList, ManagerTemplate<CampWarManager>.instance.CanJoinWar());
                break;
            default:
                if (rList != null && rList.Count >= 1)
                {
                    setRelieveMapTile(rList[0]);
                }
                break;
        }
    }

    private void setRelieveMapTileByScene(List<Config.Range> releaves, bool isWar)
    {
        // During a battle the second and third configured areas are used; otherwise the first one.
        // A list that is too short is logged and reported, and no tiles are added.
        if (isWar)
        {
            if (releaves != null && releaves.Count >= 3)
            {
                setRelieveMapTile(releaves[1]);
                setRelieveMapTile(releaves[2]);
            }
            else
            {
                DaltaVo.LogError("==============init relieve map tile error --- config map relieve range error in war time --- relieve range count error", string.Empty);
                HttpUtil.ReportError("==============init relieve map tile error --- config map relieve range error in war time --- relieve range count error");
            }
        }
        else
        {
            if (releaves != null && releaves.Count >= 1)
            {
                setRelieveMapTile(releaves[0]);
            }
            else
            {
                DaltaVo.LogError("==============init relieve map tile error --- config map relieve range error --- relieve range count error", string.Empty);
                HttpUtil.ReportError("==============init relieve map tile error --- config map relieve range error --- relieve range count error");
            }
        } 
    }

    private void setRelieveMapTile(Config.Range range)
    {
        if (range != null)
        {
            // Each of the four corners of the area is treated as a camera centre, and all tiles
            // that view would need are collected.
            setRelieveMapTile(getTileByPos(range.lt.x, range.lt.y));
            setRelieveMapTile(getTileByPos(range.lt.x, range.rd.y));
            setRelieveMapTile(getTileByPos(range.rd.x, range.rd.y));
            setRelieveMapTile(getTileByPos(range.rd.x, range.lt.y));
        }
        else
        {
            DaltaVo.LogError("==============init relieve map tile error --- config relieve range is null", string.Empty);
            HttpUtil.ReportError("==============init relieve map tile error --- config relieve range is null");
        }
    }

    private void setRelieveMapTile(List<int> indexs)
    {
        for(int i = 0; i < indexs.Count; i++)
        {
            relieveMapTileIndex.Add(indexs[i]);
            // Each tile's atlas index is recorded as well, using the same four-tiles-per-atlas
            // grouping as getCollectionIndex.
            relieveMapTileResId.Add(getCollectionIndex(indexs[i]));
        }
    }

    private List<int> getTileByPos(int x,int y)
    {
        // Grid node to world position to map-local position, then the full view rectangle around
        // that point.
        Vector2 curPos = GetPlayerCameraMapPos(MapSceneManager.PathGrid.GetPathNodePos(x, y));
        return getRenderTileIndex(curPos);
    }

    /// <summary>
    /// Passing true keeps GetViewRectTiledIndexs from touching the creation queue or the recycle
    /// set, so probing respawn areas does not disturb the current view.
    /// </summary>
    private List<int> getRenderTileIndex(Vector2 playerCameraLP)
    {
        int curPosIndex = this.GetTiledIndex(playerCameraLP);//获得当前玩家所在那一块地图Tile的下标
        List<int> viewEdgeIndexs = this.GetViewEdgeIndexs(curPosIndex, playerCameraLP);//获取视口上下左右的图块预设索引
        return GetViewRectTiledIndexs(curPosIndex, viewEdgeIndexs,true);//获取当前显示视口区域包含的图块索引
    }

    /// <summary>
    /// 初始化屏幕相关
    /// </summary>
    private void CameraInit()
    {
        // Sizes are in map units and scale with zoom; with orthographicSize 1 the view is 1280x800
        // and the preload area 1340x780.
        viewScrennWidth = (int)(blueprintWidth * playerCamera.camera.orthographicSize);
        viewScrennHeight = (int)(blueprintHeight * playerCamera.camera.orthographicSize);

        preViewWidth = (int)(preLoadWidth * playerCamera.camera.orthographicSize);
        preViewHeight = (int)(preLoadHeight * playerCamera.camera.orthographicSize);

        // With orthographicSize 1 the horizontal threshold is (1340 - 1280) / 4 = 15 units.
        XViewRefreshDistince = (preViewWidth - viewScrennWidth) / refreshPart;
        YViewRefreshDistince = (preViewHeight - viewScrennHeight) / refreshPart;

        // Integer division; a map 2720 wide with 8 columns gives tiles 340 wide.
        tiledWidth = MapSceneManager.MapData.width / MapSceneManager.MapData.imgColumnNum;
        tiledHeight = MapSceneManager.MapData.height / MapSceneManager.MapData.imgRowNum;

        // Map-local y grows downward as negative values, so the camera centre may range from half
        // a view in from the top-left to half a view in from the bottom-right. Example: a
        // 2720x2040 map at orthographicSize 1 gives min (640, -400) and max (2080, -1640).
        Vector3 min = new Vector3(0 + viewScrennWidth / 2, 0 - viewScrennHeight / 2, playerCamera.transform.position.z);
        Vector3 max = new Vector3(tiledWidth * MapSceneManager.MapData.imgColumnNum - viewScrennWidth / 2, -(tiledHeight * MapSceneManager.MapData.imgRowNum - viewScrennHeight / 2), playerCamera.transform.position.z);
        ResetCamera(min, max);//设置摄像机的世界坐标范围、设置跟随的对象

    }

    //设置摄像机的世界坐标范围、设置跟随的对象
    private void ResetCamera(Vector3 mapPos_lt, Vector3 mapPos_rb)
    {
        // Converts the map-local corners to world space so they can be compared with camera and
        // player positions.
        Vector3 worldPos_lt = map.transform.TransformPoint(mapPos_lt);
        Vector3 worldPos_rb = map.transform.TransformPoint(mapPos_rb);

        horiPCRan_wp.minV = worldPos_lt.x;
        horiPCRan_wp.maxV = worldPos_rb.x;

        // The bottom-right corner has the lower world y, so it supplies the vertical minimum.
        verPCRan_wp.minV = worldPos_rb.y;
        verPCRan_wp.maxV = worldPos_lt.y;

        CameraFollow pc_follow = playerCamera.GetComponent<CameraFollow>();
        pc_follow.maxXAndY = new Vector2(horiPCRan_wp.maxV, verPCRan_wp.maxV);
        pc_follow.minXAndY = new Vector2(horiPCRan_wp.minV, verPCRan_wp.minV);
    }

    /// <summary>
    /// 得到世界坐标对应在地图局部空间的坐标
    /// </summary>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    private Vector2 GetPlayerCameraMapPos(Vector3 worldPos) {

        Vector2 playerCameraMapPos = Vector2.zero ;
        // Only x and y are kept; depth is dropped.
        Vector3 mapPos = map.transform.InverseTransformPoint(worldPos);
        playerCameraMapPos = new Vector2(mapPos.x, mapPos.y);
        return playerCameraMapPos;
    }
    
    /// <summary>
    /// Ceiling division for non-negative input: 500 with size 340 gives 2, 680 gives 2, and 0 gives
    /// 0.
    /// </summary>
    private int getInt(int x,int size)
    {
        int y = x % size;
        int i = x / size;

        if (y != 0)
        {
            i = i + 1;
        }
        return i;
    }

    //获取该地图点在第几块图集中
    private int GetTiledIndex(Vector2 curPos)
    {
        int index = 0;
        // Only the map quadrant (x >= 0, y <= 0) maps to a tile; any other point returns 0, which
        // callers treat as outside the map.
        if (curPos.x >= 0 && curPos.y <= 0)
        {
            int col = 0;
            // Points past the right or bottom edge clamp to the last column or row instead of
            // returning 0.
            if (curPos.x < tiledWidth * MapSceneManager.MapData.imgColumnNum)
            {
                col = getInt((int)curPos.x, tiledWidth);
            }
            else
            {
                col = MapSceneManager.MapData.imgColumnNum;
            }

            int row = 0;
            if (curPos.y > -tiledHeight * MapSceneManager.MapData.imgRowNum)
            {
                row = getInt((int)-curPos.y, tiledHeight);
            }
            else
            {
                row = MapSceneManager.MapData.imgRowNum;
            }

            // Example with 8 columns and 340-unit tiles: x = 500, y = -400 gives column 2, row 2
            // and index 2 + 1 * 8 = 10.
            index = col + (row - 1) * MapSceneManager.MapData.imgColumnNum;
        }

        return index;
    }

    /// <summary>
    /// 在战斗场景里小地图获取的图块
    /// </summary>
    public int GetTiledIndex(Vector2 pos, Config.MapMaskBase mapData)
    {
        // Unlike the private overload, this uses floor plus one and derives the tile size from the
        // given mask data instead of the static sizes. Example: width 2720, 8 columns, x = 500
        // gives column 1 + 1 = 2.
        int index = 0;
        if (mapData != null && pos.x >= 0 && pos.y <= 0)
        {
            int tiledWidth = mapData.width / mapData.imgColumnNum;
            int tiledHeight = mapData.height / mapData.imgRowNum;
            int col = 0;
            if (pos.x < mapData.width)
            {
                col = (int)(pos.x / tiledWidth) + 1;
            }
            else
            {
                col = mapData.imgColumnNum;
            }

            int row = 0;
            if (pos.y > -mapData.height)
            {
                row = (int)(-pos.y / tiledHeight) + 1;
            }
            else
            {
                row = mapData.imgRowNum;
            }            

            index = col + (row - 1) * mapData.imgColumnNum;
        }

        return index;
    }

    /// <summary>
    /// 获取当前玩家点上下左右视口预设的图块索引
    /// </summary>
    private List<int> GetViewEdgeIndexs(int curPosIndex, Vector2 curPos)
    {

        // Returns four tile indexes in the order left, right, top, bottom; 0 in a slot means the
        // view does not extend past the current tile on that side.
        rowAndCol curRC;
        curRC = new rowAndCol();
        curRC = GetIndexRowAndCol(curPosIndex, MapSceneManager.MapData.imgRowNum, MapSceneManager.MapData.imgColumnNum);

        List<int> viewEdgeIndexs = new List<int>() { };

        int left = 0;
        //视口向左偏移 获取预设图块索引
        Vector2 leftCurPos = new Vector2(curPos.x - (preViewWidth / 2), curPos.y);
        int indexLeft = GetTiledIndex(leftCurPos);
        
        // An index from the probe counts only if it lies further left in the index order; the same
        // tile gives 0.
        if (indexLeft != 0)
        {
            if (indexLeft < curPosIndex) 
            {
                left = indexLeft;
            }
        }
        else
        {
            // The probe fell off the map, so the first tile of the current row is used; for tile
            // 11 in column 3 of an 8-column map this is 11 - 2 = 9.
            int offestLeftIndex = curPosIndex - (curRC.col - 1);
            if (curPosIndex > offestLeftIndex)
            {
                left = offestLeftIndex;
            }
        }
        viewEdgeIndexs.Add(left);

        int right = 0;
        //视口向右偏移
        Vector2 rightCurPos = new Vector2(curPos.x + (preViewWidth / 2), curPos.y);
        int indexRight = GetTiledIndex(rightCurPos);
        if (indexRight != 0)
        {
            if (indexRight > curPosIndex) 
            {
                right = indexRight;
            }
        }
        else
        {
            // Fallback to the last tile of the current row, for example 11 + (8 - 3) = 16.
            int offestRightIndex = curPosIndex + (MapSceneManager.MapData.imgColumnNum - curRC.col);
            if (curPosIndex < offestRightIndex) {
                right = offestRightIndex;
            }
        }
        viewEdgeIndexs.Add(right);

        int top = 0;
        //视口向上偏移
        Vector2 topCurPos = new Vector2(curPos.x, curPos.y + (preViewHeight / 2));
        int indexTop = this.GetTiledIndex(topCurPos);
        if (indexTop != 0)
        {
            if (indexTop < curPosIndex)
            {
                top = indexTop;  
            }
        }
        else
        {
            // Fallback to the tile in row 1 of the same column, for example 11 - (2 - 1) * 8 = 3.
            int offestTopIndex = curPosIndex - (curRC.row - 1) * MapSceneManager.MapData.imgColumnNum;
            if (curPosIndex > offestTopIndex)
            {
                top = offestTopIndex;
            }
        }
        viewEdgeIndexs.Add(top);

        int bottom = 0;
        Vector2 bottomCurPos = new Vector2(curPos.x, curPos.y - (preViewHeight / 2));
        int indexBottom = this.GetTiledIndex(bottomCurPos);
        if (indexBottom != 0)
        {
            if (indexBottom > curPosIndex)
            {
                bottom = indexBottom;
            }
        }
        else
        {
            // Fallback to the tile in the last row of the same column.
            int offestBottomIndex = curPosIndex + (MapSceneManager.MapData.imgRowNum - curRC.row) * MapSceneManager.MapData.imgColumnNum;
            if (curPosIndex < offestBottomIndex) {
                bottom = offestBottomIndex;
            }
        }
        viewEdgeIndexs.Add(bottom);

        // Example for tile 11 (row 2, column 3) of an 8-column map whose probes land one tile away
        // on each side: [10, 12, 3, 19].
        return viewEdgeIndexs;
    }

    //返回矩阵四个范围内包含的预设图块索引
    private List<int> GetViewRectTiledIndexs(int curPosIndex, List<int> viewEdgeIndexs,bool isInitRelieve = false)
    {
          
        // Expects the four-slot list from GetViewEdgeIndexs; indexes in the same row are
        // consecutive, so horizontal spans are built by adding or subtracting 1.
        int[] indexCollection = viewEdgeIndexs.ToArray();

        HashSet<int> viewRectTiledIndexs = new HashSet<int>();

        // The current row comes first, spanning from the left edge tile to the right edge tile.
        if (indexCollection[0] == 0 && indexCollection[1] == 0)
        {
            viewRectTiledIndexs.Add(curPosIndex);
        }
        else if (indexCollection[0] == 0 && indexCollection[1] != 0)
        {
            viewRectTiledIndexs.Add(curPosIndex);
            int count = indexCollection[1] - curPosIndex;
            for (int i = 0; i < count; i++)
            {
                viewRectTiledIndexs.Add(curPosIndex + ((i + 1) * 1));
            }
        }
        else if (indexCollection[0] != 0 && indexCollection[1] == 0)
        {
            viewRectTiledIndexs.Add(curPosIndex);
            int count = curPosIndex - indexCollection[0];
            for (int i = 0; i < count; i++)
            {
                viewRectTiledIndexs.Add(curPosIndex - ((i + 1) * 1));
            }
        }
        else
        {
            viewRectTiledIndexs.Add(curPosIndex);
            int count1 = curPosIndex - indexCollection[0];
            for (int i = 0; i < count1; i++)
            {
                viewRectTiledIndexs.Add(curPosIndex - ((i + 1) * 1));
            }
            int count2 = indexCollection[1] - curPosIndex;
            for (int i = 0; i < count2; i++)
            {
                viewRectTiledIndexs.Add(curPosIndex + ((i + 1) * 1));
            }
        }

        // Rows above: starting from the top edge tile, one row per step down towards the current
        // row, excluding it, each widened by the same left and right counts.
        if (indexCollection[2] != 0)
        {

            // Example with edges [10, 12, 3, 19] around tile 11: (11 - 3) / 8 = 1 row above,
            // giving tiles 3, 2 and 4.
            int num = (curPosIndex - indexCollection[2]) / MapSceneManager.MapData.imgColumnNum;
            int foreachIndex;
            for (int i = 0; i < num; i++)
            {
                //向上循环
                foreachIndex = indexCollection[2] + (i * MapSceneManager.MapData.imgColumnNum);
                viewRectTiledIndexs.Add(foreachIndex);
                if (indexCollection[0] == 0)
                {

                    if (indexCollection[1] != 0)
                    {
                        int count2 = indexCollection[1] - curPosIndex;
                        for (int j = 0; j < count2; j++)
                        {
                            viewRectTiledIndexs.Add(foreachIndex + ((j + 1) * 1));
                        }
                    }
                }
                else
                {
                    int count1 = curPosIndex - indexCollection[0];
                    for (int j = 0; j < count1; j++)
                    {
                        viewRectTiledIndexs.Add(foreachIndex - ((j + 1) * 1));
                    }
                    int count2 = indexCollection[1] - curPosIndex;
                    for (int j = 0; j < count2; j++)
                    {
                        viewRectTiledIndexs.Add(foreachIndex + ((j + 1) * 1));
                    }
                }
            }
        }

        // Rows below, walking up from the bottom edge tile; in the same example this adds 19, 18
        // and 20, nine tiles in all.
        if (indexCollection[3] != 0)
        {
            int num = (indexCollection[3] - curPosIndex) / MapSceneManager.MapData.imgColumnNum;
            int foreachIndex;
            for (int i = 0; i < num; i++)
            {
                foreachIndex = indexCollection[3] - (i * MapSceneManager.MapData.imgColumnNum);
                viewRectTiledIndexs.Add(foreachIndex);
                if (indexCollection[0] == 0)
                {

                    if (indexCollection[1] != 0)
                    {
                        int count2 = indexCollection[1] - curPosIndex;
                        for (int j = 0; j < count2; j++)
                        {
                            viewRectTiledIndexs.Add(foreachIndex + ((j + 1) * 1));
                        }
                    }

                }
                else
                {
                    int count1 = curPosIndex - indexCollection[0];
                    for (int j = 0; j < count1; j++)
                    {
                        viewRectTiledIndexs.Add(foreachIndex - ((j + 1) * 1));
                    }
                    int count2 = indexCollection[1] - curPosIndex;
                    for (int j = 0; j < count2; j++)
                    {
                        viewRectTiledIndexs.Add(foreachIndex + ((j + 1) * 1));
                    }
                }
            }
        }

        List<int> drawList = new List<int>();
        //differenceSet差集，获取需要加载的新图块索引和需要删除的旧的图块索引

        if (!isInitRelieve && mapIsInit)
        {
          // After the first load only tiles without a live view are queued, and any tile back in
          // view is taken out of the pending recycle set.
          foreach (var item in viewRectTiledIndexs)
          {
              if (!dic_info_mapTiles.ContainsKey(item))
              {
                  drawList.Add(item);
              }
              if (delList.Contains(item))
              {
                  delList.Remove(item);
              }
          }

          // Live tiles outside the new rectangle are queued for recycling rather than removed at
          // once.
          foreach (KeyValuePair<int, MapTileView> item in dic_info_mapTiles)
          {
              if (!viewRectTiledIndexs.Contains(item.Key))
              {
                  delList.Add(item.Key);
              }
          }
      }
      else
      {
          // Before the first load, or when probing respawn areas, the whole rectangle is returned.
          drawList = viewRectTiledIndexs.ToList<int>();
      }

        // The sorted list replaces the pending creation queue, so tiles queued for an older view
        // that are not in this result are dropped.
        if (!isInitRelieve)
        {
            sortRenderIndexs(curPosIndex, drawList);

            preSetTileMapIndexList = drawList;
        }

    
        return drawList.ToList<int>();

    }

    /// <summary>
    /// Gap-based exchange sort that orders tiles farthest-first by grid distance from the current
    /// tile, because Update creates tiles from the end of the list.
    /// </summary>
    private void sortRenderIndexs(int curPosIndex,List<int> list)
    {
        int row = MapSceneManager.MapData.imgRowNum;
        int col = MapSceneManager.MapData.imgColumnNum;

        rowAndCol curRowCol = GetIndexRowAndCol(curPosIndex, row, col);

        int count = list.Count;

        for (int gap = count / 2; gap > 0; gap = gap / 2)
            for (int i = gap; i < count; i++)
            {
                for (int j = i - gap; j >= 0; j = j - gap)
                {
                    rowAndCol rowCol1 = GetIndexRowAndCol(list[j], row, col);
                    int distance1 = getPlayerDistance(curRowCol, rowCol1);

                    rowAndCol rowCol2 = GetIndexRowAndCol(list[j + gap], row, col);
                    int distance2 = getPlayerDistance(curRowCol, rowCol2);

                    if (distance1 < distance2)
                    {
                        int temp = list[j];
                        list[j] = list[j + gap];
                        list[j + gap] = temp;
                    }
                }
            }
    }

    /// <summary>
    /// Manhattan distance in rows and columns; the first two branches are special cases of the
    /// third. Example: (2,3) to (1,4) gives 1 + 1 = 2.
    /// </summary>
    private int getPlayerDistance(rowAndCol rowCol1,rowAndCol rowCol2)
    {
        int distance = 0;

        if (rowCol1.row == rowCol2.row)
        {
            distance = Mathf.Abs(rowCol1.col - rowCol2.col);
        }
        else if (rowCol1.col == rowCol2.col)
        {
            distance = Mathf.Abs(rowCol2.row - rowCol1.row);
        }
        else
        {
            distance = Mathf.Abs(rowCol2.row - rowCol1.row) + Mathf.Abs(rowCol1.col - rowCol2.col);
        }

        return distance;
    }

    //获取图块摆放的位置
    private Vector2 GetTiledLocalPosByIndex(int indexNum ,float width, float height)
    {
        Vector2 pos_ls = Vector2.zero;

        rowAndCol r_c;
        r_c = new rowAndCol();
        r_c = GetIndexRowAndCol(indexNum, MapSceneManager.MapData.imgRowNum, MapSceneManager.MapData.imgColumnNum);

        // Column steps are 339 units and row steps 340, with a first-column offset of 340 when the
        // width is 512 and 170 otherwise; column 3 with other widths lands at 170 + 2 * 339 = 848.
        float offset_x = (width == 512 ? 340 : 340 / 2);
        float offset_y = 0;
        pos_ls.x = offset_x + (r_c.col - 1) * 340 - (r_c.col-1) * 1;
        pos_ls.y = offset_y - (r_c.row - 1) * 340;

        return pos_ls;

    }

    /// <summary>
    /// Inverse of the index formula: index 16 with 8 columns is row 2, column 8; index 17 is row 3,
    /// column 1.
    /// </summary>
    private rowAndCol GetIndexRowAndCol(int indexNum,int totalRow,int totalCol)
    {
        rowAndCol r_c;
        r_c = new rowAndCol();

       
        int row = 0;
        if (indexNum%totalCol != 0)
        {
            row = indexNum / totalCol + 1;
        }
        else
        {
            row = indexNum / totalCol;
        }
        int col = 0;
        col = indexNum - ((row - 1) * totalCol);

        r_c.row = row;
        r_c.col = col;

        return r_c;

    }

    /// <summary>
    /// Checked by addMyPlayer before initialising the player view.
    /// </summary>
    private bool isInitPlayer = false;

    /// <summary>
    /// 更新地图数据
    /// </summary>
    private void Updating_Method(bool isForce = false)
    {

        Vector3 targetPos = ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView.transform.position ;
        Vector2 curPos = GetPlayerCameraMapPos(targetPos);
        // When the player's world x reaches or passes the camera's horizontal clamp limits, the
        // camera's own x is used, so the tile view follows the camera that stopped at the edge.
        if (scri_CameraFollow.maxXAndY.x <= targetPos.x || scri_CameraFollow.minXAndY.x >= targetPos.x)    //仍在边界外
        {
            Vector2 curPlayCameraPos = GetPlayerCameraMapPos(playerCamera.transform.position);
            curPos.x = curPlayCameraPos.x;
        }
        // When this test holds, the view centre's y is taken from the camera position instead of
        // the player's.
        if(scri_CameraFollow.maxXAndY.y >= targetPos.y || scri_CameraFollow.minXAndY.y <= targetPos.y)
        {
            curPos.y = GetPlayerCameraMapPos(playerCamera.transform.position).y;
        }
        // A forced call skips the distance threshold; the centre is stored only after an actual
        // flush.
        if (isForce || isRefreshMap(curPos))//还不够距离不用更新
        {
            FlushMapForm(curPos);
            oldViewRectCenterPos = curPos;
        }

    }

    /// <summary>
    /// True when the centre has moved at least the per-axis threshold from the last refresh on
    /// either axis.
    /// </summary>
    private bool isRefreshMap(Vector2 playerCameraLP)
    {
        if (Mathf.Abs(playerCameraLP.x - oldViewRectCenterPos.x) >= XViewRefreshDistince)//:玩家的位置与视口中间点的距离
        {
            return true;
        }
        if (Mathf.Abs(playerCameraLP.y - oldViewRectCenterPos.y) >= YViewRefreshDistince)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 根据当前位置刷新地图
    /// </summary>
    private void FlushMapForm(Vector2 curPos)
    {
        // Computes the edges for the new centre first; if all four match the last ones, the tile
        // rectangle is unchanged and nothing is queued.
        int curIndex = this.GetTiledIndex(curPos);
        List<int> viewRectTiledIndexsList = new List<int>();
        List<int> viewEdgeIndexs = this.GetViewEdgeIndexs(curIndex, curPos);

        // An empty boundary list, as left by ResetScene, RestCamera or setCameraToPlayer, skips
        // the comparison and always flushes.
        if (lastPlayerBoundary.Count > 0)
        {
            bool isChange = false;
            for (int i = 0; i < lastPlayerBoundary.Count; i++)
            {
                if (lastPlayerBoundary[i] != viewEdgeIndexs[i])
                {
                    isChange = true;
                    break;
                }
            }
            if (!isChange)//移动在视口内
            {
                return;
            }
        }

        lastPlayerBoundary = viewEdgeIndexs;
        // This call also replaces the creation queue and updates the recycle set.
        viewRectTiledIndexsList = this.GetViewRectTiledIndexs(curIndex, viewEdgeIndexs);    //获取刷新地图的矩阵区域
        oldViewRectTiledIndexsList = viewRectTiledIndexsList;//存储
    }

    /// <summary>
    /// Unloads atlases whose reference holder reports isUnload.
    /// </summary>
    private void cleanTileRes()
    {
        List<int> updateRes = new List<int>();

        int count = 0;

        foreach (KeyValuePair<int, AssetsLoaderRef> info in tileRefCount)
        {
            // Atlases whose loader is still running are kept and checked again on later frames.
            if (info.Value.isUnload())
            {
                if (loaderMap.ContainsKey(info.Key))
                {
                    AssetsLoader temp = AssetsLoader.Get(loaderMap[info.Key].id);

                    // At most everyFramClaenResCount bundles are unloaded per frame; the cap
                    // applies only to this branch.
                    if (temp != null && temp.isLoadComplete)
                    {
                        tileObjects.Remove(info.Key);
                        AssetsLoader.Unload(loaderMap[info.Key].id, true);
                        loaderMap.Remove(info.Key);
                        updateRes.Add(info.Key);
                        if ((++count) >= everyFramClaenResCount)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // With no loader recorded, only the cached collection and the count entry are
                    // dropped.
                    tileObjects.Remove(info.Key);
                    updateRes.Add(info.Key);
                }
            }
        }

        // Entries are removed after the loop because the dictionary cannot change while it is
        // being enumerated.
        for (int i = 0; i < updateRes.Count; i++)
        {
            tileRefCount.Remove(updateRes[i]);
        }
    }

    /// <summary>
    /// 创建当前视口所包含的小图块
    /// </summary>
    private void createMapTile(List<int> CurViewRectTiledIndexsList)
    {
        // Creates every listed tile without a live view in one call, with no per-frame budget.
        for (int i = 0; i < CurViewRectTiledIndexsList.Count; i++)
        {
            if (!dic_info_mapTiles.ContainsKey(CurViewRectTiledIndexsList[i]))  //判断是否已经创建过图块
            {

                CreatMapTile(CurViewRectTiledIndexsList[i], i);
            }
        }
    }

    private void tileCallBack(AssetsLoader loader,string name ,int key, MapTileView tileView)
    {
        loader.GetObjectAsync(name + "_collection", (UnityEngine.Object obj) =>
        {
            // A missing object ends the callback silently, leaving the tile without a sprite
            // collection.
            if (obj == null)
            {
                return;
            }

            GameObject tilemap = obj as GameObject;
            tk2dSpriteCollectionData collection = tilemap.GetComponent<tk2dSpriteCollectionData>();

            // The collection is cached per atlas so later tiles of the same atlas skip the
            // asynchronous fetch.
            if (tileObjects.ContainsKey(key))
            {
                tileObjects[key] = collection;
            }
            else
            {
                tileObjects.Add(key, collection);
            }

            // A missing component is reported, but the null collection is still cached and handed
            // to the view.
            if (collection == null)
            {
                HttpUtil.ReportError("MapCreator can't load assets : ' " + name +" ' make sure assets exist!");
            }

            tileView.setTileMap(collection);

        });

    }

    private void loadTileRes(string name,int key,MapTileView tileView)
    {
        // Names absent from the version config are skipped, and nothing is loaded for that tile.
        if (VersionManager.instance.versionConfig.ContainsKey(name))
        {
            VersionVO mapTileRes = VersionManager.instance.versionConfig[name];
            AssetsLoader loader = AssetsLoader.Load(mapTileRes, (ld) =>
            {
                tileCallBack(ld, name, key, tileView);
            }, (ld) => {
                DaltaVo.LogError("loader error==="+name,string.Empty);
                HttpUtil.ReportError("loader map error===map:" + maskName + ", tile:" + name);
            }, true);

            // Only the first version entry per atlas is recorded; cleanTileRes and resetTileRes
            // use it to unload.
            if (!loaderMap.ContainsKey(key))
            {
              
                loaderMap.Add(key, mapTileRes);
            }
        }
    }

    /// <summary>
    /// Adds one reference to the tile's atlas and supplies its sprite collection: from the cache if
    /// present, from a finished loader, or by starting a load.
    /// </summary>
    public void setTileRes(int collectionIndex, MapTileView tileView)
    {
        if (tileRefCount.ContainsKey(collectionIndex))
        {
            tileRefCount[collectionIndex].increase();

        }
        else
        {
            AssetsLoaderRef are = new AssetsLoaderRef(collectionIndex.ToString(), mapResUnloadInteverTime);
            are.increase();
            tileRefCount.Add(collectionIndex, are);
        }

        
        // A cached collection is applied immediately, with no loading.
        if (tileObjects.ContainsKey(collectionIndex))
        {
            tileView.setTileMap(tileObjects[collectionIndex]);
        }
        else
        {
            int resId = collectionIndex;
            // Bundle names combine the map id and the atlas index, for example atlas 3 of map 1001
            // is "map_1001_3".
            string name = "map_" + maskName + "_" + resId;

        
            // A recorded loader that is still running starts a new load request with its own
            // callback.
            if (loaderMap.ContainsKey(resId))
            {
                AssetsLoader loader = AssetsLoader.Get(loaderMap[resId].id);
              
                if (loader != null && loader.isLoadComplete)
                {
                    tileCallBack(loader, name, resId, tileView);
                }
                else
                {
                    loadTileRes(name, resId, tileView);
                }
            }
            else
            {
                loadTileRes(name, resId, tileView);
            }

        }
    }

    private void CreatMapTile(int index, int delayFrame, bool isCreateMap = false)
    {
        // Existing tiles are skipped, so repeated queue entries are harmless.
        if (dic_info_mapTiles.ContainsKey(index))
        {
            return;
        }
        string curIndex;
        // Indexes below 10 are zero-padded to two digits: 7 gives "07", 12 stays "12".
        if (index >= 10)
        {
            curIndex = string.Empty + index;
        }
        else
        {
            curIndex = "0" + index;
        }
        string iconName = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().resId + "_" + curIndex;
        // The tile object comes from the pool under the map root and is then added as a child of
        // the map through NGUITools.
        MapTilePrefab = Pool.Get(ResConfig.MAP_TILE_VIEW, map.transform);
        GameObject obj = NGUITools.AddChild(map, MapTilePrefab, false);
        MapTileView view = obj.GetComponent<MapTileView>();
        view.ShowTexture(iconName, index);
        view.name = index.ToString();
        obj.transform.localScale = new Vector3(66.5f, 67f, 1f);
        // The tile is registered before its atlas is requested, so the reference count always
        // matches a live view.
        dic_info_mapTiles.Add(index, view);
        setTileRes(getCollectionIndex(index), view);

    }

    /// <summary>
    /// Four consecutive tiles share one atlas, using ceiling division: tiles 1 to 4 give 1, tile 6
    /// gives 6 / 4 + 1 = 2, tile 8 gives 2.
    /// </summary>
    public int getCollectionIndex(int index)
    {
        int j = index % altasTileCount; //一张图集有4张图
        int collectionIndex = index / altasTileCount;
        if (j != 0) {
           collectionIndex += 1;
        }

        return collectionIndex;
    }

    /// <summary>
    /// Returns the view to the pool and releases one reference on its atlas; the bundle itself is
    /// freed later by cleanTileRes once the reference reports isUnload.
    /// </summary>
    private void DeleteOldViewRectMap(int key)
    {
        if (dic_info_mapTiles.ContainsKey(key))
        {
            dic_info_mapTiles[key].recycle();
            dic_info_mapTiles.Remove(key);
            SubTileRefCount(key);
        }
    }

    /// <summary>
    /// Public counterpart of the release step in DeleteOldViewRectMap; indexes whose atlas has no
    /// count entry are ignored.
    /// </summary>
    public void SubTileRefCount(int index)
    {
        int collectionIndex = getCollectionIndex(index);

        if (tileRefCount.ContainsKey(collectionIndex))
        {
            tileRefCount[collectionIndex].reduce();
        }
    }

    /// <summary>
    /// Recomputes view sizes, thresholds and camera limits from the camera's current
    /// orthographicSize, recentres the camera and forces a full refresh.
    /// </summary>
    public void RestCamera()
    {
        CameraInit();
        scri_CameraFollow.ResetPosition(ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView.transform, false);

        lastPlayerBoundary.Clear();
        Updating_Method(true);
    }

    /// <summary>
    /// Recentres the camera on the player and forces a refresh without recomputing sizes or limits.
    /// </summary>
    public void setCameraToPlayer()
    {
        scri_CameraFollow.ResetPosition(ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView.transform, false);
        lastPlayerBoundary.Clear();
        Updating_Method(true);
    }

    /// <summary>
    /// 传送点生成
    /// </summary>
    private void CreatTransform()
    {
        List<TransferTemplate> transList = ManagerTemplate<MapSceneManager>.instance.getCurTransformInfo();

        foreach (TransferTemplate value in transList)
        {
            GameObject o = Pool.Get(ResConfig.TPL_MAP_TRANS_VIEW, map.transform);
            GameObject obj = NGUITools.AddChild(map, o, false);
            obj.GetComponent<MapTransferView>().SetData(value.transferId);
            Rect rect = ManagerTemplate<MapSceneManager>.instance.getCurMapTransferRect(value.transferId);
            // Each transfer object is placed at the path node given by the absolute xMin and yMax
            // of its configured rectangle.
            Vector3 v3 = MapSceneManager.PathGrid.GetPathNodePos(Mathf.Abs((int)rect.xMin),Mathf.Abs((int)rect.yMax));
            obj.transform.position = new Vector3(v3.x,v3.y,0);
        }
    }

    private void CreatMapFire()
    {
        // One fire object is placed at the path node of each non-zero entry, with the array
        // position used as the linear node index.
        byte[] arry = MapSceneManager.MapData.edge;

        for (int i = 0; i < arry.Length; i++)
        {
            if (arry[i] != 0)
            {
                GameObject o = Pool.Get(ResConfig.TPL_MAP_FIRE_VIEW, map.transform);

                GameObject obj = NGUITools.AddChild(map, o, false);
                Vector3 v3 = MapSceneManager.PathGrid.GetPathNodePos(i);
                obj.transform.position = new Vector3(v3.x,v3.y,0);
                obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                mapFireViewList.Add(obj);
            }
        }
    }

    private void CreatMapSafePoint()
    {
        // Same placement as CreatMapFire, driven by the safe-point array.
        byte[] safePoints = MapSceneManager.MapData.safept;

        for (int i = 0; i < safePoints.Length; i++)
        {
            if (safePoints[i] != 0)
            {
                GameObject o = Pool.Get(ResConfig.TPL_MAP_DIAMOND_VIEW, map.transform);

                GameObject obj = NGUITools.AddChild(map, o, false);
                Vector3 v3 = MapSceneManager.PathGrid.GetPathNodePos(i);
                obj.transform.position = new Vector3(v3.x, v3.y, 0);
                obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                mapDiamondViewList.Add(obj);
            }
        }
    }

    /// <summary>
    /// Polled by callers; the first call after the preview is shown sets mapIsInit, which switches
    /// tile streaming to incremental mode.
    /// </summary>
    public float createMapProcess()
    {
        if (process == 1.0f)
        {
            mapIsInit = true;
        }

        return process;
    }
}
