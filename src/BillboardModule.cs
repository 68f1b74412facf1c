/*
 * Wires the billboard pieces into the facade: _Start registers the proxy, the mediator and the
 * command, and _Dispose removes each of them by its NAME.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers.Helper;


public class BillboardModule : BaseModule
{ 
	public BillboardModule():base(null){}
	protected override void _Start()
	{
		facade.RegisterProxy(new BillboardProxy());
		facade.RegisterMediator(new BillboardMediator(_data));
		
		facade.RegisterCommand(BillboardCommand.NAME, typeof(BillboardCommand));
	}
	
	protected override void _Dispose()
	{
		facade.RemoveProxy(BillboardProxy.NAME);
		facade.RemoveMediator(BillboardMediator.NAME);
		facade.RemoveCommand(BillboardCommand.NAME);
	}
}
