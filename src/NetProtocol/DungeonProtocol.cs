/*
 * Field-only message classes for dungeon entry, progress, rewards, and the layered and main-line
 * modes; none of them runs any logic. Empty classes carry no payload, so the class itself is the
 * whole request. Array and string fields stay null until assigned. The byte and short field types
 * bound their values: a layer above 255 cannot fit the byte layer fields, while the short ones
 * reach 32767.
 */
namespace NetProtocol {
	public class DungeonEnterReq {
		public int	dungeon_id;
		public short	dungeon_layer;
	}

	public class DungeonEnterResp {
		public int	dungeon_id;
		public short	dungeon_layer;
	}

	public class DungeonAccmplishedResp {
		 public int dungeon_id;
		 /// <summary>
		 /// Both fields are short, so time and star must stay within -32768 to 32767; a time of
		 /// 40000 would not fit.
		 /// </summary>
		 public short time;
		 public short star;
	}

	public class DungeonRewardResp {
		public short	time;
		public short	star;
		/// <summary>
		/// Currency and goods are separate arrays, and either may be null until assigned, so check
		/// both before use.
		/// </summary>
		public CursIndex[]	curs;
		public GoodsIndex[]	goods;
	}

	public class TeamBossGoods {
		public int 	id;
		public int	num;
		/// <summary>
		/// A byte flag rather than a bool; the type admits any value from 0 to 255, so nothing here
		/// limits it to 0 and 1.
		/// </summary>
		public byte	is_bind;
	}

	public class DungeonPickedReq {
	}

	public class DungeonPickedResp {
		public TeamBossGoods[]	goods;
	}

	public class DungeonRewardStatisticsResp {
		public byte		op;
		public TeamBossGoods[]	goods;
	}

	public class DungeonInfoReq {
	}

	public class DungeonInfoResp {
		public DungeonDetailInfo[] dungeon_detail_infos ;
	}

	public class DungeonLeaveReq {	
	}

	public class DungeonLeaveResp {
		public int	dungeon_id;
		public short	dungeon_layer;
	}

	public class DungeonStateTimeResp {
		public int	dungeon_id;
		public short	layer;
		public byte	state;
		/// <summary>
		/// An int, unlike the short time fields elsewhere in this file, so it can carry values
		/// beyond 32767.
		/// </summary>
		public int	finish_time;
	}

	public class DungeonProgressResp {
		public MonProgreeInfo[]	mon_progress_list;
	}

	public class DungeonChonglouLayerResp {
		public short	layer;
	}

	public class DungeonExtraDataResp {
		public short	extra_1;
		public short	extra_2;
	}

	public class DungeonWaveInfoResp {
		public short	cur;
		/// <summary>
		/// Both fields are short, and nothing in this class keeps cur at or below max.
		/// </summary>
		public short	max;
	}

	
	public class DungeonWhereIsMonReq {
	}

	public class DungeonWhereIsMonResp {
		public short	x;
		public short	y;
	}

	public class DungeonChonglouInfoResp {
		/// <summary>
		/// Same shape as DungeonChonglouLayerResp: a single short layer.
		/// </summary>
		public short	layer;  
	}

	public class DungeonMainLineLayerReq {
		public int	dungeon;
		public byte	layer;
	}

	public class DungeonMainLineLayerResp {
		public int     dungeon;
		public byte    layer;
		public byte    times;
		public byte    extra_times;
		public short	my_time;
		public short	today_time;
		public short	best_time;
		/// <summary>
		/// A reference field, so it is null until set, while the numeric fields above default to
		/// zero.
		/// </summary>
		public string	best_name;
	}

	public class DungeonTeamBossStateResp {
		public int	dungeon;
		public int	wave;
		public int	wave_count;
		/// <summary>
		/// All timing fields here are int, so they are not capped at 32767 like the short time
		/// fields in the other dungeon messages.
		/// </summary>
		public int	end_time;
		public int	wave_time;
		public int	next_wave_time;
	}	

	public class DungeonMainLineAwardReq {
		public short	chapter;
		public byte	type;
	}

