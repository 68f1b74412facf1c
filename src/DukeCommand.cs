/*
 * Routes DukeCommand notifications by their Type to the matching DukeProxy request and passes the
 * body on unchanged; any other type does nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class DukeCommand : SimpleCommand
{
    public static string NAME = "DukeCommand";

    public override void Execute(INotification notification)
    {
        DukeProxy proxy = base.Facade.RetrieveProxy(DukeProxy.NAME) as DukeProxy;
        switch (notification.Type)
        {
            case DukeNotes.DukeLevelUp:
                proxy.LevelUp(notification.Body);
                break;
            case DukeNotes.DukeGetReward:
                proxy.GetReward(notification.Body);
                break;
            case DukeNotes.DukeWearBuff:
                proxy.WearBuff(notification.Body);
                break;
        }
    }
}
