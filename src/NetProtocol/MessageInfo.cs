/*
 * Request payload classes for the network protocol, made only of public fields with no behaviour,
 * so a class's fields are exactly what the request can carry. Several classes have no fields, and
 * the Cmd attributes in NotExistMessageInfo.cs pair the heartbeat, role change and ping commands
 * with EmptyRequest rather than with these classes.
 */
using PrireLin.Net.Protocol;

//此文件由程序自动生成
namespace NetProtocol
{

    public class AccountCreateRoleReq
    {

        public byte sex;//玩家性别
        public short career;//玩家职业
        public string user_name;//用户名称
        public string device;//玩家设备信息

    }

    public class AccountEnterReq
    {

        public long user_id;//玩家id
        public string device;//玩家设备信息

    }

    public class AccountLoginReq
    {

        public byte login_type;//'登录类型'
        public int server_no;//'服务器编号'
        public string account_name;//'玩家账号'
        public string platform;//'平台号'
        public string agent_id;//'代理ID'
        public string ticket;//'密钥'

    }

    public class AccountQuickEnterReq
    {

        public long user_id;//角色id
        public string account_name;//账号
        public string platform;//平台号
        public string agent_id;//代理ID
        public string quick_login_key;//快速登录密钥

    }

    public class AreaServerListReq
    {

        public int area_id;//'大区ID'

    }

    /// <summary>
    /// Carries no fields; sending the request is the whole message.
    /// </summary>
    public class CampStateReq
    {
    }

    public class CenterAccountLoginReq
    {

        public string platform;//'平台号'
        public string agent_id;//'渠道号'
        public string account_name;//'账号名'
        public string password;//'密码'
        public string login_key;//快速登录key

    }

    public class CenterAccountRegisterReq
    {

        public string platform;//'平台号'
        public string account_name;//'账号名'
        public string password;//'密码'

    }

    public class ChangeRoleReq
    {
    }

    public class HeartBeatReq
    {
    }

    /// <summary>
    /// Asks for one page of an area's server list; PageServerListResp repeats area_id and page
    /// alongside the servers.
    /// </summary>
    public class PageServerListReq
    {

        public int area_id;//大区ID
        public int page;//页数
        public string platform;//'平台号'

    }

    public class PingReq
    {
    }

    public class PlatformGreetingReq
    {

        public string platform;//'平台号'

    }

    /// <summary>
    /// The sex is the only input; the reply is a single name in RandomNameResp.
    /// </summary>
    public class RandomNameReq
    {

        public byte sex;//角色性别

    }

    public class ServerListReq
    {

        public int area_id;//'请求的大区ID'
        /// <summary>
        /// Can name several servers in one request, while area_id names a single area.
        /// </summary>
        public int[] server_ids;//'请求服ID列表'
        public string version;//版本
        public string platform;//'平台号'

    }

}
