/// <summary>
/// Notes of the loading screen (LoadingMediator).
/// </summary>
public class LoadingNotes
{
    public const string LOADING_START_LOAD = "LOADING_START_LOAD";
    public const string LOADING_UPDATE_LOAD_STATIC = "LOADING_UPDATE_LOAD_STATIC";
    public const string LOADING_END_LOAD = "LOADING_END_LOAD";
    public const string LOADING_CLOSE_LOAD = "LOADING_CLOSE_LOAD";
    // Sent by AccountState once the game notice is in; the loading screen closes and the login
    // scene's intro starts (AccountLoginNotes.ACCOUNT_LOGIN_LOADING).
    public const string ACCOUNT_LOADING_CLOSE = "ACCOUNT_LOADING_CLOSE";
}
