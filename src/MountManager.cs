using System.Collections.Generic;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// The mount state every feature reads: the player's mount (MountGetResp, 26000; ride state from
/// 26002), the last training result (MountPracticeResp, 26004), the mount skill (26006), the
/// mount souls (26010), the temporary lucky-draw mount (20062) and the feed-back activities (mount 26014, gem 26015,
/// wing 26020); the mount tables; the red points of the mount features and activities; and the
/// activity reward claims.
/// </summary>
public class MountManager : ManagerTemplate<MountManager>
{
    /// <summary>Ride state (MountGetResp.status, MountUpDownRealReq.status).</summary>
    public enum MountState
    {
        DOWN = 0,
        UP = 1,
    }

    /// <summary>a_state of a feed-back activity stage that is still shown: 2 running, 3 ended.</summary>
    public enum MountActivityState
    {
        CAN_GET = 2,
        NOT_GET = 3,
    }

    /// <summary>a_state values that close a stage (see AchieveState).</summary>
    public enum ACT_STATUS
    {
        EXPIRED = AchieveState.AS_OVERDUE,
        MAX = AchieveState.AS_HAS_ACHIEVED,
    }

    /// <summary>p_state of a stage for the player: 1 claimable (FeedBackActivityLogic).</summary>
    public enum PLAYER_REWARD_STATUS
    {
        NOT_ACT = 0,
        CAN_GET_AWARD = 1,
        ALREADY_GET_AWARD = 2,
    }

    private const string MOUNT_PANEL = "UI/Prefab/Mount/MountPanel";

    private MountcfgTbl _mountTbl;
    private MountFashionDataTbl _fashionTbl;
    private MountAttrsDataTbl _attrsTbl;
    private MountPracticeDataTbl _practiceTbl;
    private MountEquipExtraAttrsDataTbl _equipExtraTbl;
    private MountsoulcfgTbl _soulTbl;
    private MountActivityCfgTbl _mountActTbl;
    private GemstoneActivityCfgTbl _stoneActTbl;
    private FeedbackControlCfgTbl _feedbackControlTbl;
    private FeedbackRewardCfgTbl _feedbackRewardTbl;
    private List<MountFashionCfg> _cachedFashionCfgs;
    private Dictionary<int, MountSoulData> _souls = new Dictionary<int, MountSoulData>();
    private Mountcfg _choiceMount;

    /// <summary>The player's mount, or null before the first 26000 reply / without a mount.</summary>
    public MountGetResp MountInfo;
    /// <summary>The last training reply; isUping stays set until the mount view has played it.</summary>
    public MountPracticeResp MountUpinfo;
    public bool isUping;
    /// <summary>The mount skill state (26006).</summary>
    public QueryMountSkillResp nQMSR;
    public DataMountSkillTbl nMountSkillTbl;
    /// <summary>The temporary mount costume won in the lucky draw (status 1 riding).</summary>
    public OneArmBanditMountFashionRideResp nMountFashionRideResp;
    public MountActivityInfoResp nMountActResp;
    public GemstoneActivityInfoResp nStoneActResp;
    public WingActInfoResp nWingActResp;
    /// <summary>The mount tier shown in the mount panel.</summary>
    public Mountcfg ShowMount;
    public bool WingShine_Feedback;
    public bool MountShine_Feekback;
    public bool StoneShine_Feedback;

