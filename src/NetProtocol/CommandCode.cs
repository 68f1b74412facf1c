/*
 * Defines the numeric codes that tag each network message, grouped by game module into numeric
 * bands: 10000s for account and server lists, 11000s cross-server mining, 12000s map, 13000s
 * player, 14000s skills, 15000s goods, 16000s friends, up to 40000s guild, 41000s trade and
 * auction, 42000s to 46000s tasks, mail, rankings and mall, and 61000s chat. A request and its
 * response usually carry the same number. The _REQ or _RESP suffix then records the direction, and
 * the value alone does not. Every member is an int constant, so referencing code gets the values
 * inlined at compile time and can use them as switch case labels.
 */
namespace NetProtocol
{
	/// <summary>
	/// Holds only public const fields and no instance state, so members are read as
	/// CommandCode.NAME. A C# switch rejects two case labels with the same constant value. A
	/// request constant and a response constant that share a number, such as ACCOUNT_LOGIN_REQ and
	/// ACCOUNT_LOGIN_RESP at 10000, therefore cannot both be case labels in one switch. Received
	/// and sent codes have to be matched in separate places. Because consts are inlined, changing a
	/// value here takes effect in other assemblies only after they are recompiled.
	/// </summary>
	public class CommandCode {
		//登录API
		public const int ACCOUNT_LOGIN_REQ = 10000; //登录请求
		/// <summary>
		/// No response constant in this class uses 10001, so creating a role has no reply code of
		/// its own here. The same holds for the quick enter request at 10005 below.
		/// </summary>
		public const int ACCOUNT_CREATE_ROLE_REQ = 10001; //创角请求
		public const int RANDOM_NAME_REQ = 10002; //随机名字请求
		public const int ACCOUNT_ENTER_REQ = 10004; //直接进入游戏
		public const int ACCOUNT_QUICK_ENTER_REQ = 10005; //快速进入游戏
		/// <summary>
		/// The heartbeat keeps the same-number pairing: HEART_BEAT_REQ and HEART_BEAT_RESP are both
		/// 10006, so a received 10006 is the reply to a sent 10006.
		/// </summary>
		public const int HEART_BEAT_REQ = 10006; //心跳请求
		public const int CHANGE_ROLE_REQ = 10007; //角色切换请求
		/// <summary>
		/// The PING and CENTER_ACCOUNT codes also pair by number with their responses further down,
		/// at 10010, 10011 and 10012.
		/// </summary>
		public const int PING_REQ = 10010; //测试网络
		//通行证模式下使用的账号，密码注册和登陆
		public const int CENTER_ACCOUNT_LOGIN_REQ = 10011;    		//登录
        public const int CENTER_ACCOUNT_REGISTER_REQ = 10012;   	//注册
		public const int PLATFORM_GREETING_REQ = 10013; //平台登陆 问候消息
		/// <summary>
		/// The three server list variants are 10030, 10031 and 10032. Each has a response constant
		/// with the same value, declared in the response block below.
		/// </summary>
		public const int SERVER_LIST_REQ = 10030; //不分页服务器列表
		public const int PAGE_SERVER_LIST_REQ = 10031; //分页服务器列表
		public const int AREA_SERVER_LIST_REQ = 10032; //分页服务器列表
		
		/// <summary>
		/// The response block starts here and reuses the request numbers where an operation has
		/// both directions. For example, ACCOUNT_ENTER_REQ and ACCOUNT_ENTER_RESP are both 10004.
		/// </summary>
		public const int ACCOUNT_LOGIN_RESP = 10000; //登录响应
		public const int RANDOM_NAME_RESP = 10002; //随机角色名响应
		public const int ACCOUNT_ENTER_RESP = 10004; //进入游戏响应
		public const int HEART_BEAT_RESP = 10006; //心跳响应
		public const int CHANGE_ROLE_RESP = 10007; //角色切换响应
		public const int PING_RESP = 10010; //测试网络
		
		//通行证模式下使用的账号，密码注册和登陆
		public const int CENTER_ACCOUNT_LOGIN_RESP = 10011;    //登录
		public const int CENTER_ACCOUNT_REGISTER_RESP = 10012;    //注册
		public const int PLATFORM_GREETING_RESP = 10013; //平台登陆 问候消息
		/// <summary>
		/// Logout at 10020 and the server-side disconnect at 10021 have no request constant with
		/// the same number. They are the response-side codes of this band that nothing in the
		/// request block mirrors.
		/// </summary>
		public const int ACCOUNT_LOGOUT_RESP = 10020; //账号登出
		public const int SERVER_TIMEOUT_RESP = 10021; //服务端断开请求
		public const int SERVER_LIST_RESP = 10030; //不分页服务器列表
		public const int PAGE_SERVER_LIST_RESP = 10031; //分页服务器列表
		public const int AREA_SERVER_LIST_RESP = 10032; //分页服务器列表
		
		//跨服找矿API
		public const int CROSS_FIGHT_REGISTER_REQ = 11002; //报名
		public const int CROSS_FIGHT_ENTER_REQ = 11003; //进入跨服找矿活动场景（仅在“打开界面”的时候请求一次）
		public const int CROSS_FIGHT_QUIT_REQ = 11004; //退出跨服找矿活动场景
		public const int CROSS_FIGHT_MINE_HAND_REQ = 11008; //领取工会战团宝箱
		
		/// <summary>
		/// CROSS_FIGHT_STATE_RESP at 11000 is the lowest code in the band and has no request
		/// counterpart. The same goes for the register cooldown code at 11001.
		/// </summary>
		public const int CROSS_FIGHT_STATE_RESP = 11000; //返回工会战状态
		public const int CORSS_FIGHT_REGISTER_CD_RESP = 11001; //报名cd时间返回
		public const int CROSS_FIGHT_REGISTER_RESP = 11002; //报名成功
		public const int CROSS_FIGHT_SCENE_STATE_RESP = 11005; //同步跨服场景状态
		public const int CROSS_FIGHT_SCENE_HONOR_RESP = 11006; //同步跨服场景玩家荣誉
		public const int CROSS_FIGHT_MY_INFO_RESP = 11007; //同步玩家自己的远征信息
		public const int CROSS_FIGHT_RESULT_RESP = 11009; //活动  结果
		
		//地图API
		public const int MAP_VIEW_REQ = 12000; //查看对象信息
		public const int MAP_ENTER_REQ = 12001; //进入职业地图
		public const int MAP_PLAYER_MOVE_REQ = 12002; //人物走动
		public const int GOLDEN_MINE_ENTER_REQ = 12006;//进入现世战场
		public const int PK_MAP_ENTER_REQ = 12007; //进入皇城场景
		public const int SUPPORT_ALLY_REQ = 12014; //响应支援同盟怪
		public const int TEAM_DROP_RANDOM_REQ = 12016; //切换归属
		/// <summary>
		/// The pet walk request sits in the 12300 walk sub-range and shares 12303 with
		/// MAP_PET_WALK_RESP. The neighbouring codes 12301 and 12302 exist only as responses, for
		/// player and monster walking.
		/// </summary>
		public const int MAP_PET_WALK_REQ = 12303; //宠物走动
		/// <summary>
		/// The pickup request at 12105 shares its number with MAP_PICKUP_GOODS_RESP. It sits among
		/// the 12101 to 12106 sync responses, unlike most requests in this band, which are in the
		/// 12000s.
		/// </summary>
		public const int MAP_PICKUP_GOODS_REQ = 12105; //拾取掉落物

		/// <summary>
		/// MAP_NPC_TRANSFER_REQ and MAP_NPC_SYN_RESP are both 12501 even though their names differ.
		/// Pairing in this class goes by number, not by name, so a received 12501 is handled as the
		/// NPC sync code.
		/// </summary>
		public const int MAP_NPC_TRANSFER_REQ = 12501; //怪物传送员传送点击
		public const int GOTO_ATTACK_ON_MON_REQ = 12510; //自动寻找怪物进行攻击
		
		/// <summary>
		/// Both boss count queries pair by number: 12602 with MAP_BOSS_COUNT_RESP and 12607 with
		/// OUTDOOR_MAP_BOSS_COUNT_RESP.
		/// </summary>
		public const int MAP_BOSS_COUNT_REQ = 12602; //请求boss剩余刷新次数
		public const int OUTDOOR_MAP_BOSS_COUNT_REQ = 12607; //请求boss剩余刷新次数

		/// <summary>
		/// The mining requests 12701 and 12702 have matching responses. 12700, 12703 and 12704
		/// appear only as responses for chest info, chest disappearance and goods from opening.
		/// </summary>
		public const int MAP_CONTEND_CHEST_REQ = 12701; //采矿
		public const int MAP_CONTEND_CHEST_CANCEL_REQ = 12702; //取消采矿

		/// <summary>
		/// CHANGE_SCENE_REQ pairs with CHANGE_SCENE_RESP at 12802. LEAVE_SCENE_REQ at 12803 has no
		/// response constant, and 12801 is used only by WORLD_BOSS_OPEN_STATE_RESP.
		/// </summary>
		public const int CHANGE_SCENE_REQ = 12802; //切换地图场景
		public const int LEAVE_SCENE_REQ = 12803; //退出战场场景
		
		public const int MAP_COLLECT_REQ = 12901; //采集
		public const int MAP_COLLECT_CANCEL_REQ = 12902; //取消采集
		
		//世界BOSS模块
		public const int WORLD_BOSS_DAMA_REWARD_REQ = 12903; //野外boss奖励
		public const int WORLD_BOSS_DAMA_GET_REQ = 12904; //野外boss奖励 分配

		/// <summary>
		/// The map response list starts here. Numbers shared with the map requests above mean the
		/// same operation in the opposite direction.
		/// </summary>
		public const int MAP_VIEW_RESP = 12000; //查看对象信息
		public const int MAP_ENTER_RESP = 12001; //进入职业地图
		public const int MAP_PLAYER_MOVE_RESP = 12002; //人物走动
		/// <summary>
		/// No request constant uses 12003, 12004 or 12005. These three codes appear here only as
		/// responses.
		/// </summary>
		public const int MAP_PLAYER_CHANGE_SCENE_RESP = 12003; //人物切换场景
		public const int MAP_OBJ_REGAIN_HP_RESP = 12004; //对象恢复HP，MP
		public const int MAP_PLAYER_DIE_TIPS_RESP = 12005; //人物死亡提示
		public const int PK_SCENE_STAGE_RESP = 12008; //皇城场景阶段时间信息
		public const int PK_SCENE_REWARD_RESP = 12009; //皇城场景奖励信息
		public const int PK_SCENE_PLAYER_RESP = 12010; //皇城场景玩家列表
		public const int BOSS_HOME_STATE_RESP = 12011; //同步BOSS之家活动状态
		public const int ALLY_BE_UNDER_ATTACK_RESP = 12013; //同盟收数通知协议
		public const int TEAM_DROPS_RESP = 12015; //场景粉名归属变了的掉落物
		public const int PK_MAP_KICK_RESP = 12017; //提出皇城场景
		public const int PK_SCENE_MY_REWARD_RESP = 12018; //我的皇城荣誉奖励信息
		public const int MINE_LAST_REFRESH_RESP = 12019;//刷新分钟到达该点
		public const int PK_MAP_RANK_RESP = 12020;//倒计时发送积分排名
		public const int CROSS_FIGHT_RANK_RESP = 12021;//发送远征里榜信息
		/// <summary>
		/// 12101 to 12104 carry the sync codes for players, monsters, ground buffs and dropped
		/// goods. The existing comments give the trigger for each one.
		/// </summary>
		public const int MAP_PLAYER_SYN_RESP = 12101; //同步地图玩家信息（新增或状态发生变化时广播）
		public const int MAP_MONSTER_SYN_RESP = 12102; //同步地图怪物信息（新增或状态发生变化时广播）
		public const int MAP_SURFACE_BUFFER_RESP = 12103; //同步地图地面BUFF（加入地图是全部同步，其他时期每3秒钟同步可见范围内的数据）
		public const int MAP_GOOD_SYN_RESP = 12104; //同步地图掉落物品信息（掉落物品时同步）
		public const int MAP_PICKUP_GOODS_RESP = 12105; //拾取掉落物
		public const int MAP_OUTLOOK_CHANGE_RESP = 12106; //改变外观广播

		public const int MAP_SURFACE_BUFF_MISS_RESP = 12203; //移除地面魔法对象
		public const int MAP_PLAYER_WALK_RESP = 12301; //广播人物走动
		public const int MAP_MONSTER_WALK_RESP = 12302; //怪物走动
		public const int MAP_PET_WALK_RESP = 12303; //宠物走动
		
