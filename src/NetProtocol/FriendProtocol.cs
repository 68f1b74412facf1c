/*
 * Friend-system messages: friend lists and search, adding and removing friends, login and logout
 * notices, position tracking, and the wishing and blessing exchange. FriendInfo is the shared
 * record reused by the find, update, recommend, select and login-notice messages. Player ids are
 * long throughout, while levels and counts are short and flags are byte. Array and string fields
 * are null until assigned.
 */
namespace NetProtocol {
	public class FriendInfo {
         public long	id;
         public short      lv;
         public byte       sex;
         public short       career;
         public byte       group_type;
         public byte       status;
         /// <summary>
         /// One field serves two purposes depending on the message it arrives in, so a reader must
         /// know whether it came from a recommendation before reading it.
         /// </summary>
         public short        log;//推荐好友时，log用于区间最大值
         public int        power;
         public byte      blessing_status;//0表示正常；1不可送
	 public short	  vip;
         public byte       card_status;
         public string     icon_url;
         public string	   guild_name;
	 public string	   name;
	}

	public class  FriendAddStatus {
		public byte		status;
		public string		name;
	}

	public class BlessingInfo {
                public long     player_id;
                public short        wishing_id;
                public short        current_times;//祝福次数
                public short        max_times;/*最大祝福次数: 0won't*/
		public string nickname;
        }

	public class FriendAddReq {
		 /// <summary>
		 /// Several players can be requested at once; FriendAddResp answers with an array of
		 /// FriendAddStatus, each holding a name and a status byte.
		 /// </summary>
		 public long[]		ids;
	 }

	 public class FriendAddResp {
		 public FriendAddStatus[]		friend_add_list;
	 }

	public class BlessingReq {
                public long     friend_player_id;
        }
	public class BlessingResp {
                public byte        result;//1：成功
                public short        blessing_times ;
                public short        max_blessing_times; /*最大祝福次数: 0won't*/
                /// <summary>
                /// Long ids, matching the player_id fields elsewhere in this file; the array is
                /// null until assigned.
                /// </summary>
                public long[]	blessed_ids;
        }
	public class BlessingListReq {
	}
	public class BlessingRefreshReq {
	}
	public class BlessingListResp {
                public BlessingInfo[]    blessing_info;
        }

        public class BlessingLog {//赐福日志
                public long     player_id;
                /// <summary>
                /// time is long here, while last_seek_blessing_time in WishingListResp is int, so
                /// the two cannot be compared without widening.
                /// </summary>
                public long    time;
		public string	player_name;
        }
        public class WishingListResp {
                public byte     is_seek_blessing;//0表示不能寻求祝福
                //用于寻求祝福条件界面控制
                public int      last_seek_blessing_time;//缓存时间
                public byte     refresh_free_times;/*0:refresh the wish without cost: 0表示要花费银币刷新*/
                public WishingInfo[]    wishing_info;
                public BlessingLog[]    blessing_log; // 赐福日志

        }
        public class WishingInfo {
                public short    wishing_id;
                public short    blessing_times;/*可祝福次数*/
                /*可寻求祝福次数0表示不可以寻求祝福*/
                public short    max_times;
                public byte    wishing_today;/*今日是否选择愿望*/
                public byte    reward_status;/*是否获取全部奖励: 0未达成;1已达成;2已领奖*/
        }
        public class WishingReq {
                /// <summary>
                /// A short, so the -1 random marker fits, and real ids must stay within 32767.
                /// </summary>
                public short    wishing_id;/*如果是随机的话wishing_id写为-1*/
        }

	public class WishingRewardReq {
	}
	public class WishingListReq {
	}
	public class FriendFindReq {
		 public string		name;
	 }

	 public class FriendFindResp {
		 public FriendInfo[]		friend_info;
	 }

	 public class FriendDelReq {
		 public long		id;
	 }

	 public class FriendDelResp {
		 public long		id;
		 public byte		status;
	 }

	 public class FriendAddFriendNoticeResp {
		 public long		id;
		 public byte		status; /*0:拒绝，1：同意*/
		 public string		name;
	 }
	public class FriendAddFoeResp {
		 public string		name;
	 }
	 
	 public class FriendListUpdateResp {
		 public FriendInfo[]		friend_info;
	 }
	public class SeekingBlessingsReq {
        }

        public class FriendRecommendReq {
        }
        public class FriendSelectReq {
        }

        public class FriendRecommendResp {
                public FriendInfo[]        friend_info;
        }
	public class FriendSelectResp {
                public FriendInfo[]        friend_info;
        }
        public class FriendUseTrackingReq {
                public long     id;
        }
        public class FriendTrackingTimeReq {
        }

        public class FriendTrackingTimeResp {
                public long    time;
        }
        public class FriendUseTrackingResp {
                public byte     status;
                /// <summary>
                /// The coordinates are bytes, so positions beyond 255 on either axis cannot be
                /// expressed.
                /// </summary>
                public byte     pos_x;
                public byte     pos_y;
		 public string		player_name;
		 public string		map_name;
        }
	public class FriendSynchronizationReq {
                /// <summary>
                /// Additions and removals travel together in one request, and either array may be
                /// null or empty.
                /// </summary>
                public long[]  add_list;
                public long[]  del_list;
        }
        public class FriendLoginNoticeResp {
                /// <summary>
                /// The login notice carries a full FriendInfo, while the logout notice below
                /// carries only the long id.
                /// </summary>
                public FriendInfo        friend_info;
        }
        public class FriendLogoutNoticeResp {
                public long      friend_id;
        }

	public class SeekingBlessingsResp {
                public long       player_id;
		 public string		player_name;
        }
}
