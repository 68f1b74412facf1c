/*
 * Wires the task feature into the facade. _Start registers the proxy, the mediator and the command
 * under TaskCommand.NAME, and _Dispose removes each by the same name.
 */
using PrireLin.Managers.Helper;
using UnityEngine;
public class TaskModule:BaseModule
{
    public TaskModule():base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new TaskProxy());
	    facade.RegisterMediator(new TaskMediator(_data));
        facade.RegisterCommand(TaskCommand.NAME, typeof(TaskCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(TaskProxy.NAME);
        facade.RemoveMediator(TaskMediator.NAME);
        facade.RemoveCommand(TaskCommand.NAME);
    }
}
