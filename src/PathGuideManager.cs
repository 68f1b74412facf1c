/*
 * Steers the hero across scenes and to positions on the current map. GuideTo runs a breadth-first
 * search over transfer links between scenes, turns it into an ordered list of transfer hops in
 * finalPath, and walks to the first hop. Each SCENE_INITED event then pops the next hop until the
 * list runs out. MoveToPosition registers for ARRIVED_POSITION, and once no path is pending
 * ProcessGuidePropose hands the arrival to task, camp-war, chest or NPC handling. A separate
 * world-map flag keeps a target scene id across scene loads, and user input clears it. Static
 * helpers turn configured transfer and monster corner pairs into bounds and rectangles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using PrireLin.Managers;

public class PathGuideManager : ManagerTemplate<PathGuideManager> {
    public const string GUIDE_ACCEPT_TASK = TaskNotes.GUIDE_ACCEPT_TASK;
    public const string GUIDE_CONTINUE_TASK = TaskNotes.GUIDE_CONTINUE_TASK;
    public const string GUIDE_REWARD_TASK = TaskNotes.GUIDE_REWARD_TASK;
    public const string MINI_MAP_PATH_GUIDE = GameEvent.MINI_MAP_PATH_GUIDE;

    /// <summary>
    /// Transfer config table, cached in OnInit; GetTranferInfo searches it and, through that, so do
    /// every transfer lookup and FindScene.
    /// </summary>
    Config.TransferTbl TransferTpl;

    /// <summary>
    /// Set by SetWorldGuideFlag and cleared by any USER_INPUT or MINI_MAP_PATH_GUIDE event through
    /// OnUseInput.
    /// </summary>
    bool _isWorldGuide;  //是否是世界地图的路径寻求
    /// <summary>
    /// Zero means no world-map target. OnPlayerEnteredScene tests this before it stops guiding.
    /// </summary>
    int _worldGuideTargetSceneId; //世界地图中，已经在路上，但尚未进入的目标场景 id

	protected override void OnInit(){
		// Holds the dispose order of this manager among the others, so CancelPathGuide in
		// OnDispose runs in a fixed place in the teardown.
		SetDisposeOrder(101);
        TransferTpl = ConfigDataManage.getInstance().TransferTbl;
		EventManager.instance.AddEventListener(EventManager.instance, GameEvent.SCENE_INITED, OnPlayerEnteredScene);
		EventManager.instance.AddEventListener(PathGuideManager.instance, "MINI_MAP_PATH_GUIDE", OnUseInput);	
        EventManager.instance.AddEventListener(EventManager.instance, "USER_INPUT", OnUseInput);
    }

    void OnUseInput(params object[] args) {
        ResetWorldGuideFlag();
    }

	protected override void OnDispose(){
        CancelPathGuide();
		EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.SCENE_INITED, OnPlayerEnteredScene);
		EventManager.instance.RemoveEventListener(PathGuideManager.instance, "MINI_MAP_PATH_GUIDE", OnUseInput);	
        EventManager.instance.RemoveEventListener(EventManager.instance, "USER_INPUT", OnUseInput);	
    }

    void UserInputCancelPathGuide(params object[] args) {
        CancelPathGuide();
    }

    /// <summary>
    /// Search state for FindScene, rebuilt on each GuideTo. scenePathList is the queue of nodes
    /// still to expand, findedPathList holds nodes already expanded plus the node that reaches the
    /// goal, and finalPath holds the remaining transfer hops, or null when no scene route is
    /// active.
    /// </summary>
    List<SceneNode> scenePathList;
    List<SceneNode> findedPathList;
    List<SceneNode> finalPath;//最终路径
    public bool IsGuiding(){
        return finalPath != null;
    }

    public void CancelPathGuide() {
        // Unhooks arrival handling so a later arrival event does not trigger ProcessGuidePropose
        // after a cancel.
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.ARRIVED_POSITION, OnArrivedPosition);//停止路径寻找
        finalPath = null;
        NpcManager.instance.ResetFindNpc();
        CampWarManager.instance.ResetFindPlayer();
        TaskManager.instance.curSuggestHanguUpSceneId = 0;
    }

    public void SetWorldGuideFlag(int targetSceneId) {
        _worldGuideTargetSceneId = targetSceneId;
        _isWorldGuide = true;
    }
    public void ResetWorldGuideFlag() {
        _worldGuideTargetSceneId = 0;
        _isWorldGuide = false;
    }
    public bool IsWorldGuide() {
        return _isWorldGuide;
    }

    public int GetWorldGuideTargetSceneId() {
        return _worldGuideTargetSceneId;
    }
    
    //处理到达目的地的后续事宜
    void ProcessGuidePropose(){
        // Unregisters first and clears finalPath, so arrival handling runs at most once per
        // registered move, and so IsGuiding is already false while the handlers below run.
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.ARRIVED_POSITION, OnArrivedPosition);//停止路径寻找

        finalPath = null;

        FightManager.instance.OnArrivedPosition();

        // Chooses one follow-up by priority: an active task wins, then camp-war player search,
        // then chest search, then NPC search. If none of them holds, STOP_PATH_GUIDE is
        // dispatched.
        if(TaskManager.instance.IsInTask()){
            if(NpcManager.instance.IsFindNpc()){
                NpcManager.instance.FaceToNpc();
            }
            TaskManager.instance.OnArrivedPosition();
        }else if(CampWarManager.instance.IsFindPlayer()){
            CampWarManager.instance.OnArrivedPosition();
        }else if (MapChestManager.instance.IsFindChest()) {
            MapChestManager.instance.OnArrivedPosition();
        } else if(NpcManager.instance.IsFindNpc()){
            NpcManager.instance.OnArrivedPosition();
        }else{
            EventManager.instance.DispatchEvent(this, GameEvent.STOP_PATH_GUIDE);
        }
    }

    void OnArrivedPosition(params object[] args){
        // While hops remain, an arrival only means the hero reached a transfer gate. The scene
        // change is left to OnPlayerEnteredScene.
        if (finalPath != null) {
            JZLog.LogError("OnArrivedPosition  Count:" + finalPath.Count, "PathFind");
        }
        
        if (finalPath == null) {
            //剩余路径数为 0：表示已经走完所有的路径点
            ProcessGuidePropose();
        }
    }

    void OnPlayerEnteredScene(params object[] args){
        // An empty, non-null list means the last transfer was just used and the target scene is
        // loaded. The route ends here, and a pending world-map target keeps the code going into
        // the branch below.
        if (finalPath != null && finalPath.Count == 0) {
            //已走完所有传送门，进入目标场景
            finalPath = null;
            if (_worldGuideTargetSceneId == 0) {
                return;
            }
        }
        if (finalPath != null) {  //按传送门进入下个场景
            //目前发现已经到达传送门，并且已经传送完成，进入新的场景
            if(finalPath.Count > 0){
                //取得下一个场景节点
                SceneNode sceneNode = finalPath[0]; 
                // Removed before moving so the next SCENE_INITED picks up the hop after this one.
                // Example: after the first hop of [(1→2,t10),(2→3,t20)] is taken, this pops
                // (2→3,t20) and walks to gate t20.
                finalPath.RemoveAt(0);
                GuideToTransfer(sceneNode.transferID);
            }
        }
        else if (_worldGuideTargetSceneId != 0) {//世界地图路径寻求
            //进入了世界地图的中途场景id，如果此场景id与目标id一致，则停止路径寻找
            if(_worldGuideTargetSceneId == MapSceneManager.curMapID) {
                ResetWorldGuideFlag();
                return;
            }
            // Still on the way: the world map works out the next leg toward the stored target.
            WorldMapPanel.WorldGuideHandle(_worldGuideTargetSceneId);
        }
        else {
            ResetWorldGuideFlag();
            EventManager.instance.DispatchEvent(this, GameEvent.STOP_PATH_GUIDE);
        }
    }

    void GuideToTransfer(int transferID){
        // Walks to the centre of the gate's rectangle on the current map. The float centre is
        // truncated to whole grid coordinates.
        Vector2 v2 = ManagerTemplate<MapSceneManager>.instance.getCurMapTransferRect(transferID).center;
        MoveToPosition((int)v2.x, (int)v2.y);
    }

    //移动路径寻求
    public void MoveToPosition(int posx, int posy, bool onArrived = true) {
        // Pass false to move without any arrival follow-up. With true, the listener is added again
        // on each call, and the handler removes it on arrival or cancel.
        if (onArrived) {
            EventManager.instance.AddEventListener(EventManager.instance, GameEvent.ARRIVED_POSITION, OnArrivedPosition);
        }
        PlayerManager.instance.MoveToPosition(posx, posy);
    }

    public void GuideTo(int toSceneId, Action callBack = null){
        // Scene id 0 is treated as "no destination": it only clears the world-map flag.
        if (toSceneId == 0) {
            ResetWorldGuideFlag();
            return;
        }
        // A different target drops any world-map target still stored. The same id keeps it, so
        // world-map legs can call this again.
        if (toSceneId != _worldGuideTargetSceneId) {
            ResetWorldGuideFlag();
        }

        int curSceneId = (int)MapSceneManager.curMapID;
        scenePathList = new List<SceneNode>();
        findedPathList = new List<SceneNode>();
        // Returns toSceneId on success and 0 on failure. On success the last entry of
        // findedPathList is the node whose transfer enters toSceneId.
        int finalSceneID = FindScene(curSceneId, toSceneId);
        if(finalSceneID == 0){
            //找不到目的地因此取消寻路
            JZLog.LogError("----------------finalSceneID----no  path---------" + finalSceneID + "toSceneID:" +  toSceneId, "PathFind");
            // On failure a caller-supplied callback replaces the default "no_path" tip.
            if (callBack == null) {
                TipsManager.ShowOTTip("no_path");
            } else {
                callBack();
            }
            return;
        }

        finalPath = new List<SceneNode>();
        // The route is rebuilt backwards from the goal node. Example with scene 1→2 via t10 and
        // 2→3 via t20, going from 1 to 3: findedPathList is [(1,2,t10),(2,3,t20)], CreatePath
        // inserts (1,2,t10) in front, and finalPath becomes [(1,2,t10),(2,3,t20)]. The first hop
        // is then taken at once.
        SceneNode node = findedPathList[findedPathList.Count - 1];
        finalPath.Add(node);
        // With a single expanded node the goal is one transfer away, so nothing needs to be
        // prepended.
        if(findedPathList.Count > 1){
            CreatePath(node, curSceneId, toSceneId);
        }
        SceneNode node2 = finalPath[0];
        finalPath.RemoveAt(0);        
        GuideToTransfer(node2.transferID);             
    }

    /// <summary>
    /// Walks parent links: it finds the expanded node whose destination is nextNode's source scene
    /// and prepends it. It recurses until it reaches a node whose source is the start scene. The
    /// return value is always 1 and GuideTo does not use it.
    /// </summary>
    int CreatePath(SceneNode nextNode, int startSceneId, int toSceneId){
        SceneNode pathNode = findedPathList.Find(e=>e.curSceneID == nextNode.parentSceneID);
        finalPath.Insert(0, pathNode);
        if(pathNode.parentSceneID != startSceneId){
            pathNode.logger();
            return CreatePath(pathNode, startSceneId, toSceneId);
        }
        JZLog.LogError("----------CreatePath End-------------", "PathFind");
        return 1;
    }
    /// <summary>
    /// Each recursion of FindScene counts one call. The counter is a field, so every exit path sets
    /// it back to zero for the next search. Hitting 100 ends the search as "no path".
    /// </summary>
    const int MAX_FIND_TIMES = 100;
    int maxFindTimes = 0;
    int FindScene(int curSceneId, int toSceneId){
        //防止死循环
        if(maxFindTimes == MAX_FIND_TIMES){
            maxFindTimes = 0;
            return 0;
        }
        maxFindTimes ++;
        // elem is the list of transfer ids placed in the scene. A target scene id of 0 marks a
        // transfer with no usable destination, and the loop skips it.
        List<int> idList = ManagerTemplate<MapSceneManager>.instance.getMapInfo(curSceneId).elem;
        foreach(int id in idList){
            int sceneId = GetTransferTargetSceneId(id);
            // The goal is tested as soon as a transfer is seen, before it is queued. The first
            // matching transfer of the scene being expanded is taken.
            if(sceneId == toSceneId){
                //相等表示找到目的地
                maxFindTimes = 0;
                SceneNode node = new SceneNode(curSceneId, sceneId, id);
                findedPathList.Add(node);
                return toSceneId;
            }else{
                if(sceneId == 0){
                    continue;
                }
                SceneNode node = new SceneNode(curSceneId, sceneId, id);
                // Scenes already expanded or already waiting in the frontier are skipped; the cap
                // above still guards against runaway searches.
                if(isInPathSceneList(node) || findedPathList.Exists(e => e.curSceneID == sceneId) || scenePathList.Exists(e => e.curSceneID == sceneId)){
                    continue;
                }
                scenePathList.Add(node);
            }            
        }
        // The front of the queue is dequeued, recorded as expanded, and its destination becomes
        // the next scene to scan. Together these give breadth-first order, so hop count is kept
        // low.
        if(scenePathList.Count > 0){
            //如果没找到目的地，则继续从当前场景id扫描一遍，什么时候找不到路了，则返回0
            curSceneId = scenePathList[0].curSceneID;
            findedPathList.Add(scenePathList[0]);
            scenePathList.RemoveAt(0);
            return FindScene(curSceneId, toSceneId);
        }
        maxFindTimes = 0;
        return 0;
    }
    bool isInPathSceneList(SceneNode node){
        foreach(SceneNode sceneNode in scenePathList){
            if(sceneNode.EqualsValue(node)){
                return true;
            }
        }
        return false;
    }

    //检查是否在某传送门传送区域内
    public bool IsInTransferArea() {
        // The hero counts as inside a gate when its grid position lies within the bounds of any
        // gate on the current map. Both edges are inclusive.
        List<int> idList = ManagerTemplate<MapSceneManager>.instance.getMapInfo(MapSceneManager.curMapID).elem;
        foreach (int id in idList) {
            Config.TransferTemplate tranferInfo = GetTranferInfo(id);
            Config.Range range = tranferInfo.currentRange;
            float minPosx, minPosy, maxPosx, maxPosy;
            GetRange(range, out minPosx, out minPosy, out maxPosx, out maxPosy);
            Vector2 pos = PlayerManager.heroVO.curGridPos;
            if (pos.x <= maxPosx && pos.x >= minPosx
            && pos.y <= maxPosy && pos.y >= minPosy) {
                return true;
            }
        }
        return false;
    }

    //根据矩枞区域计算最大最小坐标
    public static void GetRange(Config.Range range, out float minPosx, out float minPosy, out float maxPosx, out float maxPosy) {
        // lt and rd may come in either order. Example: lt=(5,2), rd=(3,8) gives min (3,2) and max
        // (5,8), and GetRectByRange then builds Rect(3,2,2,6).
        minPosx = Mathf.Min(range.lt.x, range.rd.x);
        minPosy = Mathf.Min(range.lt.y, range.rd.y);
        maxPosx = Mathf.Max(range.lt.x, range.rd.x);
        maxPosy = Mathf.Max(range.lt.y, range.rd.y);
    }

    //根据当前场景的坐标点匹配传送门（因为传送门是跨场景）
    public int GetTransferId(Vector2 pos) {
        List<int> idList = ManagerTemplate<MapSceneManager>.instance.getMapInfo(MapSceneManager.curMapID).elem;
        //遍历地图元素，找到传送门
        for(int i=0;i<idList.Count;i++) {
            //循环找到配置表中的传送门信息
            Config.TransferTemplate tranferInfo = GetTranferInfo(idList[i]);
            //获取传送矩形区域
            Config.Range range = tranferInfo.currentRange;
            float minPosx, minPosy, maxPosx, maxPosy;
            GetRange(range, out minPosx, out minPosy, out maxPosx, out maxPosy);
            //检查坐标是否在传送门区域内
            if (pos.x <= maxPosx && pos.x >= minPosx
            && pos.y <= maxPosy && pos.y >= minPosy) {
                return tranferInfo.transferId;
            }
        }
        // -1 means the position is inside no gate on the current map.
        return -1;
    }

    //获取怪物区域的显示矩形范围
    public static Rect GetRectByRange(Config.MonRange monRange) {
        // Reuses the Range path so monster areas get the same corner sorting.
        Config.Range range = new Config.Range() {
            lt = monRange.lt,
            rd = monRange.rd,
        };
        return GetRectByRange(range);
    }

    //获取任意给定的矩形区域
    public static Rect GetRectByRange(Config.Range range) {
        float minPosx, minPosy, maxPosx, maxPosy;
        GetRange(range, out minPosx, out minPosy, out maxPosx, out maxPosy);
        return new Rect(minPosx, minPosy, Mathf.Abs(maxPosx - minPosx), Mathf.Abs(maxPosy - minPosy));
    }

    //传送门往外偏移一个格子的任意点
    public Vector2 NearTransferAroundPoint(int transferId, Vector2 originalPoint) {
        Config.TransferTemplate tranferInfo = GetTranferInfo(transferId);
        Config.Range range = tranferInfo.currentRange;
        float minPosx, minPosy, maxPosx, maxPosy;
        GetRange(range, out minPosx, out minPosy, out maxPosx, out maxPosy);
        // Grows the gate bounds by one unit on every side. Example: x 3..5, y 2..8 becomes x 2..6,
        // y 1..9.
        minPosx -= 1;
        minPosy -= 1;
        maxPosx += 1;
        maxPosy += 1;
        Rect moveRect = new Rect(minPosx, minPosy, Mathf.Abs(maxPosx - minPosx), Mathf.Abs(maxPosy - minPosy));
        //存放范围内的有效的格子列表
        List<Vector2> gridList = MapSceneManager.PathGrid.GetAllPosByRect(moveRect);
        //剔除传送门矩形区域内的点和障碍点
        int i;
        Vector2 v2;
        for (i = gridList.Count - 1; i >= 0; i--) {
            v2 = gridList[i];
            // Drops points strictly inside the grown rectangle and blocked cells. What is left
            // lies on the outer border of the grown rectangle, one step outside the gate, plus any
            // candidate exactly on the gate's own lines.
            if ((v2.x > minPosx && v2.x < maxPosx && v2.y > minPosy && v2.y < maxPosy) || ManagerTemplate<MapSceneManager>.instance.checkSceneNodeIsBlock(MapSceneManager.curMapID, v2)) {
                gridList.RemoveAt(i);
            }
        }
        //找出离原始点最近的格子
        float minDistance = float.MaxValue;
        int index = 0;
        for (i = 0; i < gridList.Count; i++) {
            float distance = Vector2.Distance(originalPoint, gridList[i]);
            if (distance < minDistance) {
                minDistance = distance;
                index = i;
            }
        }
        return gridList[index];
    }

    //根据传送门ID获取目标场景id
    public int GetTransferTargetSceneId(int transferId) {
        // Reads the scene id of the configured destination.
        int sceneId = GetTranferInfo(transferId).destination.sceneId;
        return sceneId;
    }

    public Config.TransferTemplate GetTranferInfo(int transferId) {
        return TransferTpl.data.Find(e => e.transferId == transferId);
    }
}


/// <summary>
/// One edge of the scene graph: a transfer transferID placed in scene parentSceneID that leads to
/// scene curSceneID.
/// </summary>
class SceneNode{
    public int parentSceneID;
    public int curSceneID;
    public int transferID;
    public SceneNode(int pID, int cID, int tID){
        parentSceneID = pID;
        curSceneID = cID;
        transferID = tID;
    }
    public void logger(){
        JZLog.LogError("---------parentSceneID------------" + parentSceneID + "-------------transferID---------" + transferID + "-----------curSceneID------------" + curSceneID, "PathFind");
    }
    /// <summary>
    /// Field-by-field equality, used by isInPathSceneList to spot a node that is already queued.
    /// </summary>
    public bool EqualsValue(SceneNode node){
        return this.parentSceneID == node.parentSceneID
        && this.curSceneID == node.curSceneID
        && this.transferID == node.transferID;
    }
}
