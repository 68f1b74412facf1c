/// <summary>
/// Notes of the character select/create scene (LoginModule).
/// </summary>
public class LoginDataBoard
{
    /// <summary>Body: the short code of the AccountEnterResp.</summary>
    public const string ACCOUNT_ENTER_COMP = "ACCOUNT_ENTER_COMP";
    /// <summary>Entering failed: the login view is shown again.</summary>
    public const string SHOW_LOGIN_VIEW = "SHOW_LOGIN_VIEW";
    /// <summary>Sent by PageSelectChar when the account has no role yet.</summary>
    public const string LOGIN_PREPARE_CREATE_ROLE = "LOGIN_PREPARE_CREATE_ROLE";
}
