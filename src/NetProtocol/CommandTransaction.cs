using PrireLin.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 刷新对面交易物品
    /// </summary>
    [Cmd(41002, typeof(TransactionRefreshGoodsResp), typeof(TransactionPushGoodsReq), "刷新对面交易物品")]
    class TransactionRefreshGoodsRespCommand : Command
    {

    }

    /// <summary>
    /// 刷新对面交易状态
    /// </summary>
    [Cmd(41003, typeof(TransactionRefreshStateResp), typeof(TransactionSetStateReq), "刷新对面交易状态")]
    class TransactionRefreshStateRespCommand : Command
    {

    }

    /// <summary>
    /// 取消交易
    /// </summary>
    [Cmd(41004, typeof(TransactionCancelResp), typeof(EmptyRequest), "取消交易")]
    class TransactionCancelRespCommand : Command
    {

    }

    /// <summary>
    /// 拿下物品
    /// </summary>
    [Cmd(41010, typeof(NotExistResponse), typeof(TransactionCancelGoodsReq), "拿下物品")]
    class TransactionCancelGoodsReqCommand : Command
    {

    }

    /// <summary>
    /// 完成交易
    /// </summary>
    [Cmd(41011, typeof(TransactionFinishResp), typeof(EmptyRequest), "完成交易")]
    class TransactionFinishRespCommand : Command
    {

    }

    /// <summary>
    /// 响应寄售商品信息
    /// </summary>
    [Cmd(41020, typeof(AuctionInfoResp), typeof(AuctionInfoReq), "响应寄售商品信息")]
    class AuctionInfoRespCommand : Command
    {

    }

    /// <summary>
    /// 寄售上架
    /// </summary>
    [Cmd(41021, typeof(AuctionPutOnShelvesResp), typeof(AuctionPutOnShelvesReq), "寄售上架")]
    class AuctionPutOnShelvesRespCommand : Command
    {

    }

    /// <summary>
    /// 寄售购买
    /// </summary>
    [Cmd(41022, typeof(AuctionBuyResp), typeof(AuctionBuyReq), "寄售购买")]
    class AuctionBuyRespCommand : Command
    {

    }

    /// <summary>
    /// 寄售下架
    /// </summary>
    [Cmd(41023, typeof(AuctionPutOffShelvesResp), typeof(AuctionPutOffShelvesReq), "寄售下架")]
    class AuctionPutOffShelvesRespCommand : Command
    {

    }

    /// <summary>
    /// 玩家寄售信息
    /// </summary>
    [Cmd(41024, typeof(AuctionSelfInfoResp), typeof(EmptyRequest), "玩家寄售信息")]
    class AuctionSelfInfoRespCommand : Command
    {

    }

    /// <summary>
    /// 相应寄售信息修改
    /// </summary>
    [Cmd(41025, typeof(AuctionModifyResp), typeof(AuctionModifyReq), "相应寄售信息修改")]
    class AuctionModifyRespCommand : Command
    {

    }

    /// <summary>
    /// 玩家寄售记录
    /// </summary>
    [Cmd(41026, typeof(AuctionSelfLogResp), typeof(EmptyRequest), "玩家寄售记录")]
    class AuctionSelfLogRespCommand : Command
    {

    }

    /// <summary>
    /// 请求寄售商品信息
    /// </summary>
    [Cmd(41028, typeof(NotExistResponse), typeof(GetAuctionInfoReq), "请求寄售商品信息")]
    class GetAuctionInfoReqCommand : Command
    {

    }

    /// <summary>
    /// 玩家寄售记录标为已读
    /// </summary>
    [Cmd(41029, typeof(NotExistResponse), typeof(EmptyRequest), "玩家寄售记录标为已读")]
    class AuctionSelfLogReadReqCommand : Command
    {

    }

    /// <summary>
    /// 建立交易
    /// </summary>
    [Cmd(41005, typeof(TransactionLinkResp), typeof(NotExistRequest), "建立交易")]
    class TransactionLinkRespCommand : Command
    {

    }

    /// <summary>
    /// 请求交易信息
    /// </summary>
    [Cmd(41006, typeof(TransactionRequestInfoResp), typeof(NotExistRequest), "请求交易信息")]
    class TransactionRequestInfoRespCommand : Command
    {

    }

    /// <summary>
    /// 寄售信息变更通知
    /// </summary>
    [Cmd(41027, typeof(AuctionInfoChangedResp), typeof(NotExistRequest), "寄售信息变更通知")]
    class AuctionInfoChangedRespCommand : Command
    {

    }
}
