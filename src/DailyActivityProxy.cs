/*
 * Sends daily-activity requests to the server: each method passes its request unchanged to
 * ProtocolManager with the matching command code, and replies are not handled in this class.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;

public class DailyActivityProxy : Proxy
{
    public static string NAME = "DailyActivityProxy";
    public DailyActivityProxy()
        : base(NAME)
    {

    }

    ///Daily LogIn

    public void getServerGiftData(PlayerLoginRewardDataReq request)
    {
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_LOGIN_REWARD_DATA_REQ, request);
    }

    public void takeItem(PlayerLoginRewardReq request)
    {
        JZLog.Log("takeItem proxy");
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_LOGIN_REWARD_REQ, request);
    }

    public void takeOnlineItem(OnlineRewardGetReq onlineRewardGetReq)
    {
        ProtocolManager.instance.SendMessage(CommandCode.ONLINE_REWARD_GET_REQ, onlineRewardGetReq);
    }


    /// <summary>
    /// The proxy holds no state, so nothing is set up on registration.
    /// </summary>
    public override void OnRegister()
    {

    }
}
