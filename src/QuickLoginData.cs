/*
 * Groups the account name, role snapshot and server that SettingManager records for the last
 * login.
 */
using NetProtocol;

public class QuickLoginData
{
    public string accountname;
    public RoleSnapshot role;
    public ServerInfo server;
}
