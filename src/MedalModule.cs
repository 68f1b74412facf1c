/*
 * Registers the medal proxy, mediator and command with the facade on start, and removes the same
 * three by name on dispose.
 */
using UnityEngine;
using PrireLin.Managers.Helper;

public class MedalModule : BaseModule{

	public MedalModule():base(null){

	}
	protected override void _Start ()
	{
		facade.RegisterProxy(new MedalProxy());
		facade.RegisterMediator(new MedalMediator(_data));
		facade.RegisterCommand(MedalCommand.NAME, typeof(MedalCommand));
	}
	
	
	protected override void _Dispose ()
	{
		
		facade.RemoveProxy(MedalProxy.NAME);
		facade.RemoveMediator(MedalMediator.NAME);
		facade.RemoveCommand(MedalCommand.NAME);
	}
}
