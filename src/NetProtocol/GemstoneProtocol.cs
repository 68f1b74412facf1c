/*
 * Item and equipment messages: gem socketing by column and cell, god armor and god weapon upgrades
 * and training, item decomposition, compose, evolve, strengthen, move, sell and use, plus shop
 * purchases and equipment attribute swaps. Requests name items by long id, and most responses
 * return a single status or result byte whose codes are listed beside the field.
 * GemstoneColumnInfo holds an array of GemstoneCellInfo, so a socket is located by its column and
 * then its cell. Every type has fields only, and arrays and references stay null until assigned.
 */
using UnityEngine;
using PureMVC.Interfaces;


namespace NetProtocol {
    public class DecomposeList {
        public long cfg_id;//道具配置id
        /// <summary>
        /// A byte count, so one entry cannot describe more than 255 items.
        /// </summary>
        public byte num; //道具数量
        public byte bind;//是否绑定
    }

    public class GemstoneCellInfo {
        /// <summary>
        /// A zero goods_id marks an empty socket, so a cell can be open and valid yet still hold no
        /// gem.
        /// </summary>
        public int goods_id;    //镶嵌孔物品Id  0,为没有宝石
        public byte cell;       //镶嵌孔
        public byte is_open;    //开启孔
        public byte is_valid;   //是否是有效得孔位
        public byte is_bind;    //镶嵌孔物品是否绑定
    }
    public class GemstoneColumnInfo {
        public byte column;     //栏位
        public byte is_valid;   //栏位是否有效果
        /// <summary>
        /// These cells belong to this column alone; the level-up, mosaic and tear-down requests
        /// address a socket by column plus cell.
        /// </summary>
        public GemstoneCellInfo[] cells;//镶嵌信息集合
    }
    public class GiftTypeNumIsbind {
        public int type;
        public int num;
        //0 归属中奖玩家不绑定，1 绑定
        public byte is_bind; //是否绑定
    }
	public class GodArmorInfo {
		public int id;//神甲Id
		public byte active_status;//是否激活
		public short lv;//神甲等级
		public short max_lv;//最大级数
		public byte current_star;//当前星数
		public int power;//战力
	}

	public class GodArmorReq {
	}

	public class GodArmorResp {
		public int power;//神甲总战力
		public GodArmorInfo[] item_infos;//神甲信息
	}

	public class GodArmorUpLevelReq {
		public int id;//神甲ID
		public byte type;//升级类型，2-使用物品
		public int item;//升级所需物品 1-甲片 2-鸿蒙珠 3-父神甲  4-生命精华
	}

	//神兵信息 请求与该消息体一致
	public class GodWeaponInfo {
		public int cfg_id;//神兵配置Id
		public byte state;//神兵状态，0未激活，1出战状态，2非出战状态，3自动修炼状态
		public short lv;//神兵等级
		public short stage;//神兵阶数
		public int power;//神兵战力
		/// <summary>
		/// An array of PlayerChangeInt64 entries that is null until set.
		/// </summary>
		public PlayerChangeInt64[] attrs;//当前属性
	}

	public class GodWeaponInfoReq {
	}

	//定义：当神兵为激活状态时，返回神兵的属性信息 请求发CMD_GOD_WEAPON_INFO
	public class GodWeaponInfoResp {
		public GodWeaponInfo[] god_weapons;
	}

	/**	
	 *	神兵修炼
	 */
	/**
	 *	神兵修炼信息 CMD_GOD_WEAPON_PRAC_INFO
	 */

	public class GodWeaponPracInfo {
		public int cfg_id;//神兵配置Id
		public byte state;//神兵状态，0未激活，1出战状态，2非出战状态，3自动修炼状态
		public int power;//神兵战力
		public PlayerChangeInt64[] cur_attrs;//当前属性
		/// <summary>
		/// Current and next-level attributes are separate arrays, and this class does not tie their
		/// lengths together.
		/// </summary>
		public PlayerChangeInt64[] last_attrs;//下一级属性
	}

	public class GodWeaponPracInfoReq {
	}