	public class MainLineFirstPassResp {
		/// <summary>
		/// A raw byte array: each entry lies in 0 to 255, and the array may be null.
		/// </summary>
		public byte[] ids;
	}

	public class DungeonMainLineAwardResp {
		public byte	result;
	}

	public class DungeonFirstPassAwardReq {
		public int	dungeon;
		public short	layer;
	}

	public class DungeonFirstPassAwardResp {
		public FirstPassAwardState[]  dungeons;
	}

	public class DungeonChonglouResetReq {
	}
	
	public class DungeonChonglouOneKeyFinishReq {
	}
	
	public class DungeonChonglouOneKeyFinishFinishReq {
	}
	
	public class DungeonVipInfoReq {
	}

	public class DungeonVipInfoResp {
		public IdTimesKill[]	info;
	}

	public class DungeonSingleInfoReq {
	}
	
	public class DungeonSingleInfoResp {
		public IdTimesKill[]	info;
	}

	public class DungeonBossResetReq {
		public int	 dungeon;
	}

	public class DungeonChonglouStateResp {
		/// <summary>
		/// current and max are short, while the times counters are byte, so counters cap at 255 and
		/// layers at 32767.
		/// </summary>
		public short	current;     
		public byte	current_times;
		public short	max;         
		public byte	reset_times; 
		public byte	vip_reset_times; 
		public int      last_finish_time; // 上次压线
		public int	final_finish_time; // 最终压线时间
		public TypeNum[]	total_award; // 多余10层奖励合并
		public IndexTypeNum[]   layers_reward; // 下层有效。

	}

	public class DungeonGuildSingleStateResp {
		public short	used_times;
		public short	reset_times;
	}

	public class DungeonGuildSingleRewardReq {
		public int		dungeon_id;
	}

	public class ChonglouSkipLayersResp {
		public short		skip_from;
		public short		skip_to;
		public TypeNum[]	reward;
	}

	public class EnterNextChonglouReq {
	}

	public class DungeonBossTimesResp {
		public IdTimes[]	times;
	}
	
	public class TeamBossRank {
		public byte	rank;
		public short	num;
		public short	dead;
		public string	name;
	}

	public class DungeonTeamBossOverResp {
		public byte		result;
		public short	time;
		public byte	 	times; // 已进行次数
		public TeamBossBest	fastest;
		public TeamBossBest	most;
		public TeamBossRank[] rank; //自己的排名
	}

	public class NextWaveMonReq {
	}

	public class DungeonChonglouBuffReq {
		public byte type;// 0战力，1时间，2取消扫荡buf
	}

	public class DungeonChonglouBuffResp {
		public int time;
		public byte level;
		public int power;
	}

	public class DungeonChonglouNodeAcomplishedResp {
		public short layer;
	}

	public class DungeonChonglouVipAddResetTimesReq {
	}
	public class DungeonChonglouVipAddResetTimesResp {
		public byte res;
	}

	public class UndergroundPalaceReq {
	}

	public class DungeonGuildResetReq {
	}

	public class DungeonGuildResetResp {
		public byte	reset_times;
	}

	public class DungeonGuildSingleUnrewardResp {
		public int[]	dungeon_ids;
	}

	public class DungeonMainLineOneKeyReq {
		public int	dungeon;
		public byte	layer;
		/// <summary>
		/// A short count of repeats. DungeonMainLineOneKeyResp below has dungeon, layer and an
		/// awards array, but no times field.
		/// </summary>
		public short	times;
	}

	public class DungeonMainLineOneKeyResp {
		public int	dungeon;
		public byte	layer;
		public MainLineAward[]	awards;
	}

	public class DungeonMainLineResetReq {
		public int	dungeon;
	}

	public class DungeonMainLineTransferBossReq {
		public short	chapter;
	}

	public class DungeonMainLineTransferReq {
		public short	chapter;
		public short	line;
	}

	public class DungeonMainLineInfoResp {
		public DungeonLayer[]	dungeon_info;
		public IdLayerTimes[]	daily_times;
		public IdResetTimes[]	reset_times;
	}
}
