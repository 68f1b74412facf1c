/// <summary>The login notes by the names AccountLoginMediator uses; the values are AccountLoginNotes'.</summary>
public class AccountLoginConst
{
    /// <summary>
    /// Each field is a const copy of the AccountLoginNotes value, so AccountLoginConst.X and
    /// AccountLoginNotes.X are the same string. A notification sent under either name reaches a
    /// listener that uses the other, and, being const, both can serve as switch case labels.
    /// </summary>
    public const string ACCOUNTLOGIN_LOCAL_LOGIN = AccountLoginNotes.ACCOUNTLOGIN_LOCAL_LOGIN;
    public const string ACCOUNTLOGIN_LOGIN_DONE = AccountLoginNotes.ACCOUNTLOGIN_LOGIN_DONE;
    public const string ACCOUNTLOGIN_NEED_VERSION_UP = AccountLoginNotes.ACCOUNTLOGIN_NEED_VERSION_UP;
    public const string ACCOUNTLOGIN_PLAY_TITLE_ANI = AccountLoginNotes.ACCOUNTLOGIN_PLAY_TITLE_ANI;
    public const string ACCOUNTLOGIN_SELECT_SERVER = AccountLoginNotes.ACCOUNTLOGIN_SELECT_SERVER;
    public const string ACCOUNTLOGIN_SHOW_LAST_SERVER = AccountLoginNotes.ACCOUNTLOGIN_SHOW_LAST_SERVER;
    public const string ACCOUNTLOGIN_SHOW_PLATFORM_NOTICE = AccountLoginNotes.ACCOUNTLOGIN_SHOW_PLATFORM_NOTICE;
    public const string ACCOUNTLOGIN_SHOW_SERVER_LIST = AccountLoginNotes.ACCOUNTLOGIN_SHOW_SERVER_LIST;
    /// <summary>
    /// These three keep their AccountLoginNotes names, without the ACCOUNTLOGIN_ prefix the others
    /// carry.
    /// </summary>
    public const string ACCOUNT_LOGIN_LOADING = AccountLoginNotes.ACCOUNT_LOGIN_LOADING;
    public const string SERVER_LIST_CHANGE_PAGE = AccountLoginNotes.SERVER_LIST_CHANGE_PAGE;
    public const string SWITCH_ACCOUNT = AccountLoginNotes.SWITCH_ACCOUNT;
}
