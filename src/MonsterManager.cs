/*
 * Tracks server-side monsters on the current map and builds pooled view objects for them as they
 * come into the hero's sight. Sync, walk, hurt, state-refresh and hurt-broadcast messages update
 * either monEnterDict, which holds pending MonInfo records, or the live MapAvatarData kept by
 * MapAvatarManager. CheckToCreate queues ids that are in sight or attacking the local player.
 * Update builds one queued monster per tick, which moves it out of monEnterDict and records its
 * PlayerVO in monsterInfoDict. The remaining methods query the static monster table by index,
 * monid, scene or wave.
 */
using System.Collections.Generic;
using PrireLin;
using PrireLin.Interfaces;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// 怪物管理器 属于线上逻辑控制
/// </summary>
public class MonsterManager : ManagerTemplate<MonsterManager>, ITickObject
{
    /// <summary>
    /// 怪物类型
    /// </summary>
    public enum MonsterType
    {
        none,

        normal,

        super,

        boss,

        /// <summary>
        /// These aliases share the values of super and boss, so MIDDLE_BOSS == super and BOSS ==
        /// boss.
        /// </summary>
        MIDDLE_BOSS = super,
        BOSS = boss,
    }

    /// <summary>
    /// 怪物静态数据表
    /// </summary>
    private MonDataTbl monsterTbl;

    /// <summary>
    /// 已发送更新地图对象信息
    /// </summary>
    private Dictionary<long, PlayerVO> monsterInfoDict = new Dictionary<long, PlayerVO>();

    /// <summary>
    /// 服务器上的地图上的怪物数据
    /// </summary>
    public Dictionary<long, MonInfo> monEnterDict = new Dictionary<long, MonInfo>();

    /// <summary>
    /// 是否打印
    /// </summary>
    public static bool IsShowLog = false;

    /// <summary>
    /// 待实例化队列
    /// </summary>
    public Queue<long> monsterInitQueue = new Queue<long>();

    public MonsterManager() { }
    static MonsterManager() { }

