/*
 * Response payload classes, one per reply, holding only public fields. Role and server lists are
 * arrays of the RoleSnapshot and ServerInfo records from Common.cs, and the empty classes carry no
 * data of their own.
 */
using PrireLin.Net.Protocol;

//此文件由程序自动生成
namespace NetProtocol
{

    public class AccountEnterResp
    {

        public short code;//请求返回码
        public string quick_login_key;//快速登录密钥

    }

    public class AccountLoginResp
    {

        public short result;//返回结果
        public int server_start;//开服时间
        public int merge_time;//合服时间
        public RoleSnapshot[] role_list;//玩家角色列表

    }

    public class AccountLogoutResp
    {

        public byte reason;//玩家被踢原因

    }

    public class AreaServerListResp
    {

        public int area_id;//大区ID
        public ServerInfo[] server_list;//服列表

    }

    public class CampStateResp
    {

        public byte camp;//玩家阵营
        public byte switchable;//玩家是否可转阵营

    }

    public class CenterAccountLoginResp
    {

        public byte result;//结果
        public string account;//账号名
        public string ticket;//密钥
        public string greeting;//祝福语

    }

    public class CenterAccountRegisterResp
    {

        public byte result;//结果

    }

    public class ChangeRoleResp
    {

        public RoleSnapshot[] role_list;//角色列表

    }

    public class HeartBeatResp
    {

        public long timestamp;//时间戳

    }

    /// <summary>
    /// area_id and page repeat the fields of PageServerListReq, which lets a reply be tied to the
    /// page that was requested.
    /// </summary>
    public class PageServerListResp
    {

        public int area_id;//大区ID
        public int page;//页数
        public ServerInfo[] server_list;//服列表

    }

    public class PingResp
    {
    }

    public class PlatformGreetingResp
    {

        public string greeting;//祝福语

    }

    public class RandomNameResp
    {

        public string name;//随机名称

    }

    /// <summary>
    /// server_count is sent separately from server_list, next to the page number.
    /// </summary>
    public class ServerListResp
    {

        public int server_count;//服数量
        public int area_id;//区域ID
        public int page;//页数
        public ServerInfo[] server_list;//服列表

    }

    public class ServerTimeoutResp
    {
    }

}
