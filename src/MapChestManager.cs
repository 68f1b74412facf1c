/*
 * Tracks world-map chests and the chest activity status, driven by server messages. Sync messages
 * received before SCENE_INITED are queued in itemData. Chests arriving after it become pooled
 * MapChestItem views in itemDict under "GroundItemLayer", and their visibility follows the hero's
 * sight. OpenChest records the target chest and either sends the open request or walks the hero
 * toward it, and OnArrivedPosition retries from the same target. Open, miss and removal responses
 * clear that target. reset, which OnDispose also calls, returns every view to the pool and empties
 * all state.
 */
using System.Collections.Generic;
using System.Linq;
using Config;
using PrireLin.Managers;
using NetProtocol;
using Gnb = NetProtocol.Gnb;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// 大世界全局宝箱管理
/// </summary>
public class MapChestManager : ManagerTemplate<MapChestManager>
{
    /// <summary>
    /// Chooses between queuing incoming chests and creating their views at once. It is set by
    /// OnSeneEntered and cleared by reset.
    /// </summary>
    private bool IsSceneEntered = false;

    /// <summary>
    /// Chests queued before scene entry. Entries are removed by RemoveItem and reset.
    /// </summary>
    public List<ChestInfo> itemData = new List<ChestInfo>();//item数据
    /// <summary>
    /// Chest id to live view. createItem adds to it with Add, so every caller first checks getItem.
    /// </summary>
    private Dictionary<long, MapChestItem> itemDict = new Dictionary<long, MapChestItem>();
    /// <summary>
    /// The chest the hero is trying to open. It must be non-null before SendOpenChesReq runs.
    /// </summary>
    private ChestInfo CurOpenChestData = null;
    private UnityEngine.GameObject mapLayer;


    /// <summary>
    /// Stores the cd value of the last open response.
    /// </summary>
    public long CurFinishTime = 0;
    SceneChestInfoTbl _chestTpl;
    private MapContendChestInfoResp mapChestActInfo = null;

    public IMapDepth[] VisibleItemList { get { return itemDict.Values.ToArray(); } }
    #region net