		public const int MAP_BROADCAST_HURT_VALUE_RESP = 12401; //广播攻击造成的伤害值
		public const int MAP_BROADCAST_USE_SKILL_RESP = 12402; //广播地图使用技能
		public const int MAP_SKILL_HURT_RESP = 12403; //技能伤害
		public const int MAP_REFRESH_OBJ_RESP = 12404; //同步地图对象技能效果（封印并且更新下一轮状态）
		/// <summary>
		/// The effect number in these names does not follow from the code value, so no arithmetic
		/// maps one onto the other. Effect 12 is 12406, effect 13 is 12407, effect 15 is 12408 and
		/// effect 17 is 12410, while effect 3 is 12412 and effect 19 is 12414. Look a code up by
		/// its name and never compute it from the effect number.
		/// </summary>
		public const int MAP_SKILL_EFFECT_12_RESP = 12406; //技能效果12 主动技能的出现顺序调换（多个技能）
		public const int MAP_SKILL_EFFECT_13_RESP = 12407; //技能效果13 客户端CD变化
		public const int MAP_SKILL_EFFECT_15_RESP = 12408; //技能效果15 减少技能冷却时间（公共和普通）
		public const int MAP_SKILL_EFFECT_16_RESP = 12409; //技能效果16 使用技能恢复对应技能的秒数
		public const int MAP_SKILL_EFFECT_17_RESP = 12410; //技能效果17 2秒复活
		public const int MAP_SKILL_TREAT_RESP = 12411; //地图治疗
		public const int MAP_SKILL_EFFECT_3_RESP = 12412; //技能效果效果资源 动画和技能名字展示
		public const int MAP_SKILL_EFFECT_CONJURE_RESP = 12413; //技能效果 召唤
		public const int MAP_SKILL_EFFECT_19_RESP = 12414; //技能效果19 镜像
		/// <summary>
		/// The add and remove object effect codes, 12420 and 12421, are declared after the gap from
		/// 12414. No constant in this class uses 12415 to 12419.
		/// </summary>
		public const int MAP_OBJ_ADD_EFFECT_RESP = 12420; //添加对象特效
		public const int MAP_OBJ_DEL_EFFECT_RESP = 12421; //删除对象特效

		public const int MAP_NPC_UPDATE_RESP = 12500; //同步NPC的信息（人物登陆时发送，或任务变化时发送）
		public const int MAP_NPC_SYN_RESP = 12501; //NPC同步
		public const int MAP_PET_SYN_RESP = 12502; //宠物广播
		
		public const int MAP_FLAG_SYN_RESP = 12503; //同步地图旗帜的信息（旗帜状态发生转换的时候发送消息）
		public const int MAP_FLAG_UPDATE_RESP = 12504; //旗帜跟新
		
		public const int MAP_CHEST_BOX_SYN_RESP = 12505; //同步地图宝箱的信息（宝箱状态发生转换的时候发送消息）
		public const int MAP_PLAYER_STONE_CHANGE_RESP = 12506; // 杀人变化
		public const int MAP_PLAYER_PK_HONOR_CHANGE_RESP = 12507;//战魂值变化
		
		/// <summary>
		/// Attribute changes come in two codes by value type: 12600 for numbers and 12601 for
		/// strings. The player band repeats this split at 13018 and 13017, and the arena at 19204
		/// and 19203, with the string code one below the number code each time.
		/// </summary>
		public const int MAP_OBJ_ATTR_CHANGE_INT64_RESP = 12600; //怪物属性变化（NUMBER）
		public const int MAP_OBJ_ATTR_CHANGE_STRING_RESP = 12601; //怪物属性变化（STRING）
		public const int MAP_BOSS_COUNT_RESP = 12602; //返回boss剩余刷新次数
		public const int MAP_GET_HONOR_RESP = 12603; //弹出可领取荣誉奖励提示（玩家获得荣誉时）
		public const int BOSS_MAP_STATE_RESP = 12604; //世界boss
		public const int CAMP_BOSS_STATE_RESP = 12605; //营地boss
		public const int GUILD_DUNGEON_STATE_RESP = 12606; //公会副本,镇守战状态
		public const int OUTDOOR_MAP_BOSS_COUNT_RESP = 12607; //返回野外boss剩余刷新次数

		/// <summary>
		/// 12700 is the response-only chest info code that opens the 12700 mining sub-range, and
		/// requests in that sub-range start at 12701.
		/// </summary>
		public const int MAP_CONTEND_CHEST_INFO_RESP = 12700; //返回宝箱信息
		public const int MAP_CONTEND_CHEST_RESP = 12701; //采矿成功
		public const int MAP_CONTEND_CHEST_CANCEL_RESP = 12702; //取消采矿
		public const int MAP_CONTEND_CHEST_MISS_RESP = 12703; //宝箱消失
		public const int MAP_CONTEND_CHEST_GOODS_RESP = 12704; //开宝箱获得物品
		
		public const int WORLD_BOSS_OPEN_STATE_RESP = 12801; //世界BOSS开启状态
		public const int CHANGE_SCENE_RESP = 12802; //切换场景响应
		
		public const int MAP_COLLECT_RESP = 12901; //采集成功
		public const int MAP_COLLECT_CANCEL_RESP = 12902; //取消采集
		
		//世界BOSS模块
		public const int WORLD_BOSS_DAMA_REWARD_RESP = 12903;
		
		
		//玩家API  
		public const int PLAYER_GET_PLAYER_INFO_REQ = 13001; //获取玩家自己的详细信息
		public const int PLAYER_MESSAGE_REQ = 13002;		//请求玩家消息
		public const int PLAYER_IMAGE_QUERY_REQ = 13003;	//查询头像信息
		public const int PLAYER_GET_OTHER_PLAYER_INFO_REQ = 13004; 	//获取其他玩家信息
		public const int REQUEST_RECHARGE_ORDER_REQ = 13005; //发起充值请求
		/// <summary>
		/// Mode list 13011 and change mode 13012 pair by number. The change-mode cooldown at 13013
		/// exists only as a response.
		/// </summary>
		public const int PLAYER_MODE_LIST_REQ = 13011;		//切换模式列表
		public const int PLAYER_CHANGE_MODE_REQ = 13012;	//切换模式 
		/// <summary>
		/// In the first team set, requests cover 13020 and 13023 to 13035, with gaps. Requests
		/// 13026 and 13028, the replies to an invitation and to an application, have no response
		/// constants. Responses 13021, 13032 and 13033 have no request constants.
		/// </summary>
		public const int PLAYER_GET_TEAM_REQ = 13020;		//查询所在队伍
		public const int PLAYER_RANDOM_JOIN_REQ = 13023;	//随机加入
		public const int PLAYER_CREATE_TEAM_REQ = 13024;	//创建队伍
		public const int PLAYER_INVITE_REQ = 13025;			//队伍邀请
		public const int PLAYER_RESPOND_INVITE_REQ = 13026;	//响应队伍邀请
		public const int PLAYER_PETITION_REQ = 13027;		//入队申请
		public const int PLAYER_RESPOND_PETITION_REQ = 13028;	//响应入队申请
		public const int PLAYER_APPOINT_TEAMER_REQ = 13029;	//任命队长
		public const int PLAYER_KICK_TEAM_REQ = 13030;		//踢出队伍
		public const int PLAYER_QUIT_TEAM_REQ = 13031;		//退出队伍
		public const int NEARBY_PLAYER_TEAM_INFO_REQ = 13034;	//查询周围能组队的玩家列表
		public const int PLAYER_SCENE_POSITION_REQ = 13035; //查询场景里玩家坐标列表
		public const int PLAYER_RELIVE_REQ = 13041;			//角色复活
		public const int PLAYER_UP_WAKAN_REQ = 13050;		//提升悟性
		public const int PLAYER_UP_MERIDIANS_REQ = 13060;	//提升经脉
		public const int PLAYER_SIGN_STATE_REQ = 13061;		//查询签到状态
		public const int PLAYER_SIGN_REQ = 13062;			//今天签到
		public const int PLAYER_SIGN_PAST_REQ = 13063;		//补签
		public const int PLAYER_SIGN_AWARD_REQ = 13064;		//领取补偿
		public const int PLAYER_LUCKY_REQ = 13065;			//抽奖
		public const int PLAYER_LUCKY_EXCHANGE_REQ = 13066;	//抽奖积分兑换
		public const int PLAYER_VIP_REWARD_REQ = 13070;		//Vip奖励
		public const int PLAYER_VIP_REWARD_LIST_REQ = 13071;//每日免费Vip宝箱奖励列表
		public const int PLAYER_LUCKY_GET_REQ = 13073; 		//个人、全服抽奖记录获得
		public const int PLAYER_NEW_RECORD_REQ = 13080;		//请求玩家最新纪录
		public const int PLAYER_LIVENESS_DATA_REQ = 13083;	//活跃度数据
		public const int PLAYER_LIVENESS_REWARD_REQ = 13084;//领取活跃度奖励
		public const int PLAYER_CDKEY_REQ = 13085;			//兑换CDKEY
		public const int BUY_STA_REQ = 13086;				//购买体力体魄
		/// <summary>
		/// The practice codes from 13087 to 13096 sit in the player band and are separate from the
		/// 17000 practice band. Requests 13092, 13093 and 13095 have no response constants.
		/// GET_MY_PRACTICE_INFO_RESP at 13089 has no request constant.
		/// </summary>
		public const int GET_PRACTICE_INFO_REQ = 13087;
		public const int GET_PRACTICE_PLAYER_DETAIL_REQ = 13088;
		public const int PRACTICE_FIGHT_LOC_REQ = 13090;
		public const int PRACTICE_STOP_REQ = 13091;
		public const int PRACTICE_INSTANT_CD_REQ = 13092;
		public const int PRACTICE_BUY_TIMES_REQ = 13093;
		public const int PRACTICE_ROB_LOC_REQ= 13094;
		public const int PRACTICE_PICK_ITEM_REQ = 13095;
		public const int PLAYER_DETAIL_POWER_REQ = 13096;
		public const int ONLINE_REWARD_INFO_REQ = 13100; 	//在线奖励领取信息
		public const int ONLINE_REWARD_GET_REQ = 13101; 	//在线奖励领取
		/// <summary>
		/// EAT_CHICKEN_REQ at 13200 is declared between 13101 and 13102. Declaration order has no
		/// effect on values, so the number alone places it.
		/// </summary>
		public const int EAT_CHICKEN_REQ = 13200; 			//吃鸡
		public const int WIFI_REWARD_INFO_REQ = 13102; 	//WIFI奖励领取信息
		public const int WIFI_REWARD_GET_REQ = 13103; 	//WIFI奖励领取
		public const int ACQUIRE_TITLE_REQ = 13104; 		//获得称号
		public const int EQUIP_TITLE_REQ = 13105; 		//装备称号
		public const int PLAYER_LOGIN_REWARD_DATA_REQ = 13108;	// 登录有礼数据
		public const int PLAYER_LOGIN_REWARD_REQ = 13109;		// 请求领取登录奖励（List）
		public const int CLIENT_FPS_REQ = 13110;			// 同步客户端FPS到服务端
		/// <summary>
		/// PLAYER_WYBQ_REQ at 13006 is declared far from its neighbour 13005. It pairs with
		/// PLAYER_WYBQ_RESP, which opens the player response block.
		/// </summary>
		public const int PLAYER_WYBQ_REQ = 13006;			// 玩家避谣标签 301	返回查询结果
		public const int DAILY_MASK_REQ = 13300;//请求每日蒙版
		public const int PLAYER_EQUIP_INSURE_REQ = 13301;			// 装备保险
		public const int GET_PLAYER_EQUIP_INSURE_INFO_REQ = 13302;	// 请求玩家装备保险信息
		public const int GET_PLAYER_REPURCHASE_EQUIP_INFO_REQ = 13303;	// 请求玩家可回购装备信息
		public const int REPURCHASE_EQUIP_REQ = 13304;			// 回购装备
		public const int PLAYER_REWARD_FIND_BACK_REQ = 13307;			// 一键找回
		/// <summary>
		/// The TEAM2 codes form a second team set from 13309 to 13323 with no fixed offset from the
		/// first set. Create team goes from 13024 to 13312 (+288), but random join goes from 13023
		/// to 13313 (+290). Each code must be looked up, never derived from the first set.
		/// </summary>
		public const int PLAYER_GET_TEAM2_REQ = 13310;		//查询所在队伍（全民大乱斗）
		public const int PLAYER_TEAM2_JOIN_REQ = 13311;		// （全民大乱斗）加入
		public const int PLAYER_CREATE_TEAM2_REQ = 13312;	//创建队伍（全民大乱斗）
		public const int PLAYER_TEAM2_RANDOM_JOIN_REQ = 13313;	//随机加入 全部大乱斗
		public const int PLAYER_TEAM2_INVITE_REQ = 13314;	//队伍邀请 全部大乱斗
		public const int PLAYER_KICK_TEAM2_REQ = 13318;		//踢出队伍 全部大乱斗
		public const int PLAYER_QUIT_TEAM2_REQ = 13319;		//退出队伍 全部大乱斗
		public const int PLAYER_GET_TEAM2S_REQ = 13320;		//查询附近队伍 全部大乱斗
		public const int PLAYER_TEAM2_READY_REQ = 13321;	// 点击报名 全部大乱斗
		public const int PLAYER_TEAM2_START_REQ = 13322;	// 队员倒计时结束报名 全部大乱斗
		/// <summary>
		/// Hang start 13324 and hang time 13325 pair with responses of the same numbers. So does
		/// rename at 13329.
		/// </summary>
		public const int PLAYER_START_HANG_REQ = 13324;			// 开始挂机
		public const int PLAYER_HANG_TIME_REQ = 13325;			// 挂机时长
		public const int PLAYER_CHANGE_NAME_REQ = 13329;		//改名
		public const int SET_ICON_URL_REQ = 13332;		//头像修改
		
