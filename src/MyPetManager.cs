/*
 * Runs the local player's pet. Once a second it decides whether the pet should fight or follow its
 * owner, attaching PetTargetSeeker to fight or FollowPlayer to follow, and it flies the pet to the
 * owner's cell when the pet falls far behind. Attack events arriving through EventManager as
 * "attack_target" feed OnPlayerAttack, which picks or swaps the selected target. MainLoop keeps a
 * live target while the owner is near; otherwise it clears the target, searches the scene with
 * findTarget, and falls back to following. Skill and flight requests go to the server through
 * ProtocolManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using Config;

public class MyPetManager : MonoBehaviour
{
    public const int PETSKILLID = 160001;
    private const int BACKDISTANCE = 5; //当主人距离宠物5格以上的时候，宠物会中断自己的ai并尾随主人
    private const int FLYDISTANCE = 20; //当主人距离宠物20格以上的时候，宠物会中断自己的ai并直接飞过去
    /// <summary>
    /// _selectedTarget and selectedTargetVO are kept in step by the selectedTarget setter, so
    /// assign through the property, not the field.
    /// </summary>
    private GameObject _selectedTarget;
    public PlayerVO selectedTargetVO;
    private PlayerVO _myPetVo;
    /// <summary>
    /// Seconds accumulated since the last MainLoop run.
    /// </summary>
    private float time;

    public PlayerVO MyPetVO
    {
        get
        {
            if (_myPetVo == null)
            {
                _myPetVo = this.GetComponent<PlayerVO>();
            }
            return _myPetVo;
        }
    }

    public GameObject selectedTarget
    {
        get
        {
            return _selectedTarget;
        }
        set
        {
            selectedTargetVO = null;
            if (value != null)
            {
                // The target's PlayerVO is cached here; MainLoop and OnPlayerAttack read this
                // instead of calling GetComponent again.
                selectedTargetVO = value.GetComponent<PlayerVO>();
            }
            else
            {
                selectedTargetVO = null;
            }

            _selectedTarget = value;
        }
    }

    /// <summary>
    /// Filter used by findTarget: returning false skips the candidate.
    /// </summary>
    private delegate bool PetCheck(PlayerVO playerData);

    void OnPlayerAttack(params object[] args)
    {
        // The event payload is expected to carry a GameObject in args[0]; any other type becomes
        // null.
        GameObject target = args[0] as GameObject;
        OnPlayerAttack(target);
    }

    // Use this for initialization
    void Start()
    {
        EventManager.AddListener(EventManager.instance, "attack_target", OnPlayerAttack);
        //自动寻怪的时候，宠物不会移动
        Destroy(this.gameObject.GetComponent<PlayerMoveController>());
        // Navigation and position-update components are added only when missing, so existing ones
        // are kept.
        if (this.gameObject.GetComponent<NavigationAgentComponent>() == null)
        {
            this.gameObject.AddComponent<NavigationAgentComponent>();
        }
        if (this.gameObject.GetComponent<UpdatePlayerPosition>() == null)
        {
            this.gameObject.AddComponent<UpdatePlayerPosition>();
        }
        // Goes through the setter, so selectedTargetVO is cleared as well.
        selectedTarget = null;
    }

    void Update()
    {
        time += Time.deltaTime;
        // Runs MainLoop once per second; the counter is reset to zero rather than reduced, so the
        // excess from the last frame is dropped.
        if (time >= 1.0f)
        {
            time = 0f;
            MainLoop();
        }
    }

    void OnDestroy()
    {
        EventManager.RemoveListener(EventManager.instance, "attack_target", OnPlayerAttack);
        // StopFight also calls CheckPullPet, so removing this component can still send a fly
        // request.
        StopFight();
    }

    //收到服务器数据包攻击其他怪物
    //收到FightRes攻击宠物的数据包
    public void OnPlayerAttack(GameObject atkTarget)
    {
        PlayerVO resultVO = atkTarget.GetComponent<PlayerVO>();
        // When a target is already held, the new object replaces it only if the rules below allow;
        // when none is held, only the filters further down apply.
        if (selectedTarget != null && selectedTargetVO != null)
        {                                //如果选中了目标，战斗目标可能是怪，人，坐骑
            bool isfight = false;
            switch (selectedTargetVO.type)
            {
                case PlayerData.PlayerType.Monster:
                    // The current target is a monster: a player or a mount always takes over.
                    if (resultVO.type == PlayerData.PlayerType.Player || resultVO.type == PlayerData.PlayerType.Mount)
                    {
                        isfight = true;
                    }
                    else
                    {
                        // Otherwise both monsters' configured types decide: a new type 3 always
                        // wins, a new type 2 wins over a current type 1 or 2, and anything else
                        // keeps the current target.
                        int type1 = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(selectedTargetVO.ConfigID).type;
                        int type2 = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(resultVO.ConfigID).type;
                        if (type2 == 3)
                        {
                            isfight = true;
                        }
                        else if (type2 == 2)
                        {
                            if (type1 == 2 || type1 == 1)
                            {
                                isfight = true;
                            }
                        }
                    }
                    break;
                case PlayerData.PlayerType.Mount:
                    if (resultVO.type == PlayerData.PlayerType.Player || resultVO.type == PlayerData.PlayerType.Mount)
                    {
                        isfight = true;
                    }
                    break;
                case PlayerData.PlayerType.Player:
                    // A player target is only swapped for another player.
                    if (resultVO.type == PlayerData.PlayerType.Player)
                    {
                        isfight = true;
                    }
                    break;
                default:
                    // Any other current type lets the new object take over.
                    isfight = true;
                    break;
            }
            if (isfight)
            {
                selectedTarget = atkTarget;
            }
            // Returning here means the statue and buff filters below apply only when no target is
            // selected.
            return;
        }

        if (resultVO.type == PlayerData.PlayerType.Monster)
        {
            if (IsMyCampWarStatue(resultVO))
            {
                return;
            }
        }
        else if (resultVO.type == PlayerData.PlayerType.Player)
        {
            // If the hero and the target both carry buff type 54, or both carry 53, the target is
            // left unselected.
            if (PlayerManager.heroVO.buffVO.hasBuffByType(54) && resultVO.buffVO.hasBuffByType(54))
            {
                return;
            }
            else if (PlayerManager.heroVO.buffVO.hasBuffByType(53) && resultVO.buffVO.hasBuffByType(53))
            {
                return;
            }
        }
        selectedTarget = atkTarget;
    }

    private bool IsMyCampWarStatue(PlayerVO targetVO)//是否是己方阵营战的雕像
    {
        Config.MonData temp = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(targetVO.ConfigID);
        string resId = temp.resourcesId.ToString();
        // True only when the hero has a type-54 buff and the monster's resource id matches this
        // one exact string.
        if (PlayerManager.heroVO.buffVO.hasBuffByType(54) && resId == "s_900010")
        {
            return true;
        }
        return false;
    }

    private void MainLoop()
    {
        bool needFlowPlayer = _NeedFollowPlayer();
        // The pet keeps fighting only while the target exists, is active, has a PlayerVO, is
        // alive, and the owner is within BACKDISTANCE. _NeedFollowPlayer is called first, so its
        // fly request happens even during a fight.
        if (selectedTarget != null && selectedTarget.activeInHierarchy && selectedTargetVO != null && !selectedTargetVO.isDead() && (!needFlowPlayer))
        {
            if (this.gameObject.GetComponent<FollowPlayer>() != null)//如果目标是打怪，那么就删除FollowPlayerMoc组件
            {
                Destroy(this.gameObject.GetComponent<FollowPlayer>());
            }
            if (this.gameObject.GetComponent<PetTargetSeeker>() == null)//打怪的时候会查看目标和范围
            {
                this.gameObject.AddComponent<PetTargetSeeker>();
            }
            //明确目标，靠近他
            return;                 //如果 目标不移动，绕过这次巡怪
        }
        else
        {
            // Any failed condition drops the current target before searching, including a live
            // target left behind because the owner moved away.
            selectedTarget = null;
            GameObject target = null;
            //寻怪
            target = findTarget(
                delegate(PlayerVO e)
                {
                    //跳过旗帜，宠物不打旗帜
                    int index = ManagerTemplate<GuildManager>.instance.FlagIDs.FindIndex(
                        delegate(int p)
                        {
                            return p == e.ConfigID;
                        }
                    );
                    // FindIndex gives -1 when the ConfigID is not a guild flag, so only non-flags
                    // pass.
                    return (index == -1);
                }
            );
            if (target == null)//没有找到打怪的目标，并且不是中断AI或者主宠物的距离差20以内
            {
                // FollowPlayer is added only if absent; it destroys itself once the pet reaches
                // the owner, and a later MainLoop may add it again.
                if (this.gameObject.GetComponent<FollowPlayer>() == null)
                {
                    this.gameObject.AddComponent<FollowPlayer>();
                }
            }
            else
            {
                // A found target is fought even if FollowPlayer is still attached; the next
                // MainLoop removes it if the owner is within range.
                selectedTarget = target;
                if (this.gameObject.GetComponent<PetTargetSeeker>() == null)
                {
                    this.gameObject.AddComponent<PetTargetSeeker>();
                }
            }
        }
    }

    /// <summary>
    /// 检查宠物是否要跟随玩家飞过去
    /// </summary>
    public void CheckPullPet()
    {
        // _NeedFollowPlayer already flies the pet past FLYDISTANCE; this call also flies it at any
        // distance over BACKDISTANCE.
        if (_NeedFollowPlayer())
        {
            PetFly();
        }
    }

    /// <summary>
    /// 结束战斗
    /// </summary>
    public void StopFight()
    {
        PetTargetSeeker com = this.gameObject.GetComponent<PetTargetSeeker>();
        // Unity's bool conversion on a component is false when it is missing or destroyed.
        if (com)
        {
            com.Destroy();
        }
        selectedTarget = null;
        CheckPullPet();
    }

    // --- 收发服务器请求函数

    /// <summary>
    /// 发起攻击请求
    /// </summary>
    /// <param name="actorId">使用技能者的id</param>
    /// <param name="targetId">攻击目标的id</param>
    /// <param name="skillId">技能id</param>
    public void useSkill(long actorId, long targetId, PlayerData.PlayerType targetType, int skillId)
    {
        NetProtocol.UseSkillReq req = new NetProtocol.UseSkillReq();
        req.user_id = actorId;
        req.skill_id = skillId;
        // The target type's enum value is sent as use_type; for example, Monster is sent as 2.
        req.use_type = (byte)targetType;
        req.argv1 = targetId;
        req.argv2 = 0;
        ProtocolManager.instance.SendMessage(CommandCode.USE_SKILL_REQ, req);
    }

    public void FightResp(NetProtocol.UseSkillResp rs)
    {
    }
    // --------------

    #region 下面的所有方法未使用
    /// <summary>
    /// 获得玩家周边一格可以移动的位置
    /// 为了避免多个宠物站在玩家周围一圈的同一位置，需要随机
    /// </summary>
    /// <returns></returns>
    private Vector2 GetPlayerNearbyPos()
    {
        Vector2 playerCurrentPos = PlayerManager.heroVO.curGridPos;
        // Covers a square of side 2*range+1 around the owner, for example 5 by 5 cells for range
        // 2.
        List<Vector2> allPosition = MapSceneManager.PathGrid.GetAllPosByRect(GetRect(playerCurrentPos, 2));
        // RandomCompare gives random results, so Sort acts as a rough shuffle and the pick below
        // varies.
        allPosition.Sort(new RandomCompare<Vector2>());
        Vector2 v2 = allPosition.Find(
            delegate(Vector2 e)
            {
                // Keeps the first cell that is not (0,0) and for which checkSceneNodeIsBlock
                // returns true; Find returns Vector2.zero when no cell matches.
                return (e.x != 0 || e.y != 0) && MapSceneManager.instance.checkSceneNodeIsBlock(MapSceneManager.curMapID, (int)e.x, (int)e.y);
            }
        );
        return v2;
    }

    private Rect GetRect(Vector2 center, int range)
    {
        // Center (10,10) with range 2 gives origin (8,8) and size 5, covering cells 8 to 12 on
        // both axes.
        return new Rect(center.x - range, center.y - range, 2 * range + 1, 2 * range + 1);
    }

    #endregion

    //以宠物走的最小距离来排序,寻找最近的目标
    private GameObject findTarget(PetCheck petCheck)
    {
        List<MapAvatarData> targets = ManagerTemplate<MapAvatarManager>.instance.getSceneCanAttacker(false);

        float distance;
        MapAvatarData mData = null;

        // Distances are measured from the owner's grid cell, derived from the hero avatar's world
        // position, not from the pet.
        Vector2 gridPos = MapSceneManager.PathGrid.GetNode(ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.transform.position);
        // Only candidates within 10 cells pass, and because the test is >=, a later candidate at
        // equal distance replaces an earlier one.
        float minDis = 10f;
        Config.SceneTemplate mapInfo = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
        foreach (MapAvatarData temp in targets)
        {
            PlayerVO tempVO = temp.PlayerVO;
            if (temp.AvatarView == ManagerTemplate<PlayerManager>.instance.playerView)
            {
                continue;
            }
            if (!temp.AvatarView.activeInHierarchy)
            {
                continue;
            }
            if (tempVO.curHP <= 0)
            {
                continue;
            }
            if (PlayerManager.me != null && tempVO.playerID == PlayerManager.me.id)
            {
                continue;
            }
            // Outside an arena whose fighting status is 3, only monsters other than the own camp's
            // statue are eligible; inside such an arena, other types also qualify.
            if (mapInfo == null || mapInfo.sceneType != ConfigGroup.SCENE_TYPE_ARENA || ManagerTemplate<ArenaManager>.instance.nowFightingStatus == null || ManagerTemplate<ArenaManager>.instance.nowFightingStatus.nowStatus != 3)
            {
                if (tempVO.type != PlayerData.PlayerType.Monster)
                {
                    continue;
                }
                if (IsMyCampWarStatue(tempVO))
                {
                    continue;
                }
            }
            if (petCheck != null && !petCheck(tempVO))
            {
                continue;
            }
            // Chebyshev distance: a target 3 cells across and 7 cells up is 7 away, because
            // diagonal steps count as one.
            distance = (float)(Mathf.Max(Mathf.Abs(gridPos.x - tempVO.curGridPos.x), Mathf.Abs(gridPos.y - tempVO.curGridPos.y)));
            if (minDis >= distance)
            {
                mData = temp;
                minDis = distance;
            }
        }
        if (mData == null)
        {
            return null;
        }
        return mData.AvatarView;
    }

    private bool _NeedFollowPlayer()
    {
        // No hero means no follow, while a missing pet VO counts as needing to follow.
        if (PlayerManager.heroVO != null)
        {
            if (MyPetVO != null)
            {
                Vector2 playerCurrentPos = PlayerManager.heroVO.curGridPos;
                // Truncated Euclidean distance: a pet at (0,0) and an owner at (4,4) give 5.66,
                // cast to 5, which is not over 5, so there is no follow; an owner at (15,15) gives
                // 21, which also triggers PetFly.
                int distance = (int)(Vector2.Distance(MyPetVO.curGridPos, playerCurrentPos));
                if (distance > BACKDISTANCE)
                {
                    if (distance > FLYDISTANCE)
                    {
                        PetFly();
                    }
                    return true;
                }
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 宠物飞到主人身边
    /// </summary>
    private void PetFly()
    {
        Vector2 toPos = PlayerManager.heroVO.curGridPos;

        NetProtocol.MapPetWalkReq prot = new NetProtocol.MapPetWalkReq();
        prot.mode = 2;//0：普通模式,1:寻路模式(3个坐标内),2:飞行模式
        prot.dir = 3;
        // Grid coordinates are sent as shorts.
        prot.pos_x = (short)toPos.x;
        prot.pos_y = (short)toPos.y;
        ProtocolManager.instance.SendMessage(CommandCode.MAP_PET_WALK_REQ, prot);

        // The request is sent even when local pet data is missing; only the local snap below is
        // skipped.
        if (_myPetVo == null)
        {
            return;
        }
        MapAvatarData petAvatarData = ManagerTemplate<PetManager>.instance.getAvatarData(_myPetVo.playerID);
        if (petAvatarData == null)
        {
            return;
        }
        // Local state moves at once instead of waiting for the server, and toGridPos is set equal
        // to curGridPos so the pet reads as standing still.
        petAvatarData.PlayerVO.curGridPos = toPos;
        // Converts the grid cell to world coordinates for the transform.
        toPos = MapSceneManager.PathGrid.GetCellCenter((int)toPos.x, (int)toPos.y);
        petAvatarData.AvatarView.transform.position = toPos;
        petAvatarData.PlayerVO.toGridPos = petAvatarData.PlayerVO.curGridPos;
    }
}

//这个类对List中的对象进行排序 
public class RandomCompare<T> : IComparer<T>
{
    public int Compare(T x, T y)
    {
        // UnityEngine.Random.Range with int arguments excludes the maximum, so each comparison
        // returns -1 or 0.
        return UnityEngine.Random.Range(-1, 1);
    }
}
