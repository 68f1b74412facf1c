/*
 * Declares command classes whose only content is a Cmd attribute giving a numeric id, then a
 * response type, a request type and a description. NotExistResponse marks commands without a reply
 * body and EmptyRequest those sent with no fields; a class name ends in ReqCommand exactly where
 * its response type is NotExistResponse.
 */
using PrireLin.Net.Protocol;

//此文件由程序自动生成
namespace NetProtocol
{
    [Cmd(10000, typeof(AccountLoginResp), typeof(AccountLoginReq), "账号登录成功,返回角色列表")]
    class AccountLoginRespCommand : Command
    { }
    [Cmd(10001, typeof(NotExistResponse), typeof(AccountCreateRoleReq), "创建角色")]
    class AccountCreateRoleReqCommand : Command
    { }
    [Cmd(10002, typeof(RandomNameResp), typeof(RandomNameReq), "随机取名")]
    class RandomNameRespCommand : Command
    { }
    [Cmd(10004, typeof(AccountEnterResp), typeof(AccountEnterReq), "玩家登录进入游戏成功")]
    class AccountEnterRespCommand : Command
    { }
    [Cmd(10005, typeof(NotExistResponse), typeof(AccountQuickEnterReq), "玩家快速登录进入游戏")]
    class AccountQuickEnterReqCommand : Command
    { }
    [Cmd(10006, typeof(HeartBeatResp), typeof(EmptyRequest), "心跳包")]
    class HeartBeatRespCommand : Command
    { }
    [Cmd(10007, typeof(ChangeRoleResp), typeof(EmptyRequest), "切换角色")]
    class ChangeRoleRespCommand : Command
    { }
    [Cmd(10010, typeof(PingResp), typeof(EmptyRequest), "ping")]
    class PingRespCommand : Command
    { }
    [Cmd(10011, typeof(CenterAccountLoginResp), typeof(CenterAccountLoginReq), "平台登录")]
    class CenterAccountLoginRespCommand : Command
    { }

}
