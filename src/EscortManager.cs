/*
 * Keeps the client-side state of the player's escorts and uses it to guide the player along escort
 * routes. Two server responses feed it: PLAYER_CARGOS_RESP replaces the cached cargo list, where
 * each cargo's escort_id selects a TaskManager single-escort config and its progress indexes that
 * config's path of NPC stops. PLAYER_DAILY_ESCORTS_RESP recomputes the daily flags, qualities and
 * remaining attempts, and is compared with the previous response to spot an escort that was just
 * opened or just accepted. OnInit must run before any lookup, because it loads the tables and
 * registers the listeners. Most queries read the cargo cache and expect at least one cargo
 * response to have arrived.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using Config;
using NetProtocol;

//护送管理
public class EscortManager : ManagerTemplate<EscortManager>
{
    /// <summary>Daily activity ids (CfgDailyActivity.id), as ExctingPanel opens their tabs (5 the PK King).</summary>
    public enum DailyActivityType { KingOfPK = 5 }
	/// <summary>
	/// Latest PLAYER_CARGOS_RESP. It is null until the first response, and _OnGetEscortList
	/// replaces it wholesale.
	/// </summary>
	NetProtocol.PlayerCargosResp cachedPlayerCargos;
    /// <summary>
    /// Set by createEscort_SingleCar only when the car's owner is the local player.
    /// OnSafePointRealive moves this car back to the hero.
    /// </summary>
    public MapAvatarData escortAvatarData;
	#region 单个护送
	public NetProtocol.PlayerCargosResp CachedPlayerCargos
	{
		get
		{
			return cachedPlayerCargos; 
		}
	}
	
    /// <summary>
    /// Scratch slot shared by GuildToTarget and GetCurSingleEscortPath. It holds whichever
    /// single-escort config was looked up last.
    /// </summary>
    CfgSingleEscort tmpSingleEscortCfg;
	#endregion 单个护送

	#region 日常护送
    /// <summary>
    /// Loaded in OnInit. Every daily lookup below scans its data list linearly and returns the
    /// first match.
    /// </summary>
    public Config.DataDailyEscortTbl dailyEscortTbl;
    /// <summary>
    /// Previous daily escort response. _OnGetDailyEscortList compares the incoming response against
    /// it before overwriting it.
    /// </summary>
    PlayerDailyEscortsResp dailyEscortsResp;
	public Config.DataDailyActivityTbl dailyActivityTbl;
    /// <summary>
    /// Cost source for IsGoodEnough(false). It is assigned from outside through the property.
    /// </summary>
    Config.CfgSingleEscort cachedDailyEscortCfg;
    public Config.CfgSingleEscort CachedDailyEscortCfg
    {
        get
        {
            return cachedDailyEscortCfg;
        }
        set
        {
            cachedDailyEscortCfg = value;
        }
    }
    /// <summary>
    /// True when the common daily escort is opened (id != 0) and its used times are below the
    /// configured times plus the VIP extra.
    /// </summary>
    bool hasDailyEscortCommon;
    public bool HasDailyEscortCommon
    {
        get
        {
            return hasDailyEscortCommon;
        }
    }
    bool hasDailyEscortInfo;
    public bool HasDailyEscortInfo
    {
        get
        {
            return hasDailyEscortInfo;
        }
    }
    /// <summary>
    /// 获取日常拦截出现红点的最高品阶
    /// </summary>
    int maxQuality_DailyEscortCommon;
    /// <summary>
    /// Highest color in the single-escort table for the Daily type, computed once in OnInit.
    /// RefreshResult and the daily response compare current colors with it.
    /// </summary>
    public int MaxQuality_DailyEscortCommon
    {
        get
        {
            return maxQuality_DailyEscortCommon;
        }
    }
    /// <summary>
    /// 获取情报传递出现红点的最高品阶
    /// </summary>
    int maxQuality_DailyEscortInfo;
    public int MaxQuality_DailyEscortInfo
    {
        get
        {
            return maxQuality_DailyEscortInfo;
        }
    }
    /// <summary>
    /// Recomputed on each daily response. It is false when the current escort_id has no
    /// single-escort config.
    /// </summary>
    bool isCurDailyEscortCommonMaxQualiyt;
    /// <summary>
    /// 当前的逆天改命是否是最高品阶
    /// </summary>
    public bool IsCurDailyEscortCommonMaxQualiyt
    {
        get
        {
            return isCurDailyEscortCommonMaxQualiyt;
        }
    }
    /// <summary>
    /// 当前的护送品阶
    /// </summary>
    int curDailyEscortCommonQualiyt;
    /// <summary>
    /// Color of the current common escort, or 0 when its single-escort config is missing.
    /// </summary>
    public int CurDailyEscortCommonQualiyt
    {
        get
        {
            return curDailyEscortCommonQualiyt;
        }
    }
    bool isCurDailyEscortInfoMaxQualiyt;
    /// <summary>
    /// 当前的情报传递是否是最高品阶
    /// </summary>
    public bool IsCurDailyEscortInfoMaxQualiyt
    {
        get
        {
            return isCurDailyEscortInfoMaxQualiyt;
        }
    }
    /// <summary>
    /// 当前的情报品阶
    /// </summary>
    int curDailyEscortInfoQualiyt;
    public int CurDailyEscortInfoQualiyt
    {
        get
        {
            return curDailyEscortInfoQualiyt;
        }
    }
    /// <summary>
    /// Set to info.times &lt; configured times + VIP extra, so in practice it is true while
    /// attempts remain.
    /// </summary>
    bool isDailyEscortCommonTimesEnough;
    /// <summary>
    /// 当前的护送次数是否用完
    /// </summary>
    public bool IsDailyEscortCommonTimesEnough
    {
        get
        {
            return isDailyEscortCommonTimesEnough;
        }
    }
    bool isDailyEscortInfoTimesEnough;
    /// <summary>
    /// 当前的护送次数是否用完
    /// </summary>
    public bool IsDailyEscortInfoTimesEnough
    {
        get
        {
            return isDailyEscortInfoTimesEnough;
        }
    }
    /// <summary>
    /// Last common-type entry from the daily response. Its id, escort_id and cargo_id drive
    /// guidance and the NPC panel text.
    /// </summary>
    NetProtocol.DailyEscortInfo opendDailyEscort_common;
    public NetProtocol.DailyEscortInfo OpendDailyEscort_common
    {
        get
        {
            return opendDailyEscort_common;
        }
    }
    /// <summary>
    /// Remaining common attempts. For example, configured times 3, VIP extra 2 and times used 1
    /// give 3 + 2 - 1 = 4.
    /// </summary>
    int dailyEscortCommonLeftTime;
    public int DailyEscortCommonLeftTime
    {
        get
        {
            return dailyEscortCommonLeftTime;
        }
    }
    /// <summary>
    /// Last information-type entry from the daily response. RefreshResult_info and the first-NPC
    /// checks read it without a null test.
    /// </summary>
    NetProtocol.DailyEscortInfo opendDailyEscort_info;
    public NetProtocol.DailyEscortInfo OpendDailyEscort_info
    {
        get
        {
            return opendDailyEscort_info;
        }
    }
    /// <summary>
    /// 通过护送类型获取对应护送数据
    /// </summary>
    /// <returns></returns>
    public CfgDailyEscort GetOneCfgByType(int type)
    {
        // Picks the first row of the given type whose inclusive level range holds the player's
        // level. For example, at level 40 a row with minLv 30 and maxLv 49 matches. Returns null
        // if no row fits.
        for (int i = 0; i < dailyEscortTbl.data.Count; i++)
        {
            if (type == dailyEscortTbl.data[i].type && dailyEscortTbl.data[i].minLv <= PlayerManager.me.lv && dailyEscortTbl.data[i].maxLv >= PlayerManager.me.lv)
            {
                return dailyEscortTbl.data[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 通过dailyEscortId获取对应的护送数据
    /// </summary>
    public CfgDailyEscort GetDailyEscortCfgById(int id)
    {
        // Matches on the row id only, ignoring level. Returns null when the id is not in the
        // table.
        for (int i = 0; i < dailyEscortTbl.data.Count; i++)
        {
            if (id == dailyEscortTbl.data[i].id)
            {
                return dailyEscortTbl.data[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Filled once by SetInfoTips during OnInit.
    /// </summary>
    public List<string> infoTips=new List<string>();//情报传递要显示的次数
    /// <summary>
    /// 数据提示
    /// </summary>
    private void SetInfoTips()
    {
        infoTips.Clear();
        // Reads the keys dailyEscortInfoingIndex0, dailyEscortInfoingIndex1 and so on in order. It
        // stops at the first null or empty text, and reads at most 100 entries.
        for (int i = 0; i < 100; i++)
        {
            string tipStr = PrireLin.Managers.OTManager.Get("dailyEscortInfoingIndex" + i);
            if (string.IsNullOrEmpty(tipStr))
            {
                break;
            }
            else
            {
                infoTips.Add(tipStr); 
            }
        }
    }
    #endregion 日常护送

    /// <summary>
    /// Tables are assigned before anything reads them. The red-point helper starts last, after the
    /// listeners are in place.
    /// </summary>
    protected override void OnInit()
    {
        SetInfoTips();
        dailyEscortTbl = ConfigDataManage.getInstance().DataDailyEscortTbl;
        dailyActivityTbl = ConfigDataManage.getInstance().DataDailyActivityTbl;
        // If the single-escort table has no row of a type, its max quality stays int.MinValue, so
        // no color can ever equal it.
        maxQuality_DailyEscortCommon = GetMaxQuality_DailyEscortint(TaskData.SingleEscortType.Daily);
        maxQuality_DailyEscortInfo = GetMaxQuality_DailyEscortint(TaskData.SingleEscortType.DailyInfo);

        // Each listener added here is removed in OnDispose with the same delegate, so the two
        // lists must stay in step.
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_CARGOS_RESP, _OnGetEscortList);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_DAILY_ESCORTS_RESP, _OnGetDailyEscortList);
        ProtocolManager.instance.AddProtocolListent(CommandCode.REFRESH_DAILY_ESCORT_RESP, _OnRefreshDailyEscort);
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_INITED", OnSeneEntered);
        EventManager.instance.AddEventListener(EventManager.instance, "SafePointRealive", OnSafePointRealive);

        isReadRedPoint = false;
        refreshRedPoint.OnEnter();
    }

    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_CARGOS_RESP, _OnGetEscortList);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_DAILY_ESCORTS_RESP, _OnGetDailyEscortList);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.REFRESH_DAILY_ESCORT_RESP, _OnRefreshDailyEscort);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_INITED", OnSeneEntered);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SafePointRealive", OnSafePointRealive);
        // Stops the red-point helper that OnInit started.
        refreshRedPoint.OnExit();
    }
    /// <summary>
    /// Created by the field initializer, so it already exists when OnInit calls OnEnter.
    /// </summary>
    private EscortManagerRefreshRedPoint refreshRedPoint = new EscortManagerRefreshRedPoint();
    public bool RefreshCommonRedPoint()
    {
        return refreshRedPoint.UpdateTypeCommon();
    }
    public bool isCilckNpcByGulde_info = false;
    public bool isReadRedPoint = false;
    /// <summary>
    /// Matches on the row's activity field, not its id, and returns the first match or null.
    /// </summary>
    public CfgDailyActivity getDailyActivityCfgById(int id)
    {
        foreach (var temp in dailyActivityTbl.data)
        {
            if (temp.activity == id)
            {
                return temp;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns 0 when npcId is the cargo's current stop (progress == index), 1 when it is the stop
    /// just passed (progress == index + 1), and -1 otherwise. For example, with path [A, B, C] at
    /// progress 1, B gives 0, A gives 1 and C gives -1. Only checked while one of the daily
    /// has-flags is set, and then it reads cachedPlayerCargos directly.
    /// </summary>
    public int IsCurDailyEscortingNpc(int npcId, int escortType)
    {

        if (hasDailyEscortCommon || hasDailyEscortInfo)
        {
            foreach (var item in cachedPlayerCargos.cargos)
            {
                Config.CfgSingleEscort cfgSingleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(item.escort_id);
                if (cfgSingleEscort.type == escortType)
                {
                    for (int j = 0; j < cfgSingleEscort.path.Count; j++)
                    {
                        if (cfgSingleEscort.path[j].npc == npcId)
                        {
                            if (item.progress == j)
                            {
                                return 0;
                            }
                            else if (item.progress == j + 1)
                            {
                                return 1;
                            }
                        }
                    }
                }
            }
            // If the information escort is opened but no cargo exists yet, the first NPC of the
            // daily config's first escort counts as the current stop.
            if (escortType == TaskData.SingleEscortType.DailyInfo)
            {
                if (hasDailyEscortInfo)
                {
                    if (cachedPlayerCargos.cargos.Length == 0)
                    {
                        CfgDailyEscort temp = GetDailyEscortCfgById(opendDailyEscort_info.id);
                        if (temp != null)
                        {
                            CfgSingleEscort cfs = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(temp.escorts[0].id);
                            if (cfs.path[0].npc == npcId)
                            {
                                return 0;
                            }
                        }
                    }
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Uses the first cargo whose config type matches. The result is true only when progress equals
    /// the last path index and npcId is that last stop; for example, a path of 3 stops needs
    /// progress 2.
    /// </summary>
    public bool isLastNPC(int singleEscortType, int npcId)
    {
        bool retVal = false;
        NetProtocol.EscortInfo escortInfo = null;
		CfgSingleEscort cfgSingleEscort = null;
		if (cachedPlayerCargos != null)
		{
	        foreach (var item in cachedPlayerCargos.cargos)
	        {
	            Config.CfgSingleEscort cfg = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(item.escort_id);
	            if (cfg.type == singleEscortType)
	            {
	                cfgSingleEscort = cfg;
	                escortInfo = item;
	                break;
	            }
	        }
	        if (cfgSingleEscort!=null&&escortInfo != null && escortInfo.progress == cfgSingleEscort.path.Count - 1 && npcId == cfgSingleEscort.path[cfgSingleEscort.path.Count - 1].npc)
	        {
	            retVal = true;
	        }
		}
        return retVal;
    }
    /// <summary>
    /// Checks the first cargo of the matching type at progress 0. With no cargos, it checks the
    /// opened information escort's first escort instead, whatever singleEscortType is. Expects
    /// cachedPlayerCargos to be set.
    /// </summary>
    public bool isFristNpc(int singleEscortType, int npcId)
    {
        bool retVal = false;
        NetProtocol.EscortInfo escortInfo = null;
        CfgSingleEscort cfgSingleEscort = null;
        if (cachedPlayerCargos.cargos.Length > 0)
        {
            foreach (var item in cachedPlayerCargos.cargos)
            {
                Config.CfgSingleEscort cfg = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(item.escort_id);
                if (cfg.type == singleEscortType)
                {
                    cfgSingleEscort = cfg;
                    escortInfo = item;
                    break;
                }
            }
        }
        else
        {
            CfgDailyEscort temp = GetDailyEscortCfgById(opendDailyEscort_info.id);
            if (temp != null)
            {
                CfgSingleEscort cfs = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(temp.escorts[0].id);
                if (cfs.path[0].npc == npcId)
                {
                    cfgSingleEscort = cfs;
                    // A new EscortInfo lets the shared progress test below decide the result for
                    // the not-yet-accepted escort.
                    escortInfo = new NetProtocol.EscortInfo();
                }
            }
        }
        if (cfgSingleEscort != null && escortInfo != null && escortInfo.progress == 0 && npcId == cfgSingleEscort.path[0].npc)
        {
            retVal = true;
        }
        return retVal;
    }

    /// <summary>
    /// Cached lazily, with 0 meaning "not computed".
    /// </summary>
    int minLvCanDailyEscort_common;
    /// <summary>
    /// 获取日常护送可见的等级，包括之后的两种情况
    /// </summary>
    public int MinLvCanDailyEscort_common
    {
        get
        {
            // A table minimum of 0 is therefore recomputed on every read. A type with no rows
            // caches int.MaxValue.
            if (minLvCanDailyEscort_common==0)
            {
                minLvCanDailyEscort_common = getMinPlayerLevel(1);
            }
            return minLvCanDailyEscort_common;
        }
    }
    int minLvCanDailyEscort_infomation;
    /// <summary>
    /// 获取日常护送可见的等级，包括之后的两种情况
    /// </summary>
    public int MinLvCanDailyEscort_infomation
    {
        get
        {
            if (minLvCanDailyEscort_infomation==0)
            {
                minLvCanDailyEscort_infomation = getMinPlayerLevel(2);
            }
            return minLvCanDailyEscort_infomation;
        }
    }
    /// <summary>
    /// 去的可见日常护送的等级
    /// </summary>
    /// <returns></returns>
    private int getMinPlayerLevel(int type)
    {
        // Lowest minLv among the rows of the type, or int.MaxValue when the type has no rows.
        int minLvCanDailyEscort = int.MaxValue;
        foreach (var temp in dailyEscortTbl.data)
        {
            if (temp.type==type)
            {
                if (temp.minLv<minLvCanDailyEscort)
                {
                    minLvCanDailyEscort = temp.minLv;
                }
            }
        }
        return minLvCanDailyEscort;
    }
    /// <summary>
    /// Same level-range rule as GetOneCfgByType: the first row of the type containing the player's
    /// level, or null.
    /// </summary>
    public CfgDailyEscort getCurDailyEscortData(int type)
    {
        foreach (var temp in dailyEscortTbl.data)
        {
            if (temp.type == type && temp.minLv <= PlayerManager.me.lv && temp.maxLv >= PlayerManager.me.lv)
            {
                return temp;
            }
        }
        return null;
    }
    //获取特权用于到达护送次数
    public int GetVipExtraTimes(int type)
    {
        int extraTimes = 0;
        int vipType = 0;
        if (type == 1)
        {
            vipType = 43;
        }
        else if (type == 2)
        {
            vipType = 42;
        }
        // A missing privilege or any exception while reading or parsing yields 0, because
        // extraTimes starts at 0 and the catch leaves it unchanged.
        try
        {
            string str = ManagerTemplate<VipManager>.instance.GetVipPrivilege((int)PlayerManager.me.vip, vipType);
            if (str != null)
            {
                extraTimes = int.Parse(str);
            }
            else
            {
                extraTimes = 0;
            }
        }
        catch (System.Exception)
        {
        }
        return extraTimes;
    }
    /// <summary>
    /// After a scene finishes initializing, guidance resumes for the last type passed to
    /// GuildToTarget.
    /// </summary>
    private void OnSeneEntered(params object[] args)
    {
        if (cacheGuildType != 0)
        {
            GuildToTarget(cacheGuildType);
        }
    }

    /// <summary>
    /// Runs deferred in game time. It moves the player's own escort car onto the hero's position
    /// and grid cell, with its target cell set to the cell it now occupies.
    /// </summary>
    private void OnSafePointRealive(params object[] args)
    {
        DelayCallManager.Instance().AddDelay((object msgArg) =>
        {
            if (escortAvatarData != null && escortAvatarData.AvatarView != null && escortAvatarData.PlayerVO != null)
            {
                escortAvatarData.AvatarView.transform.position = PlayerManager.heroVO.transform.position;
                escortAvatarData.PlayerVO.curGridPos = PlayerManager.heroVO.curGridPos;
                escortAvatarData.PlayerVO.toGridPos = escortAvatarData.PlayerVO.curGridPos;
            }
        }, null, DelayCallUnitTimeType.GameTime);
    }

	/// <summary>
	/// Matches the cargo's own id (EscortInfo.id), not escort_id. Expects cachedPlayerCargos to be
	/// set.
	/// </summary>
	public NetProtocol.EscortInfo getCurEscortInfoById(int cargoid)
    {
        foreach (var temp in cachedPlayerCargos.cargos)
        {
            if (temp.id==cargoid)
            {
                return temp;
            }
        }
        return null;
    }
    /// <summary>
    /// Takes a pooled car object and names it from escort_id, the car type and the owner's name.
    /// InitData sets its VO, including the grid position, before the avatar is registered and
    /// placed on that cell's center.
    /// </summary>
    public MapAvatarData createEscort_SingleCar(NetProtocol.EscortInfo info, PlayerVO ownerPlayerVO)
    {
        MapAvatarData retVal = null;
        string escortName = info.escort_id.ToString() + PlayerData.PlayerType.SingleEscortCar.ToString() + "/" + ownerPlayerVO.name;
        GameObject avatar = Pool.Get(PlayerData.PlayerType.SingleEscortCar.ToString(), ResConfig.MAP_SINGLE_ESCORT_VIEW, null);
        avatar.name = escortName;
        PlayerVO retVO = avatar.GetComponent<PlayerVO>();
        retVO.InitData(info, ownerPlayerVO);
        retVal = MapAvatarData.CreateAvatarData(retVO, avatar, false);
        ManagerTemplate<MapAvatarManager>.instance.addAvatarData(retVal);
        avatar.transform.position = MapSceneManager.PathGrid.GetCellCenter((int)retVO.curGridPos.x, (int)retVO.curGridPos.y);
        retVal.PlayerView.Init();
        // Only a car owned by the local player is remembered, so OnSafePointRealive moves only the
        // player's own car.
        if (retVO.ownerPlayerVO != null && retVO.ownerPlayerVO.playerID == PlayerManager.me.id)
        {
            escortAvatarData = retVal;
        }
        return retVal;
    }
    /// <summary>
    /// 获取护送最大品阶
    /// </summary>
    int GetMaxQuality_DailyEscortint(int type)
    {
        int maxQuality = int.MinValue;
        foreach (var temp in ManagerTemplate<TaskManager>.instance.SingleEscortTbl.data)
        {
            if (temp.type == type && temp.color > maxQuality)
            {
                maxQuality = temp.color;
            }
        }
        return maxQuality;
    }
    /// <summary>
    /// 护送的触发总和
    /// </summary>
    public void DailyEscortGuide(bool isCommon)
    {
        NetProtocol.DailyEscortInfo dailyEscortInfo = null;
        if (isCommon)
        {
            dailyEscortInfo = opendDailyEscort_common;
        }
        else
        {
            dailyEscortInfo = opendDailyEscort_info;
        }
        if (dailyEscortInfo != null)
        {
            //判断是否护送已经护送完成;
            NetProtocol.EscortInfo escortInfo = ManagerTemplate<EscortManager>.instance.getCurEscortInfoById(dailyEscortInfo.cargo_id);
            if (escortInfo != null)
            {
                Config.CfgSingleEscort cfgSingleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(escortInfo.escort_id);  
				// progress indexes the path directly, so it has to be below path.Count here.
				ManagerTemplate<NpcManager>.instance.GuideToNPC(cfgSingleEscort.path[escortInfo.progress].npc, cfgSingleEscort.path[escortInfo.progress].scene);
            }
            else
            {
                Config.CfgDailyEscort cfgSingleEscort = GetDailyEscortCfgById(dailyEscortInfo.id);
                if (cfgSingleEscort != null)
                {
                    Config.CfgSingleEscort singleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(cfgSingleEscort.escorts[0].id);
					ManagerTemplate<NpcManager>.instance.GuideToNPC(singleEscort.path[0].npc, singleEscort.path[0].scene);
                }
            }
        }
    }
    /// <summary>
    /// 新护送刷新
    /// </summary>
    public void RefreshResult_common()
    {        
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Npc/NpcPanel", true, string.Empty, 0, null, 100, false);// UI层级为默认（100到199）
        DelayCallManager.Instance().AddDelay((object msgArg) =>
        {
            NpcPanel cnpcUI = (NpcPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Npc/NpcPanel");
            if (cnpcUI != null)
            {
                string npcName = string.Empty;
                if (opendDailyEscort_common != null)
                {
                    CfgSingleEscort cfgSingleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(opendDailyEscort_common.escort_id);
                    if (cfgSingleEscort != null)
                    {
                        NetProtocol.EscortInfo escortInfo = getCurEscortInfoById(opendDailyEscort_common.cargo_id);
                        if (escortInfo != null)
                        {
                            if (escortInfo.progress < cfgSingleEscort.path.Count)
                            {
                                Config.NpcTemplate npcTemplate = ManagerTemplate<NpcManager>.instance.getNpcData(cfgSingleEscort.path[escortInfo.progress].npc);
                                if (npcTemplate != null)
                                {
                                    npcName = npcTemplate.npcName;
                                }
                            }
                        }
                    }
                }
                cnpcUI.DecUI.text = PrireLin.Managers.OTManager.Get("dailyEscortDes", npcName);
                cnpcUI.setBT(10201, PrireLin.Managers.OTManager.Get("dailyEscortGoOn"));
            }
        },null, DelayCallUnitTimeType.GameTime);
        // Sent regardless of the panel, carrying the opened common escort and true.
        EventManager.instance.DispatchEvent(EventManager.instance, "ShowDailyEscortCommonInTask", ManagerTemplate<EscortManager>.instance.OpendDailyEscort_common, true);
    }
    /// <summary>
    /// 情报传递刷新
    /// </summary>
    public void RefreshResult_info()
    {
        Config.CfgSingleEscort cfgSingleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(opendDailyEscort_info.escort_id);
        if (cfgSingleEscort != null && cfgSingleEscort.color == maxQuality_DailyEscortInfo)
        {
            TipsManager.ShowTip(5305);
            DailyEscortGuide(false);
        }
    }
    public bool shouldShowTryAgainPanel = true;
    /// <summary>
    /// args[1] carries the response. The common type does nothing here, while the information type
    /// resets the hero header's letter scale before checking quality.
    /// </summary>
    private void _OnRefreshDailyEscort(params object[] args)
    {
        RefreshDailyEscortResp escortResp = args[1] as RefreshDailyEscortResp;
        if (escortResp != null)
        {
            Config.CfgSingleEscort singleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(escortResp.to);
            switch (escortResp.type)
            {
                case (int)DailyEscortType.common://表示逆天改命
                    break;
                case (int)DailyEscortType.information://表示情报传递
                    if (PlayerManager.PlayerView!=null)
                    {
                        PlayerHeader header = PlayerManager.PlayerView.AvatarHeader as PlayerHeader;
                        if (header!=null)
                        {
                            header.ResetEscortLetterScale();
                        }
                    }
                    RefreshResult_info();
                    break;
            }
        }
    }
    /// <summary>
    /// With isCheckAll false, the result is true only if a cached config exists and every cost item
    /// is held in enough quantity; an empty cost list passes. With isCheckAll true, it returns true
    /// as soon as any color's cost list is fully affordable, and false if none is or the dictionary
    /// is empty. For example, cost {type 5, num 2} with 1 held fails.
    /// </summary>
    public bool IsGoodEnough(bool isCheckAll = true)
    {
        if (!isCheckAll)
        {
            if (CachedDailyEscortCfg == null)
            {
                return false;
            }
            for (int i = 0; i < CachedDailyEscortCfg.cost.Count; i++)
            {
                Config.TypeNum item = CachedDailyEscortCfg.cost[i];
                int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(item.type);
                if (count < item.num)
                {
                    return false;
                }
            }
        }
        else
        {
            foreach (var colorCosts in ManagerTemplate<TaskManager>.instance.ColorCostDict.Values)
            {
                bool good = true;
                foreach (var cost in colorCosts)
                {
                    int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cost.type);
                    if (count < cost.num)
                    {
                        good = false;
                    }
                }
                if (good)
                {
                    return true;
                }
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// args[0] is the result code, and only 0 is processed. The information entry is compared
    /// first, while dailyEscortsResp still holds the previous response.
    /// </summary>
    private void _OnGetDailyEscortList(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            PlayerDailyEscortsResp escortInfo = args[1] as PlayerDailyEscortsResp;
            bool guideInfo = false;
            if (escortInfo != null)
            {
                //情报传递
                NetProtocol.DailyEscortInfo infomationEscort = null;
                NetProtocol.DailyEscortInfo lastInfomation = null;
                foreach (var flqTmp in escortInfo.daily_escorts)
                {
                    if (flqTmp.type == (int)DailyEscortType.information)
                    {
                        infomationEscort = flqTmp;
                        opendDailyEscort_info = flqTmp;
                        if (dailyEscortsResp != null)
                        {
                            foreach (var lastTmp in dailyEscortsResp.daily_escorts)
                            {
                                if (lastTmp.type == flqTmp.type)
                                {
                                    lastInfomation = lastTmp;
                                }
                            }
                        }
                        if (infomationEscort != null && lastInfomation != null)
                        {
                            // The snapshot taken before dailyEscortsResp is overwritten is
                            // compared with the new one. An id that goes from 0 to set means an
                            // information escort was just opened, so the player is guided. A
                            // cargo_id that goes from 0 to set means it was just accepted, so the
                            // quality result is checked. The guide waits for the state kept below,
                            // as a hero already at the NPC arrives (ClickNpc) at once.
                            if (lastInfomation.id == 0 && infomationEscort.id != 0)
                            {
                                guideInfo = true;
                            }
                            else if (lastInfomation.cargo_id == 0 && infomationEscort.cargo_id != 0)
                            {
                                RefreshResult_info();
                            }
                        }
                    }
                }
            }
            // Stored only after the comparison, so the next response is compared against this one.
            dailyEscortsResp = args[1] as PlayerDailyEscortsResp;
            // Only the common flags and the two has-flags are cleared. The information quality and
            // times flags keep their old values until an information entry arrives.
            hasDailyEscortCommon = false;
            hasDailyEscortInfo = false;
            isDailyEscortCommonTimesEnough = false;
            isCurDailyEscortCommonMaxQualiyt = false;

            foreach (var info in dailyEscortsResp.daily_escorts)
            {
                // Entries for which the player's level has no daily config row are ignored
                // entirely.
                CfgDailyEscort cfgData = getCurDailyEscortData(info.type);
                if (cfgData != null)
                {
                    if (info.type == (int)DailyEscortType.common)
                    {
                        // For example, configured times 3, VIP extra 1, times used 2 and id 5 give
                        // true. The same values with id 0 give false.
                        hasDailyEscortCommon = cfgData != null && info.times < (cfgData.times + ManagerTemplate<EscortManager>.instance.GetVipExtraTimes(cfgData.type)) && info.id != 0;
                        CfgSingleEscort cfgSingleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(info.escort_id);
                        isCurDailyEscortCommonMaxQualiyt = cfgSingleEscort != null ? cfgSingleEscort.color == maxQuality_DailyEscortCommon : false;
                        curDailyEscortCommonQualiyt = cfgSingleEscort != null ? cfgSingleEscort.color : 0;
                        opendDailyEscort_common = info;
                        int extraTimes = ManagerTemplate<EscortManager>.instance.GetVipExtraTimes(cfgData.type);
                        isDailyEscortCommonTimesEnough = info.times < (cfgData.times + extraTimes);
                        dailyEscortCommonLeftTime = (cfgData.times + extraTimes) - info.times;
                        // The red point is recomputed before the events, so listeners of the
                        // events see the new flags.
                        refreshRedPoint.UpdateTypeCommon();
                        EventManager.instance.DispatchEvent(EventManager.instance, "REFRESH_ESCORT_COMMON");
                        EventManager.instance.DispatchEvent(EventManager.instance, "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT");
                    }
                    else if (info.type == (int)DailyEscortType.information)
                    {
                        hasDailyEscortInfo = cfgData != null && info.times < (cfgData.times + ManagerTemplate<EscortManager>.instance.GetVipExtraTimes(cfgData.type)) && info.id != 0;
                        CfgSingleEscort cfgSingleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(info.escort_id);
                        isCurDailyEscortInfoMaxQualiyt = cfgSingleEscort != null ? cfgSingleEscort.color == maxQuality_DailyEscortInfo : false;
                        // The tip appears on every daily response in which the information escort
                        // is at top quality, not only when that quality first changes.
                        if(isCurDailyEscortInfoMaxQualiyt)
                        {
                            TipsManager.ShowOTTip("GetdailyEscortInfoMaxQualityTip");
                        }
                        curDailyEscortInfoQualiyt = cfgSingleEscort != null ? cfgSingleEscort.color : 0;
                        opendDailyEscort_info = info;
                        isDailyEscortInfoTimesEnough = info.times < (cfgData.times + ManagerTemplate<EscortManager>.instance.GetVipExtraTimes(cfgData.type));
                        refreshRedPoint.UpdateTypeInformation();
                    }
                }
            }
            // Guidance runs after every flag and cached entry above has been refreshed from this
            // response.
            if (guideInfo)
                DailyEscortGuide(false);
        }
    }
    /// <summary>
    /// True if any cached cargo's config has this type. It reads each config's type without a null
    /// test.
    /// </summary>
    public bool hasCargoByType(int type)
    {
        if (cachedPlayerCargos != null)
        {
            foreach (var item in cachedPlayerCargos.cargos)
            {
                Config.CfgSingleEscort cfgSingleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(item.escort_id);
                if (cfgSingleEscort.type == type)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Only Single and Daily cargos count as escorting. DailyInfo cargos and cargos with no config
    /// are skipped.
    /// </summary>
    public bool IsCurEscorting()
    {
        bool isEscorting = false;
        if (cachedPlayerCargos != null)
        {
            //日常的也归到单人的里
            for (int i = 0; i < cachedPlayerCargos.cargos.Length; i++)
            {
                Config.CfgSingleEscort cfgEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(cachedPlayerCargos.cargos[i].escort_id);
                if (cfgEscort != null)
                {
                    if (cfgEscort.type == TaskData.SingleEscortType.Single || cfgEscort.type == TaskData.SingleEscortType.Daily)
                    {
                        isEscorting = true;
                        break;
                    }
                }
            }
        }
        return isEscorting;
    }
    /// <summary>
    /// 缓存应该引导到对应的NPC
    /// </summary>
    public int cacheGuildType = 0;
    /// <summary>
    /// For each new cargo, a cargo with the same id whose progress changed to a nonzero value marks
    /// a stop reached. For example, old progress 1 and new progress 2 trigger it, while new
    /// progress 0 does not. For a Daily cargo, the cache is replaced first so RefreshResult_common
    /// reads the new progress.
    /// </summary>
    private void _OnGetEscortList(params object[] args)
    {
        NetProtocol.PlayerCargosResp data = args[1] as NetProtocol.PlayerCargosResp;
        if (cachedPlayerCargos != null && data != null)
        {
            foreach (var item in data.cargos)
            {
                bool shouldGuide = false;
                foreach (var pTemp in cachedPlayerCargos.cargos)
                {
                    if (item.id == pTemp.id && item.progress != pTemp.progress && item.progress != 0)
                    {
                        shouldGuide = true;
                    }
                }
                Config.CfgSingleEscort cfgSingleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(item.escort_id);
                if (shouldGuide && cfgSingleEscort != null && cfgSingleEscort.type == TaskData.SingleEscortType.Daily)
                {
                    cachedPlayerCargos = data;
                    RefreshResult_common();
                }
            }
        }
        // The cache is always replaced, even when no comparison was possible because one side was
        // null.
        cachedPlayerCargos = data;
        // Once the scene is loaded, every cargo still at progress 0 starts guidance for its type
        // toward the first stop.
        if (MapSceneManager.IsSceneLoaded)
        {
            foreach (var item in cachedPlayerCargos.cargos)
            {
                Config.CfgSingleEscort cfgSingleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(item.escort_id);
                if (cfgSingleEscort!=null&&item.progress==0)
                {
                    GuildToTarget(cfgSingleEscort.type); 
                }
            }
        } 
    }
    /// <summary>
    /// 逆天改命是否会开启
    /// </summary>
    public bool IsEscortWillOpen
    {
        get
        {
            bool isEscortWillOpen = false;
            if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(99))
            {

                Config.CfgDailyEscort cfg = ManagerTemplate<EscortManager>.instance.GetOneCfgByType(1);
                int curHour;
                int curMin;
                int curSec;
                ManagerTemplate<TimeManager>.instance.GetTimeFormat(out curHour, out curMin, out curSec);
                int curTime = curHour * 3600 + curMin * 60 + curSec;
                int preTime = DailyActivityLogic.getPreTime(PlayType.DAILYESCORTCOMMON);
                for (int i = 0; i < cfg.multiTime.Count; i++)
                {
                    if (((cfg.multiTime[i].from - preTime) <= curTime) && (cfg.multiTime[i].to > curTime))
                    {
                        isEscortWillOpen = true;
                        break;
                    }
                }
            }
            return isEscortWillOpen;
        }
    }
    /// <summary>
    /// Returns the seconds until a window starts while inside its pre-open lead time, and 0
    /// otherwise. For example, curTime 71700 and from 72000 give 300; at or after from it gives 0.
    /// </summary>
    public int getPreSurplusTime()
    {
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(99))
        {
            Config.CfgDailyEscort cfg = ManagerTemplate<EscortManager>.instance.GetOneCfgByType(1);

            int curHour;
            int curMin;
            int curSec;
            ManagerTemplate<TimeManager>.instance.GetTimeFormat(out curHour, out curMin, out curSec);
            int curTime = curHour * 3600 + curMin * 60 + curSec;
            int preTime = DailyActivityLogic.getPreTime(PlayType.DAILYESCORTCOMMON);
            for (int i = 0; i < cfg.multiTime.Count; i++)
            {
                int fromTime = cfg.multiTime[i].from;
                int toTime = cfg.multiTime[i].to;
                if (((fromTime - preTime) <= curTime) && (curTime < toTime))
                {
                    if (curTime > fromTime)//这个的等于也不算
                    {
                        return 0;
                    }
                    else
                    {
                        return fromTime - curTime;
                    }
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Unlike IsEscortWillOpen, this uses no lead time and includes both ends of each window.
    /// </summary>
    public bool IsEscortDouble
    {
        get
        {
            bool isEscortDouble = false;
            if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(99))
            {
                Config.CfgDailyEscort cfg = ManagerTemplate<EscortManager>.instance.GetOneCfgByType(1);
                int curHour;
                int curMin;
                int curSec;
                ManagerTemplate<TimeManager>.instance.GetTimeFormat(out curHour, out curMin, out curSec);
                int curTime = curHour * 3600 + curMin * 60 + curSec;
                for (int i = 0; i < cfg.multiTime.Count; i++)
                {
                    if (!(cfg.multiTime[i].from <= curTime && curTime <= cfg.multiTime[i].to))
                    {
                        continue;
                    }
                    isEscortDouble = true;
                    break;
                }
            }
            return isEscortDouble;
        }
    }
    /// <summary>
    /// Records the type for OnSeneEntered, selects the matching task shortcut, then guides. A
    /// matching cargo is followed to its current stop: across scenes through PathGuideManager,
    /// otherwise to the NPC nearby. With no cargos, Daily goes to the daily config's NPC if on that
    /// map, and every other type takes the information route to the first escort's first stop.
    /// </summary>
    public void GuildToTarget(int singleEscortType)
    {
        cacheGuildType = singleEscortType;
        if (cacheGuildType == TaskData.SingleEscortType.Daily
            || cacheGuildType == TaskData.SingleEscortType.DailyInfo)
        {
            ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;//保护返回头部
        }
        if (ManagerTemplate<TaskManager>.instance != null && TaskShortcutInfo.Instance() != null)
        {
            switch (singleEscortType)
            {
                case TaskData.SingleEscortType.Daily://这里表示护送活动
                    TaskShortcutInfo.Instance().OnUpdateSelectTaskType(NetProtocol.TaskType.daily_escort_common, true);
                    break;
                case TaskData.SingleEscortType.DailyInfo:
                    TaskShortcutInfo.Instance().OnUpdateSelectTaskType(NetProtocol.TaskType.daily_escort_info, true);
                    break;
            }
        }
        if (cachedPlayerCargos != null && cachedPlayerCargos.cargos.Length > 0)
        {
            NetProtocol.EscortInfo escortInfo = null;
            // The loop does not break, so the last cargo of the matching type is the one followed.
            for (int i = 0; i < cachedPlayerCargos.cargos.Length; i++)
            {
                if (cacheGuildType == ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(cachedPlayerCargos.cargos[i].escort_id).type)
                {
                    escortInfo = cachedPlayerCargos.cargos[i];
                }
            }
            if (escortInfo != null)
            {
                tmpSingleEscortCfg = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(escortInfo.escort_id);
                int count = tmpSingleEscortCfg.path.Count;
                // Progress at or past the path's end gives no guidance.
                if (escortInfo.progress < count)
                {
                    if (MapSceneManager.curMapID != tmpSingleEscortCfg.path[escortInfo.progress].scene)
					{
						ManagerTemplate<PathGuideManager>.instance.GuideTo(tmpSingleEscortCfg.path[escortInfo.progress].scene, null);
					}
					else
					{
						ManagerTemplate<NpcManager>.instance.GuideToNpcNearPos(tmpSingleEscortCfg.path[escortInfo.progress].npc);
					}
				}
            }
        }
        else
        {
            if (cacheGuildType == TaskData.SingleEscortType.Daily)
            {
                //如果没有护送的话检测日常护送的外圈
                if ((cachedPlayerCargos == null) || (cachedPlayerCargos.cargos.Length == 0))
                {
                    Config.CfgDailyEscort cfgTemp = ManagerTemplate<EscortManager>.instance.getCurDailyEscortData(1);
                    // Expects a level-matching type-1 config and its NPC data to exist.
                    int mapID = ManagerTemplate<NpcManager>.instance.getNpcData(cfgTemp.npc).sceneId;
                    if (MapSceneManager.curMapID == mapID)
                    {
                        ManagerTemplate<NpcManager>.instance.GuideToNpcNearPos(cfgTemp.npc);
                    }
                }
            }
            else
            #region  情报传递
            {
                //护送的引导去到npc
                Config.CfgDailyEscort cfgResult = getCurDailyEscortData(2);
                if (cfgResult != null && cfgResult.escorts.Count > 0)
                {
                    tmpSingleEscortCfg = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(cfgResult.escorts[0].id);
                    if (MapSceneManager.curMapID != tmpSingleEscortCfg.path[0].scene)
                    {
						ManagerTemplate<PathGuideManager>.instance.GuideTo(tmpSingleEscortCfg.path[0].scene, null);
					}
					else
					{
						ManagerTemplate<NpcManager>.instance.GuideToNpcNearPos(tmpSingleEscortCfg.path[0].npc);
					}
                }
            }
            #endregion
        }
    }
    /// <summary>
    /// Reads only the first cargo and returns its path entry at the current progress, or null when
    /// there are no cargos.
    /// </summary>
    public Config.SingleEscortPathEnd GetCurSingleEscortPath()
    {
        if (cachedPlayerCargos != null && cachedPlayerCargos.cargos.Length > 0)
        {
            NetProtocol.EscortInfo curInfo = cachedPlayerCargos.cargos[0];
            tmpSingleEscortCfg = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(curInfo.escort_id);
            return tmpSingleEscortCfg.path[curInfo.progress];
        }
        return null;
    }
    /// <summary>
    /// Matches on the config id (escort_id) and returns the first such cargo, or null.
    /// </summary>
    public NetProtocol.EscortInfo GetEscortInfoByEscortId(int escortId)
    {
        NetProtocol.EscortInfo escortInfo = null;
        if (cachedPlayerCargos != null && cachedPlayerCargos.cargos.Length > 0)
        {
            foreach (var item in cachedPlayerCargos.cargos)
            {
                if (item.escort_id == escortId)
                {
                    escortInfo = item;
                    break;
                }
            }
        }
        return escortInfo;
    }
    /// <summary>
    /// 通过护送id判断是否再护送
    /// </summary>
    /// <param name="escortId"></param>
    /// <returns></returns>
    public bool hasCargoWithId(int escortId)
    {
        bool isHasCargo = false;
        if (cachedPlayerCargos != null)
        {
            foreach (var item in cachedPlayerCargos.cargos)
            {
                if (item.escort_id == escortId)
                {
                    isHasCargo = true;
                    break;
                }
            }
        }
        return isHasCargo;
    }
}
