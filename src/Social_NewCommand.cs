/*
 * A PureMVC command that routes social server requests to Social_NewProxy. It chooses the proxy
 * method by the notification's Type and casts Body to the request type that method takes. A Type
 * not listed does nothing, and a Body of the wrong type throws on the cast.
 */
using PureMVC.Interfaces;
using PrireLin.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class Social_NewCommand : SimpleCommand
{
    /// <summary>
    /// Name under which Social_NewModule registers this command.
    /// </summary>
    public static string NAME = "Social_NewCommand";

    public override void Execute(INotification notification)
    {
        // The proxy is fetched on each execution. The "as" cast yields null if the registered
        // proxy is of another type.
        var socialProxy = Facade.RetrieveProxy(Social_NewProxy.NAME) as Social_NewProxy;

        // Every social request shares the command NAME and is told apart by Type, using the
        // Social_NewNotes constants.
        switch (notification.Type)
        {
            case Social_NewNotes.SOCIAL_DEL_FRIEND:
                socialProxy.DelFriend((long)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_LOOKFOR_FRIEND:
                socialProxy.LookForFriend((string)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_ADD_FRIEND:
                socialProxy.addFriend((FriendAddReq)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_LOOK_ENEMY:
                socialProxy.LookEnemy((FriendUseTrackingReq)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_RECOMMEND_FRIEND:
                socialProxy.getReccomendFriend((FriendRecommendReq)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_SELECT_FRIEND_LIST:
                socialProxy.getFriendList((FriendSelectReq)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_BLESSING:
                socialProxy.blessing((long)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_SERVER_REWARD_LIST:
                socialProxy.getRewardList((InviteRewardReq)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_TAKE_INVITE_ITEM:
                socialProxy.takeInviteItem((GetInviteRewardReq)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_GET_INVITE_CODE:
                socialProxy.getInviteCode((InviteInfoReq)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_SUBMIT_INVITE_CODE:
                socialProxy.submitInviteCode((InviteSubmitReq)notification.Body);
                break;
            case Social_NewNotes.SOCIAL_GET_INVITE_FRIEND_LIST:
                socialProxy.getInviteFriendList((InviteListReq)notification.Body);
                break;
        }
    }

}
