/*
 * Tracks gift and first-recharge reward state sent by the server and answers UI questions about
 * it. Two protocol handlers store the latest gift list and first-recharge state, refresh the
 * "ZP_FIRST_RECHARGE" red point and dispatch "update_gift_list". The query methods read those
 * stored values, falling back to fixed answers before any response has arrived.
 */
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using PureMVC.Patterns;
using NetProtocol;



public class GiftManager : ManagerTemplate<GiftManager>
{
    /// <summary>
    /// Values match the raw gift state sent by the server, since GetGiftState casts that integer
    /// straight to this enum.
    /// </summary>
    public enum GiftState
    {
        CANT_GET = 0,   //没钱
        CAN_GET = 1,    //有钱
        HAS_GET = 2     //已领取
    }
    //region constant
    public const int FIRST_RECHARGE_GIFT = 1;
    public const int SECOND_RECHARGE_GIFT = 2;
    public const int THIRD_RECHARGE_GIFT = 3;
    
    public const int maxRechargeDay = 3;  //最新首冲天数

    public const int FIRST_RECHARGE_INIT = 0;
    public const int FIRST_RECHARGE_RECHARGE = 1;
    public const int FIRST_RECHARGE_REWARD = 2;

    List<NetProtocol.GiftInfo> giftList;
    FirstRechargeGiftDataTbl _data = null;
    public NetProtocol.FirstRechargeGiftStateResp FitstRecharghStateResp { get { return fitstRecharghStateResp; } }
    NetProtocol.FirstRechargeGiftStateResp fitstRecharghStateResp;
     
    /// <summary>
    /// Lowest-id row of the gift table, filled on first access to GetFirstRechargeData.
    /// </summary>
    Config.GiftData firstRechargeData;

    protected override void OnInit()
    {
        ProtocolManager.AddListener((int)NetProtocol.CS.GIFT_LIST_RESP, OnGiftListResp);
        ProtocolManager.AddListener((int)NetProtocol.CS.GET_FIRST_RECHARGE_STATE, OnGetGiftStateResp);
        _data = ConfigDataManage.getInstance().GiftDataTbl;
    }

    protected override void OnDispose()
    {
        ProtocolManager.RemoveListener((int)NetProtocol.CS.GIFT_LIST_RESP, OnGiftListResp);
        ProtocolManager.RemoveListener((int)NetProtocol.CS.GET_FIRST_RECHARGE_STATE, OnGetGiftStateResp);
    }

    public Config.GiftData GetData(int giftID)
    {
        return _data.data.Find(e => e.id == giftID);
    }

    /// <summary>
    /// 获取第一档首冲数据
    /// 
    /// </summary>
    public Config.GiftData GetFirstRechargeData
    {
        get
        {
            // Scans for the smallest id and caches that row, so later calls skip the scan.
            // Example: ids 5, 2, 7 give the row with id 2. An empty table leaves the cache null,
            // so the scan repeats on the next call.
            if (firstRechargeData == null)
            {
                //假设ID最小的是第一档
                int presetId = -1;
                for (int i = 0; i < _data.data.Count; i++)
                {
                    if (presetId == -1)
                    {
                        presetId = _data.data[i].id;
                        firstRechargeData = _data.data[i];
                    }
                    if (presetId > _data.data[i].id)
                    {
                        presetId = _data.data[i].id;
                        firstRechargeData = _data.data[i];
                    }
                }
            }
            return firstRechargeData;
        }
    }

    void OnGetGiftStateResp(params object[] args)
    {
        // Stores args[1] as the latest state and updates the red point from it before gift list
        // listeners are told to refresh.
        fitstRecharghStateResp = args[1] as NetProtocol.FirstRechargeGiftStateResp;
        isCanGetZp();
        EventManager.instance.DispatchEvent(EventManager.instance, "update_gift_list");
    }


    void OnGiftListResp(params object[] args)
    {
        NetProtocol.GiftListResp p = args[1] as NetProtocol.GiftListResp;
        // Each response replaces the list with a new copy of the payload data, so gifts missing
        // from the latest response drop out.
        if (giftList == null)
        {
            giftList = new List<NetProtocol.GiftInfo>(p.data);
        }
        else
        {
            giftList = null;

            giftList = new List<NetProtocol.GiftInfo>(p.data);
        }

        EventManager.instance.DispatchEvent(EventManager.instance, "update_gift_list");
        isCanGetZp();
    }

    public void isCanGetZp()
    {
        // The red point is on only when a state response exists and its state is CAN_GET_REWARD;
        // no response or any other state turns it off.
        if (fitstRecharghStateResp == null)       
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("ZP_FIRST_RECHARGE", false);
        }
        else
        {
            if (fitstRecharghStateResp.state != (int)FirstRechargeGiftProtocol.FirstRechargeGiftState.CAN_GET_REWARD)
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("ZP_FIRST_RECHARGE", false);
            }
            else
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("ZP_FIRST_RECHARGE", true);
            }
        }
    }

    public GiftState GetGiftState(int giftID)
    {
        // CANT_GET when no list has arrived or the gift id is absent; otherwise the server state
        // is cast directly to GiftState.
        if (giftList == null)
            return GiftState.CANT_GET;
        NetProtocol.GiftInfo info = giftList.Find(e => { return e.gift_id == giftID; });
        if (info == null)
            return GiftState.CANT_GET;
        return (GiftState)(info.state);
    }

    /// <summary>
    /// 获取第一档首冲状态
    /// </summary>
    /// <returns></returns>
    public GiftState GetFirstRechargeGiftState()
    {
        // Defaults to CANT_GET, which also covers a missing response and any state value not
        // listed below.
        GiftState _state = GiftState.CANT_GET;
        if (fitstRecharghStateResp!=null)
        {
            switch (fitstRecharghStateResp.state)
            { 
                case (int)FirstRechargeGiftProtocol.FirstRechargeGiftState.UNRECHARGE_AND_UNGET_REWARD:
                    _state = GiftState.CANT_GET;
                    break;
                case (int)FirstRechargeGiftProtocol.FirstRechargeGiftState.CAN_GET_REWARD:
                    _state = GiftState.CAN_GET;
                    break;
                case (int)FirstRechargeGiftProtocol.FirstRechargeGiftState.GOT_REWARD:
                    _state = GiftState.HAS_GET;
                    break;
            }
        }
        return _state;
    }

    /// <summary>
    /// 是否领取过首冲礼包
    /// </summary>
    /// <returns></returns>
    public bool HasGottenFirstRecharge()
    {
        // Returns the same value as CanShowFirstRechargeFunction, which stays true until the
        // reward state is GOT_REWARD.
        return CanShowFirstRechargeFunction();
    }


    /// <summary>
    /// 是否能打开首冲礼包界面
    /// </summary>
    /// <returns></returns>
    public bool CanOpenFirstRechargePanel()
    {
        // Also true before any first-recharge state arrives, so the panel can open before the
        // server reports.
        return CanShowFirstRechargeFunction();
    }

    public bool CanGetFirstRechargeGift()
    {
        // Reads the gift list entry for gift id 1, not the separate first-recharge state response.
        return GetGiftState(GiftManager.FIRST_RECHARGE_GIFT) == GiftManager.GiftState.CAN_GET;
    }


    /// <summary>
    /// 是否能显示首冲奖励功能按钮
    /// </summary>
    public bool CanShowFirstRechargeFunction()
    {
        // True before any state response and for every state except GOT_REWARD.
        return (fitstRecharghStateResp == null ? true : (fitstRecharghStateResp.state != (int)FirstRechargeGiftProtocol.FirstRechargeGiftState.GOT_REWARD));
    }

}
