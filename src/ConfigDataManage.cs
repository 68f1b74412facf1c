/*
 * Holds one reference per configuration table and fills them through DataManager. init registers a
 * callback for every table type with DataManager.GetDataAsync, keyed by the type's own name, and
 * then calls startLoadConfigDataAsync. Each callback casts the loaded object to its table type and
 * stores it in the matching property, whose private setter leaves those callbacks as the only
 * writers. Readers share the single instance from getInstance. Every property reads null until its
 * callback has run, so code reading a table must run after loading has delivered it.
 */
using System.Collections.Generic;
using Config;

/// <summary>
/// The config-table hub. init() reads every table of the TBL bundle through DataManager
/// (each table is a ScriptableObject asset named after its type) and keeps it for the
/// managers and views that read it through getInstance().
/// </summary>
public class ConfigDataManage
{
    /// <summary>
    /// Set on the first getInstance call and never cleared, so every caller shares the same tables.
    /// </summary>
    private static ConfigDataManage _instance;

    /// <summary>
    /// Creates the instance lazily on the first call and returns that same object on every later
    /// call.
    /// </summary>
    public static ConfigDataManage getInstance()
    {
        if (_instance == null) _instance = new ConfigDataManage();
        return _instance;
    }
    /// <summary>
    /// Each table property starts null, and only the Load callbacks in init assign it; the asset
    /// loaded is chosen by the property's type, not by its name.
    /// </summary>
    public AcitivityConditionConfigTbl AcitivityConditionConfigTbl { get; private set; }
    public ActiveSceneTimeTbl ActiveSceneTimeTbl { get; private set; }
    public ActivitycfgTbl ActivitycfgTbl { get; private set; }
    public ActivitycomposecfgTbl ActivitycomposecfgTbl { get; private set; }
    public ActivityPostLabelConfigTbl ActivityPostLabelConfigTbl { get; private set; }
    public ActivityUpdatedLabelConfigTbl ActivityUpdatedLabelConfigTbl { get; private set; }
    public ActivityWelfareConfigTbl ActivityWelfareConfigTbl { get; private set; }
    public AutoAtkSkillCfgTbl AutoAtkSkillCfgTbl { get; private set; }
    public BilibiliPosConfigTbl BilibiliPosConfigTbl { get; private set; }
    public BlessingConfigTbl BlessingConfigTbl { get; private set; }
    public BossHomeDataTbl BossHomeDataTbl { get; private set; }
    public BossSearchDataTbl BossSearchDataTbl { get; private set; }
    public BreakEggDataTbl BreakEggDataTbl { get; private set; }
    public BuffcfgTbl BuffcfgTbl { get; private set; }
    public BuyStaDataTbl BuyStaDataTbl { get; private set; }
    public CardConfigTbl CardConfigTbl { get; private set; }
    public CellbuycfgTbl CellbuycfgTbl { get; private set; }
    public CfgadventureTbl CfgadventureTbl { get; private set; }
    public CfgEquipSuitDataTbl CfgEquipSuitDataTbl { get; private set; }
    public CfgGemstoneCellMosaicTbl CfgGemstoneCellMosaicTbl { get; private set; }
    public CfgGemstoneColumnTbl CfgGemstoneColumnTbl { get; private set; }
    public CfgLoadingHintTbl CfgLoadingHintTbl { get; private set; }
    /// <summary>
    /// Property and type names differ here: the asset requested is named NewStrengthenTbl, so
    /// renaming the property does not affect loading, while renaming the type changes which asset
    /// is requested.
    /// </summary>
    public NewStrengthenTbl CfgNewStrengthenTbl { get; private set; }
    public CfgSceneFuncTbl CfgSceneFuncTbl { get; private set; }
    public CfgStoneSuitTbl CfgStoneSuitTbl { get; private set; }
    public ChonglouBuffDataTbl ChonglouBuffDataTbl { get; private set; }
    public ClashChallengeRewardDataTbl ClashChallengeRewardDataTbl { get; private set; }
    public ClashcountcfgTbl ClashcountcfgTbl { get; private set; }
    public ClashrewardcfgTbl ClashrewardcfgTbl { get; private set; }
    public CollectDataTbl CollectDataTbl { get; private set; }
    public ComposecfgTbl ComposecfgTbl { get; private set; }
    public ConfigEquipInsureTbl ConfigEquipInsureTbl { get; private set; }
    public ConfigEquipRepurchaseTbl ConfigEquipRepurchaseTbl { get; private set; }
    public ContinueRechargeRewardConfigTbl ContinueRechargeRewardConfigTbl { get; private set; }
    public CrossServiceBattleConfigTbl CrossServiceBattleConfigTbl { get; private set; }
    public DailyRedPointTbl DailyRedPointTbl { get; private set; }
    public DailyTaskConfigDataTbl DailyTaskConfigDataTbl { get; private set; }
    public DailyTaskStarDataTbl DailyTaskStarDataTbl { get; private set; }
    public DataAchievementSubtypeInfoTbl DataAchievementSubtypeInfoTbl { get; private set; }
    public DataAchievementTbl DataAchievementTbl { get; private set; }
    public DataAchievementTypeInfoTbl DataAchievementTypeInfoTbl { get; private set; }
    public DataActiveGodWeaponCfgTbl DataActiveGodWeaponCfgTbl { get; private set; }
    public DataAuctionTbl DataAuctionTbl { get; private set; }
    public DataCareerTbl DataCareerTbl { get; private set; }
    /// <summary>
    /// Backs DataContant below, which stays null as long as this table is null.
    /// </summary>
    public DataConstantTbl DataConstantTbl { get; private set; }
    public DataCurrencyToGoodsTbl DataCurrencyToGoodsTbl { get; private set; }
    public DataDailyActivityTbl DataDailyActivityTbl { get; private set; }
    public DataDailyEscortTbl DataDailyEscortTbl { get; private set; }
    public DataDailyOfferRewardTbl DataDailyOfferRewardTbl { get; private set; }
    public DataDailyOfferTaskTbl DataDailyOfferTaskTbl { get; private set; }
    public DataDukeSkillTbl DataDukeSkillTbl { get; private set; }
    public DataDukeTbl DataDukeTbl { get; private set; }
    public DataExhangePeopleBuyTbl DataExhangePeopleBuyTbl { get; private set; }
    public DataFashionTbl DataFashionTbl { get; private set; }
    public DataFindTreasureTbl DataFindTreasureTbl { get; private set; }
    public DataFuwenTbl DataFuwenTbl { get; private set; }
    public DataGodEquipTbl DataGodEquipTbl { get; private set; }
    public DataGoldenGetDescTbl DataGoldenGetDescTbl { get; private set; }
    public DataGroupSkillDetailTbl DataGroupSkillDetailTbl { get; private set; }
    public DataGrowFundRewardTbl DataGrowFundRewardTbl { get; private set; }
    public DataGrowFundTbl DataGrowFundTbl { get; private set; }
    public DataGuildActivityTbl DataGuildActivityTbl { get; private set; }
    public DataGuildPresentTbl DataGuildPresentTbl { get; private set; }
    /// <summary>
    /// The asset name comes from the type GuildRedEnvolopeDataTbl; DataGuildRedEnvolopeDataTbl is
    /// only the accessor name.
    /// </summary>
    public GuildRedEnvolopeDataTbl DataGuildRedEnvolopeDataTbl { get; private set; }
    /// <summary>
    /// The asset requested is GuildSkillDataTbl, though readers use DataGuildSkillTbl.
    /// </summary>
    public GuildSkillDataTbl DataGuildSkillTbl { get; private set; }
    public DataGuildTreeFruitNumMaxTbl DataGuildTreeFruitNumMaxTbl { get; private set; }
    public DataGuildTreeFruitTbl DataGuildTreeFruitTbl { get; private set; }
    public DataGuildTreeLevelTbl DataGuildTreeLevelTbl { get; private set; }
    public DataGuildTreeTbl DataGuildTreeTbl { get; private set; }
    public DataGuildTreeWeekRewardTbl DataGuildTreeWeekRewardTbl { get; private set; }
    public DataInnerTbl DataInnerTbl { get; private set; }
    /// <summary>
    /// Requested as LvBuyDataTbl; the property name plays no part in the lookup.
    /// </summary>
    public LvBuyDataTbl DataLevelBuyTbl { get; private set; }
    public DataLoginActivityRewardTbl DataLoginActivityRewardTbl { get; private set; }
    public DataLoginActivityTbl DataLoginActivityTbl { get; private set; }
    public DataLoginSevenTbl DataLoginSevenTbl { get; private set; }
    public DataMountSkillTbl DataMountSkillTbl { get; private set; }
    public DataNewShopGoodsTbl DataNewShopGoodsTbl { get; private set; }
    public DataNewShopTbl DataNewShopTbl { get; private set; }
    public DataOneArmBanditExchangeTbl DataOneArmBanditExchangeTbl { get; private set; }
    public DataOneArmBanditTbl DataOneArmBanditTbl { get; private set; }
    public DataPeopleBuyTbl DataPeopleBuyTbl { get; private set; }
    public DataPkKingRewardTbl DataPkKingRewardTbl { get; private set; }
    public DataPkKingTbl DataPkKingTbl { get; private set; }
    public DataPlayerCardChapterTbl DataPlayerCardChapterTbl { get; private set; }
    public DataPlayerCardCombinationTbl DataPlayerCardCombinationTbl { get; private set; }
    public DataPlayerCardCostTbl DataPlayerCardCostTbl { get; private set; }
    public DataPlayerCardTbl DataPlayerCardTbl { get; private set; }
    public DataPraticeGodWeaponCfgTbl DataPraticeGodWeaponCfgTbl { get; private set; }
    public DataRefreshGodWeaponCfgTbl DataRefreshGodWeaponCfgTbl { get; private set; }
    public DataReplaceTbl DataReplaceTbl { get; private set; }
    public DataSceneCollectRefreshTbl DataSceneCollectRefreshTbl { get; private set; }
    public DataSingleEscortTbl DataSingleEscortTbl { get; private set; }
    public DataStrengthenExtendTbl DataStrengthenExtendTbl { get; private set; }
    public DataStrengthenLvRatioTbl DataStrengthenLvRatioTbl { get; private set; }
    public DataStrenSuitTbl DataStrenSuitTbl { get; private set; }
    public DataTreasureTbl DataTreasureTbl { get; private set; }
    public DataUndergroundPalaceTbl DataUndergroundPalaceTbl { get; private set; }
    /// <summary>
    /// Requested as WheelGoldDataTbl, the type's name.
    /// </summary>
    public WheelGoldDataTbl DataWheelGoldTbl { get; private set; }
    public DataWheelLuckyTbl DataWheelLuckyTbl { get; private set; }
    public DataWorldBossDamageAwardTbl DataWorldBossDamageAwardTbl { get; private set; }
    public DataWorldBossPanelInfoTbl DataWorldBossPanelInfoTbl { get; private set; }
    public DungeonBossBuyDataTbl DungeonBossBuyDataTbl { get; private set; }
    public DungeonChallengecfgTbl DungeonChallengecfgTbl { get; private set; }
    public DungeonGuildDungeonDataTbl DungeonGuildDungeonDataTbl { get; private set; }
    public DungeonTbl DungeonTbl { get; private set; }
    public EnergyBuyDataTbl EnergyBuyDataTbl { get; private set; }
    public FeedbackControlCfgTbl FeedbackControlCfgTbl { get; private set; }
    public FeedbackRewardCfgTbl FeedbackRewardCfgTbl { get; private set; }
    public FindBackConfigDataTbl FindBackConfigDataTbl { get; private set; }
    public FriendInviteConfigTbl FriendInviteConfigTbl { get; private set; }
    public FruitAttrGoodsDataTbl FruitAttrGoodsDataTbl { get; private set; }
    public FruitLimitDataTbl FruitLimitDataTbl { get; private set; }
    public FuncCfgTbl FuncCfgTbl { get; private set; }
    public FuncIndexCfgTbl FuncIndexCfgTbl { get; private set; }
    public FunctionIndroductionTbl FunctionIndroductionTbl { get; private set; }
    public FunctionOpenAfterConfigTbl FunctionOpenAfterConfigTbl { get; private set; }
    public FunctionOpenCfgTbl FunctionOpenCfgTbl { get; private set; }
    public GemstoneActivityCfgTbl GemstoneActivityCfgTbl { get; private set; }
    /// <summary>
    /// Requested as FirstRechargeGiftDataTbl; GiftDataTbl is only the accessor name.
    /// </summary>
    public FirstRechargeGiftDataTbl GiftDataTbl { get; private set; }
    public GoodscfgTbl GoodscfgTbl { get; private set; }
    public GradualecfgTbl GradualecfgTbl { get; private set; }
    public GrowGiftDataTbl GrowGiftDataTbl { get; private set; }
    public GuideInfoTbl GuideInfoTbl { get; private set; }
    public GuildAreaInfoTbl GuildAreaInfoTbl { get; private set; }
    public GuildDonateTbl GuildDonateTbl { get; private set; }
    public GuildDungeonDataTbl GuildDungeonDataTbl { get; private set; }
    public GuildLogConfigTbl GuildLogConfigTbl { get; private set; }
    public GuildShopDataTbl GuildShopDataTbl { get; private set; }
    public GuildUpgradeInfoTbl GuildUpgradeInfoTbl { get; private set; }
    public InnerExchangeDataTbl InnerExchangeDataTbl { get; private set; }
    public KillBossActivityCfgTbl KillBossActivityCfgTbl { get; private set; }
    public KillSpecialBossActivityCfgTbl KillSpecialBossActivityCfgTbl { get; private set; }
    public KillSpecialBossRewardCfgTbl KillSpecialBossRewardCfgTbl { get; private set; }
    public LivenessConfigTbl LivenessConfigTbl { get; private set; }
    public LoginRewardConfigTbl LoginRewardConfigTbl { get; private set; }
    /// <summary>
    /// Requested as LuckDrawActivityConfigTbl, the type's name.
    /// </summary>
    public LuckDrawActivityConfigTbl LuckDrawActivityTbl { get; private set; }
    public LuckyBaseConfigTplTbl LuckyBaseConfigTplTbl { get; private set; }
    public LuckyConfigTbl LuckyConfigTbl { get; private set; }
    public LvextendcellcfgTbl LvextendcellcfgTbl { get; private set; }
    public MainLineDungeonAwardTbl MainLineDungeonAwardTbl { get; private set; }
    public MallDescTbl MallDescTbl { get; private set; }
    /// <summary>
    /// Unlike the rest, this type ends in Tpl, and the asset requested carries that same ending.
    /// </summary>
    public MapMaskInfoTpl MapMaskInfoTpl { get; private set; }
    public MapResourceInfoTbl MapResourceInfoTbl { get; private set; }
    public MaterialOutPutWayCfgTbl MaterialOutPutWayCfgTbl { get; private set; }
    public MedalUpgradeTbl MedalUpgradeTbl { get; private set; }
    public MergeExpDataTbl MergeExpDataTbl { get; private set; }
    public MergeExpRateDataTbl MergeExpRateDataTbl { get; private set; }
    public MonDataTbl MonDataTbl { get; private set; }
    public MountActivityCfgTbl MountActivityCfgTbl { get; private set; }
    public MountAttrsDataTbl MountAttrsDataTbl { get; private set; }
    public MountcfgTbl MountcfgTbl { get; private set; }
    public MountEquipExtraAttrsDataTbl MountEquipExtraAttrsDataTbl { get; private set; }
    public MountFashionDataTbl MountFashionDataTbl { get; private set; }
    public MountPracticeDataTbl MountPracticeDataTbl { get; private set; }
    public MountsoulcfgTbl MountsoulcfgTbl { get; private set; }
    public MyPowerFDataTbl MyPowerFDataTbl { get; private set; }
    public NewRechargeConsumeActivityConfigTbl NewRechargeConsumeActivityConfigTbl { get; private set; }
    public NpcFunTbl NpcFunTbl { get; private set; }
    public NpcShopTbl NpcShopTbl { get; private set; }
    public NpcTbl NpcTbl { get; private set; }
    public NpcTransferTbl NpcTransferTbl { get; private set; }
    public OnlineAwardCfgTbl OnlineAwardCfgTbl { get; private set; }
    public OpenServerActivityConfigTbl OpenServerActivityConfigTbl { get; private set; }
    public OpenServerActivityRewardConfigTbl OpenServerActivityRewardConfigTbl { get; private set; }
    public OpenServerInvestConfigTbl OpenServerInvestConfigTbl { get; private set; }
    public OperateActivityConfigTbl OperateActivityConfigTbl { get; private set; }
    public OperateActivityRewardConfigTbl OperateActivityRewardConfigTbl { get; private set; }
    public PetDataTbl PetDataTbl { get; private set; }
    public PlayerlvcfgTbl PlayerlvcfgTbl { get; private set; }
    public PostContentIdConfigTbl PostContentIdConfigTbl { get; private set; }
    public PowercfgTbl PowercfgTbl { get; private set; }
    public RandomEventContentTbl RandomEventContentTbl { get; private set; }
    public RechargeConsumeActivityConfigTbl RechargeConsumeActivityConfigTbl { get; private set; }
    public RechargeConsumeActivityRewardConfigTbl RechargeConsumeActivityRewardConfigTbl { get; private set; }
    public RechargeDataTbl RechargeDataTbl { get; private set; }
    public RenameDataTbl RenameDataTbl { get; private set; }
    public ResolvecfgTbl ResolvecfgTbl { get; private set; }
    public SceneChestInfoTbl SceneChestInfoTbl { get; private set; }
    public SceneTbl SceneTbl { get; private set; }
    public SecretaryDataTbl SecretaryDataTbl { get; private set; }
    public SignDataTbl SignDataTbl { get; private set; }
    public SkillcfgTbl SkillcfgTbl { get; private set; }
    public SkillupcfgTbl SkillupcfgTbl { get; private set; }
    public SpecialEffectChangeDataTbl SpecialEffectChangeDataTbl { get; private set; }
    public SpecialEffectDataTbl SpecialEffectDataTbl { get; private set; }
    public SpiritCostDataTbl SpiritCostDataTbl { get; private set; }
    public SpiritDataTbl SpiritDataTbl { get; private set; }
    public StoneUpdateCfgTbl StoneUpdateCfgTbl { get; private set; }
    public StoneUpdateRatioCfgTbl StoneUpdateRatioCfgTbl { get; private set; }
    public StrengthenRatioTbl StrengthenRatioTbl { get; private set; }
    public StrengthenTbl StrengthenTbl { get; private set; }
    public StrenLvLimitDataTbl StrenLvLimitDataTbl { get; private set; }
    public SubTypeuiCfgTbl SubTypeuiCfgTbl { get; private set; }
    public TaskcfgTbl TaskcfgTbl { get; private set; }
    public TaskTalkTbl TaskTalkTbl { get; private set; }
    public TeamBossDataTbl TeamBossDataTbl { get; private set; }
    public TimeActiivtyRewardConfigTbl TimeActiivtyRewardConfigTbl { get; private set; }
    public TimeActivityConfigTbl TimeActivityConfigTbl { get; private set; }
    public TipsDataTbl TipsDataTbl { get; private set; }
    public TitlecfgTbl TitlecfgTbl { get; private set; }
    public TransferTbl TransferTbl { get; private set; }
    public VipDataTbl VipDataTbl { get; private set; }
    public VipSpeakercfgTbl VipSpeakercfgTbl { get; private set; }
    public WingAttrsDataTbl WingAttrsDataTbl { get; private set; }
    public WingcfgTbl WingcfgTbl { get; private set; }
    public WingFashionDataTbl WingFashionDataTbl { get; private set; }
    public WordsDataTbl WordsDataTbl { get; private set; }