	public class GodWeaponPracInfoResp {
		public GodWeaponPracInfo[] god_weapon_prac_infos;
	}
	/**
	//激活神兵(CMD_GOD_WEAPON_ACT)
	*/
	public class GodWeaponActReq {
		public int cfg_id;//神兵配置Id
	}
	/**
	//修炼一次(CMD_GOD_WEAPON_PRAC_LVUP)
	*/
	public class GodWeaponPracReq {
		public int cfg_id;//神兵配置Id
		public byte type;//0表示一次修炼到当前上限
	}

	/**
	//出战/取消出战(CMD_GOD_WEAPON_SAVE)
	*/
	public class GodWeaponSaveReq {
		public int cfg_id;//神兵配置Id
	}

	/**
	//神兵升级 (CMD_GOD_WEAPON_UP)
	*/
	public class GodWeaponUpReq {
		public int cfg_id;//神兵配置Id
		public byte type;//升级类型，1-一键强化，2-使用物品
		//升级所需物品
		/*
		神：神壹级，神贰级，神叁级
		兵：兵壹级，兵贰级，兵叁级
		魂：魂壹级，魂贰级，魂叁级
		杖：杖壹级，杖贰级，杖叁级
		戟：戟壹级，戟贰级，戟叁级
		锤：锤壹级，锤贰级，锤叁级
		十：封印十壹级，封印十贰级，封印十叁级
		器：封印器壹级，封印器贰级，封印器叁级
		殊：封印殊贰级
		纹：封印纹壹级，封印纹贰级，封印纹三级
		逍：封印逍叁级
		遥：小逍遥，中逍遥，大逍遥
		*/
		public int item;
	}

	public class GoodsDecomposeGetResp {
                public byte	status;//0成功
	}
        public class GoodsDecomposeListUpdateResp {
                public DecomposeList[]	list;
        }

	public class GoodsDecomposeResp {
                public byte	status;//0成功
	}
        public class GoodsDecomposeSelectResp {
                public DecomposeList[]	list;
        }

	  public class GoodsDecomposeGetReq {
        }
          public class GoodsDecomposeReq {
                /// <summary>
                /// Takes a list of long item ids, whereas DecomposeList entries name items by
                /// cfg_id.
                /// </summary>
                public long[]   id;
        }
          public class GoodsDecomposeSelectReq {
        }

	public class GemstoneInfoResp {
		public long show_sign;//显示标志1显示，2不显示
		public GemstoneColumnInfo[] gemstone_column_info;
	}
	public class GemstoneInfoReq {
		public long player_id;
	}
	public class GoodsActivityComposeGoodsReq {
		public long compose_id;//合成的物品ID
		/// <summary>
		/// A byte, so at most 255 can be requested in a single compose.
		/// </summary>
		public byte compose_num;//合成上限（指合成的钱全部使用了，后续就想使用银两合成，比如确认等提示）
	}

	public class GoodsActivityComposeGoodsResp {
		public byte status;//0合成成功，1合成材料不足
	}

	public class GoodsAddTestReq {
		public long goods_id;//物品ID
	}

	public class GoodsAddTestResp {
		public byte status;//0成功
	}

	public class GoodsBuyCellReq {
		public byte vip_cell;//1代表使用初始包内2代表增加使用VIP包格，如果vip到达一定等级的限制，那么这就通过vip特权来购买包格
	}

	public class GoodsBuyCellResp {
		public byte vip_cell;
		public short total_num;/*总共可购买数*/
		public byte status;/*0：购买成功*/
	}

	public class GoodsBuyStrengthenNumReq {
		public long id;//装备Id
		public long type;//购买类型 0-银两，1-元宝
	}

	public class GoodsBuyStrengthenNumResp {
		public long id;//装备Id
		public byte status;//购买结果 0-成功，1-失败(vip等级不足，元宝不足)
		public byte ErrorCode;
	}

	public class GoodsCellCanBuyNoticeResp {
		public short cell_num;
	}

	public class GoodsComposeGoodsAutoReq {
		public long compose_id;//合成的物品ID
	}

	public class GoodsComposeGoodsAutoResp {
		public int num;
	}

	public class GoodsComposeGoodsReq {
		public long compose_id;//合成的物品ID
		public byte compose_num;//合成上限（指合成的钱全部使用了，后续就想使用银两合成，比如确认等提示）
	}

