/*
 * Message classes for team-boss and dungeon-boss exchanges that hold public fields only. Array
 * fields start as null, so check them before iterating.
 */
namespace NetProtocol {
	public class TeamBossDamageResp {
		public IdDamage[] damage;
	}

	public class DungeonTeamBossRewardReq {
		public byte	selected;
	}

	public class DungeonTeamBossRewardResp {
		/// <summary>
		/// A byte, so the remaining count ranges from 0 to 255.
		/// </summary>
		public byte	rest_times;
		public byte	selected;
		public TeamBossGoods[] rewards;
	}

	public class DungeonTeamBossKillRankResp {
		public TeamBossRank[] rank;
	}

	public class DungeonBossBuyReq {
		public int dungeon_id;
	}

	public class DungeonBossBuyResp {
		public int dungeon_id;
	}

	public class DungeonBossOneKeyReq {
		public int	 dungeon_id;
		public int	 layer;
	}
	public class DungeonBossOneKeyResp {
		public TeamBossGoods[]  goods;
	}
}