		/// <summary>
		/// The duke codes are 13333 to 13335. Only the buff switch at 13335 has a response
		/// constant. DUKE_REWARD_TIMES_RESP at 13336 is response-only.
		/// </summary>
		public const int DUKE_REWARD_REQ = 13333;		//爵位每日奖励
		public const int DUKE_LVUP_REQ = 13334;		//爵位升级
		public const int DUKE_SWITCH_BUFF_REQ = 13335;		//爵位开关buff
		
		public const int GET_ACHIEVEMENT_REWARD_REQ = 13340;	//领取成就勋章
		
		/// <summary>
		/// The grow fund requests 13351 and 13352 have no same-number responses. The fund response
		/// uses 13350, a number no request uses.
		/// </summary>
		public const int PLAYER_GROW_FUND_BUY_REQ = 13351;		// 成长基金购买
		public const int PLAYER_GROW_FUND_REWARD_REQ = 13352;		// 成长基金奖励
		public const int TEAM_CONVENE_REQ = 13360;		// 队伍集结
		public const int TEAM_ACTIVITY_CREATE_REQ = 13361;		// 远征组队创建
		public const int TEAM_ACTIVITY_POST_REQ = 13362;		// 远征组队查询
		public const int TEAM_ACTIVITY_DELETE_REQ = 13364;		// 远征组队删除
		public const int TEAM_ACTIVITY_BROADCAST_REQ = 13365;		// 远征组队喊话
		public const int TEAM_ACTIVITY_START_REQ = 13366;		// 远征组队开始
		/// <summary>
		/// TEAM_CONVENE_REPLY_REQ at 13363 is declared after 13366 but keeps its own value. Only
		/// TEAM_CONVENE_RESP at 13360 and TEAM_ACTIVITY_POST_RESP at 13362 answer this group by
		/// number.
		/// </summary>
		public const int TEAM_CONVENE_REPLY_REQ = 13363;		// 答复集结号令
		public const int UNEQUIP_TITLE_REQ = 13369; 		//卸下称号
		public const int LOGIN_ACTIVITY_REWARD_REQ = 13370; //领取登录活动奖励信息
		public const int START_FIND_TREASURE_REQ = 13382; //开始寻宝
		public const int FINISH_FIND_TREASURE_REQ = 13383; //完成寻宝 
		public const int SET_LONGITUDE_LATITUDE_REQ = 13385; //开启寻宝
		public const int DAILY_VIP_REWARD_REQ = 13387; //每日增补：领取每日特权
		public const int IS_SHOW_LOCATION_REQ = 13388; //每日增补：设置是否显示位置
		public const int FIGHT_BACK_PLAYERS_REQ = 13389; //每日增补：玩家反击列表
		public const int FAKE_DROP_PICK_REQ = 13391; //拾取本地假掉落物
		/// <summary>
		/// The dungeon team codes 13400 to 13405 live in the player band, not the 32000 dungeon
		/// band. Only 13400 and 13402 have responses, for team info and nearby players.
		/// </summary>
		public const int DUNGEON_TEAM_INFO_REQ = 13400;		//多人副本组队 详细信息请求
		public const int DUNGEON_TEAM_INVITE_REQ = 13401;	//邀请玩家加入多人副本组队
		public const int NEARBY_PLAYER_REQ = 13402;		//附近玩家请求
		public const int DUNGEON_TEAM_START_REQ = 13403;		//组队副本 队长开始副本
		public const int DUNGEON_TEAM_REQUEST_START_REQ = 13404;	// 申请开始副本
		public const int DUNGEON_TEAM_CHANGE_DUNGEON_REQ = 13405;	// 队长设置关卡
		public const int LOGIN_SEVEN_REQ = 13406;		// 7天登录数据
		public const int LOGIN_SEVEN_REWARD_REQ = 13407;		// 7天登录奖励领取
		/// <summary>
		/// The inner exchange and level-up codes 13430 and 13431 pair with same-number responses.
		/// 13432 is response-only.
		/// </summary>
		public const int PLAYER_INNER_EXCHANGE_REQ = 13430;		//造化兑换灵兽
		public const int PLAYER_INNER_UPLV_REQ = 13431;		//造化升灵兽
		
		//玩家
		public const int PLAYER_WYBQ_RESP = 13006;				//301玩家避谣标签 返回查询结果
		public const int PLAYER_RESPONSE_PLAYER_INFO_RESP = 13001; 	//返回玩家信息
		public const int PLAYER_MESSAGE_RESP = 13002;			//回应玩家消息
		public const int PLAYER_IMAGE_QUERY_RESP = 13003;		//回复玩家头像信息
		public const int PLAYER_GET_OTHER_PLAYER_INFO_RESP = 13004; 	//返回其他玩家信息
		public const int RESPONSE_RECHARGE_ORDER_RESP = 13005; //回应充值请求
		public const int PLAYER_MODE_LIST_RESP = 13011;		//可切换模式列表响应
		public const int PLAYER_CHANGE_MODE_RESP = 13012;	//切换模式响应
		public const int PLAYER_CHANGE_MODE_CD_RESP = 13013;//切换模式CD响应
		public const int PLAYER_BUFF_CHANGE_RESP = 13014;	//状态新增或变化
		public const int PLAYER_BUFF_DEL_RESP = 13015;		//状态消失
		public const int PLAYER_CHANGE_ATTRIBUTE_FOR_STRING_RESP = 13017; 	//属性变化（字符数值）
		public const int PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP = 13018; 	//属性变化（NUMBER数值）
		public const int PLAYER_TEAM_INFO_RESP = 13020;		//队伍数据响应
		public const int PLAYER_TEAM_MEMBERS_RESP = 13021;	//队伍成员列表
		public const int PLAYER_RANDOM_JOIN_RESP = 13023;	//随机加入返回
		public const int PLAYER_CREATE_TEAM_RESP = 13024;	//创建队伍
		public const int PLAYER_INVITE_RESP = 13025;		//队伍邀请
		public const int PLAYER_PETITION_RESP = 13027;		//入队申请
		public const int PLAYER_APPOINT_TEAMER_RESP = 13029;//任命队长
		public const int PLAYER_KICK_TEAM_RESP = 13030;		//踢出队伍
		public const int PLAYER_QUIT_TEAM_RESP = 13031;		//退出队伍
		public const int PLAYER_INVOTE_INFO_RESP = 13032;	//收到队伍邀请
		public const int PLAYER_PETITION_INFO_RESP = 13033;	//收到入队申请
		public const int NEARBY_PLAYER_TEAM_INFO_RESP = 13034;	//查询周围能组队的玩家列表响应
		public const int PLAYER_SCENE_POSITION_RESP = 13035;//查询场景里玩家坐标列表响应
		public const int PLAYER_UP_WAKAN_RESP = 13050;		//提升悟性响应
		public const int PLAYER_UP_MERIDIANS_RESP = 13060;	//提升经脉响应
		public const int PLAYER_SIGN_STATE_RESP = 13061;	//签到状态响应
		public const int PLAYER_SIGN_RESP = 13062;			//今天签到响应
		public const int PLAYER_SIGN_PAST_RESP = 13063;		//补签响应
		public const int PLAYER_SIGN_AWARD_RESP = 13064;	//领取补偿响应
		public const int PLAYER_LUCKY_RESP = 13065;			//抽奖响应
		public const int PLAYER_LUCKY_EXCHANGE_RESP = 13066;//抽奖积分兑换响应
		public const int PLAYER_LUCKY_POINTS_RESP = 13067;	//抽奖积分响应
		public const int PLAYER_LUCKY_LIST_RESP = 13068;	//全服抽奖记录
		public const int PLAYER_LUCKY_TIMES_RESP = 13069;	//抽奖次数
		public const int PLAYER_VIP_REWARD_RESP = 13070;	//领取奖励响应
		public const int PLAYER_VIP_REWARD_LIST_RESP = 13071;//可领取的vip奖励响应
		public const int PLAYER_LUCKY_ITEMS_RESP = 13072; 	//抽奖道具列表响应
		public const int PLAYER_LUCKY_GET_RESP = 13073; 	//个人、全服抽奖记录回复
		/// <summary>
		/// Unlike most pairs, the latest record request is 13080 but its data response is 13081.
		/// This operation does not follow the same-number pairing, so a handler waiting for 13080
		/// would not see the reply.
		/// </summary>
		public const int PLAYER_NEW_RECORD_DATA_RESP = 13081; //最新纪录数据响应
		public const int PLAYER_RECHARGE_RESP = 13082; 		//充值响应
		public const int PLAYER_LIVENESS_DATA_RESP = 13083;	//活跃度数据响应
		public const int PLAYER_LIVENESS_REWARD_RESP = 13084; 	//领取活跃度奖励响应
		public const int BUY_STA_RESP = 13086;					// 购买体力体魄
		public const int GET_PRACTICE_INFO_RESP = 13087;
		public const int GET_PRACTICE_PLAYER_DETAIL_RESP = 13088;
		public const int GET_MY_PRACTICE_INFO_RESP = 13089;
		public const int PRACTICE_FIGHT_LOC_RESP = 13090;
		public const int PRACTICE_STOP_RESP = 13091;
		public const int PRACTICE_ROB_LOC_RESP = 13094;
		public const int PLAYER_DETAIL_POWER_RESP = 13096;
		public const int ONLINE_REWARD_INFO_RESP = 13100; 	//在线奖励领取信息响应
		public const int ONLINE_REWARD_GET_RESP = 13101; 	//在线奖励领取响应
		public const int EAT_CHICKEN_RESP = 13200; 	//吃鸡
		public const int CHICKEN_INFO_RESP = 13201; 	//吃鸡信息
		public const int WIFI_REWARD_INFO_RESP = 13102; 	//WIFI奖励领取信息响应
		public const int WIFI_REWARD_GET_RESP = 13103; 	//WIFI奖励领取响应
		public const int TITLE_INFO_RESP = 13106; 		//称号信息下发
		public const int TITLE_PROCESS_RESP = 13107; 		//称号进度下发
		public const int PLAYER_LOGIN_REWARD_DATA_RESP = 13108;	// 返回登录有礼数据
		public const int PLAYER_LOGIN_REWARD_RESP = 13109;		// 登录奖励领取响应
		public const int CLIENT_FPS_RESP = 13110;			// 同步客户端FPS到服务端响应
		public const int CARD_FREE_HORN_TIMES_RESP = 13111; 	// 请求卡牌免费聊天次数响应
		public const int PLAYER_TEAM_MEMBER_HP_UPDATE_RESP = 13112; 	// 请求队伍队员血量
		public const int PLAYER_TEAM_MEMBER_POS_UPDATE_RESP = 13113; 	// 请求队伍队员位置
		/// <summary>
		/// 13300 pairs with the daily mask request. 13305 and 13306 are response-only broadcasts
		/// for max power and the relive countdown.
		/// </summary>
		public const int DAILY_MASK_RESP = 13300;//返回每日蒙版
		public const int GET_PLAYER_EQUIP_INSURE_INFO_RESP = 13302;	//返回玩家装备保险信息
		public const int GET_PLAYER_REPURCHASE_EQUIP_INFO_RESP = 13303;	//返回玩家可回购装备
		public const int PLAYER_MAX_POWER_RESP = 13305;	//玩家最高战力广播
		public const int RELIVE_CD_RESP = 13306; 	// 玩家复活倒计时
		public const int PLAYER_FIND_BACK_INFO_RESP = 13308; 	// 装备保险
		public const int PLAYER_TEAM2_MEMBERS_RESP = 13309; 	// 队伍成员列表 全部大乱斗
		public const int PLAYER_TEAM2_INFO_RESP = 13310;		//队伍数据响应 全部大乱斗
		public const int PLAYER_TEAM2_JOIN_RESP = 13311;		// 加入响应 全部大乱斗
		public const int PLAYER_CREATE_TEAM2_RESP = 13312;	//创建队伍 全部大乱斗
		public const int PLAYER_KICK_TEAM2_RESP = 13318;		//踢出队伍 全部大乱斗
		public const int PLAYER_QUIT_TEAM2_RESP = 13319;		//退出队伍 全部大乱斗
		public const int PLAYER_GET_TEAM2S_RESP = 13320;		//查询附近队伍 全部大乱斗
		public const int PLAYER_TEAM2_READY_RESP = 13321;		//点击报名 全部大乱斗
		public const int PLAYER_TEAM2_START_RESP = 13322;	// 队伍倒计时结束 全部大乱斗
		public const int PLAYER_TEAM2_TIMES_RESP = 13323;	// 玩家全民大乱斗次数 全部大乱斗
		public const int PLAYER_START_HANG_RESP = 13324;		// 开始挂机
		public const int PLAYER_HANG_TIME_RESP = 13325;			// 挂机时长
		public const int GOLDEN_MINE_STATE_RESP = 13326;			// 现世战场
		public const int GOLDEN_MINE_TIMES_RESP = 13327;			// 现世战场
		public const int RELIVE_COST_RESP = 13328;			//下次死亡复活价格
		public const int PLAYER_CHANGE_NAME_RESP = 13329;//改名响应
		
