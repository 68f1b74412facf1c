/*
 * Adventure messages for activating and querying adventures, buying energy, inviting others and
 * answering invites, per-player damage info, rewards, and entering another player's adventure. An
 * invite pairs an int adventure_id with a long owner_id, and the response request sends both back.
 */
namespace NetProtocol {
        public class ActiveAdventureReq
        {

        }

        public class AdventureActiveResp
        {
            public string boss_name;
        }
        public class AdventureQueryAllReq{

        }
        public class AdventureQueryAllResp{
        /// <summary>
        /// The used and maximum counts are bytes, so each stays within 0 to 255.
        /// </summary>
        public byte activated_times;
        public byte max_activated_times;
        public byte join_reward_times;
        public byte max_join_reward_times;
        public long[] challenged_ids;
        public AdventureInfo[] adventure_list; 
        }
        public class AdventureBuyEnergyReq {
        public short type; //0,1 猎魂，2,3宠物
        public short num;
        }
        public class AdventureBuyEnergyResp{
        //0体力不是0 free
        //1体力不足
        //2vip等级不足
        //3元宝不足
        public short result;

        }
        public class DungeonAdventureInviteReq {

        }

        public class DungeonAdventureInviteResp {
        public int adventure_id;
        public int cfg_id;
        public long owner_id;
        public string player_name;
        }

        public class DungeonAdventureResponseReq {
        public int adventure_id;
        public long owner_id;
        }

        public class DungeonAdventureInfoResp {
        //按人发
        public int cur_damage;
        public int damage;
        public byte is_invite;
	public string find_name;
        }
        public class DungeonAdventureRewardReq {
        public int adventure_id;
        }

        public class EnterAdventureReq {
        public long player_id;
        /// <summary>
        /// adven_id is long, while adventure_id elsewhere in this file is int.
        /// </summary>
        public long adven_id;
        }
}
