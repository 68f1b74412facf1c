/*
 * Registers the duke proxy, mediator and command with the facade on start, and removes all three
 * on dispose.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers.Helper;

public class DukeModule : BaseModule
{
    public DukeModule() : base(null) { }
    protected override void _Start()
    {
        facade.RegisterProxy(new DukeProxy());
        // The mediator's constructor sends nothing, so it does not need the command to be
        // registered yet.
        facade.RegisterMediator(new DukeMediator(_data));
        facade.RegisterCommand(DukeCommand.NAME, typeof(DukeCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(DukeProxy.NAME);
        facade.RemoveMediator(DukeMediator.NAME);
        facade.RemoveCommand(DukeCommand.NAME);
    }
}

public class DukeNotes
{
    public const string DukeLevelUp = "DukeLevelUp";
    public const string DukeGetReward = "DukeGetReward";
    public const string DukeWearBuff = "DukeWearBuff";

    public const string RefreshPanelRedPoint = "RefreshPanelRedPoint";
    public const string RefreshDukeBuff = "RefreshDukeBuff";
    public const string RefreshIconList = "RefreshIconList";
    public const string DukeShowBuffDesc = "DukeShowBuffDesc";
}
