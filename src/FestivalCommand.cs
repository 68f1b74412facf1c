/*
 * Command whose Execute only fetches FestivalProxy from the facade into a local and does nothing
 * further.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class FestivalCommand : SimpleCommand {
    public static string NAME = "FestivalCommand";
    public FestivalCommand() { }

    public override void Execute(INotification notification) {
        var festivalProxy = Facade.RetrieveProxy(FestivalProxy.NAME) as FestivalProxy;
    }
}