		public const int PLAYER_FRUIT_ATTRS_RESP = 13330;	// 果实形成属性
		public const int DUKE_SWITCH_BUFF_RESP = 13335;		//爵位开关buff
		public const int DUKE_REWARD_TIMES_RESP = 13336;		//可领今日奖励次数
		
		public const int GET_ACHIEVEMENT_RESP = 13337;	//领取成就勋章
		public const int SYN_FINISHED_RESP = 13338;	//已完成功能
		public const int SYN_EVENT_COUNT_RESP = 13339;	//已完成功能
		public const int SYN_BADGE_MANUAL_RESP = 13341;	//成就勋章购买等级
		public const int SYN_CURRENT_BADGE_RESP = 13342;	//成就勋章暴击
		
		public const int PLAYER_GROW_FUND_RESP = 13350;	//成长基金
		public const int TEAM_CONVENE_RESP = 13360;	// 队伍集结响应
		public const int TEAM_ACTIVITY_POST_RESP = 13362;	// 远征组队查询
		public const int LOGIN_ACTIVITY_RESP = 13367; //返回登录活动奖励领取情况
		public const int LOGIN_ACTIVITY_CHANGED_RESP = 13368; //返回登录活动变化
		public const int PK_HONOR_KILL_RESP = 13380; //返回战魂击杀相关
		public const int FIND_TREASURE_RESP = 13381; //返回寻宝数据相关
		public const int FIND_TREASURE_REWARD_RESP = 13384; //寻宝奖励
		public const int SYN_VIP_DAILY_REWARD_RESP = 13386; //返回每日特权数据
		public const int FIGHT_BACK_PLAYERS_RESP = 13389; //返回反击玩家列表
		public const int FAKE_DROPS_RESP = 13390; //返回本地掉落
		public const int DUNGEON_TEAM_INFO_RESP = 13400;	 //多人副本组队返回数据
		public const int NEARBY_PLAYER_RESP = 13402;		//附近玩家列表返回
		public const int LOGIN_SEVEN_RESP = 13406;		// 7天登录数据
		public const int PLAYER_INNER_EXCHANGE_RESP = 13430;	//造化兑换灵兽返回
		public const int PLAYER_INNER_UPLV_RESP = 13431;	//造化升灵兽返回
		public const int PLAYER_INNER_INFO_RESP = 13432;	//造化信息下发

		//技能API
		public const int GET_SKILL_LIST_REQ = 14000; //获取技能列表
		public const int USE_SKILL_REQ = 14001; //使用技能
		public const int UPLV_SKILL_REQ = 14003; //升级技能
		public const int LOAD_UNLOAD_SKILL_REQ = 14004; //技能的上下架
		public const int UPSTAGE_SKILL_REQ = 14005; //升阶技能
		public const int ONE_KEY_UPLV_SKILL_REQ = 14006; //技能一键升级
		public const int ACTIVE_SKILL_REQ = 14007; //激活技能
		public const int GET_FUWEN_INFO_REQ = 14008; //获取附文列表
		public const int FUWEN_UP_LEVEL_REQ = 14009; //附文升级
		public const int WEAR_FUWEN_REQ = 14010; //穿戴附文
		public const int UNWEAR_FUWEN_REQ = 14012; //卸下附文
		public const int ACTIVE_FUWEN_REQ = 14013; //激活附文

		//技能
		public const int GET_SKILL_LIST_RESP = 14000; //获取技能列表响应
		public const int USE_SKILL_RESP = 14001; //使用技能响应
		public const int SKILL_REFRESH_RESP = 14002; //使用技能刷新通知
		public const int UPLV_SKILL_RESP = 14003; //升级技能响应
		public const int UPSTAGE_SKILL_RESP = 14005; //升阶技能响应
		public const int GET_FUWEN_INFO_RESP = 14008; //获取附文列表响应

		//物品API
		public const int GOODS_PLAYER_GOODS_REQ = 15510; //玩家物品请求
		public const int GOODS_OTHER_PLAYER_GOODS_REQ = 15511; //其他玩家物品请求
		public const int GOODS_BUY_CELL_REQ = 15200; //物品格子的购买
		public const int GOODS_SELL_GOODS_REQ = 15521; //物品的出售
		public const int GOODS_LOAD_EQUIP_REQ = 15530; //装备的上下架
		/// <summary>
		/// Loading and unloading equipment share a comment but use separate codes, 15530 and 15531.
		/// Each code pairs with its own response.
		/// </summary>
		public const int GOODS_UNLOAD_EQUIP_REQ = 15531; //装备的上下架
		public const int GOODS_SORT_REQ = 15532; //装备背包的整理
		public const int GOODS_STONE_OPEN_CELL_REQ = 15142;
		public const int GOODS_MOVE_BAG_TO_STORE_REQ = 15151; //将物品从背包移到仓库
		public const int GOODS_MOVE_STORE_TO_BAG_REQ = 15152; //将物品从仓库移到背包
		public const int GOODS_USE_GOODS_REQ = 15550; //物品使用
		public const int GOODS_DESTORY_GOODS_REQ = 15551; //物品丢弃
		public const int GOODS_STRENGTHEN_EQUIP_REQ = 15554; //装备强化
		public const int GOODS_BUY_STRENGTHEN_NUM_REQ = 15555; //购买强化次数
		public const int GOODS_COMPOSE_GOODS_AUTO_REQ = 15557; //物品自动合成
		public const int GOODS_COMPOSE_GOODS_REQ = 15558; //物品合成
		public const int GOODS_EAT_STONE_REQ = 15559; //吞噬魔法石
		public const int GOODS_STONE_LOCK_OPERATION_REQ = 15560; //魔法石锁定开启
		public const int GOODS_GET_GUILD_MEDAL_REQ = 15700; //获取公会勋章
		public const int GOODS_MEDAL_UPGRADE_REQ = 15701; //公会勋章的升级
		public const int GOODS_ADD_TEST_REQ = 15900; //添加测试数据
		public const int BUY_GOODS_REQ = 15600; //物品购买请求
		public const int SALE_GOODS_REQ = 15601; //物品出售请求
		public const int GOODS_DECOMPOSE_REQ = 15800; //物品分解请求
		public const int GOODS_DECOMPOSE_SELECT_REQ = 15801; //装备分解选中
		public const int GOODS_DECOMPOSE_GET_REQ = 15802; //物品分解领取
		public const int GOODS_EVOLUTION_GOODS_REQ = 15804; //装备进化
		public const int GOODS_GRADUALE_GOODS_REQ = 15805; //装备续炼
		public const int MOSAIC_GEMSTONE_REQ = 15808; //镶嵌宝石
		public const int TEAR_DOWN_GEMSTONE_REQ = 15809; //拆卸宝石
		public const int GEMSTONE_INFO_REQ = 15811; //宝石信息
		public const int LEVEL_UP_GEMSTONE_REQ = 15812; //宝石升级
		/// <summary>
		/// GOODS_ACTIVITY_COMPOSE_GOODS_REQ at 15561 is declared after 15812 but belongs
		/// numerically next to 15560. Its response of the same number is listed between 15558 and
		/// 15559.
		/// </summary>
		public const int GOODS_ACTIVITY_COMPOSE_GOODS_REQ = 15561; //活动物品合成
		
		public const int GOD_ARMOR_REQ = 15562; //神佑装备
		public const int GOD_ARMOR_UP_LEVEL_REQ = 15563; //神佑装备
		
		public const int GOD_WEAPON_INFO_REQ = 15564; //神威请求
		public const int GOD_WEAPON_ACT_REQ = 15565; //请求激活或升级神威
		public const int GOD_WEAPON_UP_REQ = 15566; //请求升级神威
		/// <summary>
		/// The god weapon practice info request, 15569, is declared before 15567 and 15568. Only
		/// 15564 and 15569 have same-number responses in this sub-group.
		/// </summary>
		public const int GOD_WEAPON_PRAC_INFO_REQ = 15569; //请求神威練_玩家
		public const int GOD_WEAPON_PRAC_REQ = 15567; //请求神威修炼
		public const int GOD_WEAPON_SAVE_REQ = 15568; //请求保存神威修炼在附身
		
		/// <summary>
		/// The equipment inherit and replace codes are 15570 to 15578. 15570, 15573, 15574 and
		/// 15575 have responses. The special effect codes 15576 to 15578 have none.
		/// </summary>
		public const int EQUIP_STRENGTHEN_EXTEND_REQ = 15570;//继承强化信息
		public const int EQUIP_REPLACE_REQ = 15573;//换装
		public const int EQUIP_REPLACE_RENEW_REQ = 15574;//换装续费
		public const int EQUIP_ATTR_EXTEND_REQ = 15575;//继承词条
		public const int EQUIP_SPECIAL_EFFECT_RANDOM_REQ = 15576;//请求特效重铸
		public const int EQUIP_SPECIAL_EFFECT_CHANGE_REQ = 15577;//特效重铸替换
		public const int EQUIP_SPECIAL_EFFECT_CLEAN_TEMP_REQ = 15578;//特效重铸替换

		public const int GOODS_SPIRIT_USE_REQ = 15579; //元神使用请求
		public const int PLAYER_STREN_LOC_REQ = 15001;//物品属性（定位）
		//物品API响应
		public const int GOODS_PLAYER_GOODS_RESP = 15510; //玩家物品响应
		public const int GOODS_OTHER_PLAYER_GOODS_RESP = 15511; //其他玩家物品响应
		public const int GOODS_PLAYER_GOODS_UPDATE_RESP = 15140; //玩家物品增加
		public const int GOODS_PLAYER_EQUIP_UPDATE_RESP = 15141; //玩家装备变化（移除的情况下该装备的属性变为0）
		public const int GOODS_STONE_OPEN_CELL_RESP = 15142; //开启格子成功
		public const int GOODS_PLAYER_STORE_UPDATE_RESP = 15144; //玩家仓库物品发生变化
		public const int GOODS_MOUNT_EQUIP_UPDATE_RESP = 15145; //玩家挂载装备变化
		public const int GOODS_MOVE_BAG_TO_STORE_RESP = 15151; //将装备背包物品移到仓库成功
		public const int GOODS_MOVE_STORE_TO_BAG_RESP = 15152; //将装备背包物品移到背包成功
		public const int GOODS_BUY_CELL_RESP = 15200; //购买格子成功
		public const int GOODS_CELL_CAN_BUY_NOTICE_RESP = 15201; //格子可购买的数量
		public const int GOODS_SELL_GOODS_RESP = 15521; //出售物品
		public const int GOODS_LOAD_EQUIP_RESP = 15530; //装备上架成功
		public const int GOODS_UNLOAD_EQUIP_RESP = 15531; //装备下架成功
		public const int GOODS_USE_GOODS_RESP = 15550; //物品使用成功
		public const int GOODS_DESTORY_GOODS_RESP = 15551; //物品丢弃成功
		public const int GOODS_USE_LUCKY_OIL_RESP = 15553; //强化使用幸运油成功
		public const int GOODS_STRENGTHEN_EQUIP_RESP = 15554; //锻造更新
		public const int GOODS_BUY_STRENGTHEN_NUM_RESP = 15555; //锻造次数更新
		public const int GOODS_COMPOSE_GOODS_AUTO_RESP = 15557; //物品自动合成成功
		public const int GOODS_COMPOSE_GOODS_RESP = 15558; //物品合成成功
		public const int GOODS_ACTIVITY_COMPOSE_GOODS_RESP = 15561; //物品活动合成成功
		public const int GOODS_EAT_STONE_RESP = 15559; //吞噬魔法石成功
		public const int GOODS_ADD_TEST_RESP = 15900; //添加测试数据
		public const int BUY_GOODS_RESP = 15600; //购买物品返回
		public const int SALE_GOODS_RESP = 15601; //出售物品返回
		public const int GOODS_STONE_LOCK_OPERATION_RESP = 15560; //魔法石锁定开启成功
		public const int GOODS_GET_GUILD_MEDAL_RESP = 15700; //获取公会勋章返回
		public const int GOODS_MEDAL_UPGRADE_RESP = 15701; //公会勋章的升级返回
		public const int GOODS_DECOMPOSE_RESP = 15800; //物品分解返回
		public const int GOODS_DECOMPOSE_SELECT_RESP = 15801; //装备分解选中返回
		/// <summary>
		/// GOODS_DECOMPOSE_LIST_UPDATE_RESP at 15810 is declared between 15801 and 15802. It has no
		/// request constant.
		/// </summary>
		public const int GOODS_DECOMPOSE_LIST_UPDATE_RESP = 15810; //物品分解列表更新
		public const int GOODS_DECOMPOSE_GET_RESP = 15802; //物品分解领取返回
		public const int GOODS_PLAYER_STONE_UPDATE_RESP = 15803; //玩家魔法石
		public const int GOODS_EVOLUTION_GOODS_RESP = 15804; //装备进化返回
		public const int GOODS_GRADUALE_GOODS_RESP = 15805; //装备续炼返回
		public const int GOODS_IN_CD_RESP = 15806; //使用物品时在CD中返回
		public const int GOODS_USE_CD_UPDATE_RESP = 15807; //使用物品CD更新通知
		public const int GEMSTONE_INFO_RESP = 15811; //宝石更新通知
		public const int GOD_ARMOR_RESP = 15562; //神佑装备 增加属性返回
		public const int GOD_WEAPON_INFO_RESP = 15564; //神威请求返回
		public const int GOD_WEAPON_PRAC_INFO_RESP = 15569; //神威请求返回_玩家
		public const int EQUIP_STRENGTHEN_EXTEND_RESP = 15570; //继承强化信息返回
		public const int GOODS_PACKAGE_GIFT_RESP = 15571; //时效VIP礼包返回
		public const int PLAYER_RESOLVE_EXP_RESP = 15572; //玩家分解获得的经验
		public const int EQUIP_REPLACE_RESP = 15573; //装备换装更新
		public const int EQUIP_ATTR_EXTEND_RESP = 15575; //继承词条返回
		public const int EQUIP_REPLACE_RENEW_RESP = 15574; //换装剩余时间更新
		public const int GOODS_SPIRIT_USE_RESP = 15579; //元神激活 更新
		/// <summary>
		/// PLAYER_STREN_RESP at 15000 is response-only. 15001 is shared with PLAYER_STREN_LOC_REQ.
		/// </summary>
		public const int PLAYER_STREN_RESP = 15000; //物品属性变化
		public const int PLAYER_STREN_LOC_RESP = 15001; //物品属性变化（定位）
		
