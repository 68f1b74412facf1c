/// <summary>
/// Codes of the messages the native SDK sends to SDK.Message.
/// </summary>
public enum MessageCode
{
    Login_Local_Logining,
    Api_Error_User_Logout,
    Api_Error_App_Not_Auth,
}
