/*
 * Tracks every avatar present on the map scene in one dictionary keyed by a string of the player
 * ID and its type, and drives how each avatar's GameObject is shown, hidden, pooled or destroyed.
 * Callers register avatars with addAvatarData, which can show them at once, and release them with
 * RecycleAvatar or reset, which also clear the data holder. UpdatePlayerSight and the
 * SHOW_HIDDLE_MAP_AVATAR event toggle visibility. Sight toggles the GameObject's active state,
 * while the event also sets the isHiddle flag. The query methods filter the same dictionary by
 * type and active state, and MapAvatarData carries each entry's VO, view and cached PlayerView.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using PrireLin.Managers;

#region Enum
/// <summary>
/// Singleton manager; the event subscription made in OnInit is removed in OnDispose, which also
/// empties the dictionary including the hero.
/// </summary>
public class MapAvatarManager : ManagerTemplate<MapAvatarManager> {
    /// <summary>
    /// Selects the group ShowMapAvater toggles; args[0] arrives as an int and is cast to this enum,
    /// so Team is 0, Guild 1 and All 2.
    /// </summary>
    public enum MapAvatarHiddleType
    {
        Team,
        Guild,
        All
    }

    /// <summary>
    /// Reset to zero at the start of each UpdatePlayerSight and then counts the non-hero, non-pet
    /// avatars that were inside the hero's sight area on that pass.
    /// </summary>
    public static int showAvatrCount = 0;
    /// <summary>
    /// Raised only when addAvatarData inserts a new key and lowered only when a key is actually
    /// removed, but reset overwrites it with 0 or 1 regardless.
    /// </summary>
    public static int avaterCount = 0;
    #region Property

    /// <summary>
    /// Key is the ID text followed by a type string, e.g. AvatarID 1001 with type string S gives
    /// "1001S", so one ID can hold separate entries for different types.
    /// </summary>
    private Dictionary<string, MapAvatarData> scenePlayerDataDict = new Dictionary<string, MapAvatarData>();

    #endregion

    #region Init
    public MapAvatarManager()
    {

    }
    #endregion

    #region Dispose
    protected override void OnInit()
    {
        base.OnInit();
        EventManager.instance.AddEventListener(EventManager.instance, "SHOW_HIDDLE_MAP_AVATAR", ShowMapAvater);
    }

    protected override void OnDispose()
    {
        reset(true);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SHOW_HIDDLE_MAP_AVATAR", ShowMapAvater);
    }
    #endregion

    #region public Function
    /// <summary>
    /// Builds a fresh array on every read from all entries, hidden or not; an entry whose
    /// PlayerView lookup yields null adds a null element.
    /// </summary>
    public IMapDepth[] VisiblePlayerData
    {
        get
        {
            var list = new List<IMapDepth>();
            foreach (MapAvatarData data in scenePlayerDataDict.Values)
            {
                list.Add(data.PlayerView);
            }
            return list.ToArray();
        }
    }

    //更新视野
    public void UpdatePlayerSight(bool isSceneEnter = false)
    {
        // Keeps out-of-sight avatars inactive, shows in-sight ones again, and leaves the hero
        // untouched.
        showAvatrCount = 0;
        foreach (MapAvatarData vo in scenePlayerDataDict.Values)
        {
            if (ManagerTemplate<PlayerManager>.instance.isMe(vo.PlayerVO))
                continue;

            // Pets are skipped on normal updates but included when isSceneEnter is true, so they
            // get placed on the first pass after entering a scene.
            if (!isSceneEnter && ManagerTemplate<PlayerManager>.instance.isMyPet(vo.PlayerVO))
            {
                continue;
            }
            if (vo.AvatarView != null)
            {
                if (ManagerTemplate<PlayerManager>.instance.IsInHeroSightArea(vo.PlayerVO.toGridPos))
                {
                    showAvatrCount++;
                    // Only views that are not already active and not hidden by the user are shown
                    // again, which avoids re-running ShowPlayerView on every update.
                    if (!vo.AvatarView.activeInHierarchy && !vo.isHiddle)
                        ShowPlayerView(vo);
                }
                else
                {
                    // Out-of-sight avatars are only deactivated; isHiddle stays unchanged, so they
                    // come back once in sight unless the user hid them.
                    vo.AvatarView.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Sets the flag before deactivating so later sight updates and the show event know this view
    /// was hidden on purpose.
    /// </summary>
    public void HiddlePlayerView(MapAvatarData avatar)
    {
        avatar.isHiddle = true;
        var view = avatar.AvatarView;
        view.SetActive(false);
    }
    public GameObject ShowPlayerView(MapAvatarData avatar)
    {
        // Clearing the flag first lets later UpdatePlayerSight passes reactivate this avatar.
        avatar.isHiddle = false;
        var view = avatar.AvatarView;
        // The result of AddChild under the scene's player layer replaces the local view; the rest
        // of the method works on that returned object.
        view = NGUITools.AddChild(ManagerTemplate<MapSceneManager>.instance.PlayerLayer, view, false);
        if (avatar.AvatarType == PlayerData.PlayerType.Monster)
        {
            // Monsters start at 0.3 scale and the TweenScale is rewound and played forward, so
            // they grow in each time they are shown; this assumes the prefab carries a TweenScale.
            view.gameObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            TweenScale ts = view.GetComponent<TweenScale>();
            ts.enabled = true;
            ts.ResetToBeginning(); ts.PlayForward();
        }
        PlayerVO rs = avatar.PlayerVO;
        avatar.PlayerView.Init();
        view.SetActive(true);
        // Snaps the view to the centre of the grid cell given by toGridPos, truncating its x and y
        // to ints.
        view.transform.position = MapSceneManager.PathGrid.GetCellCenter((int)rs.toGridPos.x, (int)rs.toGridPos.y);
        // Only other players and monsters get movement handling. The first show adds a
        // PlayerMoveController, and later shows call SetFinalPositionState on the existing one.
        if (!ManagerTemplate<PlayerManager>.instance.isMe(avatar.PlayerVO) && avatar.AvatarType != PlayerData.PlayerType.NPC)
        {
            var comp = view.GetComponent<PlayerMoveController>();
            if (comp == null)
            {
                //增加玩家移动组件
                view.AddComponent<PlayerMoveController>();
            }
            else
            {
                comp.SetFinalPositionState();
            }
        }
        return view;
    }


    /// <summary>
    /// Looks up by ID and type and logs through ErrorLogManager instead of throwing when no entry
    /// matches.
    /// </summary>
    public void RecycleAvatar(long playerId, PlayerData.PlayerType playerType)
    {
        var avatarData = GetAvatarData(playerId, playerType);
        if (avatarData != null)
        {
            RecycleAvatar(avatarData);
        }
        else
        {
            ErrorLogManager.instance.SendErrorLog("RecycleAvatar not exist      ID:" + playerId + "  playerType:" + playerType);
        }
    }

    /// <summary>
    /// Order matters: the fight target link, view and VO are cleared while still reachable, and the
    /// entry is removed by its key before avatarData.Reset() at the end nulls the references the
    /// key and view depend on.
    /// </summary>
    public void RecycleAvatar(MapAvatarData avatarData,bool isDestory = false)
    {
        //解除目标所有者索引
        if (avatarData.AvatarView != null)
            ManagerTemplate<FightManager>.instance.cleanCurTarget(avatarData.AvatarView);
        if (avatarData.PlayerView != null)
        {
            avatarData.PlayerView.setAlpha(1f);
            avatarData.PlayerView.Reset();
        }
        // The type is read here because it names the pool bucket used below.
        var type = avatarData.AvatarType;
        if (avatarData.PlayerVO != null)
            avatarData.PlayerVO.Reset();

        removeAvatarData(avatarData); //字典删除

        // isDestory true destroys the GameObject outright, as reset does; otherwise it is returned
        // to Pool under the type's ToString name for reuse.
        if (isDestory)
        {
            if (avatarData.AvatarView != null)
                UnityEngine.Object.Destroy(avatarData.AvatarView);
        }
        else
        {
            if (avatarData != null && null != avatarData.AvatarView)
                Pool.Recycle(avatarData.AvatarView, type.ToString());
        }

        avatarData.Reset();
    }

    public MapAvatarData GetAvatarData(PlayerVO rs)
    {
        // Builds the key with the enum's ToString, whereas AvatarKey and getAvatarData use
        // PlayerData.getPlayerTypeStr.
        var key = rs.playerID.ToString() + rs.type.ToString();
        if (scenePlayerDataDict.ContainsKey(key))
        {
            return scenePlayerDataDict[key];
        }
        return null;
    }

    public MapAvatarData GetAvatarData(long playerId, PlayerData.PlayerType  playerType)
    {
        var key = playerId.ToString() + playerType.ToString();
        if (scenePlayerDataDict.ContainsKey(key))
        {
            return scenePlayerDataDict[key];
        }
        return null;
    }



    public void addAvatarData( MapAvatarData playerData)
    {
        // Duplicate keys are ignored, so the first registered data for an ID and type stays and
        // the counter is not raised twice.
        if (playerData != null && !scenePlayerDataDict.ContainsKey(playerData.AvatarKey))
        {
            scenePlayerDataDict.Add(playerData.AvatarKey, playerData);
            avaterCount++;
        }
        // When the scene is already loaded the view is shown at once; otherwise showing is left to
        // later calls.
        if( MapSceneManager.IsSceneLoaded)
        ShowPlayerView(playerData);
    }

    private void removeAvatarData(MapAvatarData playerData)
    {
        // A missing key is a no-op, so calling this twice for the same data changes avaterCount
        // only once.
        if (scenePlayerDataDict.ContainsKey(playerData.AvatarKey))
        {
            scenePlayerDataDict.Remove(playerData.AvatarKey);
            avaterCount--;
        }
    }

    private void removeAvatarData(long playerID, PlayerData.PlayerType type)
    {
        var key = playerID.ToString() + type.ToString();
        if (scenePlayerDataDict.ContainsKey(key))
        {
            scenePlayerDataDict.Remove(key);
            avaterCount--;
        }
    }

    public GameObject getPlayerView(long playerID, PlayerData.PlayerType type)
    {
        // Uses getAvatarData, the getPlayerTypeStr-keyed lookup, and returns null when no entry or
        // no view exists.
        var avatar = getAvatarData(playerID, type);
        if (avatar != null)
        {
            return avatar.AvatarView;
        }
        return null;
    }

    /// <summary>
    /// 获取场景所有敌方怪物
    /// </summary>
    /// <returns></returns>
    public List<MapAvatarData> getEnemyMonster()
    {
        List<MapAvatarData> temList = new List<MapAvatarData>();
        // In a scene that has guild area info the result is always empty; elsewhere only active
        // monsters whose VO passes TargetSeeker's validity check are returned.
        var guildAreaInfo = ManagerTemplate<GuildManager>.instance.GetGuildAreaInfoBySceneId((int)MapSceneManager.curMapID);
        if (guildAreaInfo != null)
            return temList;
        foreach (MapAvatarData vo in scenePlayerDataDict.Values)
        {
            if (vo.AvatarView != null && vo.PlayerVO.type == PlayerData.PlayerType.Monster && !TargetSeeker.IsInValidPlayerVO(vo.PlayerVO))
            {
                if (ManagerTemplate<GuildManager>.instance.guildWarFightInfoResp != null)
                {
                    if (vo.AvatarView.activeInHierarchy)
                    {
                        temList.Add(vo);
                    }
                }else
                    if (vo.AvatarView.activeInHierarchy)
                    {
                        temList.Add(vo);
                    }
      
            }

        }
        return temList;
    }

    public List<MapAvatarData> getSceneMonster(bool activeOnly=false)
    {
        List<MapAvatarData> temList = new List<MapAvatarData>();
        foreach (MapAvatarData vo in scenePlayerDataDict.Values)
        {
            // Entries without a view are left out even when activeOnly is false.
            if (vo.AvatarView != null && vo.PlayerVO.type == PlayerData.PlayerType.Monster)
            {
                if (activeOnly == true)
                {
                    if (vo.AvatarView.activeInHierarchy)
                    {
                        temList.Add(vo);
                    }
                }
                else
                {
                    temList.Add(vo);
                }
                
            }

        }
        return temList;
    }

    /// <summary>
    /// 获取场景所有玩家(不能获取护送镖车)
    /// </summary>
    /// <param name="activeOnly">是否激活状态(显示出来的)</param>
    /// <returns></returns>
    public List<MapAvatarData> getScenePlayers(bool activeOnly = false)
    {
        List<MapAvatarData> temList = new List<MapAvatarData>();
        foreach (MapAvatarData vo in scenePlayerDataDict.Values)
        {
            // Despite the name this includes monsters and NPCs; only single escort cars and
            // entries without a view are excluded.
            if (vo.AvatarView != null && vo.PlayerVO.type != PlayerData.PlayerType.SingleEscortCar)
            {
                if (activeOnly)
                {
                    if (vo.AvatarView.activeInHierarchy)
                    {
                        temList.Add(vo);
                    }
                }
                else
                {
                    temList.Add(vo);
                }
            }
        }
        return temList;
    }

    /// <summary>
    /// 获取场景所有能被攻击的人物
    /// </summary>
    /// <param name="activeOnly">是否激活状态(显示出来的)</param>
    /// <returns></returns>
    public List<MapAvatarData> getSceneCanAttacker(bool activeOnly = false)
    {
        List<MapAvatarData> temList = new List<MapAvatarData>();
        foreach (MapAvatarData vo in scenePlayerDataDict.Values)
        {
            // Excludes NPCs as well as escort cars and entries without a view; the hero is not
            // filtered here.
            if (vo.AvatarView != null && vo.PlayerVO.type != PlayerData.PlayerType.SingleEscortCar && vo.PlayerVO.type != PlayerData.PlayerType.NPC)
            {
                if (activeOnly)
                {
                    if (vo.AvatarView.activeInHierarchy)
                    {
                        temList.Add(vo);
                    }
                }
                else
                {
                    temList.Add(vo);
                }
            }
        }
        return temList;
    }

    public MapAvatarData getAvatarData(long playerID, PlayerData.PlayerType type)
    {
        // Key format matches AvatarKey, so this finds entries stored by addAvatarData.
        var key = playerID.ToString() + PlayerData.getPlayerTypeStr(type);
        if (scenePlayerDataDict.ContainsKey(key))
        {
            return scenePlayerDataDict[key];
        }
        return null;
    }


    public void reset(bool IsIncludeMe =false)
    {
        // Iterates a copied list because RecycleAvatar removes entries, and removing from the
        // dictionary while enumerating it would throw.
        var releaseList = scenePlayerDataDict.Values.ToList();
        if (releaseList.Count > 0)
        {
            //倒序遍历，销毁角色，IsIncludeMe为false时保留自己
            for (int i = releaseList.Count - 1; i >= 0; i--)
            {
                var avatar = releaseList[i];
                // With IsIncludeMe false the hero stays registered, which is why the counter below
                // is set to 1 rather than 0.
                if (IsIncludeMe || !avatar.IsHero)
                RecycleAvatar(avatar, true);
            }
        }
        avaterCount = IsIncludeMe ? 0 :1;
    }

    public void UpdatePlayerBuffEffect()
    {
        foreach (MapAvatarData data in scenePlayerDataDict.Values)
        {
            var buffList = data.PlayerVO.buffVO.getBuffList();
            foreach (BuffData buff in buffList)
            {
                // Queues one BuffEffectAtion per buff of every registered avatar on the engine's
                // tick list.
                PrireLin.ZALMERIOBaseEngine.AddTickObject(new BuffEffectAtion(data, buff.info));
            }
        }
    }

    public void ShowMapAvater(params object[] args)
    {
        // Fewer than two arguments, or null, does nothing; args[1] must be a bool.
        if (args != null && args.Length >= 2)
        {
            MapAvatarHiddleType type = (MapAvatarHiddleType)(int)args[0];
            bool ishow = (bool)args[1];
            // Works on a snapshot of the values.
            List<MapAvatarData> avatars = scenePlayerDataDict.Values.ToList();

            switch (type)
            {
                case MapAvatarHiddleType.Team:
                    {
                        for (int i = 0; i < avatars.Count; i++)
                        {
                            // The hero, matched by PlayerManager.me.id, is never toggled by this
                            // event.
                            if (avatars[i].PlayerVO.playerID == PlayerManager.me.id)
                                continue;
                            if (ManagerTemplate<PartyManager>.instance.IsTeamMember(avatars[i].PlayerVO.playerID))
                            {
                                // Only avatars whose state differs are touched, so showing an
                                // already shown avatar does not run ShowPlayerView again.
                                if (ishow && avatars[i].isHiddle)
                                    ShowPlayerView(avatars[i]);
                                else if (!ishow && !avatars[i].isHiddle)
                                    HiddlePlayerView(avatars[i]);
                            }
                        }
                    }
                    break;
                case MapAvatarHiddleType.Guild:
                    {
                        for (int i = 0; i < avatars.Count; i++)
                        {
                            if (avatars[i].PlayerVO.playerID == PlayerManager.me.id)
                                continue;
                            // Same toggle as Team, but membership is decided by GuildManager.
                            if (ManagerTemplate<GuildManager>.instance.isGuildMemeber(avatars[i].PlayerVO.playerID))
                            {
                                if (ishow && avatars[i].isHiddle)
                                    ShowPlayerView(avatars[i]);
                                else if (!ishow && !avatars[i].isHiddle)
                                    HiddlePlayerView(avatars[i]);
                            }
                        }
                    }
                    break;
                case MapAvatarHiddleType.All:
                    {
                        for (int i = 0; i < avatars.Count; i++)
                        {
                            if (avatars[i].PlayerVO.playerID == PlayerManager.me.id)
                                continue;
                            if (ishow && avatars[i].isHiddle)
                                ShowPlayerView(avatars[i]);
                            else if (!ishow && !avatars[i].isHiddle)
                                HiddlePlayerView(avatars[i]);
                        }
                    }
                    break;
            }
        }
    }
    #endregion
}
#endregion

#region Data Class
/// <summary>
/// Holds one avatar's VO, GameObject and flags; the owning manager indexes it by AvatarKey.
/// </summary>
public class MapAvatarData
{
    private PlayerVO vo;
    private GameObject avatar;
    public long AvatarID;
    public PlayerData.PlayerType AvatarType;
    /// <summary>
    /// Set only through CreateAvatarData; reset relies on it to keep the hero.
    /// </summary>
    private bool isHero = false;
    public bool isHiddle = false;
    PlayerView _playerView;

    public MapAvatarData() { }

    public PlayerVO PlayerVO { get { return vo; } }

    public GameObject AvatarView { get { return avatar; } }
    public bool IsHero { get { return isHero; } }

    public PlayerView PlayerView
    {
        get
        {
            // Looks up the component on first use. It is cached only when IsAvaliable returns
            // false; otherwise null is returned and the lookup runs again on the next access.
            if (_playerView == null && AvatarView != null)
            {
                _playerView = AvatarView.GetComponent<PlayerView>();
                if (_playerView != null && _playerView.IsAvaliable())
                {
                    _playerView = null;
                }
            }
            return _playerView;
        }
    }

    public void SetVO(PlayerVO obj) { vo = obj; }
    public void SetAvatar(GameObject obj) { avatar = obj; }

    public string AvatarKey
    {
        get
        {
            // AvatarID and AvatarType survive Reset, so the key can still be computed after the
            // data is cleared.
            return AvatarID.ToString() + PlayerData.getPlayerTypeStr(AvatarType);
        }
    }


    public static MapAvatarData CreateAvatarData(PlayerVO rs, GameObject view, bool isHero = false)
    {
        // Marks the view to survive scene loads, so avatars outlive scene changes until recycled
        // or destroyed.
        GameObject.DontDestroyOnLoad(view);
        var player = new MapAvatarData();
        player.isHero = isHero;
        // ID and type are copied from the VO now, so later changes to the VO do not change this
        // entry's key.
        player.AvatarID = rs.playerID;
        player.AvatarType = rs.type;
        player.SetAvatar(view);
        player.SetVO(rs);
        return player;
    }

    /// <summary>
    /// Only the VO, the view and the cached PlayerView are cleared; ID, type, isHero and isHiddle
    /// keep their values.
    /// </summary>
    public void Reset()
    {
        vo = null;
        _playerView = null;
        avatar = null;
    }
}
#endregion