		//好友
		public const int FRIEND_FIND_REQ = 16000;//查找玩家
		public const int FRIEND_ADD_REQ = 16001;//申请添加好友
		public const int FRIEND_SELECT_REQ = 16002;//查询关系列表
		public const int FRIEND_DEL_REQ = 16004;//删除好友
		public const int FRIEND_TRACKING_TIME_REQ = 16010;//查询追踪状态剩余时间
		public const int FRIEND_USE_TRACKING_REQ = 16011;//使用追踪符查看好友位置
		public const int FRIEND_SYNCHRONIZATION_REQ = 16012;//请求好友在线信息
		public const int FRIEND_RECOMMEND_REQ = 16013;//请求推荐好友
		public const int WISHING_LIST_REQ = 16014; //祝福排行榜
		public const int BLESSING_REQ = 16015; //送花祝福
		public const int WISHING_REQ = 16016; //送花心愿
		public const int SEEKING_BLESSINGS_REQ = 16017;//寻求祝福
		public const int WISHING_REWARD_REQ = 16018; //领取心愿奖励
		public const int INVITE_REWARD_REQ = 16019; //请求领取邀请码奖励
		public const int INVITE_INFO_REQ = 16020;//请求邀请码信息
		public const int INVITE_SUBMIT_REQ = 16021;//提交邀请码
		public const int INVITE_LIST_REQ = 16022;//邀请好友列表
		public const int GET_INVITE_REWARD_REQ = 16023; //领取好友邀请等级奖励
		public const int BLESSING_LIST_REQ = 16024;//祝福记录
		public const int BLESSING_REFRESH_REQ = 16025;//祝福记录刷新请求

		//好友
		public const int FRIEND_FIND_RESP = 16000;//查找玩家返回
		public const int FRIEND_ADD_RESP = 16001;//申请添加好友返回
		public const int FRIEND_SELECT_RESP = 16002;//查询关系列表返回
		public const int FRIEND_ADD_FOE_RESP = 16003;//新增仇人
		public const int FRIEND_DEL_RESP = 16004;//删除好友返回
		public const int FRIEND_ADD_FRIEND_NOTICE_RESP = 16005;//同意搭档请求返回
		public const int FRIEND_LIST_UPDATE_RESP = 16006;//关系列表发生变化
		public const int FRIEND_LOGIN_NOTICE_RESP = 16007;//好友上线提示
		public const int FRIEND_LOGOUT_NOTICE_RESP = 16008;//好友下线提示
		public const int FRIEND_TRACKING_TIME_RESP = 16010;//查询追踪状态剩余时间返回
		public const int FRIEND_USE_TRACKING_RESP = 16011;//使用追踪符查看好友位置响应
		public const int WISHING_LIST_RESP = 16014; //祝福排行榜返回
		public const int BLESSING_RESP = 16015; //送花祝福返回
		public const int FRIEND_RECOMMEND_RESP = 16013;//请求推荐好友返回

		public const int INVITE_REWARD_RESP = 16019;//请求领取邀请码奖励返回
		public const int INVITE_INFO_RESP = 16020;//请求邀请码信息返回
		public const int INVITE_LIST_RESP = 16022;//邀请好友列表返回
		public const int SEEKING_BLESSINGS_RESP = 16017;//寻求祝福返回
		public const int BLESSING_LIST_RESP = 16024;//祝福记录返回

		//修行
		public const int PRACTICE_QUERY_REQ = 17000; //修行册数据请求
		public const int PRACTICE_OPEN_REQ = 17001; //开启一个修行
		public const int PRACTICE_PRACTICE_REQ = 17002; //进行修行
		//修行
		public const int PRACTICE_QUERY_RESP = 17000; //修行册数据请求返回
		public const int PRACTICE_OPEN_RESP = 17001; //开启一个修行返回
		public const int PRACTICE_PRACTICE_RESP = 17002; //进行修行返回

//		仙盟战
		public const int CAMP_BATTLE_INVOTE_FIGHT_REQ = 18000; //主动发起挑战
		public const int CAMP_BATTLE_STRIVER_FLAG_REQ = 18001; //请求或放弃争夺
		public const int CAMP_BATTLE_JOIN_REQ = 18002; //进入仙盟战地图
		public const int CAMP_BATTLE_FLAG_STATUS_REQ = 18003; //进度条数据请求
		public const int CAMP_BATTLE_STATUS_REQ = 18005; //仙盟战状态请求
		public const int CAMP_BATTLE_TIME_REQ = 18006; //倒计时推送请求
		public const int CAMP_BATTLE_KILL_RANK_REQ = 18008; //个人杀怪排行榜请求
		public const int CAMP_BATTLE_LORDS_REQ = 18009; //盟主信息请求
		public const int CAMP_BATTLE_REWARD_REQ = 18015; //领取奖励请求
		
		public const int CAMP_BATTLE_INVOTE_FIGHT_RESP = 18000; //主动发起挑战返回
		public const int CAMP_BATTLE_STRIVER_FLAG_RESP = 18001; //请求或放弃争夺返回
		public const int CAMP_BATTLE_FLAG_STATUS_RESP = 18003; //进度条数据请求返回
		public const int CAMP_BATTLE_NOTICE_CAMP_STATUS_RESP = 18004; //仙盟战阵营玩法开始结束通知
		public const int CAMP_BATTLE_STATUS_RESP = 18005; //仙盟战状态请求返回
		public const int CAMP_BATTLE_TIME_RESP = 18006; //倒计时推送返回
		public const int CAMP_BATTLE_ENTER_INFO_RESP = 18007; //仙盟战的报名和活动开始时间返回
		public const int CAMP_BATTLE_KILL_RANK_RESP = 18008; //个人杀怪排行榜返回
		public const int CAMP_BATTLE_LORDS_RESP = 18009; //盟主信息请求
		public const int CAMP_BATTLE_GUILD_RANK_RESP = 18010; //阵营排行榜返回
		public const int CAMP_BATTLE_BOSS_HP_RESP = 18011; //衅山boss血量
		public const int CAMP_BATTLE_MASTER_RESP = 18012; //衅山boss血量
		
		public const int CAMP_STAGE_RESP = 18013; //返回玩家当前的衅山阶段
		public const int CAMP_BATTLE_GATE_HP_RESP = 18016; //衅山城门血量同步
		public const int CAMP_BATTLE_RESERVE_TIME_RESP = 18017; //返回玩家当前的衅山阶段


		////图片战斗
		public const int IMAGE_FIGHT_INIT_REQ = 19000; //图片战斗界面初始化

		//图片战斗初始化响应
		public const int IMAGE_FIGHT_INIT_RESP = 19000; //图片战斗界面初始化

		////大乱斗
		public const int CLASH_INFO_REQ = 19100; //查询大乱斗界面数据
		public const int CLASH_GET_REWARD_REQ = 19102; //大乱斗领取奖励
		public const int CLASH_BUY_COUNT_REQ = 19103; //大乱斗购买次数
		public const int CLASH_MAX_RANK_REWARD_REQ = 19104; //大乱斗领取个人最高排名奖励
		public const int CLASH_SHOP_BUY_REQ = 19105; //大乱斗战令商店购买
		public const int RANDOM_FIGHT_LIST_REQ = 19106; //随机挑战名单请求

		//大乱斗
		public const int CLASH_INFO_RESP = 19100; //查询大乱斗界面数据
		public const int CLASH_NEW_INFO_RESP = 19101; //查询刷新一些数据
		public const int CLASH_GET_REWARD_RESP = 19102; //大乱斗领取奖励
		public const int CLASH_BUY_COUNT_RESP = 19103; //大乱斗购买次数
		public const int CLASH_MAX_RANK_REWARD_RESP = 19104; //大乱斗领取个人最高排名奖励
		

		//地下城
		//玩家匹配对战
		public const int ARENA_FIGHT_REQ = 19200; //对战消息
		public const int ARENA_FIGHT_READY_REQ = 19201; //准备消息
		
		//玩家匹配对战
		public const int ARENA_FIGHT_RESP = 19200; //对战消息
		public const int ARENA_FIGHT_STATUS_UPDATE_RESP = 19202; //对战房间状态
		public const int ARENA_PLAYER_CHANGE_ATTRIBUTE_FOR_STRING_RESP = 19203; //对战房间玩家字符属性变化
		public const int ARENA_PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP = 19204; //对战房间房间玩家数值属性变化
		public const int ARENA_FIGHT_OVER_RESP = 19005; //对战结束
		
		
		//新活动
		public const int WEEK_CHARGE_RANK_REQ = 20032;	//每周充值活动 排行榜
		

		////限时活动
		public const int ACTIVE_OPEN_SERVER_DATA_GET_REQ = 20000; //请求开服活动的数据
		public const int ACTIVE_OPEN_SERVER_CFG_GET_REQ = 20002; //请求开服活动的配置
		public const int ACTIVE_GET_RANK_DATA_REQ = 20003; //请求获取排行榜的数据
		public const int GET_ACTIVITY_INFO_REQ = 20004; //请求获取单个活动信息
		public const int GET_ACTIVITYS_INFO_REQ = 20005; //请求活动列表
		public const int EXCHANGE_ACTIVITY_REWARD_REQ = 20006; //兑换活动兑换奖励
		public const int GET_ACCUMULATION_RECHARGE_REQ = 20007; //请求累充活动信息
		public const int GET_OPEN_ACTIVITY_REQ = 20011; //请求抽卡活动信息
		public const int GET_CARD_REWARD_REQ = 20012; //请求领取抽卡奖励
		public const int GET_GROW_GIFT_REQ = 20015; //请求领取成长礼物
		public const int EXCHANGE_ACCUMULATION_REWARD_REQ = 20017; //兑换累充奖励
		public const int WHEEL_START_REQ = 20018; //请求旋转大转盘
		public const int GET_WHEEL_INFO_REQ = 20019; //请求大转盘活动信息
		public const int REFRESH_WHEEL_REQ = 20020; //请求兑换累充奖励
		public const int EXCHANGE_WHEEL_REQ = 20021; //请求兑换大转盘道具
		public const int ACTIVITY_ONLINE_TIME_QUERY_REQ = 20022; //获取在线实践活动信息
		public const int ACTIVITY_ONLINE_TIME_REWARD_REQ = 20023; //获取在线实践活动奖励
		public const int ACUMULATIVE_CONSUME_REWARD_REQ = 20026; //请求领取累计消耗奖励
		public const int SINGLE_CHARGE_ACTIVITY_REWARD_REQ = 20027; //领取单笔充值奖励
		public const int DAY_CHARGE_ACTIVITY_REWARD_REQ = 20028; //领取每日充值奖励
		public const int TIME_ACTIVITY_INFO_REQ = 20033; //领取限时活动信息
		public const int TIME_ACTIVITY_AWARD_REQ = 20034; //限时活动领奖
		public const int OPEN_SERVER_INVEST_REQ = 20035; //限时活动领奖
		public const int OPEN_SERVER_INVEST_REWARD_REQ = 20036; //限时活动领奖
		public const int TEAMWORK_ACT_REQ = 20041; //组队活动数据
		public const int TEAMWORK_REWARD_REQ = 20042; //组队活动奖励
		public const int TIME_ACTIVITY_GUILD_RANK_INFO_REQ = 20043; //限时活动公会排名信息
		public const int TIME_ACTIVITY_GUILD_POWER_RANK_INFO_REQ = 20045; //限时活动公会战力排名信息
		public const int RED_ENVELOPE_REQ = 20047; //领取红包
		public const int BREAK_EGG_REQ = 20051; //金蛋砸
		public const int GET_RANK_INFO_REQ = 20052;//排行榜信息
		public const int PEOPLE_BUY_REQ = 20053;//人气兑换
		public const int PEOPLE_EXCHANGE_REQ = 20054;//人气值兑换道具
		public const int ONE_ARM_BANDIT_SHAKE_REQ = 20056;//摇一摇转动摇杆
		public const int ONE_ARM_BANDIT_REWARD_REQ = 20057;//摇一摇中奖领奖
		public const int ACTIVE_ACTIVITY_REQ = 20060;//激活活动
		public const int ONE_ARM_BANDIT_MOUNT_FASHION_RIDE_REQ = 20062;//临时坐骑外观
		public const int ONE_ARM_BANDIT_EXCHANGE_REQ = 20064;//临时物品兑换
		public const int LUCK_DRAW_ACTIVITY_REQ = 20065; //抽奖请求
		public const int GET_FIRST_RECHARGE_GIFT_REQ = 20068;//领取首充礼包
		public const int LV_BUY_REQ = 20069;//等级购买福利请求
		/// <summary>
		/// The two wheels follow the same three-step layout: recharge info 20071, play 20072,
		/// reward 20073; buy info 20074, play 20075, reward 20076. The info codes are
		/// response-only. 20077 is shared by the best-config request and response.
		/// </summary>
		public const int WHEEL_GOLD_RECHARGE_PLAY_REQ = 20072; //摇动大转盘请求
		public const int WHEEL_GOLD_RECHARGE_REWARD_REQ = 20073; //领取大转盘奖励
		public const int WHEEL_GOLD_BUY_PLAY_REQ = 20075; //摇动大转盘请求
		public const int WHEEL_GOLD_BUY_REWARD_REQ = 20076; //领取大转盘奖励
		public const int WHEEL_GOLD_RECHARGE_BEST_REQ = 20077; //领取大转盘奖励
		public const int GET_DAILY_CUMULATIVE_RECHARGE_REWARD_REQ = 20078;//领取每日累充奖励
		