	public class GoodsComposeGoodsResp {
		public byte status;//合成结果 0-成功，1-失败（合成材料不足）
	}

	public class GoodsDestoryGoodsReq {
		public long id;//物品ID
	}

	public class GoodsDestoryGoodsResp {
		public byte status;//0成功
	}

	public class GradualeIdNum {
		public long id;//镶嵌宝石ID
		public short num;//镶嵌宝石数量
	}

	public class StoneIdNum {
		public long id;//镶嵌宝石ID
		public short num;//镶嵌宝石数量
	}

	public class GoodsEatStoneReq {
		public long id;//装备ID
		/// <summary>
		/// Several stones can be sent in one request, each with a short count of up to 32767.
		/// </summary>
		public StoneIdNum[] stone_list;//镶嵌宝石ID 和 宝石数量
	}

	public class GoodsEatStoneResp {
		public byte status;//0：成功，1装备ID不存在，2材料ID不存在,3宝石槽位全部锁定
	}

	public class GoodsEvolutionGoodsReq {
		public long dest_id;//目标物品ID
		public long src_id;//原物品ID选中的装备或者物品
		/// <summary>
		/// An int count, wider than the byte counts used in the compose requests.
		/// </summary>
		public int number;//道具的个数
	}

	public class GoodsEvolutionGoodsResp {
		public byte result;//升级的结果，0进化成功，1失败（数量不足或原料错误）
		public long dest_id;//目标物品ID
		public long src_id;//原物品ID选中的装备或者物品
		/// <summary>
		/// The response carries the request's three fields alongside result, so a reply can be
		/// matched to what was asked.
		/// </summary>
		public int number;//道具的个数
	}

	public class GoodsGetGuildMedalReq {
	}

	public class GoodsGetGuildMedalResp {
		public byte status;//0成功
	}

	public class GoodsGradualeGoodsReq {
		public long dest_id;//目标物品ID//（需要虚拟背包里的装备目录ID，不是配置文件的ID）
	}

	public class GoodsGradualeGoodsResp {
		public byte result;//进阶的结果，0进阶成功，1失败（数量不足或原料错误）
		public long dest_id;//目标物品ID
	}
	public class GoodsInCdResp {
		public GoodsUseCd[] goods;
	}

	public class GoodsLoadEquipReq {
		//物品ID
		public long id;
	}

	public class GoodsLoadEquipResp {
		public short status;
		/// <summary>
		/// The removed item and the placed item each come with an instance id, a config id and a
		/// cell.
		/// </summary>
		public long old_equip_id;//删除该位置的装备ID 
		public long old_equip_cfg_id;
		public short old_equip_cell;
		public long new_equip_id;//加入到该位置的装备ID
		public long new_equip_cfg_id;
		public short new_equip_cell;
	}

	//勋章升级
	public class GoodsMedalUpgradeReq{
		//勋章ID
		public long medal_id;
	}
	//CMD_GOODS_MEDAL_UPGRADE-勋章升级-GoodsMedalUpgradeResp
	public class GoodsMedalUpgradeResp{
		//结果
		public byte status;
	}




	public class GoodsMountEquipUpdateResp {
		/// <summary>
		/// An array of GoodsInfoList entries that is null until assigned.
		/// </summary>
		public GoodsInfoList[] goods_list;
	}

	public class GoodsMoveBagToStoreReq {
		/// <summary>
		/// Many items can move in one request, but a single status byte in the response answers for
		/// all of them.
		/// </summary>
		public long[] ids;
	}

	public class GoodsMoveBagToStoreResp {
		public byte status;//0:物品移动成功;1:物品不存在
	}

	public class GoodsMoveStoreToBagReq {
		/// <summary>
		/// As with the bag-to-store move, one status byte answers for the whole id list.
		/// </summary>
		public long[] ids; //物品Id都行
	}

	public class GoodsMoveStoreToBagResp {
		public byte status;//0:物品移动成功;1:物品不存在
	}

	public class GoodsOtherPlayerGoodsReq {
		public long id;
	}

	public class GoodsPlayerGoodsReq {
		public short location;
	}

	public class GoodsSellGoodsReq {
		//出售物品列表
		public SellGoodsType[] sell_goods_list;
	}