    protected override void OnInit()
    {
        monsterTbl = ConfigDataManage.getInstance().MonDataTbl;

        // Registers the singleton so the engine calls Update every tick.
        ZALMERIOBaseEngine.AddTickObject(instance);

        //初始化协议监听
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_REFRESH_OBJ_RESP, _OnUpdateMonsterState);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_MONSTER_SYN_RESP, _OnMonsterSyn);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_MONSTER_WALK_RESP, _OnMosterMove);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_SKILL_HURT_RESP, _OnMonsterHurt);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_BROADCAST_HURT_VALUE_RESP, _OnRecvHurtValue);
    }

    protected override void OnDispose()
    {
        ZALMERIOBaseEngine.RemoveTickObject(instance);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_REFRESH_OBJ_RESP, _OnUpdateMonsterState);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_MONSTER_SYN_RESP, _OnMonsterSyn);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_MONSTER_WALK_RESP, _OnMosterMove);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_SKILL_HURT_RESP, _OnMonsterHurt);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_BROADCAST_HURT_VALUE_RESP, _OnRecvHurtValue);

        // reset clears both dictionaries but not monsterInitQueue; any ids left there are dropped
        // by Update because their monEnterDict entries are gone.
        reset();
    }

    public void Update()
    {
        // Nothing is built or sight-checked until the map scene has loaded, so queued ids wait
        // here.
        if (!MapSceneManager.IsSceneLoaded)
        {
            return;
        }
        // At most one monster is built per tick, spreading pool and view setup across frames.
        // Sight is rescanned only once the queue is empty.
        if (monsterInitQueue.Count > 0)
        {
            long npcID = monsterInitQueue.Dequeue();
            // A death or delete message may have removed the record after it was queued; such ids
            // are silently dropped.
            if (monEnterDict.ContainsKey(npcID))
            {
                createMonster(monEnterDict[npcID]);
            }
        }
        else
        {
            UpdateMonsterSight();
        }
    }

    private void OnSeneEntered(params object[] args)
    {
    }

    public void UpdateMonsterSight()
    {
        // Queues every pending monster now in sight. CheckToCreate skips ids already queued, so
        // repeated scans add no duplicates.
        foreach (MonInfo info in monEnterDict.Values)
        {
            CheckToCreate(info);
        }
    }

    private void _OnMonsterHurt(params object[] args)
    {
        // Each handler takes its payload from args[1].
        MapSkillHurtResp monsterHurtResp = args[1] as MapSkillHurtResp;

        for (int i = 0; i < monsterHurtResp.hurt_list.Length; i++)
        {
            HurtList12403 hurt = monsterHurtResp.hurt_list[i];
            // hurt.type is the type of the one being hit.
            switch (hurt.type)
            {
                case (int)PlayerData.PlayerType.Monster:
                    {
                        // Only a monster with no view yet has its pending record's HP set.
                        // Example: befor_hp 500 and hurt_value 120 give cur_hp 380.
                        if (getAvatarData(hurt.hurted_id) == null)
                        {
                            if (monEnterDict.ContainsKey(hurt.hurted_id))
                            {
                                MonInfo info = monEnterDict[hurt.hurted_id];
                                info.cur_hp = hurt.befor_hp - hurt.hurt_value;
                                info.max_hp = hurt.max_hp;
                            }
                            else
                            {
                                JZLog.LogError("  Monster Hurt  Not Found Monster     :" + hurt.hurted_id, string.Empty);
                            }
                        }
                        // Runs whether or not the monster is built, passing the monster id and
                        // owner name.
                        if (hurt.owner_id != 0)
                        {
                            EventManager.instance.DispatchEvent(MonsterManager.instance, "EVENT_MONSTER_OWNER", new object[] { hurt.hurted_id, hurt.owner_name });
                        }
                    }
                    break;
                default:
                    {
                        // A monster hit the local player: if that monster has no view yet, it is
                        // queued even when out of sight.
                        if (hurt.attack_type == (int)PlayerData.PlayerType.Monster)
                        {
                            if (ManagerTemplate<PlayerManager>.instance.isMe(hurt.hurted_id, (PlayerData.PlayerType)hurt.type))
                            {
                                if (getAvatarData(hurt.attack_id) == null)
                                {
                                    if (monEnterDict.ContainsKey(hurt.attack_id))
                                    {
                                        CheckToCreate(monEnterDict[hurt.attack_id], true);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }
    }

    private void _OnRecvHurtValue(params object[] args)
    {
        MapBroadcastHurtValueResp broadcastResp = args[1] as MapBroadcastHurtValueResp;

        // Only built monsters react; the broadcast does not touch a pending record in
        // monEnterDict.
        MapAvatarData avatarData = getAvatarData(broadcastResp.id);

        if (avatarData != null)
        {
            avatarData.PlayerVO.curHP = broadcastResp.cur_hp;
            avatarData.PlayerVO.maxHP = broadcastResp.max_hp;
            ZALMERIOBaseEngine.AddTickObject(new NumberPopupEffectAction(avatarData, broadcastResp.hurt_value, NumberPopView.ColorType.green));
            avatarData.PlayerView.UpdateBlood(false);
        }

    }

    private void _OnUpdateMonsterState(params object[] args)
    {
        MapRefreshObjResp _resp = args[1] as MapRefreshObjResp;
        if (_resp.obj_type == (long)PlayerData.PlayerType.Monster)
        {
            MapAvatarData mapAvatarData = ManagerTemplate<MapAvatarManager>.instance.getAvatarData(_resp.obj_id, (PlayerData.PlayerType)_resp.obj_type);

            // Only the dead status is acted on here; other statuses are ignored.
            if (_resp.status == (int)MonsterAction.dead) //监听死亡
            {
                if (monEnterDict.ContainsKey(_resp.obj_id))
                {
                    monEnterDict.Remove(_resp.obj_id);
                }
                if (mapAvatarData != null)
                {
                    // The dead monster's view is not recycled here; it stays registered with HP 0
                    // and only its monsterInfoDict entry is dropped.
                    mapAvatarData.PlayerVO.curHP = 0;
                    if (monsterInfoDict.ContainsKey(_resp.obj_id))
                    {
                        monsterInfoDict.Remove(_resp.obj_id);
                    }
                    else
                    {
                        JZLog.LogError("----mon dead------dict---del---not found--: " + _resp.obj_id, string.Empty);
                    }
                }
            }
        }
    }

    private void _OnMonsterSyn(params object[] args)
    {
        MapMonsterSynResp synMonsterResp = args[1] as MapMonsterSynResp;
        // Entries are handled before deletions within the same message.
        if (synMonsterResp.mon_enter_info.Length > 0)
        {
            if (IsShowLog)
                TipsManager.ShowOTTip("entermon", synMonsterResp.mon_enter_info.Length.ToString());

            // 处理怪物出现
            foreach (MonInfo info in synMonsterResp.mon_enter_info)
            {
                bool isFind = false;
                MapAvatarData tempMap = getAvatarData(info.id);
                if (tempMap != null)
                {
                    if (IsShowLog)
                        TipsManager.ShowOTTip("sameMonster");
                    // A complete existing view is refreshed in place and not requeued. An
                    // incomplete one is recycled and then handled like a new monster.
                    if (tempMap.PlayerVO != null && tempMap.PlayerView != null)
                    {
                        tempMap.PlayerVO.curGridPos = new Vector2(info.pos_x, info.pos_y);
                        tempMap.PlayerVO.curHP = info.cur_hp;
                        tempMap.PlayerVO.maxHP = info.max_hp;
                        isFind = true;
                    }
                    else
                    {
                        ManagerTemplate<MapAvatarManager>.instance.RecycleAvatar(tempMap);
                    }
                }
                // The record is stored, overwriting any older one, and then tested for sight.
                if (!isFind)
                {
                    if (monEnterDict.ContainsKey(info.id))
                    {
                        isFind = true;
                        monEnterDict[info.id] = info;
                    }
                    else
                        monEnterDict.Add(info.id, info);

                    CheckToCreate(info);
                }
            }
        }
        if (synMonsterResp.del_mon_ids.Length > 0)
        {
            if (IsShowLog)
                TipsManager.ShowOTTip("existmon", synMonsterResp.del_mon_ids.Length.ToString());
            //处理怪物消失
            foreach (long id in synMonsterResp.del_mon_ids)
            {
                // A deleted id is removed from the pending records, from monsterInfoDict and, if
                // built, from the live avatars.
                if (monEnterDict.ContainsKey(id))
                {
                    monEnterDict.Remove(id);
                }
                if (monsterInfoDict.ContainsKey(id))
                {
                    monsterInfoDict.Remove(id);
                }

                MapAvatarData tempMap = getAvatarData(id);
                if (tempMap != null)
                {
                    ManagerTemplate<MapAvatarManager>.instance.RecycleAvatar(tempMap);
                }
            }
        }
    }

    private void createMonster(MonInfo info)
    {
        // Building consumes the pending record, so later sight scans cannot queue this id again.
        if (monEnterDict.ContainsKey(info.id))
        {
            monEnterDict.Remove(info.id);
        }
        // A view already built for this id is recycled and forgotten first. Without this,
        // monsterInfoDict.Add would throw on the duplicate key.
        if (monsterInfoDict.ContainsKey(info.id))
        {
            MapAvatarData tempMap = getAvatarData(info.id);
            if (tempMap != null)
            {
                ManagerTemplate<MapAvatarManager>.instance.RecycleAvatar(tempMap);
            }
            if (monsterInfoDict.ContainsKey(info.id))
            {
                monsterInfoDict.Remove(info.id);
            }
        }


        // Names the object from monster_id plus the type name. Example: monster_id 1001 gives
        // "1001Monster". monster_id differs from the unique info.id used as the dictionary key.
        string playerKey = info.monster_id.ToString() + PlayerData.PlayerType.Monster.ToString();
        GameObject mapElement = Pool.Get(PlayerData.PlayerType.Monster.ToString(), ResConfig.MAP_MONSTER_VIEW, null);
        mapElement.SetActive(true);
        mapElement.name = playerKey;
        PlayerVO monsterVO = mapElement.GetComponent<PlayerVO>();
        //临时确认方向
        if (info.monster_id == 900001)
        {
            // The direction is set on info before InitData reads it, so the pending record changes
            // too.
            info.dir = (int)Constant.CharacterFaceId.CHARACTER_FACE_RIGHT1;
        }
        monsterVO.InitData(info);

        MapAvatarData tempMapAvatar = MapAvatarData.CreateAvatarData(monsterVO, mapElement);

        ManagerTemplate<MapAvatarManager>.instance.addAvatarData(tempMapAvatar);
        // Keyed by the unique id; the removal above keeps this Add from meeting a duplicate.
        monsterInfoDict.Add(info.id, tempMapAvatar.PlayerVO);


        // The same monster_id also dispatches this event, carrying the new PlayerVO.
        if (info.monster_id == 900001)
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "test0330", new object[] { monsterVO });
        }
    }

    /// <summary>
    /// 通过id取怪物信息
    /// </summary>
    /// <param name="id">怪物唯一id</param>
    public MapAvatarData getAvatarData(long id)
    {
        // Returns null while the monster exists only as a pending record.
        return ManagerTemplate<MapAvatarManager>.instance.getAvatarData(id, PlayerData.PlayerType.Monster);
    }

    private void _OnMosterMove(params object[] args)
    {
        MapMonsterWalkResp mosterWalkResp = args[1] as MapMonsterWalkResp;
        // monster_id here is the same unique map id that keys monEnterDict.
        MapAvatarData tempAData = getAvatarData(mosterWalkResp.monster_id);
        if (tempAData != null)
        {
            PlayerVO tempVO = tempAData.PlayerVO;
            if (tempVO != null)
            {
                // A built monster gets a target cell and a move time taken from its infoSpeed; the
                // view does the movement.
                tempVO.toGridPos = new Vector2(mosterWalkResp.pos_x, mosterWalkResp.pos_y);
                tempVO.toGridTime = tempVO.infoSpeed;
                tempVO.IsMoveStop = mosterWalkResp.mode;
            }
        }
        else
        {
            // An unbuilt monster has its pending position and direction updated and is rechecked,
            // so it is built once it walks into sight.
            if (monEnterDict.ContainsKey(mosterWalkResp.monster_id))
            {
                monEnterDict[mosterWalkResp.monster_id].pos_x = mosterWalkResp.pos_x;
                monEnterDict[mosterWalkResp.monster_id].pos_y = mosterWalkResp.pos_y;
                monEnterDict[mosterWalkResp.monster_id].dir = mosterWalkResp.dir;
                CheckToCreate(monEnterDict[mosterWalkResp.monster_id]);
            }
            else
            {
                JZLog.LogError(mosterWalkResp.monster_id + "------monsterMove--miss-----monster---", string.Empty);
            }
        }
    }

    private bool CheckToCreate(MonInfo info, bool isAttacker = false)
    {
        // isAttacker skips the sight test.
        if (ManagerTemplate<PlayerManager>.instance.IsInHeroSightArea(info.pos_x, info.pos_y) || isAttacker)
        {
            // Queue.Contains scans the whole queue. The method returns true even when the id was
            // already queued.
            if (!monsterInitQueue.Contains(info.id))
                monsterInitQueue.Enqueue(info.id);
            return true;
        }
        return false;
    }

    public void reset()
    {
        // Neither the queue nor any live view is touched.
        monEnterDict.Clear();
        monsterInfoDict.Clear();
    }

    /// <summary>
    /// 通过怪物index找到怪物静态数据
    /// </summary>
    /// <returns>怪物静态数据</returns>
    public MonData getMonsterByIndex(long index)
    {
        // Returns the first row whose index matches, or the default when none does.
        return monsterTbl.data.Find(e => e.index == index);
    }

    public List<MonData> getMonstersByIndex(long index)
    {
        return monsterTbl.data.FindAll(e => e.index == index);
    }

    /// <summary>
    /// 通过怪物MonID找到怪物静态数据
    /// </summary>
    /// <returns>怪物静态数据</returns>
    public MonData getMonsterByMonID(long monID)
    {
        return monsterTbl.data.Find(e => e.monid == monID);
    }
    public List<MonData> getMonstersByMonID(long monID)
    {
        return monsterTbl.data.FindAll(e => e.monid == monID);
    }

    public List<MonData> GetMonstersBySceneId(long sceneId)
    {
        return monsterTbl.data.FindAll(e => e.sceneId == sceneId);
    }

    /// <summary>
    ///怪物静态数据列表
    /// </summary>
    public List<MonData> allMonsterData
    {
        // Returns the table's own list, so changes made through it affect every lookup here.
        get { return monsterTbl.data; }
    }

    public List<MonData> getMapMonsterByWave(int wave, long sceneId)
    {
        List<MonData> eleData = new List<MonData>();
        // Keeps rows of the given scene whose beginTime holds a wave number equal to wave, in
        // table order.
        for (int i = 0; i < monsterTbl.data.Count; i++)
        {
            if (monsterTbl.data[i].sceneId == sceneId)
            {
                string bTime = monsterTbl.data[i].beginTime;
                if (bTime != null)
                {
                    // Example: beginTime "{wave,3}". The text after the five characters of "wave,"
                    // is "3}". Cutting at "}" leaves "3", which parses to 3.
                    int index = bTime.IndexOf("wave,");
                    if (index != -1)
                    {
                        string left = bTime.Substring(index + 5);
                        int index1 = left.IndexOf("}");
                        string tpmStr = left.Substring(0, index1);
                        if (int.Parse(tpmStr) == wave)
                        {
                            eleData.Add(monsterTbl.data[i]);
                        }
                    }
                }
            }
        }
        return eleData;
    }

    public MonData getMapFirstMonsterByWave(long sceneId, int wave)
    {
        // Uses the same wave parsing as getMapMonsterByWave but returns only the first matching
        // row, or null. The parameters come in the order scene, then wave.
        for (int i = 0; i < monsterTbl.data.Count; i++)
        {
            if (monsterTbl.data[i].sceneId == sceneId)
            {
                string bTime = monsterTbl.data[i].beginTime;
                if (bTime != null)
                {
                    int index = bTime.IndexOf("wave,");
                    if (index != -1)
                    {
                        string left = bTime.Substring(index + 5);
                        int index1 = left.IndexOf("}");
                        string tpmStr = left.Substring(0, index1);
                        if (int.Parse(tpmStr) == wave)
                        {
                            return monsterTbl.data[i];
                        }
                    }
                }
            }
        }
        return null;
    }
}
