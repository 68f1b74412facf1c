using System.Collections.Generic;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// Recharge tiers and orders: reads the recharge table, keeps which tiers still pay double
/// (PlayerRechargeResp, 13082), and turns every "buy with real money" action (diamond tiers,
/// month/year cards, funds) into a RequestRechargeOrderReq that goes to the server through
/// RechargeCommand. The server's order reply goes on to the SDK (RechargeProxy); payment itself
/// is the platform's.
/// </summary>
public class RechargeManager : ManagerTemplate<RechargeManager>
{
    /// <summary>recharge_type of an order: diamonds, VIP cards, funds.</summary>
    public const byte RECHARGE_TYPE_DIAMOND = 1;
    public const byte RECHARGE_TYPE_CARD = 2;
    public const byte RECHARGE_TYPE_FUND = 3;

    private RechargeDataTbl _data;
    private Dictionary<int, bool> _doubleDict = new Dictionary<int, bool>();

    protected override void OnInit()
    {
        _data = ConfigDataManage.getInstance().RechargeDataTbl;
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_RECHARGE_RESP, OnPlayerRechargeResp);
    }

    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_RECHARGE_RESP, OnPlayerRechargeResp);
        _doubleDict.Clear();
    }

    private void OnPlayerRechargeResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        PlayerRechargeResp resp = args[1] as PlayerRechargeResp;
        if (resp == null || resp.list == null) return;
        for (int i = 0; i < resp.list.Length; i++)
        {
            _doubleDict[resp.list[i].index] = resp.list[i].is_double == 1;
        }
    }

    /// <summary>The tiers shown in the recharge panel.</summary>
    public List<RechargeData> GetRechargeDataList()
    {
        if (_data == null || _data.data == null) return new List<RechargeData>();
        return _data.data.FindAll(e => e.isShow == 1);
    }

    public RechargeData GetRechargeData(int index)
    {
        if (_data == null || _data.data == null) return null;
        return _data.data.Find(e => e.index == index);
    }

    /// <summary>True while the tier's first purchase still gives its first-time gift.</summary>
    public bool IsDouble(int index)
    {
        bool isDouble;
        return _doubleDict.TryGetValue(index, out isDouble) && isDouble;
    }

    /// <summary>The smallest amount (yuan) of a free-amount recharge: the cheapest tier.</summary>
    public float minRmb
    {
        get
        {
            if (_data == null || _data.data == null || _data.data.Count == 0) return 1;
            int min = int.MaxValue;
            for (int i = 0; i < _data.data.Count; i++)
            {
                if (_data.data[i].rmb < min) min = _data.data[i].rmb;
            }
            return min / 100f;
        }
    }

    /// <summary>Orders diamonds for an amount in fen; a tier with that price is ordered by its index.</summary>
    public void RechargeRmb(int money)
    {
        RechargeData data = (_data == null || _data.data == null) ? null : _data.data.Find(e => e.rmb == money);
        SendOrder(RECHARGE_TYPE_DIAMOND, data == null ? 0 : data.index, money);
    }

    public void BuyYueka()
    {
        BuyCard(VipManager.RECHARGE_YUEKA_INDEX);
    }

    public void BuyNianKa()
    {
        BuyCard(VipManager.RECHARGE_NIANKA_INDEX);
    }

    private void BuyCard(int index)
    {
        CardConfig card = ManagerTemplate<VipManager>.instance.GetVipCardConfig(index);
        if (card == null) return;
        SendOrder(RECHARGE_TYPE_CARD, index, card.rmb);
    }

    /// <summary>Buys a grow fund that is paid by recharge.</summary>
    public void BuyFund(int fundId)
    {
        CfgGrowFund fund = ManagerTemplate<FundManager>.instance.getCfgGrowFund(fundId);
        if (fund == null) return;
        SendOrder(RECHARGE_TYPE_FUND, fundId, fund.cost);
    }

    /// <summary>A daily-recharge fund tier is reached by recharging the tier's amount (yuan).</summary>
    public void BuyDailyFun(int rewardId)
    {
        RechargeConsumeActivityRewardData reward = ManagerTemplate<NewActivityManager>.instance.GetRechargeConsumeActivityRewardConfig(rewardId);
        if (reward == null || reward.conditions == null || reward.conditions.Count == 0) return;
        RechargeRmb(reward.conditions[0].value * 100);
    }

    /// <summary>Claims today's reward of the month/year card (GetCardRewardReq, 20012).</summary>
    public void GetCardAward(int index)
    {
        GetCardRewardReq req = new GetCardRewardReq();
        req.id = index;
        ProtocolManager.instance.SendMessage(CommandCode.GET_CARD_REWARD_REQ, req);
    }

    /// <summary>The store product id of an order, by its amount and recharge type.</summary>
    public string GetProductIdByMoneyAndType(int money, int rechargeType)
    {
        switch (rechargeType)
        {
            case RECHARGE_TYPE_CARD:
                return ManagerTemplate<VipManager>.instance.GetVIPProductIdByMoney(money);
            case RECHARGE_TYPE_FUND:
                CfgGrowFund fund = ConfigDataManage.getInstance().DataGrowFundTbl.data.Find(e => e.cost == money);
                return fund == null ? string.Empty : fund.proId;
            default:
                RechargeData data = (_data == null || _data.data == null) ? null : _data.data.Find(e => e.rmb == money);
                return data == null ? string.Empty : data.proId;
        }
    }

    private void SendOrder(byte rechargeType, int index, int money)
    {
        RequestRechargeOrderReq req = new RequestRechargeOrderReq();
        req.recharge_type = rechargeType;
        req.index = (byte)index;
        req.money = money;
        Facade.Instance.SendNotification(RechargeCommand.NAME, req, RechargeNotes.RECHARGE_REQ);
    }
}