	/// <summary>
	/// One sale entry: an item id and a short count, so a single entry sells at most 32767.
	/// </summary>
	public class SellGoodsType {
		//物品ID
		public long id;
		//出售物品数量
		public short num;
	}

	public class GoodsSortReq {
		/*
		排序方式1=道具包2=仓库
		*/
		public byte location;
	}

	public class GoodsSpiritUseReq {
		public long id;
	}

	public class GoodsStoneLockOperationReq {
		public long id;//宝石ID
	}

	public class GoodsStoneOpenCellReq {
	}

	public class GoodsStrengthenEquipReq {
		public long id;//装备ID 
		/// <summary>
		/// status picks the operation and type picks the mode; status is a byte while type is a
		/// long.
		/// </summary>
		public byte status;//操作方式 1：强化 2：洗练 3：锻造 4：升阶
		public long type;//操作类型1：普通强化，2：一键强化		
	}

	public class GoodsUnloadEquipReq {
		public long id;//物品Id都行
	}

	public class GoodsUseGoodsReq {
		public long id;
		/// <summary>
		/// An int count, so a use request can exceed the 255 limit of the byte count fields.
		/// </summary>
		public int num;
	}

	public class LevelUpGemstoneReq {
		/// <summary>
		/// column and cell are short here, but GemstoneColumnInfo and GemstoneCellInfo store them
		/// as byte, so a value above 255 sent here has no matching record.
		/// </summary>
		public short column;//镶嵌的行
		public short cell;//镶嵌的列
	}

	public class MosaicGemstoneReq {
		public short column;//镶嵌的行
		public short cell;//镶嵌的列
		public long goodsid;//目标的物品ID
	}

	public class PlayerStrenLocReq {
		/*装备位loc
		1-武器，2-衣服，3-腰带，4-鞋子,5-戒指，6-项链，7-护腕，8-面罩
		其中1类神兵，其它类神甲，两类神兵神甲独立封装返回*/
		public byte loc;
	}

	public class SaleGoodsReq {
		public long[] id;
	}

	public class StrenInfo {
		public byte loc;//强化部位
		public short lv;//强化等级
	}

	public class TearDownGemstoneReq {
		public short column; //所摘除的行
		public short cell; //所摘除的列
	}
	public class GoodsUseCd {
		public long cfg_id;
		/// <summary>
		/// Both fields are long, and this class gives time no unit.
		/// </summary>
		public long time;
	}
	public class BuyGoodsReq {
		public int shop_id;//商城ID
		public long shop_item_id;//购买商品ID
	}

	public class BuyGoodsResp {
		public byte result;
	}

	public class EquipAttrExtendReq {
		public int equip_id;
		public int child_equip_id;
	}

	public class EquipAttrExtendResp {
		public byte result;
	}

	public class EquipReplaceReq {/*洗练替换*/
		/// <summary>
		/// Each side of the swap is an int equipment id plus a byte index. EquipReplaceResp returns
		/// old_attr and new_attr for the first equip_id and index.
		/// </summary>
		public int equip_id;
		public byte index;
		public int equip_rep_id;
		public byte index_rep;
	}

	public class EquipReplaceRenewReq {/*从新扩展属性*/
		/// <summary>
		/// Named equip, not equip_id as in the neighbouring equipment messages.
		/// </summary>
		public int equip;
	}

	public class EquipReplaceRenewResp {
		public byte result;
	}

	public class EquipReplaceResp {
		public int equip_id;
		public byte index;
		public RandPropertyList old_attr;
		public RandPropertyList new_attr;
	}
	public class EquipSpecialEffectCleanTempReq {
		public long id;
	}
	public class EquipSpecialEffectChangeReq {
		public long id;
		/// <summary>
		/// A byte position, so it ranges from 0 to 255.
		/// </summary>
		public byte pos;
	}
	public class EquipSpecialEffectRandomReq {
		public long id;
	}
	public class EquipStrengthenExtendReq {
		/// <summary>
		/// Two int ids and a byte type; the answer comes back only as EquipStrengthenExtendResp's
		/// status byte.
		/// </summary>
		public int extend_equip_id;
		public int equip_id;
		public byte type;
	}
	public class EquipStrengthenExtendResp {
		public byte status;
	}
}
