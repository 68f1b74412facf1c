/*
 * Wires the NPC feature into PureMVC: _Start registers the proxy, mediator and command, and
 * _Dispose removes each by the same name.
 */
using UnityEngine;
using PrireLin.Managers.Helper;


using PureMVC.Interfaces;
using PureMVC.Patterns;

public class NPCModule : BaseModule{

	public NPCModule() : base(null)
	{
	}

	protected override void _Start()
	{

		facade.RegisterProxy(new NPCProxy());
		facade.RegisterMediator(new NPCMediator(_data));
		facade.RegisterCommand(NPCCommand.NAME, typeof(NPCCommand));
	}
	
	protected override void _Dispose()
	{
		facade.RemoveProxy(NPCProxy.NAME);
		facade.RemoveMediator(NPCMediator.NAME);
		facade.RemoveCommand(NPCCommand.NAME);
	}
}