		//新活动回复
		public const int WEEK_CHARGE_RANK_RESP = 20032;
		
		public const int ACTIVE_OPEN_SERVER_DATA_GET_RESP = 20000; //开服活动完成度的数据返回
		public const int ACTIVE_OPEN_SERVER_DATA_UPDATE_RESP = 20001; //开服活动完成度的数据更新
		public const int ACTIVE_OPEN_SERVER_CFG_GET_RESP = 20002; //请求开服活动的配置返回
		public const int ACTIVE_GET_RANK_DATA_RESP = 20003; //请求获取排行榜的数据返回
		public const int GET_ACTIVITYS_INFO_RESP = 20005; //请求活动列表返回
		public const int GET_ACCUMULATION_RECHARGE_RESP = 20007; //请求累充活动信息
		public const int GET_SURPLUS_NUM_RESP = 20008; //获取企划活动库存
		public const int GET_CARD_INFO_RESP = 20009; //返回抽卡情况
		public const int GET_OPEN_ACTIVITY_RESP = 20011;
		public const int GET_CONTINUE_RECHARGE_RESP = 20013;//领取连充免费奖励
		public const int GROW_GIFT_INFO_RESP = 20014; //返回成长礼包信息
		public const int ACCUMULATION_ACTIVITY_RESP = 20016; //响应征途活动
		public const int WHEEL_START_RESP = 20018; //请求旋转大转盘
		public const int GET_WHEEL_INFO_RESP = 20019; //请求大转盘活动信息
		public const int ACTIVITY_ONLINE_TIME_QUERY_RESP = 20022; //获取在线实践活动信息返回
		public const int ACTIVITY_ONLINE_TIME_REWARD_RESP = 20023; //获取在线实践活动奖励返回
		public const int CUMULATIVE_RECHARGE_CONSUME_INFO_RESP = 20024; //累计充值消耗活动返回
		public const int CONTINUE_RECHARGE_INFO_RESP = 20025; //连充活动返回
		public const int SINGLE_CHARGE_ACTIVITY_INFO_RESP = 20030; //返回单笔充值活动数据
		public const int DAY_CHARGE_ACTIVITY_INFO_RESP = 20031; //返回每日充值活动数据
		public const int TIME_ACTIVITY_INFO_RESP = 20033; //限时活动信息
		public const int TIME_ACTIVITY_AWARD_RESP = 20034; //限时活动奖励
		public const int OPEN_SERVER_INVEST_GLOBAL_STATE_RESP = 20037; //返回全局投资状态
		public const int OPEN_SERVER_INVEST_STATE_RESP = 20038; //返回全局状态
		public const int OPEN_SERVER_INVEST_RANK_RESP = 20039; //返回排行榜信息
		public const int GUILD_PK_ACTIVITY_INFO_RESP = 20040; //返回公会某项活动状态
		public const int TEAMWORK_ACT_RESP = 20041; //组队活动数据
		public const int TIME_ACTIVITY_GUILD_RANK_INFO_RESP = 20043; //限时活动公会排名信息
		public const int TIME_ACTIVITY_GUILD_POWER_RANK_INFO_RESP = 20045; //限时活动公会要战力排名信息
		public const int MERGE_EXP_STATE_RESP = 20046; //发送合服效果状态
		public const int RED_ENVELOPE_INFO_RESP = 20048; //领取红包
		public const int RED_ENVELOPE_RESULT_RESP = 20049; //领取红包
		public const int BREAK_EGG_TIMES_RESP = 20050; //砸金蛋剩余次数
		public const int BREAK_EGG_RESP = 20051; //销毁金蛋
		public const int GET_RANK_INFO_RESP = 20052;//排行榜信息
		public const int PEOPLE_BUY_INFO_RESP = 20055;//抽取人气值
		public const int ONE_ARM_BANDIT_STATE_RESP = 20058; //一元夺宝状态
		public const int ONE_ARM_BANDIT_HISTORY_RESP = 20059; //一元夺宝中奖名单
		/// <summary>
		/// CUMULATIVE_DAY_RECHARGE_RESP at 20078 is declared before 20061. It pairs by number with
		/// GET_DAILY_CUMULATIVE_RECHARGE_REWARD_REQ.
		/// </summary>
		public const int CUMULATIVE_DAY_RECHARGE_RESP = 20078;//每日累充数据
		public const int FUND_DAY_RECHARGE_RESP = 20061;//基金投资充值天数返回
		public const int ONE_ARM_BANDIT_MOUNT_FASHION_RIDE_RESP = 20062; //临时坐骑外观 1坐骑 2时装
		public const int ONE_ARM_BANDIT_EXCHANGE_INFO_RESP = 20063; //临时物品兑换玩家已兑换的数量
		public const int LUCK_DRAW_ACTIVITY_INFO_RESP = 20066; //返回抽奖活动次数
		public const int FIRST_RECHARGE_GIFT_STATE_RESP = 20067;//首充礼包领取状态返回
		public const int LV_BUY_RESP = 20069;//等级购买返回
		public const int LV_BUY_INFO_RESP = 20070;//等级购买信息
		public const int WHEEL_GOLD_RECHARGE_INFO_RESP = 20071; //充值转盘
		public const int WHEEL_GOLD_RECHARGE_PLAY_RESP = 20072; //摇动大转盘返回
		public const int WHEEL_GOLD_RECHARGE_REWARD_RESP = 20073; //领取充值转盘奖励返回
		public const int WHEEL_GOLD_BUY_INFO_RESP = 20074; //充值转盘
		public const int WHEEL_GOLD_BUY_PLAY_RESP = 20075; //摇动大转盘返回
		public const int WHEEL_GOLD_BUY_REWARD_RESP = 20076; //领取充值转盘奖励返回
		public const int WHEEL_GOLD_RECHARGE_BEST_RESP = 20077; //转盘法则最大配置
		//护送
		public const int START_ESCORT_REQ = 21000; //开始马车护送
		public const int COMMIT_ESCORT_REQ = 21001; //提交马车护送
		public const int OPEN_DAILY_ESCORT_REQ = 21004; //开始押镖
		public const int START_DAILY_ESCORT_REQ = 21005; //提交押镖
		public const int REFRESH_DAILY_ESCORT_REQ = 21006; //刷新押镖
		
		//护送返回
		public const int PLAYER_CARGOS_RESP = 21002; //玩家马车数量
		public const int PLAYER_DAILY_ESCORTS_RESP = 21003; //玩家每日押镖
		public const int REFRESH_DAILY_ESCORT_RESP = 21006; //玩家每日押镖刷新返回
		
		//时装
		public const int FASHION_ACTIVE_REQ = 23001; //时装激活
		public const int FASHION_INFO_REQ = 23002; //时装信息
		public const int DRESS_FASHION_REQ = 23003; //时装穿戴
		public const int FASHION_HIDDEN_REQ = 23004; //请求隐藏时装
		
		public const int FASHION_INFO_RESP = 23002; //时装信息返回
		public const int FASHION_HIDDEN_RESP = 23004; //请求隐藏时装返回
		
		//卡牌
		public const int GET_ALL_PLAYER_CARD_INFO_REQ = 25001;	//请求获取所有玩家卡牌信息
		public const int RAISE_STAR_REQ = 25002;	//请求提升卡牌星级
		public const int ACTIVE_COMBINATION_REQ = 25003;  //请求激活卡牌组合
		public const int GOODS_CHANGE_REQ = 25004;	//请求有卡牌物品变化
		
		public const int GET_ALL_PLAYER_CARD_INFO_RESP = 25001;	//回应获取所有玩家卡牌信息
		public const int RAISE_STAR_RESP = 25002;	//回应升星
		public const int ACTIVE_COMBINATION_RESP = 25003;	//回应激活卡牌组合
		
		//坐骑
		public const int MOUNT_SKILL_PRACTICE_REQ = 26006; //请求坐骑技能修炼
		public const int MOUNT_GET_REQ = 26000; //请求获取坐骑信息
		public const int MOUNT_UP_DOWN_WILLING_REQ = 26002; //请求上下坐骑虚拟坐骑
		public const int MOUNT_UP_DOWN_REAL_REQ = 26003; //请求上下坐骑真实坐骑
		public const int MOUNT_PRACTICE_REQ = 26004; //请求坐骑修炼
		
		public const int MOUNT_ACTIVITY_REWARD_REQ = 26013; //请求领取奇骑活动奖励
		public const int GEMSTONE_ACTIVITY_INFO_REQ = 26015; //请求宝石活动信息
		public const int GEMSTONE_ACTIVITY_REWARD_REQ= 26016; //请求领取宝石活动奖励
		public const int KILL_BOSS_ACTIVITY_REWARD_REQ= 26018; //领取击杀boss奖励
		public const int WING_ACT_REWARD_REQ= 26019; //请求领取器灵活动奖励
		public const int MOUNT_CHANGE_FASHION_REQ = 26022; //请求变更坐骑时装
		public const int MOUNT_ACTIVE_FASHION_REQ = 26023; //激活坐骑时装
		public const int MOUNT_UPSTAGE_REQ = 26024; //激活坐骑时装
		public const int MOUNT_FASHION_UPLV_REQ = 26025; //激活坐骑时装

		public const int MOUNT_GET_RESP = 26000; //请求获取坐骑信息返回
		/// <summary>
		/// MOUNT_UP_DOWN_RESP at 26002 shares its number with the virtual mount request. The real
		/// mount request, 26003, has no response constant.
		/// </summary>
		public const int MOUNT_UP_DOWN_RESP = 26002; //请求上下坐骑返回
		public const int MOUNT_PRACTICE_RESP = 26004; //请求坐骑修炼返回
		public const int MOUNT_SOUL_PRACTICE_RESP = 26010; //请求坐骑器灵获得
		public const int MOUNT_ACTIVITY_INFO_RESP = 26014; //请求奇骑炎污活动信息返回
		public const int GEMSTONE_ACTIVITY_INFO_RESP = 26015; //请求宝石活动信息
		public const int KILL_BOSS_ACTIVITY_INFO_RESP = 26017; //下发击杀boss活动信息
		public const int WING_ACT_INFO_RESP = 26020; //请求器灵活动信息
		public const int KILL_SPECIAL_BOSS_ACTIVITY_INFO_RESP = 26021; //请求特殊boss活动奖励
		public const int MOUNT_FASHION_UPLV_RESP = 26025; //升级坐骑时装返回
		
		//翅膀
		public const int WING_GET_REQ = 27000; //请求获取翅膀信息
		public const int WING_PRACTICE_REQ = 27001; //翅膀修炼
		public const int WING_CHANGE_FASHION_REQ = 27002; //请求变更翅膀时装
		public const int WING_ACTIVE_FASHION_REQ = 27003; //请求激活翅膀时装
		public const int WING_UPSTAGE_REQ = 27004; //请求翅膀升阶
		public const int WING_FASHION_UPLV_REQ = 27005; //请求翅膀时装升阶

		public const int WING_GET_RESP = 27000; //请求获取翅膀信息返回
		public const int WING_FASHION_UPLV_RESP = 27005; //请求翅膀时装升阶返回
		
		//面板
		public const int PANEL_OPEN_REQ = 31001; //面板上传开-true 关-false
		public const int PANEL_BUTTON_PUSH_REQ = 31002; //专用面板点击之后服务端记录事件
		public const int PANEL_OPEN_RESP = 31001; //服务器返回面板是否开启
		
