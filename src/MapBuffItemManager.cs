/*
 * Keeps the ground buffs that the server reports on the world map and shows each one as a looping
 * sprite effect on its grid cell. Enter responses merge positions into buffData, keyed by buff
 * index, and create views at once if MapSceneManager.IsSceneLoaded is true. Otherwise the
 * SCENE_INITED handler rebuilds the views from buffData. Each view is keyed twice: BuffViewDict
 * maps a cell-and-effect group name to one BuffItem, and buffView maps that name plus the buff
 * index to the same item, so several buff indices can share one view. Miss responses drop index
 * keys and recycle a view only when no key still points at it.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using Config;

/// <summary>
/// 大世界地面BUFF管理
/// </summary>
public class MapBuffItemManager : ManagerTemplate<MapBuffItemManager>
{
    /// <summary>
    /// Cached result of looking up "GroundBuffLayer". It is filled lazily by GetMapEffectLayer.
    /// </summary>
    private UnityEngine.GameObject MapItemLayer;
    /// <summary>
    /// Buff index to merged position list. It is kept even when no scene is loaded, so views can be
    /// rebuilt later.
    /// </summary>
    public Dictionary<int, MapBuffInfo> buffData = new Dictionary<int, MapBuffInfo>();//buff数据
    /// <summary>
    /// Key is group name + "_" + buff index. Several keys may hold the same BuffItem when buffs
    /// share a cell and effect.
    /// </summary>
    private Dictionary<string, BuffItem> buffView = new Dictionary<string, BuffItem>();//buff视图
    /// <summary>
    /// Key is the group name alone (cell and effect id), giving one pooled view per cell and
    /// effect.
    /// </summary>
    private Dictionary<string, BuffItem> BuffViewDict = new Dictionary<string, BuffItem>();
    /// <summary>
    /// Effect id that getBlockBuffItemsList looks for.
    /// </summary>
    public static int MAP_BLOCK_BUFF_CFG_ID = 71003;

    /// <summary>
    /// A snapshot of buffView values. A shared BuffItem appears once for each index key that holds
    /// it.
    /// </summary>
    public IMapDepth[] VisibleBuffData { get { return buffView.Values.ToArray(); } }
    /// <summary>
    /// Registers the two server responses and the player-buff and scene events. OnDispose removes
    /// the same four.
    /// </summary>
    protected override void OnInit()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_SURFACE_BUFFER_RESP, _OnMapBuffEnter);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_SURFACE_BUFF_MISS_RESP, _OnMapBuffMiss);
        PrireLin.Managers.EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "TOWN_BUFF_UPDATE", OnPlayerBuffChange);
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "SCENE_INITED", OnSceneLoaded);
    }

    protected override void OnDispose()
    {
        // Views go back to the pool before the listeners are removed.
        reset();
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_SURFACE_BUFFER_RESP, _OnMapBuffEnter);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_SURFACE_BUFF_MISS_RESP, _OnMapBuffMiss);
        PrireLin.Managers.EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "TOWN_BUFF_UPDATE", OnPlayerBuffChange);
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "SCENE_INITED", OnSceneLoaded);
    }

    void OnPlayerBuffChange(params object[] args)
    {
        List<MapBuffPos> mapBlockList = ManagerTemplate<MapBuffItemManager>.instance.getBlockBuffItemsList();
    }

    /// <summary>
    /// Returns at once when IsSceneLoaded is already true. Otherwise it builds a view for every
    /// stored buff by turning each MapBuffInfo back into a MapBuff.
    /// </summary>
    void OnSceneLoaded(params object[] args)
    {
        if (MapSceneManager.IsSceneLoaded)
            return;

        foreach (MapBuffInfo info in buffData.Values)
        {
            CreatBuffGroup(Info2MapBuff(info));
        }
    }

    #region net
    /// <summary>
    /// args[0] is the result code and args[1] the payload. Only code 0 is handled; anything else is
    /// just logged.
    /// </summary>
    private void _OnMapBuffEnter(params object[] args)
    {
        int code = (int)args[0];
        if (code == 0)
        {
            MapSurfaceBufferResp rs = args[1] as MapSurfaceBufferResp;
            // The data is stored whether or not a scene is loaded, so OnSceneLoaded can replay it.
            AddBuffData(rs);
            if (MapSceneManager.IsSceneLoaded)
                CreatBuffGroup(rs);
        }
        else
            JZLog.Log("_OnMapBuffEnter Error");
    }

    void AddBuffData(MapSurfaceBufferResp rs)
    {
        for (int i = 0; i < rs.map_buff.Length; i++)
        {
            AddBuffData(rs.map_buff[i].index, rs.map_buff[i]);
        }
    }

    /// <summary>
    /// Merges positions into an existing entry, comparing only x and y. For example, stored [(1,2)]
    /// plus incoming [(1,2),(3,4)] adds only (3,4). The effectid of an existing entry is left
    /// unchanged.
    /// </summary>
    void AddBuffData(int key, MapBuff buff)
    {
        if (buffData.ContainsKey(key))
        {
            // New positions are gathered first and appended afterwards, so each incoming position
            // is checked only against what was stored before this call.
            List<MapBuffPos> list = new List<MapBuffPos>();
            for (int i = 0; i < buff.pos_list.Length; i++)
            {
                bool hasData = false;
                for (int j = 0; j < buffData[key].posList.Count; j++)
                {
                    if (buff.pos_list[i].pos_x == buffData[key].posList[j].pos_x
                        && buff.pos_list[i].pos_y == buffData[key].posList[j].pos_y)
                    {
                        hasData = true;
                        break;
                    }
                }
                if (!hasData)
                    list.Add(buff.pos_list[i]);
            }

            for (int i = 0; i < list.Count; i++)
            {
                buffData[key].posList.Add(list[i]);
            }
        }
        else
        {
            // A new key copies pos_list into a fresh list.
            buffData.Add(key, MapBuff2Info(buff));
        }
    }

    /// <summary>
    /// For each incoming position, removes one stored match, searching from the end. A key whose
    /// list becomes empty is dropped. An unknown key is ignored.
    /// </summary>
    void removeBuffData(int key, MapBuff buff)
    {
        if (buffData.ContainsKey(key))
        {
            for (int i = 0; i < buff.pos_list.Length; i++)
            {
                for (int j = buffData[key].posList.Count - 1; j >= 0; j--)
                {
                    if (buff.pos_list[i].pos_x == buffData[key].posList[j].pos_x
                        && buff.pos_list[i].pos_y == buffData[key].posList[j].pos_y)
                    {
                        buffData[key].posList.RemoveAt(j);
                        break;
                    }
                }
            }

            if (buffData[key].posList.Count == 0)
            {
                buffData.Remove(key);
            }
        }
    }

    /// <summary>
    /// Resource id "0" means no effect (CreatBuffGroup skips it), so there is no reference count to
    /// lower.
    /// </summary>
    void disposeBuffRes(string buffResID)
    {
        if (buffResID != "0")
        {
            ManagerTemplate<AniResManager>.instance.reduceCount(buffResID);
        }

    }

    MapBuffInfo MapBuff2Info(MapBuff buff)
    {
        MapBuffInfo info = new MapBuffInfo(buff.index, buff.effectid, buff.pos_list.ToList<MapBuffPos>());
        return info;
    }

    /// <summary>
    /// Rebuilds a server-style MapBuff from stored data so that CreatBuffGroup can be reused when
    /// the scene loads.
    /// </summary>
    MapBuff Info2MapBuff(MapBuffInfo info)
    {
        MapBuff buff = new MapBuff();
        buff.index = info.index;
        buff.effectid = info.effectid;
        buff.pos_list = info.posList.ToArray();
        return buff;
    }

    /// <summary>
    /// Adds the key or overwrites it, so re-adding an index key points it at the latest item.
    /// </summary>
    void AddBuffView(string namePreFix, BuffItem item)
    {
        if (!buffView.ContainsKey(namePreFix))
            buffView.Add(namePreFix, item);
        else
            buffView[namePreFix] = item;
    }

    /// <summary>
    /// 创建buff
    /// </summary>
    /// <param name="mapBuffs"></param>
    private void CreatBuffGroup(MapSurfaceBufferResp mapBuffs)
    {
        for (int i = 0; i < mapBuffs.map_buff.Length; i++)
        {
            MapBuff buff = mapBuffs.map_buff[i];
            CreatBuffGroup(buff);
        }
    }

    /// <summary>
    /// Builds or reuses one view per position. The animation may load asynchronously, so the view
    /// is created hidden and shown only once the animation has been applied.
    /// </summary>
    private void CreatBuffGroup(MapBuff buff)
    {
        string ResID = ManagerTemplate<PlayerManager>.instance.GetBuffCfg(buff.effectid).resId;

        // No view is made for effects whose resource id is "0".
        if (ResID == "0")
            return;

        for (int i = 0; i < buff.pos_list.Length; i++)
        {
            MapBuffPos pos = buff.pos_list[i];
            string buffItemName = mapBuffGroupName(pos.pos_x, pos.pos_y, buff);
            BuffItem oldBuffItem = null;
            // Inside this block, buffView is the local GameObject, which hides the dictionary
            // field of the same name.
            if (BuffViewDict.ContainsKey(buffItemName) == false)
            {
                // The cell center is computed now and captured by the closure below for later
                // placement.
                int index = MapSceneManager.PathGrid.GetIndex(pos.pos_x, pos.pos_y);
                var position = MapSceneManager.PathGrid.GetCellCenter(index);
                UnityEngine.GameObject buffView = Pool.Get(buff.effectid.ToString(), "UI/Prefab/Map/BuffEffect");
                NGUITools.AddChild(GetMapEffectLayer(), buffView);
                oldBuffItem = buffView.GetComponent<BuffItem>();
                oldBuffItem.setData(buff);
                // The item is registered under both the group key and the index key before its
                // animation exists, so a miss that arrives first can still find and recycle it.
                BuffViewDict.Add(buffItemName, oldBuffItem);

                AddBuffView(buffItemName + "_" + buff.index, oldBuffItem);
                buffView.SetActive(false);

                if (null != buffView)
                {
                    // Applies the animation to the view. It runs right away if the animation is
                    // cached, or later through the load callback with ani null.
                    Action<tk2dSpriteAnimation> createEffect = delegate (tk2dSpriteAnimation ani)
                    {
                        if (buffView == null)
                            return;
                        // Skips views that have been destroyed or are no longer under the effect
                        // layer by the time a late load finishes.
                        if (buffView.transform.parent != GetMapEffectLayer().transform)
                            return;

                        if (ani == null)
                        {
                            // When the callback passes null, the animation is fetched again. If it
                            // is still missing, the view stays hidden.
                            ani = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(ResID, AnimationResData.AniType.buff);
                            if (ani == null)
                            {
                                return;
                            }
                        }

                        tk2dSpriteAnimator aniComponent = buffView.GetComponent<tk2dSpriteAnimator>();
                        aniComponent.Library = ani;
                        // The clip name equals the resource id. It is set to loop from frame 0.
                        aniComponent.DefaultClipId = aniComponent.Library.GetClipIdByName(ResID);
                        aniComponent.DefaultClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
                        aniComponent.SetFrame(0);
                        aniComponent.Play(aniComponent.DefaultClip);
                        buffView.transform.localScale = new UnityEngine.Vector3(65, 65, 0);
                        buffView.transform.position = position;
                        buffView.transform.localPosition = buffView.transform.localPosition;
                        buffView.name = buffItemName;
                        tk2dSprite sprite = buffView.GetComponent<tk2dSprite>();

                        // Sorting order -2 draws the effect behind other ground sprites.
                        sprite.SortingOrder = -2;
                        UnityEngine.Color color = sprite.color;
                        // Cells flagged as covered show the effect at half alpha.
                        if (MapSceneManager.PathGrid.IsNodeCovered(index))
                            color.a = 0.5f;
                        else
                            color.a = 1f;

                        sprite.color = color;
                        buffView.SetActive(true);
                    };

                    // An animation returned at once is applied right away. Otherwise the callback
                    // applies it when loading finishes.
                    tk2dSpriteAnimation animation = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(ResID, AnimationResData.AniType.buff,
                        delegate () { createEffect(null); }, string.Empty);

                    if (animation != null)
                        createEffect(animation);
                }
            }
            else
            {
                // The cell already has this effect, so the new buff index just shares the existing
                // item, which is shown again.
                oldBuffItem = BuffViewDict[buffItemName];
                if (oldBuffItem != null)
                {
                    AddBuffView(buffItemName + "_" + buff.index, oldBuffItem);
                    oldBuffItem.gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// If the layer is not found, the null is not cached, and the next call searches again.
    /// </summary>
    public UnityEngine.GameObject GetMapEffectLayer()
    {
        if (MapItemLayer == null)
            MapItemLayer = UnityEngine.GameObject.Find("GroundBuffLayer");

        return MapItemLayer;
    }

    /// <summary>
    /// Responses with a nonzero code are ignored.
    /// </summary>
    private void _OnMapBuffMiss(params object[] args)
    {
        int code = (int)args[0];
        if (code == 0)
        {
            MapSurfaceBuffMissResp message = args[1] as MapSurfaceBuffMissResp;
            for (int i = 0; i < message.map_buff.Length; i++)
            {
                mapBuffMiss(message.map_buff[i]);
            }
        }
    }

    /// <summary>
    /// For example, x=3, y=7 and effectid=5 give "buffItem_3_7_5_". Index keys append "_" and the
    /// index, so index 2 gives "buffItem_3_7_5__2".
    /// </summary>
    private string mapBuffGroupName(int x, int y, MapBuff buff)
    {
        StringBuilder sb = new StringBuilder();
        return sb.Append("buffItem").Append("_").Append(x).Append("_").Append(y).Append("_").Append(buff.effectid).Append("_").ToString(); ;
    }

    private string mapBuffName(int x, int y, MapBuff buff)
    {
        StringBuilder sb = new StringBuilder();
        return sb.Append("buffItem").Append("_").Append(x).Append("_").Append(y).Append("_").Append(buff.effectid).Append("_").Append(buff.index).ToString(); ;
    }

    /// <summary>
    /// Removes this buff index from each of its cells. The shared view is recycled only after the
    /// last index using it is gone. After that, the stored positions are removed too.
    /// </summary>
    private void mapBuffMiss(MapBuff buff)
    {
        string ResID = ManagerTemplate<PlayerManager>.instance.GetBuffCfg(buff.effectid).resId;
        for (int i = 0; i < buff.pos_list.Length; i++)
        {
            MapBuffPos pos = buff.pos_list[i];
            string buffItemName = mapBuffGroupName(pos.pos_x, pos.pos_y, buff);
            string key = buffItemName + "_" + buff.index;
            if (buffView.ContainsKey(key))
            {
                BuffItem oldBuffItem = buffView[key];
                buffView.Remove(key);

                // ContainsValue scans every remaining key to check whether another buff index
                // still shares this item.
                if (oldBuffItem != null && !buffView.ContainsValue(oldBuffItem))
                {
                    if (BuffViewDict.ContainsKey(buffItemName))
                    {
                        BuffViewDict.Remove(buffItemName);
                    }
                    // The resource count is lowered once for each view actually recycled, and
                    // recycling uses the effect id as the pool key.
                    disposeBuffRes(ResID);
                    Pool.Recycle(oldBuffItem.gameObject, oldBuffItem.buffData.effectid.ToString());
                }
            }
        }

        removeBuffData(buff.index, buff);
        setDynamicBlock(buff, false);
    }

    private void setDynamicBlock(MapBuff buff, bool block)
    {
    }

    #endregion

    /// <summary>
    /// 显示Buff
    /// </summary>
    public void ShowBuffEffect(MapAvatarData avatarData, Buffcfg buffData, PlayerBuffInfo info)
    {
        if (buffData.dataType == ConfigGroup.EFFECT_TYPE_BENUMB)
        {
            PrireLin.ZALMERIOBaseEngine.AddTickObject(new ChangeColorBuffEffectAction(avatarData, info, UnityEngine.Color.black));
        }
        else if (buffData.dataType == ConfigGroup.EFFECT_TYPE_CONTEND_BOX)
        {
            PrireLin.ZALMERIOBaseEngine.AddTickObject(new OpenChestBuffEffectAction(avatarData, info));
        }
        else if (buffData.dataType == ConfigGroup.EFFECT_TYPE_INVINCIBLE)
        {
            PrireLin.ZALMERIOBaseEngine.AddTickObject(new InvincibleBuffEffectAction(avatarData, info));//无敌
        }
        else if (buffData.dataType == 55)
        {
            if (MapSceneManager.IsInSingleDungeon == false)
                PrireLin.ZALMERIOBaseEngine.AddTickObject(new CrossBuffEffectAction(avatarData, info));
        }
        else if (buffData.dataType == 1)
        {
            PrireLin.ZALMERIOBaseEngine.AddTickObject(new BuffEffectAtion(avatarData, info));
        }
        else
        {
            PrireLin.ZALMERIOBaseEngine.AddTickObject(new BuffEffectAtion(avatarData, info));
            if (buffData.id == 10012)
            {
                PrireLin.ZALMERIOBaseEngine.AddTickObject(new ChangeColorBuffEffectAction(avatarData, info, UnityEngine.Color.green));
            }
        }
    }

    public void reset()
    {
        // Distinct makes sure an item shared by several index keys is recycled only once. Items
        // without buffData are destroyed instead.
        foreach (BuffItem item in buffView.Values.Distinct())
        {
            if (item.buffData != null)
            {
                Pool.Recycle(item.gameObject, item.buffData.effectid.ToString());
            }
            else
            {
                UnityEngine.GameObject.Destroy(item.gameObject);
            }
        }

        BuffViewDict.Clear();
        buffData.Clear();
        buffView.Clear();
    }

    /// <summary>
    /// 获取地图上的阻挡buff
    /// </summary>
    /// <returns></returns>
    public List<MapBuffPos> getBlockBuffItemsList()
    {
        List<MapBuffPos> list = new List<MapBuffPos>();
        foreach (MapBuffInfo info in buffData.Values)
        {
            if (info.effectid == MAP_BLOCK_BUFF_CFG_ID)
            {
                return info.posList;
            }
        }
        return list;
    }
}
