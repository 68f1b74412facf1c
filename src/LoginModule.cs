using PrireLin.Managers.Helper;

/// <summary>
/// Module of the "Login" scene (character select and create). Its data is the role login reply
/// (AccountLoginResp, or ChangeRoleResp after a role change) whose role list the scene shows.
/// </summary>
public class LoginModule : BaseModule
{
    public LoginModule()
        : base(SceneConfig.SceneName.Login.ToString()) { }

    protected override void _Start()
    {
        NetProtocol.RoleSnapshot[] roles = null;
        if (_data is NetProtocol.AccountLoginResp)
        {
            roles = (_data as NetProtocol.AccountLoginResp).role_list;
        }
        else if (_data is NetProtocol.ChangeRoleResp)
        {
            roles = (_data as NetProtocol.ChangeRoleResp).role_list;
        }
        facade.RegisterMediator(new LoginMediator(roles ?? new NetProtocol.RoleSnapshot[0]));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(LoginMediator.NAME);
    }
}
