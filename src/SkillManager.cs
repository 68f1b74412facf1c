/*
 * Keeps the client's view of the player's skills and builds derived values from it. OnInit loads
 * the config tables, indexes skill configs by id and level, and subscribes to events and server
 * responses. A hero-info event sends the skill-list request. Its response rebuilds the owned and
 * equipped dictionaries, preloads effect assets, fires update and auto-equip events, and then
 * recomputes the red points and the cached anger cost. Single-skill refresh responses patch the
 * same dictionaries in place. The remaining methods are lookups over the config tables and these
 * dictionaries, used by the UI, combat and effect-frame timing.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using System.Linq;
using Config;
using System;
using NetProtocol;

/// <summary>
/// A singleton reached elsewhere as ManagerTemplate&lt;SkillManager&gt;.instance. It relies on
/// OnInit having run before any lookup that reads the config tables.
/// </summary>
public class SkillManager : ManagerTemplate<SkillManager>
{
    /// <summary>Skillcfg.target codes of passive skills (targets 1-5 do not hurt; 0-4 and 10-13 pick targets).</summary>
    public enum SkillTargetType { PASSIVE_SKILL = 5, PASSIVE_GASSIP_SKILL = 6 }

    #region field

    /// <summary>
    /// Every skill from the server list, keyed by pos_id. Entries are added or overwritten by list
    /// and refresh responses and are never removed here.
    /// </summary>
    private Dictionary<int, GameSkill> ownskills = new Dictionary<int, GameSkill>();
    /// <summary>
    /// Equipped skills keyed by slot. The list response replaces this with a new dictionary, so
    /// code holding the old reference keeps stale data.
    /// </summary>
    private Dictionary<int, GameSkill> setskills = new Dictionary<int, GameSkill>();
    /// <summary>
    /// Every skill seen across list responses, keyed by slot. It is never cleared, so it is the
    /// baseline for spotting newly unlocked skills.
    /// </summary>
    private Dictionary<int, GameSkill> oldsetskills = new Dictionary<int, GameSkill>();
    private NetProtocol.GetSkillListResp playerSkill;
    private int angelCostValue;
    /// <summary>
    /// Written only by GetUiShowShills. GetCurAngerValue reads whatever list was built last, so it
    /// depends on that method having run first.
    /// </summary>
    private List<GameSkill> uiShowskills;
    private SkillcfgTbl _sktpl;
    private SkillupcfgTbl _skuptpl;
    private DataGroupSkillDetailTbl _groupSkillDetailTpl;
    private DataFuwenTbl _fuwenTbl;

    public bool canSkillLevelUp;//技能是否可以强化的标记

    public bool canFuwenLevelUp;//符文是否可以强化的标记
    /// <summary>
    /// Skill configs as id, then level, then config. Built once in OnInit and cleared in OnDispose.
    /// </summary>
    private Dictionary<int, Dictionary<int, Skillcfg>> skillCfgDictionary = new Dictionary<int, Dictionary<int, Skillcfg>>();

    /// <summary>
    /// Effect asset names already requested, with the name used as both key and value. It is never
    /// cleared here, so each name is requested at most once.
    /// </summary>
    public Dictionary<string, string> SkillEffectAsset = new Dictionary<string, string>();

    #endregion

    #region method
    public Dictionary<int, GameSkill> OwnSkills
    {
        get { return ownskills; }
    }
    public int AngelCostValue
    {
        get
        {
            return angelCostValue;
        }
    }
    /// <summary>
    /// Returns the cost of the first shown skill whose first useCost entry is anger, after guild
    /// modifiers, or 0 if there is none. Example: base 100, _angerPresent -2000 and _angerValue 5
    /// give rate 8000, then 100*8000/10000 = 80, minus 5 = 75.
    /// </summary>
    int GetCurAngerValue()
    {
        if (uiShowskills != null)
        {
            foreach (var gameSkill in uiShowskills)
            {
                if (gameSkill.skillcfg.useCost.Count > 0 && gameSkill.skillcfg.useCost[0].playerAttr == ConfigGroup.PLAYER_FIGHT_ANGER)
                {
                    int tempinfoAngerValue = gameSkill.skillcfg.useCost[0].value;
                   
                    int rate = 10000;
                    if(ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict.ContainsKey(gameSkill.skillcfg.id))
                    {
                        rate += ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict[gameSkill.skillcfg.id]._angerPresent;
                        tempinfoAngerValue = (int)(tempinfoAngerValue* rate/10000f) - ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict[gameSkill.skillcfg.id]._angerValue;
                    }
                   
                    return tempinfoAngerValue;
                }
            }
        }

        return 0;
    }
    /// <summary>
    /// True when any equipped skill sits in slot 6.
    /// </summary>
    public bool isAngleSkillOpned()
    {
        if (setskills != null)
        {
            foreach (var gameSkill in setskills.Values)
            {
                if (gameSkill.mskillinfo.pos_id == 6)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns 6 when an equipped skill is in slot 6 and -1 otherwise. UsedSkillHandle compares
    /// pos_id with this result.
    /// </summary>
    public int AngleSkillIndex()
    {
        if (setskills != null)
        {
            foreach (var gameSkill in setskills)
            {
                if (gameSkill.Value.mskillinfo.pos_id == 6)
                {
                    return 6;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Every read rebuilds the list and overwrites uiShowskills, so each access rescans and
    /// allocates again.
    /// </summary>
    public List<GameSkill> UiShowskills
    {
        get
        {
            return GetUiShowShills();
        }
    }

    public Dictionary<int, GameSkill> SetSkills
    {
        get { return setskills; }
    }

    /// <summary>
    /// The tables must be assigned before skillCfgListToDic, which reads _sktpl.
    /// </summary>
    protected override void OnInit()
    {
        _sktpl = ConfigDataManage.getInstance().SkillcfgTbl;
        _skuptpl = ConfigDataManage.getInstance().SkillupcfgTbl;
        _groupSkillDetailTpl = ConfigDataManage.getInstance().DataGroupSkillDetailTbl;
        _fuwenTbl = ConfigDataManage.getInstance().DataFuwenTbl;

        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", GetSkillList);
        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnPlayerGoodsUpdate);
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", _OnPlayerGoodsUpdate);
        EventManager.instance.AddEventListener(EventManager.instance, "RESET_SKILL_CD", _onResetSkillCDByGuildSkill);//使用有重制CD的技能
        ProtocolManager.instance.AddProtocolListent(CommandCode.GET_SKILL_LIST_RESP, _OnGetSkillListComplete);
        ProtocolManager.instance.AddProtocolListent(CommandCode.SKILL_REFRESH_RESP, _OnSkillRefresh);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GET_FUWEN_INFO_RESP, _OnFuwenRefresh);

        skillCfgListToDic();
    }

    /// <summary>
    /// Listeners are removed with the same targets and handlers that OnInit registered, otherwise
    /// the removals would not match.
    /// </summary>
    protected override void OnDispose()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", GetSkillList);
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnPlayerGoodsUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", _OnPlayerGoodsUpdate);
        EventManager.instance.RemoveEventListener(EventManager.instance, "RESET_SKILL_CD", _onResetSkillCDByGuildSkill);//使用有重制CD的技能
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_SKILL_LIST_RESP, _OnGetSkillListComplete);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.SKILL_REFRESH_RESP, _OnSkillRefresh);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_FUWEN_INFO_RESP, _OnFuwenRefresh);

        skillCfgDictionary.Clear();
    }

    /// <summary>
    /// The guild skill modifiers may have changed, so the cached cost is recomputed from the
    /// current shown-skill list.
    /// </summary>
    private void _onResetSkillCDByGuildSkill(params object[] args)
    {
        angelCostValue = GetCurAngerValue();
    }

    /// <summary>
    /// If two rows share the same id and level, the later row overwrites the earlier one.
    /// </summary>
    private void skillCfgListToDic()
    {
        for (int i = 0; i < _sktpl.data.Count; i++)
        {
            Skillcfg skillcfg = _sktpl.data[i];
            if (skillCfgDictionary.ContainsKey(skillcfg.id))
            {
                if (skillCfgDictionary[skillcfg.id].ContainsKey(skillcfg.level))
                {
                    skillCfgDictionary[skillcfg.id][skillcfg.level] = skillcfg;
                }
                else
                {
                    skillCfgDictionary[skillcfg.id].Add(skillcfg.level, skillcfg);
                }
            }
            else
            {
                skillCfgDictionary[skillcfg.id] = new Dictionary<int, Skillcfg>();
                skillCfgDictionary[skillcfg.id].Add(skillcfg.level, skillcfg);
            }
        }
    }

    private void _OnPlayerGoodsUpdate(params object[] args)
    {
        UpdateRedPoint();
    }

    //获取首个技能id
    public int FristSkillId()
    {
        // Reads the rebuilding property twice. Returns 0 when no main skill is owned.
        int _firstID = 0;
        if (UiShowskills.Count > 0)
        {
            _firstID = UiShowskills[0].mskillinfo.skill_id;
        }
        return _firstID;
    }
    //从已拥有的技能中,按技能分组表(DataGroupSkillDetailTbl)筛选出主技能用于技能界面显示,并按技能id排序
    List<GameSkill> GetUiShowShills()
    {
        uiShowskills = new List<GameSkill>();

        foreach (var gameSkill in OwnSkills.Values)
        {
            for (int i = 0; i < _groupSkillDetailTpl.data.Count; i++)
            {
                DataGroupSkillDetail dataGroupSkillDetail = _groupSkillDetailTpl.data[i];
                // Only the first detail row for a skill decides; a skill is shown only if that row
                // has mainSkillId 0.
                if (dataGroupSkillDetail.skillId == gameSkill.mskillinfo.skill_id && dataGroupSkillDetail.mainSkillId == 0)
                {
                    if (!uiShowskills.Contains(gameSkill))
                    {
                        uiShowskills.Add(gameSkill);
                    }
                    break;
                }


            }
        }


        // The list is ordered by base config id in ascending order.
        if (uiShowskills.Count >= 2)
            uiShowskills.Sort((x, y) =>
            {
                return x.baseskillcfg.id.CompareTo(y.baseskillcfg.id);
            });

        return uiShowskills;
    }
    //获取技能列表
    void GetSkillList(params object[] args)
    {
        // Sent with no body; the reply arrives in _OnGetSkillListComplete.
        ProtocolManager.instance.SendMessage(CommandCode.GET_SKILL_LIST_REQ, null);
    }
    //获取技能列表的回调
    void _OnGetSkillListComplete(params object[] args)
    {
        // args[0] is the result code, where 0 means success, and args[1] carries the response.
        if ((int)args[0] == 0)
        {
            playerSkill = args[1] as NetProtocol.GetSkillListResp;
            foreach (var s in playerSkill.skills)
            {
                if (s != null)
                {
                    var skill = new GameSkill(s);

                    if (!OwnSkills.ContainsKey(s.pos_id))
                    {
                        OwnSkills.Add(s.pos_id, skill);
                    }
                    else
                    {
                        GameSkill gameSkill = OwnSkills[s.pos_id];
                        // A move from status 2 to status 1 announces the newly learned skill
                        // before the old entry is overwritten.
                        if (gameSkill.mskillinfo.status == 2 && skill.mskillinfo.status == 1)
                        {
                            EventManager.instance.DispatchEvent(ManagerTemplate<SkillManager>.instance, "SKILL_LEARN_NEW_SKILL", skill);
                        }
                        OwnSkills[s.pos_id] = skill;
                    }
                }
            }
            // A fresh dictionary, so slots missing from this response drop out of the equipped
            // set.
            setskills = new Dictionary<int, GameSkill>();
            for (int i = 0; i < playerSkill.skills.Length; i++)
            {
                // Skills with status 2 are also left out of the equipped set.
                if (playerSkill.skills[i].pos_id == 0 || playerSkill.skills[i].status == 2) continue;//第一次激活技能的时候服务器会将这个技能的posid 放到0,所以要加上这个判断
                GameSkill tempGameskill = new GameSkill(playerSkill.skills[i]);
                if (!SetSkills.ContainsKey(playerSkill.skills[i].pos_id))
                {
                    SetSkills.Add(playerSkill.skills[i].pos_id, tempGameskill);
                }
                else
                {
                    SetSkills[playerSkill.skills[i].pos_id] = tempGameskill;
                }
            }
            // Must run after the equipped set is rebuilt, because it iterates SetSkills.
            UpdateSkillAssetList();


            EventManager.instance.DispatchEvent(EventManager.instance, "EQUIP_SKILL_UPDATE");

            // Snapshot taken before the loop, so skills added during the loop do not count as
            // already known.
            var oldSkillList = new List<GameSkill>(oldsetskills.Values);

            //自动装备技能处理：解锁技能之后，如果有空余技能位置，自动装备。
            for (int i = 0; i < playerSkill.skills.Length; i++)
            {

                if (playerSkill.skills[i].pos_id == 0) continue;
                GameSkill skill = new GameSkill(playerSkill.skills[i], playerSkill.skills[i].pos_id);

                // Matched by skill id rather than slot, so a known skill that moves to another
                // slot is not treated as new.
                int index = oldSkillList.FindIndex(e => e.mskillinfo.skill_id == skill.skillcfg.id);
                if (index == -1)
                {
                    if (!oldsetskills.ContainsKey(playerSkill.skills[i].pos_id))
                    {
                        oldsetskills.Add(playerSkill.skills[i].pos_id, skill);
                    }
                    else
                    {
                        oldsetskills[playerSkill.skills[i].pos_id] = skill;
                    }

                    // With an empty snapshot, as on the first response, every skill is recorded
                    // silently. Later, an unseen id at slot 3 is stored and fires
                    // TOWN_AUTO_EQUIP_SKILL.
                    if (oldSkillList.Count > 0)
                    {
                        EventManager.instance.DispatchEvent(ManagerTemplate<SkillManager>.instance, "TOWN_AUTO_EQUIP_SKILL", skill);
                    }
                }
            }

            // UpdateRedPoint rebuilds uiShowskills through HasSkillCanLevelUp, so the anger cost
            // computed next reads the fresh list.
            UpdateRedPoint();
            angelCostValue = GetCurAngerValue();
        }
        else
        {
            ErrorLogManager.instance.SendErrorLog("Error: Get Skill List Failed");
        }
    }

    public void UpdateRedPoint()
    {
        canSkillLevelUp = HasSkillCanLevelUp();
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("SKILL", canSkillLevelUp ? 1 : 0);

        // The rune flag and its red point only update while UI 103 is open; otherwise
        // canFuwenLevelUp keeps its last value.
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI(103))
        {
            canFuwenLevelUp = HasFuwenCanLevelUp();
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("FUWEN", canFuwenLevelUp ? 1 : 0);
        }
    }

    /// <summary>
    /// For each equipped skill, requests only the first entry of the begin, fly and end effect
    /// lists.
    /// </summary>
    void UpdateSkillAssetList()
    {
        foreach (var gameSkill in SetSkills.Values)
        {
            if (gameSkill.skillcfg.id == 10020)//该技能需要额外的特效资源
            {
                AddAssetToDict("10020_1");
            }

            if (gameSkill.skillcfg.beginResId != null && gameSkill.skillcfg.beginResId.Count > 0)
            {
                AddAssetToDict(gameSkill.skillcfg.beginResId[0].effectResId);
            }

            if (gameSkill.skillcfg.flyResId != null && gameSkill.skillcfg.flyResId.Count > 0)
            {
                AddAssetToDict(gameSkill.skillcfg.flyResId[0].effectResId);
            }

            if (gameSkill.skillcfg.endResId != null && gameSkill.skillcfg.endResId.Count > 0)
            {
                AddAssetToDict(gameSkill.skillcfg.endResId[0].effectResId);
            }
        }
    }

    /// <summary>
    /// Null or empty names are skipped. A new name is recorded first, then loaded through
    /// AniResManager with no callback.
    /// </summary>
    void AddAssetToDict(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }

        if (!SkillEffectAsset.ContainsKey(assetName))
        {
            SkillEffectAsset.Add(assetName, assetName);
            ManagerTemplate<AniResManager>.instance.GetAssetAnimation(assetName, AnimationResData.AniType.skill, null, string.Empty);
        }
        
    }

    /// <summary>
    /// True as soon as any shown skill passes _canSkillLevelUp.
    /// </summary>
    public bool HasSkillCanLevelUp()
    {
        bool canLevelUp = false;
        var curSkills = GetUiShowShills();
        for (int i = 0; i < curSkills.Count; i++)
        {
            if (_canSkillLevelUp(curSkills[i]))
            {
                canLevelUp = true;
                break;
            }
        }

        return canLevelUp;
    }

    /// <summary>
    /// A next-level config must exist, otherwise the skill is at max level and the result is false.
    /// Then the player level must reach nextskillupcfg.condition[0] and coin must cover costCur[0].
    /// </summary>
    bool _canSkillLevelUp(GameSkill gameSkill)
    {
        bool result = false;
        Skillcfg curSkillcfg = GetSkillCfg(gameSkill.mskillinfo.skill_id, gameSkill.mskillinfo.skill_level);
        Skillcfg nextSkillcfg = GetSkillCfg(gameSkill.mskillinfo.skill_id, (short)(gameSkill.mskillinfo.skill_level + 1));

        if (nextSkillcfg != null)
        {
            bool levelUpcondition = PlayerManager.me.lv >= gameSkill.nextskillupcfg.condition[0].value;
            bool costEnough = PlayerManager.me.coin >= gameSkill.nextskillupcfg.costCur[0].value;
            if (levelUpcondition)
            {
                if(costEnough)
                    result = true;
            }
        }

        return result;
    }

    public bool HasFuwenCanLevelUp()
    {
        bool canLevelUp = false;

        var curSkills = GetUiShowShills();
        for (int i = 0; i < curSkills.Count; i++)
        {
            if (isShowTheSkillHint(curSkills[i]))
            {
                canLevelUp = true;
                break;
            }
        }
        return canLevelUp;
    }


    /// <summary>
    /// Checks every rune with level above 0 and does not stop early. Returns true if any rune has a
    /// next level, the skill level meets its condition, and the player holds enough of its first
    /// cost item.
    /// </summary>
    public bool isShowTheSkillHint(GameSkill gameSkill)
    {
        bool result = false;

        for (int i = 0; i < gameSkill.mskillinfo.fuwen_info.Length; i++)
        {
            if (gameSkill.mskillinfo.fuwen_info[i].level > 0)
            {

                FuwenCfg curFuwenCfg = GetFuwenCfg(gameSkill.mskillinfo.fuwen_info[i].id, gameSkill.mskillinfo.fuwen_info[i].level);
                FuwenCfg nextFuwenCfg = GetFuwenCfg(gameSkill.mskillinfo.fuwen_info[i].id, gameSkill.mskillinfo.fuwen_info[i].level + 1);



                if (nextFuwenCfg != null)
                {
                    bool levelUpcondition = gameSkill.mskillinfo.skill_level >= nextFuwenCfg.levelUpConditon.level;
                    bool costEnough = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(nextFuwenCfg.levelUpGoodsCost[0].goodsId) >= nextFuwenCfg.levelUpGoodsCost[0].num;
                    if (levelUpcondition)
                    {
                        if (costEnough)
                            result = true;
                    }
                }
            }
        }


        return result;
    }
    //技能更新请求的回调
    void _OnSkillRefresh(params object[] args)
    {
        // Any non-zero result code is ignored without logging.
        if ((int)args[0] == 0)
        {
            NetProtocol.SkillRefreshResp skillRefresh = args[1] as NetProtocol.SkillRefreshResp;
            var newSkill = new GameSkill(skillRefresh.skill_info);

            // Precondition: the slot must already be in OwnSkills, which a list response fills.
            GameSkill gameskill = OwnSkills[newSkill.mskillinfo.pos_id];
            // Only a move from status 2 to status 1 adds the skill to the equipped set and fires
            // the learn and equip events.
            if (gameskill.mskillinfo.status == 2 && newSkill.mskillinfo.status == 1)
            {
                EventManager.instance.DispatchEvent(ManagerTemplate<SkillManager>.instance, "SKILL_LEARN_NEW_SKILL", newSkill);
                if (!SetSkills.ContainsKey(newSkill.mskillinfo.pos_id))
                {
                    SetSkills.Add(newSkill.mskillinfo.pos_id, newSkill);
                }
                else
                {
                    SetSkills[newSkill.mskillinfo.pos_id] = newSkill;
                }
                EventManager.instance.DispatchEvent(EventManager.instance, "EQUIP_SKILL_UPDATE");
            }


            // The old level is compared before OwnSkills is overwritten, so the level-up sound
            // plays only on a real increase.
            if (gameskill.mskillinfo.skill_level < newSkill.mskillinfo.skill_level)
            {
                MusicManager.instance.skillLevelUpMusic();
            }
            if (OwnSkills.ContainsKey(newSkill.mskillinfo.pos_id))
            {
                OwnSkills[newSkill.mskillinfo.pos_id] = newSkill;
            }
            // Equipped entries are refreshed only if the slot is already equipped.
            if (SetSkills.ContainsKey(newSkill.mskillinfo.pos_id))
            {
                SetSkills[newSkill.mskillinfo.pos_id] = newSkill;
            }

            EventManager.instance.DispatchEvent(ManagerTemplate<SkillManager>.instance, "SKILL_INFO_UPDATE", newSkill.mskillinfo.skill_id);

            // Rebuilds uiShowskills so the anger cost below reads the new skill data.
            GetUiShowShills();
            angelCostValue = GetCurAngerValue();
        }
    }
    /// <summary>
    /// On success, forwards the rune info through FUWEN_INFO_UPDATE; nothing is cached here.
    /// </summary>
    void _OnFuwenRefresh(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            NetProtocol.GetFuwenInfoResp refreshFuwenResp = args[1] as NetProtocol.GetFuwenInfoResp;

            EventManager.instance.DispatchEvent(ManagerTemplate<SkillManager>.instance, "FUWEN_INFO_UPDATE", refreshFuwenResp.info);

        }
    }

    /// <summary>
    /// A linear scan over the table. Returns null when the table is missing or nothing matches,
    /// which isShowTheSkillHint treats as max level.
    /// </summary>
    public FuwenCfg GetFuwenCfg(int fuwenId, int fuwenLevel)
    {
        if (_fuwenTbl == null) 
        {
            return null;
        }

        foreach(var cfg in _fuwenTbl.data)
        {
            if (cfg.id == fuwenId && cfg.level == fuwenLevel)
            {
                return cfg;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first row with this skill id, or null.
    /// </summary>
    public DataGroupSkillDetail GetGroupSkillDetail(int skillId)
    {
        return _groupSkillDetailTpl.data.Find(e => e.skillId == skillId);
    }

    /// <summary>
    /// The id is narrowed to int before the lookup. Returns null when the id or level is absent.
    /// </summary>
    public Skillcfg GetSkillCfg(long skillid, short lv)
    {
        if (skillCfgDictionary.ContainsKey((int)skillid) && skillCfgDictionary[(int)skillid].ContainsKey(lv))
        {
            return skillCfgDictionary[(int)skillid][lv];
        }

        return null;
    }
    /// <summary>
    /// Shakes the camera when the used skill's slot equals AngleSkillIndex, which is 6 only when
    /// some equipped skill is in slot 6.
    /// </summary>
    public void UsedSkillHandle(long usedSkillId)
    {
        GameSkill skillInfo = GetSkillInfo(usedSkillId);
        if (skillInfo != null && skillInfo.mskillinfo.pos_id == AngleSkillIndex())
        {
            CameraShake.ToShake = true;
        }
    }


    /// <summary>
    /// Returns the level-1 config.
    /// </summary>
    public Skillcfg GetSkillCfg(long skillid)
    {
        return GetSkillCfg(skillid, 1);
    }
    //解析技能数据获得升级消耗
    public Skillupcfg GetSkillupcfg(long skillid, int lv)
    {
        return _skuptpl.data.Find(e => e.id == skillid && e.level == lv);
    }

    /// <summary>
    /// Returns the config for the skill in that slot at its current level. Null if the slot is
    /// empty or the config is missing.
    /// </summary>
    public Skillcfg GetSetSkillCfg(int skillplace)
    {
        if (setskills.ContainsKey(skillplace))
        {
            long id = setskills[skillplace].mskillinfo.skill_id;
            short lv = setskills[skillplace].mskillinfo.skill_level;
            Skillcfg skillcfg = GetSkillCfg(id, lv);
            return skillcfg;
        }

        return null;
    }

    /// <summary>
    /// Returns the first owned skill with this id, or null if it is not owned.
    /// </summary>
    public GameSkill GetSkillInfo(long skillID)
    {
        foreach (var skill in OwnSkills.Values)
        {
            if (skill.mskillinfo.skill_id == skillID)
            {
                return skill;
            }
        }
        return null;
    }

    /// <summary>
    /// Draws a random owned skill and accepts it if it is non-null, targets ENEMY and is not on
    /// cooldown. Otherwise it recurses with one fewer try, so the default allows at most 100 draws.
    /// </summary>
    public GameSkill GetRandomUseSkill(int maxRandomTimes = 100)
    {
        if (OwnSkills.Keys.Count == 0) return null;

        maxRandomTimes--;
        int index = UnityEngine.Random.Range(0, OwnSkills.Values.Count);
        GameSkill skill = OwnSkills.Values.ElementAt(index);
        if (skill != null && skill.target == GameSkill.Target.ENEMY &&
            !ManagerTemplate<FightManager>.instance.IsSkillInCD(skill.mskillinfo.skill_id))
        {
            return skill;
        }
        if (maxRandomTimes == 0)
            return null; 
        return GetRandomUseSkill(maxRandomTimes);
    }

    /// <summary>
    /// Precondition: the skill must be owned, because GetSkillInfo's result is used directly.
    /// </summary>
    public bool IsSkillActive(long skillID)
    {
        return GetSkillInfo(skillID).mskillinfo.status == 1;
    }

    /// <summary>
    /// Compares by skill id, so any GameSkill object with an equipped id counts.
    /// </summary>
    public bool isSkilLEquip(GameSkill skill)
    {
        bool result = false;
        var gameSkillList = new List<GameSkill>(setskills.Values);

        int index = gameSkillList.FindIndex(e => e.mskillinfo.skill_id == skill.mskillinfo.skill_id);

        if (index != -1)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// CAL SKILL MAX LV.
    /// </summary>
    /// <returns>技能满级等级</returns>
    /// <param name="id">技能id</param>
    public int CalSkillMaxLV(long id)
    {
        // Max level is the number of upgrade rows for this id. Example: rows for levels 1 to 10
        // give 10.
        var list = _skuptpl.data.FindAll(e => e.id == id);
        return list.Count;
    }

    public int CalEachStageMaxLV(long id, int level)
    {
        // Counts the upgrade rows that match both id and level.
        var list = _skuptpl.data.FindAll(e => e.id == id && e.level == level);
        return list.Count;
    }

    /// <summary>
    /// Groups equipped items by suit id. For each suit's first item, counts the items in that suit
    /// and appends every suit config ItemManager returns for that count.
    /// </summary>
    public List<CfgEquipSuitData> GetActiveSuitSkillInfo()
    {
        var EquipList = ManagerTemplate<ItemManager>.instance.EquipList; ;
        List<CfgEquipSuitData> suitList = new List<CfgEquipSuitData>();

        if (EquipList != null)
        {
            for (int i = 0; i < EquipList.Count; i++)
            {
                int index = suitList.FindIndex(e => e.suitId == EquipList[i].itemcfg.suitId);
                if (index == -1)
                {
                    List<InvGameItem> itemDic = EquipList.FindAll(e => e.itemcfg.suitId == EquipList[i].itemcfg.suitId);
                    if (itemDic != null && itemDic.Count > 0)
                    {
                        List<CfgEquipSuitData> temSuitList = ManagerTemplate<ItemManager>.instance.GetSingleEquipSuitCfg(EquipList[i].itemcfg.suitId, itemDic.Count);

                        if (temSuitList != null)
                        {
                            foreach (var VARIABLE in temSuitList)
                            {
                                suitList.Add(VARIABLE);
                            }
                        }


                    }
                }
            }
        }

        return suitList;
    }

    //判断是否是全屏技能
    public bool isFullSkill(int skillId)
    {
        // A skill counts as full-scene when its group detail has isFullScene equal to 1.
        DataGroupSkillDetail detail = ManagerTemplate<SkillManager>.instance.GetGroupSkillDetail(skillId);
        if (detail != null)
        {
            if (detail.isFullScene == 1)
            {
                return true;
            }
        }
        return false;
    }

    // 获取技能特效播放的帧事件
    public AnimationUtil.AnimationFramsEvent getSkillFramsEvent(int type, long skillId)
    {
        // Full-scene skills get no frame event. Otherwise the level-1 config is checked for begin,
        // fly, end, then hurt timing, and the first entry whose effectStartType equals type wins.
        // If none match, the result is null.
        if (isFullSkill((int)skillId)) return null;
        Skillcfg skillcfg = ManagerTemplate<SkillManager>.instance.GetSkillCfg(skillId);
        if (skillcfg != null)
        {
            AnimationUtil.AnimationFramsEvent mEvent = new AnimationUtil.AnimationFramsEvent();
            if (skillcfg.beginEffectStartTime != null && skillcfg.beginEffectStartTime.effectStartType == type)
            {
                mEvent.eventFrams = skillcfg.beginEffectStartTime.frams;
                mEvent.eventName = "SKILL_BEGIN_EFFECT";
            }
            else if (skillcfg.flyEffectStartTime != null && skillcfg.flyEffectStartTime.effectStartType == type)
            {
                mEvent.eventFrams = skillcfg.flyEffectStartTime.frams;
                mEvent.eventName = "SKILL_FLY_EFFECT";
            }
            else if (skillcfg.endEffectStartTime != null && skillcfg.endEffectStartTime.effectStartType == type)
            {
                mEvent.eventFrams = skillcfg.endEffectStartTime.frams;
                mEvent.eventName = "SKILL_END_EFFECT";
            }
            else if (skillcfg.hurtEffectStartTime != null && skillcfg.hurtEffectStartTime.effectStartType == type)
            {
                mEvent.eventFrams = skillcfg.hurtEffectStartTime.frams;
                mEvent.eventName = "SKILL_HURT_EFFECT";
            }
            else
            {
                mEvent = null;
            }
            return mEvent;
        }
        return null;
    }
    #endregion method
}
