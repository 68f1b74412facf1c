/*
 * Registers the reconnect proxy, mediator and command with the shared facade on start, and removes
 * each one by its NAME on dispose. The base class receives the AccountLogin scene name.
 */
using PureMVC.Interfaces;
using PrireLin.Managers;
using PrireLin.Managers.Helper;

public class ReConnectModule : BaseModule
{
    public ReConnectModule() : base(SceneConfig.SceneName.AccountLogin.ToString()) { }

    protected override void _Start()
    {
        BaseModule.facade.RegisterProxy(new ReConnectProxy());
        BaseModule.facade.RegisterMediator(new ReConnectMediator(_data));
        BaseModule.facade.RegisterCommand(ReConnectCommand.NAME, typeof(ReConnectCommand));
    }

    protected override void _Dispose()
    {
        BaseModule.facade.RemoveProxy(ReConnectProxy.NAME);
        BaseModule.facade.RemoveMediator(ReConnectMediator.NAME);
        BaseModule.facade.RemoveCommand(ReConnectCommand.NAME);
    }
}