    protected override void OnInit()
    {
        ConfigDataManage cfg = ConfigDataManage.getInstance();
        _mountTbl = cfg.MountcfgTbl;
        _fashionTbl = cfg.MountFashionDataTbl;
        _attrsTbl = cfg.MountAttrsDataTbl;
        _practiceTbl = cfg.MountPracticeDataTbl;
        _equipExtraTbl = cfg.MountEquipExtraAttrsDataTbl;
        _soulTbl = cfg.MountsoulcfgTbl;
        _mountActTbl = cfg.MountActivityCfgTbl;
        _stoneActTbl = cfg.GemstoneActivityCfgTbl;
        _feedbackControlTbl = cfg.FeedbackControlCfgTbl;
        _feedbackRewardTbl = cfg.FeedbackRewardCfgTbl;
        nMountSkillTbl = cfg.DataMountSkillTbl;

        ProtocolManager.instance.AddProtocolListent(CommandCode.MOUNT_GET_RESP, OnMountGetResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MOUNT_UP_DOWN_RESP, OnMountUpDownResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MOUNT_PRACTICE_RESP, OnMountPracticeResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MOUNT_SKILL_PRACTICE_REQ, OnMountSkillResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MOUNT_SOUL_PRACTICE_RESP, OnMountSoulResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.ONE_ARM_BANDIT_MOUNT_FASHION_RIDE_RESP, OnMountFashionRideResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MOUNT_ACTIVITY_INFO_RESP, OnMountActResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GEMSTONE_ACTIVITY_INFO_RESP, OnStoneActResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.WING_ACT_INFO_RESP, OnWingActResp);
        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", OnBackpackUpdate);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", ReqMountInfo);
    }

    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MOUNT_GET_RESP, OnMountGetResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MOUNT_UP_DOWN_RESP, OnMountUpDownResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MOUNT_PRACTICE_RESP, OnMountPracticeResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MOUNT_SKILL_PRACTICE_REQ, OnMountSkillResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MOUNT_SOUL_PRACTICE_RESP, OnMountSoulResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.ONE_ARM_BANDIT_MOUNT_FASHION_RIDE_RESP, OnMountFashionRideResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MOUNT_ACTIVITY_INFO_RESP, OnMountActResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GEMSTONE_ACTIVITY_INFO_RESP, OnStoneActResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.WING_ACT_INFO_RESP, OnWingActResp);
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", OnBackpackUpdate);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", ReqMountInfo);
    }

    /// <summary>Asks for the player's mount once the hero is known, as WingManager does for wings.</summary>
    private void ReqMountInfo(params object[] args)
    {
        MountGetReq req = new MountGetReq();
        req.id = PlayerManager.me.id;
        ProtocolManager.instance.SendMessage(CommandCode.MOUNT_GET_REQ, req);
    }

    #region replies

    private void OnMountGetResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        MountGetResp resp = args[1] as MountGetResp;
        if (resp == null) return;
        if (resp.fashions == null) resp.fashions = new MountFashion[0];
        MountInfo = resp;
        _cachedFashionCfgs = null;
        UpdateRedPoint();
    }

    private void OnMountUpDownResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        MountUpDownResp resp = args[1] as MountUpDownResp;
        if (resp == null || MountInfo == null) return;
        MountInfo.status = resp.status;
        MountInfo.oper_type = resp.oper_type;
    }

    private void OnMountPracticeResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        MountPracticeResp resp = args[1] as MountPracticeResp;
        if (resp == null) return;
        MountUpinfo = resp;
        isUping = true;
    }

    private void OnMountSkillResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        QueryMountSkillResp resp = args[1] as QueryMountSkillResp;
        if (resp == null) return;
        nQMSR = resp;
        SetSkillRed(true);
        Panel panel = ManagerTemplate<UIManager>.instance.getPanel(MOUNT_PANEL);
        NewRideSkill view = panel != null ? panel.GetComponentInChildren<NewRideSkill>() : null;
        if (view != null) view.UpdateData(true);
    }

    /// <summary>A soul's training result (26010): its level and attributes, which the soul page and the mount equipment read.</summary>
    private void OnMountSoulResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        MountSoulPracticeResp resp = args[1] as MountSoulPracticeResp;
        if (resp == null || resp.soul == null) return;
        MountSoulData data = GetMountSoulRespByMountCfg(resp.mount_id);
        data.soul = resp.soul;
        data.attrs = resp.attrs ?? new PlayerChangeInt64[0];
    }

    private void OnMountFashionRideResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        OneArmBanditMountFashionRideResp resp = args[1] as OneArmBanditMountFashionRideResp;
        if (resp != null) nMountFashionRideResp = resp;
    }

    private void OnMountActResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        nMountActResp = args[1] as MountActivityInfoResp;
        MountShine_Feekback = HasReward(nMountActResp == null ? null : nMountActResp.activity_infos);
        UpdateRed(false);
    }

    private void OnStoneActResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        nStoneActResp = args[1] as GemstoneActivityInfoResp;
        StoneShine_Feedback = HasReward(nStoneActResp == null ? null : nStoneActResp.activity_infos);
        UpdateShine_FeedBack(false);
    }

    private void OnWingActResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        nWingActResp = args[1] as WingActInfoResp;
        WingShine_Feedback = HasReward(nWingActResp == null ? null : nWingActResp.activity_infos);
        UpdateRed_WingAct(false);
    }

    private void OnBackpackUpdate(params object[] args)
    {
        UpdateRedPoint();
    }

    #endregion

    #region mount state

    public bool isRiding()
    {
        return MountInfo != null && MountInfo.status == (byte)MountState.UP;
    }

    /// <summary>The player chose to ride (oper_type 1), so the mount is mounted again after a fight.</summary>
    public bool CanAutoRiding()
    {
        return MountInfo != null && MountInfo.oper_type == 1;
    }

    /// <summary>Config of the player's current mount tier.</summary>
    public Mountcfg CurMountcfg
    {
        get { return MountInfo == null ? null : GetMountCfg(MountInfo.cfg_id); }
    }

    /// <summary>The mount the mount panel works on: the chosen one, else the current tier.</summary>
    public Mountcfg ChoiceMount
    {
        get { return _choiceMount ?? CurMountcfg; }
        set { _choiceMount = value; }
    }

    #endregion

    #region config lookups

    public Mountcfg GetMountCfg(long id)
    {
        return _mountTbl.data.Find(e => e.id == id);
    }

    /// <summary>The tier whose next tier is this one (null for the first tier).</summary>
    public Mountcfg GetLastMountCfgByNextID(int id)
    {
        return _mountTbl.data.Find(e => e.nextId == id);
    }

    public int getMountMaxLv(int career)
    {
        int max = 0;
        for (int i = 0; i < _mountTbl.data.Count; i++)
        {
            Mountcfg cfg = _mountTbl.data[i];
            if ((cfg.career == career || cfg.career == ConfigGroup.CAREER_UNLIMITED) && cfg.lv > max) max = cfg.lv;
        }
        return max;
    }

    /// <summary>Stars of the tier of this level.</summary>
    public int getMountLvMaxStar(int career, int lv)
    {
        Mountcfg cfg = _mountTbl.data.Find(e => (e.career == career || e.career == ConfigGroup.CAREER_UNLIMITED) && e.lv == lv);
        return cfg == null ? 0 : cfg.starsPerId;
    }

    public MountAttrsCfg GetMountAttrsCfg(long cfgId, int star)
    {
        return _attrsTbl.data.Find(e => e.id == cfgId && e.star == star);
    }

    public MountPracticeCfg GetMountPraticeCfg(int lv, int star)
    {
        return _practiceTbl.data.Find(e => e.lv == lv && e.star == star);
    }

    public MountFashionCfg GetMountFashionCfg(long id)
    {
        return _fashionTbl.data.Find(e => e.id == id);
    }

    public MountFashionCfg GetMountFashionCfg(long id, int lv)
    {
        return _fashionTbl.data.Find(e => e.id == id && e.level == lv);
    }

    /// <summary>
    /// One row per costume for this career (or all careers): the owned level's row, else level 1.
    /// </summary>
    public List<MountFashionCfg> CachedMountFashionCfgs
    {
        get
        {
            if (_cachedFashionCfgs == null)
            {
                _cachedFashionCfgs = new List<MountFashionCfg>();
                List<MountFashionCfg> firsts = _fashionTbl.data.FindAll(e => (e.career == PlayerManager.me.career || e.career == ConfigGroup.CAREER_UNLIMITED) && e.level == 1);
                for (int i = 0; i < firsts.Count; i++)
                {
                    MountFashion owned = MountInfo == null ? null : System.Array.Find(MountInfo.fashions, f => f.id == firsts[i].id);
                    MountFashionCfg row = owned == null ? null : GetMountFashionCfg(owned.id, owned.lv);
                    _cachedFashionCfgs.Add(row ?? firsts[i]);
                }
            }
            return _cachedFashionCfgs;
        }
    }

    /// <summary>The extra attributes a mount equipment piece (goods id) gives.</summary>
    public MountEquipExtraAttrs GetMountEquipAddCfg(int goodsId)
    {
        return _equipExtraTbl.data.Find(e => e.id == goodsId);
    }

    public MountActivityCfg GetCfgByid(int id)
    {
        return _mountActTbl.data.Find(e => e.id == id);
    }

    public GemstoneActivityCfg GetStoneActCfgByid(int id)
    {
        return _stoneActTbl.data.Find(e => e.id == id);
    }

    public FeedbackControlCfg GetFeedBackActControlCfgByid(int id)
    {
        return _feedbackControlTbl.data.Find(e => e.id == id);
    }

    public FbRewardCfg GetFeedBackActRewardCfgByid(int id)
    {
        return _feedbackRewardTbl.data.Find(e => e.id == id);
    }

    #endregion

    #region costumes

    /// <summary>True when one of the costume's activation payments can be made now.</summary>
    public bool checkCanActivie(MountFashionCfg cfg)
    {
        if (cfg == null || cfg.cost == null || cfg.cost.Count == 0) return false;
        for (int j = 0; j < cfg.cost.Count; j++)
        {
            List<GoodsList> cs = cfg.cost[j].cost;
            for (int i = 0; cs != null && i < cs.Count; i++)
            {
                if (ManagerTemplate<ItemManager>.instance.CheckGoodsOrCurrencyEnough(cs[i].goodsId, cs[i].num)) return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The cost of raising an owned costume one level: the first affordable payment, else the
    /// first one; nothing at the top level.
    /// </summary>
    public void GetLevelUpCost(int fashionId, int fashionLv, out int goodsId, out int needNum, out bool isEnough)
    {
        goodsId = 0;
        needNum = 0;
        isEnough = false;
        MountFashionCfg cfg = GetMountFashionCfg(fashionId, fashionLv);
        if (cfg == null || cfg.lvCost == null || GetMountFashionCfg(fashionId, fashionLv + 1) == null) return;
        for (int i = 0; i < cfg.lvCost.Count; i++)
        {
            if (i == 0)
            {
                goodsId = cfg.lvCost[i].goodsId;
                needNum = cfg.lvCost[i].num;
            }
            if (ManagerTemplate<ItemManager>.instance.CheckGoodsOrCurrencyEnough(cfg.lvCost[i].goodsId, cfg.lvCost[i].num))
            {
                goodsId = cfg.lvCost[i].goodsId;
                needNum = cfg.lvCost[i].num;
                isEnough = true;
                return;
            }
        }
    }

    /// <summary>The cost of activating a costume: the first affordable payment, else the first one.</summary>
    public void GetActiveCost(MountFashionCfg cfg, out int goodsId, out int needNum, out bool isEnough)
    {
        goodsId = 0;
        needNum = 0;
        isEnough = false;
        if (cfg == null || cfg.cost == null) return;
        for (int j = 0; j < cfg.cost.Count; j++)
        {
            List<GoodsList> cs = cfg.cost[j].cost;
            for (int i = 0; cs != null && i < cs.Count; i++)
            {
                if (j == 0 && i == 0)
                {
                    goodsId = cs[i].goodsId;
                    needNum = cs[i].num;
                }
                if (ManagerTemplate<ItemManager>.instance.CheckGoodsOrCurrencyEnough(cs[i].goodsId, cs[i].num))
                {
                    goodsId = cs[i].goodsId;
                    needNum = cs[i].num;
                    isEnough = true;
                    return;
                }
            }
        }
    }

    #endregion

    #region mount soul and equipment

    /// <summary>The soul of a mount is open once the current tier reaches its opening level.</summary>
    public bool IsMountSoulOpen(int mountId)
    {
        Mountsoulcfg soul = _soulTbl.data.Find(e => e.id == mountId);
        Mountcfg cur = CurMountcfg;
        return soul != null && cur != null && cur.lv >= soul.openLv;
    }

    /// <summary>The soul state of a mount (level 0 until trained).</summary>
    public MountSoulData GetMountSoulRespByMountCfg(int mountId)
    {
        MountSoulData data;
        if (!_souls.TryGetValue(mountId, out data))
        {
            data = new MountSoulData();
            data.soul = new MountSoul();
            data.attrs = new PlayerChangeInt64[0];
            _souls[mountId] = data;
        }
        return data;
    }

    public MountSoulData getMountTrainSoulData(int mountId)
    {
        return GetMountSoulRespByMountCfg(mountId);
    }

    /// <summary>Chooses the mount and returns the mount equipment it wears.</summary>
    public List<InvGameItem> SetCurretMountEquip(Mountcfg mount)
    {
        if (mount != null) ChoiceMount = mount;
        return new List<InvGameItem>(ManagerTemplate<ItemManager>.instance.MountEquipList);
    }

    #endregion

    #region red points

    /// <summary>Mount training and costume red points.</summary>
    public void UpdateRedPoint()
    {
        bool canTrain = false;
        Mountcfg cur = CurMountcfg;
        if (cur != null && cur.upCond != null)
        {
            for (int i = 0; i < cur.upCond.Count; i++)
            {
                if (ManagerTemplate<ItemManager>.instance.CheckGoodsOrCurrencyEnough(cur.upCond[i].goodsId, cur.upCond[i].num)) canTrain = true;
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint(RedPointConstant.MOUNT_MAIN, canTrain);

        bool fashion = false;
        if (MountInfo != null)
        {
            List<MountFashionCfg> cfgs = CachedMountFashionCfgs;
            for (int i = 0; i < cfgs.Count && !fashion; i++)
            {
                MountFashion owned = System.Array.Find(MountInfo.fashions, f => f.id == cfgs[i].id);
                int goodsId, needNum;
                bool enough;
                if (owned != null) GetLevelUpCost(owned.id, owned.lv, out goodsId, out needNum, out enough);
                else GetActiveCost(cfgs[i], out goodsId, out needNum, out enough);
                fashion = enough;
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint(RedPointConstant.MOUNT_FASHION, fashion);
    }

    /// <summary>The skill red point: on while today's skill upgrades are not used up.</summary>
    public void SetSkillRed(bool check)
    {
        bool red = false;
        if (check && nQMSR != null)
        {
            int max = ManagerTemplate<VipManager>.instance.GetVipPrivilegeInt(PlayerManager.me.vip, ConfigGroup.VIP_PRIVILEGE_FUNCTION_MOUNT_UPLV_COUNT);
            red = nQMSR.times < max;
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint(RedPointConstant.MOUNT_SKILL, red);
    }

    /// <summary>The hint of one mount in the soul list: on while its soul is open and below the cap.</summary>
    public void UpdateRedForSoul(UIButton btn, Mountsoulcfg cfg)
    {
        if (btn == null || btn.hint == null || cfg == null) return;
        bool red = IsMountSoulOpen(cfg.id) && GetMountSoulRespByMountCfg(cfg.id).soul.level < cfg.maxLevel;
        btn.hint.status = red ? RedPointStatus.SHOW : RedPointStatus.HIDE;
    }

    /// <summary>The mount soul red point: on while any open soul is below its cap.</summary>
    public void UpdateRedForMountSoul()
    {
        bool red = false;
        for (int i = 0; i < _soulTbl.data.Count && !red; i++)
        {
            Mountsoulcfg cfg = _soulTbl.data[i];
            red = IsMountSoulOpen(cfg.id) && GetMountSoulRespByMountCfg(cfg.id).soul.level < cfg.maxLevel;
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint(RedPointConstant.MOUNT_SOUL, red);
    }

    /// <summary>Mount activity red point; seen clears the glow of the mount activity.</summary>
    public void UpdateRed(bool seen)
    {
        if (seen) MountShine_Feekback = false;
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("FEED_BACK_MOUNT_ACT", HasReward(nMountActResp == null ? null : nMountActResp.activity_infos));
        UpdateShine_FeedBack(false);
    }

    /// <summary>Wing activity red point; seen clears the glow of the wing activity.</summary>
    public void UpdateRed_WingAct(bool seen)
    {
        if (seen) WingShine_Feedback = false;
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("FEED_BACK_WING_ACT", HasReward(nWingActResp == null ? null : nWingActResp.activity_infos));
        UpdateShine_FeedBack(false);
    }

    /// <summary>
    /// The feed-back activity red points from the three activity replies; seen (the default, when
    /// the activity panel shows them) clears all three glows.
    /// </summary>
    public void UpdateShine_FeedBack(bool seen = true)
    {
        if (seen)
        {
            WingShine_Feedback = false;
            MountShine_Feekback = false;
            StoneShine_Feedback = false;
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("FEED_BACK_STONE_ACT", HasReward(nStoneActResp == null ? null : nStoneActResp.activity_infos));
        FeedBackActivityLogic.IsHaveFeekBackAct();
    }

    private static bool HasReward(MountActivityInfo[] infos)
    {
        if (infos == null) return false;
        for (int i = 0; i < infos.Length; i++)
        {
            if (infos[i].p_state == (byte)PLAYER_REWARD_STATUS.CAN_GET_AWARD) return true;
        }
        return false;
    }

    #endregion

    #region activity reward claims

    public void GetRewardReq_MountAct(short id)
    {
        MountActivityRewardReq req = new MountActivityRewardReq();
        req.id = id;
        ProtocolManager.instance.SendMessage(CommandCode.MOUNT_ACTIVITY_REWARD_REQ, req);
    }

    public void GetWingActRewardReq(short id)
    {
        WingActRewardReq req = new WingActRewardReq();
        req.id = id;
        ProtocolManager.instance.SendMessage(CommandCode.WING_ACT_REWARD_REQ, req);
    }

    public void GetStoneRewardReq(short id)
    {
        GemstoneActivityRewardReq req = new GemstoneActivityRewardReq();
        req.id = id;
        ProtocolManager.instance.SendMessage(CommandCode.GEMSTONE_ACTIVITY_REWARD_REQ, req);
    }

    /// <summary>Boss-kill activity reward.</summary>
    public void GetRewardReq(short id)
    {
        KillBossActivityRewardReq req = new KillBossActivityRewardReq();
        req.id = id;
        ProtocolManager.instance.SendMessage(CommandCode.KILL_BOSS_ACTIVITY_REWARD_REQ, req);
    }

    #endregion
}
