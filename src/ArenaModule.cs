/*
 * Wires the arena feature into the facade on start by registering proxy, mediator and command, and
 * removes the same three by name on dispose.
 */
using PrireLin.Managers.Helper;
/// <summary>
/// 竞技场模块.
/// </summary>
public class ArenaModule : BaseModule
{
    public ArenaModule()
        : base(null)
    {

    }
    protected override void _Start()
    {
        facade.RegisterProxy(new ArenaProxy());
        facade.RegisterMediator(new ArenaMediator(_data));
        facade.RegisterCommand(ArenaCommand.NAME, typeof(ArenaCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(ArenaProxy.NAME);
        facade.RemoveMediator(ArenaMediator.NAME);
        facade.RemoveCommand(ArenaCommand.NAME);
    }

    
}
