/*
 * Keeps client-side map flags in step with server messages and shows each one as a pooled StoneNpc
 * view. Sync messages store metadata in flagData and, if the scene is loaded, spawn a view into
 * flagViewDict; deletions drop both and recycle the view. Update messages only refresh ids that
 * already have a view. When the scene-initialized event fires, stored metadata still lacking a
 * view gets one, and then each view is shown or hidden by the hero's sight area. The last mine
 * refresh positions are also cached and rebroadcast as an event.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using Config;
using System.Linq;

public class MapFlagManager : ManagerTemplate<MapFlagManager> 
{
    // flagViewDict: serverId : StoneNpc
    private Dictionary<long, StoneNpc> flagViewDict = new Dictionary<long, StoneNpc>();
    public Dictionary<long, StoneNpc> FlagViewDicts { get { return flagViewDict; } }
    /// <summary>
    /// Builds a fresh array on each call, so callers get a snapshot that later syncs do not change.
    /// </summary>
    public StoneNpc[] AllMapFlag { get { return flagViewDict.Values.ToArray(); } }

    //flag_id : metadata
    private Dictionary<long, FlagInfo> flagData = new Dictionary<long, FlagInfo>();
  
    private GameObject groundLayer;

    /// <summary>
    /// Each registration here is undone in OnDispose with the same message id and handler.
    /// </summary>
    protected override void OnInit()
    {
        ProtocolManager.instance.AddProtocolListent((ushort)MSG_ID.MSG_S2C_MAP_FLAG_SYN, _OnFlagSyn);
        ProtocolManager.instance.AddProtocolListent((ushort)MSG_ID.MSG_S2C_MAP_FLAG_UPDATE, _OnFlagUpdate);
        ProtocolManager.instance.AddProtocolListent<PtAction<MineLastRefreshResp>>((ushort)MSG_ID.MSG_S2C_MINE_LAST_REFRESH_INFO, _OnLastMineRefrehInfoUpdated);
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_INITED", OnSeneEntered);
    }

    protected override void OnDispose()
    {
        // Runs before the listeners are removed, so views are recycled to the pool and both
        // dictionaries end up empty.
        reset();
        ProtocolManager.instance.RemoveProtocolListent((ushort)MSG_ID.MSG_S2C_MAP_FLAG_SYN, _OnFlagSyn);
        ProtocolManager.instance.RemoveProtocolListent((ushort)MSG_ID.MSG_S2C_MAP_FLAG_UPDATE, _OnFlagUpdate);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<MineLastRefreshResp>>((ushort)MSG_ID.MSG_S2C_MINE_LAST_REFRESH_INFO, _OnLastMineRefrehInfoUpdated);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_INITED", OnSeneEntered);
    }
    public const string EVENT_LAST_MINE_REFRESH_INFO_UPDATED = "EVENT_LAST_MINE_REFRESH_INFO_UPDATED";
    public NetProtocol.MapBuffPos[] lastMineRefreshInfo { get; private set; }
    /// <summary>
    /// Only a zero error code replaces the cached positions and raises the event. On error the
    /// previous value stays and listeners are not told.
    /// </summary>
    private void _OnLastMineRefrehInfoUpdated(int errCode, MineLastRefreshResp resp)
    {
        if (errCode == 0)
        {
            lastMineRefreshInfo = resp.pos;
            EventManager.instance.DispatchEvent(MapFlagManager.instance, MapFlagManager.EVENT_LAST_MINE_REFRESH_INFO_UPDATED);
        }
    }
    /// <summary>
    /// Keeps stones that can be collected and have a Collect config. Non-task types are always
    /// kept; task types are kept only if isTaskCollect is true. A stone whose getCollect returns
    /// null is skipped.
    /// </summary>
    public List<StoneNpc> getViewStones()
	{
        List<StoneNpc> arr = new List<StoneNpc>();
        foreach (StoneNpc stone in ManagerTemplate<MapFlagManager>.instance.FlagViewDicts.Values)
        {
            Config.Collect collect = stone.getCollect();
            if (stone.IsCanCollect() && collect != null)
            {
                if (collect.type != (int)eFlagType.INT_TASK)//非任务采集物
                {
                    arr.Add(stone);
                }
                else if (stone.isTaskCollect())//任务采集物
                {
                    arr.Add(stone);
                }
            }
        }
        return arr;
    }

    public IMapDepth[] VisibleFlagData
    {
        get
        {
            return flagViewDict.Values.ToArray();
        }
    }

    private void OnSeneEntered(params object[] args)
    {
        foreach (FlagInfo flagInfo in flagData.Values)
        {
            // The lookup stops createItem from adding an id twice, since Dictionary.Add throws on
            // a duplicate key.
            StoneNpc item = GetFlag(flagInfo.flag_id);
            if (null == item)
            {
                createItem(flagInfo);
            }
        }
        UpdateFlagSight();
    }

    /// <summary>
    /// Maps each view's world position to a path-grid node and checks it against the hero's sight.
    /// The activeInHierarchy checks skip SetActive calls that would change nothing.
    /// </summary>
    public void UpdateFlagSight()
    {
        foreach (StoneNpc item in flagViewDict.Values)
        {
            if (null != item)
            {
                Vector2 nodePos = MapSceneManager.PathGrid.GetNode(item.transform.position);
                if (ManagerTemplate<PlayerManager>.instance.IsInHeroSightArea(nodePos))
                {
                    if (!item.gameObject.activeInHierarchy)
                    {
                        item.gameObject.SetActive(true);
                    }
                    
                }
                else
                {
                    if (item.gameObject.activeInHierarchy)
                    {
                        item.gameObject.SetActive(false);
                    }
                }

            }
        }
    }

    private void _OnFlagUpdate(params object[] args)
    {
        // args[0] is the error code and args[1] the response. Nonzero codes are ignored without
        // logging.
        int err = (int)args[0];
        if (err == 0)
        {
            MapFlagUpdateResp resp = args[1] as MapFlagUpdateResp;
            foreach (FlagInfo fInfo in resp.falg_update_infos)
            {
                // Ids with no view are skipped, and flagData is not changed here.
                if(flagViewDict.ContainsKey(fInfo.flag_id)) //地图上的道具
                {
                    flagViewDict[fInfo.flag_id].UpdateInfo(fInfo);
                }
            }
        }
    }

    private void _OnFlagSyn(params object[] args)
    {
        int err = (int)args[0];
        if (err == 0)
        {
            MapFlagSynResp resp = args[1] as MapFlagSynResp;
            foreach (FlagInfo fInfo in resp.flag_enter_infos)
            {
                StoneNpc item = GetFlag(fInfo.flag_id);
                // Only ids with no view are added; metadata already stored for an id without a
                // view is replaced.
                if (null == item)
                {
                    flagData[fInfo.flag_id] = fInfo;
                    // Before the scene loads, only metadata is kept. The view is built on
                    // SCENE_INITED.
                    if (MapSceneManager.IsSceneLoaded)
                    {
                        createItem(fInfo);
                    }
                }
            }

            // Deletions run after additions, so an id that both enters and is deleted in one
            // message ends up removed.
            foreach (long serverId in resp.del_flag_ids)    //移除
            {
                StoneNpc item = GetFlag(serverId);
                // Metadata is dropped even when no view exists for the id.
                flagData.Remove(serverId);
                if (item != null)
                {
                    flagViewDict.Remove(serverId);
                    Pool.Recycle(item.gameObject);
                }
            }
        }
        else
        {
            JZLog.Log("------ _OnMapResSyn Error ------");
        }
    }
    private StoneNpc GetFlag(long ID)
    {
        if (flagViewDict.ContainsKey(ID))
        {
            return flagViewDict[ID];
        }
        return null;
    }
    /// <summary>
    /// pos_x and pos_y are grid coordinates. They become a cell index and then that cell's world
    /// center. Needs a "GroundItemLayer" object in the scene, which is cached after the first
    /// lookup. Callers check GetFlag first because Add throws on a known id.
    /// </summary>
    private void createItem(FlagInfo mapitem)
    {
        Vector2 pos = new Vector2(mapitem.pos_x, mapitem.pos_y);
        int index = MapSceneManager.PathGrid.GetIndex((int)pos.x, (int)pos.y);
        Vector3 posit = MapSceneManager.PathGrid.GetCellCenter(index);
        if (null == groundLayer)
        {
            groundLayer = GameObject.Find("GroundItemLayer");
        }
        GameObject layer =  groundLayer;
        GameObject item = Pool.Get("UI/Prefab/Map/StoneNpc", layer.transform);
		item.transform.localScale = new Vector3 (18, 18, 1);
        item.transform.position = posit;

        StoneNpc view = item.GetComponentInChildren<StoneNpc>();
        view.tweenScale.PlayForward();
        view.UpdateInfo(mapitem);
        flagViewDict.Add(mapitem.flag_id, view);
        item.SetActive(true);
    }

   

    /// <summary>
    /// Returns the Collect config's resource. If there is no config, it logs and returns the id as
    /// text.
    /// </summary>
    private string _GetResIdFromFlayCfgID(int flagCfgId)
    {
        Config.Collect collect = MapSceneManager.instance.GetCollect(flagCfgId);
        if (collect == null)
        {
            JZLog.Log("采集表中没用相应配置~");
        }
        else
        {
            return collect.resource;
        }

        return flagCfgId.ToString();
    }

    public void reset()
    {
        foreach(StoneNpc item in flagViewDict.Values)
        {
            if(null != item)
            {
                Pool.Recycle(item.gameObject);
            }
        }
        flagData.Clear();
        flagViewDict.Clear();
    }

    public FlagInfo GetFlagInfoById(long flagId)
    {
        // The indexer throws KeyNotFoundException for an id that is not stored.
        return flagData[flagId];
    }


    public StoneNpc GetAnyFlagByCfgID(int cfgID)
    {
        // First throws InvalidOperationException when no view has this cfg id; GetAllStoneNpcById
        // returns an empty list instead.
        return flagViewDict.Values.First(it => it.FlagData.flag_cfg_id == cfgID);
    }

    public List<StoneNpc> GetAllStoneNpcById(int cfgID)
    {
        List<StoneNpc> arr = new List<StoneNpc>();
        foreach (StoneNpc it in flagViewDict.Values)
        {
            if(it.FlagData.flag_cfg_id == cfgID)
            {
                arr.Add(it);
            }
        }
        return arr;
    }

    /// <summary>
    /// Asks each view to refresh its own status. This manager changes no state here.
    /// </summary>
    public void UpdateFlagActiveStatus()
    {
        foreach (StoneNpc it in flagViewDict.Values)
        {
            it.UpdateStatus();
        }
    }
}
