/*
 * Drives a minimap UI. It loads a small texture for the current scene, converts world positions to
 * grid cells and then to local minimap coordinates, and places pooled markers for the player,
 * portals, monsters, NPCs, team members, ore stones and a navigation path. InitMap must run first:
 * it registers the event handlers, sizes the map from the grid's column and row counts, and starts
 * a half-second UpdatePlayerPos repeat. OnDisable cancels that repeat and removes the handlers.
 * Scene-enter, path-guide and mine-refresh events rebuild parts of the marker set, and Update
 * drags an oversized map within clamped bounds. A short press and release on the map becomes a
 * grid cell through TouchIndex and is sent to the player's navigation agent by MapTouched.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleAI.Steering;
using NetProtocol;
using SimpleAI;
using PrireLin.Managers;
using Config;

public class MyPlaceMap : MonoBehaviour
{

    /// <summary>
    /// Player marker. It is placed once in InitMap, and afterwards it only moves when
    /// ClearPassingNaviPoint snaps it onto a navigation point the player has reached.
    /// </summary>
    public GameObject Me;						//自己

    public PathGridComponent pathGrid;			//网格

    private PlayerAnimationContoller playerAni;

    public UILabel mypos;						//自己的位置

    public BoxCollider mapCollider;             //地图碰撞区域

    /// <summary>
    /// Column and row counts come from MapSceneManager.MapData. The LOCAL sizes are minimap units
    /// per grid cell, and the SCREEN sizes are screen pixels per grid cell, used for touch input.
    /// </summary>
    public UIDragScrollView dragScrollView;             //拖拽
    //列数
    private int TOTALCOLUMN;
    //行数
    private int TOTALROW;
    //小地图每个格子列所占距离
    private float LOCALCOLUMNSIZE;
    //小地图每个格子行所占距离
    private float LOCALROWSIZE;
    //屏幕小地图每个格子列所占距离
    private float SCREENCOLUMNSIZE;
    //屏幕小地图每个格子行所占距离
    private float SCREENROWSIZE;

    /// <summary>
    /// Screen position of this transform, taken as the minimap origin when converting sizes in
    /// CalculateScreenSize.
    /// </summary>
    private Vector3 MAP_SCREEN_POS;         //按照摄像机射线算出来的小地图相对于屏幕坐标

    private string mCurrentMap;             //当前地图名字
    private long mCurrentMapID;             //当前地图编号

    public UIPanel mapContainer;    //裁剪区域

    /// <summary>
    /// Size of the visible minimap area in local units. ChangeMiniMap compares the texture size
    /// with it to decide whether dragging is allowed and how far.
    /// </summary>
    public int naviMaxHeight;
    public int naviMaxWidth;

    /// <summary>
    /// Pooled marker lists. Each entry is returned with Pool.Recycle before its list is cleared.
    /// monpoints holds both monster and NPC markers.
    /// </summary>
    private List<GameObject> tppoints = new List<GameObject>();
    private List<GameObject> monpoints = new List<GameObject>();
    private List<GameObject> stoneNpcs = new List<GameObject>();

    /// <summary>
    /// Matched by index to the list from GetSameMapMemberList. UpdatePlayerPos relies on that order
    /// staying the same between ticks.
    /// </summary>
    private List<GameObject> memberpoints = new List<GameObject>();

    /// <summary>
    /// Maps each member marker to its label, so UpdatePlayerPos can relabel a marker without
    /// searching its children.
    /// </summary>
    private Dictionary<GameObject, UILabel> memberNames = new Dictionary<GameObject, UILabel>();

    private GameObject Player
    {
        get
        {
            return ManagerTemplate<PlayerManager>.instance.playerView;
        }
    }

    public Vector3 nowParentLocalPosition
    {
        get
        {
            return gameObject.transform.parent.transform.localPosition;
        }
    }

    /// <summary>
    /// Handlers and the repeat are set up only in InitMap, so after the component is enabled again,
    /// InitMap has to be called again before the map updates.
    /// </summary>
    void OnDisable()
    {
        this.CancelInvoke();
 
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", _OnSceneEnter);

        EventManager.instance.RemoveEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.START_PATH_GUIDE, _OnGetPathGuideStart);

        EventManager.instance.RemoveEventListener(EventManager.instance, "HERO_DIRECTION_CHANGE", _OnUpdateFocusDirection);

        EventManager.instance.RemoveEventListener(EventManager.instance, "EVENT_LAST_MINE_REFRESH_INFO_UPDATED", _OnMineRefreshInfoUpdated);
    }

    /// <summary>
    /// Last path drawn. InitMap can redraw it, and ClearPassNavPoint reads its final point.
    /// </summary>
    private SimpleAI.Steering.PolylinePathway path = null;

    public void ClearLastPath()
    {
        path = null;
    }

    /// <summary>
    /// Order matters: ChangeMiniMap resizes the texture before the cell sizes are read from it, and
    /// markers are placed only after those sizes exist, since every marker goes through
    /// CalculatePlacePosition.
    /// </summary>
    public void InitMap(SimpleAI.Steering.PolylinePathway lastPath = null)
    {
        path = lastPath;

        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", _OnSceneEnter, false, false);
        EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.START_PATH_GUIDE, _OnGetPathGuideStart, false, false);
        EventManager.instance.AddEventListener(EventManager.instance, "HERO_DIRECTION_CHANGE", _OnUpdateFocusDirection, false, false);
        EventManager.instance.AddEventListener(EventManager.instance, "EVENT_LAST_MINE_REFRESH_INFO_UPDATED", _OnMineRefreshInfoUpdated, false, false);


        // The grid component is found by object name only here; _OnSceneEnter keeps using this
        // reference.
        GameObject go = GameObject.Find("PathGrid");
        pathGrid = go.GetComponent<PathGridComponent>();

        TOTALCOLUMN = MapSceneManager.MapData.column;
        TOTALROW = MapSceneManager.MapData.row;

        //获得主角碰撞高度 以便将导航点放置到合适的高度上
        playerAni = Player.GetComponent<PlayerAnimationContoller>();
        //反射地图切换
        ChangeMiniMap();
        UITexture map = gameObject.GetComponent<UITexture>();
        // Local units per cell. For example, a 512-wide texture over 256 columns gives 2 units per
        // column, so column 10 lands at x = 20.
        LOCALCOLUMNSIZE = map.width / (float)TOTALCOLUMN;
        LOCALROWSIZE = map.height / (float)TOTALROW;

        // A path carried over from before is redrawn once the grid and cell sizes are set.
        // Points already passed, by NavPassIndex, are then removed.
        if (path != null)
        {
            buildPoint(path);
            ClearPassNavPoint();
        }

        InitStaticPoint();
        InitMemberPoint();
        //采矿显示npc
        var curMapCfg = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
        if (curMapCfg != null && curMapCfg.sceneType == ConfigGroup.SCENE_TYPE_MINE)
        {
            InitStoneNpc();
        }

        // Places the player marker once; the repeating call below keeps the coordinate label and
        // team markers current.
        SetPosition(Me, Player.transform.position);
        InvokeRepeating("UpdatePlayerPos", 0, 0.5f);

        // _canDrag and _leftButtomLimitPos are set by ChangeMiniMap above, so the initial offset
        // is only applied to a map larger than the visible area.
        if (_canDrag)
        {
            _InitMapPosition();
        }
        
        
        // Screen cell sizes depend on where the map currently sits, so they are computed after
        // _InitMapPosition has moved it.
        CalculateScreenSize();

    }
    /// <summary>
    /// Offsets the map so the player marker sits at the middle of the visible area, clamped like a
    /// drag. For example, with an area of 400x300 and Me at (500,100): (200,150) - (500,100) =
    /// (-300,50). Then x is raised to the left limit if -300 is below it, and y is cut to 0.
    /// </summary>
    private void _InitMapPosition()
    {
        // Refreshes the player data first; Me's local position is read right after.
        UpdatePlayerPos();
        Vector3 initPos = new Vector3(naviMaxWidth, naviMaxHeight, 0f) / 2f - Me.transform.localPosition;

        if (initPos.x < _leftButtomLimitPos.x)
        {
            initPos.x = _leftButtomLimitPos.x;
        }
        else if (initPos.x > 0)
        {
            initPos.x = 0;
        }

        if (initPos.y < _leftButtomLimitPos.y)
        {
            initPos.y = _leftButtomLimitPos.y;
        }
        else if (initPos.y > 0)
        {
            initPos.y = 0;
        }

        gameObject.transform.localPosition = initPos;
    }

    private void _OnUpdateFocusDirection(params object[] args)
    {
    }

    void _OnSceneEnter(params object[] args)
    {
        // On a scene change portal and ore markers are recycled here. InitStaticPoint then clears and
        // rebuilds monsters, NPCs and members. Ore markers are not rebuilt on this path.
        ClearPoint();

        // Grid size and minimap texture are taken from the new scene, while pathGrid stays the
        // object found in InitMap.
        TOTALCOLUMN = MapSceneManager.MapData.column;
        TOTALROW = MapSceneManager.MapData.row;

        //获得主角碰撞高度 以便将导航点放置到合适的高度上
        playerAni = Player.GetComponent<PlayerAnimationContoller>();
        // Recomputes _canDrag and the drag limits, but the map's current offset is not re-clamped
        // here.
        ChangeMiniMap();
        UITexture map = gameObject.GetComponent<UITexture>();
        LOCALCOLUMNSIZE = map.width / (float)TOTALCOLUMN;
        LOCALROWSIZE = map.height / (float)TOTALROW;

        // This also recycles member markers. If teammates share the new scene, the next
        // UpdatePlayerPos tick sees the count mismatch and calls InitMemberPoint.
        InitStaticPoint();

        CalculateScreenSize();
    }
    /// <summary>
    /// Recycles portal and ore markers and empties both lists, so later rebuilds start from an
    /// empty set.
    /// </summary>
    private void ClearPoint()
    {
        foreach (GameObject monpoint in tppoints)
        {
            Pool.Recycle(monpoint);
        }
        tppoints.Clear();

        foreach (GameObject point in stoneNpcs)
        {
            Pool.Recycle(point);
        }
        stoneNpcs.Clear();
    }

    private GameObject _mapPointEnd;

    /// <summary>
    /// _touchDown is true from a press that hits a MiniMapHitRange collider until the button is
    /// released. Dragging also needs _canDrag.
    /// </summary>
    bool _touchDown = false;
    bool _canDrag = false;
    /// <summary>
    /// Called from Update on a short click over the map. It replaces any existing route with one
    /// from the player to the touched cell.
    /// </summary>
    void MapTouched(params object[] args)
    {
        // Removes the previous path's points and end marker before the new target is shown.
        ClearAllNaviPoint();
        if (_mapPointEnd != null)
        {
            Destroy(_mapPointEnd);
            _mapPointEnd = null;
        }

        //直接获得点击位置相对小地图原点的位置，不使用位置偏移来计算
        //重写小地图的touch事件做了相应的修改
        Vector3 touchOffset = touchPos - _localPosition;
        //将对应的touch位置 画格子，转换成对应的gird的位置
        int idx = TouchIndex(touchOffset);
        // TouchIndex has already moved a blocked touch toward the player, so this node is the one
        // the agent is sent to.
        Vector2 gridPos = pathGrid.PathGrid.GetNode(idx);

        // Touching the player's own cell starts no movement and sends no events. The old route has
        // already been cleared by this point.
        if (gridPos == PlayerManager.heroVO.curGridPos)
        {
            //玩家点击了自己...
            return;
        }
        //重写小地图位置格子转换成对应的地形点
        Vector3 pos = Player.GetComponent<NavigationAgentComponent>().PathTerrain.GetCellCenter(idx);

        ShowMapPointEnd(pos);

        Player.GetComponent<NavigationAgentComponent>().MoveToNode(gridPos, float.MaxValue);           //移动到目标点

        // Both events go out with PathGuideManager as sender: first NAVIGATION_START carrying the
        // node, then MINI_MAP_PATH_GUIDE.
        EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "NAVIGATION_START", gridPos);
        EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "MINI_MAP_PATH_GUIDE");

    }

    /// <summary>
    /// Updates the map name, id and texture for the current scene, then sizes the collider and drag
    /// bounds from the mask's small width and height.
    /// </summary>
    private void ChangeMiniMap()
    {
        mCurrentMap = MapSceneManager.MapData.name;
        mCurrentMapID = MapSceneManager.MapData.id;

        long resId = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().resId;
        // For example, resId 1001 loads the asset named map_1001_small.
        string textureName = "map_" + resId.ToString() + "_small";
        Texture mapTexture = TownModule.loader.GetAsset(textureName, typeof(Texture)) as Texture;
        gameObject.GetComponent<UITexture>().mainTexture = mapTexture;

        int smallHeight = ManagerTemplate<MapSceneManager>.instance.getCurMapMaskInfo().smallHeight;
        int smallWidth = ManagerTemplate<MapSceneManager>.instance.getCurMapMaskInfo().smallWidth;
        gameObject.GetComponent<UITexture>().height = smallHeight;
        gameObject.GetComponent<UITexture>().width = smallWidth;

        mapCollider.size = new Vector3(smallWidth, smallHeight, 3f);
        // Centre at half the size, with integer division, so the collider spans from the transform
        // origin to the far corner. CalculateScreenSize doubles a centre offset on that
        // assumption.
        mapCollider.center = new Vector3(smallWidth / 2, smallHeight / 2, 0f);

        //地图超出显示区域时可拖动的最小位置
        float overWidth = naviMaxWidth - smallWidth;
        float overHeight = naviMaxHeight - smallHeight;
        // Drag limit per axis. For example, a visible width of 400 and a texture width of 600 give
        // -200, so x may range from -200 to 0. An axis that fits gets 0 and cannot move.
        _leftButtomLimitPos = new Vector3(overWidth < 0f ? overWidth : 0f, overHeight < 0f ? overHeight : 0f, 0f);
        _canDrag = smallHeight > naviMaxHeight || smallWidth > naviMaxWidth;
    }

    /// <summary>
    /// Replaces drawn path points with the new path from args[0]. The end marker is moved by
    /// ShowMapPointEnd rather than recreated.
    /// </summary>
    private void _OnGetPathGuideStart(params object[] args)
    {
        ClearAllNaviPoint();
        path = args[0] as SimpleAI.Steering.PolylinePathway;
        buildPoint(path);
    }

    /// <summary>
    /// Screen position of the last press. At release it serves both as the start of the
    /// click-distance check and as the raycast point.
    /// </summary>
    private Vector3 touchPos = Vector3.zero;

    void Update()
    {
        // Mouse axis deltas are scaled by 24 to give the local offset per frame.
        float dragSpeed = 24f;
        if (_touchDown && _canDrag)
        {
            float h = Input.GetAxis("Mouse X") * dragSpeed;
            float v = Input.GetAxis("Mouse Y") * dragSpeed;

            if (h != 0 || v != 0)
            {
                // Clamped to the same bounds as _InitMapPosition: between _leftButtomLimitPos and
                // 0 on each axis.
                Vector3 endPos = gameObject.transform.localPosition + new Vector3(h, v, 0);
                if (endPos.x < _leftButtomLimitPos.x)
                {
                    endPos.x = _leftButtomLimitPos.x;
                }
                else if (endPos.x > 0)
                {
                    endPos.x = 0;
                }

                if (endPos.y < _leftButtomLimitPos.y)
                {
                    endPos.y = _leftButtomLimitPos.y;
                }
                else if (endPos.y > 0)
                {
                    endPos.y = 0;
                }

                gameObject.transform.localPosition = endPos;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            touchPos = Input.mousePosition;
            Ray r = Scene.Instance.uiCamera2D.ScreenPointToRay(touchPos);
            // _UILayerMask is a layer index, so it is shifted into a one-layer mask; only the UI_N
            // layer is tested, up to 100 units.
            RaycastHit[] rch = Physics.RaycastAll(r, 100.0f, 1 << _UILayerMask);
            if (rch != null && rch.Length > 0)
            {
                bool breakLoop = false;
                for (int i = 0; i < rch.Length; ++i)
                {
                    if (null != rch[i].collider && "MiniMapHitRange".Equals(rch[i].collider.gameObject.tag))
                    {
                        breakLoop = true;
                        break;
                    }
                }
                if (breakLoop)
                {
                    _touchDown = true;
                }
            }

            
        }
        else if (Input.GetMouseButtonUp(0))
        {
            _touchDown = false;
            // The map's screen origin is recorded at every release, even when no click follows.
            // TouchIndex measures touch offsets from it.
            _localPosition = Scene.Instance.uiCamera2D.WorldToScreenPoint(gameObject.transform.position);
            //屏幕鼠标位置
            Vector3 mouseDown = Input.mousePosition;
            // A release within 10 screen pixels of the press counts as a click. A longer move is
            // treated as a drag only.
            if (Vector3.Distance(mouseDown, touchPos) <= 10f)
            {

                Ray r = Scene.Instance.uiCamera2D.ScreenPointToRay(touchPos);
                RaycastHit[] rch = Physics.RaycastAll(r, 100.0f, 1 << _UILayerMask);
                if (rch != null && rch.Length > 0)
                {
                    bool breakLoop = false;
                    bool pointHitRange = false;
                    for (int i = 0; i < rch.Length; ++i)
                    {
                        if (null != rch[i].collider)
                        {
                            // A click needs both a MyPlaceMap-tagged and a MiniMapHitRange-tagged
                            // collider under the press point, in any order.
                            if (!breakLoop && "MyPlaceMap".Equals(rch[i].collider.gameObject.tag))
                            {
                                breakLoop = true;
                            }
                            else if (!pointHitRange && "MiniMapHitRange".Equals(rch[i].collider.gameObject.tag))
                            {
                                pointHitRange = true;
                            }
                        }
                    }
                    if (breakLoop)
                    {
                        if (pointHitRange)
                        {
                            MapTouched();
                        }
                    }

                }
            }
        }
    }

    private Vector3 _localPosition = Vector3.zero;
    private Vector3 _leftButtomLimitPos = Vector3.zero;
    /// <summary>
    /// Layer index of UI_N, looked up on each read.
    /// </summary>
    private int _UILayerMask
    {
        get
        {
            return LayerMask.NameToLayer("UI_N");
        }
    }

    /// <summary>
    /// Draws every second path point as a numbered NaviPoint, and the last point becomes the end
    /// marker. For example, with 5 points, point 2 is named 1, point 4 is named 2, and point 5 gets
    /// the end marker. With 6 points, points 2 and 4 are named 1 and 2, and point 6 gets the end
    /// marker.
    /// </summary>
    private void buildPoint(SimpleAI.Steering.PolylinePathway path)
    {
        int lineCount = 0;
        int count = 0;
        Vector3[] p = path.Points;
        int tag = 0;
        if (p != null)
        {
            foreach (Vector3 pos in p)
            {
                count++;
                lineCount++;
                if (count == p.Length)
                {
                    //终点
                    //创建终点
                    ShowMapPointEnd(pos);
                }
                else if (lineCount == 2)
                {
                    //绘制每个点
                    GameObject naviPoint = Pool.Get("UI/Prefab/MapNavi/NaviPoint", gameObject.transform);
                    SetPosition(naviPoint, pos);
                    //添加标签
                    naviPoint.name = (++tag).ToString();
                    lineCount = 0;
                }
            }
            // Removes a point the player is already standing on.
            ClearPassingNaviPoint();
        }
    }

    /// <summary>
    /// Lifts the marker 20 units and ping-pongs it back down to its placed height, with each leg
    /// lasting 0.7 seconds. The existing tween is reused if present.
    /// </summary>
    void AddUpDownTweenPosition(GameObject go)
    {
        int k = 20;
        go.transform.localPosition += new Vector3(0, k, 0);
        TweenPosition tp = go.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = go.AddComponent<TweenPosition>();
        }
        tp.from = go.transform.localPosition;
        tp.to = go.transform.localPosition + new Vector3(0, -k, 0);
        tp.ResetToBeginning();
        tp.PlayForward();
        tp.style = UITweener.Style.PingPong;
        tp.duration = 0.7f;
        tp.enabled = true;
    }

    /// <summary>
    /// Finds the first NaviPoint or NaviPointEnd child within 20 local units of the player's cell
    /// position. It snaps Me onto it, records its number as PlayerManager.NavPassIndex, and
    /// destroys it along with the point numbered one lower. At most one point is handled per call.
    /// </summary>
    void ClearPassingNaviPoint()
    {
        Vector3 placePos = CalculatePlacePosition(Player.transform.position);     //主角当前位置的Cell相对位置点
        foreach (Transform go in gameObject.transform)
        {
            if (go.transform.gameObject.tag == "NaviPoint" ||
                go.transform.gameObject.tag == "NaviPointEnd")
            {
                //靠得很近认为通过了传送点 需要在小地图上面去掉
                float distance = Vector3.Distance(go.localPosition, placePos);
                if (distance < 20)
                {
                    Me.gameObject.transform.position = go.transform.gameObject.transform.position;
                    // Me is shown 15 units below the passed point.
                    Me.gameObject.transform.localPosition += new Vector3(0, -15, 0);
                    try
                    {
                        PlayerManager.NavPassIndex = Int32.Parse(go.transform.gameObject.name);
                        // For example, passing point 4 sets NavPassIndex to 4 and also destroys
                        // point 3 if it still exists. A non-numeric name throws, and the exception
                        // is swallowed, but the point below is still destroyed.
                        Transform t = go.parent.Find((PlayerManager.NavPassIndex - 1).ToString());
                        if (null != t)
                        {
                            Destroy(t.gameObject);
                        }
                    }
                    catch (Exception)
                    { }
                    //清掉通过的导航点
                    Destroy(go.gameObject);
                    break;
                }
            }
        }
    }


    //终点已经消失如果勋章编号存在编号大于显示的那么清除掉所有的导航点
    void ClearPassNavPoint()
    {
        Vector3 passPos = new Vector3(0, 0, 0);
        if (path != null)
        {
            passPos = CalculatePlacePosition(path.Points[path.Points.Length - 1]);     //终点的Cell相对位置点
        }
        else
        {
            return;
        }
        // Destroys every NaviPoint numbered below PlayerManager.NavPassIndex. For example, an
        // index of 3 removes points 1 and 2. The method returns early when there is no path. Names
        // that fail to parse are logged and left in place.
        foreach (Transform go in gameObject.transform)
        {
            if (go.transform.gameObject.tag == "NaviPoint")
            {
                try
                {
                    if (PlayerManager.NavPassIndex > System.Int32.Parse(go.transform.gameObject.name))
                    {
                        Destroy(go.gameObject);
                    }
                }
                catch (Exception)
                {
                    JZLog.Log("delete NaviPoint name : " + go.transform.gameObject.name, string.Empty);
                }
            }
        }
    }
    /// <summary>
    /// 清除小地图上的所有导航点
    /// </summary>
    public void ClearAllNaviPoint()
    {
        // Only NaviPoint children are destroyed; the end marker is kept. Unity defers Destroy
        // until the end of the frame, so the loop over children is not disturbed.
        foreach (Transform go in gameObject.transform)
        {
            if (go.transform.gameObject.tag == "NaviPoint")
            {
                Destroy(go.gameObject);
            }
        }
    }
    /// <summary>
    /// 清除小地图上的所有静态导航
    /// </summary>
    private void ClearAllStaticPoint()
    {
        // Portal, monster, NPC and member markers are recycled; ore markers in stoneNpcs are left
        // alone.
        foreach (GameObject point in tppoints)
        {
            Pool.Recycle(point);
        }
        tppoints.Clear();

        foreach (GameObject point in monpoints)
        {
            Pool.Recycle(point);
        }
        monpoints.Clear();

        foreach (GameObject point in memberpoints)
        {
            Pool.Recycle(point);
        }
        memberpoints.Clear();

        memberNames.Clear();
    }

    /// <summary>
    /// Rebuilds the ore markers from MapFlagManager.lastMineRefreshInfo. If that is null, the old
    /// markers are still recycled and none are added.
    /// </summary>
    private void InitStoneNpc()
    {
        
        foreach (var point in stoneNpcs)
        {
            Pool.Recycle(point);
        }

        stoneNpcs.Clear();

        if (ManagerTemplate<MapFlagManager>.instance.lastMineRefreshInfo != null)
        {
            for (int i = 0; i < ManagerTemplate<MapFlagManager>.instance.lastMineRefreshInfo.Length; i++)
            {
                var stono = ManagerTemplate<MapFlagManager>.instance.lastMineRefreshInfo[i];
                Vector2 mpos;
                mpos.x = stono.pos_x;
                mpos.y = stono.pos_y;

                // pos_x and pos_y are grid column and row, truncated to int, and then converted to
                // a cell position for SetPosition.
                int idx = pathGrid.PathGrid.GetIndex((int)mpos.x, (int)mpos.y);
                Vector3 pos = pathGrid.PathGrid.GetCellPosition(idx);

                GameObject stononpc = Pool.Get("UI/Prefab/MapNavi/MapNaviStone", gameObject.transform);
                SetPosition(stononpc, pos);
                stoneNpcs.Add(stononpc);
                UILabel namelabel = stononpc.GetComponentInChildren<UILabel>();

                namelabel.text = ColorConst.colorString05 + "神秘矿石[-]";

            }
        }
    }

    /// <summary>
    /// Ore markers are refreshed only while the current map's sceneType is a mine scene.
    /// </summary>
    void _OnMineRefreshInfoUpdated(params object[] args)
    {
        var curMapCfg = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
        if (curMapCfg != null && curMapCfg.sceneType == ConfigGroup.SCENE_TYPE_MINE)
        {
            InitStoneNpc();
        }
    }

    /// <summary>
    /// Rebuilds portal, monster and NPC markers for the current scene after recycling all static
    /// markers, including team markers.
    /// </summary>
    void InitStaticPoint()
    {
        ClearAllStaticPoint();


        List<TransferTemplate> tp_list = ManagerTemplate<MapSceneManager>.instance.getCurTransformInfo();

        foreach (TransferTemplate item in tp_list)
        {
            Vector2 gridPos = new Vector2();

            float width = Math.Abs(item.currentRange.lt.x - item.currentRange.rd.x);
            float height = Math.Abs(item.currentRange.lt.y - item.currentRange.rd.y);

            // Marker goes at the middle of the portal range. For example, lt (10,30) and rd
            // (20,10) give width 10 and height 20. The rect starts at (10,10), so x = 15 and y =
            // yMax - 10 = 20, truncated to grid cell (15,20).
            Rect area = new Rect(item.currentRange.lt.x, item.currentRange.rd.y, width, height);
            gridPos.x = area.center.x;
            gridPos.y = area.yMax - height * 0.5f;

            int idx = pathGrid.PathGrid.GetIndex((int)gridPos.x, (int)gridPos.y);
            Vector3 pos = pathGrid.PathGrid.GetCellPosition(idx);

            GameObject tppoint = Pool.Get("UI/Prefab/MapNavi/MapNaviSpot", gameObject.transform);
            SetPosition(tppoint, pos);
            tppoints.Add(tppoint);
            UILabel namelabel = tppoint.GetComponentInChildren<UILabel>();
            namelabel.text = item.sceneName;

        }

        long nowSceneId = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId;
        List<MonData> mon_list = ManagerTemplate<MapSceneManager>.instance.getSceneMonList(nowSceneId);
        foreach (MonData item in mon_list)
        {
            // Only entries with showMinimap equal to 1 get a marker.
            if (item.showMinimap == 1)//可显示怪物
            {
                Vector2 gridPos = new Vector2();

                float width = Math.Abs(item.range.lt.x - item.range.rd.x);
                float height = Math.Abs(item.range.lt.y - item.range.rd.y);

                Rect area = new Rect(item.range.lt.x, item.range.rd.y, width, height);
                gridPos.x = area.center.x;
                gridPos.y = area.yMax - height * 0.5f;

                int idx = pathGrid.PathGrid.GetIndex((int)gridPos.x, (int)gridPos.y);
                Vector3 pos = pathGrid.PathGrid.GetCellPosition(idx);

                GameObject monpoint = Pool.Get("UI/Prefab/MapNavi/MapNaviMonster", gameObject.transform);
                SetPosition(monpoint, pos);
                monpoints.Add(monpoint);

                UILabel namelabel = monpoint.GetComponentInChildren<UILabel>();
                if (namelabel != null)
                {
                    // Label colour depends on entity type: black actors also show their level, and
                    // NPC-type entries and all other types each get their own colour prefix.
                    if (item.type == (int)ConstEnum.EntityType.Entity_BlackActor)
                    {
                        namelabel.text = ColorConst.colorString02 + "Lv." + item.lv + " " + item.name;
                    }
                    else if (item.type == (int)ConstEnum.EntityType.Entity_Npc)
                    {
                        namelabel.text = ColorConst.colorString03 + item.name;
                    }
                    else
                    {
                        namelabel.text = ColorConst.colorString07 + item.name;
                    }
                }
            }
        }
        //显示NPC
        List<MapSceneManager.NPCMapInfo> npclist = ManagerTemplate<MapSceneManager>.instance.getSceneNPClist(nowSceneId);
        // NPC markers are stored in monpoints, so they are recycled together with monsters.
        foreach (MapSceneManager.NPCMapInfo item in npclist)
        {
            Vector2 gridPos = new Vector2();

            gridPos.x = item.position.pos.x;
            gridPos.y = item.position.pos.y;


            int idx = pathGrid.PathGrid.GetIndex((int)gridPos.x, (int)gridPos.y);
            Vector3 pos = pathGrid.PathGrid.GetCellPosition(idx);

            GameObject monpoint = Pool.Get("UI/Prefab/MapNavi/MapNaviNPC", gameObject.transform);
            SetPosition(monpoint, pos);
            monpoints.Add(monpoint);

            UILabel namelabel = monpoint.GetComponentInChildren<UILabel>();
            namelabel.text = "[00ff00]" + item.cfg.npcName;
        }

    }

    /// <summary>
    /// Returns teammates in the current scene other than the player. It returns null instead of an
    /// empty list when there is no party list, only one member, or no match.
    /// </summary>
    private List<PlayerTeamMemberInfo> GetSameMapMemberList()
    {
        List<PlayerTeamMemberInfo> listMembers = ManagerTemplate<PartyManager>.instance.GetListMember();
        if (listMembers == null || listMembers.Count == 1)
        {
            return null;
        }
        List<PlayerTeamMemberInfo> members = new List<PlayerTeamMemberInfo>();
        foreach (PlayerTeamMemberInfo pi in listMembers)
        {
            // Members with state 0 are skipped.
            if (pi.state == 0)
                continue;
            if (pi.scene_id == MapSceneManager.curMapID && pi.id != PlayerManager.me.id)
            {
                members.Add(pi);
            }
        }
        if (members.Count == 0)
        {
            return null;
        }
        return members;
    }

    /// <summary>
    /// Recycles all member markers, then creates one labelled marker per teammate from
    /// GetSameMapMemberList. pi.x and pi.y are grid column and row.
    /// </summary>
    void InitMemberPoint()
    {
        List<PlayerTeamMemberInfo> members = GetSameMapMemberList();
        foreach (GameObject point in memberpoints)
        {
            Pool.Recycle(point);
        }
        memberpoints.Clear();
        memberNames.Clear();
        if (members == null)
        {
            return;
        }
        foreach (PlayerTeamMemberInfo pi in members)
        {
            GameObject monpoint = Pool.Get("UI/Prefab/MapNavi/MapNaviTeam", gameObject.transform);
            SetPosition(monpoint, pathGrid.PathGrid.GetCellPosition(pathGrid.PathGrid.GetIndex(pi.x, pi.y)));
            memberpoints.Add(monpoint);
            UILabel namelabel = monpoint.GetComponentInChildren<UILabel>();
            namelabel.text = "[00ff00]" + pi.name;
            memberNames[monpoint] = namelabel;
        }
    }


    /// <summary>
    /// 更新玩家的位置
    /// </summary>
    void UpdatePlayerPos()
    {
        // Runs every 0.5 seconds. It drops a reached navigation point, refreshes the coordinate
        // label, and keeps team markers in step with the party list.
        if (Player != null)
        {
            ClearPassingNaviPoint();

            ShowPosition(Player.transform.position);
        }
        List<PlayerTeamMemberInfo> members = GetSameMapMemberList();
        if (members != null)
        {
            // A change in count rebuilds all member markers, and positions are updated from the
            // next tick on.
            if (memberpoints.Count != members.Count)
            {
                InitMemberPoint();//成员数量变化刷新
                return;
            }
            for (int i = 0; i < members.Count; i++ )
            {
                var pi = members[i];
                if (pi.id == PlayerManager.me.id)//自己
                {
                    continue;
                }
                // Markers are paired with members by list position, so the member list order must
                // match the order InitMemberPoint used.
                GameObject monpoint = memberpoints[i];
                SetPosition(monpoint, pathGrid.PathGrid.GetCellPosition(pathGrid.PathGrid.GetIndex(pi.x, pi.y)));
                UILabel namelabel = memberNames[monpoint];
                namelabel.text = "[00ff00]" + pi.name;            
            }
        }
        else if (memberpoints.Count > 0)
        {
            // No teammates remain in the scene, so any leftover markers are recycled.
            foreach (GameObject point in memberpoints)
            {
                Pool.Recycle(point);
            }
            memberpoints.Clear();
            memberNames.Clear();
        }
    }

    /// <summary>
    /// Writes the player's grid column and row to the label, for example "(12, 40)". Nothing
    /// changes while pathGrid is null.
    /// </summary>
    void ShowPosition(Vector3 place)
    {
        if (pathGrid != null)
        {
            int idx = pathGrid.PathGrid.GetCellIndex(place);
            float x = pathGrid.PathGrid.GetColumn(idx);
            float y = pathGrid.PathGrid.GetRow(idx);
            mypos.text = "(" + x + ", " + y + ")";
        }
    }

    private void SetPosition(GameObject target, Vector3 place)
    {
        Vector3 pos = CalculatePlacePosition(place);
        // CalculatePlacePosition returns its input unchanged when pathGrid is null. In that case,
        // or when the computed point happens to equal the input, the target is not moved.
        if (pos != place)
        {
            //表示使用了占格子的坐标 而不是原来的点|则不使用自己的计算方式了使用占格内的方式替而换之      
            target.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// World position to minimap local position: cell index, then column and row, each scaled by
    /// the local cell size. For example, column 10 and row 20 with sizes 2 and 2 give (20,40,0).
    /// </summary>
    private Vector3 CalculatePlacePosition(Vector3 place)
    {

        if (pathGrid != null)
        {
            int idx = pathGrid.PathGrid.GetCellIndex(place);
            float x = pathGrid.PathGrid.GetColumn(idx);
            float y = pathGrid.PathGrid.GetRow(idx);
            Vector3 cellPlacePos = new Vector3(x * LOCALCOLUMNSIZE, y * LOCALROWSIZE, 0);
            return cellPlacePos;
        }
        return place;
    }

    /// <summary>
    /// 计算小地图上每个Cell对应屏幕的大小
    /// </summary>
    private void CalculateScreenSize()
    {

        //第一步 获得小地图对应屏幕的起始位置
        MAP_SCREEN_POS = Scene.Instance.uiCamera2D.WorldToScreenPoint(gameObject.transform.position);
        //第二步 获得小地图终点对应屏幕的坐标
        BoxCollider box = gameObject.GetComponent<BoxCollider>();
        //世界坐标
        Vector3 pos = box.transform.TransformPoint(box.center);
        // The collider centre in screen space is half the map's screen extent, given a centre at
        // half size as ChangeMiniMap sets.
        pos = Scene.Instance.uiCamera2D.WorldToScreenPoint(pos);

        Vector3 mapSize = pos - MAP_SCREEN_POS;
        //将坐标转换成屏幕的坐标大小
        float actualWidth = mapSize.x * 2;
        float actualHeight = mapSize.y * 2;

        //第三步 获得2D屏幕坐标对应的原始坐标比率 
        SCREENCOLUMNSIZE = actualWidth / TOTALCOLUMN;
        // For example, an origin at screen (100,50) and a centre at (300,200) give an extent of
        // (400,300). With 200 columns that is 2 pixels per column.
        SCREENROWSIZE = actualHeight / TOTALROW;
    }

    /// <summary>
    /// Turns a screen offset from the map origin into a grid index. For example, an offset of
    /// (50,30) with 2 pixels per cell gives column 25, row 15. A blocked cell is replaced by the
    /// first open cell found stepping back toward the player marker.
    /// </summary>
    private int TouchIndex(Vector3 touchOffset)
    {
        //将小地图触摸点转换成小地图格子坐标
        float x = touchOffset.x;
        float y = touchOffset.y;

        int c = (int)(x / SCREENCOLUMNSIZE);
        int r = (int)(y / SCREENROWSIZE);

        int gridIdx = pathGrid.PathGrid.GetIndex(c, r);

        Vector3 prtPos = Scene.Instance.uiCamera2D.WorldToScreenPoint(Me.transform.position);
        Vector3 right = prtPos - _localPosition;
        // ctPos is the vector from the player marker to the touch point, both in screen pixels
        // relative to the map origin.
        Vector3 ctPos = touchOffset - right;
        Vector3 normallized = Vector3.Normalize(ctPos);

        Vector3 newPos = touchOffset;
        float mag = Vector3.Distance(Vector3.zero, ctPos);
        //触摸点是否可用
        if (pathGrid.PathGrid.IsNodeBlocked(gridIdx))
        {
            // Steps one pixel per iteration toward the player, for at most the touch-to-player
            // distance. If no open cell is found, the last index tried is returned.
            for (int i = 0; i < mag; i++)
            {
                ctPos = ctPos - normallized;
                //从触摸点的触摸方向偏移 固定步长计算
                newPos = right + ctPos;
                c = (int)(newPos.x / SCREENCOLUMNSIZE);
                r = (int)(newPos.y / SCREENROWSIZE);

                gridIdx = pathGrid.PathGrid.GetIndex(c, r);
                if (!pathGrid.PathGrid.IsNodeBlocked(gridIdx))
                {
                    break;
                }
            }
        }
        return gridIdx;
    }

    void ShowMapPointEnd(Vector3 position)
    {
        // Only one end marker exists at a time. A later path or click moves it instead of creating
        // another. The bobbing tween is added when the marker is created and reset when it moves.
        if (_mapPointEnd != null)
        {
            SetPosition(_mapPointEnd, position);   
            AddUpDownTweenPosition(_mapPointEnd);
        }
        else
        {
            // The NaviEND marker is taken from the pool only when none is held, and it is then
            // reused until MapTouched destroys it.
            GameObject naviPoint = Pool.Get("UI/Prefab/MapNavi/NaviEND", gameObject.transform);
            SetPosition(naviPoint, position);
            AddUpDownTweenPosition(naviPoint);
            _mapPointEnd = naviPoint;
        }
    }
}
