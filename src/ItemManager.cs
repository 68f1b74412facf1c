/*
 * Keeps the client's copy of the player's item storages (backpack, worn equipment, warehouse, gem
 * storage and mount equipment) and answers queries about them and about goods configuration.
 * OnInit indexes the goods table, caches the other config tables, builds per-career power weights
 * and registers event and protocol listeners; OnDispose removes them. A GET_HERO_INFO event makes
 * GetStorageInfo request every storage, _OnGetStorageInfo replaces a list and its storage response
 * on each full reply, and the change handlers patch lists entry by entry through the Update
 * methods, which also keep use_cell in step. Lookups, capacity checks, scores, power sums, red
 * points and property text all read these lists, so they reflect the last server message handled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PrireLin.Managers;
using PrireLin;
using NetProtocol;
using Config;
using PureMVC.Patterns;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;
using System.Linq;

public partial class ItemManager : ManagerTemplate<ItemManager>
{
	/// <summary>
	/// Result of TryUseItem: CAN_USE, or the first failed check in the order career, sex, level.
	/// The shown code never returns None or _LastNotUse.
	/// </summary>
	public enum TRYUSE
	{
		None,
		CAN_USE,
		WRONG_CAREER,
		WRONG_SEX,
		WRONG_LEVEL,
		_LastNotUse
	}

	#region variables

	/// <summary>
	/// Currency goods ids for which HasNoBg returns true; membership is tested by value, so order
	/// does not matter.
	/// </summary>
	public List<int> NoBgList = new List<int> {
		ConfigGroup.CURRENCY_GOODS_ID_COIN,         //铜币
		ConfigGroup.CURRENCY_GOODS_ID_EXP,
		ConfigGroup.CURRENCY_GOODS_ID_DONATE,         //功勋
		ConfigGroup.CURRENCY_GOODS_ID_HONOR,         //声望
		ConfigGroup.CURRENCY_GOODS_ID_CROSS_FIGHT_POINT,         //跨服积分
		ConfigGroup.CURRENCY_GOODS_ID_GOD_ARMOR,         //战神金甲
		ConfigGroup.CURRENCY_GOODS_ID_GOD_WEAPON,         //战神武器
		ConfigGroup.CURRENCY_GOODS_ID_PK_HONOR          //PK值
	};

	/// <summary>
	/// Maps each equipment slot to the goods subtype number that OnInit assigns it; OnInit clears
	/// it before refilling, so a second OnInit does not throw on duplicate keys.
	/// </summary>
	private Dictionary<InvGameItem.Slot,int> slotSubtypeDict = new Dictionary<InvGameItem.Slot, int>();
	
	#region StorageInfo

	/// <summary>
	/// Last full storage response per location, stored by _OnGetStorageInfo. The Update methods
	/// raise or lower its use_cell as change messages add or remove entries, so max_cell minus
	/// use_cell gives free cells. Each stays null until the first reply for its location arrives.
	/// </summary>
	private GoodsPlayerGoodsResp _backpackStorage;
	private GoodsPlayerGoodsResp _equipmentStorage;
	private GoodsPlayerGoodsResp _warehouseStorage;
	private GoodsPlayerGoodsResp _gemStorage;
	private GoodsPlayerGoodsResp _mountequipStorage;

	#endregion

	#region ItemList

	/// <summary>
	/// Item lists per storage: replaced with fresh lists on a full storage reply and patched per
	/// entry by change messages, matching entries on miteminfo.id, the owned-instance id.
	/// </summary>
	private List<InvGameItem> equipList = new List<InvGameItem>();
    private List<InvGameItem> mountequipList = new List<InvGameItem>();
	private List<InvGameItem> backpackList = new List<InvGameItem>();
	private List<InvGameItem> warehouseList = new List<InvGameItem>();
	/// <summary>
	/// Slots showing a cooldown; _GoodsCdUpdate restarts the timer on slots whose item config id
	/// matches an update and prunes null entries.
	/// </summary>
	public List<CommonItemSlot> ItemIsCD = new List<CommonItemSlot>();
	private List<InvGameItem> gemStorageList = new List<InvGameItem>();
	/// <summary>
	/// Equipped gem items, kept by UpdateGemEquipList from the same messages that fill equipList;
	/// read by HasEquip and locateGem.
	/// </summary>
	public List<InvGameItem> GemEquiplist = new List<InvGameItem>();

    /// <summary>
    /// Last gem open-cell response; overwritten on each successful reply and not cleared here.
    /// </summary>
    public GoodsStoneOpenCellResp geminfo;
	/// <summary>
	/// Insurance responses split by resp.type in _InsureInfo: type 0 goes to MyInsureResp, any
	/// other type to OtherInsureResp.
	/// </summary>
	public GetPlayerEquipInsureInfoResp MyInsureResp;
	public GetPlayerEquipInsureInfoResp OtherInsureResp;
    
    #endregion

    #region config

    /// <summary>
    /// Config tables cached from ConfigDataManage in OnInit; every method reading them needs OnInit
    /// to have run first.
    /// </summary>
    private GoodscfgTbl _gtpl;
	private StoneUpdateCfgTbl _suptpl;
	private StoneUpdateRatioCfgTbl _suprtpl;
	private CellbuycfgTbl _cellbuytpl;
	private SubTypeuiCfgTbl _subtypeuitpl;
	private DataStrenSuitTbl _strsuittpl;
	private LvextendcellcfgTbl _lvectpl;
    private CfgEquipSuitDataTbl _equipsuittpl;
	private CfgStoneSuitTbl _stonesuittpl;
    private ConfigEquipInsureTbl _equipinsuretpl;
    private ConfigEquipRepurchaseTbl _equipbuybacktpl;
	private DataCurrencyToGoodsTbl _currencyToGoodsTpl;
	private SpecialEffectDataTbl _specialEffectDataTbl;
    public  MaterialOutPutWayCfgTbl MaterialOutPutInfo;

	/// <summary>
	/// Goods config by id, built once in OnInit from _gtpl so GetGoodsCfg is a hash lookup instead
	/// of a list scan.
	/// </summary>
	private Dictionary<long, Goodscfg> goodsCfgDictionary = new Dictionary<long, Goodscfg> ();
	/// <summary>
	/// Power weight per career, then per property name, filled in OnInit from PowercfgTbl and read
	/// by CalculateEquipScroe.
	/// </summary>
	private Dictionary<int, Dictionary<string, int>> _powerDictionary = new Dictionary<int, Dictionary<string, int>> ();
    #endregion

    #region variables
    /// <summary>
    /// When false, UpdateBackpackList adds new entries without running CheckItem, tips or
    /// BACKPACK_NEW_ITEM_ADD. A full backpack fetch sets it false, and a backpack change message
    /// sets it from its flag.
    /// </summary>
    private bool needShowFlag = true; 
    /// <summary>
    /// Player level last seen by _OnPlayerInfoUpdate; 0 means not yet recorded.
    /// </summary>
    private int mPlayerLV = 0;
	
	/// <summary>
	/// Highest lv in the stone upgrade table, computed once in OnInit by CalMaxGemLV and used as
	/// the cap in the gem exp methods.
	/// </summary>
	private int maxGemLV;

	public InvGameItem nBetterEqCoick;
	#endregion

	/// <summary>
	/// Stays true until the first full backpack list is handled, and while true ShowTips shows
	/// nothing. Being static, it is shared rather than per instance.
	/// </summary>
	private static bool IsFirst = true;
	#region repository size

	/// <summary>
	/// Backpack capacity plus equipment capacity; both storage responses must have arrived or this
	/// throws.
	/// </summary>
	public int NewstorageSize
	{
		get{
			return backpackInfo.max_cell + equipmentInfo.max_cell;
		}
	}
	


	/// <summary>
	/// Same value as backpackStorageSize: the backpack's max_cell from its last full response.
	/// </summary>
	public int storageSize
	{
		get{
			return backpackInfo.max_cell;
		}
	}

	public int backpackStorageSize
	{
		get{
			return backpackInfo.max_cell;
		}
	}

	public int gemStorageSize
	{
		get{
			return gemstorageInfo.max_cell;
		}
	}

	public int warehouseStorageSzie
	{
		get{
			return warehouseInfo.max_cell;
		}
	}
	#endregion

	#region 通过卸载

	/// <summary>
	/// Parses a legendary-attribute string into effect id and value pairs. Tracing
	/// "{[1,20],[2,35]}": splitting on braces and brackets with empties dropped gives "1,20", ",",
	/// "2,35"; the lone comma pieces are removed; each remaining piece splits on an ASCII or
	/// full-width comma, giving effectId 1 with data 20 and effectId 2 with data 35.
	/// </summary>
	public List<SpecialAttr> GetSpecialEffectByOtherValve(string otherValue)
	{
		// Null or empty input logs an error and returns null, not an empty list, so callers must
		// check for null.
		if (string.IsNullOrEmpty(otherValue))
		{
			DaltaVo.LogError("传奇属性字段为空", string.Empty);
			return null;
		}
		List<SpecialAttr> result = new List<SpecialAttr>();
		List<string> subSplitList = otherValue.Split(new char[] { '{', '}', '[', ']' }, StringSplitOptions.RemoveEmptyEntries).ToList();
		// Separators between bracketed pairs survive the first split as lone commas and would
		// otherwise be parsed as pairs.
		subSplitList.RemoveAll(h => h == ",");
		for (int i = 0; i < subSplitList.Count; i++)
		{
			List<string> subPropertyList = subSplitList[i].Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			SpecialAttr newSpecialAttr = new SpecialAttr();
			// Each piece needs at least two numeric parts; a missing or non-numeric part throws
			// from indexing or Convert.ToInt32.
			newSpecialAttr.effectId = Convert.ToInt32(subPropertyList[0]);
			newSpecialAttr.data = Convert.ToInt32(subPropertyList[1]);
			result.Add(newSpecialAttr);
		}

		return result;
	}

	#endregion
	
	public Dictionary<InvGameItem.Slot,int> SlotSubtypeDict{
		get{
			return slotSubtypeDict;
		}
	}
	/// <summary>
	/// These static accessors give null before the manager instance exists, and the field itself is
	/// null until that storage's first full reply.
	/// </summary>
	public static GoodsPlayerGoodsResp backpackInfo{
		get{
			if(instance == null) return null;
			return instance._backpackStorage;
		}
	}
	
	public static GoodsPlayerGoodsResp equipmentInfo{
		get{
			if(instance == null) return null;
			return instance._equipmentStorage;
		}
	}
	
	public static GoodsPlayerGoodsResp warehouseInfo{
		get{
			if(instance == null) return null;
			return instance._warehouseStorage;
		}
	}
	
	public static GoodsPlayerGoodsResp gemstorageInfo{
		get{
			if(instance == null) return null;
			return instance._gemStorage;
		}
	}

	public static GoodsPlayerGoodsResp mountequipstorageInfo{
		get{
			if(instance == null) return null;
			return instance._mountequipStorage;
		}
	}
	
	public List<InvGameItem> EquipList{
		get{
			return equipList;
		}
	}

    public List<InvGameItem> MountEquipList
    {
        get
        {
            return mountequipList;
        }
    }

    public List<InvGameItem> BackpackList{
		get{
			return backpackList;
		}
	}
	
	public List<InvGameItem> WarehouseList{
		get{
			return warehouseList;
		}
	}
	
	public List<InvGameItem> GemStorageList{
		get{
			return gemStorageList;
		}
	}
	
	/// <summary>
	/// First backpack item whose subtype is 402 and whose use conditions include the gold key, or
	/// null when none matches.
	/// </summary>
	public InvGameItem myGoldGift{
		get{
			return BackpackList.Find(e => e.itemcfg.subtype == 402 && 
			                         e.itemcfg.useCond.Find(ee=>ee.key == ConfigGroup.GOODS_VALID_CONDS_KEY_GOLD) != null);
		}
	}

	public int MaxGemLV{
		get{
			return maxGemLV;
		}
	}

	/// <summary>
	/// Cached id of the last goods row with the low PK point subtype. 0 means not looked up yet, so
	/// when no row matches, the table is scanned again on every read.
	/// </summary>
	private long clearPkValueId = 0;
	public long ClearPkValueId{
		get{
			if(clearPkValueId == 0)
			{
				var index = ListUtils.FindLast(ref _gtpl.data, e => e.subtype == ConfigGroup.GOODS_SUBTYPE_OTHER_PKPOINT_LOW);
				if(index != -1)
					clearPkValueId = _gtpl.data[index].id;

			}
			return clearPkValueId;
		}
	}

	/// <summary>
	/// Auto-use HP goods id mapped to its required level, filled in OnInit from the constant
	/// table's autoUseHpIds, keeping only ids present in the goods table.
	/// </summary>
	Dictionary<int,int> _drugDict = new Dictionary<int, int>();

	public Dictionary<int,int> DrugDict{
		get{
			return _drugDict;
        }
    }
    /// <summary>
    /// Last full cooldown reply; its entries are appended to goodscdinfo, which _GoodsCdUpdate then
    /// updates one cfg_id at a time.
    /// </summary>
    public GoodsInCdResp goodsallcdresp;

	public GoodsUseCdUpdateResp goodscdupdateresp;

	public List<GoodsUseCd> goodscdinfo = new List<GoodsUseCd> ();
    #endregion

    #region var
    /// <summary>
    /// Registered listeners for backpack changes; addGoodsChangeEvent keeps at most one per event
    /// name and context pair.
    /// </summary>
    private List<GameEventNeedNotify> goodsChangeEventNotifyList = new List<GameEventNeedNotify>();
	/// <summary>
	/// Backpack entries that arrived after isFirst_newgoods turned false and outside a storage
	/// refresh; cleared when an entry arrives while isClickReStorage is set.
	/// </summary>
	public List<InvGameItem> NewGetGoodsList = new List<InvGameItem>();
	public bool isFirst_newgoods = true; 
	/// <summary>
	/// Set by callers around a storage refresh; _OnGetStorageInfo resets it to false after handling
	/// any reply.
	/// </summary>
	public bool isClickReStorage = false;
	#endregion

	/// <summary>
	/// True only for a known goods id whose config type is the special currency type; unknown ids
	/// give false.
	/// </summary>
	public	bool goodsIsCurrency( int goodsId )
	{
		Goodscfg cfg = GetGoodsCfg( goodsId );
		return cfg != null && cfg.type == ConfigGroup.GOODS_TYPE_SPECIAL_CURRENCY;
	}

	/// <summary>
	/// Maps a currency goods id to the player property it updates; any id not listed gives None.
	/// </summary>
	public	PlayerProperty.IntPropertyUpdateType GetGoodsCurrencyType( int goodsId )
	{
		PlayerProperty.IntPropertyUpdateType type = PlayerProperty.IntPropertyUpdateType.None;
		switch( goodsId )
		{
		case ConfigGroup.CURRENCY_GOODS_ID_COIN:
			type = PlayerProperty.IntPropertyUpdateType.coin;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_GOLD:
			type = PlayerProperty.IntPropertyUpdateType.gold;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_BIND_GOLD:
			type = PlayerProperty.IntPropertyUpdateType.bind_gold;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_DONATE:
			type = PlayerProperty.IntPropertyUpdateType.donate;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_HONOR:
			type = PlayerProperty.IntPropertyUpdateType.honor;
			break;
        case ConfigGroup.CURRENCY_GOODS_ID_CROSS_FIGHT_POINT:
			type = PlayerProperty.IntPropertyUpdateType.cross_fight_point;
            break;
        case ConfigGroup.CURRENCY_GOODS_ID_GOD_ARMOR:
			type = PlayerProperty.IntPropertyUpdateType.god_armor;
            break;
        case ConfigGroup.CURRENCY_GOODS_ID_GOD_WEAPON:
			type = PlayerProperty.IntPropertyUpdateType.god_weapon;
            break;
        case ConfigGroup.CURRENCY_GOODS_ID_PK_HONOR:
			type = PlayerProperty.IntPropertyUpdateType.pk_honor;
			break;
		}
		return type;
	}

	/// <summary>
	/// Currency ids read the matching PlayerManager.me field; any other id sums that goods' stacks
	/// in the backpack through SpecifyItemCount.
	/// </summary>
	public	int	getGoodsOrCurrencyCount( int goodsId )
	{
		int count = 0;
		switch( goodsId )
		{
		case ConfigGroup.CURRENCY_GOODS_ID_COIN:
			count = PlayerManager.me.coin;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_GOLD:
			count = PlayerManager.me.gold;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_BIND_GOLD:
			count = PlayerManager.me.bind_gold;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_DONATE:
			count = PlayerManager.me.donate;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_HONOR:
			count = PlayerManager.me.honor;
			break;
        case ConfigGroup.CURRENCY_GOODS_ID_CROSS_FIGHT_POINT:
			count = PlayerManager.me.cross_fight_point;
            break;
        case ConfigGroup.CURRENCY_GOODS_ID_GOD_ARMOR:
			count = PlayerManager.me.god_armor;
            break;
        case ConfigGroup.CURRENCY_GOODS_ID_GOD_WEAPON:
			count = PlayerManager.me.god_weapon;
            break;
        case ConfigGroup.CURRENCY_GOODS_ID_PK_HONOR:
			count = PlayerManager.me.pk_honor;
			break;
		default:
			count = instance.SpecifyItemCount(goodsId);
			break;
		}
		return count;
    }

	/// <summary>
	/// Same split as getGoodsOrCurrencyCount but compares against goodsNum, with an extra EXP case
	/// reading the player's exp. Example: an item held as stacks of 3 and 4 with goodsNum 6 gives 7
	/// &gt;= 6, so true.
	/// </summary>
	public	bool	CheckGoodsOrCurrencyEnough( int goodsId, int goodsNum )
	{
		bool enough = false;
		switch( goodsId )
		{
		case ConfigGroup.CURRENCY_GOODS_ID_COIN:
			enough = PlayerManager.me.coin >= goodsNum;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_GOLD:
			enough = PlayerManager.me.gold >= goodsNum;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_BIND_GOLD:
			enough = PlayerManager.me.bind_gold >= goodsNum;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_EXP:
			enough = PlayerManager.me.exp >= goodsNum;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_DONATE:
			enough = PlayerManager.me.donate >= goodsNum;
			break;
		case ConfigGroup.CURRENCY_GOODS_ID_HONOR:
			enough = PlayerManager.me.honor >= goodsNum;
			break;
        case ConfigGroup.CURRENCY_GOODS_ID_CROSS_FIGHT_POINT:
			enough = PlayerManager.me.cross_fight_point >= goodsNum;
            break;
        case ConfigGroup.CURRENCY_GOODS_ID_GOD_ARMOR:
			enough = PlayerManager.me.god_armor >= goodsNum;
            break;
        case ConfigGroup.CURRENCY_GOODS_ID_GOD_WEAPON:
			enough = PlayerManager.me.god_weapon >= goodsNum;
            break;
        case ConfigGroup.CURRENCY_GOODS_ID_PK_HONOR:
			enough = PlayerManager.me.pk_honor >= goodsNum;
			break;
		default:
			enough = instance.SpecifyItemCount(goodsId) >= goodsNum;
			break;
		}
		return enough;
	}

	#region init

	/// <summary>
	/// Order matters below: goodsCfgDictionary must be filled before the drug dictionary reads
	/// levels from it, and _suptpl must be set before CalMaxGemLV scans it.
	/// </summary>
	protected override void OnInit ()
	{
		slotSubtypeDict.Clear();
		slotSubtypeDict.Add(InvGameItem.Slot.Weapon,101);
		slotSubtypeDict.Add(InvGameItem.Slot.Helmet,102);
		slotSubtypeDict.Add(InvGameItem.Slot.Body,103);
		slotSubtypeDict.Add(InvGameItem.Slot.Medal,104);
		slotSubtypeDict.Add(InvGameItem.Slot.Necklace,105);
		slotSubtypeDict.Add(InvGameItem.Slot.Ring1,106);
		slotSubtypeDict.Add(InvGameItem.Slot.Ring2,107);
		slotSubtypeDict.Add(InvGameItem.Slot.Bracelet1,108);
		slotSubtypeDict.Add(InvGameItem.Slot.Bracelet2,109);
		slotSubtypeDict.Add(InvGameItem.Slot.SpecialRing,110);

		SetDisposeOrder(98);

        _gtpl = ConfigDataManage.getInstance().GoodscfgTbl;

		// Dictionary.Add throws on a repeated goods id, so the goods table must hold unique ids.
		for(int i=0; i<_gtpl.data.Count;i++)
			goodsCfgDictionary.Add(_gtpl.data[i].id,_gtpl.data[i]);
		
		// Copies autoUseHpIds; ids missing from the goods table, or repeated, are skipped.
		List<int> hpList = new List<int>(ConfigDataManage.getInstance().DataConstantTbl.data[0].autoUseHpIds);
		for (int i = 0; i < hpList.Count; i++)
		{
			int goodsID = hpList[i];
			if (goodsCfgDictionary.ContainsKey(goodsID))
			{
				if (!_drugDict.ContainsKey(goodsID))
				{
					_drugDict.Add(goodsID, goodsCfgDictionary[goodsID].level);
				}
			}
		}

		_suptpl = ConfigDataManage.getInstance().StoneUpdateCfgTbl;
		maxGemLV = CalMaxGemLV();

		_suprtpl = ConfigDataManage.getInstance().StoneUpdateRatioCfgTbl;
        _cellbuytpl = ConfigDataManage.getInstance().CellbuycfgTbl;
		_subtypeuitpl = ConfigDataManage.getInstance().SubTypeuiCfgTbl;
		_strsuittpl = ConfigDataManage.getInstance().DataStrenSuitTbl;
		_lvectpl = ConfigDataManage.getInstance().LvextendcellcfgTbl;
		_stonesuittpl = ConfigDataManage.getInstance().CfgStoneSuitTbl;
        _equipsuittpl = ConfigDataManage.getInstance().CfgEquipSuitDataTbl;
        _equipinsuretpl = ConfigDataManage.getInstance().ConfigEquipInsureTbl;
        _equipbuybacktpl = ConfigDataManage.getInstance().ConfigEquipRepurchaseTbl;
		_currencyToGoodsTpl = ConfigDataManage.getInstance().DataCurrencyToGoodsTbl;
        MaterialOutPutInfo = ConfigDataManage.getInstance().MaterialOutPutWayCfgTbl;
		_specialEffectDataTbl = ConfigDataManage.getInstance().SpecialEffectDataTbl;

		List<Powercfg> powerCfgList = ConfigDataManage.getInstance().PowercfgTbl.data;
		// Only these three careers get a weight table, and the lambda indexes
		// _powerDictionary[cfg.career] directly, so every Powercfg row must name one of them. A
		// later row with the same career and property overwrites the earlier weight.
		_powerDictionary[(int)CareerType.WARRIOR] = new Dictionary<string, int>();
		_powerDictionary[(int)CareerType.TAOIST] = new Dictionary<string, int>();
		_powerDictionary[(int)CareerType.SORCERER] = new Dictionary<string, int>();
		powerCfgList.ForEach(cfg => _powerDictionary[cfg.career][cfg.propertyname] = cfg.propertyvalue);

		// GET_HERO_INFO triggers the full storage fetch. The UPDATE_PLAYER_INFO listener depends
		// on the GameEventNeedNotify below, which asks PlayerManager to raise that event when the
		// level property changes.
		EventManager.instance.AddEventListener(EventManager.instance,"GET_HERO_INFO", GetStorageInfo);
		EventManager.instance.AddEventListener(this,"UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);
		{
			GameEventNeedNotify newGEvt = new GameEventNeedNotify( this, "UPDATE_PLAYER_INFO" );
			newGEvt.addIntProp( PlayerProperty.IntPropertyUpdateType.lv );
			ManagerTemplate<PlayerManager>.instance.addGameEventNotify( newGEvt );
		}

		EventManager.instance.AddEventListener(PlayerManager.instance, "PLAYER_GET_OWN_FUNC_LIST", _OnGetOwnFunList);

		EventManager.instance.AddEventListener(EventManager.instance, "test999", OnSelectGoldGift);

		EventManager.instance.AddEventListener( PlayerManager.instance, "PLAYER_COIN_CHANGE" , PlayerCurrencyUpdate );
		EventManager.instance.AddEventListener( PlayerManager.instance, "PLAYER_GOLD_CHANGE" , PlayerCurrencyUpdate );

		// Each protocol handler reads args[0] as a status code and args[1] as the decoded message
		// body.
		ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.GET_ALL_BAG_STORAGE_GOODS_LIST_REQ, _OnGetStorageInfo);					//获取储存列表
		ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.PLAYER_BAG_STORAGE_GOODS_CHANGE_RESP, _OnBackPackChange);			//背包储存列表
		ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.PLAYER_EQO_STORAGE_GOODS_CHNAGE_RESP, _OnEquipmentChange);			//装备储存装备
		ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.PLAYER_STORE_STORAGE_GOODS_CHANGE_RESP, _OnWarehouseChange);		//管理储存列表
        ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.GOODS_PLAYER_STONE_UPDATE_RESP, _OnGemStorageChange);				//宝石储存列表
        ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.PLAYER_MOUNT_EQUIP_ITEM_CHANGE_RESP, _OnMountEquipChange);
		ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.GOODS_STONE_OPEN_CELL_INFO_RESP, _OnGemEquipNumInfo);

		ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.GOODS_BUY_CELL_RESP, _OnBuyCellResp);

		ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.GOODS_USE_GOODS_RESP, _OnUseGoodsResp); 
		ProtocolManager.instance.AddProtocolListent((int)MsgIDClient.GOODS_REQUEST_ITEM_NO_RESP, _OnChatItemResp);

		ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.GOODS_USE_PACKAGE_RESP,_GiftPackageOpen);

        ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.INFOR_ITEM_BUY_TIMES, _InsureInfo);

		ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.GET_GOODS_CD_LIST, _GoodsUseCd);

		ProtocolManager.instance.AddProtocolListent((int)MsgIDGame.UPDATA_ALL_GOODS_CD_LIST, _GoodsCdUpdate);//更新物品cd情况
    }
	


	/// <summary>
	/// Removes the listeners added in OnInit and clears the config and drug dictionaries; the other
	/// cached tables and the item lists are left as they are.
	/// </summary>
	protected override void OnDispose ()
	{
		EventManager.instance.RemoveEventListener(EventManager.instance,"GET_HERO_INFO", GetStorageInfo);
		EventManager.instance.RemoveEventListener(this,"UPDATE_PLAYER_INFO",_OnPlayerInfoUpdate);
		EventManager.instance.RemoveEventListener(EventManager.instance, "test999", OnSelectGoldGift);
		EventManager.instance.RemoveEventListener( PlayerManager.instance, "PLAYER_COIN_CHANGE", PlayerCurrencyUpdate );
		EventManager.instance.RemoveEventListener( PlayerManager.instance, "PLAYER_GOLD_CHANGE", PlayerCurrencyUpdate );

		ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.GET_ALL_BAG_STORAGE_GOODS_LIST_REQ, _OnGetStorageInfo);
		ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.PLAYER_BAG_STORAGE_GOODS_CHANGE_RESP, _OnBackPackChange);
		ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.PLAYER_EQO_STORAGE_GOODS_CHNAGE_RESP, _OnEquipmentChange);
		ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.PLAYER_STORE_STORAGE_GOODS_CHANGE_RESP, _OnWarehouseChange);
        ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.GOODS_PLAYER_STONE_UPDATE_RESP, _OnGemStorageChange);
        ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.PLAYER_MOUNT_EQUIP_ITEM_CHANGE_RESP, _OnMountEquipChange);
        
        ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.GOODS_STONE_OPEN_CELL_INFO_RESP, _OnGemEquipNumInfo);
        ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.GOODS_BUY_CELL_RESP, _OnBuyCellResp);

		ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.GOODS_USE_GOODS_RESP, _OnUseGoodsResp);
		ProtocolManager.instance.RemoveProtocolListent((int)MsgIDClient.GOODS_REQUEST_ITEM_NO_RESP, _OnChatItemResp);

		ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.UPDATA_ALL_GOODS_CD_LIST, _GoodsCdUpdate);//更新物品cd情况
		ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.GET_GOODS_CD_LIST, _GoodsUseCd);
		ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.GOODS_USE_PACKAGE_RESP,_GiftPackageOpen);

        ProtocolManager.instance.RemoveProtocolListent((int)MsgIDGame.INFOR_ITEM_BUY_TIMES, _InsureInfo);
		EventManager.instance.RemoveEventListener(PlayerManager.instance, "PLAYER_GET_OWN_FUNC_LIST",_OnGetOwnFunList);

		_drugDict.Clear();
		goodsCfgDictionary.Clear();
	}	
	#endregion


	#region
	/// <summary>
	/// Expects args[0] to be an InvGameItem and ignores anything else. The BACKPACK_SELECT_ITEM
	/// notification is deferred through DelayCallManager instead of being sent at once.
	/// </summary>
	void OnSelectGoldGift(params object[] args)
	{
		InvGameItem gameItem = args[0] as InvGameItem;
		if(gameItem != null) DelayCallManager.Instance().AddDelay(msgArg=>
	    {
			Facade.Instance.SendNotification("BACKPACK_SELECT_ITEM", gameItem);
		}, null, 3, true, false, true);
	}
	
	/// <summary>
	/// On status 0, stores the full cooldown reply and appends each of its entries to goodscdinfo.
	/// </summary>
	private void _GoodsUseCd(params object[] args)
	{
		if ((int)args [0] == 0) 
		{
			goodsallcdresp = (args [1] as GoodsInCdResp);
		
		foreach (var i in goodsallcdresp.goods) 
		{
		        goodscdinfo.Add(i);
			}
		}
	}
	/// <summary>
	/// Starts the slot's cooldown display for the time left. The gap between resp.time and the
	/// server clock is divided by 1000, so a gap of 5000 gives 5.0. A time already reached does
	/// nothing.
	/// </summary>
	public void _CdControl(CommonItemSlot slot,GoodsUseCd resp)
	{
		long ts = ManagerTemplate<TimeManager>.instance.CurServerTime();
		if (ts < resp.time)
		{
			float dly = (resp.time - ts)/1000.0f;
			slot.ItemisCD(dly);
        }
    }
	/// <summary>
	/// On status 0, restarts cooldowns on every registered slot whose item matches the updated
	/// cfg_id. It then swaps that cfg_id's entry in goodscdinfo for the new one.
	/// </summary>
	private void _GoodsCdUpdate(params object[] args)
	{
		if ((int)args [0] == 0) 
		{
			goodscdupdateresp = args[1] as GoodsUseCdUpdateResp;

			if (goodscdupdateresp != null) 
			{
				if (ItemIsCD != null && ItemIsCD.Count > 0)
				{
					var size = ItemIsCD.Count;

					// Walks backwards so that RemoveAt on a null slot does not shift entries still
					// to be visited.
					for (var i = size - 1; i >= 0; i--)
					{
						var slot = ItemIsCD[i];

						if (slot == null)
						{
							ItemIsCD.RemoveAt(i);
						}
						else if (slot.Item.itemcfg.id == goodscdupdateresp.goods.cfg_id)
						{
							_CdControl(slot, goodscdupdateresp.goods);
                    }
                }
			}

				if (goodscdinfo != null && goodscdinfo.Count > 0)
				{
					var len = goodscdinfo.Count;

					// Only the first entry with this cfg_id is removed before the break. The new
					// entry is appended after the loop, so an id listed once stays listed once.
					for (var i = 0; i < len; i++)
					{
						if (goodscdinfo[i].cfg_id == goodscdupdateresp.goods.cfg_id)
						{
							goodscdinfo.RemoveAt(i);
                    break;
                }
					}
				}

				if (goodscdinfo == null)
					goodscdinfo = new List<GoodsUseCd>();

				goodscdinfo.Add(goodscdupdateresp.goods);
            }
        }
    }
	private void CdCricle(InvGameItem item, GoodsUseCd gcd)
	{
    }

	#endregion

	#region Storage

	/// <summary>
	/// Sends one full-list request per storage location and one open-cell request. Each reply
	/// arrives separately, at _OnGetStorageInfo or _OnGemEquipNumInfo, in whatever order the server
	/// answers.
	/// </summary>
	private void GetStorageInfo(params object[] args)
	{
		GoodsPlayerGoodsReq storageReq = new GoodsPlayerGoodsReq();
		storageReq.location = (int)EquipLocation.EL_EQUIPMENT_CELL;
		
		GoodsPlayerGoodsReq backpackReq = new GoodsPlayerGoodsReq();
		backpackReq.location = (int)EquipLocation.EL_BAGGAGE_CELL;
		
		GoodsPlayerGoodsReq warehouseReq = new GoodsPlayerGoodsReq();
		warehouseReq.location = (int)EquipLocation.EL_STORAGEROOM_CELL;
		
		GoodsPlayerGoodsReq gemReq = new GoodsPlayerGoodsReq();
		gemReq.location = (int)EquipLocation.EL_STONE_CELL;

		GoodsPlayerGoodsReq mountEquipReq = new GoodsPlayerGoodsReq();
		mountEquipReq.location = (int)EquipLocation.EL_MOUNTEQUIP_CELL;
		
		ProtocolManager.instance.SendMessage((int)MsgIDGame.GET_ALL_BAG_STORAGE_GOODS_LIST_REQ, backpackReq);
		ProtocolManager.instance.SendMessage((int)MsgIDGame.GET_ALL_BAG_STORAGE_GOODS_LIST_REQ, storageReq);
		ProtocolManager.instance.SendMessage((int)MsgIDGame.GET_ALL_BAG_STORAGE_GOODS_LIST_REQ, warehouseReq);
		ProtocolManager.instance.SendMessage((int)MsgIDGame.GET_ALL_BAG_STORAGE_GOODS_LIST_REQ, gemReq);
		ProtocolManager.instance.SendMessage((int)MsgIDGame.GET_ALL_BAG_STORAGE_GOODS_LIST_REQ, mountEquipReq);

		ProtocolManager.instance.SendMessage((int)MsgIDGame.GOODS_STONE_OPEN_CELL_INFO_REQ, null);
	}

	/// <summary>
	/// Re-requests gem open-cell info once the function list shows the gem inlay page is owned.
	/// </summary>
	private void _OnGetOwnFunList(params object[] args)
	{
		if(ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)FunctionID.GEM_INLAY_PAGE))
			ProtocolManager.instance.SendMessage((int)MsgIDGame.GOODS_STONE_OPEN_CELL_INFO_REQ,null);
	}

	#endregion

	#region public API

	/// <summary>
	/// Uses cfgId goods across backpack stacks, sending one use request per stack touched. Example:
	/// stacks of 5 and 10 with num 8 send a use of 5 on the first, leaving 3, then a use of 3 on
	/// the second. If all stacks together hold less than num, every stack is used in full and the
	/// remainder is dropped.
	/// </summary>
	public static void UseItemByCfgId(long cfgId,int num)
	{
		List<InvGameItem> itemList = instance.SpecifyItem(cfgId);

		int curNum = num;
		
		for(int i = 0;i < itemList.Count;i ++){
			
			if(curNum <= itemList[i].miteminfo.total)
			{
				UseItem(itemList[i].miteminfo.id,curNum);
				break;
			}
			else
			{
				UseItem(itemList[i].miteminfo.id,itemList[i].miteminfo.total);
				curNum -= itemList[i].miteminfo.total;
			}
		}
	}
	
	/// <summary>
	/// Sends a use request for one owned instance; the result comes back in _OnUseGoodsResp.
	/// </summary>
	public static void UseItem(long ownid, int num)
	{
		GoodsUseGoodsReq body = new GoodsUseGoodsReq();
		body.id = ownid;
		body.num = num;
		ProtocolManager.instance.SendMessage((int)MsgIDGame.GOODS_USE_GOODS_REQ,body);
	}

	/// <summary>
	/// Linear search of the special-effect table; null when the id is absent.
	/// </summary>
	Config.SpecialEffectCfg GetSpeecialEffectInfoById( int id)
	{
		return _specialEffectDataTbl.data.Find( e => e.id == id);
	}

	/// <summary>
	/// Mount equipment goes through the mount panel: if that panel is not open, it is opened and
	/// nothing is sent, so the player must act again. Any other item sends a plain equip request by
	/// owned id.
	/// </summary>
	public static void EquipItem( InvGameItem mitem )
	{
		if(mitem.itemcfg.type == ConfigGroup.GOODS_TYPE_MOUNT_EQUIP)
		{
			MountViewPanel mountViewPanel = (MountViewPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Mount/MountPanel");
			if(!mountViewPanel)
			{
				ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mount/MountPanel", true, "2", 0, null, 100, false);
				return;
			}

			Mountcfg mountCfg = ManagerTemplate<MountManager>.instance.ChoiceMount;

			// The chosen mount's soul must be unlocked and at least the item's level; each failed
			// check shows a tip and stops.
			if(!ManagerTemplate<MountManager>.instance.IsMountSoulOpen( mountCfg.id ))
			{
				TipsManager.ShowTip("该兽魂暂未解锁,无法装备.");
				return;
			}

			MountSoulData soulData = ManagerTemplate<MountManager>.instance.GetMountSoulRespByMountCfg(mountCfg.id);
			if(soulData.soul.level < mitem.itemcfg.level)
			{
				TipsManager.ShowTip("兽魂等级小于装备等级,无法装备.");
				return;
			}

			MountPutOnEquipReq body = new MountPutOnEquipReq();
            body.goods_id = (int)mitem.miteminfo.id;
            body.mount_id = mountCfg.id;
			// The subtype picks the mount equip cell; a subtype not listed leaves body.cell at its
			// default value.
			if(mitem.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_MOUNT_EQUIP_HEAD)
			{
				body.cell = (int)MountEquipPutPart.EQUIP_WINGS;
			}
			else if(mitem.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_MOUNT_EQUIP_BODY)
			{
				body.cell = (int)MountEquipPutPart.EQUIP_RIDE;
			}
			else if(mitem.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_MOUNT_EQUIP_FOOT)
			{
				body.cell = (int)MountEquipPutPart.EQUIP_SAFE;
			}
			else if(mitem.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_MOUNT_EQUIP_OTHER)
			{
				body.cell = (int)MountEquipPutPart.EQUIP_MEMOIRY;
			}
			Facade.Instance.SendNotification(NewMountEquipCommand.NAME, body, "PUT_ON_MOUNT_EQUIP");

		}
		else
		{
			GoodsLoadEquipReq body = new GoodsLoadEquipReq();
			body.id = mitem.miteminfo.id;
			ProtocolManager.instance.SendMessage((int)MsgIDGame.GOODS_USE_EQUIP_REQ,body);
		}
	}

	#endregion

	#region update

	/// <summary>
	/// Full storage reply. The location number picks which list and storage field to replace: 1
	/// equipment, 4 backpack, 5 warehouse, 3 gem, 6 mount equipment. Every successful reply raises
	/// STORAGE_DATA_READY, and the red-point updates at the end run even when the status is not
	/// success.
	/// </summary>
	private void _OnGetStorageInfo(params object[] args){
		if((int)args[0] == GameProtocolMsg.GAME_RESPONSE_SUCESS)
		{
			GoodsPlayerGoodsResp storageInfo = args[1] as GoodsPlayerGoodsResp;
			if(storageInfo.location == 1)
			{
				// The list is replaced before the Update call, so it is rebuilt from this reply
				// alone and not merged with stale entries.
				equipList = new List<InvGameItem>();
				_equipmentStorage = storageInfo;

				ClientGoodsInfo[] array = ClientGoodsInfo.fromGoodsInfoLists(storageInfo.goods_list);
				UpdateEquipList(array);
				UpdateGemEquipList(array);
			}
			else if(storageInfo.location == 4)
			{
				// Hides new-item hints during a full load, since every entry counts as new to the
				// empty list.
				needShowFlag = false;
				backpackList = new List<InvGameItem>();
				
				if(_backpackStorage != null)
				{
					// Compares with the previous capacity to tip about added cells; for example,
					// max_cell going from 60 to 70 shows the tip with 10.
					if(_backpackStorage.max_cell < storageInfo.max_cell)
					{
						int changeNum = storageInfo.max_cell - _backpackStorage.max_cell;
						TipsManager.ShowTip(362,new string[]{changeNum.ToString()});
					}
				}
				_backpackStorage = storageInfo;
				
				UpdateBackpackList(ClientGoodsInfo.fromGoodsInfoLists(storageInfo.goods_list));
				Facade.Instance.SendNotification("RE_BACKPACK_INFO");
				EventManager.instance.DispatchEvent(instance, "BACKPACK_STORAGE_VIEW_RESET");
				// From here on ShowTips is allowed to show tips.
				IsFirst = false;
			}
			else if(storageInfo.location == 5)
			{
				warehouseList = new List<InvGameItem>();
				_warehouseStorage =  storageInfo;
				
				UpdateWarehouseList(ClientGoodsInfo.fromGoodsInfoLists(storageInfo.goods_list));

				EventManager.instance.DispatchEvent(instance, "WAREHOUSE_REF_STORAGE");
			}
			else if(storageInfo.location == 3)
			{
				DaltaVo.Log ("------ Get Gem Storage ------");
				gemStorageList = new List<InvGameItem>();
				_gemStorage = storageInfo;

				UpdateStorageList(ClientGoodsInfo.fromGoodsInfoLists(storageInfo.goods_list), gemStorageList, _gemStorage);

				EventManager.instance.DispatchEvent(instance, "GEM_STORAGE_UPDATE");
			}
			else if (storageInfo.location == 6)
			{
				DaltaVo.Log ("------ Get Mount Equip Storage ------");
				mountequipList = new List<InvGameItem>();
				_mountequipStorage = storageInfo;
               
               UpdateMountEquipList(ClientGoodsInfo.fromGoodsInfoLists(storageInfo.goods_list));
            }

			EventManager.instance.DispatchEvent(instance, "STORAGE_DATA_READY");
            
        }
		else
			DaltaVo.Log ("Error: Get Storage Data Error");

		UpdateEvolutionRed();
		// Reset after any reply, success or not.
		isClickReStorage = false;
		HandleRedPoint();
	}

	#region RedHint
	private void HandleRedPoint()
	{
        ManagerTemplate<NewActivityManager>.instance.TreasureMapRedPoint();
		HolidayActivityLogic.UpdateFestivalFeedBackRedPoint();
	}
	#endregion

	//获取身上装备
	public InvGameItem getMyEquip( int id){
		// Matches the slot enum's integer value against id; returns the first worn item in that
		// slot, or null.
		for(int i =0;i<EquipList.Count;i++){
			if((int)EquipList[i].slot == id)
			{
				return EquipList[i];
			}
		}
		return null;
	}
	#region EventListener

	/// <summary>
	/// Dedupes by event name and context. A second registration with the same pair is ignored even
	/// if its goods ids differ, so the first registration's GoodsIdList stays in force.
	/// </summary>
	public void addGoodsChangeEvent(GameEventNeedNotify notify)
	{
		bool has = false;
		for(int i=0;i<goodsChangeEventNotifyList.Count;i++)
		{
			if( goodsChangeEventNotifyList[i].EventName == notify.EventName && goodsChangeEventNotifyList[i].EventContext == notify.EventContext )
			{
				has = true;
				break;
			}
		}
		
		if(!has)
		{
			goodsChangeEventNotifyList.Add(notify);
		}
	}

	#endregion

	/// <summary>
	/// Incremental backpack change: flag 0 hides arrival hints, flag 1 shows them, and any other
	/// flag keeps the previous setting. Entries are merged into backpackList before listeners are
	/// notified, so handlers see the updated list.
	/// </summary>
	private void _OnBackPackChange(params object[] args){
		if((int)args[0] == GameProtocolMsg.GAME_RESPONSE_SUCESS)
		{
			GoodsPlayerGoodsUpdateResp backpackChange = args[1] as GoodsPlayerGoodsUpdateResp;
            if (backpackChange == null)
            {
                ErrorLogManager.instance.SendErrorLog("Error: Get Item Change Information Error. Because return GoodsPlayerGoodsUpdateResp is null");
                return;
            }
            if (backpackChange.flag == 0)
            {
                needShowFlag = false;
            }
            else if (backpackChange.flag == 1)
            {
                needShowFlag = true;
            }
			if(backpackChange != null) UpdateBackpackList(ClientGoodsInfo.fromGoodsInfoLists(backpackChange.goods_list));
			if(backpackChange!= null && backpackChange.goods_list != null) bagGoodsChangeEventNotify(backpackChange.goods_list);
			
        }
		else
            ErrorLogManager.instance.SendErrorLog("Error: Get Item Change Information Error.");

		UpdateEvolutionRed();
	}


	/// <summary>
	/// Raises BACKPACK_UPDATE once on each registered context whose GoodsIdList contains any
	/// changed goods_id. It then always raises the global BACKPACK_UPDATE and
	/// COMMON_STORAGE_UPDATE, even for an empty change list.
	/// </summary>
	private void bagGoodsChangeEventNotify(GoodsInfoList[] goodsList){
		if(goodsList != null && goodsList.Length > 0 && goodsChangeEventNotifyList.Count > 0)
		{
			for(int i=0;i<goodsChangeEventNotifyList.Count;i++)
			{
				if(goodsChangeEventNotifyList[i].EventName == "BACKPACK_UPDATE")
				{
					HashSet<long> idList = goodsChangeEventNotifyList[i].GoodsIdList;
					if(idList != null && idList.Count > 0)
					{
						for(int j=0;j<goodsList.Length;j++)
						{
							if(idList.Contains(goodsList[j].goods_id))
							{
								//触发此通知
								EventManager.instance.DispatchEvent(goodsChangeEventNotifyList[i].EventContext, "BACKPACK_UPDATE");
								break;
							}
						}
					}
				}
			}
		}
		EventManager.instance.DispatchEvent(EventManager.instance, "BACKPACK_UPDATE");
		EventManager.instance.DispatchEvent(instance, "COMMON_STORAGE_UPDATE");
	}

	/// <summary>
	/// Merges mount equipment changes; on success MOUNT_EQUIP_CHANGE is sent even when the body is
	/// null.
	/// </summary>
	private void _OnMountEquipChange(params object[] args){
		if((int)args[0] == GameProtocolMsg.GAME_RESPONSE_SUCESS)
		{
			GoodsMountEquipUpdateResp mountequipChange = args[1] as GoodsMountEquipUpdateResp;

			if(mountequipChange != null)
            {
				UpdateMountEquipList(ClientGoodsInfo.fromGoodsInfoLists( mountequipChange.goods_list ));
			}
			Facade.Instance.SendNotification("MOUNT_EQUIP_CHANGE");
		}
		else
			ErrorLogManager.instance.SendErrorLog("Error: Get Mount Equipment Change Information Error.");
	}

    /// <summary>
    /// Equipment changes update both equipList and the gem list, since gem items arrive in the same
    /// equipment messages.
    /// </summary>
    private void _OnEquipmentChange(params object[] args){
		if((int)args[0] == GameProtocolMsg.GAME_RESPONSE_SUCESS)
		{
			GoodsPlayerEquipUpdateResp equipmentChange = args[1] as GoodsPlayerEquipUpdateResp;

			if(equipmentChange != null)
            {
				UpdateEquipList(ClientGoodsInfo.fromGoodsInfoLists( equipmentChange.goods_list ));
				UpdateGemEquipList(ClientGoodsInfo.fromGoodsInfoLists( equipmentChange.goods_list ));
			}
			Facade.Instance.SendNotification("EQUIP_CHANGE");
			EventManager.instance.DispatchEvent(EventManager.instance, "EQUIPMENT_UPDATE");
        }
		else
            ErrorLogManager.instance.SendErrorLog("Error: Get Equipment Change Information Error.");
    }
    private void _OnWarehouseChange(params object[] args){
		if((int)args[0] == GameProtocolMsg.GAME_RESPONSE_SUCESS)
		{
			GoodsPlayerStoreUpdateResp warehouseChange = args[1] as GoodsPlayerStoreUpdateResp;
			
			if(warehouseChange != null) UpdateWarehouseList(ClientGoodsInfo.fromGoodsInfoLists(warehouseChange.goods_list));
			
			EventManager.instance.DispatchEvent(instance, "WAREHOUSE_REF_STORAGE");
        }
		else
            ErrorLogManager.instance.SendErrorLog("Error: Get Warehouse Change Information Error.");

    }
	/// <summary>
	/// Merges gem storage changes, then tips each entry when the message flag is 1.
	/// </summary>
	private void _OnGemStorageChange(params object[] args){
		if((int)args[0] == GameProtocolMsg.GAME_RESPONSE_SUCESS)
		{
			GoodsPlayerStoneUpdateResp warehouseChange = args[1] as GoodsPlayerStoneUpdateResp;
			
			if(warehouseChange != null) 
			{
				UpdateStorageList(ClientGoodsInfo.fromGoodsInfoLists(warehouseChange.goods_list), gemStorageList, _gemStorage);
				GetNewGemHint(warehouseChange);
			}
			
			EventManager.instance.DispatchEvent(instance, "GEM_STORAGE_UPDATE");
		}
		else
			ErrorLogManager.instance.SendErrorLog("Error: Get Gem Storage Change Information Error.");
		
	}

	/// <summary>
	/// Merges one change message into a list keyed by owned id: an unknown id is added, total 0
	/// removes the entry, and anything else replaces it. use_cell rises on an add only while it is
	/// below the list's count, so a count that already includes the item is not raised twice; a
	/// removal always lowers it. Example: use_cell 4 with 4 items, then a new item makes 5 items
	/// and use_cell 5.
	/// </summary>
	private void UpdateStorageList(ClientGoodsInfo[] array, List<InvGameItem> updatelist, GoodsPlayerGoodsResp updatestorage )
	{
		ArrayUtils.ForEach(ref array, (ClientGoodsInfo item)=>{
			int index = ListUtils.FindIndex(ref updatelist, (e)=>{
				return e.miteminfo.id == item.id;
			});
			InvGameItem changeitem;
			if(index == -1)
			{
				changeitem = new InvGameItem(item);
				updatelist.Add(changeitem);
				if(updatestorage.use_cell < updatelist.Count) updatestorage.use_cell ++;
			}
			else if(item.total == 0)
			{
				updatelist.RemoveAt(index);
				updatestorage.use_cell --;
			}
			else
			{
				changeitem = new InvGameItem(item);
				updatelist[index] = changeitem;
			}
		});
	}

    /// <summary>
    /// Same merge as UpdateStorageList, applied to warehouseList and _warehouseStorage.
    /// </summary>
    private void UpdateWarehouseList(ClientGoodsInfo[] array){
        ArrayUtils.ForEach(ref array, (ClientGoodsInfo item)=>{
            int index = ListUtils.FindIndex(ref warehouseList, (e)=>{
                return e.miteminfo.id == item.id;
            });
            if(index == -1)
			{
				InvGameItem newItem = new InvGameItem(item);
				warehouseList.Add(newItem);
				if(_warehouseStorage.use_cell < warehouseList.Count) _warehouseStorage.use_cell ++;
			}
			else if(item.total == 0)
			{
				warehouseList.RemoveAt(index);
				_warehouseStorage.use_cell --;
			}
			else
			{
				InvGameItem newItem = new InvGameItem(item);
				warehouseList[index] = newItem;
			}
        });
    }

    /// <summary>
    /// Backpack merge with hints. A negative total is logged and skipped. A new entry is added,
    /// recorded in NewGetGoodsList, and hinted when needShowFlag is set; total 0 removes the entry.
    /// An existing stack is replaced, and if it grew it is checked and tipped with the gain.
    /// Example: a stack going from 3 to 5 tips 2, while 5 to 3 shows nothing.
    /// </summary>
    private void UpdateBackpackList(ClientGoodsInfo[] array){
        ArrayUtils.ForEach(ref array, (ClientGoodsInfo info)=>{
			if(info.total < 0) { ErrorLogManager.instance.SendErrorLog("Error: Get total < 0 item new add."); return;}
            InvGameItem item = new InvGameItem(info);
            int index = ListUtils.FindIndex(ref backpackList, (e)=>{
                return e.miteminfo.id == info.id;
            });
            if(index == -1)
            {
                backpackList.Add(item);

				if (!isFirst_newgoods && !isClickReStorage)
				{
					NewGetGoodsList.Add(item);
				}

				if (isClickReStorage)
				{
					NewGetGoodsList.Clear();
				}

                if (needShowFlag)
                {
					CheckItem(item,"get_item");
                    ShowTips(item, item.miteminfo.total);
					EventManager.instance.DispatchEvent(instance, "BACKPACK_NEW_ITEM_ADD");
                }
				if(_backpackStorage.use_cell < backpackList.Count) _backpackStorage.use_cell ++;
				
            }
			else if(info.total == 0)
			{
				backpackList.RemoveAt(index);
				_backpackStorage.use_cell --;
			}
			else
			{
				// backpackList[index] still holds the entry before replacement, so this is the
				// change in count.
				int deltaValue = item.miteminfo.total - backpackList[index].total;
				if(deltaValue > 0)
				{
					CheckItem(item,"get_item");
					ShowTips(item,deltaValue);
				}
				
				backpackList[index] = item;
			}
        });
    }
    /// <summary>
    /// Removes any entry with the same owned id, then re-adds it only when total is positive, so
    /// total 0 takes the piece off. EQUIP_ON is raised for each re-added item, including items
    /// whose count merely changed.
    /// </summary>
    private void UpdateEquipList(ClientGoodsInfo[] array){
        ArrayUtils.ForEach(ref array, (ClientGoodsInfo e)=>{
            InvGameItem it = new InvGameItem(e);
            ListUtils.Remove(ref equipList, (ep)=>{
                return ep.miteminfo.id == it.miteminfo.id;
            });
            if(it.miteminfo.total > 0){
                equipList.Add(it);
                EventManager.instance.DispatchEvent(EventManager.instance, "EQUIP_ON", new object[]{it});
             }
        });
    }
	
	/// <summary>
	/// Same remove-then-re-add merge for mount equipment, without events.
	/// </summary>
	private void UpdateMountEquipList(ClientGoodsInfo[] array){
		ArrayUtils.ForEach(ref array, (ClientGoodsInfo e)=>{
            InvGameItem it = new InvGameItem(e);
			ListUtils.Remove(ref mountequipList, (ep)=>{
                return ep.miteminfo.id == it.miteminfo.id;
            });
            if(it.miteminfo.total > 0){
				mountequipList.Add(it);
            }
        });
    }

    /// <summary>
    /// Handles only gem-type entries of an equipment message. GEM_EQUIP_UPDATE is raised for each
    /// of them, removals with total 0 included.
    /// </summary>
    private void UpdateGemEquipList(ClientGoodsInfo[] array){
        ArrayUtils.ForEach(ref array, (ClientGoodsInfo e)=>{
            InvGameItem it = new InvGameItem(e);
			if(it.itemcfg.type != (int)ItemTypeEnum.GEM_ITEM){
				return;
			}				
			ListUtils.Remove(ref GemEquiplist, (ep)=>{
                return ep.miteminfo.id == it.miteminfo.id;
            });
            if(it.miteminfo.total > 0){
				GemEquiplist.Add(it);
            }
			EventManager.instance.DispatchEvent(instance, "GEM_EQUIP_UPDATE",new object[]{it});
        });
    }

	private void _OnGemEquipNumInfo(params object[] args)
	{
		if((int)args[0] == GameProtocolMsg.GAME_RESPONSE_SUCESS)
		{
			GoodsStoneOpenCellResp gemslot = args[1] as GoodsStoneOpenCellResp ;
			geminfo =  gemslot;
		}
	}

	/// <summary>
	/// After a successful purchase with status 1, re-requests location 4, the backpack. The new
	/// max_cell then arrives through _OnGetStorageInfo, which shows the added-cells tip.
	/// </summary>
	private void _OnBuyCellResp(params object[] args){
		if((int)args[0] == GameProtocolMsg.GAME_RESPONSE_SUCESS)
		{
			GoodsBuyCellResp bcResp = args[1] as GoodsBuyCellResp;
			if(bcResp.status == 1)
			{
				GoodsPlayerGoodsReq storageReq = new GoodsPlayerGoodsReq();
				storageReq.location = 4;
				
				ProtocolManager.instance.SendMessage((int)MsgIDGame.GET_ALL_BAG_STORAGE_GOODS_LIST_REQ, storageReq);
			}
		}
	}

	/// <summary>
	/// On status 1, tips the used goods and checks for running out of potions. It then raises
	/// EAT_DRUG when the used goods is an auto-use HP id whose level and inner level the player
	/// meets.
	/// </summary>
	private void _OnUseGoodsResp(params object[] args){
	
		GoodsUseGoodsResp gurResp = args[1] as GoodsUseGoodsResp;
		if(gurResp.status == 1) {
			if(gurResp.goods_id != 0) {
				ShowUseGoodsTip(gurResp.goods_id);
				CheckShowLessMedicTip(gurResp.goods_id);
        }
		

			// The auto-use ids are re-read from the constant table on each reply rather than taken
			// from _drugDict.
			List<int> autoDrugIdlist = new List<int>(ConfigDataManage.getInstance().DataConstantTbl.data[0].autoUseHpIds);
			for (int i = 0; i < autoDrugIdlist.Count; i++)
            {
				Goodscfg goodscfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(autoDrugIdlist[i]);
				if (goodscfg == null)
					continue;


				if (PlayerManager.me.lv < goodscfg.level || PlayerManager.me.inner_lv < goodscfg.innerLevel)
					continue;

				long autodrugId = autoDrugIdlist[i]; 
				if (autodrugId == gurResp.goods_id)
            {
					EventManager.instance.DispatchEvent(EventManager.instance, "EAT_DRUG", new object[] { gurResp.goods_id });
					break;
                }
            }
		}
	}

	/// <summary>
	/// In the three listed scene types, asks for a refill with BACKPACK_REQUIRE_ITEM when the used
	/// goods is the auto-attack MP or HP item and no stack of it remains in the backpack.
	/// </summary>
	private void CheckShowLessMedicTip(long goodsId)
	{
		// 只用的是血瓶 和 蓝瓶
		if(ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == (int)MapSceneType.MAP_TYPE_FIELD 
		   || ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == (int)MapSceneType.MAP_TYPE_CAMIMON_BOSS 
		   || ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == (int)MapSceneType.MAP_TYPE_PVP ) 
		{
			if(goodsId == SettingManager.instance.autoAtkData.MPItemID)
			{
				List<InvGameItem> items = ManagerTemplate<ItemManager>.instance.SpecifyItem(SettingManager.instance.autoAtkData.MPItemID);
				if(items.Count == 0)
					EventManager.instance.DispatchEvent(ManagerTemplate<ItemManager>.instance, "BACKPACK_REQUIRE_ITEM",new object[]{goodsId});
			}
			else if(goodsId == SettingManager.instance.autoAtkData.HPItemID)
			{
				List<InvGameItem> items = ManagerTemplate<ItemManager>.instance.SpecifyItem(SettingManager.instance.autoAtkData.HPItemID);
				if(items.Count == 0)
					EventManager.instance.DispatchEvent(ManagerTemplate<ItemManager>.instance, "BACKPACK_REQUIRE_ITEM",new object[]{goodsId});
			}
		}
	
	}

	private void ShowUseGoodsTip(long goodsId)
	{
		Goodscfg goodsCfg = GetGoodsCfg(goodsId);
		TipsResp req = TipsManager.CreateResp();
		req.tips_id = 325;
		req.text_list = new string[] { goodsCfg.goodsName };
		TipsManager.ShowTip(req);
	}
    //存储读取目标玩家物品
    public void GetChatItem(int id,int goodsId)
	{
		// A cached entry is dispatched at once, and id 0 dispatches a bare info carrying only
		// goods_id. Any other id asks the server, and _OnChatItemResp dispatches the answer under
		// the same event name.
		if (!chatItemDict.ContainsKey(id))
        {
			if (id != 0)
            {
				ChatRequestItemReq itemReq = new ChatRequestItemReq();
                itemReq.id = id;
                ProtocolManager.instance.SendMessage((int)MsgIDClient.GOODS_REQUEST_ITEM_NO_REQ, itemReq);
            }
			else
            {
				GoodsInfoList info = new GoodsInfoList ();
				info.goods_id = goodsId;
				EventManager.instance.DispatchEvent(EventManager.instance, "GET_CHAT_ITEM_COMP", new object[] { info });
            }
        }
        else
        {
			EventManager.instance.DispatchEvent(EventManager.instance, "GET_CHAT_ITEM_COMP",new object[]{chatItemDict[id]});
        }
    }

    private Dictionary<long, ClientGoodsInfo> chatItemDict = new Dictionary<long, ClientGoodsInfo>();
    /// <summary>
    /// Dispatches only the first goods info of the reply; an empty reply dispatches nothing.
    /// </summary>
    private void _OnChatItemResp(params object[] args)
    {
        ChatRequestItemResp itemResp = args[1] as ChatRequestItemResp;
        if (itemResp.goods_info != null && itemResp.goods_info.Length > 0)
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "GET_CHAT_ITEM_COMP",new object[]{itemResp.goods_info[0]});
        }
    }
    #endregion

	#region onPanelStateChange

	public bool isOpeningReciverPanel = false; 
	#endregion

	#region 升级需要物品提示

	/// <summary>
	/// The first call only records the level. After that, each level change rechecks every backpack
	/// item with the level_up trigger, so items that have just become usable can prompt.
	/// </summary>
	private void _OnPlayerInfoUpdate(params object[] args)
	{
		if(mPlayerLV == 0)
			mPlayerLV = PlayerManager.me.lv;

		if(mPlayerLV != PlayerManager.me.lv)
		{
			mPlayerLV = PlayerManager.me.lv;
			foreach(var item in BackpackList)
				CheckItem(item,"level_up");
		}
	}

	/// <summary>
	/// Prompts only for an item the player can use now. Its subtype's UI row must ask to use
	/// (askuse 1) and list triggerType; each takeEffectCond entry then runs its check, and unknown
	/// entries are ignored.
	/// </summary>
	private void CheckItem(InvGameItem item, string triggerType)
	{
		if (CanUse(item.itemcfg))
		{
			Config.SubTypeuiCfg suiCfg = GetSubtypeUICfg(item.itemcfg.subtype);
			if (suiCfg != null && suiCfg.askuse == 1 && suiCfg.triggerCond.Contains(triggerType))
			{
                foreach (string cond in suiCfg.takeEffectCond)
                {
                    switch(cond)
                    {
                        case "power_up":
                            ShowEquipHint(item);
                            break;
                        case "buff_compare":
							CheckBuffItem( item );
                            break;
						case "vip_level_compare":
							CheckVipItem( item );
							break;
						case "exp_need":
							CheckExpNeedItem( item );
							break;
						case "get_take_effect":
							CheckGetTakeEffectItem( item );
							break;
									
                    }
                }
			}
		}
	}
    
    /// <summary>
    /// Prompts as a better piece when nothing of that subtype is worn, or when GreaterThanEquip
    /// reports it beats some worn piece.
    /// </summary>
    private void ShowEquipHint(InvGameItem item)
    {
        if (HasEquip(item).Count > 0)
        {
            if (GreaterThanEquip(item) == 1)
            {
				EventManager.instance.DispatchEvent(instance, "BACKPACK_GET_BETTER_EQUIP", new object[] { item });
            }
        }
        else
        {
			EventManager.instance.DispatchEvent(instance, "BACKPACK_GET_BETTER_EQUIP", new object[] { item });
        }
    }

	/// <summary>
	/// Prompts only if none of the item's buffs is already on the player.
	/// </summary>
	private void CheckBuffItem( InvGameItem item )
	{
		bool hasBuff = false;
		foreach( Config.GoodsBuff buff in item.itemcfg.otherBuffer )
		{
			int index = ManagerTemplate<PlayerManager>.instance.MyBuff().FindIndex( e => e.cfgID == buff.id );
			if(index != -1)
			{
				hasBuff = true;
			}
		}
		if(!hasBuff)
		{
			EventManager.instance.DispatchEvent(instance, "BACKPACK_GET_BUFF_ITEM", new object[] { item });
		}
	}

	/// <summary>
	/// otherValue holds the target VIP level. A parse failure logs and leaves the target at 0,
	/// which never exceeds the player's VIP level, so no prompt is raised.
	/// </summary>
	private void CheckVipItem( InvGameItem item )
	{
		if( item != null && item.itemcfg.subtype == (int)ItemType.CONSUMABLE_VIP_AWARD )
		{
			int target = 0;
			try{
				target = int.Parse(item.itemcfg.otherValue);
			}
			catch(System.Exception e)
			{
				DaltaVo.LogError("vip level goods config error" + e.StackTrace, string.Empty);
			}
			if(target > PlayerManager.me.vip)
			{
				EventManager.instance.DispatchEvent(instance, "BACKPACK_GET_VIP_LEVEL_ITEM", new object[] { item });
			}
		}
	}

	private void CheckExpNeedItem( InvGameItem item )
	{
		if( item != null && item.itemcfg.subtype == (int)ItemType.CONSUMABLE_EXP_NEED )
		{
			EventManager.instance.DispatchEvent(instance, "BACKPACK_GET_EXP_NEED_ITEM", new object[] { item });
		}
	}

	private void CheckGetTakeEffectItem( InvGameItem item )
	{
		if( item != null )
		{
			EventManager.instance.DispatchEvent(instance, "BACKPACK_GET_TAKE_EFFECT_ITEM", new object[] { item });
		}
	}

	#endregion

	#region tips
    /// <summary>
    /// Type 1 goods use tip 101 with only the name; other goods use tip 100 with the name and the
    /// count. Nothing shows before the first backpack list or for a negative delta.
    /// </summary>
    private void ShowTips(InvGameItem gameitem, int delta)
    {
		if(IsFirst)
			return;
		
		if(delta < 0)
			return;
        TipsResp req = TipsManager.CreateResp();
		if(gameitem.itemcfg.type == 1)
		{
			req.tips_id = 101;
			req.text_list = new string[] {gameitem.itemcfg.goodsName};
		}
		else
        {
        	req.tips_id = 100;
        	req.text_list = new string[] { gameitem.itemcfg.goodsName, delta.ToString() };
        }
        TipsManager.ShowTip(req);
    }

	/// <summary>
	/// Only flag 1 gives tips, one per changed entry.
	/// </summary>
	private void GetNewGemHint(GoodsPlayerStoneUpdateResp gemUpdate)
	{
		if(gemUpdate.flag == 1)
		{
			ClientGoodsInfo[] array = ClientGoodsInfo.fromGoodsInfoLists(gemUpdate.goods_list);
			foreach(ClientGoodsInfo info in array)
			{
				InvGameItem gameitem = new InvGameItem(info);
				TipsManager.ShowTip(2661,new string[]{gameitem.itemcfg.goodsName});
			}
		}
	}

	#endregion

	/// <summary>
	/// Returns copies of backpack items of the given type, numbered 1, 2, 3 in backpack order.
	/// </summary>
	public List<InvGameItem> GetItemlistByType( int type ){
		List<InvGameItem> itemlist = new List<InvGameItem>();
		return GetItemlistByType( type,ref itemlist );
	}
	//根据type来获取背包的道具列表
	public List<InvGameItem> GetItemlistByType( int type, ref List<InvGameItem> itemlist ){
		// Appends to itemlist, numbering locations from its current count plus one, so a list
		// already holding 2 items puts the next at location 3. The copies are new InvGameItem
		// objects, so setting location does not touch backpack entries.
		InvGameItem item = null;
		for(int i = 0,imax = BackpackList.Count; i < imax; ++i){
			item = BackpackList[i];
			if(item.itemcfg.type == type){
				InvGameItem newitem = new InvGameItem(item.miteminfo);
				newitem.location=(short)(itemlist.Count+1);
				itemlist.Add(newitem);
			}
		}
		return itemlist;
	}
	
	/// <summary>
	/// Backpack items of a subtype whose career is the player's or unlimited.
	/// </summary>
	public List<InvGameItem> GetItemListBySubtype(int subtype){
		return BackpackList.FindAll(e => (e.itemcfg.subtype == subtype && (e.itemcfg.career == PlayerManager.me.career || e.itemcfg.career == ConfigGroup.CAREER_UNLIMITED)));
	}

	/// <summary>
	/// Keeps items within the player's level and inner level, then picks the highest GetEquipScore;
	/// on ties the earlier item stays.
	/// </summary>
	public InvGameItem GetBestItemBySubtype(int subtype){
		InvGameItem retItem = null;
		List<InvGameItem> itemList = GetItemListBySubtype(subtype);
		if(itemList != null){
			itemList = itemList.FindAll(e => (e.mitemcfg.level <= PlayerManager.me.lv && e.mitemcfg.innerLevel <= PlayerManager.me.inner_lv));
		}
		if(itemList != null && itemList.Count > 0){
			retItem = itemList[0];
			for(int i=0; i<itemList.Count; i++){
				if(GetEquipScore(retItem.mitemcfg.id) < GetEquipScore(itemList[i].mitemcfg.id)){
					retItem = itemList[i];
				}
			}
		}
		return retItem;
	}

	/// <summary>
	/// Drug items minus the pool HP, pool MP, pool HP/MP and timely stamina subtypes. Removals are
	/// collected first, because removing inside the foreach would throw.
	/// </summary>
	public List<InvGameItem> GetRecoveryItemList(){
		List<InvGameItem> realist = GetItemlistByType( (int)GoodsTypeDefine.GTD_DRUG);
		List<InvGameItem> delitelist = new List<InvGameItem>();
		foreach( InvGameItem item in realist ){
			int subtype = item.itemcfg.subtype;
			if(subtype == ConfigGroup.GOODS_SUBTYPE_POTION_POOL_HP || subtype == ConfigGroup.GOODS_SUBTYPE_POTION_POOL_MP 
			   || subtype == ConfigGroup.GOODS_SUBTYPE_TIMELY_STA || subtype == ConfigGroup.GOODS_SUBTYPE_POTION_POOL_HP_MP ){
				delitelist.Add(item);
			}
		}
		foreach( InvGameItem item in delitelist ){
			realist.Remove(item);
		}
		return realist;
	}

	/// <summary>
	/// "HP" picks continued and timely HP subtypes plus both HP/MP subtypes, and "MP" does the same
	/// for MP; any other string gives an empty list. Copies are numbered from 1 in backpack order.
	/// </summary>
	public List<InvGameItem> GetRecoveryItemlistByType( string type ){
		List<InvGameItem> itemlist = new List<InvGameItem>();
		int index = 1;
		foreach (InvGameItem item in BackpackList) {
			if( item.itemcfg.type == (int)GoodsTypeDefine.GTD_DRUG ){
				if(type == "HP"){
					if(item.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_POTION_CONTINUED_HP || item.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_POTION_CONTINUED_HP_MP ||
					   item.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_POTION_TIMELY_HP || item.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_POTION_TIMELY_HP_MP){
						InvGameItem newitem = new InvGameItem(item.miteminfo);
						newitem.location = (short)( index );
						++index;
						itemlist.Add(newitem);
					}
				}else if(type == "MP"){
					if(item.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_POTION_CONTINUED_MP || item.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_POTION_CONTINUED_HP_MP ||
					   item.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_POTION_TIMELY_MP || item.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_POTION_TIMELY_HP_MP){
						InvGameItem newitem = new InvGameItem(item.miteminfo);
						newitem.location = (short)( index );
						++index;
						itemlist.Add(newitem);
					}
				}
			}
		}
		return itemlist;
	}

	#region 物品升级、重铸、附灵
   
	/// <summary>
	/// Coin or gold changed, so craft red points that depend on money are recomputed.
	/// </summary>
	private void PlayerCurrencyUpdate(params object[] args)
	{
		UpdateEvolutionRed();
		CraftManager.instance.CheckPageZhulingHint();
	}
	
	/// <summary>
	/// True when a recast config exists for the item's subtype and level and its costs can be paid.
	/// A gold-type cost checks gold; any other currency type checks coin.
	/// </summary>
	public bool UpdateReastRedHint(InvGameItem _recastItem)
	{
		if(_recastItem == null)
			return false;

		Config.SpecialEffectChangeCfg cfg = CraftManager.instance.GetSpecialEffectChangeCfg(_recastItem.itemcfg.subtype, _recastItem.mitemcfg.level);

		if (cfg == null)
			return false;

		if (cfg.costCurrency != null)
		{
			for (int j = 0; j < cfg.costGoods.Count; j++)
			{
				// consume currency and items

				if (cfg.costGoods[j] != null)
				{
					InvGameItem currentItem = new InvGameItem(cfg.costGoods[j].cfgId, 0, 0);
					int currentSp = ItemManager.instance.SpecifyItemCount(currentItem.itemcfg.id);
					int costSp = cfg.costGoods[j].num;

					if (costSp > currentSp)
					{
						return false;				
					}
				}
			}				
				
			for (int j = 0; j < cfg.costCurrency.Count; j++)
			{
				// currency consume
					if (cfg.costCurrency[j].type == ConfigGroup.PLAYER_CURRENCY_GOLD)
					{
						if (PlayerManager.me.gold < cfg.costCurrency[j].value)
						{
							return false;
						}
					}
					else
					{
						if (PlayerManager.me.coin < cfg.costCurrency[j].value)
						{
							return false;
						}
					}
			}
		}
		return true;
	}

	/// <summary>
	/// True when the evolution recipe exists and backpack stacks cover every non-null goods cost;
	/// currency is not checked here.
	/// </summary>
	public bool UpdateEvolutionRedHint(InvGameItem _evolutionItem)
	{
		if(_evolutionItem == null)
			return false;

		Config.Gradualecfg cfg = CraftManager.instance.GetGradualeRecipe(_evolutionItem.itemcfg.evolutionRecipe);
		if (cfg == null)
			return false;
		
		for (int j = 0; j < cfg.costGoods.Count; j++)
		{
			// consume currency and items
			if (cfg.costGoods[j] != null)
			{
				InvGameItem currentItem = new InvGameItem(cfg.costGoods[j].cfgId, 0, 0);
				int currentSp = ItemManager.instance.SpecifyItemCount(currentItem.itemcfg.id);
				int costSp = cfg.costGoods[j].num;
				if (costSp > currentSp)
				{
					return false;				
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Sets each craft red point to 1 when any evolvable or recastable item can be paid for.
	/// Without the evolution page function both stay 0, which clears them.
	/// </summary>
	public	void UpdateEvolutionRed()
	{
		int hasRedPoin1 = 0, hasRedPoin2 = 0;

		if(ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)FunctionID.EVOLUTION_PAGE))
		{
			List<InvGameItem> itemlist = null;
			InvGameItem res = null;
			itemlist = ItemManager.instance.GetCanEvolutionItemlist();
			res = ListUtils.Find(ref itemlist, (item)=>{
				if(UpdateEvolutionRedHint(item))
					return true;
				else
					return false;
			});
			if(res != null)
				hasRedPoin1 = 1;
			
			itemlist = ItemManager.instance.GetCanRecastItemlist();
			res = ListUtils.Find(ref itemlist, (item)=>{
				if(UpdateReastRedHint(item))
					return true;
				else
					return false;
			});
			if(res != null)
				hasRedPoin2 = 1;
				
		}
		RedPointManager.instance.updateRedPoint("CRAFT_PAGE4_ENVOTHION", hasRedPoin1);
		RedPointManager.instance.updateRedPoint("CRAFT_PAGE4_ENVOTHION_RECAST", hasRedPoin2);
	}

	/// <summary>
	/// Worn items qualify when otherValue is longer than two characters and their inner level is
	/// within the player's. Backpack items must also be type 1 and fit the player's career. Copies
	/// are numbered by position in the result.
	/// </summary>
	public List<InvGameItem> GetCanRecastItemlist()
	{
		List<InvGameItem> itemlist = new List<InvGameItem> ();
		ListUtils.ForEach( ref equipList, (InvGameItem item)=>{
			if( item.itemcfg.otherValue.Length > 2 && item.itemcfg.innerLevel <= PlayerManager.me.inner_lv ){
				InvGameItem newitem = new InvGameItem(item.miteminfo);
				newitem.location=(short)(itemlist.Count+1);
				itemlist.Add(newitem);
			}
		});
		ListUtils.ForEach( ref backpackList,(InvGameItem item)=>{
			if( item.itemcfg.type == 1 &&
			   item.itemcfg.otherValue.Length > 2 && (item.itemcfg.career == PlayerManager.me.career || item.itemcfg.career == ConfigGroup.CAREER_UNLIMITED ) && item.itemcfg.innerLevel <= PlayerManager.me.inner_lv ){
				InvGameItem newitem = new InvGameItem(item.miteminfo);
				newitem.location=(short)(itemlist.Count+1);
				itemlist.Add(newitem);
			}
		} );
		return itemlist;
	}
	
	/// <summary>
	/// The same action runs on worn items and then on backpack items, so worn ones come first and
	/// numbering continues across both.
	/// </summary>
	public List<InvGameItem> GetCanEvolutionItemlist()
	{
		List<InvGameItem> itemlist = new List<InvGameItem> ();
		Action<InvGameItem> action = (InvGameItem item)=>{ 
			if(item.itemcfg.career == PlayerManager.me.career || item.itemcfg.career == ConfigGroup.CAREER_UNLIMITED ){
				if(CraftManager.instance.IsCanEvolution(item.miteminfo.goods_id)){
					InvGameItem newitem = new InvGameItem(item.miteminfo);
					newitem.location=(short)(itemlist.Count+1);
					itemlist.Add(newitem);
				}
			}
		};
		ListUtils.ForEach( ref equipList, action );
		ListUtils.ForEach( ref backpackList,action );
		return itemlist;
	}

	/// <summary>
	/// Worn gold-colored items, returned as the stored objects, not copies.
	/// </summary>
	public List<InvGameItem> GetEquippedRecastList()
	{
		List<InvGameItem> itemList = new List<InvGameItem>();
		foreach( InvGameItem item in EquipList )
		{
			if(item.itemcfg.color == ConfigGroup.GOODS_COLOR_GOLD)
			{
				itemList.Add(item);
			}
		}
		return itemList;
	}

	public List<InvGameItem> EqiList()
	{
		List<InvGameItem> itemList = new List<InvGameItem>();
		foreach( InvGameItem item in EquipList )
		{
			if(item.itemcfg.canEvolution == 1)
			{
				itemList.Add(item);
			}
		}
		return itemList;
	}

	public List<InvGameItem> GetMountEquipItemList()
	{
		List<InvGameItem> itemList = new List<InvGameItem>();
		foreach( InvGameItem item in BackpackList )
		{
			if(item.itemcfg.type == ConfigGroup.GOODS_TYPE_MOUNT_EQUIP)
			{
				itemList.Add(item);
			}
		}
		return itemList;
	}

	//可作为宝石分解的物品列表
	public List<InvGameItem> GetCanDecomposeItemlist(){
		List<InvGameItem> itemList = new List<InvGameItem> ();
		foreach( InvGameItem item in BackpackList ){
			if(item.itemcfg.canDecompose == 1){
				itemList.Add(item);
			}
		}
		return itemList;
	}
	//技能升级可用材料
	public List<InvGameItem> GetSkillUpLvMeterialList(){
		// Skill fragment items fitting the player's career, sorted by color ascending in a
		// separate list, then copied with locations 1..n in that order.
		List<InvGameItem> retList = new List<InvGameItem>();
		List<InvGameItem> employList = GetItemListBySubtype((int)GoodsTypeDefine.GT_SKILL_FRAGMENT);
		List<InvGameItem> tempList = new List<InvGameItem>();
		foreach(var it in employList) tempList.Add(it);
		tempList.Sort(new ItemManager.SortItemByColor());
		for(int i = 0; i < tempList.Count; ++i){
			InvGameItem newitem = new InvGameItem(tempList[i].miteminfo);
			newitem.location = (short)(i + 1);
			retList.Add(newitem);
		}
		return retList;
	}

	//技能升级可用材料物品cfgID列表
	public List<int> GetSkillUpLvMeterialConfigIDs(){
		// Config ids of every skill fragment goods, whether the player owns any or not.
		List<int> idlist = new List<int>();
		var cfgList = _gtpl.data.FindAll(e => e.subtype == (int)GoodsTypeDefine.GT_SKILL_FRAGMENT);
		cfgList.ForEach(e => idlist.Add(e.id));
		return idlist;
	}
	
	//技能、经脉等级使用的材料
	public List<InvGameItem> GetSkillLvMeterialList(){
		// GetItemListBySubtype returns a new list from FindAll, so sorting it by exp does not
		// reorder backpackList.
		List<InvGameItem> retList = GetItemListBySubtype((int)GoodsTypeDefine.GT_SKILL_FRAGMENT);
		retList.Sort(new ItemManager.SortItemByExp());
		return retList;
	}
    
	private class SortItemByExp : IComparer<InvGameItem>
    {
        public int Compare(InvGameItem item1, InvGameItem item2)
        {
			return item1.itemcfg.exp.CompareTo(item2.itemcfg.exp);
        }
    }
	
	private class SortItemByColor : IComparer<InvGameItem>
	{
		public int Compare(InvGameItem item1, InvGameItem item2)
		{
			return item1.itemcfg.color.CompareTo(item2.itemcfg.color);
		}
	}

	/// <summary>
	/// Puts non-colorful gemstones before colorful ones, then orders by id descending. Any pair
	/// that is not both gemstones compares equal, leaving their relative order to the sort.
	/// </summary>
	public class SortGemItemByTypeAndId : IComparer<InvGameItem>
	{
		public int Compare(InvGameItem item1, InvGameItem item2)
		{
			if(item1.mitemcfg.type == ConfigGroup.GOODS_TYPE_GEMSTONE && item2.mitemcfg.type == ConfigGroup.GOODS_TYPE_GEMSTONE)
			{
				if(item1.mitemcfg.subtype != ConfigGroup.GOODS_SUBTYPE_COLORFUL_GEMSTONE && item2.mitemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_COLORFUL_GEMSTONE)
				{
					return -1;
				}
				if(item1.mitemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_COLORFUL_GEMSTONE && item2.mitemcfg.subtype != ConfigGroup.GOODS_SUBTYPE_COLORFUL_GEMSTONE)
				{
					return 1;
				}
				return item2.mitemcfg.id.CompareTo(item1.itemcfg.id);
			}
			return 0;
		}
	}

	public class SortItemByLoc : IComparer<InvGameItem>
	{
		public int Compare(InvGameItem item1, InvGameItem item2)
		{
			return item1.location.CompareTo(item2.location);
		}
	}

	/// <summary>
	/// Descending by bind value, so higher bind values sort first.
	/// </summary>
	public class SortItemByBind : IComparer<InvGameItem>
	{
		public int Compare(InvGameItem item1, InvGameItem item2)
		{
			return item2.miteminfo.bind.CompareTo(item1.miteminfo.bind);
		}
	}

	#endregion

	public List<InvGameItem> SpecifyItem( long cfgid ){
		List<long> cfgList = new List<long>();
		cfgList.Add(cfgid);
		return SpecifyItem( cfgList );
	}
	//非绑定物品数量
	public int SpecifyItemUnBlend( long cfgid ){
		// Sums only stacks whose bind equals the unbound type.
		List<InvGameItem> arrList =  SpecifyItem(cfgid);
		int total = 0;
		foreach(InvGameItem item in arrList){
			if(item.miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_UNBIND){
				total += item.miteminfo.total;
			}
		}
		return total;
	}

	/// <summary>
	/// Total across all backpack stacks of this config id; 0 when none.
	/// </summary>
	public int SpecifyItemCount( long cfgid ){
		List<InvGameItem> arrList =  SpecifyItem(cfgid);
		int total = 0;
		foreach(InvGameItem item in arrList){
			total += item.miteminfo.total;
		}
		return total;
	}

	/// <summary>
	/// Count of the backpack stack of the same config at the same storage location; if several
	/// match the last one wins, and none gives 0.
	/// </summary>
	public int SpecifyOneItemCount(InvGameItem item)
	{
		List<InvGameItem> arrList =  SpecifyItem(item.itemcfg.id);
		int total = 0;
		foreach(InvGameItem it in arrList){
			if(it.miteminfo.location == item.miteminfo.location){
				total = it.miteminfo.total;
			}
		}
		return total;
	}

	public List<InvGameItem> getTypeItem( int type,int subType ){
		List<InvGameItem> arrlist = new List<InvGameItem>();
		for(int i=0;i<BackpackList.Count;i++){
			InvGameItem item = backpackList[i];
			if(item.itemcfg.type == type){
				arrlist.Add(item);
			}
		}
		return arrlist;
	}
	
	public List<InvGameItem> SpecifyItem( List<long> cfgList  )
	{
		return SpecifyItem(cfgList,ref backpackList);
	}
    public List<InvGameItem> SpecifyItemInEquip(List<long> cfgList)
    {
        return SpecifyItem(cfgList, ref equipList);
    }
    /// <summary>
    /// Collects items whose goods_id equals any id in cfgList; an id listed twice adds each match
    /// twice. Results are the stored objects, not copies.
    /// </summary>
    private List<InvGameItem> SpecifyItem(List<long> cfgList, ref List<InvGameItem> itemlist)
    {
        List<InvGameItem> result = new List<InvGameItem>();
        int listlength = itemlist.Count;
        ListUtils.ForEach(ref itemlist, (InvGameItem item) =>
        {
            ListUtils.ForEach(ref cfgList, (long cfgID) =>
            {
                if (item.miteminfo.goods_id == cfgID)
                {
                    result.Add(item);
                }
            });
        });
        return result;
    }
	//根据ID找装备
	public InvGameItem locateItemByLoc( long id ){
		// Searches the backpack first, then worn equipment, by owned id; null when the id is in
		// neither.
		InvGameItem item = ListUtils.Find( ref backpackList, e=>e.miteminfo.id == id );
		if(item == null){
			item = ListUtils.Find( ref equipList, e=>e.miteminfo.id == id );
		}
		return item;
	}
	public InvGameItem locateItem( long id ){
		InvGameItem item = ListUtils.Find( ref backpackList, e=>e.miteminfo.id == id );
		if(item == null){
			item = ListUtils.Find( ref equipList, e=>e.miteminfo.id == id );
		}
		return item;
	}
	//根据ID定位宝石
	public InvGameItem locateGem(long id)
	{
		InvGameItem item;
			item = ListUtils.Find( ref GemEquiplist, e=>e.miteminfo.id == id );
		return item;
	}
	public InvGameItem locateEquip(long id)
	{
		return ListUtils.Find( ref equipList, e=>e.miteminfo.id == id );
	}
	public InvGameItem locateMountEquip(long id)
	{
		return ListUtils.Find( ref mountequipList, e=>e.miteminfo.id == id );
	}
	/// <summary>
	/// Equipment-type items are compared with worn equipment by subtype; every other type is
	/// compared with equipped gems.
	/// </summary>
	public List<InvGameItem> HasEquip(InvGameItem item)
    {
        List<InvGameItem> equiplist = new List<InvGameItem>();
		if( item.itemcfg.type == (int)ItemTypeEnum.EQUIP_ITEM )
		{
			equiplist = ListUtils.FindAll(ref equipList, e=>e.itemcfg.subtype == item.itemcfg.subtype);
		}
		else
		{
			equiplist = ListUtils.FindAll(ref GemEquiplist, e=>e.itemcfg.subtype == item.itemcfg.subtype);
		}
        return equiplist;
    }
	//判断背包中有无装备
	public bool hasEquipInBag( InvGameItem item ){
		// Matches by config id, not owned id: true if any backpack or worn item shares the item's
		// config.
		int index = ListUtils.FindIndex( ref backpackList, e=>e.itemcfg.id == item.itemcfg.id );
		if(index == -1){
			index = ListUtils.FindIndex( ref equipList, e=> e.itemcfg.id == item.itemcfg.id );
		}
		return index != -1;
	}
	//手上有没有这种装备
	public List<InvGameItem> HasMountEquip(InvGameItem item)
	{
        // Only mount equipment type is checked, against what MountManager reports for the chosen
        // mount; other types give an empty list.
        List<InvGameItem> equiplist = new List<InvGameItem>();
        List<InvGameItem> mountEquipList = new List<InvGameItem>();
        if (item.itemcfg.type == (int)ItemTypeEnum.MOUNT_EQUIP_ITEM)
        {
            mountEquipList = ManagerTemplate<MountManager>.instance.SetCurretMountEquip( ManagerTemplate<MountManager>.instance.ChoiceMount );
            equiplist = ListUtils.FindAll(ref mountEquipList, e => e.itemcfg.subtype == item.itemcfg.subtype);
        }
		return equiplist;
	}
	public List<InvGameItem> HasEquip(int equipsubtype)
	{
		List<InvGameItem> equiplist = new List<InvGameItem>();
		equiplist = ListUtils.FindAll(ref equipList, e=>e.itemcfg.subtype == equipsubtype);
		return equiplist;

	}

	public Cellbuycfg GetCellbuyCfg(int viplv )
	{
		// Cell purchase row for a VIP level, or null.
		return ListUtils.Find(ref _cellbuytpl.data, e=>e.vipLv == viplv);
	}

	/// <summary>
	/// Null for unknown ids; most config lookups in this class go through here.
	/// </summary>
	public Goodscfg GetGoodsCfg(long itemid)
	{
		if(goodsCfgDictionary.ContainsKey(itemid))
			return goodsCfgDictionary[itemid];
        return null;
    }

	public Goodscfg DefaultCfg()
	{
		return _gtpl.data[0];
	}

	


	#region 强化

	public DataStrenSuit GetStrengthenEffectCfg(int strlv, int career)
	{
		// Relies on the career's rows being in ascending stren order: an exact match returns that
		// row, otherwise the row just below the first larger stren. Example: rows 3, 6, 9 and
		// strlv 7 give the row for 6; strlv 2 gives null.
		List<DataStrenSuit> cfglist = ListUtils.FindAll(ref _strsuittpl.data, e=>e.career == career);

		for(int i = 0; i < cfglist.Count; ++i){
			if( strlv == cfglist[i].stren ){
				return cfglist[i];
			}
			if(strlv < cfglist[i].stren){
				if(i>0){
					return cfglist[i-1];
				}
				return null;
			}
		}
		return null;
	}
	//强化套装满级显示详情
	public DataStrenSuit GetStrSuitCfg(int strlv, int career)
	{
		return ListUtils.Find(ref _strsuittpl.data,e => e.career == career && e.stren == strlv);
	}
	public List<DataStrenSuit> GetStrSuitCfgList()
	{
		List<DataStrenSuit> cfglist = _strsuittpl.data.FindAll(e=>e.career == PlayerManager.me.career);
		return cfglist;
	}
	/// <summary>
	/// Builds colored text listing every suit tier of the career. Tiers at or below the set's
	/// lowest strengthen level are highlighted and closed with a reset tag; higher tiers show how
	/// many pieces already reach them.
	/// </summary>
	public string CalStrSuitProperty(int career, List<InvGameItem> itemlist)
	{
		string retValue = "[818181]";
		List<DataStrenSuit> cfglist = ListUtils.FindAll(ref _strsuittpl.data, e=>e.career == career);
		int curstrlv = CalMinStrLV(itemlist);
		foreach(DataStrenSuit it in cfglist){
			if(it.stren <= curstrlv ){
				retValue += "[ffa300]";
				retValue += OTManager.instance.GetOT("ROLE_STR_SUIT_LV",new string[]{it.stren.ToString(),"8"})+ "\n";
			}else{
				int num = CalReachLVEquip(it.stren, itemlist);
				retValue += OTManager.instance.GetOT("ROLE_STR_SUIT_LV_NOT_REACH",new string[]{it.stren.ToString(),num.ToString()})+ "\n";
			}
			string propertystr = OTManager.instance.GetOT("ROLE_STR_SUIT_PROPERTY")+ it.attr + "\n";
			retValue += propertystr;
			if(it.stren <= curstrlv ){
				retValue += "[-]";
			}
		}
		return retValue;
	}
	/// <summary>
	/// Sprite name QH_BT_ followed by the reached tier's color plus one; QH_BT_1 when no tier row
	/// matches the set's level.
	/// </summary>
	public string CalStrSuitColor(List<InvGameItem> itemlist)
	{
		string retValue = "QH_BT_1";
		int curstrlv = CalMinStrLV(itemlist);
		Config.DataStrenSuit cfg = GetStrSuitCfg(curstrlv,PlayerManager.me.career);
		if(cfg != null)	retValue = "QH_BT_" + (cfg.color + 1).ToString();
		return retValue;
	}

	public int CalStrCountByLv(int level)
	{
		int num = 0;
        // Counts strengthen entries in PlayerManager's strenResp at or above level; 0 while that
        // response is missing.
        if (ManagerTemplate<PlayerManager>.instance.strenResp != null && ManagerTemplate<PlayerManager>.instance.strenResp.stren != null)
        {
            for (int i = 0; i < ManagerTemplate<PlayerManager>.instance.strenResp.stren.Length; i++)
            {
                if (ManagerTemplate<PlayerManager>.instance.strenResp.stren[i].lv >= level)
                {
                    num++;
                }
            }
        }
        return num;
    }

	public int CalStrCountByLv_old(int level)
	{
		int num = 0;
		foreach(InvGameItem item in equipList){
			if( item.itemcfg.canStrengthen == 1){
				if(item.miteminfo.strengthen >= level){
					num++;
				}
			}
		}
		return num;
	}
	
	/// <summary>
	/// Lowest strengthen level among strengthenable items, but 0 if any of them is at 0 or fewer
	/// than 8 qualify. Example: eight items at levels 5 to 12 give 5; seven items give 0 whatever
	/// their levels.
	/// </summary>
	public int CalMinStrLV(List<InvGameItem> itemlist)
	{
		int minstrLV = 100;
		int num = 0;
		foreach(InvGameItem item in itemlist){
			if( item.itemcfg.canStrengthen == 1){
				if( item.miteminfo.strengthen == 0 ){
					return 0;
				}
				num ++;
				if( item.miteminfo.strengthen < minstrLV ){
					minstrLV = item.miteminfo.strengthen;
				}
			}
		}
		if( minstrLV == 100 || num < 8){
			minstrLV = 0;
		}
		return minstrLV;
	}

	private int CalReachLVEquip(int targetlv, List<InvGameItem> itemlist)
	{
		// Counts items at or above targetlv, strengthenable or not.
		List<InvGameItem> curitemlist = ListUtils.FindAll(ref itemlist, (InvGameItem e)=>{ return e.miteminfo.strengthen >= targetlv; });
		return curitemlist.Count;
	}
	#endregion

	#region 道具图标

	//根据道具ID取得图标路径(资源路径，非图集路径)
	public string GetGoodsSpriteName(long itemid)
	{
		Goodscfg cfg = GetGoodsCfg(itemid);
		if(cfg != null)
			return GetGoodsSpriteName(cfg); 
		return string.Empty;
	}
	
	/// <summary>
	/// Returns the config icon path unchanged; cfg must not be null.
	/// </summary>
	public string GetGoodsSpriteName(Goodscfg cfg)
	{
		string iconUrl = cfg.icon;
		return iconUrl;
	}
	#endregion

	#region Gem Upgrade

	/// <summary>
	/// Exp bounds for a gem's level: beforeExp reaches the current level and nextExp the next, both
	/// scaled by the ratio for the gem's level and color.
	/// </summary>
	public class GemUpgradeRequipExp{
		public int beforeExp;
		public int nextExp;
	}

	/// <summary>
	/// Scales the upgrade table's exp by ratio percent. Example: next-level exp 300 with ratio 150
	/// gives 300 × 1.5 + 0.1 = 450.1, cast to 450. The added 0.1 keeps a float product such as
	/// 449.99997 from truncating to 449. At or above MaxGemLV both values are 0.
	/// </summary>
	public GemUpgradeRequipExp GetGemUpgradeExp(InvGameItem gem)
	{
		GemUpgradeRequipExp retValue = new GemUpgradeRequipExp();
		Config.StoneUpdateRatioCfg suRcfg = _suprtpl.data.Find(e=>e.lv == gem.itemcfg.level && e.color == gem.itemcfg.color);
		if(gem.miteminfo.stone_lv < MaxGemLV){
			Config.StoneUpdateCfg sunextcfg = _suptpl.data.Find( e=>e.lv == (gem.miteminfo.stone_lv + 1) );
			retValue.nextExp = (int)( sunextcfg.exp * (suRcfg.ratio * 0.01f) + 0.1f );
			if(gem.miteminfo.stone_lv > 0){
				Config.StoneUpdateCfg sunowcfg = _suptpl.data.Find( e=>e.lv == (gem.miteminfo.stone_lv) );
				retValue.beforeExp = (int)( sunowcfg.exp * (suRcfg.ratio * 0.01f) + 0.1f );
			}else{
				retValue.beforeExp = 0;
			}
		}else{
			retValue.beforeExp = 0;
			retValue.nextExp = 0;
		}
		
		return retValue;
	}

	//传入经验值预计获得宝石等级
	public int GetExpectedGemLV(InvGameItem gem, int exp){
		// Returns the highest level i in 1..MaxGemLV whose scaled threshold exp reaches. Example:
		// thresholds 100 and 300 with ratio 150 become 150 and 450, so exp 200 gives level 1 and
		// exp 100 gives 0.
		int lv = 0;
		Config.StoneUpdateRatioCfg suRcfg = _suprtpl.data.Find(e=>e.lv == gem.itemcfg.level && e.color == gem.itemcfg.color);
		for(int i = 1 ; i <= MaxGemLV; ++i){
			Config.StoneUpdateCfg sunextcfg = _suptpl.data.Find( e=> e.lv == i );
			int upstexp = (int)( sunextcfg.exp * (suRcfg.ratio * 0.01f) );
			if( exp >= upstexp ){
				lv = i;
			}
		}
		return lv;
	}

	private int CalMaxGemLV(){
		// Largest lv in the stone upgrade table; 0 when the table is missing.
		int retLV = 0;
		if(_suptpl != null){
			foreach(Config.StoneUpdateCfg cfg in _suptpl.data){
				if(cfg.lv > retLV)
					retLV = cfg.lv;
			}
		}
		return retLV;
	}

	#endregion

	#region slot endend
	public List<Lvextendcellcfg> GetLVExtendSlotCfg()
	{
		return _lvectpl.data;
	}

	public List<Lvextendcellcfg> GetUnExtendSlotCfg()
	{
		// Extension rows whose required player level is still above the player's.
		return ListUtils.FindAll<Lvextendcellcfg>(ref _lvectpl.data, e=>e.playerLv> PlayerManager.me.lv);
	}

	#endregion
	#region 物品扩展表
	public SubTypeuiCfg GetSubtypeUICfg(int subtype)
	{
		// UI row for a subtype, read by CheckItem; null when none.
		return ListUtils.Find<SubTypeuiCfg>(ref _subtypeuitpl.data, e=>e.subtype == subtype);
	}
	#endregion

	#region 强化_附灵
	public CfgStoneSuit GetStoneSuitCfg(int id)
	{
		return ListUtils.Find<CfgStoneSuit>(ref _stonesuittpl.data, e=>e.suitId == id);
	}

	#endregion

	#region 装备套装
	public List<CfgEquipSuitData> GetEquipSuitCfg(int id)
	{
		return ListUtils.FindAll<CfgEquipSuitData>(ref _equipsuittpl.data, e=>e.suitId == id);
	}

	public List<CfgEquipSuitData> GetSingleEquipSuitCfg( int id,int act_num)
	{
		// Rows of the suit whose required piece count num is at most act_num.
		return ListUtils.FindAll<CfgEquipSuitData>(ref _equipsuittpl.data, e=>e.suitId == id && e.num <= act_num);
	}
	
	public List<Goodscfg> GetAllSuitCfg(InvGameItem item)
	{
        // Every goods config sharing the item's suitId.
        List<Goodscfg> mList = new List<Goodscfg>();
        for (int i = 0; i < _gtpl.data.Count; i++)
        {
            if (_gtpl.data[i].suitId == item.itemcfg.suitId)
            {
                mList.Add(_gtpl.data[i]);
            }
        }
        return mList;
    }
	#endregion

    #region 装备保险
    public Config.EquipInsureConfig GetEquipInsureCfg(int subtype,int id, out byte loc)
    {
        // Finds the insurance row for a subtype and equip number and returns its no through loc.
        // When no row matches, loc gets the fixed fallback 0x4d and null is returned.
        for (int i = 0; i < _equipinsuretpl.data.Count; i++)
        {
            if (_equipinsuretpl.data[i].type == subtype && _equipinsuretpl.data[i].equipNo == id)
            {
                loc =(byte) _equipinsuretpl.data[i].no;
                return _equipinsuretpl.data[i];
            }
        }
        loc = 0x4d;
        return null;
    }
    #endregion

    #region 装备回购
    public Config.EquipEquipRepurchaseConfig GetBuyBackCfg(int lv,int type)
    {
        // First buyback row matching level and equip type, or null.
        for (int i=0; i< _equipbuybacktpl.data.Count; i++)
        {
            if (_equipbuybacktpl.data[i].lv == lv && _equipbuybacktpl.data[i].equipType == type)
            {
                return _equipbuybacktpl.data[i];
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Counts the extension rows not yet unlocked by level. CalFinalBackpackSize adds this count to
    /// the current capacity, so 60 cells with 3 rows still locked give 63.
    /// </summary>
    public int CalUnExtendSlotNum()
	{
		return GetUnExtendSlotCfg().Count;
	}
	public int CalFinalBackpackSize()
	{
		return backpackStorageSize + CalUnExtendSlotNum();
	}
	//Return 1 big,return 0 equal , return -1 small

	public int GreaterThanEquip(InvGameItem itemA, InvGameItem itemB)
	{
		// Compares by item score, but the same owned id counts as equal whatever the scores.
		if(itemA.miteminfo.id == itemB.miteminfo.id)
		{
			return 0;
		}

		if( itemA.score > itemB.score )
		{
			return 1;
		}
		else if( itemA.score == itemB.score)
		{
			return 0;
		}
		else
		{
			return -1;
		}
		
	}
	/// <summary>
	/// Compares an item with worn pieces of its subtype by config score: 1 as soon as it beats any
	/// one of them, otherwise -1 if some worn piece beats it, and 0 on ties or when it is already
	/// worn. With nothing of the subtype worn, it gives 1 when CanEquipNum is positive. Example:
	/// worn scores 80 and 120 against an item scoring 100 give 1 from the first piece.
	/// </summary>
	public int GreaterThanEquip(InvGameItem item)
	{
		int greaterthan = 0;
		
		if(item.miteminfo != null)
		{
			if(equipList.FindIndex(e=>e.miteminfo.id == item.miteminfo.id) != -1)
			{
				return 0;
			}
		}
		
		if( item != null){
			List<InvGameItem> curequip = HasEquip(item) ;
			if(curequip.Count > 0){
				for( int i = 0; i < curequip.Count; ++i){
                    if (GetEquipScore(item.itemcfg.id) > GetEquipScore(curequip[i].itemcfg.id))
                    {
						greaterthan = 1;
						break;
					}else if( GetEquipScore(item.itemcfg.id) < GetEquipScore(curequip[i].itemcfg.id) ){
						greaterthan = -1;
					}
				}
			}else if( item.CanEquipNum > 0){
				greaterthan = 1;
			}
			
		}
		
		return greaterthan;
	}

	public bool IsCareerEquip( long equipId, int careerId )
	{
		Goodscfg goodscfg = goodsCfgDictionary[equipId];
		if(goodscfg == null) return false;
		// True only for type 1 goods whose career equals careerId, so unlimited-career equipment
		// gives false.
		if(goodscfg.type != 1) return false;
		return goodscfg.career == careerId;
	}

	public int GetGoodsSubType( long goodsId )
	{
		Goodscfg goodscfg = goodsCfgDictionary[goodsId];
		if(goodscfg == null) return -1;
		return goodscfg.subtype;
	}

	/// <summary>
	/// Config score for type 1 goods, plus the special effect's power when an effect id is given;
	/// other types score 0.
	/// </summary>
	public int GetEquipScore( long equipId, int specialEffectId = -1)
	{	
		Goodscfg goodscfg = goodsCfgDictionary[equipId];
		if(goodscfg == null) return 0;
		if(goodscfg.type != 1) return 0;
		
		int score = CalculateEquipScroe( goodscfg );
		score += ( specialEffectId != -1 )? CalculateSpecialEffectScroe( specialEffectId ) : 0;
		return score;
	}

	private int CalculateSpecialEffectScroe( int id )
	{
		Config.SpecialEffectCfg cfg = GetSpeecialEffectInfoById( id );
		if(cfg == null)
			return 0;

		return cfg.specialEffectPower;
	}

	/// <summary>
	/// Sums weight × value / 100 over the equipment's added properties, with integer division per
	/// term. A career without a weight table, such as unlimited, uses the player's career. Example:
	/// weight 30 with value 500 adds 150.
	/// </summary>
	private int CalculateEquipScroe( Goodscfg cfg )
	{
		int career = cfg.career;
		//装备职业
		if(!_powerDictionary.ContainsKey( cfg.career )){
			career = PlayerManager.me.career;
		}
		Dictionary<string,int> cfgDic = _powerDictionary[ career ];
		if(cfgDic.Count <= 0) return 0;
		PropertyList prop;
		int totalPower = 0;

		for(int m = 0; m < cfg.equipAttr.addProperty.Count; ++m)
		{
			prop = cfg.equipAttr.addProperty[m];
			totalPower += cfgDic[prop.propertyType] * prop.propertyValue / 100;

		}
		
		return totalPower;
	}
	#region 道具使用条件判断
	/// <summary>
	/// Unlike CanUse, inner level is not checked here.
	/// </summary>
	public TRYUSE TryUseItem(Goodscfg cfg)
    {
        if (PlayerManager.me.career != cfg.career && cfg.career != ConfigGroup.CAREER_UNLIMITED)
        {
            return TRYUSE.WRONG_CAREER;
        }

        if (PlayerManager.me.sex != cfg.sex && cfg.sex != ConfigGroup.SEX_UNLIMITED)
        {
            return TRYUSE.WRONG_SEX;
        }

        if (PlayerManager.me.lv < cfg.level)
        {
            return TRYUSE.WRONG_LEVEL;
        }
        return TRYUSE.CAN_USE;
    }

	/// <summary>
	/// True only when level, inner level, career and sex all pass; an unlimited career or sex
	/// always passes its check.
	/// </summary>
	public bool CanUse(Goodscfg cfg){
		bool retValue = true;
		if(PlayerManager.me.lv < cfg.level)
			retValue = false;
		if(PlayerManager.me.inner_lv < cfg.innerLevel)
			retValue = false;
		if( PlayerManager.me.career != cfg.career && cfg.career != ConfigGroup.CAREER_UNLIMITED)
			retValue = false;
		if(PlayerManager.me.sex != cfg.sex && cfg.sex != ConfigGroup.SEX_UNLIMITED)
			retValue = false;
		return retValue;
	}

	public bool CanRecover(Goodscfg cfg){
		// Only sellable goods count: false for a null config or sell 0.
		if(cfg == null)
			return false;
		if(cfg.sell == 0)
            return false;
        return true;
	}

	public bool CanEquip(Goodscfg cfg){
		// Type 1 goods matching career and sex, excluding the stone-exp subtype; level is not
		// checked.
		bool retValue = true;
		if(cfg.type !=1){
			retValue = false;
		}
		if(PlayerManager.me.career != cfg.career && cfg.career != ConfigGroup.CAREER_UNLIMITED){
			retValue = false;
		}
		if(PlayerManager.me.sex != cfg.sex && cfg.sex != ConfigGroup.SEX_UNLIMITED){
			retValue = false;
		}
		if(cfg.subtype == ConfigGroup.GOODS_SUBTYPE_STONE_EXP){
			retValue = false;
		}
		return retValue;
	}
	
	public bool isBackpackFullEx(int num = 1){
		// True when fewer than num cells are free. Example: max 100, used 98, num 3 leaves 2 free,
		// so full.
		int spacenum = _backpackStorage.max_cell - _backpackStorage.use_cell;
		if(spacenum < num){
			return true;
		}else{
			return false;
		}
	}

	public bool CanUse_S(Goodscfg cfg)
	{
		// Career and sex checks only.
		if(PlayerManager.me.career != cfg.career && cfg.career != ConfigGroup.CAREER_UNLIMITED)
		{
			return false;
		}
		
		if(PlayerManager.me.sex != cfg.sex && cfg.sex != ConfigGroup.SEX_UNLIMITED)
		{
			return false;
		}
		return true;
	}
	
	public bool LevelEnoughUse(Goodscfg cfg)
	{
		// Checks career only; no level is read.
		if(PlayerManager.me.career == cfg.career || cfg.career == ConfigGroup.CAREER_UNLIMITED)
		{
			return true;
		}
		return false;
	}

	public bool isBackpackFull(){
		// Full only when used equals max exactly; false before the backpack has loaded.
		if(_backpackStorage == null) return false;
		float mpercent = (float)_backpackStorage.use_cell/(float)_backpackStorage.max_cell;
		if(mpercent == 1){
			return true;
		}
		return false;
	}

	public bool isGemStorageFull(){
		float mpercent = (float)_gemStorage.use_cell/(float)_gemStorage.max_cell;
		if(mpercent == 1){
			return true;
		}
		return false;
		
	}

	public bool isWarehouseFull(){
		float mpercent = (float)_warehouseStorage.use_cell/(float)_warehouseStorage.max_cell;
		if(mpercent == 1){
			return true;
		}
		return false;	
	}

	public int CheckBackpackCapacity(){
		// Free backpack cells; negative if use_cell exceeds max_cell.
		int residue = _backpackStorage.max_cell - _backpackStorage.use_cell;
		return residue;
	}
	#endregion

	#region 装备强化、重铸、附灵红点判断
	public bool HasEquipCanRefresh()
	{
		// Passing true skips IsEquipmentCanRefresh's worn check, since these pieces come from
		// equipList.
		for(int i = 0; i < equipList.Count; ++i){
			if(IsEquipmentCanRefresh( equipList[i], true))
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when a refresh config exists for the piece's level and inner level, every goods and
	/// currency cost can be paid, and the backpack holds a source piece of the same subtype. That
	/// source must fit the career, be within the player's inner level, carry at least one random
	/// property and have its own refresh config. A piece not worn is rejected unless bIsEquiped is
	/// true.
	/// </summary>
	public bool IsEquipmentCanRefresh( InvGameItem equip, bool bIsEquiped = false)
	{
		if(equip == null)
			return false;
		if(!bIsEquiped && ListUtils.Find<InvGameItem>(ref equipList, e=>e.miteminfo.id == equip.miteminfo.id) == null)
			return false;
		if( equip.mitemcfg == null )
			return false;
		Config.CfgReplace cfgReplace = CraftManager.instance.GetCraftRefreshCfg(equip.mitemcfg.level, equip.mitemcfg.innerLevel);
		if (cfgReplace != null)
		{
			// 材料开销
			Config.ReplaceGoodsCost lackGoodsCost = ListUtils.Find(ref cfgReplace.replaceGoodsCost, goodsCost =>
            {
                // Find returns the first cost that cannot be paid, so any non-null result means
                // something is lacking.
                if (ItemManager.instance.SpecifyItemCount(goodsCost.goodsId) < goodsCost.value)
                {
                    return true;
                }
                return false;
            });

			if(lackGoodsCost != null)
				return false;

			// 货币开销
			Config.ReplaceCurrencyCost currencyCost = ListUtils.Find(ref cfgReplace.replaceCurrencyCost, currentCost =>
			                                                          {
				if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(currentCost.type) < currentCost.value)
				{
					return true;
				}
				return false;
			});
			
			if(currencyCost != null)
				return false;
		}
		else
		{
			return false;
		}

		InvGameItem sourceItem = ListUtils.Find<InvGameItem>(ref backpackList, e=>{
			if(e.mitemcfg.subtype == equip.mitemcfg.subtype){
				if(e.mitemcfg.career == equip.mitemcfg.career || e.mitemcfg.career == ConfigGroup.CAREER_UNLIMITED){
					if(e.mitemcfg.innerLevel <= PlayerManager.me.inner_lv){
						if(e.miteminfo.rand_property_list.Length <= 0)
							return false;
						if( CraftManager.instance.GetCraftRefreshCfg(e.itemcfg.level, e.itemcfg.innerLevel) != null){
							return true;
						}
					}
				}
			}
			return false;
		});
		
		if(sourceItem == null)
			return false;
		
		return true;
	}

	public bool HasEquipCanStrengthen()
	{
		// Returns true for the first worn type 1 piece below its level's strengthen cap whose next
		// level's first stone cost, scaled by the subtype ratio, and base coin cost are both
		// covered. Example: 2 stones with ratio 3 need 6 stones.
		bool retValue = false;
		foreach(InvGameItem item in equipList)
		{
			if(item.itemcfg.type == 1)
			{
                Config.StrenLvLimit lvLimit = CraftManager.instance.GetStrengthLimitByLv(item.itemcfg.level);
                if (item.itemcfg.canStrengthen == 1 && lvLimit != null && lvLimit.lv > item.miteminfo.strengthen)
                {
                    Config.Strengthen cfg = CraftManager.instance.GetStrenthenConfig(item.miteminfo.strengthen + 1);
                    Config.StrengthenRatio sRcfg = CraftManager.instance.GetStrengthenRatioConfig(item.itemcfg.subtype);
                    if (cfg != null && sRcfg != null && cfg.stone.Count > 0)
                    {
                        Config.GoodsList stoneGoods = cfg.stone[0];
                        int stoneCount = ItemManager.instance.SpecifyItemCount(stoneGoods.goodsId);
                        int stoneNeeded = stoneGoods.num * sRcfg.ratio;
                        if (stoneCount >= stoneNeeded )
                        {
							if(PlayerManager.me.coin >= cfg.currencyBase)
							{
								return true;
							}
							else
								continue;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
			}
		}
		return retValue;
	}

	public bool HasEquipSlotCanStrengthen(InvGameItem equip)
	{
		// Single-piece version of HasEquipCanStrengthen; the piece must be currently worn.
		bool retValue = false;
		bool hasEquip = ManagerTemplate<ItemManager>.instance.EquipList.Find((e) =>
		{
			return e.miteminfo.id == equip.miteminfo.id;
		}) != null;

		if (hasEquip && equip.itemcfg.type == 1 && equip.itemcfg.canStrengthen == 1)
		{
			Config.StrenLvLimit lvLimit = CraftManager.instance.GetStrengthLimitByLv(equip.itemcfg.level);
			if (lvLimit != null && lvLimit.lv > equip.miteminfo.strengthen)
			{
				Config.Strengthen cfg = CraftManager.instance.GetStrenthenConfig(equip.miteminfo.strengthen + 1);
				Config.StrengthenRatio sRcfg = CraftManager.instance.GetStrengthenRatioConfig(equip.itemcfg.subtype);
				if (cfg != null && sRcfg != null && cfg.stone.Count > 0)
				{
					Config.GoodsList stoneGoods = cfg.stone[0];
					int stoneCount = ItemManager.instance.SpecifyItemCount(stoneGoods.goodsId);
					int stoneNeeded = stoneGoods.num * sRcfg.ratio;
					if (stoneCount >= stoneNeeded)
					{
						if(PlayerManager.me.coin >= cfg.currencyBase)
						{
							return true;
						}
					}
				}
			}
		}
		return retValue;
	}

	public bool HasEquipCanZhuling()
	{
		// True if any worn piece passes HasEquipSlotCanZhuling.
		InvGameItem zhulingEquip = ListUtils.Find<InvGameItem>(ref equipList, equip=>{
			if(HasEquipSlotCanZhuling(equip))
			{
				
				return true;
			}
			return false;
		});

		if(zhulingEquip == null)
			return false;
	
		return true;
	}

	public bool HasEquipSlotCanZhuling(InvGameItem equip)
	{
		// For type 1 pieces below their spirit cap, looks up the cost rows for spirit level + 1.
		// Both the first goods cost and the coin cost must be covered; if either row is missing
		// the result is false.
		bool bHasMat = false;
		bool bHasCyc = false;
		
		if(equip.itemcfg.type == 1)
		{
			if(equip.mitemcfg.maxSpiritNum > 0 && equip.miteminfo.spirit_lv < equip.mitemcfg.maxSpiritNum)
			{
				Config.SpiritCostData refreshData = CraftManager.instance.GetSpiritCost((short) equip.mitemcfg.innerLevel, equip.mitemcfg.level, (byte) equip.mitemcfg.color);
				
				if (refreshData != null)
				{
					for (int j = 0; j < refreshData.costGoods.Count; j++)
					{
						// consume currency and items
						if (refreshData.costGoods[j].index == equip.miteminfo.spirit_lv + 1)
						{
							int costSp = refreshData.costGoods[j].spiritCostGoods[0].num;
						
							int currentSp = ItemManager.instance.SpecifyItemCount(refreshData.costGoods[j].spiritCostGoods[0].cfgId);
							bHasMat = (currentSp < costSp) ? false : true;
							
							break;
						}
					}

					for (int j = 0; j < refreshData.costCurrency.Count; j++)
					{
						if (refreshData.costCurrency[j].index == equip.miteminfo.spirit_lv + 1)
						{
							// currency consume
							int costSp = refreshData.costCurrency[j].spiritCostCurrency[0].num;
							
								
							bHasCyc = (PlayerManager.me.coin < costSp) ? false : true;
							
							break;
						}
					}
				}
			}
		}
		
		return (!bHasMat) ? false : bHasCyc;
	}

	#endregion

	#region old函数
	internal string getNewerClothesID(int career, int sex) {
		
		
		// Returns one of three fixed id strings chosen by career; an unknown career gives an empty
		// string.
		if (sex == (int)SexType.MALE || sex == (int)SexType.NONE)
		{
			if (career == (int)CareerType.WARRIOR)
			{
				return "99999";
			}
			else if (career == (int)CareerType.SORCERER)
			{
				return "99996";
			}
			else if (career == (int)CareerType.TAOIST)
			{
				return "99994";
			}
		}
		else 
		{
			if (career == (int)CareerType.WARRIOR)
			{
				return "99999";
			}
			else if (career == (int)CareerType.SORCERER)
			{
				return "99996";
			}
			else if (career == (int)CareerType.TAOIST)
			{
				return "99994";
			}
		}
		return string.Empty;		
	}


	public string CalMoneySpName(string moneytype){
		// Sprite name for coin, gold or bind gold; any other type gives "none".
		string spritename = "none";
		switch( moneytype ) {
			case ConfigGroup.PLAYER_CURRENCY_COIN:
				spritename = "JS_gold";
				break;
			case ConfigGroup.PLAYER_CURRENCY_GOLD:
				spritename = "RN_diamond01";
				break;
			case ConfigGroup.PLAYER_CURRENCY_BIND_GOLD:
				spritename = "RN_diamond02";
				break;
			default:
				break;
		}
		return spritename;
	}
	
	public string GetColorCode(Goodscfg cfg)
    {
        // Hex color by config color; unknown colors give white.
        switch(cfg.color)
        {
			case ConfigGroup.GOODS_COLOR_BLUE:
                return "6bcfff";
			case ConfigGroup.GOODS_COLOR_GREEN:
                return "44fd6c";
			case ConfigGroup.GOODS_COLOR_ORANGE:
                return "ffa024";
			case ConfigGroup.GOODS_COLOR_PURPLE:
                return "fd6eff";
			case ConfigGroup.GOODS_COLOR_GOLD:
				return "ffff00";
            default:
                return "ffffff";
        }
    }

	public string GetColorRandomProperty(int col) {
		// Color tag for raw color numbers 2 to 6; any other value gives white.
		switch (col) {
			case 2:
				return "[6bcfff]";
			case 5:
				return "[44fd6c]";
			case 4:
				return "[ffa024]";
			case 3:
				return "[fd6eff]";
			case 6:
				return "[ffff00]";
			default:
				return "[ffffff]";
		}
	}

	//通过货币类型获得配置ID
	public long GetCurrencyCfgID(string currencyType)
	{
		// 0 for currency types not listed.
		long cfgid = 0;
		switch(currencyType)
		{
			case ConfigGroup.PLAYER_CURRENCY_COIN:
				cfgid = ConfigGroup.CURRENCY_GOODS_ID_COIN;
				break;
			case ConfigGroup.PLAYER_CURRENCY_GOLD:
				cfgid = ConfigGroup.CURRENCY_GOODS_ID_GOLD;
				break;
			case ConfigGroup.PLAYER_CURRENCY_BIND_GOLD:
				cfgid = ConfigGroup.CURRENCY_GOODS_ID_BIND_GOLD;
				break;
            case ConfigGroup.PLAYER_CURRENCY_PK_HONOR:
                cfgid = ConfigGroup.CURRENCY_GOODS_ID_PK_HONOR;
                break;
            case ConfigGroup.PLAYER_CURRENCY_CROSS_FIGHT_POINT:
                cfgid = ConfigGroup.CURRENCY_GOODS_ID_CROSS_FIGHT_POINT;
                break;
        }
		return cfgid;
	}
	#region old 属性 都是服务器属性
	/// <summary>
	/// Display pair for one property. valuearray holds the raw numbers, two for a min–max pair and
	/// one otherwise, so FormatGemProperty can add them.
	/// </summary>
	public class ItemProperty{
		public string key;
		public string value;
		public long[] valuearray;
	}
	#endregion
	private ItemProperty FormatServerItemProperty( NetProtocol.GoodsPropertyList p, 
	                                               List<NetProtocol.GoodsPropertyList> plist, 
	                                               string propertyName ){
		// A name containing min is paired with the max entry of the same property, found by
		// parsing the max name into the enum and searching plist, and is shown as a range. Names
		// containing max or luckly_value get the key "nothing", which callers drop because the max
		// is already in the range. Other names get a property_ text key and their single value.
		// Example: min 10 and max 20 give valuearray {10, 20}.
		ItemProperty retProperty = new ItemProperty();
		
		string tempPropName = propertyName;
		string temppropertyName = propertyName;
		if( propertyName.IndexOf("min") != -1 ){
			propertyName = propertyName.Replace("min", "max");
			
			PlayerProperty.IntPropertyUpdateType matchtype = (PlayerProperty.IntPropertyUpdateType)System.Enum.Parse(typeof(PlayerProperty.IntPropertyUpdateType), propertyName);

			retProperty.key = OTManager.instance.GetOT( temppropertyName.Replace("min", "property") );
			long minValue = p.value;
			long maxValue = plist.Find( e=>e.key == (byte)matchtype ).value;
			retProperty.value = OTManager.instance.GetOT("property_format1",
			                                             new string[]{minValue.ToString(), maxValue.ToString()});
			retProperty.valuearray = new long[2]{ minValue, maxValue };
		}else if( propertyName.IndexOf("max") != -1 || propertyName.IndexOf("luckly_value") != -1){
			retProperty.key = "nothing";
		}else{
			tempPropName = tempPropName.Insert(0, "property_");
			retProperty.key = OTManager.instance.GetOT( tempPropName );
			long tempValue = p.value;
			retProperty.value = tempValue.ToString();
			retProperty.valuearray = new long[1]{ tempValue };
		}
		return retProperty;
	}
	
	private ItemProperty FormatServerRandomItemProperty( NetProtocol.RandPropertyList p, 
	                                               List<NetProtocol.RandPropertyList> plist, 
	                                               string propertyName ){
		// Random-property variant of FormatServerItemProperty: same min and max pairing, text keys
		// with the p prefix, and a percent sign on percent-type values.
		ItemProperty retProperty = new ItemProperty();
		
		string tempPropName = propertyName;
		string temppropertyName = propertyName;
		if( propertyName.IndexOf("min") != -1 ){
			propertyName = propertyName.Replace("min", "max");
			
			PlayerProperty.IntPropertyUpdateType matchtype = (PlayerProperty.IntPropertyUpdateType)System.Enum.Parse(typeof(PlayerProperty.IntPropertyUpdateType), propertyName);
			
			retProperty.key = OTManager.instance.GetOT( temppropertyName.Replace("min", "p") );
			long minValue = p.value;
			long maxValue = plist.Find( e=>e.key == (byte)matchtype ).value;
			retProperty.value = OTManager.instance.GetOT("property_format1",
			                                             new string[]{minValue.ToString(), maxValue.ToString()});
			if(p.type == ConfigGroup.EQUIP_RAND_ATTR_TYPE_PERCENT)
			{
				retProperty.value += "%";
			}
			retProperty.valuearray = new long[2]{ minValue, maxValue };
		}else if( propertyName.IndexOf("max") != -1 || propertyName.IndexOf("luckly_value") != -1){
			retProperty.key = "nothing";
		}else{
			tempPropName = tempPropName.Insert(0, "p_");
			retProperty.key = OTManager.instance.GetOT( tempPropName );
			long tempValue = p.value;
			retProperty.value = tempValue.ToString();
			if(p.type == ConfigGroup.EQUIP_RAND_ATTR_TYPE_PERCENT)
			{
				retProperty.value += "%";
			}
			retProperty.valuearray = new long[1]{ tempValue };
		}
		return retProperty;
	}
	private ItemProperty FormatServerRandomItemProperty_Single( NetProtocol.RandPropertyList p, 
	                                                     List<NetProtocol.RandPropertyList> plist, 
	                                                     string propertyName, InvGameItem item ){
		// Formats one random property with a color tag picked by is_best on both key and value,
		// adding a percent sign for percent-type values.
		ItemProperty retProperty = new ItemProperty();
		
		string tempPropName = propertyName;

		tempPropName = tempPropName.Insert(0, "property_");
		retProperty.key = string.Empty;
			string tempColorCode = GetColorRandomProperty(p.is_best);
			retProperty.key += "[-]";
			retProperty.key += tempColorCode;
			retProperty.key += OTManager.instance.GetOT( tempPropName );


		long tempValue = p.value;
			retProperty.value = tempColorCode;
			retProperty.value += tempValue.ToString();
		if(p.type == ConfigGroup.EQUIP_RAND_ATTR_TYPE_PERCENT)
		{
			retProperty.value += "%";
		}
		retProperty.valuearray = new long[1]{ tempValue };
		return retProperty;
	}
	private ItemProperty FormatLocalItemProperty( Config.PropertyList p, 
	                                             List<Config.PropertyList> plist, 
	                                             string propertyName )
	{
		// Config-property version: the min entry finds its max by property name in plist, without
		// an enum parse.
		ItemProperty retProperty = new ItemProperty();
		
		string tempPropName = propertyName;
		string temppropertyName = propertyName;
		if( propertyName.IndexOf("min") != -1 ){
			propertyName = propertyName.Replace("min", "max");
			retProperty.key = OTManager.instance.GetOT( temppropertyName.Replace("min", "property") );
			long minValue = p.propertyValue;
			long maxValue = plist.Find( e=>e.propertyType == propertyName ).propertyValue;
			retProperty.value = OTManager.instance.GetOT("property_format1",
			                                                   new string[]{minValue.ToString(), maxValue.ToString()});
			retProperty.valuearray = new long[2]{ minValue, maxValue };
		}else if( propertyName.IndexOf("max") != -1 ){
			retProperty.key = "nothing";
		}else{
			tempPropName = tempPropName.Insert(0, "property_");
			retProperty.key = OTManager.instance.GetOT( tempPropName );
			long tempValue = p.propertyValue;
			retProperty.value = tempValue.ToString();
			retProperty.valuearray = new long[1]{ tempValue };
		}
		return retProperty;
	}
	public List<ItemProperty> FormatItemProperty( List<NetProtocol.GoodsPropertyList> plist ){
		// Formats server properties and drops the max halves marked "nothing". Casting key to the
		// enum ties the text lookup to PlayerProperty.IntPropertyUpdateType names.
		List<ItemProperty> retlist = new List<ItemProperty>();
		ItemProperty prop = new ItemProperty();	//遍历的临时属性
		foreach(NetProtocol.GoodsPropertyList item in plist){
			PlayerProperty.IntPropertyUpdateType type = (PlayerProperty.IntPropertyUpdateType)item.key;
			string propName = type.ToString();
			prop = FormatServerItemProperty( item , plist, propName);
			if( prop.key != "nothing" ){
				retlist.Add( prop );
			}
		}
		return retlist;
	}

	public List<ItemProperty> FormatItemRandomProperty( List<NetProtocol.RandPropertyList> plist,
	                                                   InvGameItem item ){
		// Uses the single-value formatter, so each random property becomes its own entry.
		List<ItemProperty> retlist = new List<ItemProperty>();
		ItemProperty prop = new ItemProperty();	//遍历的临时属性
		foreach(NetProtocol.RandPropertyList rp in plist){
			PlayerProperty.IntPropertyUpdateType type = (PlayerProperty.IntPropertyUpdateType)rp.key;
			string propName = type.ToString();
			prop = FormatServerRandomItemProperty_Single( rp , plist, propName, item);
			if( prop.key != "nothing" ){
				retlist.Add( prop );
			}
		}
		return retlist;
	}

	public List<ItemProperty> FormatItemSpiritProperty( List<Config.SpiritAttrEffect> list)
	{
		// Null input gives null; each spirit attribute becomes one entry with its key and value in
		// the same color.
		if(list == null)
			return null;
		
		List<ItemProperty> retlist = new List<ItemProperty>();
		foreach(Config.SpiritAttrEffect sae in list)
		{	
			ItemProperty prop = new ItemProperty();
			prop.key =  ColorConst.colorString02 + OTManager.instance.GetOT( sae.addAttr );
			long tempValue = sae.num;
			prop.value = ColorConst.colorString02 + tempValue.ToString();
			prop.valuearray = new long[1]{ tempValue };
			
			retlist.Add(prop);
		}
		return retlist;
	}
	
	public List<ItemProperty> FormatItemProperty( List<Config.PropertyList> plist ){
		List<ItemProperty> retlist = new List<ItemProperty>();
		ItemProperty prop = new ItemProperty();	//遍历的临时属性
		foreach(Config.PropertyList item in plist){
			prop = FormatLocalItemProperty( item, plist, item.propertyType );
			if( prop.key != "nothing" ){
				retlist.Add( prop );
			}
		}
		return retlist;
	}

	//格式化宝石属性列表
	public List<ItemProperty> FormatItemPropertyStone( List<Config.PropertyList> plist ){
		// Drops the attack kind the player's career does not use, via isCanAdd, and colors key and
		// value.
		List<ItemProperty> retlist = new List<ItemProperty>();
		ItemProperty prop = new ItemProperty();	//遍历的临时属性
		foreach(Config.PropertyList item in plist){
			if(isCanAdd(item.propertyType)){
				prop = FormatLocalItemProperty( item, plist, item.propertyType );
				prop.key = ColorConst.colorString03 + prop.key;
				prop.value = ColorConst.colorString03 + prop.value;
				if( prop.key != "nothing" ){
					retlist.Add( prop );
				}
			}
		}
		return retlist;
	}
	//坐骑装备
	public List<ItemProperty> FormatMountEquipProperty( List<Config.PropertyList> baseplist,List<Config.PropertyList> addplist){
		// Formats base and added properties separately. Each added value is then appended in green
		// to the base entry with the same key, or added as its own green entry when no base entry
		// has that key. Example: base attack 10 with added attack 5 shows 10 followed by +(5).
		List<ItemProperty> itemproplist = new List<ItemProperty> ();
		ItemProperty prop = new ItemProperty();
		foreach(Config.PropertyList item in baseplist){
			prop = FormatLocalItemProperty (item, baseplist, item.propertyType);
			if( prop.key != "nothing" ){
				itemproplist.Add( prop );
			}
		}
		List<ItemProperty> addproplist = new List<ItemProperty> ();
		ItemProperty addprop = new ItemProperty ();
		foreach(Config.PropertyList item in addplist){
			addprop = FormatLocalItemProperty (item, addplist, item.propertyType);
			if( addprop.key != "nothing" ){
				addproplist.Add( addprop );
			}
		}

		foreach( var sunny in addproplist ){
			//返回检测到的对象在list中的索引，省去自己循环查找转换
			int curindex = itemproplist.FindIndex(e=>e.key== sunny.key);
			if(curindex !=-1) {
				itemproplist[curindex].value +="[44fd6c]+(" +sunny.value + ")[-]";
			}else {
				sunny.value = "[44fd6c]" + sunny.value + "[-]";
				itemproplist.Add(sunny);
			}
		}

		return itemproplist;
	}
	
	//格式化宝石属性（基础加成属性+附灵属性）
	public List<ItemProperty> FormatGemProperty( List<Config.PropertyList> baseplist,
	                                                 List<NetProtocol.GoodsPropertyList> addplist,
	                                             	 bool needCombine)
	{
		// Without combining, only base properties are shown. With combining, each added property
		// is summed with the base entry of the same key: ranges add both ends, single values add
		// once. Example: added 3–5 on base 10–20 gives 13–25.
		if(!needCombine)
			return FormatItemProperty(baseplist);

		List<ItemProperty> proplist1 = FormatItemProperty(baseplist);
		List<ItemProperty> proplist2 = FormatItemProperty(addplist);
		List<ItemProperty> retproplist = new List<ItemProperty>();
		foreach(ItemProperty ip in proplist2){
			ItemProperty newProp = new ItemProperty();
			if(ip.valuearray.Length == 2) //attack.....
			{
				newProp.key = ip.key;
				ItemProperty matchip = proplist1.Find(e=>e.key == ip.key);
				long value1 = ip.valuearray[0] + matchip.valuearray[0];
				long value2 = ip.valuearray[1] + matchip.valuearray[1];
				newProp.value = OTManager.instance.GetOT("property_format1",
				                                          new string[]{(value1).ToString(), (value2).ToString()});
			}
			else if(ip.valuearray.Length == 1)
			{
				newProp.key = ip.key;
				ItemProperty matchip = proplist1.Find(e=>e.key == ip.key);
				long value = ip.valuearray[0] + matchip.valuearray[0];
				newProp.value = value.ToString();
			}
			retproplist.Add(newProp);
		}

		return retproplist;
	}

	//格式化加成属性
	public List<ItemProperty> FormatEquipProperty_sunny( List<Config.PropertyList> baseplist,
	                                                     List<NetProtocol.GoodsPropertyList> addplist,
	                                             	     bool needCombine)
	{
		// Shows each base property and appends the first added entry with the same trimmed key:
		// its formatted value for ranges, its raw number for single values.
		if(!needCombine)
			return FormatItemProperty(baseplist);
		
		List<ItemProperty> proplist1 = FormatItemProperty(baseplist);
		List<ItemProperty> proplist2 = FormatItemProperty(addplist);
		List<ItemProperty> retproplist = new List<ItemProperty>();
		foreach(ItemProperty ip in proplist1)
		{
			ItemProperty newProp = new ItemProperty();
			if(ip.valuearray.Length == 2) //attack.....
			{
				newProp.key = ColorConst.colorStringA + ip.key + "[-]";
				List<ItemProperty> matchip = proplist2.FindAll(e=>e.key.Trim() == ip.key.Trim()) ;
				long value1 = ip.valuearray[0];
				long value2 = ip.valuearray[1];
				newProp.value = ColorConst.colorStringA 
					+ OTManager.instance.GetOT("property_format1", new string[]
				    {(value1).ToString(), (value2).ToString()}) + "[-]";
				//有匹配的加成属性时追加显示
				if( matchip!= null && matchip.Count >0)
					newProp.value = newProp.value + ColorConst.colorString06 + " +" 
						+matchip[0].value +"[-]";
			}else if(ip.valuearray.Length == 1)
			{
				newProp.key = ColorConst.colorStringA + ip.key + "[-]";
				ItemProperty matchip = proplist2.Find(e=>e.key.Trim() == ip.key.Trim());
				long value = ip.valuearray[0];
				newProp.value = ColorConst.colorStringA + value.ToString() + "[-]";
				//有匹配的加成属性时追加显示
				if(matchip != null )
					newProp.value = newProp.value + ColorConst.colorString06 + " +" 
						+matchip.valuearray[0].ToString() +"[-]";
			}
			retproplist.Add(newProp);
		}
		
		return retproplist;
	}
	//格式化穿戴装备相比于所选装备属性差异值属性
	public string FormatEquipCombineProperty_sunny(List<NetProtocol.GoodsPropertyList> baseplist, 
	                                             List<NetProtocol.GoodsPropertyList> complist)
	{
		// Lists differences between two property sets. Matched keys show base minus compared:
		// green with a plus sign when not negative, red when negative, hidden when zero. Base-only
		// keys show their full value, and compared-only keys show as red negatives. Copies are
		// made so the passed lists stay unchanged. Example: attack 50 against 30 shows +20.
		string PropertyStr = string.Empty;
		List<NetProtocol.GoodsPropertyList> ipbaselist = new List<NetProtocol.GoodsPropertyList>();
		List<NetProtocol.GoodsPropertyList> ipcomplist = new List<NetProtocol.GoodsPropertyList>();
		//将对应属性传给临时变量，对数值处理，不更改背包数值
		for(int i =0;i<baseplist.Count;i++)
		{
			NetProtocol.GoodsPropertyList propertyList = new NetProtocol.GoodsPropertyList();
			propertyList.key = baseplist[i].key;
			propertyList.value = baseplist[i].value;
			ipbaselist.Add(propertyList);
		}
		for(int i =0;i<complist.Count;i++)
		{
			NetProtocol.GoodsPropertyList propertyList = new NetProtocol.GoodsPropertyList();
			propertyList.key = complist[i].key;
			propertyList.value = complist[i].value;
			ipcomplist.Add(propertyList);
		}
		//存储作比较的属性的下标
		List<int> matchbasein = new List<int>();
		for(int i = 0; i < ipbaselist.Count; ++i){
			int mach = ipcomplist.FindIndex(e=>e.key == ipbaselist[i].key);
			
			string sign = "[44fd6c]+";
			string tempPropertyStr = string.Empty;
			long tempint = 0;
			if( mach != -1 ){
				tempint = ipbaselist[i].value - ipcomplist[mach].value;
				if(tempint < 0) {
					sign = "[ff0000]";
				}
				matchbasein.Add( mach );
			}else{
				tempint = ipbaselist[i].value;
			}
			//减去0的属性者不显示
			if(tempint != 0)
			{
				string tipsStr  = ((PlayerProperty.IntPropertyUpdateType)ipbaselist[i].key).ToString();
				tipsStr = tipsStr.Insert(0, "p_");
				PropertyStr += OTManager.instance.GetOT(tipsStr) + "  " + sign + tempint.ToString() + "[-]\n";
			}
		}

		if(ipcomplist.Count > matchbasein.Count)
		{
			for(int i = 0; i < ipcomplist.Count; ++i){
				int index = matchbasein.FindIndex(e=>e == i);
				if(index == -1){
					string tipsStr1  = ((PlayerProperty.IntPropertyUpdateType)ipcomplist[i].key).ToString();
					tipsStr1 = tipsStr1.Insert(0, "p_");
					PropertyStr += OTManager.instance.GetOT(tipsStr1) + "  " + "[ff0000]-" + ipcomplist[i].value.ToString() + "[-]\n";
				}
			}
		}
		return PropertyStr;
	}

	public bool isCanAdd(string keyName)
	{
		// Warriors exclude magic attack and other careers exclude physical attack, so each power
		// sum counts one attack kind.
		if( PlayerManager.me.career == (int)CareerType.WARRIOR )
		{
			if(keyName == ConfigGroup.PLAYER_FIGHT_MAGIC_ATTACK)
			{
				return false;
			}
		}
		else
		{
			if(keyName == ConfigGroup.PLAYER_FIGHT_ATTACK)
			{
				return false;
			}
		}
		return true;
	}

	public bool isCanAdd(byte key)
	{
		if( PlayerManager.me.career == (int)CareerType.WARRIOR )
		{
			if(key == (int)PlayerProperty.IntPropertyUpdateType.magic_attack)
			{
				return false;
			}
		}
		else
		{
			if(key == (int)PlayerProperty.IntPropertyUpdateType.attack)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Combat power of an item: base properties scaled by the strengthen bonus and weighted, plus
	/// random properties, spirit attributes and stone extras, then divided by 100 and rounded.
	/// Example: value 200 with strengthen extra 0.1 gives 220; weight 50 makes 11000, so 110. With
	/// a random property list and a stone level above 0, stone extras are added and the method
	/// returns before the mount bonus.
	/// </summary>
	public float CalEquipServerPower(InvGameItem item,bool isActive = false)
	{
		float totalPower = 0;
		List<PropertyList> propList = item.itemcfg.equipAttr.addProperty;

		List<StoneProperty> stoneProps = new List<StoneProperty> ();	//宝石属性
		List<NetProtocol.RandPropertyList> randproplist = new List<NetProtocol.RandPropertyList>();//附灵属性
		StoneUpdateCfg scfg = new StoneUpdateCfg();
		if(item.miteminfo != null && item.miteminfo.stone_lv > 0)
		{
			scfg = _suptpl.data.Find( e=>e.lv == item.miteminfo.stone_lv );
		}
		//以下处理白字属性
		foreach(PropertyList prop in propList)
		{
			string PropName = prop.propertyType;
			Powercfg pcfg = ManagerTemplate<PlayerManager>.instance.GetPowerCfg(PropName, item.itemcfg.career);
			if(pcfg != null)
			{
				// Passes when the career filter allows it, or for any career-bound non-gem item,
				// so such equipment counts both attack kinds.
				if(isCanAdd(PropName) || (item.itemcfg.career != ConfigGroup.CAREER_UNLIMITED && item.itemcfg.type != (int)ItemTypeEnum.GEM_ITEM))
				{
					float value = prop.propertyValue;
					//强化额外加成属性
					if(item.miteminfo != null && item.miteminfo.strengthen > 0)
					{
						Strengthen sucfg = ManagerTemplate<CraftManager>.instance.GetStrenthenConfig(item.miteminfo.strengthen);
						value = value + value * sucfg.extraProperty;
					}
					totalPower += (int)(value * pcfg.propertyvalue);
				}
			}
			
			//收集宝石属性列表
			if(item.miteminfo != null && item.miteminfo.stone_lv > 0 && scfg != null && scfg.extra >0)
			{	
				StoneProperty stprop = new StoneProperty();
				stprop.key = prop.propertyType;
				stprop.value = prop.propertyValue * scfg.extra;
				stoneProps.Add(stprop);
			}
			
		}
		//以下处理荧光字符属性
		if(item.miteminfo != null && item.miteminfo.rand_property_list != null)
		{
			foreach(NetProtocol.RandPropertyList rpl in item.miteminfo.rand_property_list)
			{
				NetProtocol.RandPropertyList prop = new NetProtocol.RandPropertyList();
				prop.type = rpl.type;
				prop.key = rpl.key;
				// Percent-type random values are multiplied by the base value of the same
				// property; a property absent from the base leaves the value at 0.
				if(rpl.type == ConfigGroup.EQUIP_RAND_ATTR_TYPE_PERCENT)//type为1 而且值有0归于0的情况
				{
					for(int i = 0;i<propList.Count;i++)
					{
						if(propList[i].propertyType == 
						   ((PlayerProperty.IntPropertyUpdateType)rpl.key).ToString())
						{
							prop.value = rpl.value*propList[i].propertyValue;
							break;
						}
					}

				}
				else if(rpl.type == ConfigGroup.EQUIP_RAND_ATTR_TYPE_FIXED)//type为2策划要求值要与其他的属性值一样保存两位小数点
				{
					prop.value = rpl.value;
				}
				randproplist.Add(prop);
			}
			
			foreach(NetProtocol.RandPropertyList prop in randproplist)
			{
				string PropName = ((PlayerProperty.IntPropertyUpdateType)prop.key).ToString();
				Powercfg pcfg = ManagerTemplate<PlayerManager>.instance.GetPowerCfg(PropName, item.mitemcfg.career);
				if(pcfg != null && isCanAdd(PropName))
				{
					totalPower += (int)(prop.value * pcfg.propertyvalue);
				}
			}
			//万象属性标准化
			if(item.miteminfo != null && item.miteminfo.spirit_attr.Count() != 0)
			{
				foreach(var spirit in item.miteminfo.spirit_attr)
				{
					string PropName =spirit.addAttr.ToString();
					Powercfg pcfg = ManagerTemplate<PlayerManager>.instance.GetPowerCfg(PropName, item.mitemcfg.career);
					if(pcfg != null && isCanAdd(PropName))
					{
						totalPower += spirit.num*pcfg.propertyvalue;
					}
				}
			}
	
			if(stoneProps != null && item.miteminfo.stone_lv >0)
			{
				if(item.miteminfo != null)
				{
					foreach(StoneProperty prop in stoneProps)
					{
						
						string PropName = prop.key;
						Powercfg pcfg = ManagerTemplate<PlayerManager>.instance.GetPowerCfg(PropName, item.mitemcfg.career);
						if(pcfg != null)
						{
							if(isCanAdd(PropName) || (item.itemcfg.career != ConfigGroup.CAREER_UNLIMITED && item.itemcfg.type != (int)ItemTypeEnum.GEM_ITEM))
							{
								totalPower += (int)(prop.value * pcfg.propertyvalue);
							}
						}
					}
				}
				// totalPower is a float, so this division keeps fractions: 11050 gives 110.5, and
				// Mathf.RoundToInt sends a half to the even neighbor, 110.
				return Mathf.RoundToInt( totalPower/100 );
			}
		}
		// Mount equipment adds its extra attributes only when isActive is true.
		if(item.itemcfg.type == (int)ItemTypeEnum.MOUNT_EQUIP_ITEM)
		{
			if(isActive)
			{
				Config.MountEquipExtraAttrs cfg = ManagerTemplate<MountManager>.instance.GetMountEquipAddCfg( item.itemcfg.id );
				if(cfg != null)
				{
					foreach(PropertyList prop in cfg.attrs.add)
					{
						string PropName = prop.propertyType;
						Powercfg pcfg = ManagerTemplate<PlayerManager>.instance.GetPowerCfg(PropName, item.mitemcfg.career);
						if(pcfg != null)
						{
							if(isCanAdd(PropName) || (item.itemcfg.career != ConfigGroup.CAREER_UNLIMITED))
							{
								totalPower += prop.propertyValue *pcfg.propertyvalue;
							}
						}
					}
				}
			}
			
		}
		return Mathf.RoundToInt( totalPower/100 );
	}	
	
	#endregion

	#region 原道具函数
	public bool IsValidGoods(int goodsID)
	{
		// Career and sex check for the current player.
		return IsValidGoods(goodsID, PlayerManager.me);
	}
	public bool IsValidGoods(Config.Goodscfg cfg)
	{
		return IsValidGoods(cfg, PlayerManager.me);
	}
	public bool IsValidGoods(Config.Goodscfg cfg, NetProtocol.PlayerAllInfo info)
	{
		return IsValidGoodsByCareer(cfg, info) && IsValidGoodsBySex(cfg, info);
	}
	public bool IsValidGoods(int goodsID, NetProtocol.PlayerAllInfo info)
	{
		// Unknown ids log an error and give false.
		Config.Goodscfg cfg = GetGoodsCfg(goodsID);
		if (cfg == null)
		{
			DaltaVo.LogError("not found googs cfg with id: " + goodsID, string.Empty);
			return false;
		}
		return IsValidGoods(cfg, info);
	}
	public bool IsValidGoodsByCareer( int goodsID, NetProtocol.PlayerAllInfo info ){
		Config.Goodscfg cfg = GetGoodsCfg(goodsID);
		return IsValidGoodsByCareer(cfg, info);
	}
	public bool IsValidGoodsByCareer( Config.Goodscfg cfg, NetProtocol.PlayerAllInfo info )
	{
		return cfg.career == ConfigGroup.CAREER_UNLIMITED || cfg.career == info.career;
	}

	public bool IsValidGoodsBySex( int goodsID, NetProtocol.PlayerAllInfo info ){
		Config.Goodscfg cfg = GetGoodsCfg(goodsID);
		return IsValidGoodsBySex(cfg, info);
	}
	public bool IsValidGoodsBySex( Config.Goodscfg cfg, NetProtocol.PlayerAllInfo info )
	{
		return cfg.sex == ConfigGroup.SEX_UNLIMITED || cfg.sex == info.sex;
	}

	#endregion
	
	public string GetColorDesc(int color)
	{
		// Color name text by color code; unknown codes fall back to the name for code 0.
		switch(color)
		{
		case 0x00:
			return "白色";
		case 0x02:
			return "蓝色";
		case 0x03:
			return "紫色";
		case 0x04:
			return "橙色";
		case 0x05:
			return "绿色";
		case 0x06:
			return "金色";
		default:
			return "白色";
		}
	}
	public void GetInsureInfo()
    {
        // Requests insurance info; the reply arrives in _InsureInfo.
        ProtocolManager.instance.SendMessage((int)MsgIDGame.INFOR_ITEM_BUY_TIMES,null);
    }

	public void GetStoneInfo()
	{
	}
    //请求回购列表
    public void BuyBackInfo()
    {
        // Requests the buyback list.
        ProtocolManager.instance.SendMessage((int)MsgIDGame.PULL_REPURCHASE_EQUIP_GOODS,null);
    }

    //请求回购装备
    public void BuyBackReq(int id)
    {
        // Requests buyback of one entry by id.
        RepurchaseEquipReq body = new RepurchaseEquipReq();
        body.id = id;
        ProtocolManager.instance.SendMessage((int)MsgIDGame.REPURCHASE_EQUIP, body);
    }
    //请求购买装备保险
    public void BuyInsureTime(object body)
    {
        ProtocolManager.instance.SendMessage((int)MsgIDGame.INFOR_ITEM_BUY_TIMES_RESP, body);
    }
    private void _InsureInfo(params object[] args)
    {
        // Type 0 replies are the player's own and any other type belongs to someone else.
        // isMe_Insure records which kind came last, and CHECK_OTHER_INSURE is raised either way.
        if ((int)args[0] == GameProtocolMsg.GAME_RESPONSE_SUCESS)
        {
            GetPlayerEquipInsureInfoResp resp = args[1] as GetPlayerEquipInsureInfoResp;
            if (resp.type == 0)
            {
                MyInsureResp = resp;
				isMe_Insure = true;
            }
            else
            {
                OtherInsureResp = resp;
				isMe_Insure = false;
            }
            EventManager.instance.DispatchEvent(EventManager.instance, "CHECK_OTHER_INSURE");
        }
    }

	public GoodsPackageGiftResp _nGiftGoodsPackageResp;
	private void _GiftPackageOpen(params object[] args)
	{
		// Reads args[1] as the opened package's reward list. Equipment rewards are split into one
		// entry of count 1 per piece; other rewards are kept as sent. Entries are grouped four to
		// a content row. Example: 2 equipment pieces and a stack of 5 potions give three entries
		// in one row.
		_nGiftGoodsPackageResp = args[1] as GoodsPackageGiftResp;
		if(_nGiftGoodsPackageResp != null && _nGiftGoodsPackageResp.goods.Length > 0)
		{
            List<GiftTypeNumIsbind> rewardList = new List<GiftTypeNumIsbind>();
            for(int i = 0; i < _nGiftGoodsPackageResp.goods.Length; i++)
            {
                Goodscfg mCfg= GetGoodsCfg(_nGiftGoodsPackageResp.goods[i].type);
                if (mCfg.type == (int)ItemTypeEnum.EQUIP_ITEM)
                {
                    GiftTypeNumIsbind realinfo = _nGiftGoodsPackageResp.goods[i];
                    for (int j = 0; j < realinfo.num; j++)
                    {
                        GiftTypeNumIsbind tempinfo = new GiftTypeNumIsbind();
                        tempinfo.num = 1;
                        tempinfo.type = realinfo.type;
                        tempinfo.is_bind = realinfo.is_bind;
                        rewardList.Add(tempinfo);

                    }
                }
                else
                {
                    rewardList.Add(_nGiftGoodsPackageResp.goods[i]);
                }    
            }

            AlertPanelParams param= new AlertPanelParams();
			param.prefabUrl = "UI/Prefab/BackPack/GiftPackageListPanel";
			param.multiContentsColumnNum = 1;
            for(int i=0;i<rewardList.Count;i++){
				if(i % 4 == 0){
					param.contents.Add(new List<KeyValuePair<int,int>>());
				}
				((List<KeyValuePair<int,int>>)param.contents[param.contents.Count-1]).Add
					(new KeyValuePair<int, int>(rewardList[i].type,rewardList[i].num));
            }
            TipsManager.ShowAlertPanel(param);
		}
	}


	/// <summary>
	/// True when the last insurance reply was the player's own.
	/// </summary>
	bool isMe_Insure = true;
	public int InsureRoleinfo(InvGameItem.Slot slot, bool isMyEquipment)
    {
		// Own equipment reads MyInsureResp. Other equipment reads OtherInsureResp only when the
		// last reply was another player's, and otherwise falls back to the player's own. Gives 0
		// when no response is available.
		if(isMyEquipment && MyInsureResp != null)
		{
			return ReturnTimesInsure(slot, MyInsureResp);
		}
		else if(!isMyEquipment)
		{
			if(OtherInsureResp != null && !isMe_Insure)
			{
				return ReturnTimesInsure(slot, OtherInsureResp);
			}
			else
			{
				if(MyInsureResp != null)
				{
					return ReturnTimesInsure(slot, MyInsureResp);
				}
			}
		}

		return 0;
    }
    
    private int ReturnTimesInsure(InvGameItem.Slot slot, GetPlayerEquipInsureInfoResp respinfoz)
    {
        // Maps each slot to its insurance row by subtype and equip number, then reads the times
        // from the response. The two rings share a subtype, as do the two bracelets; they differ
        // by equip number.
        switch (slot)
        {
                case InvGameItem.Slot.Weapon:
                return SearchLoc(NewGetEquipInsureCfg(8, 1), respinfoz);

                case InvGameItem.Slot.Helmet:
                return SearchLoc(NewGetEquipInsureCfg(6, 1), respinfoz);

                case InvGameItem.Slot.Body:
                return SearchLoc(NewGetEquipInsureCfg(7, 1), respinfoz);

                case InvGameItem.Slot.Medal:
                return SearchLoc(NewGetEquipInsureCfg(9, 1), respinfoz);

                case InvGameItem.Slot.Necklace:
                return SearchLoc(NewGetEquipInsureCfg(5, 1), respinfoz);

                case InvGameItem.Slot.Ring1:
                return SearchLoc(NewGetEquipInsureCfg(3, 1), respinfoz);

                case InvGameItem.Slot.Ring2:
                return SearchLoc(NewGetEquipInsureCfg(3, 2), respinfoz);
                    
                case InvGameItem.Slot.Bracelet1:
                return SearchLoc(NewGetEquipInsureCfg(4, 1), respinfoz);
            
                case InvGameItem.Slot.Bracelet2:
                return SearchLoc(NewGetEquipInsureCfg(4, 2), respinfoz);
                    
               case InvGameItem.Slot.SpecialRing:               
                return SearchLoc(NewGetEquipInsureCfg(10, 1), respinfoz);
            
            default:
                return 0;
        }
    }

    public byte NewGetEquipInsureCfg(int subtype, int id)
    {
        // Same lookup as GetEquipInsureCfg, returning only the row number, with the same fallback
        // value.
        for (int i = 0; i < _equipinsuretpl.data.Count; i++)
        {
            if (_equipinsuretpl.data[i].type == subtype && _equipinsuretpl.data[i].equipNo == id)
            {          
                return (byte)_equipinsuretpl.data[i].no;
            }
        }
        return 0x4d;
    }

    public int SearchLoc(byte NumTimes, GetPlayerEquipInsureInfoResp insResp)
    {
        // Times of the first insurance entry whose type equals the row number; 0 when none.
        for (int i = 0; i < insResp.player_equip_insure_info.Length; i++)
        {
            if (insResp.player_equip_insure_info[i].type == NumTimes)
            {
                return insResp.player_equip_insure_info[i].times;
            }
        }
        return 0;
    }


    #region 向其他模块开发提供接口 根据物品id，返回物品在背包里的数量

    public List<InvGameItem> GetBackPackGoodsInfo(long cfgid)
    {
        // Backpack stacks of a config id, as the stored objects.
        List<InvGameItem> tempList = new List<InvGameItem>();
        foreach (var item in backpackList)
        {
            if (cfgid == item.itemcfg.id)
            {
                tempList.Add(item);
            }
        }
        return tempList;
    }

    public void UseBackPackGoodsInOtherPanel(long cfgid)
    {
        // Uses one from the first matching stack; nothing is sent when no stack exists.
        List<InvGameItem> tempList = GetBackPackGoodsInfo(cfgid);
        if (tempList.Count > 0)
        {
            UseItem(tempList[0].miteminfo.id, 1);
        }
    }


    #region 装备重铸

    public bool isNeedComposeHint(long cfgid)
    {
        // True for any id with a config; false for unknown ids.
        Goodscfg cfg = GetGoodsCfg(cfgid);
        if (cfg == null) return false;
        return true;
    }

    #endregion

    /// <summary>
    /// The 泛型深度拷贝--必须所有字段加序列化标志
    /// </summary>
    /// <returns>The clone.</returns>
    /// <param name="RealObject">Real object.</param>
    public static T Clone_Property<T>(T RealObject)
    {
        // BinaryFormatter deep copy: every type reachable from RealObject must be marked
        // serializable, or Serialize throws SerializationException. The seek back to 0 is needed
        // because Serialize leaves the stream at its end.
        using (Stream stream = new MemoryStream())
        {
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, RealObject);
            stream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(stream);
        }
    }

	//判断是不是传说或神
	public bool isGreatGoods(long goodsId)
	{
		// Color 4 and above counts as great; unknown ids give false.
		Goodscfg cfg = GetGoodsCfg (goodsId);
		if(cfg == null)
			return false;
		if(cfg.color < 4)
			return false;
		return true;
		
	}
	public bool HasNoBg(int id)
	{
		
		return NoBgList.Exists(h => h == id);
	}

	#endregion



	//货币类型到物品ID转换
	public int currency2Id(string type)
	{
		// 0 when no row maps the currency type.
		Config.CfgCurrencyToGoods cfg = _currencyToGoodsTpl.data.Find(e=>e.currencyType == type);
		if(cfg != null)
		{
			return cfg.goodsId;
		}
		return 0;
	}

    public string returnColorStr(int color)
    {
        // Color tag by ColorType; unknown values give white.
        switch (color)
        {
            //white
            case (int)ColorType.COLOR_GREY:
                return "[ffffff]";
            //blue
            case (int)ColorType.COLOR_BLUE:
                return "[6bcfff]";
            //purple
            case (int)ColorType.COLOR_PURPLE:
                return "[fd6eff]";
            //orange
            case (int)ColorType.COLOR_ORANGE:
                return "[ffa024]";
            //green
            case (int)ColorType.COLOR_GREEN:
                return "[44fd6c]";
            case (int)ColorType.COLOR_PORP:
                return "[ffff00]";
            default:
                return "[ffffff]";
        }
    }
	
	//配置的属性描述中带有'#n'替换为参数值
	//效果类型为5时使用buff描述
	public string getEquipSpecialEffectDesc(Config.SpecialEffectCfg cfg, int[] args)
	{
		// Type 5 effects use a buff description: each arg is read as a buff id, and a found buff's
		// text replaces the whole description, so the last found buff wins. Other types replace
		// #1, #2 and so on with the args in order. Example: "+#1 attack" with args {30} gives "+30
		// attack".
		string desc = cfg.desc;
		for(int i=0;i<args.Length;i++)
		{
			int v = args[i];
			if (cfg.type == 5)
			{				
				Config.Buffcfg buff = ManagerTemplate<PlayerManager>.instance.GetBuffCfg(v);
				if(buff != null)
				{
					desc = buff.desc;
				}
				
			}
			else {	
				string match = "#" + (i+1).ToString();
				desc = desc.Replace(match, v.ToString());				
			}
		}
		return desc;
	}
}