    /// <summary>The first row of DataConstantTbl: the game's single set of constants.</summary>
    public DataConstant DataContant
    {
        // Evaluated on every read, so it returns null before DataConstantTbl is loaded or when its
        // data list is missing or empty; rows after the first are never read.
        get { return DataConstantTbl != null && DataConstantTbl.data != null && DataConstantTbl.data.Count > 0 ? DataConstantTbl.data[0] : null; }
    }

    /// <summary>
    /// Each Load only registers a request with DataManager; the properties are assigned inside the
    /// callbacks DataManager invokes. startLoadConfigDataAsync is called last, after every request
    /// is in place.
    /// </summary>
    public void init()
    {
        // The calls follow the property order; a new table needs both a property and a Load line
        // here, or its property stays null.
        Load<AcitivityConditionConfigTbl>(t => AcitivityConditionConfigTbl = t);
        Load<ActiveSceneTimeTbl>(t => ActiveSceneTimeTbl = t);
        Load<ActivitycfgTbl>(t => ActivitycfgTbl = t);
        Load<ActivitycomposecfgTbl>(t => ActivitycomposecfgTbl = t);
        Load<ActivityPostLabelConfigTbl>(t => ActivityPostLabelConfigTbl = t);
        Load<ActivityUpdatedLabelConfigTbl>(t => ActivityUpdatedLabelConfigTbl = t);
        Load<ActivityWelfareConfigTbl>(t => ActivityWelfareConfigTbl = t);
        Load<AutoAtkSkillCfgTbl>(t => AutoAtkSkillCfgTbl = t);
        Load<BilibiliPosConfigTbl>(t => BilibiliPosConfigTbl = t);
        Load<BlessingConfigTbl>(t => BlessingConfigTbl = t);
        Load<BossHomeDataTbl>(t => BossHomeDataTbl = t);
        Load<BossSearchDataTbl>(t => BossSearchDataTbl = t);
        Load<BreakEggDataTbl>(t => BreakEggDataTbl = t);
        Load<BuffcfgTbl>(t => BuffcfgTbl = t);
        Load<BuyStaDataTbl>(t => BuyStaDataTbl = t);
        Load<CardConfigTbl>(t => CardConfigTbl = t);
        Load<CellbuycfgTbl>(t => CellbuycfgTbl = t);
        Load<CfgadventureTbl>(t => CfgadventureTbl = t);
        Load<CfgEquipSuitDataTbl>(t => CfgEquipSuitDataTbl = t);
        Load<CfgGemstoneCellMosaicTbl>(t => CfgGemstoneCellMosaicTbl = t);
        Load<CfgGemstoneColumnTbl>(t => CfgGemstoneColumnTbl = t);
        Load<CfgLoadingHintTbl>(t => CfgLoadingHintTbl = t);
        // The type argument fixes the asset name (NewStrengthenTbl), and the lambda fixes where it
        // is stored; the two names need not match.
        Load<NewStrengthenTbl>(t => CfgNewStrengthenTbl = t);
        Load<CfgSceneFuncTbl>(t => CfgSceneFuncTbl = t);
        Load<CfgStoneSuitTbl>(t => CfgStoneSuitTbl = t);
        Load<ChonglouBuffDataTbl>(t => ChonglouBuffDataTbl = t);
        Load<ClashChallengeRewardDataTbl>(t => ClashChallengeRewardDataTbl = t);
        Load<ClashcountcfgTbl>(t => ClashcountcfgTbl = t);
        Load<ClashrewardcfgTbl>(t => ClashrewardcfgTbl = t);
        Load<CollectDataTbl>(t => CollectDataTbl = t);
        Load<ComposecfgTbl>(t => ComposecfgTbl = t);
        Load<ConfigEquipInsureTbl>(t => ConfigEquipInsureTbl = t);
        Load<ConfigEquipRepurchaseTbl>(t => ConfigEquipRepurchaseTbl = t);
        Load<ContinueRechargeRewardConfigTbl>(t => ContinueRechargeRewardConfigTbl = t);
        Load<CrossServiceBattleConfigTbl>(t => CrossServiceBattleConfigTbl = t);
        Load<DailyRedPointTbl>(t => DailyRedPointTbl = t);
        Load<DailyTaskConfigDataTbl>(t => DailyTaskConfigDataTbl = t);
        Load<DailyTaskStarDataTbl>(t => DailyTaskStarDataTbl = t);
        Load<DataAchievementSubtypeInfoTbl>(t => DataAchievementSubtypeInfoTbl = t);
        Load<DataAchievementTbl>(t => DataAchievementTbl = t);
        Load<DataAchievementTypeInfoTbl>(t => DataAchievementTypeInfoTbl = t);
        Load<DataActiveGodWeaponCfgTbl>(t => DataActiveGodWeaponCfgTbl = t);
        Load<DataAuctionTbl>(t => DataAuctionTbl = t);
        Load<DataCareerTbl>(t => DataCareerTbl = t);
        // DataConstantTbl loads like any other table, so DataContant stays null until this
        // callback runs.
        Load<DataConstantTbl>(t => DataConstantTbl = t);
        Load<DataCurrencyToGoodsTbl>(t => DataCurrencyToGoodsTbl = t);
        Load<DataDailyActivityTbl>(t => DataDailyActivityTbl = t);
        Load<DataDailyEscortTbl>(t => DataDailyEscortTbl = t);
        Load<DataDailyOfferRewardTbl>(t => DataDailyOfferRewardTbl = t);
        Load<DataDailyOfferTaskTbl>(t => DataDailyOfferTaskTbl = t);
        Load<DataDukeSkillTbl>(t => DataDukeSkillTbl = t);
        Load<DataDukeTbl>(t => DataDukeTbl = t);
        Load<DataExhangePeopleBuyTbl>(t => DataExhangePeopleBuyTbl = t);
        Load<DataFashionTbl>(t => DataFashionTbl = t);
        Load<DataFindTreasureTbl>(t => DataFindTreasureTbl = t);
        Load<DataFuwenTbl>(t => DataFuwenTbl = t);
        Load<DataGodEquipTbl>(t => DataGodEquipTbl = t);
        Load<DataGoldenGetDescTbl>(t => DataGoldenGetDescTbl = t);
        Load<DataGroupSkillDetailTbl>(t => DataGroupSkillDetailTbl = t);
        Load<DataGrowFundRewardTbl>(t => DataGrowFundRewardTbl = t);
        Load<DataGrowFundTbl>(t => DataGrowFundTbl = t);
        Load<DataGuildActivityTbl>(t => DataGuildActivityTbl = t);
        Load<DataGuildPresentTbl>(t => DataGuildPresentTbl = t);
        // Type and property names differ; the asset is found by GuildRedEnvolopeDataTbl.
        Load<GuildRedEnvolopeDataTbl>(t => DataGuildRedEnvolopeDataTbl = t);
        // Stored in DataGuildSkillTbl, but requested by the type name GuildSkillDataTbl.
        Load<GuildSkillDataTbl>(t => DataGuildSkillTbl = t);
        Load<DataGuildTreeFruitNumMaxTbl>(t => DataGuildTreeFruitNumMaxTbl = t);
        Load<DataGuildTreeFruitTbl>(t => DataGuildTreeFruitTbl = t);
        Load<DataGuildTreeLevelTbl>(t => DataGuildTreeLevelTbl = t);
        Load<DataGuildTreeTbl>(t => DataGuildTreeTbl = t);
        Load<DataGuildTreeWeekRewardTbl>(t => DataGuildTreeWeekRewardTbl = t);
        Load<DataInnerTbl>(t => DataInnerTbl = t);
        // Stored in DataLevelBuyTbl, but requested as LvBuyDataTbl.
        Load<LvBuyDataTbl>(t => DataLevelBuyTbl = t);
        Load<DataLoginActivityRewardTbl>(t => DataLoginActivityRewardTbl = t);
        Load<DataLoginActivityTbl>(t => DataLoginActivityTbl = t);
        Load<DataLoginSevenTbl>(t => DataLoginSevenTbl = t);
        Load<DataMountSkillTbl>(t => DataMountSkillTbl = t);
        Load<DataNewShopGoodsTbl>(t => DataNewShopGoodsTbl = t);
        Load<DataNewShopTbl>(t => DataNewShopTbl = t);
        Load<DataOneArmBanditExchangeTbl>(t => DataOneArmBanditExchangeTbl = t);
        Load<DataOneArmBanditTbl>(t => DataOneArmBanditTbl = t);
        Load<DataPeopleBuyTbl>(t => DataPeopleBuyTbl = t);
        Load<DataPkKingRewardTbl>(t => DataPkKingRewardTbl = t);
        Load<DataPkKingTbl>(t => DataPkKingTbl = t);
        Load<DataPlayerCardChapterTbl>(t => DataPlayerCardChapterTbl = t);
        Load<DataPlayerCardCombinationTbl>(t => DataPlayerCardCombinationTbl = t);
        Load<DataPlayerCardCostTbl>(t => DataPlayerCardCostTbl = t);
        Load<DataPlayerCardTbl>(t => DataPlayerCardTbl = t);
        Load<DataPraticeGodWeaponCfgTbl>(t => DataPraticeGodWeaponCfgTbl = t);
        Load<DataRefreshGodWeaponCfgTbl>(t => DataRefreshGodWeaponCfgTbl = t);
        Load<DataReplaceTbl>(t => DataReplaceTbl = t);
        Load<DataSceneCollectRefreshTbl>(t => DataSceneCollectRefreshTbl = t);
        Load<DataSingleEscortTbl>(t => DataSingleEscortTbl = t);
        Load<DataStrengthenExtendTbl>(t => DataStrengthenExtendTbl = t);
        Load<DataStrengthenLvRatioTbl>(t => DataStrengthenLvRatioTbl = t);
        Load<DataStrenSuitTbl>(t => DataStrenSuitTbl = t);
        Load<DataTreasureTbl>(t => DataTreasureTbl = t);
        Load<DataUndergroundPalaceTbl>(t => DataUndergroundPalaceTbl = t);
        // Stored in DataWheelGoldTbl, but requested as WheelGoldDataTbl.
        Load<WheelGoldDataTbl>(t => DataWheelGoldTbl = t);
        Load<DataWheelLuckyTbl>(t => DataWheelLuckyTbl = t);
        Load<DataWorldBossDamageAwardTbl>(t => DataWorldBossDamageAwardTbl = t);
        Load<DataWorldBossPanelInfoTbl>(t => DataWorldBossPanelInfoTbl = t);
        Load<DungeonBossBuyDataTbl>(t => DungeonBossBuyDataTbl = t);
        Load<DungeonChallengecfgTbl>(t => DungeonChallengecfgTbl = t);
        Load<DungeonGuildDungeonDataTbl>(t => DungeonGuildDungeonDataTbl = t);
        Load<DungeonTbl>(t => DungeonTbl = t);
        Load<EnergyBuyDataTbl>(t => EnergyBuyDataTbl = t);
        Load<FeedbackControlCfgTbl>(t => FeedbackControlCfgTbl = t);
        Load<FeedbackRewardCfgTbl>(t => FeedbackRewardCfgTbl = t);
        Load<FindBackConfigDataTbl>(t => FindBackConfigDataTbl = t);
        Load<FriendInviteConfigTbl>(t => FriendInviteConfigTbl = t);
        Load<FruitAttrGoodsDataTbl>(t => FruitAttrGoodsDataTbl = t);
        Load<FruitLimitDataTbl>(t => FruitLimitDataTbl = t);
        Load<FuncCfgTbl>(t => FuncCfgTbl = t);
        Load<FuncIndexCfgTbl>(t => FuncIndexCfgTbl = t);
        Load<FunctionIndroductionTbl>(t => FunctionIndroductionTbl = t);
        Load<FunctionOpenAfterConfigTbl>(t => FunctionOpenAfterConfigTbl = t);
        Load<FunctionOpenCfgTbl>(t => FunctionOpenCfgTbl = t);
        Load<GemstoneActivityCfgTbl>(t => GemstoneActivityCfgTbl = t);
        // Stored in GiftDataTbl, but requested as FirstRechargeGiftDataTbl.
        Load<FirstRechargeGiftDataTbl>(t => GiftDataTbl = t);
        Load<GoodscfgTbl>(t => GoodscfgTbl = t);
        Load<GradualecfgTbl>(t => GradualecfgTbl = t);
        Load<GrowGiftDataTbl>(t => GrowGiftDataTbl = t);
        Load<GuideInfoTbl>(t => GuideInfoTbl = t);
        Load<GuildAreaInfoTbl>(t => GuildAreaInfoTbl = t);
        Load<GuildDonateTbl>(t => GuildDonateTbl = t);
        Load<GuildDungeonDataTbl>(t => GuildDungeonDataTbl = t);
        Load<GuildLogConfigTbl>(t => GuildLogConfigTbl = t);
        Load<GuildShopDataTbl>(t => GuildShopDataTbl = t);
        Load<GuildUpgradeInfoTbl>(t => GuildUpgradeInfoTbl = t);
        Load<InnerExchangeDataTbl>(t => InnerExchangeDataTbl = t);
        Load<KillBossActivityCfgTbl>(t => KillBossActivityCfgTbl = t);
        Load<KillSpecialBossActivityCfgTbl>(t => KillSpecialBossActivityCfgTbl = t);
        Load<KillSpecialBossRewardCfgTbl>(t => KillSpecialBossRewardCfgTbl = t);
        Load<LivenessConfigTbl>(t => LivenessConfigTbl = t);
        Load<LoginRewardConfigTbl>(t => LoginRewardConfigTbl = t);
        // Stored in LuckDrawActivityTbl, but requested as LuckDrawActivityConfigTbl.
        Load<LuckDrawActivityConfigTbl>(t => LuckDrawActivityTbl = t);
        Load<LuckyBaseConfigTplTbl>(t => LuckyBaseConfigTplTbl = t);
        Load<LuckyConfigTbl>(t => LuckyConfigTbl = t);
        Load<LvextendcellcfgTbl>(t => LvextendcellcfgTbl = t);
        Load<MainLineDungeonAwardTbl>(t => MainLineDungeonAwardTbl = t);
        Load<MallDescTbl>(t => MallDescTbl = t);
        // The requested name ends in Tpl, since it is the type's name.
        Load<MapMaskInfoTpl>(t => MapMaskInfoTpl = t);
        Load<MapResourceInfoTbl>(t => MapResourceInfoTbl = t);
        Load<MaterialOutPutWayCfgTbl>(t => MaterialOutPutWayCfgTbl = t);
        Load<MedalUpgradeTbl>(t => MedalUpgradeTbl = t);
        Load<MergeExpDataTbl>(t => MergeExpDataTbl = t);
        Load<MergeExpRateDataTbl>(t => MergeExpRateDataTbl = t);
        Load<MonDataTbl>(t => MonDataTbl = t);
        Load<MountActivityCfgTbl>(t => MountActivityCfgTbl = t);
        Load<MountAttrsDataTbl>(t => MountAttrsDataTbl = t);
        Load<MountcfgTbl>(t => MountcfgTbl = t);
        Load<MountEquipExtraAttrsDataTbl>(t => MountEquipExtraAttrsDataTbl = t);
        Load<MountFashionDataTbl>(t => MountFashionDataTbl = t);
        Load<MountPracticeDataTbl>(t => MountPracticeDataTbl = t);
        Load<MountsoulcfgTbl>(t => MountsoulcfgTbl = t);
        Load<MyPowerFDataTbl>(t => MyPowerFDataTbl = t);
        Load<NewRechargeConsumeActivityConfigTbl>(t => NewRechargeConsumeActivityConfigTbl = t);
        Load<NpcFunTbl>(t => NpcFunTbl = t);
        Load<NpcShopTbl>(t => NpcShopTbl = t);
        Load<NpcTbl>(t => NpcTbl = t);
        Load<NpcTransferTbl>(t => NpcTransferTbl = t);
        Load<OnlineAwardCfgTbl>(t => OnlineAwardCfgTbl = t);
        Load<OpenServerActivityConfigTbl>(t => OpenServerActivityConfigTbl = t);
        Load<OpenServerActivityRewardConfigTbl>(t => OpenServerActivityRewardConfigTbl = t);
        Load<OpenServerInvestConfigTbl>(t => OpenServerInvestConfigTbl = t);
        Load<OperateActivityConfigTbl>(t => OperateActivityConfigTbl = t);
        Load<OperateActivityRewardConfigTbl>(t => OperateActivityRewardConfigTbl = t);
        Load<PetDataTbl>(t => PetDataTbl = t);
        Load<PlayerlvcfgTbl>(t => PlayerlvcfgTbl = t);
        Load<PostContentIdConfigTbl>(t => PostContentIdConfigTbl = t);
        Load<PowercfgTbl>(t => PowercfgTbl = t);
        Load<RandomEventContentTbl>(t => RandomEventContentTbl = t);
        Load<RechargeConsumeActivityConfigTbl>(t => RechargeConsumeActivityConfigTbl = t);
        Load<RechargeConsumeActivityRewardConfigTbl>(t => RechargeConsumeActivityRewardConfigTbl = t);
        Load<RechargeDataTbl>(t => RechargeDataTbl = t);
        Load<RenameDataTbl>(t => RenameDataTbl = t);
        Load<ResolvecfgTbl>(t => ResolvecfgTbl = t);
        Load<SceneChestInfoTbl>(t => SceneChestInfoTbl = t);
        Load<SceneTbl>(t => SceneTbl = t);
        Load<SecretaryDataTbl>(t => SecretaryDataTbl = t);
        Load<SignDataTbl>(t => SignDataTbl = t);
        Load<SkillcfgTbl>(t => SkillcfgTbl = t);
        Load<SkillupcfgTbl>(t => SkillupcfgTbl = t);
        Load<SpecialEffectChangeDataTbl>(t => SpecialEffectChangeDataTbl = t);
        Load<SpecialEffectDataTbl>(t => SpecialEffectDataTbl = t);
        Load<SpiritCostDataTbl>(t => SpiritCostDataTbl = t);
        Load<SpiritDataTbl>(t => SpiritDataTbl = t);
        Load<StoneUpdateCfgTbl>(t => StoneUpdateCfgTbl = t);
        Load<StoneUpdateRatioCfgTbl>(t => StoneUpdateRatioCfgTbl = t);
        Load<StrengthenRatioTbl>(t => StrengthenRatioTbl = t);
        Load<StrengthenTbl>(t => StrengthenTbl = t);
        Load<StrenLvLimitDataTbl>(t => StrenLvLimitDataTbl = t);
        Load<SubTypeuiCfgTbl>(t => SubTypeuiCfgTbl = t);
        Load<TaskcfgTbl>(t => TaskcfgTbl = t);
        Load<TaskTalkTbl>(t => TaskTalkTbl = t);
        Load<TeamBossDataTbl>(t => TeamBossDataTbl = t);
        Load<TimeActiivtyRewardConfigTbl>(t => TimeActiivtyRewardConfigTbl = t);
        Load<TimeActivityConfigTbl>(t => TimeActivityConfigTbl = t);
        Load<TipsDataTbl>(t => TipsDataTbl = t);
        Load<TitlecfgTbl>(t => TitlecfgTbl = t);
        Load<TransferTbl>(t => TransferTbl = t);
        Load<VipDataTbl>(t => VipDataTbl = t);
        Load<VipSpeakercfgTbl>(t => VipSpeakercfgTbl = t);
        Load<WingAttrsDataTbl>(t => WingAttrsDataTbl = t);
        Load<WingcfgTbl>(t => WingcfgTbl = t);
        Load<WingFashionDataTbl>(t => WingFashionDataTbl = t);
        Load<WordsDataTbl>(t => WordsDataTbl = t);
        // Called only once all the GetDataAsync requests above have been registered.
        ManagerTemplate<DataManager>.instance.startLoadConfigDataAsync();
    }

    /// <summary>
    /// T must derive from UnityEngine.Object. typeof(T).Name is the bare class name, without
    /// namespace or generic arguments, and it is the key handed to DataManager, so the class name
    /// must match the asset's name.
    /// </summary>
    private static void Load<T>(System.Action<T> set) where T : UnityEngine.Object
    {
        // The cast (T)o throws InvalidCastException when DataManager hands back an object of
        // another type under that name; a null o is stored as null.
        ManagerTemplate<DataManager>.instance.GetDataAsync(typeof(T).Name, o => set((T)o));
    }
}
