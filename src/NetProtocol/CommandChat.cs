using PrireLin.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 聊天信息
    /// </summary>
    [Cmd(61001, typeof(ChatResp), typeof(ChatReq), "聊天信息")]
    class ChatRespCommand : Command
    {

    }

    /// <summary>
    /// 提示信息
    /// </summary>
    [Cmd(61002, typeof(TipsResp), typeof(GmCmdReq), "提示信息")]
    class TipsRespCommand : Command
    {

    }

    /// <summary>
    /// 获取聊天记录
    /// </summary>
    [Cmd(61003, typeof(ChatRequestHistoryResp), typeof(ChatRequestHistoryReq), "获取聊天记录")]
    class ChatRequestHistoryRespCommand : Command
    {

    }

    /// <summary>
    /// 获取物品信息
    /// </summary>
    [Cmd(61004, typeof(ChatRequestItemResp), typeof(ChatRequestItemReq), "获取物品信息")]
    class ChatRequestItemRespCommand : Command
    {

    }


    /// <summary>
    /// 获取语音信息
    /// </summary>
    [Cmd(61010, typeof(ChatRequestSoundResp), typeof(ChatRequestSoundReq), "获取语音信息")]
    class ChatRequestSoundRespCommand : Command
    {

    }

    /// <summary>
    /// 错误日志开关
    /// </summary>
    [Cmd(61011, typeof(LogResp), typeof(LogReq), "错误日志开关")]
    class LogRespCommand : Command
    {

    }

    /// <summary>
    /// 频闭玩家聊天
    /// </summary>
    [Cmd(61012, typeof(NotExistResponse), typeof(ChatBlockReq), "频闭玩家聊天")]
    class ChatBlockReqCommand : Command
    {

    }

    /// <summary>
    /// 黑名单
    /// </summary>
    [Cmd(61013, typeof(BlackListResp), typeof(EmptyRequest), "黑名单")]
    class BlackListRespCommand : Command
    {

    }

    /// <summary>
    /// 取消频闭玩家聊天
    /// </summary>
    [Cmd(61014, typeof(NotExistResponse), typeof(ChatBlockCancelReq), "取消频闭玩家聊天")]
    class ChatBlockCancelReqCommand : Command
    {

    }

    /// <summary>
    /// 出错的协议都走这条
    /// </summary>
    [Cmd(61000, typeof(CommonErrorResp), typeof(NotExistRequest), "出错的协议都走这条")]
    class CommonErrorRespCommand : Command
    {

    }
}
