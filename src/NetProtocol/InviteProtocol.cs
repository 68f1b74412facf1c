/*
 * Invite messages: list invitable friends, submit an inviter id, read invite info, and list or
 * claim invite rewards. The invite count and names in InviteInfoResp are strings, while reward
 * progress uses short process and total fields.
 */
namespace NetProtocol {
	public class InviteListReq {
	}
	public class InviteListResp {
		public FriendInfo[] friend_info; //无等级信息
	}

        public class InviteSubmitReq {
                public long    invite_id;
        }

	public class InviteInfoReq {
	}
	public class InviteInfoResp {
                public string   invite_num;//邀请人数
                public string   friend_invite;/*好友邀请奖励描述*/
		public string	friend_name; // 邀请人姓名
        }

	public class InviteRewardReq {
	}
	public class InviteRewardDataInfo {
                public short          id;
                public short	       type;/*0服务器没有配置好奖励*/
                public short	       process;
                public short	       total;
                public byte	       status; /*0进行中；1已完成*/
		/// <summary>
		/// An array of invited player ids that is null until assigned.
		/// </summary>
		public long[] friend_ids; /*邀请的人的id*/
        }
	public class GetInviteRewardReq {
                public long     reward_id;
        }
        public class InviteRewardResp {
               public InviteRewardDataInfo[]      reward_list;
        }

}
