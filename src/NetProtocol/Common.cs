using PrireLin.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// One role as carried in role_list of the login and change-role responses.
    /// </summary>
    public class RoleSnapshot
    {
        public long user_id;//角色ID
        public byte state;//角色状态
        public short career;//角色职业
        public byte sex;//角色性别
        public byte level;//角色等级
        public short sn;//排序
        public int last_login_time;//最后一次登陆时间
        public string user_name;//角色名称

    }

    /// <summary>
    /// One entry in server_list of the server-list responses.
    /// </summary>
    public class ServerInfo
    {
        public int server_id;//服编号
        public int port;//端口
        public byte status;//状态
        public byte special_status;//特殊标识
        public int open_time;//开服时间
        public string ip;//域名
        public string server_name;//服务器名称
        public string platform;//平台
        public string district;//大区
        public string version;//版本
        public string resource_version;//资源版本
        public string update_content;//更新内容

    }

}
