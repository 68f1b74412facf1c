using System.Collections.Generic;
using Config;

/// <summary>
/// The config-table hub. init() reads every table of the TBL bundle through DataManager
/// (each table is a ScriptableObject asset named after its type) and keeps it for the
/// managers and views that read it through getInstance().
/// </summary>
public class ConfigDataManage
{
    private static ConfigDataManage _instance;

    public static ConfigDataManage getInstance()
    {
        if (_instance == null) _instance = new ConfigDataManage();
        return _instance;
    }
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
    public GuildRedEnvolopeDataTbl DataGuildRedEnvolopeDataTbl { get; private set; }
    public GuildSkillDataTbl DataGuildSkillTbl { get; private set; }
    public DataGuildTreeFruitNumMaxTbl DataGuildTreeFruitNumMaxTbl { get; private set; }
    public DataGuildTreeFruitTbl DataGuildTreeFruitTbl { get; private set; }
    public DataGuildTreeLevelTbl DataGuildTreeLevelTbl { get; private set; }
    public DataGuildTreeTbl DataGuildTreeTbl { get; private set; }
    public DataGuildTreeWeekRewardTbl DataGuildTreeWeekRewardTbl { get; private set; }
    public DataInnerTbl DataInnerTbl { get; private set; }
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
    public LuckDrawActivityConfigTbl LuckDrawActivityTbl { get; private set; }
    public LuckyBaseConfigTplTbl LuckyBaseConfigTplTbl { get; private set; }
    public LuckyConfigTbl LuckyConfigTbl { get; private set; }
    public LvextendcellcfgTbl LvextendcellcfgTbl { get; private set; }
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
        get { return DataConstantTbl != null && DataConstantTbl.data != null && DataConstantTbl.data.Count > 0 ? DataConstantTbl.data[0] : null; }
    }

    public void init()
    {
        AcitivityConditionConfigTbl = Load<AcitivityConditionConfigTbl>();
        ActiveSceneTimeTbl = Load<ActiveSceneTimeTbl>();
        ActivitycfgTbl = Load<ActivitycfgTbl>();
        ActivitycomposecfgTbl = Load<ActivitycomposecfgTbl>();
        ActivityPostLabelConfigTbl = Load<ActivityPostLabelConfigTbl>();
        ActivityUpdatedLabelConfigTbl = Load<ActivityUpdatedLabelConfigTbl>();
        ActivityWelfareConfigTbl = Load<ActivityWelfareConfigTbl>();
        AutoAtkSkillCfgTbl = Load<AutoAtkSkillCfgTbl>();
        BilibiliPosConfigTbl = Load<BilibiliPosConfigTbl>();
        BlessingConfigTbl = Load<BlessingConfigTbl>();
        BossHomeDataTbl = Load<BossHomeDataTbl>();
        BossSearchDataTbl = Load<BossSearchDataTbl>();
        BreakEggDataTbl = Load<BreakEggDataTbl>();
        BuffcfgTbl = Load<BuffcfgTbl>();
        BuyStaDataTbl = Load<BuyStaDataTbl>();
        CardConfigTbl = Load<CardConfigTbl>();
        CellbuycfgTbl = Load<CellbuycfgTbl>();
        CfgadventureTbl = Load<CfgadventureTbl>();
        CfgEquipSuitDataTbl = Load<CfgEquipSuitDataTbl>();
        CfgGemstoneCellMosaicTbl = Load<CfgGemstoneCellMosaicTbl>();
        CfgGemstoneColumnTbl = Load<CfgGemstoneColumnTbl>();
        CfgLoadingHintTbl = Load<CfgLoadingHintTbl>();
        CfgNewStrengthenTbl = Load<NewStrengthenTbl>();
        CfgSceneFuncTbl = Load<CfgSceneFuncTbl>();
        CfgStoneSuitTbl = Load<CfgStoneSuitTbl>();
        ChonglouBuffDataTbl = Load<ChonglouBuffDataTbl>();
        ClashChallengeRewardDataTbl = Load<ClashChallengeRewardDataTbl>();
        ClashcountcfgTbl = Load<ClashcountcfgTbl>();
        ClashrewardcfgTbl = Load<ClashrewardcfgTbl>();
        CollectDataTbl = Load<CollectDataTbl>();
        ComposecfgTbl = Load<ComposecfgTbl>();
        ConfigEquipInsureTbl = Load<ConfigEquipInsureTbl>();
        ConfigEquipRepurchaseTbl = Load<ConfigEquipRepurchaseTbl>();
        ContinueRechargeRewardConfigTbl = Load<ContinueRechargeRewardConfigTbl>();
        CrossServiceBattleConfigTbl = Load<CrossServiceBattleConfigTbl>();
        DailyRedPointTbl = Load<DailyRedPointTbl>();
        DailyTaskConfigDataTbl = Load<DailyTaskConfigDataTbl>();
        DailyTaskStarDataTbl = Load<DailyTaskStarDataTbl>();
        DataAchievementSubtypeInfoTbl = Load<DataAchievementSubtypeInfoTbl>();
        DataAchievementTbl = Load<DataAchievementTbl>();
        DataAchievementTypeInfoTbl = Load<DataAchievementTypeInfoTbl>();
        DataActiveGodWeaponCfgTbl = Load<DataActiveGodWeaponCfgTbl>();
        DataAuctionTbl = Load<DataAuctionTbl>();
        DataCareerTbl = Load<DataCareerTbl>();
        DataConstantTbl = Load<DataConstantTbl>();
        DataCurrencyToGoodsTbl = Load<DataCurrencyToGoodsTbl>();
        DataDailyActivityTbl = Load<DataDailyActivityTbl>();
        DataDailyEscortTbl = Load<DataDailyEscortTbl>();
        DataDailyOfferRewardTbl = Load<DataDailyOfferRewardTbl>();
        DataDailyOfferTaskTbl = Load<DataDailyOfferTaskTbl>();
        DataDukeSkillTbl = Load<DataDukeSkillTbl>();
        DataDukeTbl = Load<DataDukeTbl>();
        DataExhangePeopleBuyTbl = Load<DataExhangePeopleBuyTbl>();
        DataFashionTbl = Load<DataFashionTbl>();
        DataFindTreasureTbl = Load<DataFindTreasureTbl>();
        DataFuwenTbl = Load<DataFuwenTbl>();
        DataGodEquipTbl = Load<DataGodEquipTbl>();
        DataGoldenGetDescTbl = Load<DataGoldenGetDescTbl>();
        DataGroupSkillDetailTbl = Load<DataGroupSkillDetailTbl>();
        DataGrowFundRewardTbl = Load<DataGrowFundRewardTbl>();
        DataGrowFundTbl = Load<DataGrowFundTbl>();
        DataGuildActivityTbl = Load<DataGuildActivityTbl>();
        DataGuildPresentTbl = Load<DataGuildPresentTbl>();
        DataGuildRedEnvolopeDataTbl = Load<GuildRedEnvolopeDataTbl>();
        DataGuildSkillTbl = Load<GuildSkillDataTbl>();
        DataGuildTreeFruitNumMaxTbl = Load<DataGuildTreeFruitNumMaxTbl>();
        DataGuildTreeFruitTbl = Load<DataGuildTreeFruitTbl>();
        DataGuildTreeLevelTbl = Load<DataGuildTreeLevelTbl>();
        DataGuildTreeTbl = Load<DataGuildTreeTbl>();
        DataGuildTreeWeekRewardTbl = Load<DataGuildTreeWeekRewardTbl>();
        DataInnerTbl = Load<DataInnerTbl>();
        DataLevelBuyTbl = Load<LvBuyDataTbl>();
        DataLoginActivityRewardTbl = Load<DataLoginActivityRewardTbl>();
        DataLoginActivityTbl = Load<DataLoginActivityTbl>();
        DataLoginSevenTbl = Load<DataLoginSevenTbl>();
        DataMountSkillTbl = Load<DataMountSkillTbl>();
        DataNewShopGoodsTbl = Load<DataNewShopGoodsTbl>();
        DataNewShopTbl = Load<DataNewShopTbl>();
        DataOneArmBanditExchangeTbl = Load<DataOneArmBanditExchangeTbl>();
        DataOneArmBanditTbl = Load<DataOneArmBanditTbl>();
        DataPeopleBuyTbl = Load<DataPeopleBuyTbl>();
        DataPkKingRewardTbl = Load<DataPkKingRewardTbl>();
        DataPkKingTbl = Load<DataPkKingTbl>();
        DataPlayerCardChapterTbl = Load<DataPlayerCardChapterTbl>();
        DataPlayerCardCombinationTbl = Load<DataPlayerCardCombinationTbl>();
        DataPlayerCardCostTbl = Load<DataPlayerCardCostTbl>();
        DataPlayerCardTbl = Load<DataPlayerCardTbl>();
        DataPraticeGodWeaponCfgTbl = Load<DataPraticeGodWeaponCfgTbl>();
        DataRefreshGodWeaponCfgTbl = Load<DataRefreshGodWeaponCfgTbl>();
        DataReplaceTbl = Load<DataReplaceTbl>();
        DataSceneCollectRefreshTbl = Load<DataSceneCollectRefreshTbl>();
        DataSingleEscortTbl = Load<DataSingleEscortTbl>();
        DataStrengthenExtendTbl = Load<DataStrengthenExtendTbl>();
        DataStrengthenLvRatioTbl = Load<DataStrengthenLvRatioTbl>();
        DataStrenSuitTbl = Load<DataStrenSuitTbl>();
        DataTreasureTbl = Load<DataTreasureTbl>();
        DataUndergroundPalaceTbl = Load<DataUndergroundPalaceTbl>();
        DataWheelGoldTbl = Load<WheelGoldDataTbl>();
        DataWheelLuckyTbl = Load<DataWheelLuckyTbl>();
        DataWorldBossDamageAwardTbl = Load<DataWorldBossDamageAwardTbl>();
        DataWorldBossPanelInfoTbl = Load<DataWorldBossPanelInfoTbl>();
        DungeonBossBuyDataTbl = Load<DungeonBossBuyDataTbl>();
        DungeonChallengecfgTbl = Load<DungeonChallengecfgTbl>();
        DungeonGuildDungeonDataTbl = Load<DungeonGuildDungeonDataTbl>();
        DungeonTbl = Load<DungeonTbl>();
        EnergyBuyDataTbl = Load<EnergyBuyDataTbl>();
        FeedbackControlCfgTbl = Load<FeedbackControlCfgTbl>();
        FeedbackRewardCfgTbl = Load<FeedbackRewardCfgTbl>();
        FindBackConfigDataTbl = Load<FindBackConfigDataTbl>();
        FriendInviteConfigTbl = Load<FriendInviteConfigTbl>();
        FruitAttrGoodsDataTbl = Load<FruitAttrGoodsDataTbl>();
        FruitLimitDataTbl = Load<FruitLimitDataTbl>();
        FuncCfgTbl = Load<FuncCfgTbl>();
        FuncIndexCfgTbl = Load<FuncIndexCfgTbl>();
        FunctionIndroductionTbl = Load<FunctionIndroductionTbl>();
        FunctionOpenAfterConfigTbl = Load<FunctionOpenAfterConfigTbl>();
        FunctionOpenCfgTbl = Load<FunctionOpenCfgTbl>();
        GemstoneActivityCfgTbl = Load<GemstoneActivityCfgTbl>();
        GiftDataTbl = Load<FirstRechargeGiftDataTbl>();
        GoodscfgTbl = Load<GoodscfgTbl>();
        GradualecfgTbl = Load<GradualecfgTbl>();
        GrowGiftDataTbl = Load<GrowGiftDataTbl>();
        GuideInfoTbl = Load<GuideInfoTbl>();
        GuildAreaInfoTbl = Load<GuildAreaInfoTbl>();
        GuildDonateTbl = Load<GuildDonateTbl>();
        GuildDungeonDataTbl = Load<GuildDungeonDataTbl>();
        GuildLogConfigTbl = Load<GuildLogConfigTbl>();
        GuildShopDataTbl = Load<GuildShopDataTbl>();
        GuildUpgradeInfoTbl = Load<GuildUpgradeInfoTbl>();
        InnerExchangeDataTbl = Load<InnerExchangeDataTbl>();
        KillBossActivityCfgTbl = Load<KillBossActivityCfgTbl>();
        KillSpecialBossActivityCfgTbl = Load<KillSpecialBossActivityCfgTbl>();
        KillSpecialBossRewardCfgTbl = Load<KillSpecialBossRewardCfgTbl>();
        LivenessConfigTbl = Load<LivenessConfigTbl>();
        LoginRewardConfigTbl = Load<LoginRewardConfigTbl>();
        LuckDrawActivityTbl = Load<LuckDrawActivityConfigTbl>();
        LuckyBaseConfigTplTbl = Load<LuckyBaseConfigTplTbl>();
        LuckyConfigTbl = Load<LuckyConfigTbl>();
        LvextendcellcfgTbl = Load<LvextendcellcfgTbl>();
        MapMaskInfoTpl = Load<MapMaskInfoTpl>();
        MapResourceInfoTbl = Load<MapResourceInfoTbl>();
        MaterialOutPutWayCfgTbl = Load<MaterialOutPutWayCfgTbl>();
        MedalUpgradeTbl = Load<MedalUpgradeTbl>();
        MergeExpDataTbl = Load<MergeExpDataTbl>();
        MergeExpRateDataTbl = Load<MergeExpRateDataTbl>();
        MonDataTbl = Load<MonDataTbl>();
        MountActivityCfgTbl = Load<MountActivityCfgTbl>();
        MountAttrsDataTbl = Load<MountAttrsDataTbl>();
        MountcfgTbl = Load<MountcfgTbl>();
        MountEquipExtraAttrsDataTbl = Load<MountEquipExtraAttrsDataTbl>();
        MountFashionDataTbl = Load<MountFashionDataTbl>();
        MountPracticeDataTbl = Load<MountPracticeDataTbl>();
        MountsoulcfgTbl = Load<MountsoulcfgTbl>();
        MyPowerFDataTbl = Load<MyPowerFDataTbl>();
        NewRechargeConsumeActivityConfigTbl = Load<NewRechargeConsumeActivityConfigTbl>();
        NpcFunTbl = Load<NpcFunTbl>();
        NpcShopTbl = Load<NpcShopTbl>();
        NpcTbl = Load<NpcTbl>();
        NpcTransferTbl = Load<NpcTransferTbl>();
        OnlineAwardCfgTbl = Load<OnlineAwardCfgTbl>();
        OpenServerActivityConfigTbl = Load<OpenServerActivityConfigTbl>();
        OpenServerActivityRewardConfigTbl = Load<OpenServerActivityRewardConfigTbl>();
        OpenServerInvestConfigTbl = Load<OpenServerInvestConfigTbl>();
        OperateActivityConfigTbl = Load<OperateActivityConfigTbl>();
        OperateActivityRewardConfigTbl = Load<OperateActivityRewardConfigTbl>();
        PetDataTbl = Load<PetDataTbl>();
        PlayerlvcfgTbl = Load<PlayerlvcfgTbl>();
        PostContentIdConfigTbl = Load<PostContentIdConfigTbl>();
        PowercfgTbl = Load<PowercfgTbl>();
        RandomEventContentTbl = Load<RandomEventContentTbl>();
        RechargeConsumeActivityConfigTbl = Load<RechargeConsumeActivityConfigTbl>();
        RechargeConsumeActivityRewardConfigTbl = Load<RechargeConsumeActivityRewardConfigTbl>();
        RechargeDataTbl = Load<RechargeDataTbl>();
        RenameDataTbl = Load<RenameDataTbl>();
        ResolvecfgTbl = Load<ResolvecfgTbl>();
        SceneChestInfoTbl = Load<SceneChestInfoTbl>();
        SceneTbl = Load<SceneTbl>();
        SecretaryDataTbl = Load<SecretaryDataTbl>();
        SkillcfgTbl = Load<SkillcfgTbl>();
        SkillupcfgTbl = Load<SkillupcfgTbl>();
        SpecialEffectChangeDataTbl = Load<SpecialEffectChangeDataTbl>();
        SpecialEffectDataTbl = Load<SpecialEffectDataTbl>();
        SpiritCostDataTbl = Load<SpiritCostDataTbl>();
        SpiritDataTbl = Load<SpiritDataTbl>();
        StoneUpdateCfgTbl = Load<StoneUpdateCfgTbl>();
        StoneUpdateRatioCfgTbl = Load<StoneUpdateRatioCfgTbl>();
        StrengthenRatioTbl = Load<StrengthenRatioTbl>();
        StrengthenTbl = Load<StrengthenTbl>();
        StrenLvLimitDataTbl = Load<StrenLvLimitDataTbl>();
        SubTypeuiCfgTbl = Load<SubTypeuiCfgTbl>();
        TaskcfgTbl = Load<TaskcfgTbl>();
        TaskTalkTbl = Load<TaskTalkTbl>();
        TeamBossDataTbl = Load<TeamBossDataTbl>();
        TimeActiivtyRewardConfigTbl = Load<TimeActiivtyRewardConfigTbl>();
        TimeActivityConfigTbl = Load<TimeActivityConfigTbl>();
        TipsDataTbl = Load<TipsDataTbl>();
        TitlecfgTbl = Load<TitlecfgTbl>();
        TransferTbl = Load<TransferTbl>();
        VipDataTbl = Load<VipDataTbl>();
        VipSpeakercfgTbl = Load<VipSpeakercfgTbl>();
        WingAttrsDataTbl = Load<WingAttrsDataTbl>();
        WingcfgTbl = Load<WingcfgTbl>();
        WingFashionDataTbl = Load<WingFashionDataTbl>();
        WordsDataTbl = Load<WordsDataTbl>();
    }

    private static T Load<T>() where T : UnityEngine.Object
    {
        return ManagerTemplate<DataManager>.instance.getDataSync<T>(typeof(T).Name);
    }
}
