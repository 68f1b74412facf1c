/*
 * Ties the chat feature to the module lifecycle: start registers the command, mediator and proxy,
 * and dispose removes them in reverse order.
 */
using PrireLin.Managers.Helper;




public class ChatModule : BaseModule
{
    public ChatModule():base(null)
    {
    }

    protected override void _Start ()
    {
        facade.RegisterCommand(ChatCommand.NAME, typeof(ChatCommand));
        facade.RegisterMediator(new ChatMediator(_data));
        facade.RegisterProxy(new ChatProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(ChatProxy.NAME);
        facade.RemoveMediator(ChatMediator.NAME);
        facade.RemoveCommand(ChatCommand.NAME);
    }
}
