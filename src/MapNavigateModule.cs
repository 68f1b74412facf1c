/*
 * Module lifecycle for map navigation: _Start registers the proxy, the mediator (whose constructor
 * subscribes to path-guide events) and the command with the facade, and _Dispose removes each by
 * its NAME.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers.Helper;

public class MapNavigateModule : BaseModule
{
    public MapNavigateModule() : base(null)
    { }

    protected override void _Start()
    {
        facade.RegisterProxy(new MapNavigateProxy());
        facade.RegisterMediator(new MapNavigateMediator(_data));
        facade.RegisterCommand(MapNavigateCommand.NAME, typeof(MapNavigateCommand));
    }
    protected override void _Dispose()
    {
        facade.RemoveProxy(MapNavigateProxy.NAME);
        facade.RemoveMediator(MapNavigateMediator.NAME);
        facade.RemoveCommand(MapNavigateCommand.NAME);
    }
}