		//副本
		public const int DUNGEON_ENTER_REQ = 32001; //进入副本
		public const int DUNGEON_LEAVE_REQ = 32002; //退出副本
		public const int DUNGEON_INFO_REQ = 32004; //副本信息
		/// <summary>
		/// DUNGEON_MAIN_LINE_TRANSFER_BOSS_REQ and OUTDOOR_LINE_INFO_RESP are both 32020. Likewise
		/// 32075 is shared by DUNGEON_BOSS_RESET_REQ and DUNGEON_REWARD_STATISTICS_RESP, and 32076
		/// by DUNGEON_MAIN_LINE_RESET_REQ and TEAM_BOSS_DAMAGE_RESP.
		/// </summary>
		public const int DUNGEON_MAIN_LINE_TRANSFER_BOSS_REQ = 32020; //挑战boss
		public const int QUIT_BOSS_MAP_REQ = 32021; //挑战退出
		public const int DUNGEON_MAIN_LINE_LAYER_REQ = 32025; //挑战指定层数
		public const int DUNGEON_MAIN_LINE_ONE_KEY_REQ = 32015; //主线副本一键挂机
		public const int ENTER_NEXT_CHONGLOU_REQ = 32003; //进入下一层
		public const int DUNGEON_CHONGLOU_RESET_REQ = 32011; //重楼重置
		public const int DUNGEON_CHONGLOU_ONE_KEY_FINISH_REQ = 32012; //重楼一键通关
		public const int DUNGEON_CHONGLOU_ONE_KEY_FINISH_FINISH_REQ = 32013; //重楼一键通关结束
		public const int DUNGEON_CHONGLOU_BUFF_REQ = 32016; //重楼buff
		public const int DUNGEON_CHONGLOU_VIP_ADD_RESET_TIMES_REQ = 32017; //重楼 VIP加次数
		public const int ADVENTURE_QUERY_ALL_REQ = 32050; //历练之境
		public const int ACTIVE_ADVENTURE_REQ = 32051; //激活
		public const int ENTER_ADVENTURE_REQ = 32053; //进入历练之境
		public const int DUNGEON_ADVENTURE_INVITE_REQ = 32058; //勇闯历练之境
		public const int DUNGEON_ADVENTURE_RESPONSE_REQ = 32059; //答复勇闯历练之境
		public const int DUNGEON_TEAM_BOSS_REWARD_REQ = 32063; //多人副本boss boss奖励
		public const int DUNGEON_PICKED_REQ = 32067; //新副本拾取
		public const int NEXT_WAVE_MON_REQ = 32069; //请求下波怪
		public const int DUNGEON_BOSS_BUY_REQ = 32071; //副本boss购买
		public const int DUNGEON_GUILD_RESET_REQ = 32072; //副本的学识重置请求
		public const int DUNGEON_ADVENTURE_REWARD_REQ = 32073; //历练之境的奖励请求
		public const int DUNGEON_WHERE_IS_MON_REQ = 32074; //防沉迷寻找怪物请求
		public const int DUNGEON_BOSS_RESET_REQ = 32075; //副本boss重置消息
		public const int DUNGEON_MAIN_LINE_RESET_REQ = 32076; //主线副本重置消息
		public const int DUNGEON_BOSS_ONE_KEY_REQ = 32077; //精英副本一键清怪消息
		public const int UNDERGROUND_PALACE_REQ = 32078; //地宫竞速地图进度请求
		public const int DUNGEON_VIP_INFO_REQ = 32079; //副本VIP信息
		public const int DUNGEON_SINGLE_INFO_REQ = 32080; //除主线、精英、重楼外的All副本返回数据
		
		public const int DUNGEON_ENTER_RESP = 32001; //进入副本
		public const int DUNGEON_LEAVE_RESP = 32002; //退出副本
		public const int DUNGEON_INFO_RESP = 32004; //副本信息
		public const int DUNGEON_ACCMPLISHED_RESP = 32008; //副本完成
		public const int DUNGEON_PROGRESS_RESP = 32009; //副本进度
		public const int DUNGEON_STATE_TIME_RESP = 32018; //副本过阶段的时间
		
		public const int DUNGEON_MAIN_LINE_INFO_RESP = 32007; //副本主线信息
		public const int DUNGEON_MAIN_LINE_LAYER_RESP = 32025; //挑战指定层数
		public const int DUNGEON_MAIN_LINE_ONE_KEY_RESP = 32015; //主线副本一键挂机
		
		public const int DUNGEON_CHONGLOU_INFO_RESP = 32006; //副本重楼
		public const int DUNGEON_CHONGLOU_NODE_ACOMPLISHED_RESP = 32010; //副本重楼节点完成
		public const int DUNGEON_CHONGLOU_STATE_RESP = 32011; //副本重楼状态
		public const int DUNGEON_CHONGLOU_BUFF_RESP = 32016; //副本重楼buff
		public const int DUNGEON_CHONGLOU_VIP_ADD_RESET_TIMES_RESP = 32017; //副本重楼 VIP加次数
		
		public const int DUNGEON_BOSS_TIMES_RESP = 32014; //boss防沉迷
		
		public const int OUTDOOR_LINE_INFO_RESP = 32020; //野外线信息 
		public const int DUNGEON_GUILD_SINGLE_STATE_RESP = 32022; //公会副本状态
		
		public const int ADVENTURE_QUERY_ALL_RESP = 32050; //历练之境
		public const int ADVENTURE_ACTIVE_RESP = 32051; //历练交易列表返回
		public const int DUNGEON_EXTRA_DATA_RESP = 32055; //副本额外通过反馈发的数据
		public const int DUNGEON_ADVENTURE_INFO_RESP = 32057; //历练副本队伍通知
		public const int DUNGEON_ADVENTURE_INVITE_RESP = 32058; //勇闯历练之境
		public const int WORLD_BOSS_RANK_RESP = 32056; //BOSS的个人伤害排名
		public const int DUNGEON_TEAM_BOSS_STATE_RESP = 32060; //多人副本boss 状态同步
		public const int DUNGEON_TEAM_BOSS_KILL_RANK_RESP = 32061; //多人副本boss 杀手排行榜
		public const int DUNGEON_TEAM_BOSS_OVER_RESP = 32062; //多人副本boss boss死亡通知
		public const int DUNGEON_TEAM_BOSS_REWARD_RESP = 32063; //多人副本boss 奖励
		public const int DUNGEON_WAVE_INFO_RESP = 32064; //新副本
		public const int DUNGEON_PICKED_RESP = 32067; //新副本拾取
		public const int DUNGEON_REWARD_RESP = 32068; //领取的奖励
		public const int CHONGLOU_SKIP_LAYERS_RESP = 32070; //重楼跳层数
		public const int DUNGEON_WHERE_IS_MON_RESP = 32074; //防沉迷寻找怪物返回
		public const int DUNGEON_REWARD_STATISTICS_RESP = 32075; //通知获得奖励统计
		public const int TEAM_BOSS_DAMAGE_RESP = 32076; //主线boss伤害
		public const int DUNGEON_BOSS_ONE_KEY_RESP = 32077; //精英副本一键清怪消息
		public const int DUNGEON_VIP_INFO_RESP = 32079; //副本VIP信息
		public const int DUNGEON_SINGLE_INFO_RESP = 32080; //除主线、精英、重楼外的All副本返回数据

		//公会
		public const int GUILD_DUNGEON_REQ = 40058;					//请求进入公会副本
		public const int GUILD_REWARD_REQ = 40059;					//领取公会收入
		public const int GUILD_LIST_REQ = 40000;					//公会列表请求
		public const int MEMBER_LIST_REQ = 40001;					//公会成员列表请求
		public const int RELATIONSHIP_LIST_REQ = 40002;				//公会关系列表请求
		public const int GUILD_CREATE_REQ = 40003;					//公会创建请求
		public const int GUILD_QUIT_REQ = 40004;					//公会退出请求
		public const int DONATE_CURRENCY_REQ = 40005;				//公会捐赠扣钱
		public const int GUILD_MANAGE_REQ = 40006;					//公会管理请求
		public const int MEMBER_MANAGE_REQ = 40007;					//成员管理请求
		public const int RELATIONSHIP_MANAGE_REQ = 40008;			//关系管理请求
		public const int GUILD_INVOTE_REQ = 40009;					//公会邀请请求
		public const int RESPONSE_PETITION_REQ = 40010;				//响应公会邀请请求
		public const int EVEN_LIST_REQ = 40011;						//公会历史/留言/邮件请求
		public const int GUILD_DETAIL_INFO_REQ = 40012;				//公会详细数据请求
		public const int MEMBER_DETAIL_INFO_REQ = 40013;			//成员详细数据请求
		public const int PETITION_PLAYER_REQ = 40014;				//直接申请成为公会成员
		public const int GUILD_INVOTE_LIST_FOR_MASTER_REQ = 40015;	//界面公会向成员发送的邀请
		public const int GUILD_INVOTE_LIST_FOR_PLAYER_REQ = 40016;	//玩家自己收到的公会邀请
		public const int GUILD_NOTICE_CHANGE_REQ = 40017;			//修改公会宣言和入会公告
		public const int RELATIONSHIP_INVOTE_LIST_REQ = 40018;		//公会发出给联盟、帮派的邀请列表
		public const int RELATIONSHIP_BEINVOTE_LIST_REQ = 40019;	//公会收到的邀请列表
		public const int GUILD_GET_INFO_REQ = 40020;				//公会取信息请求
		public const int GUILD_DONATE_DAY_LIST_REQ = 40021;			//公会当日贡献排行榜
		public const int GUILD_GET_RANK_INFO_REQ = 40030;			//公会取排名信息请求
		public const int GUILD_MANOR_INFO_REQ = 40040;				//领土战信息请求
		public const int GUILD_MANOR_APPLY_REQ = 40041;				//领土战报名请求
		public const int GUILD_MANOR_AWARD_REQ = 40042;				//领土奖励请求
		public const int GUILD_MANOR_BOSS_REQ = 40043;				//领土boss血量请求
		public const int ENTER_MANOR_REQ = 40046;					//进入领土战地图
		public const int GUILD_SHOP_BUY_REQ = 40050;				//公会商店购买请求
		public const int GUILD_DUNGEON_ENTER_REQ = 40051;			//公会副本进入请求
		public const int GUILD_DUNGEON_GUILD_REWARD_REQ = 40055;	//公会副本公会领取
		public const int OPEN_CHECK_REQ = 40057;					//系统开启检查
		public const int GUILD_TREE_INFO_REQ = 40061;				//圣树请求信息
		public const int GUILD_TREE_CULTURE_REQ = 40062;			//圣树培养
		public const int GUILD_TREE_COLLECT_REQ = 40063;			//圣树领取
		public const int GUILD_TREE_REWARD_REQ = 40064;				//圣树奖励查询
		public const int GUILD_MANOR_BOX_TRANSFER_REQ = 40065;		//领土战箱子传送
		public const int GUILD_STORAGE_INFO_REQ = 40067;			//公会仓库
		public const int GUILD_STORAGE_BUY_REQ = 40068;				//公会仓库购买
		public const int GUILD_STORAGE_DISCARD_REQ = 40069;			//公会仓库废弃
		public const int DO_GUILD_PRESENT_REQ = 40070;				//进行公会表态
		public const int GUILD_LEARN_SKILL_REQ = 40076;				//学习公会技能
		public const int GUILD_RED_ENVOLOPE_INFO_REQ = 40077;		//公会赠送红包请求
		public const int GUILD_RED_ENVOLOPE_GIVE_REQ = 40078;		//公会获取红包请求
		public const int GUILD_RED_ENVOLOPE_GET_REQ = 40079;		//领取公会红包请求
		public const int GUILD_STORAGE_DONATE_REQ = 40080;		//公会仓库捐献
		
