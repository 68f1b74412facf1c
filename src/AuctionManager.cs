/*
 * Keeps the client's auction data in step with the server and forwards it to the sell-hall UI.
 * Hero info and refetch events request the player's own listings and log. Page responses fill
 * auctioninfolist with the paging metadata. Change pushes only mark the data dirty and raise an
 * event. Own-listing and log responses update the sell-hall panel when it is open, and the log
 * also drives the auction red point. StrengthLuck builds a local preview item from a goods config
 * plus strengthen and luck values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class AuctionManager : ManagerTemplate<AuctionManager>
{
    /// <summary>
    /// Set by a change push and cleared by the next page response, so listeners can tell whether
    /// the shown page is out of date.
    /// </summary>
    public bool isDirty = false;
    /// <summary>
    /// These four fields echo the page, type and parameter of the last page response, for building
    /// the next request.
    /// </summary>
    public int PageInfoMax;
    public int PageInfoCurrent;
    public int PageInfoType;
    public int PageInfoPram;

    /// <summary>
    /// Listing cap used by isSelfAuctionShelfFull against the count of the player's own listings.
    /// </summary>
    public const int MAX_AUCTION_ITEM = 10;
    public List<AuctionItemInfo> sellinfolist=new List<AuctionItemInfo>();
    public List<AuctionItemInfo> auctioninfolist=new List<AuctionItemInfo>();
    public AuctionSelfLogResp logResp;
    public List<AuctionLog> loglist = new List<AuctionLog>();
	public AuctionManager()
    {

    }

    protected override void OnInit()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO",ReqAuctionInfo);
        EventManager.instance.AddEventListener(AuctionManager.instance, "AUCTION_REFETCH_INFO", ReqAuctionInfo);

        ProtocolManager.instance.AddProtocolListent(CommandCode.AUCTION_INFO_RESP, GetAuctionInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.AUCTION_PUT_ON_SHELVES_RESP, GetPutOnShelveResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.AUCTION_SELF_INFO_RESP, GetSelfInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.AUCTION_PUT_OFF_SHELVES_RESP, GetPutOffShelveResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.AUCTION_BUY_RESP, GetBuyResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.AUCTION_SELF_LOG_RESP, GetLogResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.AUCTION_INFO_CHANGED_RESP, GetChangeResp);
    }

    protected override void OnDispose()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", ReqAuctionInfo);
        EventManager.instance.RemoveEventListener(AuctionManager.instance, "AUCTION_REFETCH_INFO", ReqAuctionInfo);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.AUCTION_INFO_RESP, GetAuctionInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.AUCTION_PUT_ON_SHELVES_RESP, GetPutOnShelveResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.AUCTION_SELF_INFO_RESP, GetSelfInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.AUCTION_PUT_OFF_SHELVES_RESP, GetPutOffShelveResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.AUCTION_BUY_RESP, GetBuyResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.AUCTION_SELF_LOG_RESP, GetLogResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.AUCTION_INFO_CHANGED_RESP, GetChangeResp);
    }

   private void GetAuctionInfo(params object[] args)
   {
       // A nonzero error code leaves the previous page and isDirty untouched.
       if ((int)args[0] != 0)
       {
           return;
       }
       AuctionInfoResp resp = args[1] as AuctionInfoResp;
       List<AuctionItemInfo> tmp = new List<AuctionItemInfo>(resp.sale_info_list);
       PageInfoMax = resp.max_page;
       PageInfoCurrent = resp.page;
       PageInfoType = resp.type;
       PageInfoPram = resp.param1;
        auctioninfolist = tmp ;
    isDirty = false;

        EventManager.instance.DispatchEvent(AuctionManager.instance, "AUCTION_GET_INFO_COMPLETE");
   }

    private void GetSelfInfoResp(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        AuctionSelfInfoResp resp = args[1] as AuctionSelfInfoResp;
        List<AuctionItemInfo> tmp = new List<AuctionItemInfo>(resp.self_sale_info_list);
        sellinfolist = tmp;

        // The panel refresh happens only when the sell hall is open. The list is stored either
        // way.
        Panel Pan = ManagerTemplate<UIManager>.instance.getPanel(ResConfig.SELL_HALL_PANEL);
        if (Pan == null)
            return;
        Pan.UpdatePart<SellConfigView>(SellConfigView.UpdateType.UpdateAuctionList, sellinfolist);
    }

    public bool isSelfAuctionShelfFull()
    {
        // Uses the cached own listings, so the result is only as fresh as the last self-info
        // response.
        return sellinfolist.Count >= MAX_AUCTION_ITEM;
    }
     private void GetLogResp(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
       logResp= args[1] as AuctionSelfLogResp;
       // A missing log array becomes an empty list, so loglist is never null after a successful
       // response.
       List<AuctionLog> tmp = logResp.auction_self_logs != null ? new List<AuctionLog>(logResp.auction_self_logs) : new List<AuctionLog>();
        loglist = tmp ;

       Panel Pan = ManagerTemplate<UIManager>.instance.getPanel(ResConfig.SELL_HALL_PANEL);
        if (Pan != null)
        {
            Pan.UpdatePart<SellLogView>(logResp);
        }

       if (logResp != null)
       {
           // The red point is turned on only when there is at least one log and the server marks
           // them unread (is_read 0). Otherwise it is turned off.
           if (logResp.auction_self_logs!=null && logResp.auction_self_logs.Length > 0 && logResp.is_read == 0)
           {
               ManagerTemplate<RedPointManager>.instance.updateRedPoint("AUCTION_CHANGE", 1);
           }
           else
           {
               ManagerTemplate<RedPointManager>.instance.updateRedPoint("AUCTION_CHANGE", 0);
           }
       }
    }
     private void GetPutOnShelveResp(params object[] args)
     {
         if ((int)args[0] != 0)
         {
             return;
         }

         // Tells the open sell hall to refresh its storage view after a listing succeeds.
         SellHallView pan = ManagerTemplate<UIManager>.instance.getPanel(ResConfig.SELL_HALL_PANEL) as SellHallView;
         pan.UpdatePart<SellConfigView>(SellConfigView.UpdateType.UpdataStorage);

     }
     private void GetPutOffShelveResp(params object[] args)
     {
         if ((int)args[0] != 0)
         {
             return;
         }
     }
     private void GetBuyResp(params object[] args)
     {
         if ((int)args[0] != 0)
         {
             return;
         }
         // The raw buy response goes out as a PureMVC notification, not through EventManager.
         Facade.Instance.SendNotification("AUCTION_SHOW_BUY_RESULT", args[1]);
     }
     private void GetChangeResp(params object[] args)
     {
         if ((int)args[0] != 0)
         {
             return;
         }
         // The changed data itself is not fetched here. Listeners decide when to request a new
         // page.
         isDirty = true;
         EventManager.instance.DispatchEvent(AuctionManager.instance, "AUCTION_INFO_DIRTY");
     }
     /// <summary>
     /// Shared by GET_HERO_INFO and AUCTION_REFETCH_INFO. It sends both the own-listings request
     /// and the log request.
     /// </summary>
     private void ReqAuctionInfo(params object[] args)
     {
         ProtocolManager.instance.SendMessage(CommandCode.AUCTION_SELF_INFO_REQ);
         ProtocolManager.instance.SendMessage(CommandCode.AUCTION_SELF_LOG_REQ);
     }
     public void GotoAuction(int page, int type, int parm)
     {
         AuctionInfoReq req = new AuctionInfoReq();
         // Values are narrowed to short and passed to AuctionCommand through a notification, not
         // sent directly.
         req.page = (short)page;
         req.type = (short)type;
         req.param1 = (short)parm;
         Facade.Instance.SendNotification(global::AuctionCommand.NAME, req, "AUCTION_GET_REQ");
        
        
     }
     /// <summary>
     /// Builds a client-only goods record with a fixed id of 10001, adding derived strengthen
     /// properties and an optional luck property.
     /// </summary>
     public InvGameItem StrengthLuck(long id, short strength, byte luck, short num = 1)
     {
         Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(id);
         ClientGoodsInfo client = new ClientGoodsInfo();
         client.goods_id = id;
         client.id = 10001;
         client.strengthen = (byte)strength;
         client.total = num;
         Strengthen Streng = new Strengthen();
         // Looks up a strengthen config only for strength above 0. Otherwise the
         // default-constructed Strengthen is used.
         if (strength > 0)
         {
             Streng = ManagerTemplate<CraftManager>.instance.GetStrenthenConfig(strength);
         }
         List<GoodsPropertyList> property = new List<GoodsPropertyList>();
         if (Streng != null)
         {
             for (int i = 0; i < cfg.equipAttr.addProperty.Count; ++i)
             {
                 if (Streng.extraProperty > 0)
                 {
                     GoodsPropertyList prop = new GoodsPropertyList();
                     PlayerProperty.IntPropertyUpdateType updateType = (PlayerProperty.IntPropertyUpdateType)System.Enum.Parse(typeof(PlayerProperty.IntPropertyUpdateType), cfg.equipAttr.addProperty[i].propertyType);
                     prop.key = (byte)updateType;
                     // Each base property is scaled by the strengthen percentage and rounded up.
                     // With propertyValue 101 and extraProperty 15, the result is Ceiling(15.15) =
                     // 16.
                     prop.value = (long)System.Math.Ceiling(cfg.equipAttr.addProperty[i].propertyValue * (Streng.extraProperty / 100.0f));
                     property.Add(prop);
                 }
             }
             client.property_list = property.ToArray();
         }
         // Luck goes into the same list as the strengthen properties, and the array is rebuilt so
         // it holds both.
         if (luck>0)
         {
             GoodsPropertyList prop = new GoodsPropertyList();

             prop.key =(byte) PlayerProperty.IntPropertyUpdateType.luckly_value;
             prop.value = luck;
             property.Add(prop);
             client.property_list = property.ToArray();
         }
         InvGameItem info = new InvGameItem(client);
         return info;
     }
    /// <summary>
    /// Sends only the own-listings request, without the log request that ReqAuctionInfo also sends.
    /// </summary>
    public void GetSelfAuctionItemList()
     {
         ProtocolManager.instance.SendMessage(CommandCode.AUCTION_SELF_INFO_REQ);
     }
}