    protected override void OnInit()
    {
        _chestTpl = ConfigDataManage.getInstance().SceneChestInfoTbl;
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_CONTEND_CHEST_INFO_RESP, _OnUpdateMapChest);//宝箱活动进度状态刷新
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_CONTEND_CHEST_GOODS_RESP, _OnUpdateChestGoods);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_CONTEND_CHEST_MISS_RESP, OnChestStateChangeResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_CONTEND_CHEST_RESP, OnOpenChestResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_CHEST_BOX_SYN_RESP, _OnMapResSyn);
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "SCENE_INITED", OnSeneEntered);
    }

    protected override void OnDispose()
    {
        reset();
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_CONTEND_CHEST_INFO_RESP, _OnUpdateMapChest);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_CONTEND_CHEST_GOODS_RESP, _OnUpdateChestGoods);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_CONTEND_CHEST_MISS_RESP, OnChestStateChangeResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_CONTEND_CHEST_RESP, OnOpenChestResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_CHEST_BOX_SYN_RESP, _OnMapResSyn);
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "SCENE_INITED", OnSeneEntered);
    }

    /// <summary>
    /// The result code is not checked. Each goods entry flies toward the bag from the chest with a
    /// staggered delay of 0.1, 0.2, 0.3 and so on. The panel opens even when no goods came or the
    /// chest view is gone.
    /// </summary>
    void _OnUpdateChestGoods(params object[] args)
    {
        MapContendChestGoodsResp rs = args[1] as MapContendChestGoodsResp;
        if (rs.gnb != null && rs.gnb.Length > 0)
        {
            MapChestItem item = getItem(rs.chest_id);
            int i = 1;
            if (item != null)
            {
                foreach (Gnb info in rs.gnb)
                {
                    PrireLin.ZALMERIOBaseEngine.AddTickObject(new PickFlyBagAction(info.g, item.transform.position, 0.1f * (i)));
                    i++;
                }
            }
        }
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/OpenSkyBox", true, string.Empty, 0, null, 100, false);
    }

    /// <summary>
    /// Every set, including the null set in reset, sends UPDATE_MAP_CHEST_VIEW.
    /// </summary>
    public MapContendChestInfoResp mapChestActivity
    {
        get { return mapChestActInfo; }
        set
        {
            mapChestActInfo = value;
            Facade.Instance.SendNotification("UPDATE_MAP_CHEST_VIEW");
        }
    }

    void _OnUpdateMapChest(params object[] args)
    {
        mapChestActivity = args[1] as MapContendChestInfoResp;
    }


    /// <summary>
    /// 活动是否开启
    /// </summary>
    /// <returns></returns>
    public bool IsInChestActivity()
    {
        // Only status 1 counts as active. It returns false before any info arrives.
        return mapChestActInfo != null && mapChestActInfo.status == 1;
    }

    /// <summary>
    /// 收到宝箱状态变更协议
    /// </summary>
    /// <param name="args"></param>
    void OnChestStateChangeResp(params object[] args)
    {
        MapContendChestMissResp rs = args[1] as MapContendChestMissResp;
        MapChestItem mapItem = getItem(rs.chest_id);
        if (mapItem != null)
        {
            // The target is compared by reference, so it is cleared only if it is the very
            // ChestInfo held by this view.
            if (mapItem.mapChestInfo == CurOpenChestData)
                CurOpenChestData = null;

            if (rs.reason == 1)//重复请求
            {
                return;
            }
            else if (rs.reason == 2)//正常打开
            {
                // The view is removed from itemDict without being recycled here, and itemData is
                // left unchanged. Reasons other than 1 and 2 only clear the target.
                mapItem.OpenChest();
                //移除 宝箱列表
                itemDict.Remove(rs.chest_id);
            }

        }
    }

    /// <summary>
    /// 打断宝箱
    /// </summary>
    public void CancelOpenChest()
    {
        // The request is sent empty, and CurOpenChestData is not cleared here.
        MapContendChestCancelReq cancelMessage = new MapContendChestCancelReq();
        ProtocolManager.instance.SendMessage(CommandCode.MAP_CONTEND_CHEST_CANCEL_REQ, cancelMessage);
    }

    /// <summary>
    /// 玩家到达宝箱
    /// </summary>
    public void OnArrivedPosition()
    {
        if (CurOpenChestData != null)
            OpenChest(CurOpenChestData);
    }

    /// <summary>
    /// 点击宝箱
    /// </summary>
    /// <param name="chestData"></param>
    public void OpenChest(ChestInfo chestData)
    {
        if (chestData == null)
            return;

        // The hero cannot open a chest while holding a buff of type 70002.
        if (PlayerManager.PlayerVO.buffVO.hasBuffByType(70002))
        {
            return;
        }

        if (FightManager.ENABLE_AUTO_ATK)
            FightManager.CleanAutoATKState();

        // The target is stored before the range check so that OnArrivedPosition can call OpenChest
        // again after walking, and the range is then checked again.
        CurOpenChestData = chestData;

        // Within range 4 of the hero, the request goes out at once. Otherwise the hero walks to
        // the nearest cell within 3 of the chest.
        if (ManagerTemplate<PlayerManager>.instance.IsInHeroRound(new UnityEngine.Vector2(chestData.x, chestData.y), 4))
        {
            SendOpenChesReq();
        }
        else
        {
            UnityEngine.Vector2 targetPos = MapSceneManager.PathGrid.GetRectNearestPos(PlayerManager.heroVO.curGridPos, new UnityEngine.Vector2(CurOpenChestData.x, CurOpenChestData.y), 3);
            ManagerTemplate<PathGuideManager>.instance.MoveToPosition((int)targetPos.x, (int)targetPos.y, true);
        }
    }

    private void SendOpenChesReq()
    {
        MapContendChestReq rq = new MapContendChestReq();
        rq.chest_id = CurOpenChestData.id;
        ProtocolManager.instance.SendMessage(CommandCode.MAP_CONTEND_CHEST_REQ, rq);
    }

    void OnOpenChestResp(params object[] args)
    {
        // The target is cleared on every open response.
        CurOpenChestData = null;
        MapContendChestResp rp = args[1] as MapContendChestResp;
        CurFinishTime = rp.cd;
    }

    public void FinishOpenChest(long curOpenChestId)
    {
    }

    public bool IsFindChest()
    {
        return CurOpenChestData != null;
    }
    #endregion

    /// <summary>
    /// Sets the flag first, so that sync messages arriving later create views directly. Then it
    /// builds views for queued chests and applies sight. A chest id queued twice gets only one
    /// view, because createItem adds it to itemDict before the second check.
    /// </summary>
    void OnSeneEntered(params object[] args)
    {
        IsSceneEntered = true;

        foreach (ChestInfo mapPos in itemData)
        {
            UnityEngine.Vector2 pos = new UnityEngine.Vector2(mapPos.x, mapPos.y);
            MapChestItem item = getItem(mapPos.id);
            if (item == null)
                createItem(pos, mapPos);
        }

        UpdateChestSight();
    }

    /// <summary>
    /// Converts each view's world position back to a grid node and shows the view only inside the
    /// hero's sight area.
    /// </summary>
    public void UpdateChestSight()
    {
        foreach (MapChestItem item in itemDict.Values)
        {
            if (item != null)
            {
                UnityEngine.Vector2 pos = MapSceneManager.PathGrid.GetNode(item.transform.position);
                if (ManagerTemplate<PlayerManager>.instance.IsInHeroSightArea(pos))
                {
                    if (!item.gameObject.activeInHierarchy)
                        item.gameObject.SetActive(true);
                }
                else
                {
                    if (item.gameObject.activeInHierarchy)
                        item.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Only code 0 is handled. Ids already in itemDict are skipped, and deletions are handled after
    /// additions.
    /// </summary>
    private void _OnMapResSyn(params object[] args)
    {
        int code = (int)args[0];
        if (code == 0)
        {
            MapChestBoxSynResp message = args[1] as MapChestBoxSynResp;
            foreach (ChestInfo info in message.chest_box_enter_infos)
            {
                UnityEngine.Vector2 pos = new UnityEngine.Vector2(info.x, info.y);
                MapChestItem item = getItem(info.id);
                if (item == null)
                {
                    if (IsSceneEntered == true)
                        createItem(pos, info);
                    else
                        itemData.Add(info);
                }
            }

            foreach (long del in message.del_chest_box_ids)
            {
                RemoveItem(del);
            }
        }
        else
        {
            JZLog.Log("------ _OnMapResSyn Error ------");
        }
    }

    /// <summary>
    /// Removes the chest from both the queue and the views, and clears the target if it was this
    /// chest.
    /// </summary>
    private void RemoveItem(long chestId)
    {
        itemData.RemoveAll(c => c.id == chestId);
        if (itemDict.ContainsKey(chestId))
        {
            if (CurOpenChestData != null && chestId == CurOpenChestData.id)
                CurOpenChestData = null;

            Pool.Recycle(itemDict[chestId].gameObject, false);
            itemDict.Remove(chestId);
        }
    }

    private MapChestItem getItem(long chestId)
    {
        if (itemDict.ContainsKey(chestId))
        {
            return itemDict[chestId];
        }
        return null;
    }

    /// <summary>
    /// The chest is placed at the center of its grid cell. The layer object is looked up once and
    /// then cached.
    /// </summary>
    private void createItem(UnityEngine.Vector2 pos, ChestInfo mapitem)
    {
        int index = MapSceneManager.PathGrid.GetIndex((int)pos.x, (int)pos.y);
        var position = MapSceneManager.PathGrid.GetCellCenter(index);

        if (mapLayer == null)
            mapLayer = UnityEngine.GameObject.Find("GroundItemLayer");

        UnityEngine.GameObject mapItemLayer = mapLayer;
        UnityEngine.GameObject mapItemView = Pool.Get("UI/Prefab/Map/MapChestItem", mapItemLayer.transform);
        mapItemView.transform.position = position;
        MapChestItem mapItem = mapItemView.GetComponent<MapChestItem>();
        mapItem.UpdateChestInfo(mapitem);

        // Add throws on a duplicate id, so callers must check getItem first.
        itemDict.Add(mapitem.id, mapItem);
        mapItemView.SetActive(true);

    }

    public bool getChestItem(long chestItemID)
    {
        return getItem(chestItemID) != null;
    }

    /// <summary>
    /// Sets mapChestActivity through the property, so views are told the activity is gone.
    /// </summary>
    public void reset()
    {
        IsSceneEntered = false;
        CurOpenChestData = null;
        mapChestActivity = null;

        foreach (MapChestItem item in itemDict.Values)
        {
            Pool.Recycle(item.gameObject, false);
        }

        itemData.Clear();
        itemDict.Clear();
    }

    /// <summary>
    /// A linear search that returns the first entry with a matching id, or the default value when
    /// none matches.
    /// </summary>
    public SceneChestInfo GetChestCfgInfo(int cid)
    {
        return _chestTpl.data.Find(delegate (SceneChestInfo e)
        {
            return e.id == cid;
        });
    }
}
