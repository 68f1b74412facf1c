/*
 * Runs the local player's combat state. OnInit registers protocol and event listeners, and the
 * server's replies and broadcasts for skill results, damage, healing, mana and forced movement are
 * turned into tick actions on ZALMERIOBaseEngine. Shared state includes the selected target, an
 * enemy list built from players who damaged the local player, per-skill and public cooldown
 * deadlines in CurServerTime units, and flags for auto-attack, re-attack and fight-back.
 * RequestUseSkill marks a request as pending and predicts cooldowns locally; the USE_SKILL_RESP
 * handler replaces them with server values and reopens requests, and IsUsingSkillComp reopens them
 * after a timeout. Target search scans scene avatars, filters players by PK mode or the fight-back
 * list, and either takes the nearest candidate or cycles through candidates not yet chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Patterns;
using NetProtocol;
using Config;

public class FightManager : ManagerTemplate<FightManager>
{
    //////////技能使用类型
    public const int USESKILLTYPE_AUTO = 0;
    public const int USESKILLTYPE_MANUAL = 1;
    public const int USESKILLTYPE_TASK = 2;
    public const int USESKILLTYPE_FIGHTBACK = 3;

    public WaitForSkillCDComp waitCDAction;

    /// <summary>
    /// Backing field for the static EnableReattack, which reads and writes it on the singleton
    /// instance. RequestUseSkill sets it true, and the skill reply queues a ReAttackAction only
    /// while it is still true.
    /// </summary>
    private bool canReATK;
    public static bool EnableFightBack = false;
    public static bool EnableReattack {
        get { return ManagerTemplate<FightManager>.instance.canReATK; }
        set { ManagerTemplate<FightManager>.instance.canReATK = value; }
    }
    /// <summary>
    /// Assigned only in SetAutoATKState (true) and CleanAutoATKState (false), and exposed read-only
    /// through ENABLE_AUTO_ATK.
    /// </summary>
    private bool EnableAutoATK = false;
    public const string ATTACK_TARGET = "attack_target";

    public static bool ENABLE_AUTO_ATK { get { return ManagerTemplate<FightManager>.instance.EnableAutoATK; } }
    /// <summary>
    /// Holds the ConfigID of the last monster passed to SetSelectedAvatar, and stays -1 until one
    /// is selected; selecting a player leaves it unchanged.
    /// </summary>
    private long lastSelectIndex = -1;
    public long LastSelectIndex { get { return lastSelectIndex; } set { lastSelectIndex = value; } }
    //////////////战斗状态
    private bool isFightingState = false;
    /// <summary>
    /// The setter dispatches FIGHT_STATE_CHANGE on every assignment, even when the value is the
    /// same, so CleanAutoATKState raises the event each time it runs.
    /// </summary>
    public bool IsFightingState {
        get { return isFightingState; }
        set {
            isFightingState = value;
            EventManager.instance.DispatchEvent(ManagerTemplate<FightManager>.instance, "FIGHT_STATE_CHANGE");
        }
    }

    /// <summary>
    /// The currently selected avatar; selectedTarget and selectedTargetVO give null when it is
    /// null.
    /// </summary>
    private MapAvatarData curTarget;
    public GameObject selectedTarget {
        get {
            if (curTarget != null) return curTarget.AvatarView;
            return null;
        }
    }
    public PlayerVO selectedTargetVO {
        get {
            if (curTarget != null) return curTarget.PlayerVO;
            return null;
        }
    }
    public MapAvatarData selectedAvatar { get { return curTarget; } }

    //敌人列表（攻击目标）包括：怪物 已经攻击自己的玩家  (附近)
    private List<PlayerVO> enemyList = null;
    /// <summary>
    /// Created empty on first read. AddToEnemyList and OnSceneEntered use the field directly and
    /// depend on OnInit having created it.
    /// </summary>
    public List<PlayerVO> EnemyList { get { if (enemyList == null) enemyList = new List<PlayerVO>(); return enemyList; } set { enemyList = value; } }

    public PlayerVO AttackTarget { get; set; }

    private List<FightBackPlayer> _fightBackList;
    /// <summary>
    /// Merged by id in _OnGetAllFightBackList. While any listed player is present in the scene,
    /// _GetCurModeValidPlayerTarget uses these players in place of PK-mode filtering.
    /// </summary>
    public List<FightBackPlayer> fightBackList { get { if (_fightBackList == null) _fightBackList = new List<FightBackPlayer>(); return _fightBackList; } set { _fightBackList = value; } }

    /// <summary>
    /// The last ALLY_BE_UNDER_ATTACK_RESP payload, read after the REQASSIST notification and
    /// cleared on scene entry.
    /// </summary>
    public AllyBeUnderAttackResp AllyBUAtkResp { get; set; }

    /// <summary>
    /// Registered as a tick object in OnInit with a delay of 0 and removed in OnDispose.
    /// </summary>
    private PlayerHurtDelayAction playerHurtDelayAction;
    /// <summary>
    /// Server time in seconds (CurServerTimeSec) of the last positive damage dealt to the local
    /// player by another player; -1 means none since the last scene entry.
    /// </summary>
    public long lastBeAttackedTime = -1;

    /// <summary>
    /// Keeps non-null enemies whose avatar getAvatarData still finds by id and type, in their
    /// original order. The result is a new list, so a reference to the old list keeps the removed
    /// entries.
    /// </summary>
    public void RebuildEnemyList()
    {
        List<PlayerVO> resultList = new List<PlayerVO>();
        EnemyList.ForEach((e) =>
        {
            if (e == null) return;
            if (ManagerTemplate<MapSceneManager>.instance.getAvatarData(e.playerID, e.type) == null) return;
            resultList.Add(e);
        });
        EnemyList = resultList;
    }

    /// <summary>
    /// The first pass only checks for a match, so the list is replaced only when the id is present.
    /// The rebuild then drops every entry with that playerID, duplicates included, whatever their
    /// type.
    /// </summary>
    public void RemoveEnemyList(long playerId)
    {
        if (EnemyList.Count > 0)
        {
            bool isExist = false;
            for (int i = 0; i < EnemyList.Count; i++)
            {
                if (EnemyList[i].playerID == playerId)
                {
                    isExist = true;
                    break;
                }
            }
            if (isExist)
            {
                List<PlayerVO> resultList = new List<PlayerVO>();
                for (int i = 0; i < EnemyList.Count; i++)
                {
                    long targetID = EnemyList[i].playerID;
                    if (targetID != playerId)
                    {
                        resultList.Add(EnemyList[i]);
                    }
                }
                EnemyList = resultList;
            }
        }
    }

    /// <summary>
    /// 设置选中的avatar
    /// </summary>
    /// <param name="target">Target.</param>
    public void SetSelectedAvatar(PlayerVO targetVO)
    {
        // A null VO does nothing and keeps the current target. Otherwise the VO is resolved to its
        // scene avatar by id and type and handed to the MapAvatarData overload.
        if (targetVO != null)
        {
            MapAvatarData data = ManagerTemplate<MapSceneManager>.instance.getAvatarData(targetVO.playerID, targetVO.type);
            SetSelectedAvatar(data);
        }
    }
    /// <summary>
    /// Replaces curTarget without turning off the previous target's highlight, which only
    /// cleanCurTarget does, and records the ConfigID for monsters only.
    /// </summary>
    public void SetSelectedAvatar(MapAvatarData target)
    {
        curTarget = target;
        if (target.AvatarType == PlayerData.PlayerType.Monster && target.PlayerVO != null)
        {
            lastSelectIndex = target.PlayerVO.ConfigID;
        }
    }

    /// <summary>
    /// Collects the unblocked grid points on the four diagonals at distances skillDistance down to
    /// 1 and returns a random one. For vo2 (10,10) and skillDistance 2 it checks
    /// (12,12),(12,8),(8,12),(8,8) and then (11,11),(11,9),(9,11),(9,9). When no point is free, or
    /// skillDistance is below 1, vo2 itself is returned.
    /// </summary>
    private Vector2 _GetRecommedPoint(Vector2 vo2, int skillDistance)
    {
        Vector2 resultVector2 = vo2;
        List<Vector2> recommedMovePointList = new List<Vector2>();
        for (int i = skillDistance; i >= 1; i--)
        {
            //右上方
            Vector2 tempPoint = new Vector2(vo2.x + i, vo2.y + i);
            // Coordinates are truncated by the int cast before being turned into a grid index for
            // the block test.
            int tempIndex = MapSceneManager.PathGrid.GetIndex((int)tempPoint.x, (int)tempPoint.y);
            if (!MapSceneManager.PathGrid.IsNodeBlocked(tempIndex))
                recommedMovePointList.Add(tempPoint);

            //右下方
            tempPoint = new Vector2(vo2.x + i, vo2.y - i);
            tempIndex = MapSceneManager.PathGrid.GetIndex((int)tempPoint.x, (int)tempPoint.y);
            if (!MapSceneManager.PathGrid.IsNodeBlocked(tempIndex))
                recommedMovePointList.Add(tempPoint);

            //左上方
            tempPoint = new Vector2(vo2.x - i, vo2.y + i);
            tempIndex = MapSceneManager.PathGrid.GetIndex((int)tempPoint.x, (int)tempPoint.y);
            if (!MapSceneManager.PathGrid.IsNodeBlocked(tempIndex))
                recommedMovePointList.Add(tempPoint);

            //左下方
            tempPoint = new Vector2(vo2.x - i, vo2.y - i);
            tempIndex = MapSceneManager.PathGrid.GetIndex((int)tempPoint.x, (int)tempPoint.y);
            if (!MapSceneManager.PathGrid.IsNodeBlocked(tempIndex))
                recommedMovePointList.Add(tempPoint);
        }

        if (recommedMovePointList.Count > 0)
        {
            //随机选取一点作为目标点
            int tempRandom = UnityEngine.Random.Range(0, recommedMovePointList.Count);
            resultVector2 = recommedMovePointList[tempRandom];
        }
        return resultVector2;
    }

    #region 初始化和释放
    ///////////////////////////////////////////////////////////////////////////////////
    protected override void OnInit()
    {
        //攻击返回
        ProtocolManager.instance.AddProtocolListent(CommandCode.USE_SKILL_RESP, _OnUseSkillComplete);
        // In each protocol handler below, args[1] carries the decoded message; the USE_SKILL_RESP
        // handler also reads a status from args[0].
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_BROADCAST_USE_SKILL_RESP, _onPlayerUsedSkill);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_SKILL_HURT_RESP, _OnPlayerHurt);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_SKILL_TREAT_RESP, _OnPlayerRecoveryHP);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_SKILL_EFFECT_3_RESP, _OnPlayerRecoveryMP);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_SKILL_EFFECT_12_RESP, _OnGetMoveStep);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_SKILL_EFFECT_13_RESP, _OnGetMovePosition);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_SKILL_EFFECT_19_RESP, _OnPushBackPosition);
        //参见 PlayerManager.PlayerDie
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_PLAYER_DIE_TIPS_RESP, _PlayerDieResp);

        ProtocolManager.instance.AddProtocolListent(CommandCode.ALLY_BE_UNDER_ATTACK_RESP, _OnUpdateAttackResp);

        // Replies with the fight-back players are merged into fightBackList by
        // _OnGetAllFightBackList.
        ProtocolManager.instance.AddProtocolListent(CommandCode.FIGHT_BACK_PLAYERS_RESP, _OnGetAllFightBackList);
        EventManager.instance.AddEventListener(EventManager.instance, "EQUIP_SKILL_UPDATE", UpdateEquipSkill);
        // Both the mini-map path guide and general user input go to UserInputCancelAutoSkill, so
        // either one stops auto-attack and re-attack.
        EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, "MINI_MAP_PATH_GUIDE", UserInputCancelAutoSkill);
        EventManager.instance.AddEventListener(EventManager.instance, "USER_INPUT", UserInputCancelAutoSkill);
        // The end of joystick movement runs OnArrivedPosition, which may turn auto-attack back on.
        EventManager.instance.AddEventListener(EventManager.instance, "JOY_STICK_MOVE_END", OnArrivedPosition);
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", OnSceneEntered);
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "PLAYER_SOBER", OnPlayerSober);

        //add cd
        Skillcfg pickSkill = ManagerTemplate<SkillManager>.instance.GetSkillCfg(160001, 1);
        // Seeds the cooldown entry for skill 160001 with its level-1 configured cdTime. Other
        // entries hold absolute server-time deadlines; this one holds the configured value until a
        // request or reply for that skill overwrites it. The dictionary already exists because of
        // its field initializer.
        skillCDDict[160001] = pickSkill.cdTime;

        // OnSceneEntered and AddToEnemyList use this field without a null check.
        enemyList = new List<PlayerVO>();

        playerHurtDelayAction = new PlayerHurtDelayAction(0f);
        ZALMERIOBaseEngine.AddTickObject(playerHurtDelayAction);
    }

    /// <summary>
    /// When auto-attack is on, PLAYER_SOBER queues a ReAttackAction so attacking continues;
    /// otherwise the event is ignored.
    /// </summary>
    void OnPlayerSober(params object[] args)
    {
        if (!ENABLE_AUTO_ATK)
            return;
        ZALMERIOBaseEngine.AddTickObject(new ReAttackAction());
    }

    /// <summary>
    /// 吟唱技能重新攻击
    /// </summary>
    /// <param name="args"></param>
    void _OnUpdateAttackResp(params object[] args)
    {
        // The payload is stored before the PureMVC REQASSIST notification is sent, so whatever
        // handles the notification can read AllyBUAtkResp.
        AllyBUAtkResp = args[1] as AllyBeUnderAttackResp;
        Facade.Instance.SendNotification("REQASSIST");
    }


    void _OnGetAllFightBackList(params object[] args)
    {
        // Entries are matched by id: an existing entry gets the new time and an unknown player's
        // response object is appended. This handler never removes anything.
        FightBackPlayersResp resp = args[1] as FightBackPlayersResp;
        FightBackPlayer temp;
        for (int i = 0; i < resp.players.Length; i++)
        {
            temp = fightBackList.Find((e) => e.id == resp.players[i].id);
            if (temp != null)
            {
                temp.time = resp.players[i].time;
            }
            else
            {
                fightBackList.Add(resp.players[i]);
            }
        }
    }

    /// 进入场景
    void OnSceneEntered(params object[] args)
    {
        // Entering a scene clears the enemies, the ally-attack payload and the last-attacked time,
        // whatever scene is entered.
        enemyList.Clear();

        AllyBUAtkResp = null;
        lastBeAttackedTime = -1;
        SceneTemplate cfg = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
        if (cfg != null)
        {
            // Scenes configured with autoAttack 1 turn auto-attack on through DelayCallManager
            // rather than at once. The dungeon wander state is reset only when the scene config is
            // found.
            if (cfg.autoAttack == 1)
            {
                DelayCallManager.Instance().AddDelay((object msg) =>
                {
                    SetAutoATKState();
                }, null, 10, true, false, true);
            }
            ManagerTemplate<DungeonsManager>.instance.lastWanderPosIndex = 0;
            ManagerTemplate<DungeonsManager>.instance.isForward = true;
        }
    }

    /// <summary>
    /// Unregisters protocol and event listeners, removes the hurt tick object, and clears and nulls
    /// enemyList; after this only the lazy EnemyList property would create a new list.
    /// </summary>
    protected override void OnDispose()
    {
        //攻击返回
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.USE_SKILL_RESP, _OnUseSkillComplete);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_BROADCAST_USE_SKILL_RESP, _onPlayerUsedSkill);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_SKILL_HURT_RESP, _OnPlayerHurt);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_SKILL_TREAT_RESP, _OnPlayerRecoveryHP);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_SKILL_EFFECT_3_RESP, _OnPlayerRecoveryMP);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_SKILL_EFFECT_12_RESP, _OnGetMoveStep);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_SKILL_EFFECT_13_RESP, _OnGetMovePosition);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_SKILL_EFFECT_19_RESP, _OnPushBackPosition);
        //参见 PlayerManager.PlayerDie
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_PLAYER_DIE_TIPS_RESP, _PlayerDieResp);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.ALLY_BE_UNDER_ATTACK_RESP, _OnUpdateAttackResp);
        EventManager.instance.RemoveEventListener(EventManager.instance, "EQUIP_SKILL_UPDATE", UpdateEquipSkill);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PathGuideManager>.instance, "MINI_MAP_PATH_GUIDE", UserInputCancelAutoSkill);
        EventManager.instance.RemoveEventListener(EventManager.instance, "USER_INPUT", UserInputCancelAutoSkill);

        EventManager.instance.RemoveEventListener(EventManager.instance, "JOY_STICK_MOVE_END", OnArrivedPosition);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", OnSceneEntered);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "PLAYER_SOBER", OnPlayerSober);

        if (playerHurtDelayAction != null)
        {
            ZALMERIOBaseEngine.RemoveTickObject(playerHurtDelayAction);
        }

        if (enemyList != null)
        {
            enemyList.Clear();
            enemyList = null;
        }

    }

    /// <summary>
    /// Event adapter that forwards to the parameterless OnArrivedPosition.
    /// </summary>
    private void OnArrivedPosition(params object[] args)
    {
        OnArrivedPosition();
    }

    private void UpdateEquipSkill(params object[] args)
    {
        // An equipment skill update clears CurActiveSkill.
        CurActiveSkill = null;
    }



    /// 到达目标地点处理
    public void OnArrivedPosition()
    {
        // A task path takes precedence: the arrival ends it and drops any pending resume.
        // Otherwise, if user input interrupted auto-attack, that flag is cleared and
        // SetAutoATKState turns auto-attack back on.
        if (IsTaskFindPath)
        {
            IsTaskFindPath = false;
            IsUserInputCancelAutoATK = false;
            return;
        }
        if (IsUserInputCancelAutoATK)
        {
            IsUserInputCancelAutoATK = false;
            SetAutoATKState();
            return;
        }
    }

    //寻路中，用户手动摇杆移动，需要取消
    bool IsUserInputCancelAutoATK = false;
    /// <summary>
    /// IsUserInputCancelAutoATK records that auto-attack was on when user input stopped it.
    /// IsTaskFindPath is cleared only in OnArrivedPosition, and while it is true the next arrival
    /// does not resume auto-attack.
    /// </summary>
    public bool IsTaskFindPath = false;
    /// <summary>
    /// The flag is set before CleanAutoATKState turns EnableAutoATK off, which is what lets
    /// OnArrivedPosition restore auto-attack later. Auto-collect is always stopped.
    /// </summary>
    public void UserInputCancelAutoSkill(params object[] args)
    {
        ManagerTemplate<PlayerManager>.instance.isAutoCollect = false;
        if (EnableAutoATK)
        {
            IsUserInputCancelAutoATK = true;
        }
        CleanReATKState();
        CleanAutoATKState();
        
    }

    /// 清空物品拾取、种树、任务管理器
    public static void CleanAutoTaskAndMove()
    {
        // Stops the active task and escort guidance, auto-attack, movement, the current target,
        // the target seeker, re-attack and fight-back, then resets the picked-item record.
        // canReATK is written directly, which has the same effect as EnableReattack = false.
        ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
        ManagerTemplate<EscortManager>.instance.cacheGuildType = 0;
        CleanAutoATKState();
        ManagerTemplate<PlayerManager>.instance.CancelMove();
        ManagerTemplate<FightManager>.instance.cleanCurTarget();
        ManagerTemplate<PlayerInputManager>.instance.DestroyTargetSeeker();
        ManagerTemplate<FightManager>.instance.canReATK = false;
        EnableFightBack = false;

        ManagerTemplate<MapItemManager>.instance.ResetPickedDict();
    }

    public static void CleanAutoATKState()
    {
        // The fighting state is always set false, which dispatches FIGHT_STATE_CHANGE. Everything
        // after the early return runs only when auto-attack was on, so the target is cleared here
        // only in that case.
        ManagerTemplate<FightManager>.instance.IsFightingState = false;
        if (!ENABLE_AUTO_ATK)
            return;
        if (ManagerTemplate<PlayerManager>.instance.isAutoCollect)
        {
            ManagerTemplate<PlayerManager>.instance.isAutoCollect = false;
        }
        ManagerTemplate<FightManager>.instance.EnableAutoATK = false;
        ManagerTemplate<FightManager>.instance.canReATK = false;
        ManagerTemplate<FightManager>.instance.cleanCurTarget();
        EventManager.instance.DispatchEvent(ManagerTemplate<FightManager>.instance, "AUTO_ATK_STATE_CHANGE");
    }

    public static void SetAutoATKState()
    {
        // Returns early if auto-attack is already on, so the rest runs only on the off-to-on
        // change. It turns on re-attack, cancels movement, clears task, escort and fight-back
        // state, and dispatches AUTO_ATK_STATE_CHANGE at the end.
        if (ENABLE_AUTO_ATK)
            return;
        ManagerTemplate<FightManager>.instance.EnableAutoATK = true;
        EnableReattack = true;
        ManagerTemplate<PlayerManager>.instance.CancelMove();

        // A selected target is kept only if it is a Monster or a Player; any other type, or no
        // selection, is cleared.
        if (ManagerTemplate<FightManager>.instance.selectedTargetVO != null)
        {
            PlayerData.PlayerType tt = ManagerTemplate<FightManager>.instance.selectedTargetVO.type;
            if (tt != PlayerData.PlayerType.Monster && tt != PlayerData.PlayerType.Player)
                ManagerTemplate<FightManager>.instance.cleanCurTarget();
        }
        else
        {
            ManagerTemplate<FightManager>.instance.cleanCurTarget();
        }

        ManagerTemplate<MapItemManager>.instance.ResetPickedDict();

        EnableFightBack = false;
        ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
        ManagerTemplate<EscortManager>.instance.cacheGuildType = 0;

        //攻击前先开始拾取物品
        ZALMERIOBaseEngine.AddTickObject(new AutoPickDropAction(null));
        //指引按钮显示重置为使用技能
        Facade.Instance.SendNotification(TownCommand.NAME, 0, "USE_SKILL_BY_REATK");
        EventManager.instance.DispatchEvent(ManagerTemplate<FightManager>.instance, "AUTO_ATK_STATE_CHANGE");
    }

    public void CleanReATKState()
    {
        EnableReattack = false;
    }
    #endregion 初始化和释放

    /// 玩家死亡处理
    void _PlayerDieResp(params object[] args)
    {
        // Reset runs first, so the pending request, auto-attack and re-attack are cleared before
        // HeroDeadAction is queued with the killer's name.
        ManagerTemplate<FightManager>.instance.Reset();
        MapPlayerDieTipsResp resp = args[1] as MapPlayerDieTipsResp;
        ZALMERIOBaseEngine.AddTickObject(new HeroDeadAction(resp.killer_name));

    }

    /// <summary>
    /// 释放技能
    /// actorId:  攻击者id    targetId:  目标id
    /// </summary>
    public void useSkill(long actorId, long targetId, PlayerData.PlayerType targetType, int skillId)
    {
        // Does nothing unless the scene is loaded, the player is alive and no buff disables
        // skills. targetId is sent as the first request argument and the second is 0.
        if (MapSceneManager.IsSceneLoaded)
        {
            if (ManagerTemplate<PlayerManager>.instance.isDeaded())
                return;

            if (PlayerManager.PlayerVO.buffVO.HasDisableSkillBuff())
                return;

           
            // In a peace scene, targeting another Player is refused with a tip and auto-attack
            // stops; targeting one's own id, or any non-Player type, is still allowed.
            if (ManagerTemplate<MapSceneManager>.instance.isPeaceScene(MapSceneManager.curMapID) && targetType == PlayerData.PlayerType.Player && targetId != PlayerManager.me.id)
            {
                TipsManager.ShowTip(521);
                CleanAutoATKState();
                return;
            }

            // The target type enum is cast to byte for the request's use_type field.
            RequestUseSkill(actorId, targetId, 0, (byte)(int)targetType, skillId);
        }
    }

    /// <summary>
    /// Updated only by a successful USE_SKILL_RESP that is not for skill 160001, so it can lag
    /// behind the skill being requested.
    /// </summary>
    private long lastUsedSkillID = 0;//上次使用技能的ID。。（技能确认使用服务器返回）

    public long LastUsedSkillID
    {
        get
        {
            return lastUsedSkillID;
        }
    }

    /// <summary>
    /// Set when the success reply is handled, not when the request is sent.
    /// </summary>
    private long lastUsedSkillTime = 0;
    public long LastUsedSkillTime { get { return lastUsedSkillTime; } }

    /// <summary>
    /// CurServerTime at the last request; IsUsingSkillComp measures the reply timeout from it.
    /// </summary>
    private long lastReqUseSkillTime;

    private long currentUseSkillId = 0;
    public Skillcfg currentSkillCfg;
    /// <summary>
    /// 当前使用在使用的技能
    /// </summary>
    public long CurrentUseSkillId
    {
        get
        {
            return currentUseSkillId;
        }
        // Every assignment also reloads currentSkillCfg from SkillManager, so the two always refer
        // to the same skill.
        set
        {
            currentUseSkillId = value;
            currentSkillCfg = ManagerTemplate<SkillManager>.instance.GetSkillCfg(currentUseSkillId);
        }
    }

    /// <summary>
    /// Known values of UseSkillResp.result. In this class only LESS_MP is compared by name; results
    /// 12 and 18 are checked as literals.
    /// </summary>
    public enum UseSkillResultType
    {
        SUC = 0,
        LESS_MP = 1,//蓝量不足
        CD_RUN = 2,//技能CD未结束
        PUB_CD_RUN = 3,//统一CD未结束
        ERROR_TARGET = 7,//算是目标类型错误
        SKILL_UNTOUCHED = 8,//技能无法使用
        SKILL_USELESS = 13,//当前状态技能无法使用
    }

    /// <summary>
    /// False from sending USE_SKILL_REQ until its reply is handled. IsUsingSkillComp and Reset also
    /// set it back to true.
    /// </summary>
    private bool IsReqUseSkillComp = true;

    /// <summary>
    /// Order: give up while a scene is loading, dismount, record fight time, set the current skill,
    /// mark the request pending, send it, play sound and the local cast effect, then predict the
    /// public and per-skill cooldowns, which the server reply later overwrites.
    /// </summary>
    private void RequestUseSkill(long actorId, long param1, long param2, byte targetType, int skillId)
    {
        if (ManagerTemplate<MapSceneManager>.instance.isLoadingScene)
            return;

        //如果正在上马获取飞行道具，此时点击攻击，优先把飞行道具取消掉
        if (ManagerTemplate<MountManager>.instance.isRiding())
        {
            // While riding, the player dismounts locally and a mount-down request with status 0 is
            // sent, before the skill request.
            ManagerTemplate<PlayerManager>.instance.localMountDown();
            MountUpDownRealReq temp = new MountUpDownRealReq();
            temp.status = 0;
            ProtocolManager.instance.SendMessage(CommandCode.MOUNT_UP_DOWN_REAL_REQ, temp);
        }
        else if ((ManagerTemplate<MountManager>.instance.MountInfo == null) && (ManagerTemplate<MountManager>.instance.nMountFashionRideResp != null) && (ManagerTemplate<MountManager>.instance.nMountFashionRideResp.status == 1))
        {
            // Without mount info but with a fashion ride of status 1, the player dismounts locally
            // and the fashion ride request is sent instead.
            ManagerTemplate<PlayerManager>.instance.localMountDown();
            OneArmBanditMountFashionRideReq temp = new OneArmBanditMountFashionRideReq();
            ProtocolManager.Send(CommandCode.ONE_ARM_BANDIT_MOUNT_FASHION_RIDE_REQ, temp);
        }

        // info is dereferenced below without a check, so skillId must resolve to a GameSkill.
        GameSkill info = ManagerTemplate<SkillManager>.instance.GetSkillInfo(skillId);
        //发送技能请求前记录时间
        if (skillId != 160001)
        {
            // Every skill except 160001 updates lastFightTime; of those, only non-passive skills
            // can switch the fighting state on, and only when it is off.
            lastFightTime = ManagerTemplate<TimeManager>.instance.CurServerTime();
            //主技能开始战斗状态记录，，被动技能除外，，第一个技能小药技能也除外
            if (info.skillcfg.target != (int)SkillManager.SkillTargetType.PASSIVE_SKILL &&
                info.skillcfg.target != (int)SkillManager.SkillTargetType.PASSIVE_GASSIP_SKILL &&
                !IsFightingState)
            {
                IsFightingState = true;
            }
        }
        // Assigning the id also reloads currentSkillCfg.
        CurrentUseSkillId = skillId;
        lastReqUseSkillTime = ManagerTemplate<TimeManager>.instance.CurServerTime();

        // Re-attack is enabled on every request so the reply handler can queue a ReAttackAction.
        EnableReattack = true;
        IsReqUseSkillComp = false;
        UseSkillReq useSkillreq = new UseSkillReq();
        useSkillreq.user_id = actorId;
        useSkillreq.skill_id = skillId;
        useSkillreq.use_type = targetType;
        useSkillreq.argv1 = param1;
        useSkillreq.argv2 = param2;
        ProtocolManager.instance.SendMessage(CommandCode.USE_SKILL_REQ, useSkillreq);

        MusicManager.instance.useSkillMusic(skillId);

        // Builds a User12402 like the server's cast broadcast so the local cast effect plays at
        // once. _onPlayerUsedSkill ignores broadcasts of the local player's casts, so this is
        // where that effect comes from.
        User12402 selfBroadcast = new User12402();
        selfBroadcast.user_id = PlayerManager.me.id;
        selfBroadcast.user_type = (int)PlayerData.PlayerType.Player;
        selfBroadcast.obj_id =param1;
        selfBroadcast.obj_type = targetType;
        selfBroadcast.skill_id = skillId;
        ZALMERIOBaseEngine.AddTickObject(new EffectTargetPlayerSkillAction(selfBroadcast,null));

        // The predicted public cooldown uses the pubCdTime of lastUsedSkillID (500 by default),
        // not of skillId. For example, now 100000 plus a pubCdTime of 800 gives a deadline of
        // 100800.
        lastSkillPublicTime = ManagerTemplate<TimeManager>.instance.CurServerTime() + GetCurReleaseSkillPCdTime();

        //技能统一CD
        if (!skillCDDict.ContainsKey(skillId))
        {
            // The per-skill deadline is now plus baseskillcfg.cdTime; with now 100000 and cdTime
            // 3000 the skill is in cooldown until 103000. Both branches store the same value.
            skillCDDict.Add(skillId, ManagerTemplate<TimeManager>.instance.CurServerTime() + info.baseskillcfg.cdTime);
        }
        else
        {
            skillCDDict[skillId] = ManagerTemplate<TimeManager>.instance.CurServerTime() + info.baseskillcfg.cdTime;
        }
    }

    void _OnUseSkillComplete(params object[] args)
    {
        // Only a status of 0 in args[0] is handled. With any other status IsReqUseSkillComp stays
        // false until IsUsingSkillComp's timeout resets it.
        if ((int)args[0] == 0) // 成功
        {
            UseSkillResp resp = args[1] as UseSkillResp;
            // On result 0 the server's cooldowns replace the local predictions; the public
            // cooldown is replaced only when user_id is 0.
            if (resp.result == 0)
            {
                //服务器返回CD
                if (resp.user_id == 0)
                {
                    lastSkillPublicTime = resp.public_skill_cd;
                }
                if (!skillCDDict.ContainsKey(resp.skill_id))
                {
                    skillCDDict.Add(resp.skill_id, resp.skill_cd);
                }
                else
                {
                    skillCDDict[resp.skill_id] = resp.skill_cd;
                }
            }
            

            //释放捡技能不算做技能释放
            if (resp.skill_id == 160001) return;

            // Skill 160001 returned above, so it never updates lastUsedSkillID, never reopens
            // IsReqUseSkillComp here and never triggers re-attack.
            if (resp.result == 0)
            {
                // On success the time recorded is the local server time when the reply is handled,
                // and SkillManager is told which skill was used.
                lastUsedSkillID = resp.skill_id;
                lastUsedSkillTime = ManagerTemplate<TimeManager>.instance.CurServerTime();

                EventManager.instance.DispatchEvent(EventManager.instance, "PLAYER_USER_SKILL_SUCCESS");
                ManagerTemplate<SkillManager>.instance.UsedSkillHandle(lastUsedSkillID);

            }
            else
            {
                // LESS_MP refreshes auto-recovery and then continues to re-attack. Results 12 and
                // 18 show a tip and return, so IsReqUseSkillComp stays false until the timeout and
                // no re-attack is queued.
                if (resp.result == (int)UseSkillResultType.LESS_MP)
                {
                    ManagerTemplate<PlayerManager>.instance.UpdateAutoRecovery();
                }
                if (resp.result == 12)
                {
                    TipsManager.ShowTip(2851);
                    return;
                }
                else if (resp.result == 18)
                {
                    TipsManager.ShowTip(477);
                    return;
                }

            }
            // Reached on success and on failures other than 12 and 18.
            IsReqUseSkillComp = true;

            // A CleanReATKState call between request and reply suppresses this re-attack.
            if (EnableReattack)
                ZALMERIOBaseEngine.AddTickObject(new ReAttackAction());
        }
    }

    /// <summary>
    /// Casts by the local player are ignored because RequestUseSkill plays them already. Sound
    /// plays only while skill music is not paused, and the effect action depends on whether the
    /// target is a position or an avatar.
    /// </summary>
    void _onPlayerUsedSkill(object[] p)
    {
        MapBroadcastUseSkillResp resp = p[1] as MapBroadcastUseSkillResp;
        if (ManagerTemplate<PlayerManager>.instance.isMe(resp.user.user_id, (PlayerData.PlayerType)resp.user.user_type))
        {

            return;
        }

        if (!AudioObj.isSkillMusicPause())
        {
            MusicManager.instance.useSkillMusic(resp.user.skill_id);
        }
        if (resp.user.obj_type != (int)PlayerData.PlayerType.Pos)
        {
            ZALMERIOBaseEngine.AddTickObject(new EffectTargetPlayerSkillAction(resp.user, resp.targets));
        }
        else
        {
            ZALMERIOBaseEngine.AddTickObject(new EffectTargetPosSkillAction(resp.user, resp.targets));
        }

    }

    /// <summary>
    /// 最近一次技能统一CD
    /// </summary>
    private long lastSkillPublicTime = long.MaxValue;
    /// <summary>
    /// lastSkillPublicTime starts at long.MaxValue, which means no public cooldown has been
    /// recorded. LastFightTime is the CurServerTime of the last request for a skill other than
    /// 160001.
    /// </summary>
    public long LastSkillPublicTime { get { return lastSkillPublicTime; } }
    public long LastFightTime { get { return lastFightTime; } }
    public bool IsInPublicCD()
    {        
        // The MaxValue value counts as not in cooldown, and the comparison is inclusive, so the
        // exact deadline still counts as cooling down.
        return (lastSkillPublicTime != long.MaxValue && ManagerTemplate<TimeManager>.instance.CurServerTime() <= lastSkillPublicTime);
    }
    /// <summary>
    /// 技能CD
    /// </summary>
    private Dictionary<long, long> skillCDDict = new Dictionary<long, long>();
    /// <summary>
    /// A skill with no entry is never in cooldown; one with an entry is in cooldown while server
    /// time is at or before the stored deadline.
    /// </summary>
    public bool IsSkillInCD(long skillID)
    {
        return skillCDDict.ContainsKey(skillID) && ManagerTemplate<TimeManager>.instance.CurServerTime() <= skillCDDict[skillID];
    }

    // true表示公共CD，否则为技能CD
    public float GetSkillCDRunning(Skillcfg skillInfo, out bool isPubCD)
    {
        // Returns the remaining fraction of the cooldown, and 0 unless the skill's own cooldown is
        // running, because the guard uses IsSkillInCD. For example, now 100000, skill deadline
        // 101500 and cdTime 3000 give 0.5; a later public deadline of 101800 with pubCdTime 2000
        // gives 0.9 and sets isPubCD true.
        long skillId = skillInfo.id;
        isPubCD = true;
        if (IsSkillInCD(skillId))
        {
            long allTime = skillInfo.cdTime;
            long sendTime = 0;
            // The key always exists after IsSkillInCD passed, so isPubCD becomes false before the
            // public deadline is compared.
            if (skillCDDict.ContainsKey(skillId))
            {
                sendTime = skillCDDict[skillId];
                isPubCD = false;
            }
            if (lastSkillPublicTime > sendTime)
            {
                allTime = skillInfo.pubCdTime;
                sendTime = lastSkillPublicTime;
                isPubCD = true;
            }

            return (sendTime - ManagerTemplate<TimeManager>.instance.CurServerTime()) * 1f / allTime;
        }
        return 0;
    }

    private void _OnPlayerRecoveryMP(params object[] args)
    {
        MapSkillEffect3Resp resp = args[1] as MapSkillEffect3Resp;

        // Avatars not in the scene, or without a PlayerVO, are skipped; otherwise current and
        // maximum MP are replaced.
        MapAvatarData objAvatar = ManagerTemplate<MapSceneManager>.instance.getAvatarData(resp.obj_id, (PlayerData.PlayerType)resp.obj_type);
        if (objAvatar != null)
        {
            if (objAvatar.PlayerVO != null)
            {
                objAvatar.PlayerVO.curMP = resp.cur_mp;
                objAvatar.PlayerVO.maxMP = resp.max_mp;
            }
        }
    }


    void _OnPlayerRecoveryHP(params object[] args)
    {
        MapSkillTreatResp resp = args[1] as MapSkillTreatResp;
        for (int i = 0; i < resp.treat_list.Length; i++)
        {
            // One RecoveryHPAction is queued for each healing entry.
            ZALMERIOBaseEngine.AddTickObject(new RecoveryHPAction(resp.treat_list[i]));
        }
    }

    /// <summary>
    /// Backing field for CurActiveSkill, cleared when EQUIP_SKILL_UPDATE arrives.
    /// </summary>
    private GameSkill activeSkill;
    public GameSkill CurActiveSkill
    {
        get
        {
            return activeSkill;
        }
        set
        {
            activeSkill = value;
        }
    }

    /// <summary>
    /// Set in RequestUseSkill for every skill except 160001.
    /// </summary>
    private long lastFightTime = 0;
    /// <summary>
    /// For each damage entry the target's HP is updated at once and then shown according to
    /// visibility; if the victim is the local player, the attacker is recorded as an enemy.
    /// </summary>
    private void _OnPlayerHurt(params object[] args)
    {
        MapSkillHurtResp resp = args[1] as MapSkillHurtResp;
        HurtList12403 obj;
        for (int i = 0; i < resp.hurt_list.Length; i++)
        {
            obj = resp.hurt_list[i];
            MapAvatarData source = ManagerTemplate<MapSceneManager>.instance.getAvatarData(obj.attack_id, (PlayerData.PlayerType)obj.attack_type);
            MapAvatarData target = ManagerTemplate<MapSceneManager>.instance.getAvatarData(obj.hurted_id, (PlayerData.PlayerType)obj.type);
            if (target != null)
            {
                target.PlayerVO.maxHP = obj.max_hp;
                // HP is floored at 0: befor_hp 120 with hurt_value 150 gives -30 and stores 0.
                int finalHp = (obj.befor_hp - obj.hurt_value);
                target.PlayerVO.curHP = (finalHp) < 0 ? 0 : finalHp;
                if (target.AvatarView.activeInHierarchy)
                {
                    // Each hurt action gets a random delay in [0, 0.01 × entry count), so five
                    // entries give delays below 0.05.
                    float tempTime = UnityEngine.Random.Range(0, 0.01f * resp.hurt_list.Length);
                    PlayerHurtAction hurtAction = new PlayerHurtAction(obj, tempTime);
                    // Skills 120901, 131601 and skill id 0 show damage immediately; the others
                    // wait in playerHurtList until PlayHurtAction or playDelayHurtAction releases
                    // them.
                    if (resp.hurt_list[i].skill_id == 120901 || resp.hurt_list[i].skill_id == 131601 || resp.hurt_list[i].skill_id == 0)
                    {
                        ZALMERIOBaseEngine.AddTickObject(hurtAction);
                    }
                    else
                    {
                        playerHurtList.Add(hurtAction);
                    }
                }
                else if (target.PlayerVO.isDead())
                {
                    // A hidden target that is dead is recycled; a hidden target still alive only
                    // has its blood bar refreshed.
                    ManagerTemplate<MapAvatarManager>.instance.RecycleAvatar(target);
                }
                else
                {
                    target.PlayerView.UpdateBlood();
                }
                //增加受到攻击结算
                if (target.PlayerVO == PlayerManager.PlayerVO)
                {
                    // Only damage to the local player's own VO (a reference comparison) counts,
                    // and only from a Player attacker present in the scene with positive damage.
                    // These continue statements skip only this bookkeeping, since the display work
                    // above is already done.
                    if (obj.attack_type != (int)PlayerData.PlayerType.Player)
                    {
                        continue;
                    }

                    if (source == null)
                    {
                        continue;
                    }

                    if (obj.hurt_value <= 0)
                    {
                        continue;
                    }

                    // lastBeAttackedTime is in seconds, and AddToEnemyList opens a 20-second
                    // re-attack window for the attacker.
                    lastBeAttackedTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
                    AddToEnemyList(source.PlayerVO);
                    // When the source is the local player and the target is a dead Player, the
                    // target's id is removed from the enemy list.
                    if (ManagerTemplate<PlayerManager>.instance.isMe(source.PlayerVO) && target.PlayerVO.isDead() && target.AvatarType == PlayerData.PlayerType.Player)
                    {
                        RemoveEnemyList(target.PlayerVO.playerID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Enemies are matched by playerID only. An existing entry keeps its old VO and only gets a new
    /// reAttackTime of now plus 20 seconds (5000 becomes 5020); a new enemy gets the same value and
    /// is appended.
    /// </summary>
    private void AddToEnemyList(PlayerVO enemy)
    {
        PlayerVO find = enemyList.Find((e) =>
        {
            return e.playerID == enemy.playerID;
        });
        if (find != null)
        {
            find.reAttackTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec() + 20;
        }
        else
        {
            enemy.reAttackTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec() + 20;
            enemyList.Add(enemy);
        }
    }

    /// <summary>
    /// Delayed hurt actions from _OnPlayerHurt; they leave the list when playDelayHurtAction finds
    /// them timed out or PlayHurtAction matches them.
    /// </summary>
    List<PlayerHurtAction> playerHurtList = new List<PlayerHurtAction>();
    /// <summary>
    /// Iterates backwards so that RemoveAt does not shift unvisited entries and skip any.
    /// </summary>
    public void playDelayHurtAction()
    {
        if (playerHurtList.Count == 0)
            return;
        for (int i = playerHurtList.Count - 1; i >= 0; i--)
        {
            if (playerHurtList[i].isTimeOut())
            {
                ZALMERIOBaseEngine.AddTickObject(playerHurtList[i]);
                playerHurtList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Releases every pending hurt action that matches the given player id, type and skill, not
    /// just the first. Returns true if at least one was released.
    /// </summary>
    public bool PlayHurtAction(long effectPlayerID, byte effectPlayerType, long skillID)
    {
        if (playerHurtList.Count == 0)
            return false;

        bool flag = false;
        for (int i = playerHurtList.Count - 1; i >= 0; i--)
        {
            if (playerHurtList[i].CanEffectAction(effectPlayerID, effectPlayerType, skillID))
            {
                ZALMERIOBaseEngine.AddTickObject(playerHurtList[i]);
                playerHurtList.RemoveAt(i);
                flag = true;
            }
        }
        return flag;
    }

    /// <summary>
    /// 目标抖动效果
    /// </summary>
    /// <param name="targetPlayerID"></param>
    /// <param name="targetPlayerType"></param>
    public void PlayTargetShake(long targetPlayerID, byte targetPlayerType, long skill_id)
    {
        // Returns when the avatar, its view or its body is missing. The first call adds a
        // TargetShake component; later calls call its Start again.
        MapAvatarData target = ManagerTemplate<MapSceneManager>.instance.getAvatarData(targetPlayerID, (PlayerData.PlayerType)targetPlayerType);
        if (target == null || target.PlayerView == null || target.PlayerView.body == null)
        {
            return;
        }
        TargetShake ts = target.PlayerView.gameObject.GetComponent<TargetShake>();
        if (ts == null)
        {
            target.PlayerView.gameObject.AddComponent<TargetShake>();
        }
        else
        {
            ts.Start();
        }
    }

    void _OnGetMoveStep(params object[] args)
    {
        MapSkillEffect12Resp resp = args[1] as MapSkillEffect12Resp;
        // The whole response is passed to a PushPlayerSkillAction.
        ZALMERIOBaseEngine.AddTickObject(new PushPlayerSkillAction(resp));

    }

    void _OnPushBackPosition(params object[] args) {

        MapSkillEffect19Resp resp = args[1] as MapSkillEffect19Resp;
        // Each entry of exclude_effect_list gets a TransferPlayerSkillAction to its own target
        // coordinates.
        foreach (var obj in resp.exclude_effect_list)
        {
            ZALMERIOBaseEngine.AddTickObject(new TransferPlayerSkillAction(obj.obj_id, obj.obj_type, obj.obj_tarx, obj.obj_tary));
        }
    }

    void _OnGetMovePosition(params object[] args)
    {
        MapSkillEffect13Resp resp = args[1] as MapSkillEffect13Resp;
        // A single TransferPlayerSkillAction moves the affected object to desc_x, desc_y.
        ZALMERIOBaseEngine.AddTickObject(new TransferPlayerSkillAction(resp.obj_id, resp.obj_type, resp.desc_x, resp.desc_y));
    }

    /// <summary>
    /// Turns the old target's highlight off before forgetting it; with no target it only sets null.
    /// </summary>
    public void cleanCurTarget()
    {
        if (curTarget != null)
        {
            curTarget.PlayerView.ShowTargetEffect(false);
        }
        curTarget = null;
    }

    /// <summary>
    /// Clears the selection only when the given view belongs to the current target, and does not
    /// touch the highlight.
    /// </summary>
    public void cleanCurTarget(GameObject player)
    {
        if (ManagerTemplate<FightManager>.instance.selectedTarget == player)
            ManagerTemplate<FightManager>.instance.curTarget = null;
    }

    public bool IsUsingSkillComp()
    {
        // If a request has been pending for more than 1000 CurServerTime units, it logs an error
        // and unblocks requests. Sent at 200000 and checked at 201200, the 1200 difference exceeds
        // 1000, so it returns true.
        if (!ManagerTemplate<FightManager>.instance.IsReqUseSkillComp && (ManagerTemplate<TimeManager>.instance.CurServerTime() - ManagerTemplate<FightManager>.instance.lastReqUseSkillTime > 1000))
        {
            JZLog.LogError("Fight  use skill call back time out     skillID :  " + ManagerTemplate<FightManager>.instance.lastUsedSkillID);
            ManagerTemplate<FightManager>.instance.IsReqUseSkillComp = true;
        }
        return ManagerTemplate<FightManager>.instance.IsReqUseSkillComp;
    }

    /// <summary>
    /// Returns the cdTime of the last successfully used skill, or 1000 when there is none or its
    /// info is missing.
    /// </summary>
    public int GetCurReleaseSkillCDTime()
    {
        int CDTime = 1000;
        if (lastUsedSkillID > 0)
        {
            GameSkill info = ManagerTemplate<SkillManager>.instance.GetSkillInfo(lastUsedSkillID);
            if (info != null)
            {
                CDTime = info.skillcfg.cdTime;
            }            
        }
        return CDTime;
    }

    /// <summary>
    /// Returns the pubCdTime of the last successfully used skill, or 500 by default;
    /// RequestUseSkill uses it for the predicted public cooldown.
    /// </summary>
    public long GetCurReleaseSkillPCdTime()
    {
        int CDTime = 500;
        if (lastUsedSkillID > 0)
        {
            GameSkill info = ManagerTemplate<SkillManager>.instance.GetSkillInfo(lastUsedSkillID);
            if (info != null)
            {
                CDTime = info.skillcfg.pubCdTime;
            }
        }
        return CDTime;
    }

    public bool IsEnableReattack()
    {
        return EnableReattack;
    }

    /// <summary>
    /// Unblocks skill requests and clears auto-attack and re-attack; _PlayerDieResp calls it.
    /// </summary>
    public void Reset()
    {
        IsReqUseSkillComp = true;
       
        CleanAutoATKState();
        CleanReATKState();
    }

    /// <summary>
    /// Applies only in a guild area scene with guild-war info while the player belongs to a guild.
    /// A member of attack_guild has attBoss as friend and defBoss as enemy, and any other guild
    /// gets the reverse; otherwise both are -1.
    /// </summary>
    public int GetCurSceneMonIndex(bool isFriend = false)
    {
        int enemyId = -1;
        int friendId = -1;
        GuildAreaInfo info = ManagerTemplate<GuildManager>.instance.GetGuildAreaInfoBySceneId((int)MapSceneManager.curMapID);
        if (info != null && ManagerTemplate<GuildManager>.instance.guildWarFightInfoResp != null && PlayerManager.me.guild_id != 0)
        {
            if (PlayerManager.me.guild_id == ManagerTemplate<GuildManager>.instance.guildWarFightInfoResp.attack_guild)
            {
                friendId = info.attBoss;
                enemyId = info.defBoss;
            }
            else
            {
                friendId = info.defBoss;
                enemyId = info.attBoss;
            }
        }
        if (isFriend)
            return friendId;
        return enemyId;
    }

    /// <summary>
    /// Runs the PK-mode filter on a single avatar and reports whether a nearest candidate was
    /// found. When any fight-back player is in the scene, those players replace the candidate, so
    /// the result reflects them rather than the given avatar.
    /// </summary>
    public bool IsChooseVailPlayerTarget(MapAvatarData player)
    {
        MapAvatarData defaultPlayer = null;
        List<MapAvatarData> players = new List<MapAvatarData>();
        players.Add(player);
        _GetCurModeValidPlayerTarget(players, ref defaultPlayer);
        return defaultPlayer != null;
    }

    /// <summary>
    /// 选择当前城镇中攻击目标
    /// isSwitch 切换目标
    /// </summary>
    /// <returns></returns>
    public GameObject FindTarget(bool isSwitch = true)
    {
        // Only a failed non-switch search during a task stops and destroys the target seeker and
        // guides the player to the active task's target.
        GameObject resultPlayerView = FindTargetAround(isSwitch);
        if (resultPlayerView == null && !isSwitch)
        {
            //如果是任务导致的自动寻路，应显示寻路光圈
            if (ManagerTemplate<TaskManager>.instance.IsInTask())
            {
                TargetSeeker ts = ManagerTemplate<PlayerManager>.instance.playerView.GetComponent<TargetSeeker>();
                if (ts != null)
                {
                    ts.isStop = true;
                    ts.DestorySeeker();
                }
                TaskInfo info = ManagerTemplate<TaskManager>.instance.getTaskInfo(ManagerTemplate<TaskManager>.instance.ActiveTaskID);
                ManagerTemplate<TaskManager>.instance.GuideToTaskTarget(ManagerTemplate<TaskManager>.instance.ActiveTaskID);
            }
        }
        return resultPlayerView;
    }

    /// <summary>
    /// Scans the scene once, skipping the local player, dead or hidden avatars, avatars
    /// TargetSeeker rejects and the friendly guild-war boss. Distances are Chebyshev grid steps: me
    /// at (10,10) and a monster at (13,8) give max(3,2) = 3. targetPlayer ends up holding the
    /// nearest monster, not a player.
    /// </summary>
    public GameObject FindTargetAround(bool isSwitch = true)
    {
        //返回最近的一个目标对象    targetPlayer代表最近的玩家   targetMonster代表最近的怪物   defaultMonster代表BOSS
        MapAvatarData targetPlayer = null;
        MapAvatarData targetMonsterBoss = null;
        MapAvatarData task = null;
        // Only candidates strictly nearer than farthestDistance (10000) can become the nearest of
        // any category.
        float farthestDistance_1 = this.farthestDistance, farthestDistance_2 = this.farthestDistance, farthestDistance_3 = this.farthestDistance, farthestDistance_4 = farthestDistance;
        GameObject resultPlayerView = null;
        List<MapAvatarData> allPlayers = ManagerTemplate<MapAvatarManager>.instance.getScenePlayers();
        List<MapAvatarData> tempPlayers = new List<MapAvatarData>();
        List<MapAvatarData> tempMonsters = new List<MapAvatarData>();
        List<MapAvatarData> tempBossMonsters = new List<MapAvatarData>();
        TargetSeeker targetSeeker = ManagerTemplate<PlayerManager>.instance.playerView.GetComponent<TargetSeeker>();
        // The grid position comes from the view's transform here, while _GetNearestUnChoose uses
        // PlayerVO.curGridPos.
        Vector2 myPos = MapSceneManager.PathGrid.GetNode(ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.transform.position);
        float planningDistance;
        foreach (MapAvatarData item in allPlayers)
        {
            PlayerVO player = item.PlayerVO;
            if (item.AvatarView != ManagerTemplate<PlayerManager>.instance.playerView)
            {
                if (player.isDead() || !item.AvatarView.activeInHierarchy || TargetSeeker.IsInValidPlayerVO(player) || player.ConfigID == GetCurSceneMonIndex(true))
                {
                    continue;
                }

                // Task targets are measured before the family check, so they are tracked whether
                // or not they are family.
                if (ManagerTemplate<TaskManager>.instance.IsInTask() && targetSeeker != null && targetSeeker.IsValidTaskTarget(player))
                {
                    planningDistance = Mathf.Max(Mathf.Abs(myPos.x - player.curGridPos.x), Mathf.Abs(myPos.y - player.curGridPos.y));
                    if (planningDistance < farthestDistance_4)
                    {
                        farthestDistance_4 = planningDistance;
                        task = item;
                    }
                }

                // For a non-switch search in task skill mode, avatars that are not task targets
                // are kept out of both the player and the monster lists.
                if (!isSwitch && targetSeeker != null && ManagerTemplate<TaskManager>.instance.IsInTask() && targetSeeker.useSkillType == FightManager.USESKILLTYPE_TASK)
                {
                    if (!targetSeeker.IsValidTaskTarget(player))
                    {
                        continue;
                    }
                }

                // Players are collected without a distance; their nearest one is chosen later by
                // the PK-mode filter.
                if (!ManagerTemplate<PlayerManager>.instance.isMyFamily(player))
                {
                    if (player.type == PlayerData.PlayerType.Player)
                    {
                        tempPlayers.Add(item);
                    }
                    else if (player.type == PlayerData.PlayerType.Monster)
                    {
                        planningDistance = Mathf.Max(Mathf.Abs(myPos.x - player.curGridPos.x), Mathf.Abs(myPos.y - player.curGridPos.y));
                        MonData monCfg = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(player.ConfigID);
                        // monCfg is dereferenced, so every monster ConfigID must resolve. Bosses
                        // and middle bosses go into both the boss list and the monster list.
                        if (monCfg.type == (int)MonsterManager.MonsterType.MIDDLE_BOSS || monCfg.type == (int)MonsterManager.MonsterType.BOSS)
                        {
                            if (planningDistance < farthestDistance_2)
                            {
                                farthestDistance_2 = planningDistance;
                                targetMonsterBoss = item;
                            }
                            tempBossMonsters.Add(item);
                        }
                        if (planningDistance < farthestDistance_1)
                        {
                            farthestDistance_1 = planningDistance;
                            targetPlayer = item;
                        }
                        tempMonsters.Add(item);
                    }
                }
            }
        }
        if (isSwitch)
        {
            // When switching, the task target wins over the nearest boss, which wins over the
            // nearest monster; without switching the nearest monster stays the default.
            targetPlayer = targetMonsterBoss == null ? targetPlayer : targetMonsterBoss;
            targetPlayer = task == null ? targetPlayer : task;
        }
        resultPlayerView = _GetMatchTarget(tempPlayers, tempMonsters, tempBossMonsters, targetPlayer, isSwitch);
        return resultPlayerView;
    }

    private GameObject _GetMatchTarget(List<MapAvatarData> players, List<MapAvatarData> monsters, List<MapAvatarData> monstersBoss, MapAvatarData defaultMonster, bool isSwitch)
    {
        MapAvatarData defaultPlayer = null;
        // defaultPlayer is filled by reference with the nearest player that passes the filter.
        List<MapAvatarData> matchPlayers = _GetCurModeValidPlayerTarget(players, ref defaultPlayer);
        if (isSwitch)
            return _GetSwitchTarget(matchPlayers, monstersBoss, monsters, defaultPlayer, defaultMonster);
        else
            return _GetSkillTarget(matchPlayers, monstersBoss, monsters, defaultPlayer, defaultMonster);
    }

    /// <summary>
    /// Returns the candidate players and writes the nearest of them to defaultPlayer. PEACE,
    /// WORLD_BOSS and TEAM_BOSS allow no players, PK and ALL allow all, CROSS_FIGHT other kingdoms,
    /// GUILD and CAMP_GUILD other guilds and GANDE red-named players; modes not listed allow none.
    /// </summary>
    private List<MapAvatarData> _GetCurModeValidPlayerTarget(List<MapAvatarData> players, ref MapAvatarData defaultPlayer)
    {
        List<MapAvatarData> matchPlayers = new List<MapAvatarData>();
        PKModeManager.PKMode curPKMode = (PKModeManager.PKMode)ManagerTemplate<PKModeManager>.instance.CurrentMode;
        Vector2 myPos = MapSceneManager.PathGrid.GetNode(ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.transform.position);
        long guildID = 0;
        int curCountry = 0;
        float planningDistance = 0;
        float farthestDistance = this.farthestDistance;
        defaultPlayer = null;
        //_fightBackList specified skill first
        List<MapAvatarData> temp = new List<MapAvatarData>();
        // Works on a copy of fightBackList; fight-back players found in the scene replace the
        // players argument entirely.
        List<FightBackPlayer> fightBackPlayers = new List<FightBackPlayer>(fightBackList);
        if (fightBackPlayers.Count > 0)
        {
            for (int c = 0; c < fightBackPlayers.Count; c++)
            {
                MapAvatarData PlayerInfo = ManagerTemplate<MapSceneManager>.instance.getAvatarData(fightBackPlayers[c].id, PlayerData.PlayerType.Player);
                if (PlayerInfo != null)
                {
                    temp.Add(PlayerInfo);
                }
            }
        }
        if (temp.Count > 0)
        {
            matchPlayers = temp;
        }
        else
        {
            switch (curPKMode)
            {
                case PKModeManager.PKMode.PEACE:
                case PKModeManager.PKMode.WORLD_BOSS:
                case PKModeManager.PKMode.TEAM_BOSS:
                    break;
                //阵营
                case PKModeManager.PKMode.CAMP_BATTLE:
                    curCountry = PlayerManager.PlayerVO.Kingdom;
                    foreach (MapAvatarData item in players)
                    {
                        PlayerVO pvo = item.PlayerVO;
                        // A match needs opposite camp buffs: the local hero red and the other
                        // blue, or the reverse.
                        bool reCountry = PlayerManager.heroVO.buffVO.hasBuffByType((long)BuffVO.BuffType.BUFF_CAMP_BATTLE_RED)
                                                    && pvo.buffVO.hasBuffByType((long)BuffVO.BuffType.BUFF_CAMP_BATTLE_BLUE);
                        bool blueCountry = PlayerManager.heroVO.buffVO.hasBuffByType((long)BuffVO.BuffType.BUFF_CAMP_BATTLE_BLUE)
                                                    && pvo.buffVO.hasBuffByType((long)BuffVO.BuffType.BUFF_CAMP_BATTLE_RED);
                        if (reCountry || blueCountry)
                            matchPlayers.Add(item);
                    }
                    // When nobody carries an opposite buff, players outside the local guild match.
                    // If the local guild id is 0, everyone matches: a player in guild 5 differs,
                    // and a guildless player meets the second clause.
                    if (matchPlayers.Count <= 0)
                    {
                        farthestDistance = this.farthestDistance;
                        guildID = PlayerManager.me.guild_id;
                        foreach (MapAvatarData item in players)
                        {
                            PlayerVO pvo = item.PlayerVO;
                            if (pvo.playerInfo.guild_id != guildID || (guildID == pvo.playerInfo.guild_id && guildID == 0))
                            {
                                matchPlayers.Add(item);
                            }
                        }
                    }
                    break;
                case PKModeManager.PKMode.PK:
                case PKModeManager.PKMode.ALL:
                    matchPlayers.AddRange(players);
                    break;
                case PKModeManager.PKMode.CROSS_FIGHT:
                    curCountry = PlayerManager.PlayerVO.Kingdom;
                    foreach (MapAvatarData item in players)
                    {
                        if (item.PlayerVO.Kingdom != curCountry)
                            matchPlayers.Add(item);
                    }
                    break;
                case PKModeManager.PKMode.CAMP_GUILD:
                case PKModeManager.PKMode.GUILD:
                    //同一军团以外
                    guildID = PlayerManager.me.guild_id;
                    // A guildless local player matches nobody in these modes.
                    if (guildID != 0)
                    {
                        foreach (MapAvatarData item in players)
                        {
                            if (item.PlayerVO.playerInfo.guild_id != guildID)
                                matchPlayers.Add(item);
                        }
                    }
                    break;
                case PKModeManager.PKMode.GANDE:
                    foreach (MapAvatarData item in players)
                    {
                        if (item.PlayerVO.playerInfo.pk_color == (int)PlayerData.PlayerPKColor.PLAYER_PK_RED)
                            matchPlayers.Add(item);
                    }
                    break;
            }
        }


        // Ties keep the earlier entry because the comparison is strict.
        foreach (MapAvatarData item in matchPlayers)
        {
            PlayerVO player = item.PlayerVO;
            planningDistance = Mathf.Max(Mathf.Abs(myPos.x - player.curGridPos.x), Mathf.Abs(myPos.y - player.curGridPos.y));
            if (planningDistance < farthestDistance)
            {
                farthestDistance = planningDistance;
                defaultPlayer = item;
            }
        }
        return matchPlayers;
    }

    /// <summary>
    /// With matching players, cycles through those not yet chosen, and once all have been returned,
    /// moves to the boss list with defaultPlayer as fallback. Without players it cycles bosses,
    /// then all monsters, with defaultMonster as fallback.
    /// </summary>
    private GameObject _GetSwitchTarget(List<MapAvatarData> matchPlayers, List<MapAvatarData> monstersBoss, List<MapAvatarData> monsters, MapAvatarData defaultPlayer, MapAvatarData defaultMonster)
    {
        List<MapAvatarData> unChoose;
        if (matchPlayers.Count > 0)
        {
            unChoose = _GetUnChoose(matchPlayers);
            if (unChoose.Count > 0)
                return _GetNearestUnChoose(unChoose, defaultPlayer);
            else
                return _GetNearestUnChoose(monstersBoss, defaultPlayer);
        }
        else
        {
            unChoose = _GetUnChoose(monstersBoss);
            if (unChoose.Count > 0)
                return _GetNearestUnChoose(unChoose, defaultMonster);
            else
                return _GetNearestUnChoose(monsters, defaultMonster);
        }
    }

    /// <summary>
    /// Holder for the best view and its distance during a nearest-target search.
    /// </summary>
    class SeekResult
    {
        public GameObject playerView;
        public float distance;
    }

    /// <summary>
    /// AvatarIDs already returned by switching, shared across the player, boss and monster lists.
    /// _GetNearestUnChoose appends each pick and clears the list when nothing new is left, so
    /// repeated switching goes through candidates nearest-first and then starts again.
    /// </summary>
    List<long> hasChoose = new List<long>();
    /// <summary>
    /// Starting bound for every nearest search; an avatar 10000 or more grid steps away is never
    /// picked.
    /// </summary>
    float farthestDistance = 10000;

    /// <summary>
    /// Does not touch hasChoose. If either monster list is non-empty and defaultMonster is set,
    /// that monster wins; otherwise the nearest matching player, or null.
    /// </summary>
    private GameObject _GetSkillTarget(List<MapAvatarData> matchPlayers, List<MapAvatarData> monstersBoss, List<MapAvatarData> monsters, MapAvatarData defaultPlayer, MapAvatarData defaultMonster)
    {
        SeekResult seekResult = new SeekResult();
        seekResult.playerView = null;
        if (monsters.Count > 0 || monstersBoss.Count > 0)
        {
            if (defaultMonster != null)
            {
                seekResult.playerView = defaultMonster.AvatarView;
                return seekResult.playerView;
            }
        }
        if (matchPlayers.Count > 0)
        {
            if (defaultPlayer != null)
                seekResult.playerView = defaultPlayer.AvatarView;
        }
        return seekResult.playerView;
    }

    /// <summary>
    /// Removes avatars already chosen; dead avatars are not filtered here.
    /// </summary>
    List<MapAvatarData> _GetUnChoose(List<MapAvatarData> list)
    {
        List<MapAvatarData> unChoose = new List<MapAvatarData>();
        foreach (MapAvatarData data in list)
        {
            PlayerVO tempPlayerVo = data.PlayerVO;
            if (!hasChoose.Contains(data.AvatarID))
            {
                unChoose.Add(data);
            }
        }
        return unChoose;
    }

    /// <summary>
    /// Picks the nearest living, unchosen avatar by curGridPos and marks it chosen. For A at 2 and
    /// B at 5 with an empty history, calls return A, then B, then clear the history and return
    /// defaultData.
    /// </summary>
    GameObject _GetNearestUnChoose(List<MapAvatarData> mapAvaterDataList, MapAvatarData defaultData)
    {
        SeekResult seekResult = new SeekResult();
        seekResult.distance = farthestDistance;
        seekResult.playerView = null;
        long avaterIndex = 0;
        float planningDistance;
        Vector2 myPos = PlayerManager.PlayerVO.curGridPos;
        foreach (MapAvatarData data in mapAvaterDataList)
        {
            PlayerVO tempPlayerVo = data.PlayerVO;
            if (tempPlayerVo.isDead()) continue;
            if (!hasChoose.Contains(data.AvatarID))
            {
                planningDistance = Mathf.Max(Mathf.Abs(myPos.x - tempPlayerVo.curGridPos.x), Mathf.Abs(myPos.y - tempPlayerVo.curGridPos.y));
                if (planningDistance < seekResult.distance)
                {
                    seekResult.distance = planningDistance;
                    seekResult.playerView = data.AvatarView;
                    avaterIndex = data.AvatarID;
                }
            }
        }
        // avaterIndex stays 0 when nothing qualifies, and an avatar whose AvatarID is 0 is handled
        // the same way.
        if (avaterIndex != 0)
        {
            hasChoose.Add(avaterIndex);
        }
        else
        {
            // defaultData is added right after the clear, so the next call skips it; with no
            // default the result is null.
            hasChoose.Clear();
            if (defaultData != null)
            {
                hasChoose.Add(defaultData.AvatarID);
                seekResult.playerView = defaultData.AvatarView;
            }
        }
        return seekResult.playerView;
    }
}
