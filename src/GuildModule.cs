/*
 * Sets up the guild PureMVC parts. _Start registers GuildCommand, GuildProxy and the three guild
 * mediators, passing the module's _data to GuildMediator. _Dispose removes the same proxy,
 * mediators and command by name.
 */
using PrireLin.Managers.Helper;
public class GuildModule : BaseModule
{

    public GuildModule() : base(null)
    {

    }

    protected override void _Start()
    {
        facade.RegisterCommand(GuildCommand.NAME, typeof(GuildCommand));
        facade.RegisterProxy(new GuildProxy());
        facade.RegisterMediator(new GuildMediator(_data));
        facade.RegisterMediator(new GuildApplyMediator());
        facade.RegisterMediator(new GuildLogMediator());

    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(GuildProxy.NAME);
        facade.RemoveMediator(GuildMediator.NAME);
        facade.RemoveMediator(GuildApplyMediator.NAME);
        facade.RemoveMediator(GuildLogMediator.NAME);

        facade.RemoveCommand(GuildCommand.NAME);
    }
}
