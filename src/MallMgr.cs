/*
 * Keeps the client-side state of the in-game shops and a static registry that tears managers down.
 * MallManager loads the shop config tables in OnInit and registers protocol handlers that store
 * server responses in dictionaries keyed by shop or list type. It then tells open panels to
 * refresh, through direct panel calls, PureMVC notifications or an event. Its getters read those
 * caches and fall back to empty or zero values when nothing has arrived yet. Manager records each
 * ManagerDispose by name and disposes them in registration order, and SystemClear uses this to
 * reset the game while keeping two managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using PrireLin.Managers;

using NetProtocol;
using Config;

public class MallManager : ManagerTemplate<MallManager>
{
	/// <summary>
	/// Page size shared by GetPageData and GetPageCount.
	/// </summary>
	public const int ITEM_COUNT_PER_PAGE = 6;

	/// <summary>
	/// Dirty flag per mall list type. Types 5 and 6 start dirty. The flag is set by a change push
	/// and cleared when that type's list arrives.
	/// </summary>
	Dictionary<int, bool> mallDataDirty;
	/// <summary>
	/// Holds the latest MallShoplistResp for each type. OnBuyResp patches entries of these cached
	/// arrays in place rather than replacing the whole response.
	/// </summary>
	Dictionary<int, MallShoplistResp> mallData;
	/// <summary>
	/// Keyed by shop_id. Entries are overwritten by each NEW_SHOP_INFO_RESP and never removed here.
	/// </summary>
	public Dictionary< int ,NewShopInfo> allShopData;
	/// <summary>
	/// Stays null until the first LEVEL_SALE_LIST_RESP, so GetLevelSaleList can return null.
	/// </summary>
	List<LevelSaleGoods> levelSaleList = null;
	MallDescTbl mallDescTbl = null;
	public DataNewShopTbl mDataNewShopTbl;
	DataNewShopGoodsTbl mDataNewShopGoodsTbl = null;
    ProbabilityShopInfoResp dungeonShopInfo;  //副本中的商城信息

    /// <summary>
    /// Linear search over this fixed list, so ids outside it report false.
    /// </summary>
    private int[] _showShopIds = { 1, 4, 6, 8, 13 };
    public bool IsShowingShopId(int id) { return Array.FindIndex(_showShopIds, e => { return e == id; }) != -1; }
    
    /// <summary>
    /// Holds the latest probability-shop response for each type. The getters below return defaults
    /// for types that have not been received.
    /// </summary>
    Dictionary<int,ProbabilityShopInfoResp> mProbabilityDic = new Dictionary<int,ProbabilityShopInfoResp>();
    /// <summary>
    /// Maps a probability-shop type to a panel path registered through AddPlaneEx. That panel gets
    /// UpdateData(0) whenever a response of that type arrives.
    /// </summary>
    Dictionary<int, string> mPlaneEx = new Dictionary<int, string>();

	public MallManager()
	{
	}

	/// <summary>
	/// The config tables are read before any handler is registered. The handlers expect the decoded
	/// message in args[1]. OnDispose removes exactly this set of listeners.
	/// </summary>
	protected override void OnInit()
	{
        mDataNewShopTbl = ConfigDataManage.getInstance().DataNewShopTbl;
        mallDescTbl = ConfigDataManage.getInstance().MallDescTbl;
        _InitRedPoint();

		mDataNewShopGoodsTbl = ConfigDataManage.getInstance().DataNewShopGoodsTbl;


		mallDataDirty = new Dictionary<int, bool>();
		mallDataDirty.Add(5, true);
		mallDataDirty.Add(6, true);

		mallData = new Dictionary<int, MallShoplistResp>();
		allShopData = new Dictionary<int, NewShopInfo>();

		ProtocolManager.instance.AddProtocolListent(CommandCode.MALL_SHOPLIST_RESP, OnMallShopListResp);
		ProtocolManager.instance.AddProtocolListent(46002, OnMallChangeResp);
		ProtocolManager.instance.AddProtocolListent(CommandCode.MALL_BUYSHOP_RESP, OnBuyResp);

		EventManager.instance.AddEventListener(EventManager.instance, "FIRST_ENTER_MAP", OnSceneLoaded, false, false);
		ProtocolManager.instance.AddProtocolListent(CommandCode.LEVEL_SALE_LIST_RESP, OnLevelSaleListResp);
		ProtocolManager.instance.AddProtocolListent(CommandCode.LEVEL_SALE_BUY_RESP, OnLevelSaleBuyResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PROBABILITY_SHOP_INFO_RESP, _OnGetDungeonShopMallListSucResp);
		ProtocolManager.instance.AddProtocolListent(CommandCode.NEW_SHOP_INFO_RESP, _OnGetAllShopComInfoResp);
	}

	protected override void OnDispose()
	{
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.MALL_SHOPLIST_RESP, OnMallShopListResp);
		ProtocolManager.instance.RemoveProtocolListent(46002, OnMallChangeResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MALL_BUYSHOP_RESP, OnBuyResp);

		EventManager.instance.RemoveEventListener(EventManager.instance, "FIRST_ENTER_MAP", OnSceneLoaded);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.LEVEL_SALE_LIST_RESP, OnLevelSaleListResp);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.LEVEL_SALE_BUY_RESP, OnLevelSaleBuyResp);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.PROBABILITY_SHOP_INFO_RESP, _OnGetDungeonShopMallListSucResp);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.NEW_SHOP_INFO_RESP, _OnGetAllShopComInfoResp);
	}

    /// <summary>
    /// Every response is cached by type. Type 1 is also kept in dungeonShopInfo and refreshes the
    /// dungeon point shop panel if it is open.
    /// </summary>
    private void _OnGetDungeonShopMallListSucResp(params object[] args)
    {
        ProbabilityShopInfoResp resp = args[1] as ProbabilityShopInfoResp;
		mProbabilityDic [resp.type] = resp;

		if (resp.type == 1) { //副本中的商城
			dungeonShopInfo = args [1] as ProbabilityShopInfoResp;
			DungeonPointShopView view = ManagerTemplate<UIManager>.instance.getPanel ("UI/Prefab/Arena/DungeonPointShopPanel") as DungeonPointShopView;
			if (view != null) {
				view.UpdatePanelInfo ();
			}

		}

		if(mPlaneEx.ContainsKey(resp.type))
		{
			Panel p = ManagerTemplate<UIManager>.instance.getPanel (mPlaneEx [resp.type]);
			if (p != null) {
			
				p.UpdateData (0);
			}
		}
    }

	private void _InitRedPoint()
	{
		
	}

	/// <summary>
	/// Returns a single node name built from the id; for example, id 3 gives "SHOP_REFRESH_3".
	/// </summary>
	public List< string > GetShopRefreshNodeNames( int id )
	{
		List< string > ret = new List< string > ();
		ret.Add( "SHOP_REFRESH_" + id );
		return ret;
	}

	public void UpdateShopRedPoint()
	{
	}

	/// <summary>
	/// Applies the same status to every node name.
	/// </summary>
	private void _UpdateShopRedPoint(List<string> nodes, bool status)
	{
		foreach (string nodeName in nodes)
			ManagerTemplate<RedPointManager>.instance.updateRedPoint(nodeName, status);
	}



    /// <summary>
    /// A null response is ignored. Otherwise each shop entry is merged into allShopData, so shops
    /// missing from this response keep their older data. Shop 7 additionally sends
    /// mall_update_panel with 7.
    /// </summary>
    private void _OnGetAllShopComInfoResp(params object[] args)
    {
        NewShopInfoResp resp = args[1] as NewShopInfoResp;
        if (resp != null)
        {
			bool bhasnotmoney = false;;
            for (int i = 0; i < resp.shop_info.Length; i++)
            {
				allShopData[resp.shop_info[i].shop_id] = resp.shop_info[i];
				if (resp.shop_info [i].shop_id == 7) {
					bhasnotmoney = true;
				}
            }
			ShopComPanel pn = ManagerTemplate<UIManager>.instance.getPanel ( "UI/Prefab/Npc/ShopComPanel" ) as ShopComPanel;
			if (pn != null) {
				pn.UpdateContent ();
			}
			if (bhasnotmoney) {
				PureMVC.Patterns.Facade.Instance.SendNotification("mall_update_panel", 7 );
			}
			UpdateShopRedPoint ();

			EventManager.instance.DispatchEvent(ManagerTemplate<MallManager>.instance, "EVENT_SHOP_UPDATED", new object[]{});
        }
    }

	/// <summary>
	/// Returns true when the price entry for the shop's next refresh is 0. The entry is picked by
	/// refresh_times and clamped to the last entry. With payPrice [0,5,10], refresh_times 0 gives 0
	/// (true), 1 gives 5 (false), and 9 gives 10 (false).
	/// </summary>
	public bool UpdateShineFor_SomeShop(int id){
		
		if (allShopData == null)
			return false;
		if (allShopData.ContainsKey (id)) {
			NewShopInfo viewData = allShopData [id];
			if (viewData != null) {
				CfgNewShop shopinfo = ManagerTemplate<MallManager>.instance.GetAllShopInfoByID (viewData.shop_id);
				// Missing config or an empty payPrice list means false, which also guards the
				// index lookups below.
				if (shopinfo == null || shopinfo.payPrice.Count <= 0)
					return false;
				if (shopinfo != null) {
					int typeid = 0;
					if (viewData.refresh_times < shopinfo.payPrice.Count) {
						typeid = shopinfo.payPrice [viewData.refresh_times];
					} else {
						typeid = shopinfo.payPrice [shopinfo.payPrice.Count - 1];
					}
					return typeid==0;
				}
			}
		}
		return false;
	}

    //本次金额刷新的剩余次数
    public int GetDungeonShopRefreshCount()
    {
        return dungeonShopInfo.pay_times;
    }

    public string GetDungeonShopRefreshCostType()
    {
        return dungeonShopInfo.refresh_currency_type;
    }

    /// <summary>
    /// Returns 0 until a type-1 probability-shop response has been stored.
    /// </summary>
    public int GetDungeonShopRefreshCost()
    {
        if (this.dungeonShopInfo == null)
        {
            return 0;
        }

        return this.dungeonShopInfo.refresh_currency_value;
    }

    /// <summary>
    /// The cached array is copied into a new list, so callers cannot reorder or resize the cache.
    /// </summary>
    public List<ProbabilityShopInfo> GetDungeonShopItemListInfo()
    {
        if (dungeonShopInfo == null)
        {
            return new List<ProbabilityShopInfo>();
        }

        return new List<ProbabilityShopInfo>(dungeonShopInfo.probability_shop_info);
    }

	public void AddPlaneEx( int type , string ui )
	{
		mPlaneEx [type] = ui ;
	}
	/// <summary>
	/// Only sends the request; the reply lands in _OnGetDungeonShopMallListSucResp. The type is
	/// narrowed to short.
	/// </summary>
	public void GetProbabilityMallType(int type )
	{
		ProbabilityShopInfoReq infoReq = new ProbabilityShopInfoReq();
		infoReq.type = (short)type;
		ProtocolManager.instance.SendMessage(CommandCode.PROBABILITY_SHOP_INFO_REQ, infoReq);
	}
		
	public List<ProbabilityShopInfo> GetProbabilityShopItemListInfo(int type)
	{
		if (!mProbabilityDic.ContainsKey (type)) {
			return new List<ProbabilityShopInfo>();
		}
		return new List<ProbabilityShopInfo>(mProbabilityDic[type].probability_shop_info);
	}

	public int GetProbabilityRefreshCost( int type ){
		if (!mProbabilityDic.ContainsKey (type)) {
			return 0;
		}
		return mProbabilityDic[type].refresh_currency_value;
	}
	public int GetProbabilityShopRefreshCount( int type )
	{
		if (!mProbabilityDic.ContainsKey (type)) {
			return 0;
		}
		return mProbabilityDic[type].pay_times;
	}
	public string GetProbabilityShopRefreshCostType( int type )
	{
		if (!mProbabilityDic.ContainsKey (type)) {
			return string.Empty;
		}
		return mProbabilityDic[type].refresh_currency_type;
	}

    /// <summary>
    /// Same request as GetProbabilityMallType(1), which is the type mirrored into dungeonShopInfo.
    /// </summary>
    public void GetDungeonShopInfo()
	{
		ProbabilityShopInfoReq infoReq = new ProbabilityShopInfoReq();
		infoReq.type = 1;
        ProtocolManager.instance.SendMessage(CommandCode.PROBABILITY_SHOP_INFO_REQ, infoReq);
	}

    public void BuyDungeonPointMallItem(long shopid)
    {
        ProbabilityShopBuyReq buyReq = new ProbabilityShopBuyReq();
        // The long id is narrowed to int for the request field.
        buyReq.shopid = (int)shopid;
        ProtocolManager.instance.SendMessage(CommandCode.PROBABILITY_SHOP_BUY_REQ, buyReq);
    }

	public void BuyAllMallItem( BuyShopGoodsReq req )
	{
		ProtocolManager.instance.SendMessage (CommandCode.BUY_SHOP_GOODS_REQ, req);
	}

    public void RefreshDungeonShopInfo()
    {
        ProbabilityShopRefreshReq refreshReq = new ProbabilityShopRefreshReq();
        refreshReq.type = 1;
        ProtocolManager.instance.SendMessage(CommandCode.PROBABILITY_SHOP_REFRESH_REQ, refreshReq);
    }

	public void RefreshAllComShopInfo( int id )
	{

		RefreshShopReq refreshReq = new RefreshShopReq();
		refreshReq.shop_id = id ;
		ProtocolManager.instance.SendMessage(CommandCode.REFRESH_SHOP_REQ, refreshReq);
	}

    /// <summary>
    /// Takes the first table row with a matching mallType and returns a fixed text when none
    /// matches.
    /// </summary>
    public string GetMalLDesc(int mallType)
	{
        MallDescInfo desc = mallDescTbl.data.Find(e => e.mallType == mallType);
        if (desc == null)
            return "命运也是一部分";
        return desc.text;
	}

	/// <summary>
	/// Ignores non-zero results. It uses the list loaded by OnLevelSaleListResp and marks the
	/// matching goods bought locally instead of re-requesting the list. It then sends
	/// mall_update_panel with 0.
	/// </summary>
	void OnLevelSaleBuyResp(params object[] args)
	{
		LevelSaleBuyResp resp = args[1] as LevelSaleBuyResp;
		if (resp.result != 0)
			return;
		int index = levelSaleList.FindIndex(e => e.shopid == resp.shopid);
		if (index < 0)
			return;
		LevelSaleGoods goods = levelSaleList[index];
		goods.is_buy = 1;
		PureMVC.Patterns.Facade.Instance.SendNotification("mall_update_panel", 0);
	}

	void OnLevelSaleListResp(params object[] args)
	{
		LevelSaleListResp resp = args[1] as LevelSaleListResp;
		levelSaleList = null;
		// Copies the response array, so later is_buy updates change this list only.
		levelSaleList = new List<LevelSaleGoods>(resp.list);
	}

	/// <summary>
	/// Requests the level sale list when FIRST_ENTER_MAP fires. This goes through SocketManager
	/// with an empty body.
	/// </summary>
	void OnSceneLoaded(params object[] args)
	{
		SocketManager.instance.SendMessage(CommandCode.LEVEL_SALE_LIST_REQ, null);		
	}

	void OnMallChangeResp(params object[] args)
	{
		// A change push only marks the type dirty and notifies. The new list must be fetched
		// separately.
		MallChangeResp resp = args[1] as MallChangeResp;
		UpdateDirty( resp.type , true );
		PureMVC.Patterns.Facade.Instance.SendNotification("mall_data_dirty", resp.type);
	}

	/// <summary>
	/// The success tip depends on result. The cached entry with the same id is replaced by
	/// resp.shopinfo whatever the result was. Afterwards the panel is refreshed and the dialog
	/// closed.
	/// </summary>
	void OnBuyResp(params object[] args)
	{
		MallBuyshopResp resp = args[1] as MallBuyshopResp;
		if (resp.result == 0)
		{
			TipsManager.ShowTip("购买成功");
		}
		MallShoplistResp old = ManagerTemplate<MallManager>.instance.GetData(resp.type);
		for(int i = 0; i < old.list.Length; ++i)
		{
			if (old.list[i].id == resp.shopinfo.id)
			{
				old.list[i] = resp.shopinfo;
				break;
			}
		}

		PureMVC.Patterns.Facade.Instance.SendNotification("mall_update_panel", (int)resp.type);
		PureMVC.Patterns.Facade.Instance.SendNotification("mall_show_dialog", MallDialog.Close());
	}

	/// <summary>
	/// Inserts or overwrites the flag for the given key.
	/// </summary>
	void UpdateDirty(int pageIndex, bool isDirty)
	{
		if (mallDataDirty.ContainsKey(pageIndex))
		{
			mallDataDirty[pageIndex] = isDirty;
		}
		else
		{
			mallDataDirty.Add(pageIndex, isDirty);
		}
	}

	/// <summary>
	/// Inserts or overwrites the cached response for the type.
	/// </summary>
	void UpdateData(int pageIndex, MallShoplistResp data)
	{
		if (mallData.ContainsKey(pageIndex))
		{
			mallData[pageIndex] = data;
		}
		else
		{
			mallData.Add(pageIndex, data);
		}

	}

	/// <summary>
	/// Copies the sequence into a list and uses the list overload.
	/// </summary>
	public List<T> GetPageData<T>(int page, IEnumerable<T> result)
	{
		return GetPageData<T>( page , new List < T > ( result ) );
	}

	//获取某个商城的某一页数据
	public List<T> GetPageData<T>(int page, List<T> result)
	{
		// Pages are 1-based and values below 1 are treated as 1. With 14 items, page 3 starts at
		// 12 and returns 2 items, while page 4 starts at 18 and returns an empty list.
		if (result == null)
			return new List<T>();
		
		if (page < 1)
			page = 1;
		int count = result.Count;
		int start = (page - 1 ) * ITEM_COUNT_PER_PAGE;

		if (start >= count)
			return new List<T>();

		count = (count - start) < ITEM_COUNT_PER_PAGE ? (count - start) : ITEM_COUNT_PER_PAGE;
		return result.GetRange(start, count);
	}

	//获取某商城的页数
	public int GetPageCount(int itemCount)
	{
		// This is ceiling division: 14 items give 2 remainder 2, so 3 pages; 12 give 2 pages; 0
		// gives 0 pages.
		int pageCount = itemCount/ITEM_COUNT_PER_PAGE;
		if (itemCount%ITEM_COUNT_PER_PAGE == 0)
			return pageCount;
		
		return pageCount + 1;
	}

	/// <summary>
	/// Stores the list under its type, clears that type's dirty flag and notifies with the type.
	/// </summary>
	void OnMallShopListResp(params object[] args)
	{
		MallShoplistResp data = args[1] as MallShoplistResp;
		int pageIndex = data.type;
		UpdateData(pageIndex, data);
		UpdateDirty( pageIndex , false );
		PureMVC.Patterns.Facade.Instance.SendNotification("mall_update_panel", (int)data.type);
	}

	public bool IsDirty(int index)
	{
		// Types never seen count as clean.
		if (!mallDataDirty.ContainsKey(index))
			return false;

		return mallDataDirty[index];
	}

	//获取商品信息
	public MallShopInfo GetMallShopInfo(int goods_id)
	{
		// Looks only in the cached list of type 6. It returns null if that list has not arrived or
		// no goods_id matches.
		MallShoplistResp resp = GetData(6);
		if (resp == null)
		{
			return null;
		}
		for(int i = 0; i < resp.list.Length; i++)
		{
			MallShopInfo goods =  resp.list[i];
			if (goods.goods_id == goods_id)
				return goods;
		}

		return null;
	}

	public MallShoplistResp GetData(int type)
    {
		if (mallData.ContainsKey(type))
			return mallData[type];
		return null;
	}

	public List<LevelSaleGoods> GetLevelSaleList()
	{
		return levelSaleList;
	}

	/// <summary>
	/// Linear scan of the shop table. It returns null when the table is missing or no id matches.
	/// </summary>
	public CfgNewShop  GetAllShopInfoByID(int id){

		if (this.mDataNewShopTbl != null) {
			for (int i = 0; i < this.mDataNewShopTbl.data.Count; i++) {
				if (this.mDataNewShopTbl.data [i].id == id) {
					return this.mDataNewShopTbl.data [i];
				}
			}
		} 
		return null;
	}
	/// <summary>
	/// Same scan over the goods table by shopGoodsId.
	/// </summary>
	public CfgNewShopGoods GetAllShopGoodsInfoByID(int id){

		if (this.mDataNewShopGoodsTbl != null) {
			for (int i = 0; i < this.mDataNewShopGoodsTbl.data.Count; i++) {
				if (this.mDataNewShopGoodsTbl.data [i].shopGoodsId == id) {
					return this.mDataNewShopGoodsTbl.data [i];
				}
			}
		} 
		return null;
	}
}

/// <summary>
/// Static registry of managers keyed by GetName(). A name can be registered again only after
/// Dispose has removed it.
/// </summary>
public class Manager { 

	static Dictionary< string , ManagerDispose > dict = new Dictionary<string, ManagerDispose>();

    /// <summary>
    /// The order is the registry size at call time, so the first manager gets 0. After a partial
    /// Dispose the size drops, so new managers can reuse orders of kept ones. A duplicate name is
    /// logged and rejected, but it has already had its order set.
    /// </summary>
    public static void AddInstance( ManagerDispose obj )
    {
        int orderCount = dict.Count;
        obj.SetDisposeOrder(orderCount);
        if (dict.ContainsKey(obj.GetName()))
        {
            DaltaVo.LogError("Manager AddInstance Manager[" + obj.GetName() + "] Exict" , string.Empty );
            Debug.LogError( "Manager AddInstance Manager[" + obj.GetName() + "] Exict" );
            return;
        }
        dict.Add(obj.GetName(), obj);
    }
    /// <summary>
    /// Built on the first Dispose and reused afterwards.
    /// </summary>
    static System.Comparison<ManagerDispose> comparison;

    /// <summary>
    /// Disposes every registered manager because the filter is empty.
    /// </summary>
    public static void Dispose()
    {
        DaltaVo.LogError("Dispose:-------list----------  " + dict.Count, string.Empty);
        Dispose(new List<ManagerDispose>());
    }
    /// <summary>
    /// 释放管理器 除去 filterManager 中的管理器
    /// 按照 Manager Add 的时间顺序 从小到大释放
    /// 先注册先释放 后注册后释放
    /// </summary>
    /// <param name="filterManager">去除不释放的管理器</param>
    public static void Dispose( List< ManagerDispose > filterManager )
    {
        //order by Manager disposeOrder
        var managers = new List<ManagerDispose>(dict.Values);
        // Orders ascending by dispose order. List.Sort is unstable, so managers with equal orders
        // have no fixed relative order.
        if (comparison == null)
        {
            comparison = (ManagerDispose a, ManagerDispose b) =>
            {
                var ao = a.GetDisposeOreder();
                var bo = b.GetDisposeOreder();

                if (ao < bo) return -1;
                else if (ao == bo) return 0;
                else return 1;
            };
        }
        managers.Sort(comparison);
       
        managers.ForEach(e =>
        {
            // Filter entries match by name, not by reference. Kept managers stay in the registry
            // with their old orders.
            if (filterManager.Find(f => f.GetName() == e.GetName()) == null)
            {
                e.Dispose();
                dict.Remove(e.GetName());
            }
        });
    }

	/// <summary>
	/// Resets the client while keeping the SDK and config managers.
	/// </summary>
	public static void SystemClear()
	{
		if (DefenseVirus.In != null)
		{
			DefenseVirus.In.Clear();
		}
		// Map-only state is reset before disposal, while those managers still exist.
		if (Application.loadedLevelName == "Map")
		{
			ManagerTemplate<FightManager>.instance.Reset();
			ManagerTemplate<PlayerManager>.instance.CancelMove ();
			ManagerTemplate<PathGuideManager>.instance.CancelPathGuide ();
			ManagerTemplate<DailyLoginGiftManager>.instance.currentLoginDay = -1;
		}

        RedPointEventData.Clear();
		PrireLin.Managers.ModuleManager.instance.RemoveAllAdditionalModule();
		Engine e = PrireLin.ZALMERIOBaseEngine.instance as Engine;
		// The close message is unregistered around disposal and the pool, asset and GC cleanup,
		// then registered again on the engine instance fetched before disposal.
		e.UnRegisterCloseMessage ();
		List<ManagerDispose> keeps = new List<ManagerDispose>();
		keeps.Add(ManagerTemplate<SDKManager>.instance);
		keeps.Add(ManagerTemplate<ConfigManager>.instance);
        Dispose(keeps);
		// EventManager is reset after disposal, so the listener removals done in OnDispose, as
		// MallManager does, still run against the old event tables.
		EventManager.instance.Reset();
		Pool.CleanAll ();
		Resources.UnloadUnusedAssets();
		System.GC.Collect ();
		e.RegisterCloseMessage ();
		// The music manager is no ManagerTemplate: its sound-setting listener goes with the reset.
		MusicManager.instance.Init();
		KuaFuCD.Instance().reset();
		LoadingView.needRunAni = false;
		DaltaVo.LogError("-----------------SystemClear-----------------------" , string.Empty);
	}
}
