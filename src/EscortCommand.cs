/*
 * Routes escort notifications to the escort proxy. The notification's type string picks the
 * action, and the body is cast to that action's argument: an int to start, a commit request, or a
 * short to refresh.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class EscortCommand : SimpleCommand
{
    public static string NAME = "EscortCommand";
    public const string START_ESCORT = "START_ESCORT";
    public const string COMMIT_ESCORT = "COMMIT_ESCORT";

    public override void Execute(INotification notification)
    {
        EscortProxy ep = Facade.RetrieveProxy(EscortProxy.NAME) as EscortProxy;
        // A type outside the three cases does nothing.
        switch (notification.Type)
        {
            case "START_ESCORT":
                ep.StartEscort((int)notification.Body);
                break;
            case "COMMIT_ESCORT":
                ep.CommitEscort((NetProtocol.CommitEscortReq)notification.Body);
                break;
            case "REFRESH_ESCORT":
                ep.RefreshEscortCommon((short)notification.Body);
                break;
        }    
    }
}
