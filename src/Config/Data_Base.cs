/*
 * Declares ScriptableObject table assets, each holding a single public data list of rows, plus
 * [System.Serializable] row and value classes that Unity can store inside those assets. None of
 * these types has methods or shared state, so callers read the lists and fields directly. Several
 * rows nest lists of other serializable types, so a whole nested structure is saved as part of the
 * asset that owns it. Nothing here validates values, which means an empty list, a null reference
 * or a zero number is kept exactly as it was serialized.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	/// <summary>
	/// Despite its name, this holds one cur/num pair, not a list.
	/// </summary>
	[System.Serializable]
	public class CurList
	{
		public string cur ;
		public int num ;
		
	}
	[System.Serializable]
	public class DailyTaskConfigData
	{
		public List<CurNum> refreshCost ;
		public List<RateCost> multiRewardCost ;
		public List<CurNum> oneKeyCost ;
		/// <summary>
		/// Both chance settings stay raw strings; this class does no parsing.
		/// </summary>
		public string starInitChance ;
		public string starRefreshChance ;
		public int maxTimes ;
		public int maxStar ;
		
	}
	/// <summary>
	/// Unity saves a table's list only if its element type is serializable.
	/// </summary>
	public class DataDailyOfferRewardTbl : ScriptableObject 
	{
		public List<CfgDailyOfferReward> data;
	}
	public class DataDailyOfferTaskTbl : ScriptableObject 
	{
		public List<CfgDailyOffer> data;
	}
	public class DataAchievementSubtypeInfoTbl : ScriptableObject 
	{
		public List<CfgAchievementSubtypeInfo> data;
	}
	public class DataAchievementTbl : ScriptableObject 
	{
		public List<CfgAchievement> data;
	}
	public class DataAchievementTypeInfoTbl : ScriptableObject 
	{
		public List<CfgAchievementTypeInfo> data;
	}
	[System.Serializable]
	public class DamageRewardInfo
	{
		public int damage ;
		public List<RewardInfo> rewardInfo ;
		
	}
	public class DataDailyEscortTbl : ScriptableObject 
	{
		public List<CfgDailyEscort> data;
	}
	public class DataCareerTbl : ScriptableObject 
	{
		public List<CfgCareer> data;
	}
	public class DataDailyActivityTbl : ScriptableObject 
	{
		public List<CfgDailyActivity> data;
	}
	[System.Serializable]
	public class Cost
	{
		public int goodsId ;
		public int num ;
		
	}
	[System.Serializable]
	public class CriWeight
	{
		public int cri ;
		public int wight ;
		
	}
	public class DataDukeSkillTbl : ScriptableObject 
	{
		public List<CfgDukeSkill> data;
	}
	public class DataDukeTbl : ScriptableObject 
	{
		public List<CfgDuke> data;
	}
	[System.Serializable]
	public class CursNum
	{
		public string curs ;
		public int num ;
		
	}
	public class DataFindTreasureTbl : ScriptableObject 
	{
		public List<CfgFindTreasure> data;
	}
	public class DataFuwenModTbl : ScriptableObject 
	{
		public List<FuwenModCfg> data;
	}
	public class DataFuwenTbl : ScriptableObject 
	{
		public List<FuwenCfg> data;
	}
	public class DataActivityFundBuyTbl : ScriptableObject 
	{
		public List<CfgActivityFundBuy> data;
	}
	/// <summary>
	/// Global settings kept as fields of one class; because the table stores them as a list, an
	/// empty list leaves nothing to read.
	/// </summary>
	[System.Serializable]
	public class DataConstant
	{
		public string test1 ;
		public int test2 ;
		public TypeNum gambleCost ;
		public List<XY> campBattleBlock ;
		public int transactionLvLimit ;
		public int wingOneKeyMaxTimes ;
		public int mountOneKeyMaxTimes ;
		public int playerCardOneCost ;
		public int panelDisppealTime ;
		public List<string> flyKicksVipAndCd ;
		public List<int> canFlySceneId ;
		public int teamWorldInviteCost ;
		public List<AutoResolveCond> dungeonOnekeyAutoResolveCond ;
		public MinMax autoWearCond ;
		public int inGuildInterval ;
		public int smallHintPanelCd ;
		public int powerHintCd ;
		/// <summary>
		/// These on/off-style settings are plain ints, so any meaning of zero or nonzero comes from
		/// their readers.
		/// </summary>
		public int isReplaceCost ;
		public int guildDonateIsOpen ;
		public int guildDonateCanAccepetBindGoods ;
		public List<int> expBuffScenes ;
		public int clashTimes ;
		public int ArbitraryRecharge ;
		public int preOpenFunctionLv ;
		public List<GoodsCurrency> dungeonBossSweepCost ;
		public int globalDataInnerExchangeTimes ;
		public List<int> autoUseHpIds ;
		
	}
	public class DataConstantTbl : ScriptableObject 
	{
		public List<DataConstant> data;
	}
	[System.Serializable]
	public class DailyRedPoint
	{
		public string id ;
		public int index ;
		public int isEffective ;
		public int openIndex ;
		
	}
	/// <summary>
	/// Same table shape as the others, despite lacking the Data prefix.
	/// </summary>
	public class DailyRedPointTbl : ScriptableObject 
	{
		public List<DailyRedPoint> data;
	}
}
