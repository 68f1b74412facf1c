/*
 * Unity component holding the state of one unit on the map: a player, a mount or pet, an escort
 * car, a monster or an NPC. One of the InitData overloads fills the shared PlayerAllInfo, grid
 * positions, buffs and body size from the server message and the matching config table, then marks
 * the unit initialised; Reset returns it to defaults. Appearance parts are kept in OutLookDict and
 * either pushed to the PlayerView at once or parked in preRenderOutLookList for other players.
 * Setting curGridPos and toGridPos reaches into the view and the move controller, so the position
 * setters have side effects.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin;
using PrireLin.Managers;

public class PlayerVO : MonoBehaviour
{
    public byte synDirection;   // 0:不处理 1:停止,到目标位置

    /// <summary>
    /// Facing used at spawn; defaults to 1 and is overwritten by the player, pet, monster and NPC
    /// initialisers.
    /// </summary>
    private int init_dir = 1;
    private long config_id;
    private int mineCount = 0;
    /// <summary>
    /// Camp value of other players, set only by the PlayerInfo initialiser and read by Kingdom.
    /// </summary>
    private int force;
    private int bodyHeight;
    private int bodyWidth = 60;
    public long reAttackTime = 0;
	private bool isBoss = false;
    private float buffScale = 1.0f;
    private long monsterId;
    private int everyHpBarNum = 1;
    /// <summary>
    /// Raw unit type from the server; for players, 0 selects the slower base speed in Speed.
    /// </summary>
    private byte playerType = 0; 
    private PlayerData.PlayerType pType = PlayerData.PlayerType.Player;
    private PlayerView view;
    private short _pk_honor;
    private PlayerVO _ownerPlayerVO = null;   // 拥有者的 PlayerVO
    /// <summary>
    /// Parts waiting to be drawn for units whose outlook is not shown immediately; holds at most
    /// one entry per property_id when filled through addPreRenderOutLookList.
    /// </summary>
    private List<NetProtocol.OutlookPopertyList> preRenderOutLookList = new List<NetProtocol.OutlookPopertyList>();//需要预加载的Outlook列表

    public int InitDIR
    {
        get { return init_dir; }
    }
    public long ConfigID
    {
        get { return config_id; }
    }

    public int MineCount
    {
        get { return mineCount; }
        set { mineCount = value; }
    }

    public long MonsterId
    {
        get { return monsterId; }
    }

    public bool IsBoss
    {
        get { return isBoss; }
    }

    public int BodyHeight
    {
        get { return bodyHeight;}
    }

    public int BodyWidth
    { get { return bodyWidth; } }

    public float BuffScale
    {
        get { return buffScale;}
    }

    public int EveryHpBarNum
    {
        get { return everyHpBarNum; }
    }

	/// <summary>
	/// The local player's kingdom comes from the cross-server manager's latest response, falling
	/// back to 1 when none has arrived; every other unit reports its force.
	/// </summary>
	public int Kingdom
	{
		get { 
			if (ManagerTemplate<PlayerManager>.instance.isMe(this))
			{
				if (ManagerTemplate<CrossServiceBattleManager>.instance.nCrossMyInfoResp == null)
					return 1;

				return ManagerTemplate<CrossServiceBattleManager>.instance.nCrossMyInfoResp.kingdom;	
			}
			else
				return force;
		}
	}

    public PlayerData.PlayerType type
    {
        get { return pType; }
    }

    /// <summary>
    /// Looks up the PlayerView component on first use and caches it.
    /// </summary>
    public PlayerView playerView
    {
        get {
            if (view == null)
            {
                view = gameObject.GetComponent<PlayerView>();
            }
            return view;
        }
    }

    public List<NetProtocol.OutlookPopertyList> PreRenderOutLookList
    {
        get
        {
            return preRenderOutLookList;
        }
    }

    /// <summary>
    /// Only the first match found from the end is removed, then the new part goes to the back of
    /// the list.
    /// </summary>
    private void addPreRenderOutLookList(NetProtocol.OutlookPopertyList outLook)
    {
        //先移除原来添加的,再添加
        for (int i = preRenderOutLookList.Count - 1; i >= 0; i--)
        {
            if (outLook.property_id == preRenderOutLookList[i].property_id)
            { 
                preRenderOutLookList.RemoveAt(i);
                break;
            }
        }

        preRenderOutLookList.Add(outLook);
    }

    private void removePreRenderOutLookList(byte propertyId)
    {
        //找到 id 相同的并移除
        for (int i = preRenderOutLookList.Count - 1; i >= 0; i--)
        {
            if (propertyId == preRenderOutLookList[i].property_id)
            {
                preRenderOutLookList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Appearance parts keyed by property_id. The getter recreates the dictionary if it is null,
    /// while TitleList, isRide, isWing and weaponOutlook read the field directly and check for null
    /// themselves.
    /// </summary>
    private Dictionary<byte, NetProtocol.OutlookPopertyList> _OutLookDict = new Dictionary<byte, NetProtocol.OutlookPopertyList>();
	public Dictionary<byte, NetProtocol.OutlookPopertyList> OutLookDict
	{
		get
		{
			if (_OutLookDict == null)
				_OutLookDict = new Dictionary<byte, NetProtocol.OutlookPopertyList>();

			return _OutLookDict;
		}
	}

	private BuffVO _buffVO = new BuffVO();
	public BuffVO buffVO
	{
		get { return _buffVO; }
	}

	private NetProtocol.PlayerAllInfo _playerInfo = new NetProtocol.PlayerAllInfo();
	public NetProtocol.PlayerAllInfo playerInfo
	{
		get { return _playerInfo; }
	}

    public int ServerNO
    {
        get { return _playerInfo.server_no; }
    }

	public int infoSpeed
	{
		get { return _playerInfo.run_speed; }
	}

    public int career
    {
        get { return _playerInfo.career; }
    }

    public int sex
    {
        get { return _playerInfo.sex; }
    }

    public int level
    {
        get { return _playerInfo.lv; }
    }
   
    public string nickName
    {
        get { return _playerInfo.nick_name; }
        set { _playerInfo.nick_name = value; }
    }
    
    public string guildName
    {
        get { return _playerInfo.guild_name; }
    }

    public long guildId
    {
        get { return _playerInfo.guild_id; }
    }

    public long playerID
    {
        get { return _playerInfo.id; }
    }

    public int coin
    {
        get { return _playerInfo.coin; }
    }

    public int bindGold
    {
        get { return _playerInfo.bind_gold; }
    }

    public int gold
    {
        get { return _playerInfo.gold; }
    }

    public long exp
    {
        get { return _playerInfo.exp; }
    }
    public short pk_honor
    {
        get { return _pk_honor; }
    }

    /// <summary>
    /// Keeps a reference to the passed info rather than mapping it, so later changes to that object
    /// show here. Buffs are added to whatever _buffVO already holds; only Reset clears it.
    /// </summary>
    public void InitData(NetProtocol.PlayerAllInfo info)
    {
        pType = PlayerData.PlayerType.Player;
        _playerInfo = info;
        // curGridPos is set first so that toGridPos, whose setter starts a move for units other
        // than the local player, sends the move controller to the cell the unit already occupies.
        curGridPos = new Vector2(info.x, info.y);
        toGridPos = curGridPos;
        this.playerType = info.type;

        for (int i = 0; i < info.buff_infos.Length; i++)
        {
            NetProtocol.PlayerBuffInfo buffInfo = info.buff_infos[i];
            _buffVO.addBuff(buffInfo.buffid, buffInfo, ManagerTemplate<PlayerManager>.instance.GetBuffCfg(buffInfo.buffcid));
        }

        Config.CfgCareer career = ManagerTemplate<PlayerManager>.instance.getCfgCareer(info.career);
        if (career != null)
        {
            bodyHeight = career.bodyHeight;
            bodyWidth = career.bodyWidth;
        }

        IsInited = true;
    }

    /// <summary>
    /// Copies the message into the existing PlayerAllInfo through PlayerData.MapPlayerInfo and
    /// turns its effect list into buffs.
    /// </summary>
    public void InitData(NetProtocol.PlayerInfo info)
    {
        pType = PlayerData.PlayerType.Player;
        force = info.force;
        init_dir = info.dir;
        mineCount = info.mine;
        this.playerType = info.type;
        curGridPos = new Vector2(info.pos_x, info.pos_y);
        toGridPos = curGridPos;
        _pk_honor = info.pk_honor;
        PlayerData.MapPlayerInfo(_playerInfo, info);

        InitBuffData(info.effects);

        // 角色的高度和半宽从职业配置表解析
        Config.CfgCareer career = ManagerTemplate<PlayerManager>.instance.getCfgCareer(info.career);
        if (career != null)
        {
            bodyHeight = career.bodyHeight;
            bodyWidth = career.bodyWidth;
        }

        IsInited = true;
    }

    /// <summary>
    /// Pets are typed as Mount; body size comes from the pet table when the pet_doc_id entry exists
    /// and is left unchanged otherwise.
    /// </summary>
    public void InitData(NetProtocol.PetInfo info)
    {
        pType = PlayerData.PlayerType.Mount;
        init_dir = info.dir;
        config_id = info.pet_doc_id;
        curGridPos = new Vector2(info.pos_x, info.pos_y);
        toGridPos = curGridPos;

        PlayerData.MapPetInfo(_playerInfo, info);
        InitBuffData(info.effects);
        IsInited = true;

        Config.PetData petData = ManagerTemplate<PetManager>.instance.GetPetData((int)config_id);
        if (petData != null)
        {
            bodyHeight = petData.bodyHeight;
            bodyWidth = petData.bodyWidth;
        }
    }

    public PlayerVO ownerPlayerVO
    {
        get { 
            return _ownerPlayerVO; 
        }
    }

    /// <summary>
    /// Escort cars start on their owner's current cell and keep the owner reference for
    /// ownerPlayerVO; no buffs or body size are loaded.
    /// </summary>
    public void InitData(NetProtocol.EscortInfo info, PlayerVO ownerPlayerVO)
    {
        pType = PlayerData.PlayerType.SingleEscortCar;
        config_id = info.escort_id;
        curGridPos = ownerPlayerVO.curGridPos;
        toGridPos = curGridPos;
        PlayerData.MapSingleEscortInfo(_playerInfo, info, ownerPlayerVO);
        _ownerPlayerVO = ownerPlayerVO;
        
        IsInited = true;
    }

    public void InitData(NetProtocol.MonInfo info)
    {
        pType = PlayerData.PlayerType.Monster;
        init_dir = info.dir;
        config_id = info.monster_id;
        curGridPos = new Vector2(info.pos_x, info.pos_y);
        toGridPos = curGridPos;

        PlayerData.MapMonsterInfo(_playerInfo, info);
        InitBuffData(info.effects);

        IsInited = true;
        
        // Monster config supplies body size, the HP per bar segment, the buff scale and the boss
        // flag; isBoss is only set to true here and goes back to false in Reset.
        Config.MonData monster = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(config_id);
        if (monster != null)
        {
            bodyHeight = monster.bodyHeight;
            everyHpBarNum = monster.hpPerBar;
            bodyWidth = monster.bodyWidth;
            buffScale = monster.buffScale / 100*1f;
            monsterId = monster.monid;
            if (monster.type == Config.ConfigGroup.MON_TYPE_BOSS)
            {
                isBoss = true;
            }
        }
        
    }

    public void InitData(NetProtocol.NpcInfo info)
    {
        pType = PlayerData.PlayerType.NPC;
        // When the NPC template is missing, direction, config id and body size keep their earlier
        // values.
        Config.NpcTemplate npcData = ManagerTemplate<NpcManager>.instance.getNpcData(info.npc_doc_id);
        if (npcData != null)
        {
            init_dir = ManagerTemplate<NpcManager>.instance.getNpcData(info.npc_doc_id).direction;
            config_id = info.npc_doc_id;
            bodyHeight = npcData.height;
            bodyWidth = npcData.width;
        }
        curGridPos = new Vector2(info.pos_x, info.pos_y);
        toGridPos = curGridPos;
        PlayerData.MapNPCInfo(_playerInfo, info);
        IsInited = true;
    }

    /// <summary>
    /// Each effect becomes a buff keyed by effect_id with only buffid and buffcid filled; effects
    /// whose config is not found are dropped by BuffVO.addBuff.
    /// </summary>
    private void InitBuffData(NetProtocol.EffectInfo[] effectInfo)
    {
        foreach (NetProtocol.EffectInfo tempBUFF in effectInfo)
        {
            NetProtocol.PlayerBuffInfo buffInfo = new NetProtocol.PlayerBuffInfo();
            buffInfo.buffid = tempBUFF.effect_id;
            buffInfo.buffcid = tempBUFF.effect_cid;
            _buffVO.addBuff(buffInfo.buffid, buffInfo, ManagerTemplate<PlayerManager>.instance.GetBuffCfg(buffInfo.buffcid));
        }
    }

    public bool HasDisableBuff()
    {
        return _buffVO.HasDisableBuff();
    }

    /// <summary>
    /// Rebuilds the part dictionary if needed, resends every part and clears IsMoveStop.
    /// </summary>
    public void RefreshOutlook()
    {
        InitOutlookInfo();
        IsMoveStop = 0;
    }

    /// <summary>
    /// 玩家部件属性需要立即显示.true:立即显示，false:需要读取的组合放到List中，在合适时重新显示
    /// </summary>
    public bool isImmediatelyShowOutLook()
    {
        // NPCs, monsters, mounts, escort cars and the local player's own character, pet and escort
        // are drawn at once; parts of any other unit, such as other players, are deferred to the
        // pending list.
        return type == PlayerData.PlayerType.NPC
            || type == PlayerData.PlayerType.Monster
            || type == PlayerData.PlayerType.Mount
            || type == PlayerData.PlayerType.SingleEscortCar
            || ManagerTemplate<PlayerManager>.instance.isMe(this)
            || ManagerTemplate<PlayerManager>.instance.isMyPet(this)
            || ManagerTemplate<PlayerManager>.instance.isMyEscort(this)
            ;
    }

    private void dellayOrRefresh(NetProtocol.OutlookPopertyList item)
    {
        if (isImmediatelyShowOutLook())
        {
            playerView.UpdatePlayerOutLook(item);
        }
        else
        {
            //放到需要预加载的列表,在合适的时候再显示
            addPreRenderOutLookList(item);
        }
    }

    private void InitOutlookInfo()
    {
        if (_playerInfo == null) return;
        if (_playerInfo.outlook_property == null) return;

        // The server list is read only while the dictionary is empty, so after the first call the
        // dictionary stays the source of truth until Reset clears it; a repeated property_id keeps
        // its first entry.
        if (OutLookDict.Count == 0)
        {
            for (int i = 0; i < _playerInfo.outlook_property.Length; i++)
            {
                NetProtocol.OutlookPopertyList item = _playerInfo.outlook_property[i];
                if (!_OutLookDict.ContainsKey(item.property_id))
                    _OutLookDict.Add(item.property_id, item);
            }
        }

        foreach (NetProtocol.OutlookPopertyList item in _OutLookDict.Values)
        {
            dellayOrRefresh(item);

        }
    }

    /// <summary>
    /// Server updates bypass isImmediatelyShowOutLook and draw the part at once, so any pending
    /// copy of the same property is dropped afterwards.
    /// </summary>
    public void UpdateOutlookData(NetProtocol.OutlookPopertyList outlookData)
    {
        OutLookDict[outlookData.property_id] = outlookData;
        playerView.UpdatePlayerOutLook(outlookData);
        removePreRenderOutLookList(outlookData.property_id); //如果有存在预绘制队列中，绘制完成时移除
    }

    public void refreshOutlookData()
    {
        bool isBodyClothesIdExist = false;//是否身体部位模型是否存在
        foreach (var item in OutLookDict)
        {
            // Either BODY_1 or CLOTHES counts as a body; a player with neither gets the career's
            // default body from the view.
            if (item.Value.property_id == (byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_BODY_1
                || item.Value.property_id == (byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_CLOTHES)
            {
                isBodyClothesIdExist = true;
            }
            dellayOrRefresh(item.Value);
        }
        //如果没有身体模型，则使用默认部件
        if (!isBodyClothesIdExist && type == PlayerData.PlayerType.Player)
        {
            playerView.updateBodyOutLookByCareerDefault();
        }
    }

	public NetProtocol.OutlookPopertyList TitleList
	{
		get
		{
			if (_OutLookDict == null || _OutLookDict.Count == 0) return null;
			if (!_OutLookDict.ContainsKey((byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_TITLE)) return null;
			return _OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_TITLE];
		}
	}

    public NetProtocol.OutlookPopertyList GetOutLook(PlayerData.OutlookProperty property)
    {
        if (OutLookDict.ContainsKey((byte)property))
        {
            return OutLookDict[(byte)property];
        }
        return null;
    }

    public bool HasClothes()
    {
        return GetOutLook(PlayerData.OutlookProperty.OUTLOOK_PROPERTY_CLOTHES) != null;
    }



    public Vector2 curGridPos 
    {
        get { return _curgridPos; } 
        set 
        {
            // The cover check only runs when the cell actually changes, so repeated sets with the
            // same value do nothing.
            if (_curgridPos != value)
            {
                _curgridPos = value;
                // 同步角色位置, 如果这个位置在遮罩.
                playerView.checkInCover();
            }
        }
    }
    private Vector2 _curgridPos;

    public Vector2 toGridPos
    {
        get { return _toGridPos; }

        set
        {
            _toGridPos = value;
            // Unity's overloaded null check: if the component has been destroyed, the value is
            // stored but no move is started.
            if (this == null) return;
            // Only other units are driven to the new cell here; the local player's movement is not
            // started by this setter.
            if (ManagerTemplate<PlayerManager>.instance.isMe(this) == false)
            {
                if (PlayerMoveContrl == null)
                    PlayerMoveContrl = this.GetComponent<PlayerMoveController>();

                if (PlayerMoveContrl != null)
                    PlayerMoveContrl.MoveToGrid(_toGridPos);
            }
        }
    }
    private Vector2 _toGridPos;

    public int maxHP
    {
        get { return _playerInfo.hp_lim; }
        set { _playerInfo.hp_lim = value; }
    }

    public int maxMP
    {
        get { return _playerInfo.mp_lim; }
        set { _playerInfo.mp_lim = value;}
    }

    /// <summary>
    /// Negative mana and health read and store as 0, so isDead treats any non-positive HP as dead.
    /// </summary>
    public int curMP
    {
        get { return _playerInfo.mp <= 0 ? 0 : _playerInfo.mp; }
        set { _playerInfo.mp = value <= 0 ? 0 : value; }
    }

    public int curHP
    {
        get { return _playerInfo.hp <= 0 ? 0 : _playerInfo.hp; }
        set { _playerInfo.hp = value <= 0 ? 0 : value; }
    }
    public long PKValue
    {
		get { return _playerInfo.pk_value; }
    }

    public long team_id
    {
        get { return _playerInfo.team_id; }
    }

    private float stepSpeed = 0;
    /// <summary>
    /// Computed once and cached in stepSpeed; Reset sets it back to 0 so the next read recomputes
    /// it for the new unit type.
    /// </summary>
    public float Speed
    {
        get
        {
            if (stepSpeed == 0)
            {
                float speed = 208f;

                // Players with playerType 0 use 208 and any other player type uses 320; monsters
                // use 320 and every other unit 208. A speed of 320 gives a gridSpeed about 1.54
                // times that of 208, so its stepSpeed is about 0.65 as large.
                if (type == PlayerData.PlayerType.Player)
                {
                    if (playerType == 0)
                    {
                        speed = 208f;
                    }
                    else 
                    {
                        speed = 320f;
                    }
                }
                else if (type == PlayerData.PlayerType.Monster)
                {
                    speed = 320f;
                }
                else
                {
                    speed = 208f;
                }

                float gridSpeed = speed * 1f / 1000f * GameConfig.FRAME_RATE;
                // 参考值 gridSpeed = 1.5 的时候 stepSpeed = 0.0625, 符合这个引擎计算公式 
                stepSpeed = 0.09375f / gridSpeed;
            }
            return stepSpeed;
        }

        // Only escort cars accept an explicit step value; sets on any other unit type are ignored.
        set 
        {
            if (type == PlayerData.PlayerType.SingleEscortCar)
            {
              
                this.stepSpeed = value;
            }
        }
    }

    private bool IsInited = false;
    public bool HasInited
    {
        get { return IsInited; }
    }

    private long moveEndTime = 0;
    public long toGridTime 
    {
        get { return moveEndTime; }
        set { moveEndTime = value; }
    }

    /// <summary>
    /// Cleared by RefreshOutlook and Reset.
    /// </summary>
    public short IsMoveStop = 0;
    PlayerMoveController PlayerMoveContrl;

    /// <summary>
    /// Returns the component to an uninitialised state with an empty outlook dictionary, no buffs
    /// and a fresh PlayerAllInfo; fields such as body size, config id, positions and the pending
    /// outlook list keep their values.
    /// </summary>
    public void Reset()
    {
        IsInited = false;
        stepSpeed = 0;
        _OutLookDict.Clear();
        IsMoveStop = 0;

        //restore player info to default values.
        mineCount = 0;
        isBoss = false;
        _buffVO.Reset();
        _playerInfo = new NetProtocol.PlayerAllInfo();
    }

    internal bool isDead()
    {
        return curHP <= 0;
    }

    public bool IsShowedFightMark = false;

    public bool HasGuild()
    {
        // A guild counts only when both a non-empty name and a positive id are present.
        return !string.IsNullOrEmpty(_playerInfo.guild_name) && _playerInfo.guild_id > 0;
    }

    /// <summary>
    /// A mount part counts as ridden unless its cfg_id and fashion_id are both 0 and it has no
    /// extra_data; isWing applies the same test to the wing part.
    /// </summary>
    public bool isRide
    {
        get
        {
            if (_OutLookDict == null || _OutLookDict.Count == 0) return false;
            if (!_OutLookDict.ContainsKey((byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_MOUNT)) return false;
            NetProtocol.OutlookPopertyList list = _OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_MOUNT];
            if (list.cfg_id == 0 && list.fashion_id == 0 && (list.extra_data == null || list.extra_data.Length <= 0)) return false;

            return true;
        }
    }

    public bool isWing
    {
        get
        {
            if (_OutLookDict == null || _OutLookDict.Count == 0) return false;
            if (!_OutLookDict.ContainsKey((byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING)) return false;
            NetProtocol.OutlookPopertyList list = _OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING];
            if (list.cfg_id == 0 && list.fashion_id == 0 && (list.extra_data == null || list.extra_data.Length <= 0)) return false;

            return true;
        }
    }

    public NetProtocol.OutlookPopertyList weaponOutlook
    {
        get 
        {
            if (_OutLookDict == null || _OutLookDict.Count == 0) return null;
            if (_OutLookDict.ContainsKey((byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON))
            {
                return _OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON];
            }
            else
            {
                return null;
            }
        }
    }
	
	/// <summary>
	/// Stores the new count, then asks the view to redraw the name label when the view exists.
	/// </summary>
	public void UpdateMine(short number)
	{
		this.mineCount = number;
		if(playerView != null)
			playerView.UpdatePlayerName();
	}
	
	/// <summary>
	/// 更改昵称
	/// </summary>
	public void UpdateNickName(string name)
	{
		this.nickName = name;
		if(playerView != null)
			playerView.UpdatePlayerName();
	}

}