		//公会响应
		public const int GUILD_DUNGEON_RESP = 40058;				//公会副本信息
		public const int GUILD_LIST_RESP = 40000;					//公会列表请求返回
		public const int MEMBER_LIST_RESP = 40001;					//公会成员列表请求返回
		public const int RELATIONSHIP_LIST_RESP = 40002;			//公会关系列表请求返回
		public const int GUILD_CREATE_RESP = 40003;					//公会创建请求返回
		public const int GUILD_QUIT_RESP = 40004;					//公会退出请求返回
		public const int DONATE_CURRENCY_RESP = 40005;				//公会捐赠扣钱返回
		public const int GUILD_MANAGE_RESP = 40006;					//公会管理请求返回
		public const int MEMBER_MANAGE_RESP = 40007;				//成员管理请求返回
		public const int RELATIONSHIP_MANAGE_RESP = 40008;			//关系管理请求返回
		public const int GUILD_INVOTE_RESP = 40009;					//公会邀请请求返回
		public const int RESPONSE_PETITION_RESP = 40010;			//响应公会邀请请求返回
	    /// <summary>
	    /// PETITION_PLAYER_RESP at 40014 is declared before 40011. Its value still pairs it with
	    /// PETITION_PLAYER_REQ.
	    /// </summary>
	    public const int PETITION_PLAYER_RESP = 40014;				//直接申请成为公会成员返回
		public const int EVEN_LIST_RESP = 40011;					//公会历史/留言/邮件请求返回
		public const int GUILD_DETAIL_INFO_RESP = 40012;			//公会详细数据请求返回
		public const int MEMBER_DETAIL_INFO_RESP = 40013;			//成员详细数据请求返回
		public const int GUILD_INVOTE_LIST_FOR_MASTER_RESP = 40015;	//界面公会向成员发送的邀请返回
		public const int GUILD_INVOTE_LIST_FOR_PLAYER_RESP = 40016;	//玩家自己收到的公会邀请返回
		public const int GUILD_NOTICE_CHANGE_RESP = 40017;			//修改公会宣言和入会公告返回
		public const int RELATIONSHIP_INVOTE_LIST_RESP = 40018;		//公会发出给联盟、帮派的邀请列表返回
		public const int RELATIONSHIP_BEINVOTE_LIST_RESP = 40019;	//公会收到的邀请列表返回
		public const int GUILD_GET_INFO_RESP = 40020;				//公会取信息请求返回
		public const int GUILD_DONATE_DAY_LIST_RESP = 40021;		//公会当日贡献排行榜返回
		public const int GUILD_GET_RANK_INFO_RESP = 40030;			//公会取排名信息请求返回
		public const int GUILD_MANOR_INFO_RESP = 40040;				//领土战信息请求返回
		public const int GUILD_MANOR_APPLY_RESP = 40041;			//领土战报名请求返回
		public const int GUILD_MANOR_AWARD_RESP = 40042;			//领土奖励请求返回
		public const int GUILD_MANOR_BOSS_RESP = 40043;				//领土boss血量请求返回
		public const int GUILD_MANOR_AWARD_STATE_RESP = 40044;		//领土奖励通知开启
		public const int GUILD_MANOR_STAGE_RESP = 40045;			//领土战阶段推送
		public const int ENTER_MANOR_RESP = 40046;					//进入领土返回
		public const int GUILD_WAR_RANK_RESP = 40047;				//公会战排行榜
		public const int GUILD_BOSS_HP_RESP = 40048;				//月挑boss 血量推送
		public const int GUILD_WAR_FIGHT_INFO_RESP = 40049;			//公会战对战数据
		public const int GUILD_DUNGEON_RANK_RESP = 40052;			//公会副本排行
		public const int GUILD_DUNGEON_REWARD_RESP = 40053;			//公会副本个人奖励
		public const int GUILD_DUNGEON_GUILD_STATE_RESP = 40054;	//公会副本个人状态信息
		public const int GUILD_DUNGEON_GUILD_REWARD_RESP = 40055;	//公会副本公会奖励
		public const int GUILD_MANOR_READY_RESP = 40056;			//领土战倒计时广播
		public const int GUILD_DUNGEON_FINISH_TIME_RESP = 40060;	//公会副本结束时间
		public const int GUILD_TREE_INFO_RESP = 40061;				//圣树返回信息
		public const int GUILD_MANOR_BOX_TRANSFER_RESP = 40065;		//领土战箱子传送返回
		public const int GUILD_WAR_RESULT_RESP = 40066;				//公会战结果数据
		public const int GUILD_STORAGE_INFO_RESP = 40067;			//公会仓库
		public const int GUILD_PRESENT_STATUS_RESP = 40071;			//公会表态状态
		public const int GUILD_PRESENT_INFO_RESP = 40072;			//公会表态信息（每日刷新）
		public const int GUILD_SKILL_RESP = 40075;					//公会技能
		public const int GUILD_LEARN_SKILL_RESP = 40076;			//学习公会技能返回
		public const int GUILD_RED_ENVOLOPE_INFO_RESP = 40077;		//公会赠送红包返回
		public const int GUILD_RED_ENVOLOPE_GIVE_RESP = 40078;		//公会获取红包返回
		public const int GUILD_RED_ENVOLOPE_GET_RESP = 40079;		//领取公会红包返回
		
		
		
		//交易
		public const int TRANSACTION_REQUEST_REQ = 41000;	//发起交易
		public const int TRANSACTION_RESPONSE_REQ = 41001;	//响应交易
		public const int TRANSACTION_PUSH_GOODS_REQ = 41002;	//交易放入物品
		public const int TRANSACTION_SET_STATE_REQ = 41003;	//交易设置状态
		public const int TRANSACTION_CANCEL_REQ = 41004;	//取消交易
		public const int TRANSACTION_CANCEL_GOODS_REQ = 41010;	//取消交易物品
		public const int TRANSACTION_CLEAN_REQUEST_REQ = 41011;	//清理申请
		
		//拍卖
		public const int AUCTION_INFO_REQ = 41020;			//请求珍宝阁
		public const int AUCTION_PUT_ON_SHELVES_REQ = 41021;//上架
		public const int AUCTION_BUY_REQ = 41022;			//购买
		public const int AUCTION_PUT_OFF_SHELVES_REQ = 41023;//下架
		public const int AUCTION_SELF_INFO_REQ = 41024;		//请求个人拍卖信息
		public const int AUCTION_MODIFY_REQ = 41025;		//修改
		public const int AUCTION_SELF_LOG_REQ = 41026;		//请求日志
		public const int GET_AUCTION_INFO_REQ = 41028;		//请求珍宝阁单个物品
		public const int AUCTION_SELF_LOG_READ_REQ = 41029;		//请求珍宝阁单个物品
		

		public const int TRANSACTION_REQUEST_RESP = 41000;	//发起交易返回
		public const int TRANSACTION_REFRESH_GOODS_RESP = 41002;	//交易放入物品返回
		public const int TRANSACTION_REFRESH_STATE_RESP = 41003;	//交易设置状态返回
		public const int TRANSACTION_CANCEL_RESP = 41004;	//取消交易返回
		public const int TRANSACTION_LINK_RESP = 41005; //交易连接返回
		public const int TRANSACTION_REQUEST_INFO_RESP = 41006;	//别人发起的交易通知界面
		public const int TRANSACTION_FINISH_RESP = 41011;	//交易完成
		
		//拍卖
		public const int AUCTION_INFO_RESP = 41020;			//请求珍宝阁返回
		public const int AUCTION_PUT_ON_SHELVES_RESP = 41021;//上架返回
		public const int AUCTION_BUY_RESP = 41022;			//购买返回
		public const int AUCTION_PUT_OFF_SHELVES_RESP = 41023;//下架返回
		public const int AUCTION_SELF_INFO_RESP = 41024;	//请求个人拍卖信息返回
		public const int AUCTION_INFO_CHANGED_RESP = 41027;	//请求个人拍卖信息返回
		public const int AUCTION_MODIFY_RESP = 41025;		//修改返回
		public const int AUCTION_SELF_LOG_RESP = 41026;		//请求日志返回
		
		

		//人物任务
		public const int TASK_LIST_REQ = 42000; //请求任务列表
		public const int TASK_ACESS_REQ = 42001; //接受任务
		public const int TASK_REWARD_REQ = 42002; //完成任务
		public const int TASK_TALK_REQ = 42010;//开始对话
		public const int TASK_VIP_FINISH_TASK_REQ = 42003; //VIP完成任务
		public const int TASK_GOON_TASK_REQ = 42004; //继续任务
		public const int TASK_VIP_BUY_DAY_COUNT_REQ = 42005; //VIP购买免费次数
		public const int TASK_VIP_FINISH_ALL_TASK_REQ = 42006; //一键完成任务
		public const int TASK_TARGET_TRANSFER_REQ = 42007; //一键传答
		public const int DAILY_TASK_REFRESH_REQ = 42009; //日常任务刷新
		public const int DAILY_TASK_STAR_REFRESH_REQ = 42015; //日常任务刷新
		public const int DAILY_TASK_FINISH_REQ = 42011; //一键完成
		public const int DAILY_TASK_ONE_KEY_REQ = 42012; //一键完成
		public const int DAILY_TASK_REWARD_REQ = 42013; //一键完成
		public const int TASK_CHAT_REQ = 42014; //一键完成
		public const int DAILY_OFFER_TASK_REFRESH_REQ = 42017; //完成悬赏任务
		public const int DAILY_OFFER_TASK_REWARD_REQ = 42018; //完成悬赏任务

		public const int TASK_LIST_RESP = 42000; //请求任务列表返回
		public const int TASK_ACESS_RESP = 42001; //接受任务返回
		public const int TASK_REWARD_RESP = 42002; //完成任务返回
		public const int TASK_VIP_BUY_DAY_COUNT_RESP = 42005; //VIP购买免费次数返回
		public const int TASK_VIP_FINISH_ALL_TASK_RESP = 42006; //一键完成返回
		public const int TASK_TARGET_TRANSFER_RESP = 42007; //一键传答返回
		public const int TASK_ONE_KEY_REWARD_RESP = 42008; //一键完成奖励返回
		public const int DAILY_TASK_INFO_RESP = 42014;//日常任务返回
		
		public const int DAILY_OFFER_TASK_INFO_RESP = 42016;//悬赏任务返回
		
		//邮箱
		public const int MAIL_LIST_REQ = 44000;//获取邮件列表请求
		public const int MAIL_READ_REQ = 44001;//领取邮件请求
		public const int MAIL_DELETE_REQ = 44002;//删除邮件请求
		public const int MAIL_GETATTACHMENT_REQ = 44003;//删除邮件附件请求
		public const int BATCH_MAIL_GETATTACHMENT_REQ = 44005;//批量附件领取请求
		//邮箱
		public const int MAIL_LIST_RESP = 44000;//获取邮件列表回复
		public const int MAIL_READ_RESP = 44001;//领取邮件回复
		public const int MAIL_DELETE_RESP = 44002;//删除邮件回复
		public const int MAIL_GETATTACHMENT_RESP = 44003;//删除邮件附件回复
		public const int MAIL_INFROM_NEW_RESP = 44004;//提示玩家有新邮件到达
		
		//排行榜
		public const int RANK_GUILD_LEVEL_REQ = 45000;//公会排行
		public const int RANK_POWER_REQ = 45001;//战斗力排行榜
		public const int RANK_POWER_BY_PC_REQ = 45002;//战斗力排行榜
		
		public const int RANK_GUILD_LEVEL_RESP = 45000;//返回公会排行标
		public const int RANK_POWER_RESP = 45001;//返回战斗力排行榜
		
		//元宝商店
		public const int MALL_SHOPLIST_REQ = 46000;//请求商店
		public const int MALL_BUYSHOP_REQ = 46001;//请求购买商店
		public const int GET_GIFT_REQ = 46003;//请求领取充值礼包
		public const int LEVEL_SALE_LIST_REQ = 46010;//请求等级礼包列表
		public const int LEVEL_SALE_BUY_REQ = 46011;//请求购买等级礼包
		public const int QUICK_BUY_REQ = 46020;//快捷购买
		public const int PROBABILITY_SHOP_INFO_REQ = 46021;//概率商店数据
		public const int PROBABILITY_SHOP_REFRESH_REQ = 46022;//概率商店手动刷新
		public const int PROBABILITY_SHOP_BUY_REQ = 46023;//概率商店购买请求
		public const int BUY_SHOP_GOODS_REQ = 46025; //购买特价商品
		public const int REFRESH_SHOP_REQ = 46026; //刷新商城 

		public const int MALL_SHOPLIST_RESP = 46000;//返回商品列表
		public const int MALL_BUYSHOP_RESP = 46001;//返回购买结果
		public const int MALL_CHANGE_RESP = 46002;//同步人民币和钻石更新
		public const int GET_GIFT_RESP = 46003;//返回领取充值礼包结果
		public const int GIFT_LIST_RESP = 46004;//消费后通知可以领取的礼包
		public const int MALL_REFRESH_INFROM_RESP = 46005;//商店刷新请求返回结果
		public const int LEVEL_SALE_LIST_RESP = 46010;//返回等级礼包列表
		public const int LEVEL_SALE_BUY_RESP = 46011;//返回购买等级礼包
		public const int QUICK_BUY_RESP = 46020;	//掉钻石物品
		public const int PROBABILITY_SHOP_INFO_RESP = 46021;//概率商店返回参数
		public const int PROBABILITY_SHOP_BUY_RESP = 46023;//概率商店购买返回
		public const int NEW_SHOP_INFO_RESP = 46024; //新商店信息返回


		//消息传送
		public const int CHAT_REQ = 61001;
		/// <summary>
		/// GM_CMD_REQ and TIPS_RESP are both 61002. A received 61002 is therefore read as
		/// TIPS_RESP.
		/// </summary>
		public const int GM_CMD_REQ = 61002; //GM请求
		
		public const int CHAT_REQUEST_HISTORY_REQ = 61003; //请求聊天记录
		public const int CHAT_REQUEST_ITEM_REQ = 61004; //请求聊天记录
		public const int CHAT_REQUEST_SOUND_REQ = 61010;//请求聊天记录
		public const int LOG_REQ = 61011;//打日志
		/// <summary>
		/// Chat block, blacklist and block cancel use 61012 to 61014. Only the blacklist code,
		/// 61013, has a response constant.
		/// </summary>
		public const int CHAT_BLOCK_REQ = 61012;
		public const int BLACK_LIST_REQ = 61013;
		public const int CHAT_BLOCK_CANCEL_REQ = 61014;
		
		public const int BLACK_LIST_RESP = 61013;
		/// <summary>
		/// COMMON_ERROR_RESP at 61000 is the lowest code in the chat band and has no request
		/// constant of the same number.
		/// </summary>
		public const int COMMON_ERROR_RESP = 61000;
		public const int CHAT_RESP = 61001;
		public const int TIPS_RESP = 61002;  
		
		public const int CHAT_REQUEST_SOUND_RESP = 61010; 
		public const int CHAT_REQUEST_HISTORY_RESP = 61003; 
		public const int CHAT_REQUEST_ITEM_RESP = 61004;
		public const int LOG_RESP = 61011;
	}
}
