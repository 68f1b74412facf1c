using PrireLin.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 商城改变
    /// </summary>
    [Cmd(46002, typeof(MallChangeResp), typeof(NotExistRequest), "商城改变")]
    class MallChangeRespCommand : Command
    {

    }

    /// <summary>
    /// 商品列表
    /// </summary>
    [Cmd(46000, typeof(MallShoplistResp), typeof(MallShoplistReq), "商品列表")]
    class MallShoplistRespCommand : Command
    {

    }

    /// <summary>
    /// 购买商品
    /// </summary>
    [Cmd(46001, typeof(MallBuyshopResp), typeof(MallBuyshopReq), "购买商品")]
    class MallBuyshopRespCommand : Command
    {

    }

    /// <summary>
    /// 响应获取礼包
    /// </summary>
    [Cmd(46003, typeof(GetGiftResp), typeof(GetGiftReq), "响应获取礼包")]
    class GetGiftRespCommand : Command
    {

    }

    /// <summary>
    /// 等级限购商品列表
    /// </summary>
    [Cmd(46010, typeof(LevelSaleListResp), typeof(EmptyRequest), "等级限购商品列表")]
    class LevelSaleListRespCommand : Command
    {

    }

    /// <summary>
    /// 等级限购商品购买
    /// </summary>
    [Cmd(46011, typeof(LevelSaleBuyResp), typeof(LevelSaleBuyReq), "等级限购商品购买")]
    class LevelSaleBuyRespCommand : Command
    {

    }

    /// <summary>
    /// 物品快捷购买
    /// </summary>
    [Cmd(46020, typeof(QuickBuyResp), typeof(QuickBuyReq), "物品快捷购买")]
    class QuickBuyRespCommand : Command
    {

    }

    /// <summary>
    /// 礼包列表
    /// </summary>
    [Cmd(46004, typeof(GiftListResp), typeof(NotExistRequest), "礼包列表")]
    class GiftListRespCommand : Command
    {

    }

    /// <summary>
    /// 商城刷新通知
    /// </summary>
    [Cmd(46005, typeof(MallRefreshInfromResp), typeof(NotExistRequest), "商城刷新通知")]
    class MallRefreshInfromRespCommand : Command
    {

    }

    /// <summary>
    /// 获取概率性商品信息
    /// </summary>
    [Cmd(46021, typeof(ProbabilityShopInfoResp), typeof(ProbabilityShopInfoReq), "获取概率性商品信息")]
    class ProbabilityShopInfoRespCommand : Command
    {

    }

    /// <summary>
    /// 刷新商店
    /// </summary>
    [Cmd(46022, typeof(NotExistResponse), typeof(ProbabilityShopRefreshReq), "刷新商店")]
    class ProbabilityShopRefreshReqCommand : Command
    {

    }

    /// <summary>
    /// 刷新商店
    /// </summary>
    [Cmd(46023, typeof(ProbabilityShopBuyResp), typeof(ProbabilityShopBuyReq), "刷新商店")]
    class ProbabilityShopBuyRespCommand: Command
    {

    }

    /// <summary>
    /// 商店信息
    /// </summary>
    [Cmd(46024, typeof(NewShopInfoResp), typeof(NotExistRequest), "商店信息")]
    class NewShopInfoRespCommand : Command
    {

    }

    /// <summary>
    /// 商品购买
    /// </summary>
    [Cmd(46025, typeof(NotExistResponse), typeof(BuyShopGoodsReq), "商品购买")]
    class BuyShopGoodsReqCommand : Command
    {

    }

    /// <summary>
    /// 商城刷新
    /// </summary>
    [Cmd(46026, typeof(NotExistResponse), typeof(RefreshShopReq), "商城刷新")]
    class RefreshShopReqCommand : Command
    {

    }
}
