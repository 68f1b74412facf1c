/*
 * Registers two sets of proxy, mediator and command, one for mounts and one for mount training,
 * when started. On dispose it removes all six by name.
 */
using UnityEngine;
using PrireLin.Managers.Helper;

public class MountModule : BaseModule{

	public MountModule():base(null){

	}
	protected override void _Start ()
	{
		facade.RegisterProxy(new MountProxy());
		facade.RegisterMediator(new MountMediator(_data));
		facade.RegisterCommand(MountCommand.NAME, typeof(MountCommand));
        facade.RegisterProxy(new MountTrainProxy());
        facade.RegisterMediator(new MountTrainMediator(_data));
        facade.RegisterCommand(MountTrainCommand.NAME, typeof(MountTrainCommand));
	}
	
	
	protected override void _Dispose ()
	{
		
		// Removal follows the registration order, mount set first.
		facade.RemoveProxy(MountProxy.NAME);
		facade.RemoveMediator(MountMediator.NAME);
		facade.RemoveCommand(MountCommand.NAME);
        facade.RemoveProxy(MountTrainProxy.NAME);
        facade.RemoveMediator(MountTrainMediator.NAME);
        facade.RemoveCommand(MountTrainCommand.NAME);
	}
}
